/*
 * Runs a checkpoint bonfire. Each Update first checks for Enemy or SpecialEnemy colliders within 7
 * units and blocks use while any are there. Interacting inside the trigger lights the fire the
 * first time and saves that, stores the respawn position and scene, restores HP, SP and energy,
 * refills two item slots, clears status values and halts the player. It also starts OpenMenu,
 * which hides the HUD, shows smoke and the sit-down animation, respawns enemies and loot, and
 * finally opens BonfireMenu with a reference back to this bonfire.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class Bonfire : MonoBehaviour{
	private GlobalVar Global;
	private PlayerControl PlayerControl;
	private Animator PlayerAnimator;
	private Rigidbody2D PlayerRB;
	
	private bool Touched;
	
	private GameObject[] AllEnemy;
	private GameObject[] AllLoot;
	
	public  int ID;
	
	public  bool Deactive;
	private Collider2D[] EnemyFind;
	
	private AudioSource Audio;
	
	private GameObject Smoke;
	
	public virtual void Awake () {
		this.Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		this.PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
		this.PlayerAnimator = GameObject.Find("Player").GetComponent<Animator>();
		this.PlayerRB = GameObject.Find("Player").GetComponent<Rigidbody2D>();
		
		
		// Cached once in Awake; FindGameObjectsWithTag returns only active objects, so only
		// enemies and loot active at load are respawned later.
		this.AllEnemy = GameObject.FindGameObjectsWithTag("Enemy");
		this.AllLoot = GameObject.FindGameObjectsWithTag("Loot");
		
		this.Smoke = Camera.main.transform.Find("BonfireSmoke").gameObject;
		
		this.Audio = GetComponent<AudioSource>();
		
		if (this.Global.GameData.BonFires[this.ID - 1]) {
			this.transform.Find("Elements").gameObject.SetActive(true);
			this.Audio.Play();
		}
	}

	/// <summary>
	/// Timing: 0.7 s of smoke before the sit-down animation and respawn, then 1.4 s more before the
	/// menu appears.
	/// </summary>
	public virtual IEnumerator OpenMenu () {
		yield return new WaitForEndOfFrame();
		
		Camera.main.transform.Find("HUD").gameObject.SetActive(false);
		this.Smoke.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		
		this.PlayerAnimator.Play("SitDown", -1, 0);
		
		RespawnAll();
		yield return new WaitForSeconds(1.4f);
		
		this.Smoke.SetActive(false);
		Camera.main.transform.Find("BonfireMenu").gameObject.SetActive(true);
		Camera.main.transform.Find("BonfireMenu").GetComponent<BonfireMenu>().Bonfire = this;
	}
	
	public virtual void RespawnAll () {
		// A fresh array is all false, clearing every stored enemy flag before the cached enemies
		// are reactivated and told to respawn.
		this.Global.GameData.Enemys = new bool[20000];
		
		
		for (var i = 0; i < this.AllEnemy.Length; i++) {
			// Destroyed enemies compare equal to null and are skipped.
			if (this.AllEnemy[i] != null) {
				this.AllEnemy[i].SetActive(true);
				this.AllEnemy[i].SendMessage("Respawn", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		for (var i2 = 0; i2 < this.AllLoot.Length; i2++) this.AllLoot[i2].SendMessage("Respawn", SendMessageOptions.DontRequireReceiver);
	}
	
	public  virtual void FindEnemyInRage () {
		this.EnemyFind = Physics2D.OverlapCircleAll(this.transform.position, 7, 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("SpecialEnemy"));
		if (this.EnemyFind.Length > 0) this.Deactive = true;
		else this.Deactive = false;
	}
	
	
	/// <summary>
	/// Shows the tip only for a player already inside the trigger while no enemy is near.
	/// </summary>
	public  virtual void ShowControlTip () {
		if (this.Touched && !this.Deactive) this.transform.Find("Tip").gameObject.SetActive(true);
	}
	
	public virtual void Update () {
		FindEnemyInRage();
		
		if (this.PlayerControl.PlayerCanInteract() == true) {
			if (!this.Deactive) {
				if (Input.GetKeyDown(this.Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown(this.Global.GameControl.JoystickButtonRB)) {
					if (this.Touched) {
						StartCoroutine(this.OpenMenu());
						
						
						if (!this.Global.GameData.BonFires[this.ID - 1]) {
							this.transform.Find("Elements").gameObject.SetActive(true);
							this.Audio.Play();
							
							this.Global.GameData.BonFires[this.ID - 1] = true;
						};
						
						// The respawn point is the player's saved position, not the bonfire's own
						// transform.
						this.Global.GameData.BonFirePosX = this.Global.GameData.PlayerPosX;
						this.Global.GameData.BonFirePosY = this.Global.GameData.PlayerPosY;
						this.Global.GameData.BonFireSceneName = ApplicationX.loadedLevelName();
						
						
						this.Global.GameData.PlayerCurrHP = this.Global.GameData.PlayerMaxHP;
						this.Global.GameData.PlayerCurrSP = this.Global.GameData.PlayerMaxSP;
						this.Global.GameData.PlayerCurrEnergy = this.Global.GameData.PlayerMaxEnergy;
						
						// Slot 0 is refilled to 3 and slot 1 to 1 on each rest.
						this.Global.GameData.ItemQuantity[0] = 3;
						this.Global.GameData.ItemQuantity[1] = 1;
						
						this.Global.GameData.PoisonValue = 0;
						this.Global.GameData.BurnValue = 0;
						this.Global.GameData.BlindValue = 0;
						this.Global.GameData.DoomValue = 0;
						this.Global.GameData.IllusionActiveHP = 0;
						
						
						var x = 0;
						var VelocityX = this.PlayerRB.velocity;
						VelocityX.x = x;
						this.PlayerRB.velocity = VelocityX;
						this.PlayerAnimator.SetBool("Move", false);
						this.PlayerControl.Stop = true;
						this.PlayerControl.Defend = false;
						
						
						
						this.Global.BonFireActive = true;
						this.transform.Find("Tip").gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			// If enemies are near on entry, Touched stays false until the player leaves and enters
			// again, even after they clear.
			if (!this.Deactive) {
				this.transform.Find("Tip").gameObject.SetActive(true);
				this.Touched = true;
			}
		}
	}

	public virtual void OnTriggerExit2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider") {
			this.transform.Find("Tip").gameObject.SetActive(false);
			this.Touched = false;
		}
	}
}
