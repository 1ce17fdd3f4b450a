/*
 * Kills this object's parent when the player's body touches this trigger and the player has
 * neither immortal-frame flag set, by sending it SetZeroHP.
 */
using UnityEngine;

[System.Serializable]
public class EnemyCollisionDeath : MonoBehaviour {
	private PlayerControl PlayerControl;
	public virtual void Start () { PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>(); }
	public virtual void OnTriggerEnter2D (Collider2D coll) { if (coll.gameObject.tag == "PlayerCollider" && !PlayerControl.ImmortalFrameEvade && !PlayerControl.ImmortalFrame) transform.parent.SendMessage("SetZeroHP", SendMessageOptions.DontRequireReceiver); }
}
