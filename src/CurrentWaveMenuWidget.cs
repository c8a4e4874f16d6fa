/*
 * Writes "from Wave N" into the attached Text once at Start, where N is the id of the latest
 * reached checkpoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentWaveMenuWidget : MonoBehaviour {
    Text m_Text;
    
	// Use this for initialization
	void Start () {
        m_Text = GetComponent<Text>();
        int checkpoint = WaveConfig.GetLatestReachedCheckpoint().id;
        m_Text.text = "from Wave "+checkpoint;
    }
    void Update()
    {
        
    }

}
