/*
 * Enemy that first flies straight down at StartingSpeed. Once its screen y drops below mid-screen
 * plus Offset, it aims at the ship position captured in StartMoving and speeds up to SpeedTarget.
 * ApplyBoost raises Offset so the dive starts higher on screen.
 */
using UnityEngine;

public class Kamikaze : Enemy {
    public float SpeedTarget;
    public float DistanceTriggerBoost;
	public float BoostSoundVolume;
	public AudioClip BoostSound;
	private bool m_BoostDone = false;
	private float Offset = 0;

	private Vector3 ShipPosition;


    public override void StartMoving()
    {
		ShipPosition = Ship.Instance.transform.position;
        Vector2 speedDirection = new Vector2(0,-1);
        transform.rotation = Quaternion.LookRotation(Vector3.forward, speedDirection);
        m_Rigidbody2D.velocity = speedDirection.normalized * StartingSpeed;
    }
    void Update()
    {
        if (!m_BoostDone)
        {
            // Screen y grows upward. On a 1080-pixel-high screen with Offset 30, the dive starts
            // when the enemy goes below y 570.
            if (Camera.main.WorldToScreenPoint(transform.position).y < Screen.height / 2f + Offset)
            {
				ActivateKamikazeBoost();
            }
        }
    }

    public void ActivateKamikazeBoost()
    {
		SoundManager.Instance.PlayAtVolume (BoostSound, BoostSoundVolume);
        m_BoostDone = true;
        // Aims at the ship position stored in StartMoving, not where the ship is now.
        Vector2 speedDirection = ShipPosition - transform.position;
        transform.rotation = Quaternion.LookRotation(Vector3.forward, speedDirection);
        m_Rigidbody2D.velocity = speedDirection.normalized * SpeedTarget;
    }

	public override void ApplyBoost(int difficulty)
	{
		// Offset accumulates, 15 pixels per difficulty level on each call.
		Offset += 15 * difficulty;
		StartMoving ();
	}
}
