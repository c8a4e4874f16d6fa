using UnityEngine;

public class UserProgression : MonoBehaviour {

	// Constant prefix in PlayerPrefs on each key to easily locate them in Inspector
	private const string UnlockPrefix = "unlock_";
	private const string ScorePrefix = "score_";

	#region PlayerPref key generator
	private static string GetKeyFromPackId(int id){
		string key = "pack"+id;
		return key;
	}

	private static string GetKeyFromLevelId(int packId, int levelId){
		string key = "level"+levelId;
		if(packId != 0){
			key = GetKeyFromPackId(packId)+"_"+key;
		}

		return key;
	}
	#endregion

	#region Get & Set
	/// <summary>
	/// Gets a value indicating whether this <see cref="UserProgression"/> pack is unlocked.
	/// </summary>
	/// <returns><c>true</c> if this instance is pack unlocked the specified packId packId; otherwise, <c>false</c>.</returns>
	/// <param name="packId">Pack Id.</param>
	public static bool IsPackUnlocked(int packId){
		string packUnlockKey = UnlockPrefix+GetKeyFromPackId(packId);

		// Missing value
		if(packId < 0 || packId == 0){
			return true;
		}

		int levelScore = PlayerPrefs.GetInt(packUnlockKey,-1);

		// If I have said that I unlocked this level, it means it's unlocked
		if(levelScore > -1){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlocks the pack.
	/// </summary>
	/// <param name="packId">Pack Id.</param>
	public static void UnlockPack(int id){
		string packUnlockKey = UnlockPrefix+GetKeyFromPackId(id);
		
		if(!IsPackUnlocked(id)){
			PlayerPrefs.SetInt(packUnlockKey,0);
		}
	}

	/// <summary>
	/// Checks whether the specified pack id and level is unlocked.
	/// </summary>
	/// <returns><c>true</c> if this instance is level unlocked the specified packId levelId; otherwise, <c>false</c>.</returns>
	/// <param name="packId">Pack identifier.</param>
	/// <param name="levelId">Level identifier.</param>
	public static bool IsLevelUnlocked(int packId, int levelId){
		string levelUnlockKey = UnlockPrefix+GetKeyFromLevelId(packId,levelId);

		// First level is ALWAYS unlocked no matter pack, since we should never lock the first level
		if(levelId < 0 || levelId == 0 || levelId == 1){
			return true;
		}

		// PlayerPrefs.GetInt returns -1 by default if the key is not set
		int levelScore = PlayerPrefs.GetInt(levelUnlockKey,-1);

		// If I have said that I unlocked this level, it means it's unlocked
		if(levelScore > -1){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlocks a level for the user.
	/// </summary>
	/// <param name="packId">Pack identifier.</param>
	/// <param name="levelId">Level identifier.</param>
	public static void UnlockLevel(int packId, int levelId){
		string levelUnlockKey = UnlockPrefix+GetKeyFromLevelId(packId,levelId);
		
		// If it is already unlocked don't rewrite it
		if(!IsLevelUnlocked(packId,levelId)){
			PlayerPrefs.SetInt(levelUnlockKey,0);
		}
	}
	
	/// <summary>
	/// Saves the score for a level based on score value.
	/// It checks if the score for this level is already greater than the one we would like
	/// to set and it avoids to change it if so.
	/// </summary>
	/// <param name="packId">Pack identifier.</param>
	/// <param name="levelId">Level identifier.</param>
	/// <param name="score">Score.</param>
	public static void SaveScoreForLevel(int packId, int levelId, float score){
		SaveScoreForLevel(packId,levelId,score,false);
	}

	/// <summary>
	/// Saves the score for a level but allow you to decide if you want to overwrite even if
	/// the value for this level is currently higher than the one you want to set.
	/// </summary>
	/// <param name="packId">Pack identifier.</param>
	/// <param name="levelId">Level identifier.</param>
	/// <param name="score">Score.</param>
	/// <param name="overwriteLower">If set to <c>true</c> it will overwrite the score even if it's lower than the one that is already set. Used for resetting progression.</param>
	public static void SaveScoreForLevel(int packId, int levelId, float score, bool overwriteLower){
		string levelScoreKey = ScorePrefix+GetKeyFromLevelId(packId,levelId);

		if(overwriteLower){
			PlayerPrefs.SetFloat(levelScoreKey,score);
		}else{
			// Retrieve current score
			float currentScore = GetScoreForLevel(packId,levelId);
			
			// Ignore setting if this player got a better score previously
			if(currentScore < score){
				PlayerPrefs.SetFloat(levelScoreKey,score);
			}
		}
	}

	/// <summary>
	/// Gets the score for a level.
	/// </summary>
	/// <returns>The score for level.</returns>
	/// <param name="packId">Pack identifier.</param>
	/// <param name="levelId">Level identifier.</param>
	public static float GetScoreForLevel(int packId, int levelId){
		string levelScoreKey = ScorePrefix+GetKeyFromLevelId(packId,levelId);

		return PlayerPrefs.GetFloat(levelScoreKey,0f);
	}
	#endregion
}
