/*
 * Holds the achievement ids for each platform, the store link for the rate pop-up and the ad
 * settings as inspector fields, and publishes the component through a static Instance set in
 * Awake.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

	public static GameConstants Instance;

	// Achievement ids (placeholders)
	public string Android_HelloWorld = "achievement_hello_world";
	public string Android_Beginner = "achievement_beginner";
	public string Android_Confirmed = "achievement_confirmed";
	public string Android_Expert = "achievement_expert";
	public string Android_Master = "achievement_master";
	public string IOS_HelloWorld = "ios_hello_world";
	public string IOS_Beginner = "ios_beginner";
	public string IOS_Confirmed = "ios_confirmed";
	public string IOS_Expert = "ios_expert";
	public string IOS_Master = "ios_master";

	// Store page for the rate pop-up
	public string Get8secUrl = "market://details?id=com.example.shooter";

	// Ads
	public string UnityAdsGameId_Android = "1000000";
	public int UnityAdsEveryXRetries = 3;
	public int DaysUntilFirstAd = 0;
	public int SessionCountUntilFirstAd = 0;
	public bool UnityAdsOnlyOnce = false;
	public bool UseVidCoin = true;
	public string VidCoinGameId = "example-game-id";

	void Awake() {
		// Instance stays null until Awake runs, and a later instance that wakes replaces the
		// earlier one.
		Instance = this;
	}
}
