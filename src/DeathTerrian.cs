/*
 * When the "PlayerCollider" collider enters this trigger, it starts the player's
 * FallInDeathTerrian coroutine, which runs on this component and not on the player.
 */
using UnityEngine;

[System.Serializable]
public class DeathTerrian : MonoBehaviour
{
    private GlobalVar Global;
    private PlayerControl PlayerControl;

    public virtual void Start ()
	{
        Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar> ();
        this.PlayerControl = GameObject.Find ("Player").GetComponent<PlayerControl> ();
	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerCollider") {
			StartCoroutine(this.PlayerControl.FallInDeathTerrian ());
		}
	}

	public virtual void Main ()
	{
	}
}
