/*
 * Enemy that flies from its spawn point to the ship position captured in StartMoving, bowing out
 * in one sideways arc. The arc's side comes from the screen half it spawns on. ApplyBoost shortens
 * FlightDuration and restarts the flight.
 */
using UnityEngine;

public class Raptor : Enemy {
	protected float Amplitude;
	public float FlightDuration;
	private bool m_IsMoving = false;
	private float StartingTime;
	private Vector3 TotalDistance;
	private Vector2 OriginToTarget;

	private Vector2 LeftPoint;
	private Vector2 RightPoint;

	private Vector3 ShipPosition;
	private Vector3 lastposition;


	public override void StartMoving()
	{
		ShipPosition = Ship.Instance.transform.position;

		// Left half of the screen gives +10 and right half -10. With the enemy above the ship,
		// Orthogonal points to +x, so left spawns bow right and right spawns bow left, toward the
		// middle.
		if(Camera.main.WorldToScreenPoint(transform.position).x < Screen.width/2f)
			Amplitude = 10f;
		else
			Amplitude = -10f;

		Vector2 speedDirection = ShipPosition - transform.position;
		transform.rotation = Quaternion.LookRotation (Vector3.forward, speedDirection);


		StartingTime = Time.time;
		TotalDistance =  transform.position- ShipPosition;
		m_IsMoving = true;
		//mouvement sinusoidal le long de OriginToTarget.
		OriginToTarget = ShipPosition - transform.position;
		// For an offset (dx, dy), this cross product is (dy, -dx), perpendicular to the path.
		Vector3 Orthogonal = Vector3.Cross (TotalDistance, Vector3.forward);
		Orthogonal.Normalize ();
		// The normalized ship position is added too, so the offset is not purely perpendicular.
		LeftPoint = Amplitude * Orthogonal + ShipPosition.normalized;
		RightPoint = -Amplitude * Orthogonal + ShipPosition.normalized;
	}

	void Update()
	{
		if (m_IsMoving == true) {

			lastposition = transform.position;
			float t = (Time.time - StartingTime) / FlightDuration;
			//Point par défault i la courbe direction target
			Vector3 newPosition = ShipPosition +  (1 - t) * (TotalDistance);

			//addition de la sinusoide orientée correctement.
			newPosition += (Mathf.Sin(3.14f * t) ) * new Vector3(LeftPoint.x, LeftPoint.y, transform.position.z);

			newPosition.z = transform.position.z;
			transform.position = newPosition;
			transform.rotation = Quaternion.LookRotation(Vector3.forward, transform.position - lastposition);


		}
	}
	public override void ApplyBoost(int difficulty)
	{
		// Example: a FlightDuration of 3 with difficulty 2 becomes 2.4 seconds.
		FlightDuration -= difficulty*0.3f;
		StartMoving ();
	}
}
