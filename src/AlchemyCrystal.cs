/*
 * Turns a key-gated crystal into a timed switch for its child platforms. When the player is inside
 * the trigger (Touched) and presses interact while holding the matching key, Update marks the
 * crystal Active. It also sets the shared Global.AlchemyCrystalActive flag so no crystal can start
 * while it runs, and sends "Active" to the platforms. Count then accumulates frame time while
 * Clock plays a ticking sound, and when Count reaches Duration the platforms get "Deactive", the
 * end clip plays and both flags clear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class AlchemyCrystal : MonoBehaviour{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private InfoLogSystem InfoLogSystem;
	
	private PlayerControl PlayerControl;
	
	private GameObject Platforms;
	
	public int KeyItemID;
	public float Duration;
	
	public AudioClip[] Audios;
	private float Count;
	private bool Touched;
	private bool Active;
	private AudioSource AudioSource;
	private bool CanPlayAudio = true;
	private int Index;
	
	public virtual void Start () {
		this.Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		this.GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		this.InfoLogSystem = Camera.main.transform.Find("HUD").Find("InfoLogSystem").GetComponent<InfoLogSystem>();
		
		this.PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
		
		this.Platforms = this.transform.Find("Platforms").gameObject;
		
		this.AudioSource = GetComponent<AudioSource>();
		
		// Every crystal clears the shared flag when it starts, so the scene begins with none
		// running.
		this.Global.AlchemyCrystalActive = false;
	}
	
	 /// <summary>
	 /// Started from Update every frame while Active; CanPlayAudio makes every call after the first
	 /// in each tick return at once. Index alternates Audios[0] and Audios[1], and the pause after
	 /// each clip shrinks with the time left: with Duration 20 and Count 12, 8 seconds remain, so
	 /// WaitTime is 0.3; at 3 or fewer it is 0.
	 /// </summary>
	 public virtual IEnumerator Clock () {
		if (CanPlayAudio == true) {
			var WaitTime = 0.5f;
			
			if (Duration - Count <= 10) WaitTime = 0.3f; 
			if (Duration - Count <= 6) WaitTime = 0.15f; 
			if (Duration - Count <= 3) WaitTime = 0f;
			
			this.AudioSource.clip = this.Audios[Index];
			this.AudioSource.Play();
				
			CanPlayAudio = false;
			Index += 1;
			yield return new WaitForSeconds(WaitTime + AudioSource.clip.length);
			CanPlayAudio = true;
			
			if (Index == 2) Index = 0;
		};
	}
	
	/// <summary>
	/// Index here is the parameter, not the field: 1 sends Active and 2 sends Deactive to each
	/// direct child of Platforms, children without that method are skipped, and other values do
	/// nothing.
	/// </summary>
	public virtual void PlatformBehaviour (int Index) {
		if (Index == 1) {
			for (var i = 0; i < this.Platforms.transform.childCount; i++){
				this.Platforms.transform.GetChild(i).SendMessage("Active", SendMessageOptions.DontRequireReceiver);
			};
		}
		
		if (Index == 2) {
			for (var i2 = 0; i2 < this.Platforms.transform.childCount; i2++){
				this.Platforms.transform.GetChild(i2).SendMessage("Deactive", SendMessageOptions.DontRequireReceiver);
			};
		}
	}
	
	public virtual void Update () {
		if (this.PlayerControl.PlayerCanInteract() == true && !this.Active && !this.Global.AlchemyCrystalActive) {
			// && binds tighter than ||, so the keyboard key counts only when no joystick is
			// connected, while the RB button counts in either case.
			if (Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonRB)) {
				// KeyItemID is 1-based, so KeyItemID 1 reads KeyQuantity[0].
				if (this.Touched && this.Global.GameData.KeyQuantity[this.KeyItemID - 1] > 0) {
					this.Active = true;
					this.Global.AlchemyCrystalActive = true;
					PlatformBehaviour(1);
					this.transform.Find("Crystal").GetComponent<AudioSource>().Play();
					GetComponent<Animator>().Play("CrystalActive", -1, 0);
					this.transform.Find("Tip").gameObject.SetActive(false);
				}
				else if (this.Touched) {
					// Pressing interact inside the trigger without the key plays the failure clip.
					this.AudioSource.clip = this.Audios[3];
					this.AudioSource.Play();
				};
			}
		};
		
		if (this.Active) {
			this.Count += Time.deltaTime;
			
			StartCoroutine(this.Clock());
			
			
			if (this.Count >= this.Duration) {
				if (this.Touched) this.transform.Find("Tip").gameObject.SetActive(true);
				GetComponent<Animator>().Play("CrystalIdle", -1, 0);
				
				// Audios[2] is the end clip; the array needs at least four clips, since index 3 is
				// the failure clip.
				this.AudioSource.clip = this.Audios[2];
				this.AudioSource.Play();
				
				this.Count = 0;
				PlatformBehaviour(2);
				this.Global.AlchemyCrystalActive = false;
				this.Active = false;
			}
		};
		
		// Runs every frame, so the tip reappears once no crystal is running and the player is
		// still inside the trigger.
		if (!this.Global.AlchemyCrystalActive && this.Touched == true) this.transform.Find("Tip").gameObject.SetActive(true);
	}

	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			if (!this.Global.AlchemyCrystalActive) {
				this.transform.Find("Tip").gameObject.SetActive(true);
				// Shows the key's icon and name with the held count over 1, e.g. a count of 0
				// reads 0/1.
				this.InfoLogSystem.ShowLog1(this.GameSystem.KeyIcon[(this.KeyItemID - 1)], this.GameSystem.KeyNames[(this.KeyItemID - 1)] + " " + this.Global.GameData.KeyQuantity[this.KeyItemID - 1] + "/1", new Color32(208, 255, 120, 255));
			};
			
			this.Touched = true;
		}
	}

	public virtual void OnTriggerExit2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			this.transform.Find("Tip").gameObject.SetActive(false);
			this.InfoLogSystem.HideLog1();
			
			this.Touched = false;
		}
	}
}
