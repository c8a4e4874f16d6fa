/*
 * Plays clips through the single AudioSource on this object. Each play method returns early when
 * UserConfig.SoundFX is off or the clip or source is missing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public static SoundManager Instance;
	
	private AudioSource MenuSoundAudioSource;
	
	// Use this for initialization
	void Awake () {
		Instance = this;
		MenuSoundAudioSource = GetComponent<AudioSource>();
		
		if(MenuSoundAudioSource == null){
			Debug.LogError("[SoundManager] Please attach an AudioSource component to the SoundManager gameobject");
		}
	}

	public void SetPitch(float p){
		MenuSoundAudioSource.pitch = p;
	}
	
	public void Play(AudioClip clip){
		if(!UserConfig.SoundFX){
			return;
		}

		if(MenuSoundAudioSource != null && clip != null){
			MenuSoundAudioSource.PlayOneShot(clip);
		}
	}

	public void PlayInLoop(AudioClip clip){
		if(!UserConfig.SoundFX){
			return;
		}
		
		if(MenuSoundAudioSource != null && clip != null){
			MenuSoundAudioSource.loop = true;
			MenuSoundAudioSource.clip = clip;
			MenuSoundAudioSource.Play();
		}
	}

	/// <summary>
	/// Unlike the play methods, this and SetPitch use the source without a null check.
	/// </summary>
	public void StopLooping(){
		MenuSoundAudioSource.loop = false;
		MenuSoundAudioSource.Stop();
	}
	
	public void PlayAtVolume(AudioClip clip, float volume){
		// Values above 1 are read as percentages, so 80 becomes 0.8, while 1 and below are used as
		// given.
		if(volume > 1f){
			volume /= 100f;
		}

		if(!UserConfig.SoundFX){
			return;
		}

		if(MenuSoundAudioSource != null && clip != null){
			MenuSoundAudioSource.PlayOneShot(clip, volume);
		}
	}
}
