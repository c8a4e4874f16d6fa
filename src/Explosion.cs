/*
 * Pooled explosion effect driven by an Animator. PlayExplosion fires the "Explosion" trigger, and
 * CheckAvailability marks the object busy while layer 0 is in the "Explosion" state.
 * ExplosionManager refreshes the flag just before reading it.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    private Animator explosionAnimator;
    public bool availability;
	// Use this for initialization
	void Start () {
        explosionAnimator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayExplosion()
    {
        explosionAnimator.SetTrigger("Explosion");
    }

    public void CheckAvailability()
    {
        // Only layer 0 is checked.
        if(explosionAnimator.GetCurrentAnimatorStateInfo(0).IsName("Explosion"))
        {
            availability = false;
        }
        else
        {
           availability = true;
        }
    }
}
