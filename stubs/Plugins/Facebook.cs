// Stands in for the Facebook plug-in: the account comes from the file named by FACEBOOK_ACCOUNT ("id;name;score" a line, the user first).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FBScore {
	public string UserId;
	public int value;
}

public class FacebookUserInfo {
	public string id;
	public string name;
	private Texture2D[] pictures = new Texture2D[4];

	public Texture2D GetProfileImage(FacebookProfileImageSize size) {
		int side = size == FacebookProfileImageSize.large ? 200 : size == FacebookProfileImageSize.normal ? 100 : 50;
		if (pictures[(int)size] == null) {
			// Returns a blank texture of 50, 100 or 200 pixels, whereas the real plug-in gives the
			// downloaded profile picture.
			pictures[(int)size] = new Texture2D(side, side);
		}
		return pictures[(int)size];
	}
}

public class SPFacebook {
	public static SPFacebook instance = new SPFacebook();

	public bool IsInited;
	public bool IsLoggedIn;
	public string UserId;
	public FacebookUserInfo userInfo;
	public List<string> friendsIds = new List<string>();
	public Dictionary<string, FacebookUserInfo> friends = new Dictionary<string, FacebookUserInfo>();
	public Dictionary<string, FBScore> appScores = new Dictionary<string, FBScore>();

	public void Init() {
		IsInited = true;
		Debug.Log("[SPFacebook] Inited");
	}

	public void Login() {
		string path = Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT");
		// A missing file only logs a warning and leaves the user logged out, with no callback.
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) {
			Debug.LogWarning("[SPFacebook] Sign-in failed: no account file.");
			return;
		}
		userInfo = null;
		friendsIds = new List<string>();
		friends = new Dictionary<string, FacebookUserInfo>();
		appScores = new Dictionary<string, FBScore>();
		foreach (string line in File.ReadAllLines(path)) {
			string[] f = line.Split(';');
			if (f.Length < 3) {
				continue;
			}
			FacebookUserInfo u = new FacebookUserInfo();
			u.id = f[0].Trim();
			u.name = f[1].Trim();
			if (userInfo == null) {
				userInfo = u;
				UserId = u.id;
			} else {
				friendsIds.Add(u.id);
				friends[u.id] = u;
			}
			FBScore s = new FBScore();
			s.UserId = u.id;
			s.value = int.Parse(f[2].Trim());
			appScores[u.id] = s;
		}
		IsLoggedIn = true;
		Debug.Log("[SPFacebook] Signed in as " + (userInfo == null ? "nobody" : userInfo.name) + " with " + friendsIds.Count + " friends");
	}

	public int GetScoreByUserId(string id) {
		FBScore s;
		return appScores.TryGetValue(id, out s) ? s.value : 0;
	}

	public FacebookUserInfo GetFriendById(string id) {
		FacebookUserInfo u;
		friends.TryGetValue(id, out u);
		return u;
	}
}
