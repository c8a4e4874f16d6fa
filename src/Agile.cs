/*
 * Moves the enemy from its spawn point to where the ship was when StartMoving ran, weaving side to
 * side across that straight line. StartMoving snapshots the geometry, Update places the enemy each
 * frame from elapsed time, and ApplyBoost changes the weave and restarts the flight.
 */
using UnityEngine;

public class Agile : Enemy {
	public float Amplitude;
	public float FlightDuration;
	public float OscillationFrequency;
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

		Vector2 speedDirection = ShipPosition - transform.position;
		transform.rotation = Quaternion.LookRotation (Vector3.forward, speedDirection);


		StartingTime = Time.time;
		TotalDistance =  transform.position- ShipPosition;
		m_IsMoving = true;
		//mouvement sinusoidal le long de OriginToTarget.
		OriginToTarget = ShipPosition - transform.position;
		// Crossing the ship-to-enemy offset with the forward axis gives a vector perpendicular to
		// the path in the XY plane. Normalized and scaled by Amplitude, it is the largest sideways
		// offset.
		Vector3 Orthogonal = Vector3.Cross (TotalDistance, Vector3.forward);
		Orthogonal.Normalize ();
		LeftPoint = Amplitude * Orthogonal;
		RightPoint = -Amplitude * Orthogonal;
	}

	void Update()
	{
		if (m_IsMoving == true) {

			lastposition = transform.position;
			// t is 0 at start and 1 after FlightDuration seconds. It is not clamped, so past 1 the
			// line keeps going beyond the captured ship position.
			float t = (Time.time - StartingTime) / FlightDuration;
			//Point par défault i la courbe direction target
			Vector3 newPosition = ShipPosition +  (1 - t) * (TotalDistance);

			//addition de la sinusoide orientée correctement.
			newPosition += (Mathf.Sin(t*3.14f * OscillationFrequency)) * new Vector3(LeftPoint.x, LeftPoint.y, 0);

			newPosition.z = transform.position.z;
			transform.position = newPosition;
			// Faces the direction actually moved since last frame, so the sprite follows the
			// weave.
			transform.rotation = Quaternion.LookRotation(Vector3.forward, transform.position - lastposition);

		}
	}

	public override void ApplyBoost(int difficulty)
	{
		// Example with difficulty 2: OscillationFrequency +2, Amplitude from 5 to 3. If difficulty
		// exceeds Amplitude, the sign flips and the weave starts on the other side.
		StartingSpeed += difficulty*3;
		OscillationFrequency += difficulty;
		Amplitude -= difficulty;
		StartMoving ();
	}
}
