/*
 * Keeps a static handle to itself on Awake, initialises Facebook on Start and logs in at once when
 * the user config asks for it. Its name and picture properties give null while nobody is logged
 * in.
 */
using UnityEngine;

public class FacebookFeaturesManager : MonoBehaviour {

	public static FacebookFeaturesManager Instance;

	public Texture2D UserProfilePicture {
		get {
			if (!SPFacebook.instance.IsLoggedIn) {
				return null;
			}
			return SPFacebook.instance.userInfo.GetProfileImage(FacebookProfileImageSize.square);
		}
	}

	public string Name {
		get {
			if (!SPFacebook.instance.IsLoggedIn) {
				return null;
			}
			return SPFacebook.instance.userInfo.name;
		}
	}

	void Awake() {
		Instance = this;
	}

	void Start() {
		SPFacebook.instance.Init();
		if (UserConfig.AutoConnectFacebook) {
			SPFacebook.instance.Login();
		}
	}
}
