/*
 * While active, makes the ship invincible, calling the base methods so the in-use flag and timeout
 * stay in step.
 */
using UnityEngine;

public class SuperShield : PowerUp {

    public override void ApplyEffect()
    {
		base.ApplyEffect ();
        Ship.Instance.ActivateInvincibility();
    }

	public override void RemoveEffect()
    {
		base.RemoveEffect ();
        Ship.Instance.DeactivateInvincibility();
    }

}
