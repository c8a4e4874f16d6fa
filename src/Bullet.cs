/*
 * Projectile that flies straight toward its fire target through its Rigidbody2D. When it enters an
 * enemy trigger, it plays a hit sound, hands itself to the enemy for damage, then destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public AudioClip HitMarker;
    public float Damage;
    public float Velocity;
	public Rigidbody2D m_Rigidbody2D;
    protected Vector3 direction;


    void OnTriggerEnter2D(Collider2D other)
    {
		if (other.CompareTag ("Enemy")) {
			SoundManager.Instance.Play (HitMarker);
			other.GetComponent<Enemy> ().ApplyBullet (this);
			Destroy (this.gameObject);
		}
    }

    public virtual void Stop()
    {
        Destroy(gameObject);
    }

    public virtual void Fire(Vector3 target)
    {
        // Normalizing makes speed equal Velocity whatever the target's distance.
        direction = (target - transform.position).normalized;
        m_Rigidbody2D.velocity = direction * Velocity;
    }
	
}
