/*
 * When called or when X is pressed, plays the checkpoint sound and the wave text animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointWidget : MonoBehaviour {
    public Text m_WaveText;
    public Animation waveTextAnimation;
    public AudioClip Sound;

	void Update () {
		if (Input.GetKeyDown (KeyCode.X)) {
			ShowCheckpointMessage();
		}
	}
	public void ShowCheckpointMessage()
    {
		SoundManager.Instance.Play (Sound);
        waveTextAnimation.Play();
    }
}
