/*
 * Each frame, shows the logged-in user's profile picture from FacebookFeaturesManager on this
 * object's Image, or DefaultSprite when logged out. Nothing changes while the manager is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfilePicture : MonoBehaviour {
	
	private Image m_Image;
	public Texture DisplayedTexture;
	public Sprite DefaultSprite;

	// Use this for initialization
	void Start () {
		m_Image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if(FacebookFeaturesManager.Instance != null){
			if(SPFacebook.instance.IsLoggedIn){
				// A new sprite is built only when the picture changed, not on every frame.
				if(FacebookFeaturesManager.Instance.UserProfilePicture != null && (m_Image.sprite == null || m_Image.sprite.texture != FacebookFeaturesManager.Instance.UserProfilePicture)){
					DisplayedTexture = FacebookFeaturesManager.Instance.UserProfilePicture;
					m_Image.sprite = Sprite.Create ((Texture2D)DisplayedTexture, new Rect(0, 0, DisplayedTexture.width, DisplayedTexture.height), new Vector2(0.5f, 0.5f));
				}
			}else{
				m_Image.sprite = DefaultSprite;
			}
		}
	}
}
