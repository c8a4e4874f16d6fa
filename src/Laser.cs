/*
 * Continuous beam weapon. Fire shows the beam and sets LaserState to 2, and Update counts it down
 * each frame, hiding the beam at zero, so the beam lasts only while Fire keeps being called.
 * Enemies touching it take damage on every enter and stay callback.
 */
using UnityEngine;

public class Laser : Bullet {
	public AudioClip EndSound;
	private bool contact = false;
	public float RotationSpeed = 10f;
	private Vector3 m_Target;
	public GameObject m_LaserBeam;
	private Vector3 targetDir;
	private Vector3 newDir;
	private float step;
	private int LaserState;
	/// <summary>
	/// Starts true so EndSound does not play before the first hit.
	/// </summary>
	private bool played = true;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Enemy")) {
			if (!contact) {
				played = false;
				SoundManager.Instance.Play (HitMarker);
			}
			contact = true;
			other.GetComponent<Enemy> ().ApplyBullet (this);
		}
	}
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag ("Enemy")) {
			other.GetComponent<Enemy>().ApplyBullet(this);
			contact = true;
		}
	}
	void Update()
	{
		// The trigger callbacks set contact and this clears it. The first frame without contact
		// after a hit plays EndSound once.
		if (contact) {
			contact = false;
		}
		else if (! played) {
			SoundManager.Instance.Play (EndSound);
			played = true;
		}
		
		
		// After Fire sets 2, the next Update leaves 1 and keeps rotating; the one after reaches 0
		// and hides the beam.
		LaserState -= 1;
		if (LaserState > 0) {
			//Rotate continuously orienting towards the target until LaserState <= 0
			
			targetDir = m_Target - transform.position;
			step = RotationSpeed * Time.deltaTime;
			// Turns the forward axis toward the target by at most RotationSpeed * deltaTime
			// radians per frame.
			newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0.0f);
			transform.rotation = Quaternion.LookRotation (newDir);
			
		}
		else {
			m_LaserBeam.SetActive (false);
		}
	}
	
	public override void Fire(Vector3 target)
	{
		LaserState = 2;
		m_Target = target;
		m_LaserBeam.SetActive (true);
	}

	/// <summary>
	/// Left empty, so when Tank calls Stop the beam is not destroyed.
	/// </summary>
	public override void Stop()
	{

	}
}
