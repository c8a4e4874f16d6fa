/*
 * Trigger zone that unregisters and destroys any enemy entering it. Enemies that leave play
 * therefore do not hold back the wave-end check on EnemiesInPlay.
 */
using UnityEngine;

public class EnemyLimit : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Enemy") ) {
			EnemyManager.Instance.EnemiesInPlay.Remove (other.GetComponent<Enemy> ());
			Destroy (other.gameObject);
		}
	}
}
