/*
 * Keeps four static on/off settings in PlayerPrefs as 1 or 0 under fixed keys: sound effects,
 * ambient sound, Facebook auto-connect and vibration. The getters treat only a stored 1 as on. A
 * missing key reads as on, except auto-connect, which reads as off. The setters write values
 * without calling PlayerPrefs.Save.
 */
using UnityEngine;

public class UserConfig : MonoBehaviour {

	// PlayerPrefs Keys for values
	private const string Key_SoundFX = "UserConfig_SoundFX";
	private const string Key_AmbiantSound = "UserConfig_AmbiantSound";
	private const string Key_AutoConnectFacebook = "UserConfig_AutoConnectFacebook";
	private const string Key_Vibration = "UserConfig_Vibration";

	#region Public Fields
	/// <summary>
	/// Gets if soundFX are enabled.
	/// </summary>
	/// <value>If sound is enabled or not.</value>
	public static bool SoundFX{
		get{
			// Any stored value other than 1 reads as off, and a missing key reads as 1.
			if(PlayerPrefs.GetInt(Key_SoundFX,1) == 1){
				return true;
			}else{
				return false;
			}
		}
	}

	public static bool AmbiantSound{
		get{
			if(PlayerPrefs.GetInt(Key_AmbiantSound,1) == 1){
				return true;
			}else{
				return false;
			}
		}
	}
	
	public static bool AutoConnectFacebook{
		get{
			// The default is 0, so auto-connect stays off until SetFacebookAutoLogin(true) is
			// called.
			if(PlayerPrefs.GetInt(Key_AutoConnectFacebook,0) == 1){
				return true;
			}else{
				return false;
			}
		}
	}
	
	public static bool Vibration{
		get{
			if(PlayerPrefs.GetInt(Key_Vibration,1) == 1){
				return true;
			}else{
				return false;
			}
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Enables or disables the Sound FX
	/// </summary>
	/// <param name="isON">If set to <c>true</c> is on.</param>
	public static void SetSoundFX(bool isON){
		if(isON){
			PlayerPrefs.SetInt(Key_SoundFX,1);
		}else{
			PlayerPrefs.SetInt(Key_SoundFX,0);
		}
	}

	public static void SetAmbiantSound(bool isON){
		if(isON){
			PlayerPrefs.SetInt(Key_AmbiantSound,1);
		}else{
			PlayerPrefs.SetInt(Key_AmbiantSound,0);
		}
	}
	
	public static void SetFacebookAutoLogin(bool isON){
		if(isON){
			PlayerPrefs.SetInt(Key_AutoConnectFacebook,1);
		}else{
			PlayerPrefs.SetInt(Key_AutoConnectFacebook,0);
		}
	}
	
	public static void SetVibration(bool isON){
		if(isON){
			PlayerPrefs.SetInt(Key_Vibration,1);
		}else{
			PlayerPrefs.SetInt(Key_Vibration,0);
		}
	}
	#endregion
}
