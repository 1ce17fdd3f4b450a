/*
 * Moves the Platform child by velocity toward a destination while CanMove is set. It starts with
 * StartTarget, then alternates between the ST and ET children. On each arrival it stops and clears
 * CanMove until CanMove is set again. As it moves, chains above ChainMaxY are hidden and those
 * below are shown, the gear turns with the vertical speed, and a player on the rising platform is
 * given its upward speed. All of this is skipped while Global.Pause is set.
 */
using UnityEngine;

public class CagePlatform : MonoBehaviour
{

	GlobalVar Global;
	GameObject Player;

	PlayerControl PlayerControl;

	Rigidbody2D PlayerRb;
	Rigidbody2D PlatformRb;

	Transform StartTransform;
	Transform EndTransform;

	Transform Platform;
	MovingPlatformCollision PlatformCollision;

	Transform Gear;

	Vector3 Direction;
	Transform Destination;

	public bool CanMove = false;

	public float      Speed = 400;
	public Transform  StartTarget;
	public Transform  ChainMaxY;
	public Transform  Chains;

	public virtual  void Start ()
	{
		Global      = (GlobalVar) GameObject.Find ("GlobalVar").GetComponent(typeof(GlobalVar));
		Player      = GameObject.Find ("Player");
		PlayerRb    = Player.GetComponent<Rigidbody2D> ();
		PlayerControl = Player.GetComponent<PlayerControl> ();

		StartTransform = transform.Find ("ST");
		EndTransform   = transform.Find ("ET");

		Platform      = transform.Find ("Platform");
		PlatformRb    = Platform.GetComponent<Rigidbody2D> ();
		PlatformCollision = Platform.GetComponent<MovingPlatformCollision> ();
		Gear          = transform.Find ("Gear").Find("Image");
		SetDestination (StartTarget);
		ChainsSystem ();
	}

	public virtual  void SetDestination (Transform Dest)
	{
		Destination = Dest;
		// Direction is fixed when the destination is set, so the platform travels in a straight
		// line at constant speed.
		Direction = (Destination.position - Platform.position).normalized;
	}

	void ChainsSystem ()
	{
		for (int i = 0; i < Chains.childCount; i++) {						
			// A chain exactly at ChainMaxY's height keeps its current state.
			if (Chains.GetChild(i).transform.position.y > ChainMaxY.position.y) {
				Chains.GetChild (i).gameObject.SetActive (false);
			}
			if (Chains.GetChild(i).transform.position.y < ChainMaxY.position.y) {
				Chains.GetChild (i).gameObject.SetActive (true);
			}
		}
	}

	public virtual void RotateGear (float Val)
	{
		Gear.Rotate (new Vector3 (0, 0, Val));
	}

	public virtual void FixedUpdate ()
	{
		if (!Global.Pause) {
			// While BottomSensor is set, only upward travel is allowed.
			if (CanMove && (!PlatformCollision.BottomSensor || Direction.y > 0)) {
				// Example: Speed 400 with fixedDeltaTime 0.02 gives a velocity magnitude of 8.
				PlatformRb.velocity =  (Direction) * (Speed * Time.fixedDeltaTime);
				ChainsSystem ();
			}

			if (PlatformCollision.BottomSensor) {
				if (PlatformRb.velocity.y < 0) {
					PlatformRb.velocity = Vector2.zero;
				}
			}

			// Arrival threshold: with those numbers, 400 / 50 * 0.02 = 0.16 units.
			if (Vector3.Distance (Platform.position, Destination.position) < (Speed / 50) * Time.fixedDeltaTime) {
				if (CanMove) {
					PlatformRb.velocity = Vector2.zero;						
					// If StartTarget is neither ST nor ET, the first arrival sends the platform to
					// ST.
					SetDestination ((Destination == StartTransform) ? EndTransform : StartTransform);
					Gear.parent.GetComponent<AudioSource>().Stop ();
					CanMove = false;
					PlayerControl.Rigidbody2D.velocity = Vector2.zero;
				}
			}
			RotateGear (-1 * PlatformRb.velocity.y);
			if (PlatformCollision.MovingPlatformTouched) {
				if (PlatformRb.velocity.y > 0) {
					PlayerRb.velocity = new Vector2 (PlayerRb.velocity.x, PlatformRb.velocity.y);
				} 
			} else {
				// Without the player on it, downward velocity is cleared, so the platform only
				// descends while the player is on it.
				if (PlatformRb.velocity.y < 0) {				
					PlatformRb.velocity = Vector2.zero;
				}
			}
		}
	}

}
