/*
 * Raises Active while a collider tagged PlayerCollider is inside this trigger, and clears it on
 * exit.
 */
using UnityEngine;

[System.Serializable]
public class WIActiveArea : MonoBehaviour
{
	public bool Active=false;
	public virtual void Main (){}

	public virtual void OnTriggerEnter2D (Collider2D coll){if(coll.gameObject.tag=="PlayerCollider")Active=true;}
	public virtual void OnTriggerExit2D (Collider2D coll){if(coll.gameObject.tag=="PlayerCollider")Active=false;}
}
