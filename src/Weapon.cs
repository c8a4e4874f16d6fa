/*
 * Base weapon: Start loads the bullet prefab named by BulletName from Resources and finds the
 * Animation on the object named ShipComplete. TryFire, at most once per Frequency seconds, spawns
 * a copy of the prefab at the gun and fires it at the target.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{

    public string BulletName;
    protected GameObject LoadedBullet;
    public float Frequency;

    public AudioSource GunSound;

    Animation shipShootingBackMovement;

    protected GameObject bulletGO;
    protected Bullet bulletScript;
    protected float m_LastShotTime;
    
    void Start ()
    {
        // Negative infinity lets the very first TryFire pass the rate check.
        m_LastShotTime = float.NegativeInfinity;
        LoadedBullet = (GameObject)Resources.Load(BulletName);
        shipShootingBackMovement = GameObject.Find("ShipComplete").GetComponent<Animation>();
    }

    void Update()
    {
        
    }

    public virtual void TryFire(Vector3 target)
    {
        // With a Frequency of 0.5 and a shot at 10.0, calls are blocked until the time passes
        // 10.5.
        if (Time.realtimeSinceStartup > m_LastShotTime + Frequency)
        {
            if (UserConfig.SoundFX)
                GunSound.Play();


            shipShootingBackMovement.Play();


            m_LastShotTime = Time.realtimeSinceStartup;
            bulletGO = (GameObject)Instantiate(LoadedBullet, transform.position, Quaternion.identity);
            bulletScript = bulletGO.GetComponent<Bullet>();
            bulletScript.Fire(target);

        }
    }
}
