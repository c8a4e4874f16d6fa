using UnityEngine;

public class FacebookFriendManager : MonoBehaviour {
	public static FacebookFriendManager Instance;

	private int NextLeaderboardScore = -1;
	private string NextLeaderboardId = string.Empty;
	private int NextLeaderboardFromScore = -1;

	void Awake(){
		if(Instance == null){
			Instance = this;
		}else{
			// If an instance already exists, then we can destroy this monobehaviour
			Destroy(this);
		}
	}

	public string GetNextLeaderboardFriendId(int currentScore){
		// Use cached version if it exists
		if(currentScore >= NextLeaderboardFromScore && currentScore < NextLeaderboardScore){
			return NextLeaderboardId;
		}

		// Compute the version
		string nextId = string.Empty;
		int nextValue = -1;

		// Verify requirement for getScoreForFriend
		if(SPFacebook.instance.IsInited){
			// Find the first score that is greater than current score but closest out of all the others (we have only one value to store)
			foreach(FBScore score in SPFacebook.instance.appScores.Values){
				// Check first if score from this friend is higher than currently registered score
				// And also that this is not the score of this user
				if(!score.UserId.Equals(SPFacebook.instance.UserId) && score.value > currentScore){
					// Make sure we are closest to our current score as we want the next one
					if(nextValue == -1 || score.value < nextValue){
						nextId = score.UserId;

						// Cache it
						NextLeaderboardId = nextId;
						nextValue = score.value;
						NextLeaderboardScore = nextValue;
						NextLeaderboardFromScore = currentScore;
					}
				}
			}
			return nextId;
		}else{
			Debug.LogError("[FacebookFriendManager] SPFacebook is not ready. Returning empty string.");
			return string.Empty;
		}
	}
	
	public int GetScoreForId(string fbid){
		return SPFacebook.instance.GetScoreByUserId(fbid);
	}

	public void SpawnInGameFriends(int limit){
		if(Gameplay.Instance == null){
			Debug.LogError("[FacebookFriendManager] Gameplay.Instance is null. Aborting spawn of InGameFriends");
			return;
		}

		if(SPFacebook.instance == null){
			Debug.LogError("[FacebookFriendManager] SPFacebook.instance is null. Aborting spawn of InGameFriends");
			return;
		}

		if(Gameplay.Instance.FriendModel == null){
			Debug.LogError("[FacebookFriendManager] No FriendModel in Gameplay.Instance. Aborting spawn of InGameFriends");
			return;
		}

		if(!SPFacebook.instance.IsInited){
			Debug.LogError("[FacebookFriendManager] SPFacebook is not ready. Aborting spawn of InGameFriends");
			return;
		}

		if(SPFacebook.instance.friendsIds == null){
			Debug.LogError("[FacebookFriendManager] SPFacebook.instance.friendsIds is null. Aborting spawn of InGameFriends");
			return;
		}

		foreach(string id in SPFacebook.instance.friendsIds){
			if(limit-- <= 0)
				break;
			FacebookFriendInformations ffi = Instantiate(Gameplay.Instance.FriendModel) as FacebookFriendInformations;
			ffi.FriendId = id;
			ffi.UpdateFriendInformations();
			ffi.MoveToInGamePosition();
		}
	}
}
