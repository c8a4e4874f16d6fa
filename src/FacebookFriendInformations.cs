/*
 * Loads one friend's profile picture, name and score and pushes them into the attached Images,
 * SpriteRenderers and Texts. UpdateFriendInformations runs three steps in order: a virtual hook
 * that can change FriendId, a load of values into the protected fields, then a copy of those
 * fields to the UI targets. Values for the logged-in user come from FacebookFeaturesManager, and
 * values for other friends come from the SPFacebook friend list. The public getters and
 * MoveToInGamePosition only use the fields once m_ReadyToDisplay is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FacebookFriendInformations : MonoBehaviour {

	public string FriendId;

	protected Texture m_ProfilePicture;
	protected string m_Name;
	protected int m_Score;

	/// <summary>
	/// Id the fields were last loaded for; UpdateValuesForId skips the lookup while FriendId equals
	/// it.
	/// </summary>
	protected string LastFriendIdCached;

	/// <summary>
	/// Set only after a successful load and not cleared in this class, so a later failed lookup
	/// leaves the previous values displayable.
	/// </summary>
	protected bool m_ReadyToDisplay = false;

	public List<Image> ImagesUsingProfilePicture = new List<Image>();
	public List<SpriteRenderer> RenderersUsingProfilePicture = new List<SpriteRenderer>();
	public List<Text> TextUsingName = new List<Text>();
	public List<Text> TextUsingScore = new List<Text>();

	#region Constructor-like
	public Texture ProfilePicture{
		get{
			if(m_ReadyToDisplay){
				return m_ProfilePicture;
			}else{
				Debug.LogWarning("[FacebookFriendInformations] Not yet ready to display.");
				return null;
			}
		}
	}

	public string Name{
		get{
			if(m_ReadyToDisplay){
				return m_Name;
			}else{
				Debug.LogWarning("[FacebookFriendInformations] Not yet ready to display.");
				return null;
			}
		}
	}

	public int Score{
		get{
			if(m_ReadyToDisplay){
				return m_Score;
			}else{
				Debug.LogWarning("[FacebookFriendInformations] Not yet ready to display.");
				// A stored score of 0 is returned as 0, while -1 is returned when values are not
				// loaded yet.
				return -1;
			}
		}
	}
	
	public bool ReadyToDisplay{
		get{
			return m_ReadyToDisplay;
		}
	}

	#endregion

	/// <summary>
	/// The order matters: the id is settled before values are loaded, and the display step returns
	/// early if nothing has been loaded.
	/// </summary>
	public void UpdateFriendInformations(){
		UpdateFriendId();
		UpdateValuesForId();
		UpdateDisplayedInformationFromValues();
	}

	/// <summary>
	/// The base version leaves FriendId unchanged and only logs; subclasses override it to pick a
	/// new id before the load.
	/// </summary>
	protected virtual void UpdateFriendId(){
		Debug.LogWarning("[FacebookFriendInformations] Normal Friend Informations doesn't change Friend id. Please override this for other purposes (like Next Friend in Leaderboard)");
	}

	// Update the values such as profile picture & score by using the fb api due to the friend id
	// Manages value cache
	private void UpdateValuesForId(){
		if(FacebookFeaturesManager.Instance == null){
			Debug.LogWarning("[FacebookFriendInformations] FacebookFeaturesManager not found. Aborting UpdateValuesForId");
			// Cancels any repeating Invoke of UpdateFriendDisplay on this component, so it stops
			// retrying while a manager is absent.
			CancelInvoke("UpdateFriendDisplay");
			return;
		}

		if(FacebookFriendManager.Instance == null){
			Debug.LogWarning("[FacebookFriendInformations] FacebookFriendManager not found. Aborting UpdateValuesForId");
			CancelInvoke("UpdateFriendDisplay");
			return;
		}

		// Only if we haven't already updated for this id
		if(!FriendId.Equals(LastFriendIdCached)){
			// Currently logged in user take different cache
			if(FriendId.Equals(SPFacebook.instance.UserId)){
				m_ProfilePicture = FacebookFeaturesManager.Instance.UserProfilePicture;
				m_Name = FacebookFeaturesManager.Instance.Name;
				m_Score = FacebookFriendManager.Instance.GetScoreForId(FriendId);
				LastFriendIdCached = FriendId;
				m_ReadyToDisplay = true;
			}else{
				// Update all informations
				FacebookUserInfo fui = SPFacebook.instance.GetFriendById(FriendId);
				// If the id is not in the friend list, LastFriendIdCached is not updated, so the
				// next call retries the lookup.
				if(fui != null){
					m_ProfilePicture = fui.GetProfileImage(FacebookProfileImageSize.square);
					LastFriendIdCached = FriendId;
					m_Name = fui.name;
					m_Score = FacebookFriendManager.Instance.GetScoreForId(FriendId);
					m_ReadyToDisplay = true;
				}else{
					Debug.LogWarning("[FacebookFriendInformations] Can't update profile picture : No friend found with id : "+FriendId);
				}
			}
		}
	}

	private void UpdateDisplayedInformationFromValues(){
		if(m_ReadyToDisplay == false){
			Debug.LogWarning("[FacebookFriendInformations] Friend Values are not ready.");
			return;
		}

		// When there is no picture, image targets keep their current sprite while name and score
		// texts still update.
		if(m_ProfilePicture != null){
			// One sprite covering the whole texture with a centered pivot is shared by all
			// targets; the cast throws if the texture is not a Texture2D.
			Sprite ProfilePictureSprite = Sprite.Create((Texture2D)m_ProfilePicture,new Rect(0f,0f,m_ProfilePicture.width,m_ProfilePicture.height),new Vector2(0.5f,0.5f));

			foreach(Image i in ImagesUsingProfilePicture){
				i.sprite = ProfilePictureSprite;
			}

			foreach(SpriteRenderer r in RenderersUsingProfilePicture){
				r.sprite = ProfilePictureSprite;
			}
		}

		foreach(Text textUsingName in TextUsingName){
			textUsingName.text = m_Name;
		}

		foreach(Text textUsingScore in TextUsingScore){
			// Concatenating with an empty string turns the int into text, so 1500 becomes "1500".
			textUsingScore.text = m_Score+"";
		}
	}

	public void MoveToInGamePosition(){
		if(m_ReadyToDisplay == false){
			Debug.LogWarning("[FacebookFriendInformations] Friend Values are not ready.");
			return;
		}

		transform.position = Gameplay.Instance.GetFriendPositionFromScore(m_Score);
	}
}
