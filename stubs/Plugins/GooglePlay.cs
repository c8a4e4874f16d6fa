// Stands in for the Google Play / Game Center plug-in: services, achievements, rate pop-up, dialog types.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public static List<string> Unlocked = new List<string>();

	public void UnlockAchievementById(string id) {
		if (!Unlocked.Contains(id)) {
			Unlocked.Add(id);
		}
		Debug.Log("[GooglePlayManager] Achievement unlocked: " + id);
	}
}

public enum GP_ConnectionResultCode { SUCCESS, SIGN_IN_REQUIRED }

public class GooglePlayConnectionResult {
	public GP_ConnectionResultCode code;
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void connect() {
		GooglePlayConnectionResult result = new GooglePlayConnectionResult();
		// Always succeeds, and answers at once during the call, whereas the real plug-in signs in
		// through Google Play services and answers later.
		result.code = GP_ConnectionResultCode.SUCCESS;
		Debug.Log("[GooglePlayConnection] Connected: " + result.code);
		if (ActionConnectionResultReceived != null) {
			ActionConnectionResultReceived(result);
		}
	}
}

public static class GameCenterManager {
	internal static Dictionary<string, float> Progress = new Dictionary<string, float>();

	public static void SubmitAchievement(float percent, string id) {
		Progress[id] = percent;
		Debug.Log("[GameCenterManager] Achievement " + id + ": " + percent + "%");
	}

	public static void ShowAchievements() {
		Debug.Log("[GameCenterManager] Achievements (" + Progress.Count + "):");
		foreach (KeyValuePair<string, float> p in Progress) {
			Debug.Log("[GameCenterManager] " + p.Key + ": " + p.Value + "%");
		}
	}

	public static float GetAchievementProgress(string id) {
		float percent;
		Progress.TryGetValue(id, out percent);
		// An achievement that has not been submitted gives 0.
		return percent;
	}
}

public class AndroidRateUsPopUp {
	public static AndroidRateUsPopUp Current;
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		// Only logs and keeps the pop-up as Current; no dialog appears, and the answer comes only
		// through Answer.
		Debug.Log("[AndroidRateUsPopUp] " + title + " - " + message + " (" + url + ")");
		Current = new AndroidRateUsPopUp();
		return Current;
	}

	public static void Answer(AndroidDialogResult r) {
		AndroidRateUsPopUp popup = Current;
		if (popup == null) {
			Debug.LogWarning("[AndroidRateUsPopUp] No pop-up is open.");
			return;
		}
		Current = null;
		Debug.Log("[AndroidRateUsPopUp] Answered: " + r);
		if (popup.OnComplete != null) {
			popup.OnComplete(r);
		}
	}
}

public enum IOSDialogResult { RATED, REMIND, DECLINED }

public class ISN_Error {
	public int Code;
	public string Description;
}

public class ISN_Result {
	public bool IsSucceeded;
	public ISN_Error Error;
}
