/*
 * Base enemy: registers with EnemyManager on Start, heads straight for the ship, loses Life to
 * bullets, and on death scores, plays effects, unregisters and destroys itself. Subclasses replace
 * StartMoving for other flight paths and ApplyBoost for per-wave scaling.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public float Life;
	public ParticleSystem m_ParticleSystem;
	protected Rigidbody2D m_Rigidbody2D;
	public float StartingSpeed = 1f;

	private Animation screenshake;
	public AudioClip SpawnSound;
	public AudioClip DeathSound;
	public float SpawnSoundVolume = 100;
	public float DeathSoundVolume = 100;

	public AudioSource deathSound;

	public GameObject child;
	private bool m_IsDead = false;

	// Use this for initialization
	void Awake () {
		// Cached in Awake, which runs during Instantiate, so ApplyBoost called right after
		// spawning can already set velocity.
		m_Rigidbody2D = GetComponent<Rigidbody2D>();
	}

	void Start()
	{
		EnemyManager.Instance.EnemiesInPlay.Add (this);
		screenshake = GameObject.Find("Main Camera") .GetComponent<Animation>();
		// The spawner's ApplyBoost already ran StartMoving before Start. This runs it again with
		// the boosted values.
		StartMoving ();
		SoundManager.Instance.PlayAtVolume (SpawnSound, SpawnSoundVolume);
	}

	// Update is called once per frame
	void Update () {
	}

	public virtual void StartMoving()
	{
		Vector2 speedDirection = Ship.Instance.transform.position - transform.position;
		transform.rotation = Quaternion.LookRotation (Vector3.forward, speedDirection);

		// Velocity is set once toward the ship's position at this moment. The enemy does not track
		// the ship afterwards.
		m_Rigidbody2D.velocity = speedDirection.normalized * StartingSpeed;
	}

    public virtual void ApplyBullet(Bullet bullet)
    {
        Life -= bullet.Damage;
        // Each hit's damage also charges the equipped power-up.
        Ship.Instance.EquippedPowerUp.ReduceCooldown(bullet.Damage);
        m_ParticleSystem.Emit(1);
        if (Life<=0)
        {
            Death();
        }
    }



	public void Death()
	{
		// Death can be reached from both ApplyBullet and KillAllEnemies. The flag keeps scoring
		// and effects to one run.
		if (m_IsDead)
			return;
		m_IsDead = true;
        GameManager.Instance.AddScore(1);
		SoundManager.Instance.PlayAtVolume (DeathSound, DeathSoundVolume);
		EnemyManager.Instance.EnemiesInPlay.Remove (this);
		screenshake.Play();
		ExplosionManager.Instance.PlayExplosion(gameObject.transform.position);
		Destroy(this.gameObject);
	}

	public virtual void ApplyBoost(int difficulty)
	{
		// Example: difficulty 2 adds 6 to StartingSpeed before the velocity is set again.
		StartingSpeed += difficulty*3;
		
		StartMoving ();
	}
}
