/*
 * Runs a ground enemy that waits until the player comes within a random reach, charges for a
 * moment, then leaps toward the player's x position as it was when the charge began. Update does
 * the per-frame work: a ground check, a fall-speed clamp, burn and poison ticks, arming and firing
 * the attack through StartAttack and ResetAttack, the HP bar, and the death check. Attack,
 * ChargeAttack, IsEndAttack and Stun are shared flags, and together they decide whether a new
 * charge may start. OnTriggerEnter2D turns hits into HP loss after absorption and resistances. A
 * death is saved in Global.GameData.Enemys[ID - 1], so Start hides an enemy that was already
 * killed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class IronHead : MonoBehaviour
{
	private GlobalVar Global;
	private GameObject Player;
	private Transform Ground;
	private GameObject Warning, EnemyAttack;
	private Transform Foot;
	private Transform HUD;
	private EnemyHUD HUDHP;
	/// <summary>
	/// One-based index into Global.GameData.Enemys; with ID 0, Start would read index -1 and throw.
	/// </summary>
	public int ID;
	public GameObject DMGBanner, Soul, EnemySpirit, HitEffect, Blood, Flesh, Fire, JumpSmoke, PlayerHUD;
	private GameObject PoisonEffect, BurnEffect;
	private Rigidbody2D Rigidbody2D;
	private Animator Animator;
	/// <summary>
	/// Attack is true from the moment the attack fires until ResetAttackTime has passed after
	/// EndAttack, and while it is set Update cannot arm a new charge.
	/// </summary>
	private bool Grounded, WallSensor, EvadeSensor, Attack, IsInAttack, Stun, CheckVelocityY, Poison, Burn;
	/// <summary>
	/// AttackDistance is the reach, in world units, between the player and Foot that arms a charge;
	/// it is re-rolled between 2 and 2.3 by EndAttack.
	/// </summary>
	private float AttackDistance, SPD, PoisonCount, BurnCount;
	/// <summary>
	/// The player's x position, stored when the charge is armed; the airborne leap in Update moves
	/// toward it rather than toward the live player.
	/// </summary>
	private float PlayerPosX;
	public int LV = 1;
	public int HP;
	private int MaxHP;
	public int DMG = 100, EnergyDMG = 30, StabilityBreaker;
	public float DMGAbsorb = 30, FireDMGAbsorb = 20;
	public float PoisonResistence, BurnResistence;
	/// <summary>
	/// Count of damage ticks already applied; poison stops after 30 ticks and burn after 15.
	/// </summary>
	private int PoisonSec, BurnSec;
	public int Spirits;
	public GameObject[] Items;
	/// <summary>
	/// Drop chance in percent for each entry of Items, matched by index, so it needs at least as
	/// many entries as Items.
	/// </summary>
	public List<int> ItemsDropPerc = new List<int>();
	/// <summary>
	/// Index is the cursor for the recursive SpawnDrops; Remove(true) resets it to 0 so that drops
	/// start from the first item.
	/// </summary>
	private int Index, Perc;
	public AudioClip[] Sounds;
	private Vector3 StartPos;
	private bool ChargeAttack, IsEndAttack;
	private float CountAttack, AttackTime, CountEndAttack, ResetAttackTime;
	private Transform AttackerPosition;
	
	public virtual void Start()
	{
		// Every Find here expects the named object or child to exist; if one is missing, the
		// following .gameObject or GetComponent call throws.
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		Ground = transform.Find("Ground");
		Warning = transform.Find("Warning").gameObject;
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();
		// Growth must run before DMG is copied to the EnemyAttack hitbox and before MaxHP is taken
		// from HP, so both use the scaled values.
		SetGrowth();
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
		SPD = UnityEngine.Random.Range(2.0f, 2.6f);
		AttackDistance = UnityEngine.Random.Range(2f, 2.3f);
		StartPos = transform.position;
		MaxHP = HP;
		HUD = transform.Find("HUD");
		HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
		PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
		ResetAttackTime = UnityEngine.Random.Range(0.7f, 1.1f);
		// An enemy already recorded as dead is only deactivated here; Remove(false) does not play
		// the death sequence.
		if(Global.GameData.Enemys[ID - 1]) Remove(false);
	}

	/// <summary>
	/// Scales stats with integer math, so each percentage truncates before it is multiplied by LV.
	/// For example, HP 1000 at LV 5 gains 1000*1/100*5 = 50, DMG 100 gains 2*5 = 10, and Spirits
	/// 250 at LV 3 gains 30*3 = 90. An HP below 100 gets no growth.
	/// </summary>
	public virtual void SetGrowth()
	{
		if(LV != 1)
		{
			HP += (HP * 1 / 100) * LV;
			DMG += (DMG * 2 / 100) * LV;
			Spirits += (Spirits * 12 / 100) * LV;
		}
	}

	public virtual void StartAttack()
	{
		// Only counts while Update has armed ChargeAttack; a stun or an attack that is still
		// running blocks it.
		if(ChargeAttack && !Stun && !Attack)
		{
			CountAttack += Time.deltaTime;
			if(CountAttack >= AttackTime && !Animator.GetBool("Death"))
			{
				Rigidbody2D.velocity = Vector2.zero;
				// Ground is set false as the leap begins; it turns true again only once Update
				// sees zero vertical velocity and CheckVelocityY has been enabled.
				Animator.SetBool("Ground", false);
				Animator.SetBool("Attack1", true);
				Warning.SetActive(true);
				CountAttack = 0;
				ChargeAttack = false;
				IsInAttack = true;
				Attack = true;
				StartCoroutine(RemoveWarning());
				// The 0.2 s delay keeps Update's landing check from firing at once, because
				// vertical velocity is still 0 on the frame the attack starts.
				StartCoroutine(CanCheckVelocityY());
			}
		}
	}

	public virtual IEnumerator CanCheckVelocityY()
	{
		yield return new WaitForSeconds(0.2f);
		CheckVelocityY = true;
	}

	public virtual IEnumerator RemoveWarning()
	{
		yield return new WaitForSeconds(0.3f);
		Warning.SetActive(false);
	}

	/// <summary>
	/// Sets horizontal velocity to 275 * Index * fixedDeltaTime, pointing left when scale x is 1
	/// (player on the left) and right otherwise. With fixedDeltaTime 0.02 and Index 1 this is -5.5
	/// or 5.5. It does nothing while not Grounded.
	/// </summary>
	public virtual void StartSpeedAttack(int Index)
	{
		if(Grounded)
		{
			int speed = 0;
			Rigidbody2D.velocity = new Vector2(speed, Rigidbody2D.velocity.y);
			if(transform.localScale.x == 1)
			{
				float Speed = Rigidbody2D.velocity.x + -275 * Index * Time.fixedDeltaTime;
				Rigidbody2D.velocity = new Vector2(Speed, Rigidbody2D.velocity.y);
			}else
			{
				float Speed = Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime;
				Rigidbody2D.velocity = new Vector2(Speed, Rigidbody2D.velocity.y);
			}
		}
	}

	public virtual void StartJump(int Value)
	{
		// AddForce with no mode applies it as ForceMode2D.Force, so Value is a force, not a
		// velocity.
		Rigidbody2D.AddForce(new Vector2(0, Value));
	}

	public virtual void SpawnJumpSmoke()
	{
		GameObject SmokeAttack = (GameObject)Instantiate(JumpSmoke, Foot.position, Quaternion.identity);
	}

	public virtual void StopSpeedAttack()
	{
		int speed = 0;
		Rigidbody2D.velocity = new Vector2(speed, Rigidbody2D.velocity.y);
	}

	/// <summary>
	/// Starts the cooldown that ResetAttack counts, and turns the landing check off until the next
	/// attack.
	/// </summary>
	public virtual void EndAttack()
	{
		Animator.SetBool("Attack1", false);
		AttackDistance = UnityEngine.Random.Range(2f, 2.3f);
		CountEndAttack = 0;
		IsEndAttack = true;
		CheckVelocityY = false;			
	}

	/// <summary>
	/// Time1 is when IsInAttack clears, and ResetAttackTime (0.7–1.1 s, re-rolled each time) is
	/// when Attack clears so that Update may arm another charge.
	/// </summary>
	public virtual void ResetAttack(float Time1)
	{
		if(IsEndAttack)
		{
			CountEndAttack += Time.deltaTime;
			if(CountEndAttack >= Time1) IsInAttack = false;
			if(CountEndAttack >= ResetAttackTime)
			{
				Attack = false;
				ResetAttackTime = UnityEngine.Random.Range(0.7f, 1.1f);
				IsEndAttack = false;
			}
		}
	}

	public virtual void EndStun()
	{
		Stun = false;
	}

	/// <summary>
	/// Faces the enemy toward the player: scale x becomes 1 when the player is to the left and -1
	/// otherwise, including when both x positions are equal.
	/// </summary>
	public virtual void FlipX()
	{
		if(Player.transform.position.x < transform.position.x)
		{
			int X = 1;
			Vector3 Scale = transform.localScale;
			Scale.x = X;
			transform.localScale = Scale;
		}else
		{
			int X = -1;
			Vector3 Scale = transform.localScale;
			Scale.x = X;
			transform.localScale = Scale;
		}
	}

	public virtual IEnumerator ChangeColor()
	{
		// Tints the sprite red for 0.15 s as hit feedback, then restores white.
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);

		yield return new WaitForSeconds(0.15f);

		GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
	}

	public virtual void Stunned(Transform Target)
	{
		// Ignored while the attack animation is running or a stun is already active, so hits
		// cannot interrupt the leap or restart a stun.
		if(!Animator.GetBool("Attack1") && !Stun)
		{
			CountAttack = 0;
			ChargeAttack = false;
			Warning.SetActive(false);
			// EndAttack runs first so the attack animation and landing check are cleared; the
			// IsEndAttack cooldown it starts is then cancelled below.
			if(Attack) EndAttack();
			Stun = true;
			Animator.Play("IronHeadStun", -1, 0);
			Attack = false;
			IsEndAttack = false;
			float Value = 1;
			// The knockback doubles only when the strong attack comes from the player itself, not
			// from traps or illusions.
			if(Global.PlayerStrongAttack && Target.tag == "Player") Value = 2;
			Rigidbody2D.velocity = Vector2.zero;
			// Pushes away from Target: left when the target is to the right, right otherwise.
			if(Target.position.x > transform.position.x) Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(-50, -100) * Value, 0));
			else Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(50, 100) * Value, 0));
		}
	}

	/// <summary>
	/// While Poison is set, deals 20 HP once per full second for 30 ticks, 600 HP in total. Setting
	/// Poison again during a run does not reset PoisonSec, so the duration is not extended.
	/// </summary>
	public virtual void SetPoison()
	{
		if(Poison)
		{
			PoisonCount += Time.deltaTime;
			if(PoisonCount >= 1f)
			{
				HP -= 20;
				PoisonSec++;
				PoisonCount = 0;
				PoisonEffect.SetActive(true);
			}

			if(PoisonSec >= 30)
			{
				PoisonSec = 0;
				Poison = false;
			}
		}
	}

	/// <summary>
	/// Burn works like poison but deals 50 HP per second for 15 ticks, 750 HP in total.
	/// </summary>
	public virtual void SetBurn()
	{
		if(Burn)
		{
			BurnCount += Time.deltaTime;
			if(BurnCount >= 1f)
			{
				HP -= 50;
				BurnSec++;
				BurnCount = 0;
				BurnEffect.SetActive(true);
			}

			if(BurnSec >= 15)
			{
				BurnSec = 0;
				Burn = false;
			}
		}
	}

	/// <summary>
	/// Sounds indices 0–2 are picked at random for hits, and index 5 is played on death.
	/// </summary>
	public virtual void PlayAudio(int Index, float Volume)
	{
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	public virtual void PlayAttackAudio(int Index)
	{
		EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Turns the collider and physics back on only if the enemy died, then restores the start
	/// position and full HP.
	/// </summary>
	public virtual void Respawn()
	{
		if(Animator.GetBool("Death"))
		{
			GetComponent<Collider2D>().enabled = true;
			Rigidbody2D.isKinematic = false;
			Animator.SetBool("Death", false);
		}

		transform.position = StartPos;
		HP = MaxHP;
	}

	/// <summary>
	/// ByHP false only hides the object. ByHP true records the kill, clears every damage-over-time
	/// and attack flag so none of them carries past death, and starts the death animation; the
	/// Death bool set here stops Update and the trigger handler.
	/// </summary>
	public virtual void Remove(bool ByHP)
	{
		if(!ByHP) gameObject.SetActive(false);
		else
		{
			Global.GameData.Enemys[ID - 1] = true;
			BurnSec = 0;
			BurnCount = 0;
			Burn = false;
			PoisonSec = 0;
			PoisonCount = 0;
			Poison = false;
			Index = 0;
			Attack = false;
			ChargeAttack = false;
			IsInAttack = false;
			IsEndAttack = false;
			Stun = false;
			Animator.SetBool("Attack1", false);
			Animator.SetBool("Death", true);
			Animator.Play("IronHeadDeath", -1, 0);
			Warning.SetActive(false);
			Global.GameData.IronHeadDeathCount++;
		}
	}

	/// <summary>
	/// Turns off collision and physics so the body stays in place.
	/// </summary>
	public virtual void Death()
	{
		GetComponent<Collider2D>().enabled = false;
		Rigidbody2D.isKinematic = true;
	}

	public virtual void SpawnSpiritAndSoul()
	{
		GameObject ESpirit = (GameObject)Instantiate(EnemySpirit, transform.position, Quaternion.identity);
		// The soul spawns 0.4 units above the foot and carries the enemy's full Spirits value.
		GameObject NSoul = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
		NSoul.GetComponent<Soul>().SoulValue = Spirits;
		SpawnDrops();
	}

	/// <summary>
	/// Rolls for each item from Index onward, recursing until Items ends; it needs at least one
	/// entry. Perc is between 1 and 100, and an item drops when Perc ≤ drop% * PlayerItemDiscovery
	/// / 100 + EffectItemDiscovery. For example, 20% with discovery 150 and effect 5 gives 35.
	/// </summary>
	public virtual void SpawnDrops()
	{
		Perc = (int)UnityEngine.Random.Range(1f, 100);
		if(Perc <= ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery)
		{
			GameObject NItem = (GameObject)Instantiate(Items[Index], new Vector3(transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
		}
		Index++;
		if(Index < Items.Length) SpawnDrops();
	}

	public virtual void Update()
	{
		if(!Animator.GetBool("Death"))
		{
			// A linecast from a point to the same point works as a point test against the Ground
			// layer.
			Grounded = (bool)Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));
			// Horizontal velocity is zeroed every frame, so the enemy only moves sideways during a
			// stun knockback or while Attack1 is set.
			if(!Stun && !Animator.GetBool("Attack1"))
			{
				int x = 0;
				Rigidbody2D.velocity = new Vector2(x, Rigidbody2D.velocity.y);
			}
			// Caps the fall speed at 12 units per second.
			if(Rigidbody2D.velocity.y < -12)
			{
				int y = -12;
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, y);
			}
			if(Rigidbody2D.velocity.y == 0 && CheckVelocityY)
			{
				Animator.SetBool("Ground", true);
			}
			SetBurn();
			SetPoison();

			if(!Global.DialogActive && !Global.PlayerDeath)
			{
				// A charge is armed only when the enemy is idle, not moving vertically, and the
				// player is within AttackDistance of Foot. AttackTime (0.2–0.4 s) is how long
				// StartAttack waits.
				if(!Attack && !Stun)
					if(Rigidbody2D.velocity.y == 0 && Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance && !ChargeAttack)
					{
						AttackTime = UnityEngine.Random.Range(0.2f, 0.4f);
						ChargeAttack = true;
						PlayerPosX = Player.transform.position.x;
					}

				// While leaping, it slides toward the stored x at SPD (2–2.6 units/s); at SPD 2.4
				// and a frame of 0.016 s that is about 0.038 units per frame.
				if(Animator.GetBool("Attack1") && !Grounded)
					transform.position = Vector3.MoveTowards(transform.position, new Vector3(PlayerPosX, transform.position.y, transform.position.z), SPD * Time.deltaTime);
					
				StartAttack();
				ResetAttack(0.2f);
			}else
			{
				// A dialog or the player's death cancels a pending charge and hides the warning.
				CountAttack = 0;
				ChargeAttack = false;
				Warning.SetActive(false);
			}
			if(!Global.PlayerDeath) HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP); else HUD.gameObject.SetActive(false);
			// Remove sets Death, so this runs on only one frame per death.
			if(HP <= 0)
			{
				Remove(true);
				PlayAudio(5, GetComponent<AudioDistance>().SetAudio());
			}
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if(!Animator.GetBool("Death"))
		{
			if(coll.gameObject.tag == "PlayerAttack")
			{
				// When Blind, half the hits only show a miss banner and deal no damage.
				if(Global.GameData.Blind && UnityEngine.Random.Range(1, 101) <= 50){((GameObject)Instantiate(DMGBanner, transform.position, Quaternion.identity)).GetComponent<Damage>().Miss = true;return;}
				if(Global.GameData.EffectPoisonAttack && UnityEngine.Random.Range(0f, 100f) <= 20 && UnityEngine.Random.Range(0f, 100f) > PoisonResistence) Poison = true;
				int DoDMG = 0;
				DoDMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				// Applies the net effect bonus in percent, then crit, then absorption unless the
				// pierce roll succeeds. For example, ATK 120 with +10% gives 132, a 50% crit makes
				// 198, and 30% absorb leaves (int)(198 - 59.4) = 138.
				DoDMG += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DoDMG) / 100;
				if(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) DoDMG += (int)((DoDMG * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage)) / 100);
				if(UnityEngine.Random.Range(0f, 100f) > Global.GameData.EquipPierceChance) DoDMG = (int)(DoDMG - (DoDMG * DMGAbsorb / 100));
				int FireDoDMG = 0;
				if(Global.GameData.EffectBonusFireAttack) FireDoDMG += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100;
				// AttackToFire turns the whole base attack into fire and zeroes the physical part;
				// the fire bonus is 20% of base attack, counted separately.
				if(Global.GameData.EffectAttackToFire){FireDoDMG += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;DoDMG = 0;}
				FireDoDMG = (int)(FireDoDMG - FireDMGAbsorb * FireDoDMG / 100);
				PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
				GameObject NBanner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				NBanner.GetComponent<Damage>().DMG = DoDMG + FireDoDMG;
				HP -= DoDMG + FireDoDMG;
				StartCoroutine(ChangeColor());
				GameObject HitE = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
				HitE.transform.localScale = new Vector2(1.2f, 1.2f);
				if(Global.PlayerStrongAttack)
					HitE.transform.localScale = new Vector2(1.6f, 1.6f);
				Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				// A hit with no fire spills blood; any fire damage spawns flames instead and has a
				// 15% burn chance that must also beat BurnResistence.
				if(FireDoDMG == 0)
				{
					GameObject NBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					NBlood.transform.parent = transform;
					NBlood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}else
				{
					GameObject FireE = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					FireE.transform.parent = transform;
					if(UnityEngine.Random.Range(0f, 100f) <= 15 && UnityEngine.Random.Range(0f, 100f) > BurnResistence) Burn = true;
				}
				if(HP > 0)
				{
					float Value = 1;
					if(Global.PlayerStrongAttack) Value = 2;
					// Stun chance is EquipStunChance, doubled for a strong attack; a killing blow
					// records the attacker instead of stunning.
					if(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.EquipStunChance * Value)
						Stunned(Player.transform);
				}else AttackerPosition = Player.transform;
				if(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack)
				{
					// Heals the player by 10% of the damage dealt by this hit.
					Global.GameData.PlayerCurrHP += (10 * (DoDMG + FireDoDMG)) / 100;
					PlayerHUD.SendMessage("HPBarLight");
				}
				if(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.EquipSPDrainChance)
				{
					Global.GameData.PlayerCurrSP += (10 * Global.GameData.PlayerMaxSP) / 100;
					PlayerHUD.SendMessage("SPBarLight");
				}
				if(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.EquipENDrainChance)
				{
					Global.GameData.PlayerCurrEnergy += 25;
					PlayerHUD.SendMessage("ENBarLight");
				}
				if(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.EquipSpiritDrainChance)
				{
					int value = 0;
					GameObject NSoul = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
					NSoul.transform.localScale = new Vector2(0.5f, 0.5f);
					// A spirit drain spawns a half-size soul worth 10% of Spirits, capped at 5000.
					value = (10 * Spirits) / 100;
					if(value > 5000) value = 5000;
					NSoul.GetComponent<Soul>().SoulValue = value;
				}
			}

			if(coll.gameObject.tag == "PlayerSkillAttack")
			{
				PlayerSkillAttack PlayerSkill = null;
				PlayerSkill = coll.gameObject.GetComponent<PlayerSkillAttack>();
				// A skill's poison needs only to beat PoisonResistence, with no 20% roll first,
				// and skill hits skip crit and pierce.
				if(PlayerSkill.Poison)
					if(UnityEngine.Random.Range(0f, 100f) > PoisonResistence) Poison = true;
				int DoDMG = 0;
				DoDMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				GameObject HitE = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
				HitE.transform.localScale = new Vector2(1.2f, 1.2f);
				Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				if(!PlayerSkill.Fire)
				{
					DoDMG += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DoDMG) / 100;
					// The skill multiplier applies after the effect bonus and before absorption;
					// fire skills use the fire bonus and FireDMGAbsorb instead.
					DoDMG = (int)(DoDMG * PlayerSkill.SkillATKBonus);
					DoDMG = (int)(DoDMG - (DoDMG * DMGAbsorb / 100));
					GameObject NBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					NBlood.transform.parent = transform;
					NBlood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}else
				{
					if(Global.GameData.EffectBonusFireAttack) DoDMG += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100;
					DoDMG = (int)(DoDMG * PlayerSkill.SkillATKBonus);
					DoDMG = (int)(DoDMG - FireDMGAbsorb * DoDMG / 100);
					GameObject FireE = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					FireE.transform.parent = transform;
					if(UnityEngine.Random.Range(0f, 100f) > BurnResistence) Burn = true;
				}
				GameObject NBanner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				NBanner.GetComponent<Damage>().DMG = DoDMG;
				HP -= DoDMG;
				StartCoroutine(ChangeColor());
				PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
				// A surviving target is always stunned, with the knockback direction taken from
				// the player's position, not the skill's.
				if(HP > 0)
					Stunned(Player.transform);
				else AttackerPosition = coll.transform;
			}

			if(coll.gameObject.tag == "IllusionAttack")
			{
				StartCoroutine(ChangeColor());
				PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
				IllusionAttack IAttack = coll.transform.GetComponent<IllusionAttack>();
				// Damage comes from the illusion's own DMG rather than player stats, and blood and
				// knockback use the illusion's position.
				int DoDMG = IAttack.DMG;
				GameObject HitE = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
				HitE.transform.localScale = new Vector2(1.2f, 1.2f);
				Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				if(!IAttack.Fire)
				{
					GameObject NBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					NBlood.transform.parent = transform;
					NBlood.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
					DoDMG = (int)(DoDMG - (DoDMG * DMGAbsorb / 100));
				}else
				{
					DoDMG = (int)(DoDMG - DoDMG * FireDMGAbsorb / 100);
					if(UnityEngine.Random.Range(0f, 100f) <= 15 && UnityEngine.Random.Range(0f, 100f) > BurnResistence) Burn = true;
				}
				if(IAttack.Poison && UnityEngine.Random.Range(0f, 100f) <= 20 && UnityEngine.Random.Range(0f, 100f) > PoisonResistence) Poison = true;
				GameObject NBanner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				NBanner.GetComponent<Damage>().DMG = DoDMG;
				HP -= DoDMG;
				if(HP > 0)
					Stunned(coll.transform);
				else AttackerPosition = coll.transform;
			}

			if(coll.gameObject.tag == "Item")
			{
				ConsumableItems Item = coll.gameObject.GetComponent<ConsumableItems>();
				int DoDMG = 0;
				DoDMG = Item.DMG;
				// A Holy item replaces its normal damage with SpecialDMG before absorption.
				if(Item.Holy) DoDMG = Item.SpecialDMG;
				if(!Item.Fire) DoDMG = (int)(DoDMG - (DoDMG * DMGAbsorb / 100));
				else
				{
					DoDMG = (int)(DoDMG - DoDMG * FireDMGAbsorb / 100);
					if(UnityEngine.Random.Range(0f, 100f) > BurnResistence) Burn = true;
				}
				if(Item.Poison)
					if(UnityEngine.Random.Range(0f, 100f) > PoisonResistence) Poison = true;
				GameObject NBanner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				NBanner.GetComponent<Damage>().DMG = DoDMG;
				HP -= DoDMG;
				PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
				StartCoroutine(ChangeColor());
				if(HP > 0)
					Stunned(coll.transform);
				else AttackerPosition = coll.transform;
			}

			if(coll.gameObject.tag == "Trap")
			{
				// Trap damage is 5% of MaxHP in integer math, for example 1050 → 52. It is skipped
				// while stunned, and the stun each trap hit causes keeps a trap from hitting again
				// at once.
				int DoDMG = MaxHP * 5 / 100;
				if(!Stun)
				{
					GameObject NBanner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
					NBanner.GetComponent<Damage>().DMG = DoDMG;
					HP -= DoDMG;
					if(HP > 0)
						Stunned(coll.transform.Find("Center"));
					else AttackerPosition = coll.transform.Find("Center");
					StartCoroutine(ChangeColor());
					PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
					GameObject NBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
					NBlood.transform.parent = transform;
					NBlood.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));
					Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				}
			}

			// Sets HP to 0 and freezes physics; the next Update sees HP ≤ 0 and runs the normal
			// death path.
			if(coll.gameObject.tag == "DeathTerrian")
			{
				HP = 0;
				Rigidbody2D.isKinematic = true;
			}
		}
	}
}
