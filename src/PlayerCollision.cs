/*
 * Relays hits on this child collider to the parent's PlayerControl. The collider that hit is
 * stored and PlayerHit is set. Enemy attacks are ignored during ImmortalFrame and traps during
 * ImmortalFrameTrap, so each immunity covers only its own tag.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class PlayerCollision : MonoBehaviour {
	private PlayerControl PlayerControl;
	
	public virtual void Start()
	{
		PlayerControl = transform.parent.GetComponent<PlayerControl>();
	}
	
	public virtual void OnTriggerEnter2D(Collider2D coll)
	{		
		if (coll.gameObject.tag == "EnemyAttack" && !(PlayerControl.ImmortalFrame))
		{
			transform.parent.GetComponent<PlayerControl>().PlayerHit = true;
			transform.parent.GetComponent<PlayerControl>().PlayerCollider = coll;
		}
		
		if (coll.gameObject.tag == "Trap" && !(PlayerControl.ImmortalFrameTrap))
		{
			transform.parent.GetComponent<PlayerControl>().PlayerHit = true;
			transform.parent.GetComponent<PlayerControl>().PlayerCollider = coll;
		}
	}

	public virtual void Main() {}
}
