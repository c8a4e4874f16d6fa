/*
 * Unlocks platform achievements in tiers based on the current score read from GameManager. Awake
 * publishes the component through the static Instance, which is how ShopManager reaches it after a
 * coin purchase. UpdateAllAchievements only runs the Android path, while the iOS method is public
 * and has to be called on its own. Each tier is checked independently, so a score of 40 unlocks
 * the starting achievement plus the 5, 15 and 35 tiers on every call.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {

	public static AchievementManager Instance;
	private int score;

	// Use this for initialization
	void Awake () {
		
		// Set in Awake so Instance is ready before any Start runs. If several of these components
		// exist, the last one to wake replaces the others.
		Instance = this;
		
	}

	// Use this for initialization
	void Start () {
		
	}
	

	public void UpdateAllAchievements()
	{
		Instance.UpdateAllAndroidAchievements ();
	}

	
	private void UpdateAllAndroidAchievements()
	{
		score = GameManager.Instance.CurrentScore;

		SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(GameConstants.Instance.Android_HelloWorld);

		// These are separate ifs, not else-if, so every tier already reached is unlocked again on
		// each call.
		if (score >= 5)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(GameConstants.Instance.Android_Beginner);
		}
		if (score >= 15)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(GameConstants.Instance.Android_Confirmed);			
		}
		if (score >= 35)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(GameConstants.Instance.Android_Expert);	
		}
		if (score >= 50)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(GameConstants.Instance.Android_Master);
		}
	}

	public void UpdateAlliOSAchievements()
	{
		score = GameManager.Instance.CurrentScore;

		// A progress of 100.0f reports each achievement as fully complete, not partly done.
		NativeGameCenterManager.Instance.SubmitAchievement (100.0f, GameConstants.Instance.IOS_HelloWorld);
		
		if (score >= 5)
		{
			NativeGameCenterManager.Instance.SubmitAchievement (100.0f, GameConstants.Instance.IOS_Beginner);
		}
		if (score >= 15)
		{
			NativeGameCenterManager.Instance.SubmitAchievement (100.0f, GameConstants.Instance.IOS_Confirmed);
		}
		if (score >= 35)
		{
			NativeGameCenterManager.Instance.SubmitAchievement (100.0f, GameConstants.Instance.IOS_Expert);
		}
		if (score >= 50)
		{
			NativeGameCenterManager.Instance.SubmitAchievement (100.0f, GameConstants.Instance.IOS_Master);
		}
	}

	
}
