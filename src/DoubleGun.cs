/*
 * While active, turns on the ship's secondary weapon. Both overrides call the base so PowerUp's
 * in-use flag stays in step.
 */
using UnityEngine;

public class DoubleGun : PowerUp {

	public override void ApplyEffect()
    {
		base.ApplyEffect ();
		Ship.Instance.SecondaryWeaponActivated = true;
    }
	public override void RemoveEffect()
    {
		base.RemoveEffect ();
		Ship.Instance.SecondaryWeaponActivated = false;
    }
}
