/*
 * Pool of explosion objects gathered from the scene at Start. PlayExplosion moves the first free
 * one to the requested position and plays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionManager : MonoBehaviour {

    public static ExplosionManager Instance;
    public List<Explosion> explosions = new List<Explosion>();
    
    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        // Only Explosion objects that are active when Start runs join the pool.
        explosions.AddRange(FindObjectsOfType<Explosion>());
    }
	
	// Update is called once per frame
	void Update () 
    {    
	}

    public void PlayExplosion(Vector3 pos)
    {
        // Scans in list order. Destroyed entries compare equal to null and are skipped. If every
        // explosion is busy, nothing plays.
        for(int i = 0; i < explosions.Count; i++)
        {
            if (explosions[i] != null)
            {
                // Refreshes availability from the Animator right before reading it, since
                // Explosion does not update the flag on its own.
                explosions[i].CheckAvailability();

                if (explosions[i].availability)
                {
                    explosions[i].transform.position = pos;
                    explosions[i].PlayExplosion();
                    break;
                }
            }
        }
        
    }          
}
