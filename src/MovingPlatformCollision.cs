/*
 * Tracks whether the player is standing on this platform and registers it with the player's
 * controller. Each frame a line cast under the collider checks for the player's collider layer. A
 * collision only claims the platform when the player's Foot is above the platform top and no
 * platform is held yet, and leaving the collision clears it.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class MovingPlatformCollision : MonoBehaviour {
	private GameObject Player;
	private PlayerControl PlayerControl;
	
	public bool MovingPlatformTouched;
	
	public bool BottomSensor;
	
	private Collider2D Collider2D;
		
		
	public virtual void Start()
	{
		Player = GameObject.Find("Player");
		PlayerControl = Player.GetComponent<PlayerControl>();
		Collider2D = GetComponent<Collider2D>();
	}
	
	public virtual void Update()
	{ 
		// The segment spans the collider's full width 0.2 units below its bottom edge, and the
		// mask limits the hit test to the PlayerCollider layer.
		BottomSensor = Physics2D.Linecast(new Vector2(Collider2D.bounds.min.x, Collider2D.bounds.min.y 
			- 0.2f), new Vector2(Collider2D.bounds.max.x, Collider2D.bounds.min.y - 0.2f), 1 << 
			LayerMask.NameToLayer("PlayerCollider"));
	}
	
	public virtual void OnCollisionStay2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			// The foot must be strictly above the collider's top, so side or underside contact is
			// ignored. The null check keeps the first platform claimed.
			if ((!(Player.transform.Find("Foot").position.y <= GetComponent<Collider2D>().bounds.max.y))
				 && null == PlayerControl.MovingPlatform)
			{
				MovingPlatformTouched = true;
				PlayerControl.MovingPlatform = gameObject;
			}
		}
	}

	public virtual void OnCollisionExit2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			// The reference is cleared on any player exit, whichever platform set it.
			MovingPlatformTouched = false;
			PlayerControl.MovingPlatform = null;
		}
	}

	public virtual void Main() {}
}
