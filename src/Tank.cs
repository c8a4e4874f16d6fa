/*
 * Armored enemy that moves like the base Enemy but calls Stop on every bullet that hits it before
 * taking damage.
 */
using UnityEngine;

public class Tank : Enemy {
   public override void StartMoving()
    {
        base.StartMoving();

    }

    public override void ApplyBullet(Bullet bullet)
    {
        // Destroy is deferred to end of frame, so Damage is still readable below. A plain Bullet
        // or Shockwave is destroyed here, while Laser's empty Stop leaves the beam running.
        bullet.Stop();
        
        Life -= bullet.Damage;
        Ship.Instance.EquippedPowerUp.ReduceCooldown(bullet.Damage);
        m_ParticleSystem.Emit(1);
        if (Life <= 0)
        {
            Death();
        }

    }
	public override void ApplyBoost(int difficulty)
	{
		// Example: difficulty 2 adds 5 to StartingSpeed.
		StartingSpeed += difficulty*2.5f;
		StartMoving ();
	}

}
