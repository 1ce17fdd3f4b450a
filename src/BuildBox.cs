/*
 * Caches its own Collider2D in Start; the collision and trigger handlers have empty bodies, so
 * contact does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildBox : MonoBehaviour{
	private bool CheckOneTime;
	private Collider2D Collider2D;
	
	public virtual void Start () {this.Collider2D = GetComponent<Collider2D>();}
	
	public virtual void OnCollisionEnter2D (Collision2D coll) {}

	public virtual void OnTriggerEnter2D (Collider2D coll) {}
	
	public virtual void OnTriggerExit2D (Collider2D coll) {}
}
