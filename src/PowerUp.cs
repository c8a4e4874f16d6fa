/*
 * Base power-up charged by damage dealt. ReduceCooldown adds damage until the charge reaches
 * CooldownTotal, TryUsePowerUp spends a full charge to apply the effect, and Update removes it
 * after PowerUpDuration seconds. Subclasses call the base methods to keep m_InUse in step.
 */
using UnityEngine;




public class PowerUp : MonoBehaviour {
    public float CooldownTotal;
    private float CurrentValue;
    public float PowerUpDuration;
    private bool m_InUse = false;
	public bool Available
	{
		get
		{
			return CurrentValue >= CooldownTotal;
		}
	}
    private float m_StartingTime;
    public void ReduceCooldown(float damage)
    {
        // The charge can overshoot: at 95 of 100, a 10-damage hit gives 105.
        if (CurrentValue < CooldownTotal)
        {
            CurrentValue += damage;
        }
    }
    public void TryUsePowerUp()
    {
        if (Available && !m_InUse)
        {
            CurrentValue = 0;
            ApplyEffect();
            // Real time is used so the duration ignores Time.timeScale, which SlowDownTime
            // changes.
            m_StartingTime = Time.realtimeSinceStartup;
           
        }
    }

    public virtual void ApplyEffect()
    {
        m_InUse = true;
        Debug.Log("APPLYING");
    }
    public virtual void RemoveEffect()
    {
        // Makes removal a no-op when no effect is active.
        if (!m_InUse)
            return;
        m_InUse = false;
    }
    void Update()
    {
        if (m_InUse && Time.realtimeSinceStartup > m_StartingTime + PowerUpDuration)
        {
            RemoveEffect();
        }
    }
}
