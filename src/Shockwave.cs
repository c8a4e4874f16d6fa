/*
 * Bullet that grows as it flies. Fire sets velocity toward the target, turns it to face its travel
 * direction and starts the growth. Its own hit handler does not destroy it, so it damages each
 * enemy it passes through.
 */
using UnityEngine;

public class Shockwave : Bullet {
	public float SizeIncrement = 0f;
	private Vector3 m_Target;
	private bool m_IsFired = false;

	private Vector3 targetDir;
	private Vector3 newDir;
	private float step;
	private int LaserState;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Enemy")) {
			SoundManager.Instance.Play (HitMarker);
			other.GetComponent<Enemy>().ApplyBullet(this);
		}
	}

	
	void Update()
	{
		if (m_IsFired)
			transform.localScale += new Vector3(SizeIncrement * Time.deltaTime,SizeIncrement * Time.deltaTime,0);
	}
	
	public override void Fire(Vector3 target)
	{
		m_IsFired = true;
		direction = (target - transform.position).normalized;
		m_Rigidbody2D.velocity = direction * Velocity;
		transform.rotation = Quaternion.LookRotation (Vector3.forward, direction);
	}
}
