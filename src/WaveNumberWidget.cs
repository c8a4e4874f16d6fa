/*
 * Shows a wave banner by setting the text and playing a sound and the text animation; id -1 shows
 * EndlessMessage instead of a number.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveNumberWidget : MonoBehaviour {

    public Text m_WaveText;
    public Animation waveTextAnimation;
    public AudioClip Sound;

    public string EndlessMessage = "Keep fighting!";

	// Use this for initialization
	void Start () {

	}
    
	// Update is called once per frame
	void Update () {
        // Test key: pressing X shows wave 47.
        if (Input.GetKeyDown(KeyCode.X)){
            ShowWaveNumber(47);
        }
	}

    public void ShowWaveNumber(int n){
        if (n == -1)
        {
            m_WaveText.text = EndlessMessage;
        }
        else
        {
            // For example, 12 displays "Wave 12".
            m_WaveText.text = "Wave " + n;
        }
        
        SoundManager.Instance.Play(Sound);
        waveTextAnimation.Play();
    }
}
