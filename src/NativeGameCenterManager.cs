/// <summary>
/// Native game center manager.
/// This class generally manage GameCenter and GooglePlay Service
/// As GameCenter and GooglePlay Service have the same capacity, a manager and child is more adapted to this situation.
/// </summary>

using UnityEngine;

/// <summary>
/// Connects to Google Play on start, sends analytics hits on success and shows a rate popup whose
/// answer is stored in PlayerPrefs.
/// </summary>
public class NativeGameCenterManager : MonoBehaviour {
	public static NativeGameCenterManager Instance;
	private int numberOfSessions ;
	private int alreadyRated;

	void Awake () {
		// Assigned on every Awake, so the last instance to awaken becomes Instance.
		Instance = this;
	}
	
	void Start(){
		// The handler is subscribed before connect() so this attempt's result is received;
		// OnDestroy removes it from the static event.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayConnection.instance.connect();
		// UserIntel.AlreadyRated reads the same "Already Rated" key that the popup callback
		// writes, so the popup stops appearing once it holds 1.
		if(!UserIntel.Instance.AlreadyRated){
			RateMe();
		}
	}

	void OnDestroy(){
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	void OnAuthFinished (ISN_Result res) {
		if(res.IsSucceeded) {
			GoogleAnalytics.Client.SendEventHit("Game", "Game Center", "Connection Successful");
		}
	}

	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		if(result.IsSuccess){
			GoogleAnalytics.Client.SendEventHit("Game", "Game Center", "Connection Successful");
		}else{
			Debug.Log("Connection failed with code: "+ result.code);
		}
	}

	public void SubmitAchievement (float percentageCompleted, string achievementId) {
		Debug.Log("TRYING TO REGISTER ACHIEVEMENT");
		GameCenterManager.SubmitAchievement(percentageCompleted, achievementId);
	}

	public void ShowAchievements () {
		Debug.Log("Trying to show achievements");
		GameCenterManager.ShowAchievements();
	}

	public float GetAchievementCompletion( string achievementId){
		return GameCenterManager.GetAchievementProgress(achievementId);
	}

	private void RateMe(){
		string title;
		string message;
		string yes;
		string no;
		string cancel;

		// A French system language gets French text; every other language gets English.
		if(Application.systemLanguage.Equals(SystemLanguage.French)){
			message = "Voulez-vous noter ce jeu ?";
			title = "Noter ce jeu !";
			yes="Oui";
			no="Non";
			cancel="Pas tout de suite";
		}else{
			message = "Would you like to rate this game?";
			title = "Rate this game!";
			yes="Yes";
			no="No thanks";
			cancel="Remind me later";
		}


		// The popup uses the localized title and message plus the store URL from GameConstants;
		// the answer arrives through OnComplete.
		AndroidRateUsPopUp _popup = AndroidRateUsPopUp.Create(title, message,GameConstants.Instance.Get8secUrl);

		_popup.OnComplete += onRatePopUpCloseAndroid; 
	}
	private void onRatePopUpClose(IOSDialogResult result) {
		switch(result) {
		case IOSDialogResult.RATED:
			Debug.Log("Rate button pressed");
			alreadyRated = 1;
			PlayerPrefs.SetInt("Already Rated",alreadyRated);
			break;
			
		case IOSDialogResult.REMIND:
			Debug.Log("Remind button pressed");
			alreadyRated = 0;
			PlayerPrefs.SetInt("Already Rated",alreadyRated);
			break;
			
		case IOSDialogResult.DECLINED:
			Debug.Log("Decline button pressed");
			alreadyRated = 1;
			PlayerPrefs.SetInt("Already Rated",alreadyRated);
			break;
		}
	}

	/// <summary>
	/// RATED and DECLINED write 1, so no popup appears on later starts, while REMIND writes 0, so
	/// it appears again next start. Other results write nothing.
	/// </summary>
	private void onRatePopUpCloseAndroid(AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.RATED:
			Debug.Log("Rate button pressed");
			alreadyRated = 1;
			PlayerPrefs.SetInt("Already Rated",alreadyRated);
			break;
			
		case AndroidDialogResult.REMIND:
			Debug.Log("Remind button pressed");
			alreadyRated = 0;
			PlayerPrefs.SetInt("Already Rated",alreadyRated);
			break;
			
		case AndroidDialogResult.DECLINED:
			Debug.Log("Decline button pressed");
			alreadyRated = 1;
			PlayerPrefs.SetInt("Already Rated",alreadyRated);
			break;
		}
	}
}
