/*
 * Drives one skeleton lancer enemy. Each frame, Update probes ground and wall with linecasts,
 * chases the player when in range, charges and launches attacks, hops walls and platform edges,
 * ticks burn and poison, and removes the enemy once HP reaches zero. OnTriggerEnter2D turns player
 * attacks, skills, illusions, items, traps and death terrain into damage, status effects, stuns
 * and drains on the shared GlobalVar game data. Attack state is a chain of flags: ChargeAttack
 * counts up to AttackTime, Attack and IsInAttack hold during the move, and EndAttack then
 * ResetAttack clear them after randomized delays. The Animator's Death bool gates both Update and
 * the trigger handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SkeletonLancer : MonoBehaviour
{
	private GlobalVar Global;
	private GameObject Player;
	private Transform Ground;
	private Transform Evade;
	private Transform Wall;
	private GameObject Warning;
	private GameObject EnemyAttack;
	private Transform Foot;
	private Transform HUD;
	private EnemyHUD HUDHP;
	/// <summary>
	/// One-based index into Global.GameData.Enemys. Remove(true) sets that entry, and Start
	/// deactivates the enemy when the entry is already true, so a killed lancer stays gone. An ID
	/// of 0 would index -1 and throw.
	/// </summary>
	public int ID;
	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject HitEffect;
	public GameObject Blood;
	public GameObject Bones;
	public GameObject Fire;
	public GameObject JumpSmoke;
	public GameObject PlayerHUD;
	private GameObject PoisonEffect;
	private GameObject BurnEffect;
	private Rigidbody2D Rigidbody2D;
	private Animator Animator;
	public bool Grounded;
	private bool WallSensor;
	private bool EvadeSensor;
	/// <summary>
	/// Ground hit under Foot, refreshed only while Grounded. Its collider is compared with the
	/// player's ground collider to tell whether both stand on the same platform, and its bounds
	/// trigger edge hops.
	/// </summary>
	private RaycastHit2D GroundInfo;
	private float AttackDistance;
	private bool Attack;
	private bool IsInAttack;
	/// <summary>
	/// Counts basic player hits that land outside Attack1. The fourth hit forces an immediate Evade
	/// counter instead of taking damage, and StartAttack resets it to 0.
	/// </summary>
	private int Hit;
	private bool Stun;
	private int RandomAttack;
	public int LV = 1;
	public int HP;
	private int MaxHP;
	public int DMG = 100;
	public int EnergyDMG = 30;
	public float DMGAbsorb = 30;
	public float FireDMGAbsorb = 20;
	public float PoisonResistence;
	public float BurnResistence;
	public int Spirits;
	public int StabilityBreaker;
	private float SPD;
	private bool Poison;
	private bool Burn;
	private float PoisonCount;
	private float BurnCount;
	private int PoisonSec;
	private int BurnSec;
	/// <summary>
	/// Parallel to ItemsDropPerc: ItemsDropPerc[i] is the base drop percent for Items[i], so the
	/// list needs at least as many entries as the array.
	/// </summary>
	public GameObject[] Items;
	public List<int> ItemsDropPerc = new List<int>();
	/// <summary>
	/// Cursor for the recursive SpawnDrops walk. It must be 0 when drops start, which Remove(true)
	/// ensures.
	/// </summary>
	private int Index;
	private int Perc;
	public AudioClip[] Sounds;
	private Vector3 StartPos;
	private bool ChargeAttack;
	/// <summary>
	/// CountAttack grows toward AttackTime while charging. CountEndAttack grows toward
	/// ResetAttackTime after an attack ends.
	/// </summary>
	private float CountAttack;
	private float AttackTime;
	private float CountEndAttack;
	private float ResetAttackTime;
	private bool IsEndAttack;
	private bool Jump;
	/// <summary>
	/// Set only when a hit drops HP to zero. ApplyDeathForce pushes the corpse away from it once
	/// and then clears it.
	/// </summary>
	private Transform AttackerPosition;
	/// <summary>
	/// Horizontal target that Update drifts toward while Jump is true. A wall jump sets it to the
	/// player's X, and an edge hop sets it to a point past the edge.
	/// </summary>
	private float LastPlayerPosX;

	void Start()
	{
		// The child lookups below by name require Ground, Evade, Wall, Warning, EnemyAttack, Foot,
		// PoisonEffect, BurnEffect and HUD children. A missing one throws as soon as .gameObject
		// or Find is called on the null result.
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		AttackDistance = Random.Range(2.0f, 3.0f);
		Ground = transform.Find("Ground");
		Evade = transform.Find("Evade");
		Wall = transform.Find("Wall");
		Warning = transform.Find("Warning").gameObject;
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();
		// Growth must run before DMG is copied to the attack hitbox and before MaxHP is captured,
		// so both use the leveled values.
		SetGrowth();
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
		SPD = Random.Range(2.0f, 2.6f);
		StartPos = transform.position;
		MaxHP = HP;
		HUD = transform.Find("HUD");
		HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
		PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
		RandomAttack = Random.Range(1, 11);
		ResetAttackTime = Random.Range(0.7f, 1.1f);
		if(Global.GameData.Enemys[ID-1])
		{
			Remove(false);
		}
	}

	//Grow up
	void SetGrowth()
	{
		// Integer math divides before multiplying by LV. HP 500 at LV 3 gives 500/100=5, times 3 =
		// +15, so HP becomes 515. DMG 100 gives 200/100=2, times 3 = +6. Any base HP below 100
		// gains nothing. LV 1 is skipped.
		if(LV != 1)
		{
			HP += ((HP*1)/100)*LV;
			DMG += ((DMG*2)/100)*LV;
			Spirits += ((Spirits*12)/100)*LV;
		}
	}

	//Distance to attack
	void StartAttack()
	{
		// Runs every in-range frame but only counts while charging and free of stun, attack and
		// jump. AttackTime is 0.3 to 0.4 s from Update, or 0 after the fourth hit, which fires at
		// once. Attack and IsInAttack then block chasing, flipping, jumping and new charges until
		// ResetAttack clears them.
		if(ChargeAttack && !Stun && !Attack && !Jump)
		{
			CountAttack += Time.deltaTime;
			if(CountAttack >= AttackTime)
			{
				if(!Animator.GetBool("Death"))
				{
					Rigidbody2D.velocity = Vector2.zero;
					// Below four hits it makes a normal lunge. Otherwise it plays Evade as a
					// counter and restarts the hit count.
					if(Hit < 4)
					{
						Animator.SetBool("Attack1", true);
					}
					else
					{
						Animator.SetBool("Evade", true);
						Hit = 0;
					}
					Warning.SetActive(true);
					CountAttack = 0;
					ChargeAttack = false;
					IsInAttack = true;
					Attack = true;
					StartCoroutine(RemoveWarning());
				}
			}
		}
	}

	//Hide warning after a short delay
	IEnumerator RemoveWarning()
	{
		// Keeps the warning sign up for 0.3 s after an attack starts.
		yield return new WaitForSeconds(0.3f);
		Warning.SetActive(false);
	}

	//Move forward slowly
	void StartSpeedAttack(int Index)
	{
		// Sets horizontal speed instead of adding to it, because it zeroes x first. A scale x of 1
		// means facing left (FlipX), so speed is negative. For example, Index 2 at fixedDeltaTime
		// 0.02 gives 275*2*0.02 = 11 units/s. It does nothing while airborne.
		if(Grounded)
		{
			Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
			if(transform.localScale.x == 1)
			{
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}
			else
			{
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}
		}
	}

	//Jump player position
	void StartJump(int Value)
	{
		Rigidbody2D.AddForce(new Vector2(0, Value));
	}

	//Stop forward slowly
	void StopSpeedAttack()
	{
		Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
	}

	//End attack
	void EndAttack()
	{
		// Clears both attack animator bools and rerolls AttackDistance in 2 to 3. It starts the
		// ResetAttack timer through IsEndAttack rather than freeing the enemy immediately.
		Animator.SetBool("Attack1", false);
		Animator.SetBool("Evade", false);
		AttackDistance = Random.Range(2.0f, 3.0f);
		RandomAttack = Random.Range(1, 11);
		CountEndAttack = 0;
		IsEndAttack = true;
	}

	//Smooth attack
	void ResetAttack(float Time1)
	{
		// Runs two thresholds on one timer. Past Time1 (0.2 s from Update), IsInAttack clears so
		// the enemy may face and jump again. Past ResetAttackTime (0.7 to 1.1 s), Attack clears
		// and a new charge may begin. For example, with 0.9 s the enemy turns at 0.2 s and can
		// recharge at 0.9 s. It is only called while the player is in range, so the timer pauses
		// otherwise.
		if(IsEndAttack)
		{
			CountEndAttack += Time.deltaTime;
			if(CountEndAttack >= Time1)
			{
				IsInAttack = false;
			}
			if(CountEndAttack >= ResetAttackTime)
			{
				Attack = false;
				ResetAttackTime = Random.Range(0.7f, 1.1f);
				IsEndAttack = false;
			}
		}
	}

	//End Stunned
	void EndStun()
	{
		// Stun is cleared only here and in Remove(true). Until then Update skips chasing, charging
		// and velocity zeroing, which lets knockback play out.
		Stun = false;
	}

	//Flip X
	void FlipX()
	{
		// A scale x of -1 faces right, toward a player at or past the enemy's X, and 1 faces left.
		// StartSpeedAttack relies on this sign.
		if(Player.transform.position.x >= transform.position.x)
		{
			transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
		}
		else
		{
			transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
		}
	}

	//Change Color when is attacked
	IEnumerator ChangeColor()
	{
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
		yield return new WaitForSeconds(0.15f);
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
	}

	//Stunned
	void Stunned(Transform Target)
	{
		// Ignored during Evade, an existing stun or a jump. Calling EndAttack sets IsEndAttack, so
		// the flags after the Play call are cleared again to cancel that reset timer.
		if(!Animator.GetBool("Evade") && !Stun && !Jump)
		{
			CountAttack = 0;
			ChargeAttack = false;
			Warning.SetActive(false);
			if(Attack)
			{
				EndAttack();
			}
			Stun = true;
			Animator.Play("SkeletonLancerStun", -1, 0);
			Attack = false;
			IsEndAttack = false;
			IsInAttack = false;
			// Knockback pushes away from Target with 200 to 250 horizontal and 350 up. A strong
			// player attack doubles the horizontal part, but only when Target is the Player.
			float Force = 1;
			if(Global.PlayerStrongAttack && Target.tag == "Player")
			{
				Force = 2;
			}
			Rigidbody2D.velocity = Vector2.zero;
			if(Target.position.x > transform.position.x)
			{
				Rigidbody2D.AddForce(new Vector2(Random.Range(-200, -250) * Force, 350));
			}
			else
			{
				Rigidbody2D.AddForce(new Vector2(Random.Range(200, 250) * Force, 350));
			}
		}
	}

	//Deflected attack by Player
	void DeflectedAttackByPlayer()
	{
		// Unlike Stunned, this stuns unconditionally with a fixed 450 knockback. Attack stays true
		// until the reset timer that EndAttack starts runs out.
		Stun = true;
		Animator.Play("SkeletonLancerStun", -1, 0);
		EndAttack();
		PlayAudio(Random.Range(0, 3), 0.7f);
		StartCoroutine(ChangeColor());
		Rigidbody2D.velocity = Vector2.zero;
		if(Player.transform.position.x > transform.position.x)
		{
			Rigidbody2D.AddForce(new Vector2(-450, 300));
		}
		else
		{
			Rigidbody2D.AddForce(new Vector2(450, 300));
		}
	}

	//Set Poison
	void SetPoison()
	{
		// Accumulates frame time and deals 20 HP per full second for 30 ticks, 600 in total.
		// Setting Poison again while active does not reset PoisonSec, so the duration is not
		// extended.
		if(Poison)
		{
			PoisonCount += Time.deltaTime;
			if(PoisonCount >= 1)
			{
				HP -= 20;
				PoisonSec ++;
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

	//Set Burn
	void SetBurn()
	{
		// Same scheme as poison, at 50 HP per second for 15 ticks, 750 in total.
		if(Burn)
		{
			BurnCount += Time.deltaTime;
			if(BurnCount >= 1)
			{
				HP -= 50;
				BurnSec ++;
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

	//Play Audio
	void PlayAudio(int Index, float Volume)
	{
		// Callers pick indices 0 to 2 for hit sounds and 3 for death, so Sounds needs at least
		// four clips.
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	//Play Attack Audio
	void  PlayAttackAudio(int Index)
	{
		EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play();
	}

	//Respawn
	void Respawn()
	{
		// If dead, it re-enables the collider and physics and clears Death so Update runs again.
		// It then returns to the start point at full HP.
		if(Animator.GetBool("Death"))
		{
			GetComponent<Collider2D>().enabled = true;
			Rigidbody2D.isKinematic = false;
			Animator.SetBool("Death", false);
		}
		transform.position = StartPos;
		HP = MaxHP;
	}

	//Remove
	public void Remove(bool ByHP)
	{
		// With false, the object is only deactivated; Start uses this for already-killed enemies.
		// With true, the kill is recorded, every status and attack flag is cleared and the death
		// animation plays. The Death bool then stops Update and trigger handling.
		if(!ByHP)
		{
			gameObject.SetActive(false);
		}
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
			Jump = false;
			Hit = 0;
			Animator.SetBool("Evade", false);
			Animator.SetBool("Move", false);
			Animator.SetBool("Attack1", false);
			Animator.SetBool("Death", true);
			Animator.Play("SkeletonLancerDeath", -1, 0);
			Warning.SetActive(false);
			Global.GameData.SkeletonLancerDeathCount ++;
		}
	}

	/// <summary>
	/// Pushes the corpse 350 to 400 horizontally away from the last attacker and 450 up. Clearing
	/// the reference makes the push happen once.
	/// </summary>
	void ApplyDeathForce()
	{
		if(AttackerPosition != null)
		{
			Rigidbody2D.velocity = Vector2.zero;
			if(AttackerPosition.position.x > transform.position.x)
			{
				Rigidbody2D.AddForce(new Vector2(Random.Range(-350, -400), 450));
			}
			else
			{
				Rigidbody2D.AddForce(new Vector2(Random.Range(350, 400), 450));
			}
			AttackerPosition = null;
		}
	}

	//Death
	void Death()
	{
		// Disables the collider and makes the body kinematic, so the corpse no longer collides or
		// falls.
		GetComponent<Collider2D>().enabled = false;
		Rigidbody2D.isKinematic = true;
	}

	//Spawn Soul
	void SpawnSpiritAndSoul()
	{
		Instantiate(EnemySpirit, transform.position, Quaternion.identity);
		// The soul carries the leveled Spirits value and spawns at foot height. Item drops follow.
		GameObject Obj = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
		Obj.GetComponent<Soul>().SoulValue = Spirits;
		SpawnDrops();
	}

	//Spawn Drops
	void SpawnDrops()
	{
		// Each item gets its own independent roll of 1 to 99. With a base of 10%,
		// PlayerItemDiscovery 150 and EffectItemDiscovery 5, the threshold is 10*150/100+5 = 20,
		// so a roll of 20 or less drops it. An empty Items array would index ItemsDropPerc[0]
		// anyway.
		Perc = (int)Random.Range(1.0f, 100.0f);
		if(Perc <= ((ItemsDropPerc[Index]*Global.GameData.PlayerItemDiscovery)/100)+Global.GameData.EffectItemDiscovery)
		{
			GameObject Obj = (GameObject)Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
		}
		Index ++;
		if(Index < Items.Length)
		{
			SpawnDrops();
		}
	}

	/// <summary>
	/// Ends the airborne drift toward LastPlayerPosX and re-enables chase, charge and attacks.
	/// </summary>
	void EndJump()
	{
		Jump = false;
	}

	void Update()
	{
		if(!Animator.GetBool("Death"))
		{
			// The ground ray reaches 4 units below the Ground child. The wall check is a point
			// test at the Wall child against Ground or Trap layers.
			Grounded = Physics2D.Linecast(Ground.position, new Vector2(Ground.position.x, Ground.position.y - 4), 1 << LayerMask.NameToLayer("Ground"));
			WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));
			// Outside stun and attack animations, horizontal velocity is zeroed, so chasing is
			// done only by moving the transform. Knockback and lunges keep their velocity.
			if(!Stun && !Animator.GetBool("Attack1") && !Animator.GetBool("Evade"))
			{
				Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
			}
			if(Grounded)
			{
				GroundInfo = Physics2D.Linecast(Foot.position, new Vector2(Foot.position.x, Foot.position.y - 1), 1 << LayerMask.NameToLayer("Ground"));
			}
			//Gravity
			if(Rigidbody2D.velocity.y < -12)
			{
				// Caps fall speed at 12 units/s.
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, -12);
			}
			//Grounded Animation
			if(!Stun)
			{
				if(Rigidbody2D.velocity.y == 0)
				{
					Animator.SetBool("Fall", false);
				}
				else
				{
					Animator.SetBool("Fall", true);
				}
			}
			SetBurn();
			SetPoison();
			// The player must be within 15 units of Foot and within 5 units vertically, with no
			// dialog and no player death. Otherwise the else branch cancels any charge.
			if(Vector2.Distance(Player.transform.position, Foot.position) <= 15 && Player.transform.position.y <= Foot.position.y + 5 && Player.transform.position.y > Foot.position.y - 5 && !Global.DialogActive && !Global.PlayerDeath)
			{
				//Charge attack when player is near
				if(!Attack && !Stun)
				{
					if(Rigidbody2D.velocity.y == 0)
					{
						if(Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance)
						{
							if(!ChargeAttack)
							{
								if(!Jump)
								{
									// A charge starts only when standing still vertically, within
									// AttackDistance and on the same ground collider as the
									// player. It faces the player and picks a 0.3 to 0.4 s
									// wind-up.
									if(Global.GroundInfo.collider == GroundInfo.collider)
									{
										Animator.SetBool("Move", false);
										AttackTime = Random.Range(0.3f, 0.4f);
										FlipX();
										ChargeAttack = true;
									}
								}
							}
						}
					}
				}
				if(!Stun)
				{
					if(Grounded && !WallSensor && !Attack && !ChargeAttack && !Jump)
					{
						// Moves at SPD (2 to 2.6 units/s) along X only. A wall contact stops it,
						// and Move animates only while still short of the player and not airborne.
						transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.transform.position.x, transform.position.y, transform.position.z), SPD * Time.deltaTime);
						if(transform.position != new Vector3(Player.transform.position.x, transform.position.y, transform.position.z))
						{
							if(Rigidbody2D.velocity.y == 0)
							{
								Animator.SetBool("Move", true);
							}
							else
							{
								Animator.SetBool("Move", false);
							}
						}
						else
						{
							Animator.SetBool("Move", false);
						}
					}
					else
					{
						Animator.SetBool("Move", false);
					}
					// Faces the player only when on the ground and not inside an attack.
					if(Rigidbody2D.velocity.y == 0 && !IsInAttack)
					{
						FlipX();
					}
					if(!Jump)
					{
						if(Rigidbody2D.velocity.y == 0 && !IsInAttack)
						{
							if(WallSensor && !ChargeAttack)
							{
								if(Mathf.Abs(Player.transform.position.y - Foot.position.y) <= 4)
								{
									// A wall blocks the way while the player is within 4 units
									// vertically on a different collider. The enemy jumps with
									// force 1700 and drifts toward the player's X as captured now.
									if(Global.GroundInfo.collider != GroundInfo.collider)
									{
										Rigidbody2D.AddForce(new Vector2(0, 1700));
										Animator.Play("SkeletonLancerJump", -1, 0);
										Instantiate(JumpSmoke, Foot.position, Quaternion.identity);
										LastPlayerPosX = Player.transform.position.x;
										Jump = true;
									}
								}
							}
						}
					}
					//Platform Detect
					if(Grounded)
					{
						if(GroundInfo.collider != null)
						{
							// Foot has passed the right edge of its ground collider. The enemy
							// hops with force 600 and drifts to 2 units right of Ground.
							if(Foot.position.x > GroundInfo.collider.bounds.max.x)
							{
								if(Rigidbody2D.velocity.y == 0)
								{
									Rigidbody2D.AddForce(new Vector2(0, 600));
									Animator.Play("SkeletonLancerJump", -1, 0);
									LastPlayerPosX = Ground.position.x + 2;
									Jump = true;
								}
							}
						}
						if(GroundInfo.collider != null)
						{
							// Mirror case for the left edge, drifting 2 units left.
							if(Foot.position.x < GroundInfo.collider.bounds.min.x)
							{
								if(Rigidbody2D.velocity.y == 0)
								{
									Rigidbody2D.AddForce(new Vector2(0, 600));
									Animator.Play("SkeletonLancerJump", -1, 0);
									LastPlayerPosX = Ground.position.x - 2;
									Jump = true;
								}
							}
						}
					}
				}
				//Attack
				StartAttack();
				// 0.2 s is the point at which IsInAttack clears after an attack ends.
				ResetAttack(0.2f);
			}
			else
			{
				Animator.SetBool("Move", false);
				CountAttack = 0;
				ChargeAttack = false;
				Warning.SetActive(false);
			}
			if(Jump)
			{
				// Runs even when the player is out of range, so a jump always finishes its drift.
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(LastPlayerPosX, transform.position.y, transform.position.z), SPD * Time.deltaTime);
			}
			//HUD
			if(!Global.PlayerDeath)
			{
				HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
			}
			else
			{
				HUD.gameObject.SetActive(false);
			}
			//Remove
			if(HP <= 0)
			{
				Remove(true);
				PlayAudio(3, GetComponent<AudioDistance>().SetAudio());
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Once Death is set, all hits are ignored.
		if(!Animator.GetBool("Death"))
		{
			//Basic Attack
			if(coll.gameObject.tag == "PlayerAttack")
			{
				// Hits landing during Attack1 skip the counter. The fourth other hit sets
				// AttackTime 0 so the next StartAttack fires Evade, and it returns before dealing
				// any damage.
				if(!Animator.GetBool("Attack1"))
				{
					//Evade Attack
					Hit ++;
					if(Hit >= 4)
					{
						AttackTime = 0;
						ChargeAttack = true;
						Attack = false;
						IsInAttack = false;
						IsEndAttack = false;
						return;
					}
				}
				//Blind
				if(Global.GameData.Blind)
				{
					// With Blind on, half of the hits show a Miss banner and deal nothing.
					if(Random.Range(1, 101) <= 50)
					{
						GameObject Obj2 = (GameObject)Instantiate(DMGBanner, transform.position, Quaternion.identity);
						Obj2.GetComponent<Damage>().Miss = true;
						return;
					}
				}
				//Set Poison
				if(Global.GameData.EffectPoisonAttack)
				{
					// There is a 20% proc, then a resistance roll. PoisonResistence 25 gives 20%
					// times 75% = 15% effective.
					if(Random.Range(0.0f, 100.0f) <= 20)
					{
						if(Random.Range(0.0f, 100.0f) <= PoisonResistence)
						{
							
						}
						else
						{
							Poison = true;
						}
					}
				}
				//Damage
				int Damage = 0;
				// Example: ATK 80 plus equipment 20 = 100. A bonus of 10 with no malus makes 110.
				// A crit bonus of 50 makes 165. Without a pierce, 30% absorb leaves (int)115.5 =
				// 115. A roll above EquipPierceChance applies the absorb, so pierce bypasses
				// armor.
				Damage += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				Damage += ((Global.GameData.EffectBonusAttack-Global.GameData.EffectMalusAttack) * Damage)/100;
				if(Random.Range(0.0f, 100.0f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance)
				{
					Damage = (int)(Damage + Damage * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage)/100);
				}
				if(Random.Range(0.0f, 100.0f) > Global.GameData.EquipPierceChance)
				{
					Damage = (int)(Damage - Damage * DMGAbsorb/100);
				}
				// Fire damage uses the base ATK only, with no bonus or crit. With both effects on
				// a base of 100, fire is 20+100 = 120, the physical part becomes 0, and 20% fire
				// absorb leaves 96. Blood or fire visuals follow from whether fire is 0.
				int FireDamage = 0;
				if(Global.GameData.EffectBonusFireAttack)
				{
					FireDamage += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus)*20)/100;
				}
				if(Global.GameData.EffectAttackToFire)
				{
					FireDamage += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
					Damage = 0;
				}
				FireDamage = (int)(FireDamage - FireDMGAbsorb * FireDamage/100);
				PlayAudio(Random.Range(0, 3), 0.5f);
				GameObject Obj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				Obj.GetComponent<Damage>().DMG = Damage + FireDamage;
				HP -= Damage + FireDamage;
				StartCoroutine(ChangeColor());
				GameObject Obj1 = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
				Obj1.transform.localScale = new Vector2(1.2f, 1.2f);
				if(Global.PlayerStrongAttack)
				{
					Obj1.transform.localScale = new Vector2(1.6f, 1.6f);
				}
				Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				if(FireDamage == 0)
				{
					GameObject Obj2 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					Obj2.transform.parent = transform;
					Obj2.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}
				else
				{
					GameObject Obj2 = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					Obj2.transform.parent = transform;
					if(Random.Range(0.0f, 100.0f) <= 15)
					{
						if(Random.Range(0.0f, 100.0f) <= BurnResistence)
						{
							
						}
						else
						{
							Burn = true;
						}
					}
				}
				//Stunned
				if(HP > 0)
				{
					float Force = 1;
					if(Global.PlayerStrongAttack)
					{
						Force = 2;
					}
					if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipStunChance * Force)
					{
						Stunned(Player.transform);
					}
				}
				else
				{
					AttackerPosition = Player.transform;
				}
				//HP Drain
				if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack)
				{
					// Heals the player 10% of the damage dealt, so 115 damage restores 11 HP. SP
					// drain adds 10% of max SP, and energy drain adds 25.
					Global.GameData.PlayerCurrHP = Global.GameData.PlayerCurrHP + ((10 * (Damage + FireDamage))/100);
					PlayerHUD.SendMessage("HPBarLight");
				}
				//SP Drain
				if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSPDrainChance)
				{
					Global.GameData.PlayerCurrSP = Global.GameData.PlayerCurrSP + ((10 * Global.GameData.PlayerMaxSP)/100);
					PlayerHUD.SendMessage("SPBarLight");
				}
				//Energy Drain
				if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipENDrainChance)
				{
					Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerCurrEnergy + 25;
					PlayerHUD.SendMessage("ENBarLight");
				}
				//Spirit Drain
				if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSpiritDrainChance)
				{
					int SpiritDrain = 0;
					GameObject Obj2 = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
					Obj2.transform.localScale = new Vector2(0.5f, 0.5f);
					// The half-size soul is worth 10% of Spirits, capped at 5000. For example,
					// Spirits 68 gives 6.
					SpiritDrain = 10 * Spirits/100;
					if(SpiritDrain > 5000)
					{
						SpiritDrain = 5000;
					}
					Obj2.GetComponent<Soul>().SoulValue = SpiritDrain;
				}
			}
			//Basic Skill Attack
			if(coll.gameObject.tag == "PlayerSkillAttack")
			{
				PlayerSkillAttack PlayerSkillAttack = null;
				PlayerSkillAttack = coll.gameObject.GetComponent<PlayerSkillAttack>();
				// Skill poison skips the 20% proc and only faces the resistance roll.
				if(PlayerSkillAttack.Poison)
				{
					if(Random.Range(0.0f, 100.0f) <= PoisonResistence)
					{
						
					}
					else
					{
						Poison = true;
					}
				}
				//Damage
				int Damage = 0;
				Damage += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				GameObject Obj1 = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
				Obj1.transform.localScale = new Vector2(1.2f, 1.2f);
				Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				// Physical path: bonus and malus, then the skill multiplier, then absorb. For
				// example, 100 with SkillATKBonus 1.5 gives 150, and 30% absorb leaves 105. The
				// fire path instead adds 20% fire bonus, applies the multiplier and fire absorb,
				// and burns unless resisted.
				if(!PlayerSkillAttack.Fire)
				{
					Damage += ((Global.GameData.EffectBonusAttack-Global.GameData.EffectMalusAttack) * Damage)/100;
					Damage = (int)(Damage * PlayerSkillAttack.SkillATKBonus);
					Damage = (int)(Damage - Damage * DMGAbsorb/100);
					GameObject Obj2 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					Obj2.transform.parent = transform;
					Obj2.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}
				else
				{
					if(Global.GameData.EffectBonusFireAttack)
					{
						Damage += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus)*20)/100;
					}
					Damage = (int)(Damage * PlayerSkillAttack.SkillATKBonus);
					Damage = (int)(Damage - FireDMGAbsorb * Damage/100);
					GameObject Obj2 = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					Obj2.transform.parent = transform;
					if(Random.Range(0.0f, 100.0f) <= BurnResistence)
					{
						
					}
					else
					{
						Burn = true;
					}
				}
				GameObject Obj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				Obj.GetComponent<Damage>().DMG = Damage;
				HP -= Damage;
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), 0.5f);
				// Skill hits always try to stun, subject to Stunned's own guards, pushing away
				// from the player.
				if(HP > 0)
				{
					Stunned(Player.transform);
				}
				else
				{
					AttackerPosition = coll.transform;
				}
			}
			//IllusionAttack
			if(coll.gameObject.tag == "IllusionAttack")
			{
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), 0.5f);
				IllusionAttack IllusionAttack = coll.transform.GetComponent<IllusionAttack>();	
				// Damage comes from the illusion itself. Absorb is chosen by its fire flag, and
				// burn and poison use 15% and 20% procs. The stun pushes away from the illusion.
				int DMG = IllusionAttack.DMG;
				GameObject Obj1 = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
				Obj1.transform.localScale = new Vector2(1.2f, 1.2f);
				Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				if(!IllusionAttack.Fire)
				{
					GameObject Obj2 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
					Obj2.transform.parent = transform;
					Obj2.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
					DMG = (int)(DMG - DMG * DMGAbsorb/100);
				}
				else
				{
					DMG = (int)(DMG - DMG * FireDMGAbsorb/100);
					if(Random.Range(0.0f, 100.0f) <= 15)
					{
						if(Random.Range(0.0f, 100.0f) <= BurnResistence)
						{
							
						}
						else
						{
							Burn = true;
						}
					}
				}
				if(IllusionAttack.Poison)
				{
					if(Random.Range(0.0f, 100.0f) <= 20)
					{
						if(Random.Range(0.0f, 100.0f) <= PoisonResistence)
						{
							
						}
						else
						{
							Poison = true;
						}
					}
				}
				GameObject Obj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				Obj.GetComponent<Damage>().DMG = DMG;
				HP -= DMG;
				if(HP > 0)
				{
					Stunned(coll.transform);
				}
				else
				{
					AttackerPosition = coll.transform;
				}
			}
			//Item Attack
			if(coll.gameObject.tag == "Item")
			{
				ConsumableItems Item = coll.gameObject.GetComponent<ConsumableItems>();
				int DMG = 0;
				DMG = Item.DMG;
				// Holy items replace normal damage with SpecialDMG before absorb. Fire and poison
				// items apply their status unless resisted, with no proc roll.
				if(Item.Holy)
				{
					DMG = (int)Item.SpecialDMG;
				}
				if(!Item.Fire)
				{
					DMG = (int)(DMG - DMG * DMGAbsorb/100);
				}
				else
				{
					DMG = (int)(DMG - DMG * FireDMGAbsorb/100);
					if(Random.Range(0.0f, 100.0f) <= BurnResistence)
					{
						
					}
					else
					{
						Burn = true;
					}
				}
				if(Item.Poison)
				{
					if(Random.Range(0.0f, 100.0f) <= PoisonResistence)
					{
						
					}
					else
					{
						Poison = true;
					}
				}
				GameObject Obj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
				Obj.GetComponent<Damage>().DMG = DMG;
				HP -= DMG;
				PlayAudio(Random.Range(0, 3), 0.5f);
				StartCoroutine(ChangeColor());
				if(HP > 0)
				{
					Stunned(coll.transform);
				}
				else
				{
					AttackerPosition = coll.transform;
				}
			}
			//Trap Attack
			if(coll.gameObject.tag == "Trap")
			{
				// Deals 5% of MaxHP, so 1000 MaxHP takes 50. Hits while stunned are ignored, which
				// keeps one knockback from re-triggering it. Direction comes from the trap's
				// Center child.
				int DMG = (MaxHP*5)/100;
				if(!Stun)
				{
					GameObject Obj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
					Obj.GetComponent<Damage>().DMG = DMG;
					HP -= DMG;
					if(HP > 0)
					{
						Stunned(coll.transform.Find("Center"));
					}
					else
					{
						AttackerPosition = coll.transform.Find("Center");
					}
					StartCoroutine(ChangeColor());
					PlayAudio(Random.Range(0, 3), 0.5f);
					GameObject Obj1 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
					Obj1.transform.parent = transform;
					Obj1.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));
					Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				}
			}
			//Death terrain
			if(coll.gameObject.tag == "DeathTerrian")
			{
				// The next Update sees HP at zero and runs Remove(true). The kinematic body stops
				// the enemy from falling further.
				HP = 0;
				Rigidbody2D.isKinematic = true;
			}
		}
	}
}
