/*
 * Menu actions that send a start event to Google Analytics and load the "Gameplay" scene. A new
 * game first clears saved wave progression; continuing keeps it so play resumes from the
 * checkpoint.
 */
using UnityEngine;

public class OLF_Starter : MonoBehaviour {
    public void ContinueFromCheckpoint()
    {
		GoogleAnalytics.Client.SendEventHit("Game", "Start", "From Checkpoint", 0);
        Application.LoadLevel("Gameplay");
    }
    
    public void StartNewGame()
    {
		GoogleAnalytics.Client.SendEventHit("Game", "Start", "New Game", 0);
        WaveConfig.ClearProgression();
        Application.LoadLevel("Gameplay");
    }
}
