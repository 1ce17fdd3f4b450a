/*
 * Runs one melee enemy in a 2D scene. While the game is unpaused, Update reads ground and wall
 * sensors, caps fall speed and ticks burn and poison. When the player is in a box near the foot,
 * it walks toward them, then charges and swings one of two attacks. OnTriggerEnter2D turns hits
 * from player attacks, skills, illusions, items, traps and kill zones into HP loss, status effects
 * and a knockback stun. At zero HP, Remove records the kill in Global.GameData.Enemys so that
 * Start deactivates the enemy on later loads. The attack cycle moves through shared flags in
 * order: ChargeAttack, then Attack and IsInAttack, then EndAttack sets IsEndAttack, then
 * ResetAttack clears the flags after delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

using Random = UnityEngine.Random;

#pragma warning disable
[Serializable]
public class MadSack : MonoBehaviour {
	private GlobalVar Global;
	private GameObject Player;
	private Transform Ground;
	private Transform Wall;
	private GameObject Warning;
	private GameObject EnemyAttack;
	private Transform Foot;
	private Transform HUD;
	private EnemyHUD HUDHP;

	/// <summary>
	/// One-based index into Global.GameData.Enemys; Start and Remove both read slot ID - 1.
	/// </summary>
	public int ID;
	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject Blood;
	public GameObject Fire;
	public GameObject HitEffect;
	public GameObject PlayerHUD;
	//------------------------
	private GameObject PoisonEffect;
	private GameObject BurnEffect;
	private Rigidbody2D Rigidbody2D;
	private Animator Animator;
	//------------------------
	private bool Grounded;
	private bool WallSensor;
	private float AttackDistance;
	private bool Attack;
	private bool IsInAttack;
	private int Hit;
	private bool Stun;
	/// <summary>
	/// Integer roll from 1 to 10, since the int Random.Range excludes its maximum; 1 to 6 picks
	/// Attack1 (60%) and 7 to 10 picks Attack2.
	/// </summary>
	private int RandomAttack;

	public int HP = 600;
	private int MaxHP;
	public int DMG = 100;
	public int EnergyDMG = 30;
	//-----	Skill ATK Resistence
	public float DMGAbsorb = 30;
	public float FireDMGAbsorb = 20;
	/// <summary>
	/// Status resistances are compared with a 0 to 100 roll; the status applies only when the roll
	/// exceeds the value, so 100 blocks it almost completely.
	/// </summary>
	public float PoisonResistence = 0;
	public float BurnResistence = 0;
	//-----
	public int Spirits;
	private float SPD;
	private bool Poison;
	private bool Burn;
	private float PoisonCount;
	private float BurnCount;
	private int PoisonSec;
	private int BurnSec;

	public GameObject[] Items;
	/// <summary>
	/// Drop chance per entry of Items, matched by position; SpawnDrops walks both with the same
	/// Index.
	/// </summary>
	public List<int> ItemsDropPerc = new List<int>();
	private int Index;
	private int Perc;
	public AudioClip[] Sounds;
	private Vector3 StartPos;
	//-----
	private float CountAttack;
	private float AttackTime;
	private bool ChargeAttack;
	private float CountEndAttack;
	private float ResetAttackTime;
	private bool IsEndAttack;
	private Transform AttackerPosition;

	/// <summary>
	/// Finds each child by name, so a prefab missing any of them throws here. Start also copies DMG
	/// and EnergyDMG into the EnemyAttack hitbox and captures the inspector HP as MaxHP.
	/// </summary>
	public virtual void Start() {
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		AttackDistance = Random.Range(1.9f, 2.5f);
		Ground = transform.Find("Ground");
		Wall = transform.Find("Wall");
		Warning = transform.Find("Warning").gameObject;
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		SPD = Random.Range(1.7f, 2f);
		StartPos = transform.position;
		MaxHP = HP;
		HUD = transform.Find("HUD");
		HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
		RandomAttack = Random.Range(1, 11);
		ResetAttackTime = Random.Range(0.7f, 1.1f);
		// An enemy already killed in saved data is only deactivated, with no death animation or
		// drops.
		if (Global.GameData.Enemys[ID - 1]) Remove(false, false);
	}
	/// <summary>
	/// Counts charge time up to AttackTime, which Update rolls between 0.3 and 0.4 s. It then faces
	/// the player and starts an attack. Attack stays true, blocking new charges, until ResetAttack
	/// clears it.
	/// </summary>
	public virtual void StartAttack() {
		if (ChargeAttack && !Stun && !Attack) {
			CountAttack += Time.deltaTime;
			if (CountAttack >= AttackTime && !Animator.GetBool("Death")) {
				FlipX();
				if (RandomAttack <= 6) Animator.SetBool("Attack1", true);
				else Animator.SetBool("Attack2", true);
				CountAttack = 0;
				ChargeAttack = false;
				Attack = true;
				IsInAttack = true;
				Warning.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Kills at once and takes the explosive path of Remove: the collider is disabled and the body
	/// made kinematic instead of playing the death animation.
	/// </summary>
	public virtual void Explosion() {
		HP = 0;
		HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
		Remove(true, true); //true = ByHP, true = Explosive
	}
	/// <summary>
	/// Clears the animator attack bools and rerolls the distance and attack choice. Attack itself
	/// stays set; IsEndAttack starts the cooldown that ResetAttack counts.
	/// </summary>
	public virtual void EndAttack() {
		Animator.SetBool("Attack1", false);
		Animator.SetBool("Attack2", false);
		AttackDistance = Random.Range(1.9f, 2.5f);
		RandomAttack = Random.Range(1, 11);
		CountEndAttack = 0;
		IsEndAttack = true;
	}
	/// <summary>
	/// Update passes 0.2, so facing unlocks 0.2 s after an attack ends. Attack clears after
	/// ResetAttackTime, 0.7 to 1.1 s; with 0.9 the next charge can begin 0.9 s after EndAttack.
	/// Time1 must stay below 0.7 so that IsInAttack clears before IsEndAttack stops the count.
	/// </summary>
	public virtual void ResetAttack(float Time1) {
		if (IsEndAttack) {
			CountEndAttack += Time.deltaTime;
			if (CountEndAttack >= Time1) IsInAttack = false;
			if (CountEndAttack >= ResetAttackTime) {
				Attack = false;
				ResetAttackTime = Random.Range(0.7f, 1.1f);
				IsEndAttack = false;
			}
		}
	}
	/// <summary>
	/// Stun blocks movement, charging and further stuns until this runs.
	/// </summary>
	public virtual void EndStun() {
		Stun = false;
	}
	/// <summary>
	/// Scale x of 1 means the player is to the left. StartSpeedAttack reads this sign to choose its
	/// dash direction.
	/// </summary>
	public virtual void FlipX() {
		//Flip X
		if (Player.transform.position.x < transform.position.x) transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
		else transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
	}
	/// <summary>
	/// Tints the sprite red for 0.15 s as hit feedback.
	/// </summary>
	public virtual IEnumerator ChangeColor() {
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
		yield return new WaitForSeconds(0.15f);
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
	}
	/// <summary>
	/// Ignored while laughing or already stunned. Otherwise it cancels any charge or attack, plays
	/// the stun animation and knocks the enemy away from Target. A strong player attack multiplies
	/// the horizontal push by 2.1, turning 220 into 462; the upward push stays 450.
	/// </summary>
	public virtual void Stunned(Transform Target) {
		if (!Animator.GetBool("Laugh") && !Stun) {
			CountAttack = 0;
			ChargeAttack = false;
			Warning.SetActive(false);
			//-----
			if (Attack) EndAttack();
			Animator.Play("MadSackStun", -1, 0);
			Stun = true;
			var PowerStun = 1f;
			if (Global.PlayerStrongAttack && Target.tag == "Player") PowerStun = 2.1f;
			Rigidbody2D.velocity = Vector2.zero;
			if (Target.position.x > transform.position.x) Rigidbody2D.AddForce(new Vector2(Random.Range(-200, -250) * PowerStun, 450));
			else Rigidbody2D.AddForce(new Vector2(Random.Range(200, 250) * PowerStun, 450));
		}
	}
	/// <summary>
	/// Dashes only when grounded, at 275 * Index * fixedDeltaTime toward the facing side. With
	/// Index 2 and a 0.02 step that is 11 units/s. Update leaves horizontal velocity alone while an
	/// attack bool is set, so the dash lasts until StopSpeedAttack.
	/// </summary>
	public virtual void StartSpeedAttack(int Index) {
		if (Grounded) {
			//Force Movement attack by Index Direction
			Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
			if (transform.localScale.x == 1) Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + (-275) * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			else Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
		}
	}
	public virtual void StopSpeedAttack() {
		Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
	}
	/// <summary>
	/// Unlike Stunned, this stun ignores the Laugh and Stun guards. It uses a fixed 450 push away
	/// from the player.
	/// </summary>
	public virtual void DeflectedAttackByPlayer() {
		Stun = true;
		Animator.Play("MadSackStun", -1, 0);
		EndAttack();
		PlayAudio(Random.Range(0, 3), .7f);
		StartCoroutine(ChangeColor());
		Rigidbody2D.velocity = Vector2.zero;
		if (Player.transform.position.x > transform.position.x) Rigidbody2D.AddForce(new Vector2(-450f, 350));
		else Rigidbody2D.AddForce(new Vector2(450, 350));
	}
	/// <summary>
	/// Each full second of accumulated time deals 20 HP. Poison stops after 30 ticks, 600 HP in
	/// all. Reapplying it mid-effect does not reset PoisonSec, so the duration is not extended.
	/// </summary>
	public virtual void SetPoison() {
		//Set Poison Attack
		if (Poison) {
			PoisonCount += Time.deltaTime;
			if (PoisonCount >= 1) {
				HP -= 20;
				PoisonSec++;
				PoisonCount = 0;
				PoisonEffect.SetActive(true);
			}
			if (PoisonSec >= 30) {
				PoisonSec = 0;
				Poison = false;
			}
		}
	}
	/// <summary>
	/// Deals 50 HP per second for 15 ticks, 750 HP in all; like poison, reapplying does not extend
	/// it.
	/// </summary>
	public virtual void SetBurn() {
		//Set Burn Attack
		if (Burn) {
			BurnCount += Time.deltaTime;
			if (BurnCount >= 1) {
				HP -= 50;
				BurnSec++;
				BurnCount = 0;
				BurnEffect.SetActive(true);
			}
			if (BurnSec >= 15) {
				BurnSec = 0;
				Burn = false;
			}
		}
	}
	/// <summary>
	/// Hit sounds pass indices 0 to 2 from the integer Random.Range(0, 3).
	/// </summary>
	public virtual void PlayAudio(int Index, float Volume) {
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Plays on the EnemyAttack child's own AudioSource, so body hit sounds set through PlayAudio
	/// do not replace the attack clip.
	/// </summary>
	public virtual void PlayAttackAudio(int Index) {
		EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Revives only if dead, then returns to StartPos with full HP. The kill flag in GameData is
	/// left as it is.
	/// </summary>
	public virtual void Respawn() {
		if (Animator.GetBool("Death")) {
			GetComponent<Collider2D>().enabled = true;
			Rigidbody2D.isKinematic = false;
			Animator.SetBool("Death", false);
			Animator.Play("MadSackIdle", -1, 0);
		}
		transform.position = StartPos;
		HP = MaxHP;
	}
	/// <summary>
	/// ByHP false just deactivates the object. ByHP true marks the kill, resets status and attack
	/// state, and sets Death, which stops the AI part of Update and all trigger handling.
	/// </summary>
	public virtual void Remove(bool ByHP, bool Explosive) { //ByHP: True = Death, False = Normal
		if (!ByHP) gameObject.SetActive(false);
		else {
			Global.GameData.Enemys[ID - 1] = true;
			//------
			BurnSec = 0;
			BurnCount = 0;
			Burn = false;
			//------
			PoisonSec = 0;
			PoisonCount = 0;
			Poison = false;
			//------
			Index = 0;
			//------
			Attack = false;
			ChargeAttack = false;
			IsInAttack = false;
			Stun = false;
			//------
			Animator.SetBool("Move", false);
			Animator.SetBool("Attack1", false);
			Animator.SetBool("Attack2", false);
			Animator.SetBool("Laugh", false);
			Animator.SetBool("Death", true);
			//-----
			if (!Explosive) Animator.Play("MadSackDeath", -1, 0);
			else {
				GetComponent<Collider2D>().enabled = false;
				Rigidbody2D.isKinematic = true;
			}
			Warning.SetActive(false);
		}
	}
	/// <summary>
	/// Uses the transform stored by the killing hit to fling the body away once, then clears it so
	/// later calls do nothing.
	/// </summary>
	public virtual void ApplyDeathForce() {
		if (AttackerPosition != null) {
			Rigidbody2D.velocity = Vector2.zero;
			if (AttackerPosition.position.x > transform.position.x) Rigidbody2D.AddForce(new Vector2(Random.Range(-300, -350), 450));
			else Rigidbody2D.AddForce(new Vector2(Random.Range(300, 350), 450));
			AttackerPosition = null;
		}
	}
	/// <summary>
	/// Freezes the body and disables its collider.
	/// </summary>
	public virtual void Death() {
		GetComponent<Collider2D>().enabled = false;
		Rigidbody2D.isKinematic = true;
	}
	/// <summary>
	/// Spawns the soul 0.4 above the foot carrying Spirits as its value, then rolls the item drops.
	/// </summary>
	public virtual void SpawnSpiritAndSoul() {
		Instantiate(EnemySpirit, transform.position, Quaternion.identity);
		var newSoul = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
		newSoul.GetComponent<Soul>().SoulValue = Spirits;
		SpawnDrops();
	}
	/// <summary>
	/// Recurses once per entry of Items starting at Index. Perc is 1 to 100. An item drops when
	/// Perc is at most its base chance scaled by PlayerItemDiscovery percent plus
	/// EffectItemDiscovery. For example, 20 with discovery 150 and effect 5 gives 20*150/100+5 =
	/// 35.
	/// </summary>
	public virtual void SpawnDrops() {
		Perc = (int)Random.Range(1f, 100);
		if (Perc <= ((ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100) + Global.GameData.EffectItemDiscovery)) {
			var newItem = (GameObject)Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-.2f, .2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
		}
		Index++;
		if (Index < Items.Length) SpawnDrops();
	}
	// Update is called once per frame
	public virtual void Update() {
		// When paused, the only effects are stopping the walk animation and hiding the HUD.
		if (!Global.Pause) {
			if (!Animator.GetBool("Death")) {
				// A linecast from a point to itself tests whether that point overlaps the Ground
				// layer.
				Grounded = Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));
				// The wall sensor also counts the Trap layer, so walking halts at traps as well as
				// walls.
				WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));
				//----
				if (!Stun && !Animator.GetBool("Attack1") && !Animator.GetBool("Attack2")) Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
				//----
				if (Rigidbody2D.velocity.y < -12) Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, -12);
				//----
				SetBurn(); //Start Burn
				// Status ticks only lower HP; the death check at the end of this frame acts on
				// them.
				SetPoison(); //Start Poison
				//----
				if (Vector2.Distance(Player.transform.position, Foot.position) <= 7 && Player.transform.position.y <= Foot.position.y + 2.5f && Player.transform.position.y > Foot.position.y - .5f && !Animator.GetBool("Laugh") && !Global.DialogActive && !Global.PlayerDeath) {
					//AI Move
					//---- Start Attack
					if (!Attack && !Stun) {
						// Reached only while the player is within 7 units of Foot, between 0.5
						// below and 2.5 above it, with no laugh, dialog or player death. A charge
						// needs zero vertical speed and the player inside AttackDistance.
						if (Rigidbody2D.velocity.y == 0 && Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance && !ChargeAttack) {
							Animator.SetBool("Move", false);
							// Wind-up length; the Warning object shows for this time.
							AttackTime = Random.Range(.3f, .4f);
							ChargeAttack = true;
							Warning.SetActive(true);
						}
					}
					//---- Start Move
					if (!Stun) {
						if (Grounded && !WallSensor && !Attack && !ChargeAttack) {
							// Moves only horizontally at SPD, 1.7 to 2 units/s, keeping y so that
							// gravity is untouched.
							transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.transform.position.x, transform.position.y, transform.position.z), SPD * Time.deltaTime);
							if (transform.position != new Vector3(Player.transform.position.x, transform.position.y, transform.position.z)) Animator.SetBool("Move", true);
							else Animator.SetBool("Move", false);
						}
						else Animator.SetBool("Move", false);
						//---- Start Flip X
						if (Rigidbody2D.velocity.y == 0 && !IsInAttack) FlipX();
					}
					//---- Start Attack
					StartAttack();
					//---- Start Reset Attack
					ResetAttack(.2f);
				}
				else {
					// Cancels only a pending charge. ResetAttack is not ticked here, so an
					// attack's cooldown pauses while the player is out of range.
					Animator.SetBool("Move", false);
					CountAttack = 0;
					ChargeAttack = false;
					Warning.SetActive(false);
				}
				//----
				HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
				//----
				if (HP <= MaxHP * 0.4f && !Animator.GetBool("Laugh")) {
					// Below 40% HP, for example 240 of 600, the enemy laughs once. Attack blocks
					// charging, and Laugh makes Stunned ignore hits.
					Attack = true;
					PlayAttackAudio(5);
					Animator.SetBool("Laugh", true);
				}
				//-----
				if (HP <= 0) Remove(true, false); //Start Death Roll
			}
		}
		else {
			Animator.SetBool("Move", false);
			HUD.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Dead enemies ignore triggers. Each tag has its own handler; all of them subtract HP and
	/// leave the death check to Update.
	/// </summary>
	public virtual void OnTriggerEnter2D(Collider2D coll) {
		if (!Animator.GetBool("Death")) {//Player Attack Detection
			if (coll.gameObject.tag == "PlayerAttack") {
				//------------------- Calculate DMG -------------------
				if (Global.GameData.Blind && Random.Range(1, 101) <= 50) {
					// Under Blind, a hit misses half the time (integer roll 1 to 100 at or below
					// 50). It shows a miss banner, and the return skips damage and every other
					// effect.
					var newDamage = (GameObject)Instantiate(DMGBanner, transform.position, Quaternion.identity);
					newDamage.GetComponent<Damage>().Miss = true;
					return;
				}
				// Poison needs a 20% roll and a roll above PoisonResistence.
				if (Global.GameData.EffectPoisonAttack && Random.Range(0, 100f) <= 20 && Random.Range(0, 100f) > PoisonResistence) Poison = true;
				var SkillDMGBonus = 0;
				// Worked example: ATK 80 plus 20 equipment is 100; a +10 effect gives 110; a 50%
				// crit gives 165; a 30 absorb gives 165 - 49.5 = 115.5, truncated to 115. A pierce
				// roll skips the absorb.
				SkillDMGBonus = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				//Effect ATK Increase / Decrease
				SkillDMGBonus += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * SkillDMGBonus / 100);
				//Critic
				if (Random.Range(0, 100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) SkillDMGBonus = (int)(SkillDMGBonus + (SkillDMGBonus * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100));
				//DMG absorb unless pierced
				if (Random.Range(0, 100f) > Global.GameData.EquipPierceChance) SkillDMGBonus = (int)(SkillDMGBonus - (SkillDMGBonus * DMGAbsorb / 100));
				var SkillFireBonus = 0;
				// The fire bonus adds 20% of base ATK. EffectAttackToFire moves the whole base ATK
				// into fire and zeroes the physical part, so that effect also discards crit and
				// modifiers.
				if (Global.GameData.EffectBonusFireAttack) SkillFireBonus += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
				if (Global.GameData.EffectAttackToFire) {
					SkillFireBonus += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
					SkillDMGBonus = 0;
				}
				// Fire uses its own absorb; 100 fire with 20 absorb becomes 80.
				SkillFireBonus = (int)(SkillFireBonus - (FireDMGAbsorb * SkillFireBonus / 100)); //Resistence fire damage
				PlayAudio(Random.Range(0, 3), .5f); //Play Player Skill Attack
				var newDamage2 = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				newDamage2.GetComponent<Damage>().DMG = SkillDMGBonus + SkillFireBonus;
				HP -= SkillDMGBonus + SkillFireBonus;
				StartCoroutine(ChangeColor());
				var newAttackHit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(.4f, .6f), -0.2f), Quaternion.identity);
				newAttackHit.transform.localScale = new Vector2(1.2f, 1.2f);
				if (Global.PlayerStrongAttack) newAttackHit.transform.localScale = new Vector2(1.6f, 1.6f);
				// A hit with no fire part spills blood. Any fire part instead spawns flames, gives
				// a 15% burn roll and forces the laugh animation.
				if (SkillFireBonus == 0) {
					var newBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + .5f), Quaternion.identity);
					newBlood.transform.parent = transform;
					newBlood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}
				else {
					var newFire = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + .5f), Quaternion.identity);
					newFire.transform.parent = transform;
					if (Random.Range(0, 100f) <= 15 && Random.Range(0, 100f) > BurnResistence) Burn = true;
					Animator.SetBool("Laugh", true);
					Animator.Play("MadSackAttack3", -1, 0);
				}
				// A surviving enemy rolls EquipStunChance, doubled for strong attacks. A killing
				// hit stores the player so ApplyDeathForce can fling the body.
				if (HP > 0) {
					var Power_Stunned = 1f;
					if (Global.PlayerStrongAttack) Power_Stunned = 2;
					if (Random.Range(0, 100f) <= Global.GameData.EquipStunChance * Power_Stunned) Stunned(Player.transform);
				}
				else AttackerPosition = Player.transform;
				//------------------- Calculate Bonus From Weapon -------------------
				if (Random.Range(0, 100f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack) {
					Global.GameData.PlayerCurrHP += 5 * Global.GameData.PlayerMaxHP / 100;
					PlayerHUD.SendMessage("HPBarLight");
				}
				if (Random.Range(0, 100f) <= Global.GameData.EquipSPDrainChance) {
					Global.GameData.PlayerCurrSP += 5 * Global.GameData.PlayerMaxSP / 100;
					PlayerHUD.SendMessage("SPBarLight");
				}
				if (Random.Range(0, 100f) <= Global.GameData.EquipENDrainChance) {
					Global.GameData.PlayerCurrEnergy += 5 * Global.GameData.PlayerMaxEnergy / 100;
					PlayerHUD.SendMessage("ENBarLight");
				}
				if (Random.Range(0, 100f) <= Global.GameData.EquipSpiritDrainChance) {
					// A spirit drain drops a half-size soul worth 200.
					var Soul_New = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
					Soul_New.transform.localScale = new Vector2(0.5f, 0.5f);
					Soul_New.GetComponent<Soul>().SoulValue = 200;
				}
			} //End Player Attack Detection
			// Skills skip the blind miss, the crit and the pierce. A surviving enemy is always
			// stunned, and poison needs only the resistance roll.
			if (coll.gameObject.tag == "PlayerSkillAttack") {
				PlayerSkillAttack PlayerSkill = null;
				PlayerSkill = coll.gameObject.GetComponent<PlayerSkillAttack>();
				//If Attack has poison trigger Poison
				if (PlayerSkill.Poison && Random.Range(0, 100f) > PoisonResistence) Poison = true;
				var SkillDMGBonus = 0;
				SkillDMGBonus = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus; //Start ATK physic
				// The physical path applies effect modifiers, then SkillATKBonus, then DMGAbsorb;
				// 110 * 1.5 = 165 becomes 115 after 30 absorb. The fire path adds the 20% fire
				// bonus before multiplying, and burn follows unless resisted.
				if (!PlayerSkill.Fire) {
					SkillDMGBonus += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * SkillDMGBonus / 100); //Effect ATK Increase / Decrease Physic ATK, magic don't have this effect
					SkillDMGBonus = (int)(SkillDMGBonus * PlayerSkill.SkillATKBonus); //If attack isn't magic animation return is ATK damage
					SkillDMGBonus = (int)(SkillDMGBonus - (SkillDMGBonus * DMGAbsorb / 100)); //Resistence damage
					var newBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + .5f), Quaternion.identity);
					newBlood.transform.parent = transform;
					newBlood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}
				else {
					if (Global.GameData.EffectBonusFireAttack) SkillDMGBonus += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
					SkillDMGBonus = (int)(SkillDMGBonus * PlayerSkill.SkillATKBonus);
					SkillDMGBonus = (int)(SkillDMGBonus - (FireDMGAbsorb * SkillDMGBonus / 100)); //Resistence fire damage
					var newFire = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + .5f), Quaternion.identity);
					newFire.transform.parent = transform;
					if (Random.Range(0, 100f) > BurnResistence) Burn = true;
					Animator.SetBool("Laugh", true);
					Animator.Play("MadSackAttack3", -1, 0);
				}
				var newDamage = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + .7f), Quaternion.identity);
				newDamage.GetComponent<Damage>().DMG = SkillDMGBonus;
				HP -= SkillDMGBonus;
				var newAttackHit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(.4f, .6f), -0.2f), Quaternion.identity);
				newAttackHit.transform.localScale = new Vector2(1.2f, 1.2f);
				if (Global.PlayerStrongAttack) newAttackHit.transform.localScale = new Vector2(1.6f, 1.6f);
				StartCoroutine(ChangeColor());
				if (HP > 0) Stunned(Player.transform);
				else AttackerPosition = coll.transform;
			}
			// Illusion damage comes only from the illusion's own DMG, with no player stats or
			// crit. Knockback and blood use the illusion's position.
			if (coll.gameObject.tag == "IllusionAttack") {
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), .5f); //Play Player Skill Illusion
				var SkillIllusion = coll.transform.GetComponent<IllusionAttack>();
				var SkillDMGBonus = SkillIllusion.DMG;
				if (!SkillIllusion.Fire) SkillDMGBonus = (int)(SkillDMGBonus - (SkillDMGBonus * DMGAbsorb / 100)); //DMG pierce by DMGAbsorb%
				else {
					SkillDMGBonus = (int)(SkillDMGBonus - (SkillDMGBonus * FireDMGAbsorb / 100)); //Resistence fire damage
					if (Random.Range(0, 100f) <= 15 && Random.Range(0, 100f) > BurnResistence) Burn = true;
					Animator.SetBool("Laugh", true);
					Animator.Play("MadSackAttack3", -1, 0);
				}
				if (SkillIllusion.Poison && Random.Range(0, 100f) <= 20 && Random.Range(0, 100f) > PoisonResistence) Poison = true;
				var newAttackHit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(.4f, .6f), -0.2f), Quaternion.identity);
				newAttackHit.transform.localScale = new Vector2(1.2f, 1.2f);
				var newBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + .5f), Quaternion.identity);
				newBlood.transform.parent = transform;
				newBlood.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				var newDamage = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + .7f), Quaternion.identity);
				newDamage.GetComponent<Damage>().DMG = SkillDMGBonus;
				HP -= SkillDMGBonus;
				if (HP > 0) Stunned(coll.transform);
				else AttackerPosition = coll.transform;
			}
			// Item damage comes from the item's DMG. Fire items burn unless resisted, and poison
			// needs no 20% roll.
			if (coll.gameObject.tag == "Item") {
				var playerItem = coll.gameObject.GetComponent<ConsumableItems>();
				var SkillDMGBonus = 0;
				SkillDMGBonus = playerItem.DMG;
				if (!playerItem.Fire) SkillDMGBonus = (int)(SkillDMGBonus - (SkillDMGBonus * DMGAbsorb / 100));
				else {
					SkillDMGBonus = (int)(SkillDMGBonus - (SkillDMGBonus * FireDMGAbsorb / 100));
					if (Random.Range(0, 100f) > BurnResistence) Burn = true;
					Animator.SetBool("Laugh", true);
					Animator.Play("MadSackAttack3", -1, 0);
				}
				if (playerItem.Poison && Random.Range(0, 100f) > PoisonResistence) Poison = true;
				var newDamage = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + .7f), Quaternion.identity);
				newDamage.GetComponent<Damage>().DMG = SkillDMGBonus;
				HP -= SkillDMGBonus;
				PlayAudio(Random.Range(0, 3), .5f);
				StartCoroutine(ChangeColor());
				if (HP > 0) Stunned(coll.transform);
				else AttackerPosition = coll.transform;
			}
			if (coll.gameObject.tag == "Trap") {
				// Traps take 5% of MaxHP, 30 of 600, and need a child named Center for the
				// knockback source. While stunned, trap contacts deal nothing.
				var SkillDMGBonus = MaxHP * 5 / 100;
				if (!Stun) {
					var newDamage = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + .7f), Quaternion.identity);
					newDamage.GetComponent<Damage>().DMG = SkillDMGBonus;
					HP -= SkillDMGBonus;
					if (HP > 0) Stunned(coll.transform.Find("Center"));
					else AttackerPosition = coll.transform.Find("Center");
					StartCoroutine(ChangeColor());
					PlayAudio(Random.Range(0, 3), .5f);
					var newBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + .5f), Quaternion.identity);
					newBlood.transform.parent = transform;
					newBlood.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}
			}
			if (coll.gameObject.tag == "DeathTerrian") {
				// Zeroes HP and freezes the body; Update's HP check then calls Remove.
				HP = 0;//instakill
				Rigidbody2D.isKinematic = true;
			}
		}
	}
	public virtual void Main() { }
}
