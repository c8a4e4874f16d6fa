using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Gameplay : MonoBehaviour {
	public static Gameplay Instance;
    private Touch touch;
    public FacebookFriendInformations FriendModel;
    [HideInInspector]
    private List<ParticleSystem> particles = new List<ParticleSystem>();

    private AudioSource winSound;

	private Ship m_Ship;


	void Awake()
	{
		Instance = this;
	}
    // Use this for initialization
    void Start () {
		m_Ship = Ship.Instance;

		// Si on a des amis, je les fais spawn
		if (FacebookFriendManager.Instance != null)
            FacebookFriendManager.Instance.SpawnInGameFriends(10);

        // On ajoute le module "Temps de jeu" à mon module d'analyse client.
		if(UserIntel.Instance != null)
        	UserIntel.Instance.StartGameplay();

        // On démarre la partie.
        StartGameplay();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            if (GameManager.Instance.CurrentGameState == GameManager.GameState.INGAME)
            {
				m_Ship.DeactivateShield();
				m_Ship.Shoot(touch.position);
            }
        }
        else
        {
            m_Ship.ActivateShield();
        }
	}

    public void StartGameplay()
    {
        GameManager.Instance.StartGameplay();
        GameManager.Instance.ShowHUD(true);
    }

    public void GameplayNextStep()
    {

    }
	public Vector3 GetFriendPositionFromScore(float score)
    {
        Debug.LogWarning("[Gameplay] Make sure this function is correct with your gameplay.");
        return new Vector3(3, score / 2);
    }
}
