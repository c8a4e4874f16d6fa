using UnityEngine;

/// <summary>
/// Player ship reached through Instance; it fires the equipped weapons and decides what an enemy
/// contact does.
/// </summary>
public class Ship : MonoBehaviour
{
    public enum ShipState
    {
        NORMAL,
        SHIELD,
        INVINCIBLE,
    }

    /// <summary>
    /// Assigned in Awake, so it is unset before any Ship wakes and the last one to wake wins.
    /// </summary>
    public static Ship Instance;

    public GameObject Canon;
    public AudioClip DeathSound;

    public bool m_Invincible = false;

    

    ShipState m_CurrentState;

    //Shield
    public Shield EquippedShield;

    //Weapon
    public Weapon EquippedWeapon;
    public Weapon SecondaryWeapon;
    public bool SecondaryWeaponActivated;

    //PowerUp
    public PowerUp EquippedPowerUp;

    Camera mainCamera;

    

    public ShipState CurrentState { get { return m_CurrentState; } }

    void Awake()
    {
        Instance = this;
        mainCamera = Camera.main;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    #region PowerUp
    public void TryUsePowerUp()
    {
        EquippedPowerUp.TryUsePowerUp();
    }
    #endregion

    #region Shield
    public void ActivateShield()
    {
        // With no force left the shield stays off and the state is unchanged.
        if (EquippedShield.Ready)
        {
            m_CurrentState = ShipState.SHIELD;
            EquippedShield.Activate();
        }
    }

    public void DeactivateShield()
    {
        m_CurrentState = ShipState.NORMAL;
        EquippedShield.Deactivate();
    }
    #endregion


    /// <summary>
    /// Shoot the specified target.
    /// Target is expected to be in the Screen space reference with the origin in the lower left corner
    /// </summary>
    /// <param name="target">Target.</param>
    public void Shoot(Vector2 target)
    {
        // Convert point to appropriate screen base
        Vector3 newPos = target;
        // ScreenToWorldPoint takes z as distance from the camera; a camera at z = -10 looking
        // along +z gives 10, which lands on the plane z = 0.
        newPos.z = mainCamera.transform.position.z * -1;
        Vector3 worldTarget = mainCamera.ScreenToWorldPoint(newPos);

        // After conversion, compute direction from world point
        EquippedWeapon.TryFire(worldTarget);


        // If we got a second weapon as well
        if (SecondaryWeaponActivated)
        {
            SecondaryWeapon.TryFire(worldTarget);
        }

        if (Canon != null)
        {
            // Runs from the target back to the ship; LookRotation turns the canon's up axis along
            // it.
            Vector2 OriginToTarget = transform.position - worldTarget;
            Canon.transform.rotation = Quaternion.LookRotation(Vector3.forward, OriginToTarget);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy")){
            ApplyHit();
        }
    }

    public void ApplyHit()
    {
        // The flag, not ShipState, blocks hits, and it is tested before the state.
        if (m_Invincible) return;

        // In the INVINCIBLE state a hit matches neither branch and does nothing.
        if (CurrentState == ShipState.NORMAL)
        {
            ShipDeath();
        }
        else if(CurrentState == ShipState.SHIELD)
        {
            EquippedShield.ApplyHit();
        }
    }

    public void ActivateInvincibility()
    {
        m_Invincible = true;
    }

    public void DeactivateInvincibility()
    {
        m_Invincible = false;
    }

    public void ShipDeath()
    {
        // Explosion
        ExplosionManager.Instance.PlayExplosion(gameObject.transform.position);

        // Sound
        SoundManager.Instance.Play(DeathSound);

        // GameOver
        GameManager.Instance.GameOver();

        // The ship is relocated, not disabled, after GameOver is requested.
        transform.position = new Vector3(0,-50,0);
    }
}
