using UnityEngine;

public class Shotgun : Weapon
{

    public float Spread;
    Vector2 OriginToTarget;

    Vector2 LeftPoint;
    Vector2 RightPoint;

    public override void TryFire(Vector3 target)
    {
        // Uses scaled Time.time, unlike Weapon's unscaled clock, so this cooldown follows
        // Time.timeScale.
        if (Time.time > m_LastShotTime + Frequency)
        {
            if(UserConfig.SoundFX)
                GunSound.Play();

            m_LastShotTime = Time.time;
            bulletGO = (GameObject)Instantiate(LoadedBullet.gameObject, transform.position, Quaternion.identity);
            bulletScript = bulletGO.GetComponent<Bullet>();
            // The centre pellet aims at the point one unit from the gun toward the target.
            Vector3 AimPoint = transform.position + (target - transform.position).normalized;
            bulletScript.Fire(AimPoint);

            // Storing into a Vector2 drops z, so the perpendicular below lies in the XY plane.
            OriginToTarget = target - transform.position;
            Vector3 OriginToTargetPerp = Vector3.Cross(OriginToTarget, Vector3.forward);
            OriginToTargetPerp.Normalize();


            // With the target straight above the gun the perpendicular is (1,0,0); Spread 0.3 gives
            // side aims (0.3,1) and (-0.3,1) from the gun.
            LeftPoint = Spread * OriginToTargetPerp + AimPoint;
            RightPoint = -Spread *OriginToTargetPerp + AimPoint;

            //Left
            bulletGO = (GameObject)Instantiate(LoadedBullet.gameObject, transform.position, Quaternion.identity);
            bulletScript = bulletGO.GetComponent<Bullet>();
            bulletScript.Fire(LeftPoint);
            //Right
            bulletGO = (GameObject)Instantiate(LoadedBullet.gameObject, transform.position, Quaternion.identity);
            bulletScript = bulletGO.GetComponent<Bullet>();
            bulletScript.Fire(RightPoint);
        }
    }
}
