using UnityEngine;

/// <summary>
/// Hits count down from MaxForce; the shield is Ready while at least one point of force remains.
/// </summary>
public class Shield : MonoBehaviour
{
	public AudioClip ShieldHit;
	public AudioClip ShieldLastHit;
	public AudioClip ShieldShatter;
	public AudioClip ShieldRecharge;

	GameObject m_SelfGameObject;

	public ParticleSystem m_ParticleSystem;

	int m_CurrentForce;

	/// <summary>
	/// The max force.
	/// </summary>
	public int MaxForce = 3;

	/// <summary>
	/// Gets a value indicating whether this <see cref="Shield"/> is ready.
	/// </summary>
	/// <value><c>true</c> if ready; otherwise, <c>false</c>.</value>
	public bool Ready{
		get{
			return m_CurrentForce > 0;
		}
	}


	void Start ()
	{
		m_SelfGameObject = gameObject;

		// Start the shield at max force
		m_CurrentForce = MaxForce;
	}

	/// <summary>
	/// Gets the current force.
	/// </summary>
	/// <value>The current force.</value>
	public int CurrentForce {
		get { return m_CurrentForce; }
	}

	/// <summary>
	/// Damages the shield.
	/// It is destroyed if too much force is applied
	/// </summary>
	public void ApplyHit ()
	{
		--m_CurrentForce;

		//emit particles
		m_ParticleSystem.Emit(10);

		// With MaxForce 3, successive hits play ShieldHit, then ShieldLastHit, then only the clip
		// that Shatter plays.
		if (m_CurrentForce>1) {
			SoundManager.Instance.Play(ShieldHit);
		}
		else if (m_CurrentForce == 1) {
			SoundManager.Instance.Play(ShieldLastHit);
		}



		if (m_CurrentForce <= 0) {
			Shatter ();
		}

		Debug.Log("HIT : Current force : " + CurrentForce);
	}

	public void Activate()
	{
		m_SelfGameObject.SetActive(true);
	}

	public void Deactivate()
	{
		m_SelfGameObject.SetActive(false);
	}

	public void Shatter()
	{
		SoundManager.Instance.Play(ShieldShatter);
		Ship.Instance.DeactivateShield();
	}
}
