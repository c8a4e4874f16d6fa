/*
 * One-shot power-up: kills every enemy in the scene and ends its effect at once.
 */
using UnityEngine;

public class KillAllEnemies : PowerUp {
	public override void ApplyEffect()
	{
		EnemyManager.Instance.KillAllEnemies ();
		RemoveEffect ();
	}
	public override void RemoveEffect()
	{
		base.RemoveEffect ();
	}
}
