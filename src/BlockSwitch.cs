/*
 * A one-time wall switch: when the player inside its trigger presses interact, it plays its sound,
 * swaps to the pressed Image, opens the linked GearBlock and stores the state in
 * Global.GameData.Switch, then removes this component. ID is 1-based, so ID 1 uses Switch[0].
 */
using UnityEngine;
using System;

[Serializable]
public class BlockSwitch : MonoBehaviour{
	private GlobalVar Global;
	private PlayerControl PlayerControl;
	
	public int ID;
	
	public Sprite Image;
	
	public GameObject GearBlock;
	
	private SpriteRenderer Sprite;
	
	private bool Touched;
	
	public virtual void Awake () {
		this.Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		this.PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
		
		this.Sprite = GetComponent<SpriteRenderer>();
		
		// A switch already pressed in the save shows the pressed sprite and drops its script at
		// load, so it cannot be used again.
		if (this.Global.GameData.Switch[this.ID - 1]) {
			this.Sprite.sprite = this.Image;
			Destroy(this);
		};
	}
	
	public virtual void Update () {
		if (this.PlayerControl.PlayerCanInteract() == true) {
			if (this.Touched == true) {
				if (Input.GetKeyDown(this.Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown(this.Global.GameControl.JoystickButtonRB)) {
					GetComponent<AudioSource>().Play();
					
					this.transform.Find("Tip").gameObject.SetActive(false);
					this.Sprite.sprite = this.Image;
					this.GearBlock.GetComponent<GearBlock>().SetOpen();
					this.Global.GameData.Switch[this.ID - 1] = true;
					
					Destroy(this);
				}
			}
		}
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			this.transform.Find("Tip").gameObject.SetActive(true);
			this.Touched = true;
		}
	}

	public virtual void OnTriggerExit2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			this.transform.Find("Tip").gameObject.SetActive(false);
			this.Touched = false;
		}
	}
}
