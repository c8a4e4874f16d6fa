using UnityEngine;

public class TimeManager : MonoBehaviour {

	public static TimeManager Instance;

	private float LastEffectStartTime = 0f;
	private float LastEffectEndTime = 0f;
	private float TargetTimeScale = 1f;
	private float LastEffectDuration = 1f;

	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Check if there is a slow mo effect running right now
		if(Time.timeScale != TargetTimeScale){
			// Make sure we ease the slow mo from and to normal speed
			float sinceEffectStart = ((Time.time - LastEffectStartTime)/LastEffectDuration);
			Time.timeScale = Mathf.Lerp(Time.timeScale,TargetTimeScale,sinceEffectStart);
		}
	}

	public void StartSlowMoEffect(float timescale, float duration){
		if(duration == 0f){
			duration = 1f;
		}

		TargetTimeScale = 1f;
		Time.timeScale = timescale;
		LastEffectStartTime = Time.time;
		LastEffectDuration = duration;
	}
}
