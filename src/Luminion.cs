/*
 * Moves the object toward random points within half a unit of its starting position, at a speed
 * and scale chosen once in Start. It flips its x scale negative when the target offset's x is zero
 * or less.
 */
using UnityEngine;

[System.Serializable]
public class Luminion : MonoBehaviour
{
	Vector2 StartPos;
	Vector2 MovePosition;

	float SPD;
	float RandScale;

	public virtual void Start ()
	{
		StartPos = transform.position;
		MovePosition = new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));

		SPD = Random.Range(0.1f, 0.2f);
		RandScale = Random.Range(0.8f, 1f);

		transform.localScale = new Vector2(RandScale, RandScale);
	}

	public virtual void Update ()
	{
		// Assigning the Vector2 result sets z to 0, which matches the z of StartPos + MovePosition
		// in the comparison below.
		transform.position = Vector2.MoveTowards(transform.position, StartPos + MovePosition, SPD * Time.deltaTime);

		if (MovePosition.x <= 0) 
		{
			Vector3 Scale = transform.localScale;
			Scale.x = -RandScale;
			transform.localScale = Scale;
		}
		else 
		{
			Vector3 Scale = transform.localScale;
			Scale.x = RandScale;
			transform.localScale = Scale;
		}

		// MoveTowards lands exactly on the target, so this equality is reached and a new point is
		// chosen on arrival.
		if (transform.position == (Vector3)(StartPos + MovePosition))
			MovePosition = new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));
	}
}
