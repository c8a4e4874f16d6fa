/*
 * Fires its child Bullet on every TryFire call with no rate limit, and keeps the gun sound playing
 * while the calls continue.
 */
using UnityEngine;

public class LaserRifle : Weapon {

    bool m_IsFiring = false;
    public Laser m_LaserBullet;
    public float MagnitudeSwing;
    public AudioClip SwingSound;
    
    Vector3 lastTarget;

    

	void Start ()
    {
        bulletScript = transform.GetComponentInChildren<Bullet>();
	}

    void Update()
    {
        // The flag is cleared each frame, so the sound stops on the first frame without a TryFire
        // call.
        if (m_IsFiring)
        {
            m_IsFiring = false;
        }
        else
        {
            GunSound.Stop();
        }
    }

    public override void TryFire(Vector3 target)
    {
        // The distance is squared, so a MagnitudeSwing of 4 means an aim jump of more than 2
        // units.
        if (Vector3.SqrMagnitude(lastTarget - target) > MagnitudeSwing)
        {
            SoundManager.Instance.Play(SwingSound);
        }

        m_IsFiring = true;

        if(!GunSound.isPlaying && UserConfig.SoundFX )
            GunSound.Play();

        bulletScript.Fire(target);
        lastTarget = target;
    }
}
