/*
 * Destroys any object tagged "Bullet" that enters this trigger, removing shots that leave play.
 */
using UnityEngine;

public class ScreenLimit : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Bullet")) {
			Destroy (other.gameObject);
		}
	}
}
