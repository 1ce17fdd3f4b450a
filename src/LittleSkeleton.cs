/*
 * Runs a small melee enemy that waits to land, walks toward the player along the shared ground,
 * charges and swings an attack, and takes hits from several player and hazard sources. Update
 * drives the cycle each frame: it sets ChargeAttack, StartAttack counts it down and sets Attack,
 * EndAttack (called from outside this class) opens the cooldown, and ResetAttack clears IsInAttack
 * and then Attack. OnTriggerEnter2D subtracts damage from HP and calls Stunned. Update then calls
 * Remove once HP reaches zero. Poison and burn are ticked from Update through counters that every
 * hit may rearm.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class LittleSkeleton : MonoBehaviour {

	GlobalVar Global;
	// Player
	GameObject Player;
	// Variables Movimiento
	Transform Ground;
	Transform Wall;
	Vector3 StartPos;
	/// <summary>
	/// True from a knockback until EndStun clears it; while set, the enemy does not move, charge or
	/// flip, and Stunned ignores further calls.
	/// </summary>
	bool Stun = false;
	// Variables Ataques
	GameObject Warning = null;
	GameObject EnemyAttack = null;
	Transform Foot;
	/// <summary>
	/// Attack covers the swing plus its cooldown; it stays true until ResetAttack passes
	/// ResetAttackTime, so no new charge starts before then.
	/// </summary>
	bool Attack;
	bool ChargeAttack;
	float CountAttack = 0;
	float AttackTime;
	float CountEndAttack = 0;
	float ResetAttackTime = 0;
	bool IsEndAttack;
	/// <summary>
	/// Cleared 0.2 s after EndAttack, well before Attack resets (at least 0.7 s), so the enemy may
	/// turn to face the player again during the cooldown.
	/// </summary>
	bool IsInAttack = false;
	// Variables HUD
	Transform HUD;
	public GameObject DMGBanner = null;
	EnemyHUD HUDHP;
	// Variables Prefabs
	public GameObject Soul = null;
	public GameObject EnemySpirit = null;
	public GameObject HitEffect = null;
	public GameObject Blood = null;
	public GameObject Bones = null;
	public GameObject Fire = null;
	public GameObject WickedIncubator = null;
	GameObject PlayerHUD;
	GameObject PoisonEffect;
	GameObject BurnEffect;
	// Variables Fisicas
	Rigidbody2D Rigidbody2D;
	Animator Animator;
	bool Grounded;
	bool WallSensor;
	RaycastHit2D GroundInfo;

	/// <summary>
	/// Rerolled between 1 and 1.8 after every attack, so the distance at which a charge starts
	/// varies from swing to swing.
	/// </summary>
	float AttackDistance;

	// Variables Estadisticas
	public int LV = 1;
	public int HP;
	int MaxHP;
	public int DMG = 100;
	public int EnergyDMG = 30;
	public float DMGAbsorb = 30;
	public float FireDMGAbsorb = 20;
	public float PoisonResistence;
	public float BurnResistence;
	public int Spirits;
	public int StabilityBreaker;
	/// <summary>
	/// Set only by WaitToActive; Update's behaviour block and every hit in OnTriggerEnter2D are
	/// skipped until then.
	/// </summary>
	bool CanMove = false;
	bool WaitABit;
	float SPD;
	bool Poison;
	bool Burn;
	float PoisonCount;
	float BurnCount;
	int PoisonSec;
	int BurnSec;
	// Variables Items
	public GameObject[] Items;
	public List<int> ItemsDropPerc = new List<int>();
	/// <summary>
	/// Cursor for the recursive SpawnDrops walk; it is never reset, so the walk runs once per
	/// instance.
	/// </summary>
	int Index = 0;
	int Perc = 0;

	public AudioClip[] Sounds;

	public virtual IEnumerator Start () {
		Global = GameObject.Find ("GlobalVar").GetComponent (typeof(GlobalVar)) as GlobalVar;
		Player = GameObject.Find ("Player");

		// Random.Range with float bounds returns a float here, not an integer.
		AttackDistance = Random.Range (1, 1.8f);

		Ground = transform.Find ("Ground");
		Wall = transform.Find ("Wall");
		Warning = transform.Find ("Warning").gameObject;
		EnemyAttack = transform.Find ("EnemyAttack").gameObject;
		Foot = transform.Find ("Foot");
		PoisonEffect = transform.Find ("PoisonEffect").gameObject;
		BurnEffect = transform.Find ("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D> ();
		Animator = GetComponent<Animator> ();
		// Growth runs before MaxHP is taken from HP, so the health bar's maximum already includes
		// the level bonus.
		SetGrowth ();

		// The hitbox receives DMG and EnergyDMG as set in the Inspector; SetGrowth does not scale
		// them.
		EnemyAttack.GetComponent<EnemyDMG> ().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG> ().EnergyDMG = EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG> ().StabilityBreaker = StabilityBreaker;

		SPD = Random.Range (1.5f, 2);
		StartPos = transform.position;

		MaxHP = HP;
		HUD = transform.Find ("HUD");
		HUDHP = HUD.Find ("BarBG").GetComponent<EnemyHUD> ();

		// The bar stays hidden until Update sees the enemy land after WaitABit is set.
		HUD.gameObject.SetActive (false);

		PlayerHUD = Camera.main.transform.Find ("HUD").Find ("HPSPEnergyHUD").gameObject;

		ResetAttackTime = Random.Range (0.7f, 1.1f);

		// Start is a coroutine, so every lookup above finishes before the first yield, and
		// therefore before Update's first run.
		yield return new WaitForSeconds(0.05f);
		WaitABit = true;
	}

	public virtual void SetGrowth () {
		if (LV != 1) {
			// Integer math runs left to right, so HP 500 at LV 3 gives 500/100 = 5, times 3 = 15,
			// for 515 HP; below 100 HP the bonus truncates to zero. Spirits 200 at LV 3 gives
			// 2400/100 = 24, times 3 = 72, for 272.
			HP += HP * 1/100 * LV;
			Spirits += Spirits * 12/100 * LV;
		}
	}

	public virtual void StartAttack () { 
		// Runs only after Update has set ChargeAttack, and accumulates frame time until the random
		// AttackTime of 0.3–0.5 s is reached.
		if (ChargeAttack == true && Stun == false && Attack == false) {
			CountAttack += Time.deltaTime;
			if (CountAttack >= AttackTime) {
				// A dead enemy keeps the charge pending, but never starts the swing.
				if (Animator.GetBool ("Death") == false) {
					Rigidbody2D.velocity = Vector2.zero;
					Animator.SetBool ("Attack", true);
					Warning.SetActive (true);
					CountAttack = 0;
					ChargeAttack = false;
					Attack = true;
					IsInAttack = true;
					// The warning sprite is switched on at the start of the swing and hidden 0.3 s
					// later.
					StartCoroutine (RemoveWarning ());
				}
			}	
		}
	}

	public virtual IEnumerator RemoveWarning () {
		yield return new WaitForSeconds (0.3f);
		Warning.SetActive (false);
	}

	public virtual void StartSpeedAttack (int Index) {
		if (Grounded == true) {
			Rigidbody2D.velocity = new Vector2 (0, Rigidbody2D.velocity.y);
			// A scale of 1 is set by FlipX when the player is to the left, so the lunge goes left,
			// toward the player. At Index 1 and a 0.02 s fixed step, the speed is 275 × 0.02 = 5.5
			// units per second.
			if (transform.localScale.x == 1) {
				Rigidbody2D.velocity = new Vector2 (Rigidbody2D.velocity.x - 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			} else {
				Rigidbody2D.velocity = new Vector2 (Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
			}
		}
	}

	public virtual void StopSpeedAttack () {
		Rigidbody2D.velocity = new Vector2 (0, Rigidbody2D.velocity.y);
	}

	public virtual void EndAttack () {
		Animator.SetBool ("Attack", false);
		// A new reach is rolled now, so the next charge check uses a different trigger distance.
		AttackDistance = Random.Range (1, 1.8f);
		CountEndAttack = 0;
		IsEndAttack = true;
	}

	public virtual void ResetAttack (float Time1)  { 
		if (IsEndAttack == true) {
			CountEndAttack += Time.deltaTime;
			// With Update's Time1 of 0.2, IsInAttack clears first; Attack clears later, once the
			// 0.7–1.1 s ResetAttackTime is passed, and then a new ResetAttackTime is rolled.
			if (CountEndAttack >= Time1) {
				IsInAttack = false;
			}
			if (CountEndAttack >= ResetAttackTime) {
				Attack = false;
				ResetAttackTime = Random.Range (0.7f, 1.1f);
				IsEndAttack = false;
			}
		}
	}

	public virtual void RemoveToBonfire () {
		// Called every frame, even after death; when the bonfire flag is set the enemy destroys
		// itself, first lowering its incubator's spawn count if that count is positive.
		if (Global.BonFireActive == true) {
			if (WickedIncubator.GetComponent<WickedIncubator>().SpawnCount > 0) {
                this.WickedIncubator.GetComponent<WickedIncubator>().SpawnCount = this.WickedIncubator.GetComponent<WickedIncubator>().SpawnCount - 1;
			}
			Destroy (gameObject);
		}
	}
	
	public virtual void EndStun () {
		Stun = false;
	}

	public virtual void FlipX () {
		// Scale x becomes 1 when the player is to the left and −1 otherwise; StartSpeedAttack
		// depends on this sign.
		if (Player.transform.position.x < transform.position.x) {
			transform.localScale = new Vector3 (1,
			                                    transform.localScale.y,
			                                    transform.localScale.z);
		} else {
			transform.localScale = new Vector3 (-1,
			                                    transform.localScale.y,
			                                    transform.localScale.z);
		}
	}
	
	public virtual	IEnumerator ChangeColor () {
		// Tints the material red for 0.15 s as hit feedback, then sets it back to white.
		GetComponent<SpriteRenderer> ().material.color = new Color32(255, 103, 103, 255);
		yield return new WaitForSeconds(0.15f);
		GetComponent<SpriteRenderer> ().material.color = new Color32(255, 255, 255, 255);
	}

	public virtual void Stunned (Transform Target) {
		// Any stun already in progress blocks a new knockback, so a second hit during a stun deals
		// damage but does not push the enemy again.
		if (Stun == false) {
			CountAttack = 0;
			ChargeAttack = false;
			Warning.SetActive (false);

			// Ending a live swing here starts the cooldown, so Attack remains set until
			// ResetAttack clears it.
			if (Attack == true)
				EndAttack ();
			Stun = true;
			Animator.Play ("LittleSkeletonStun", -1, 0f);
			float Multipli = 1;
			// A strong player hit multiplies the sideways push: Random.Range(200, 250) returns
			// 200–249, so the push becomes 440–547.8, with a fixed 450 upward.
			if (Global.PlayerStrongAttack == true && Target.tag == "Player") Multipli = 2.2f;
			Rigidbody2D.velocity = Vector2.zero;
			// The push always points away from Target; a target at the same x pushes to the right.
			if (Target.position.x <= transform.position.x) Rigidbody2D.AddForce(new Vector2 (Random.Range (200, 250) * Multipli, 450));
			else Rigidbody2D.AddForce(new Vector2 (Random.Range (-200, -250) * Multipli, 450));

		}
	}

	/// <summary>
	/// Unlike Stunned, this stuns even during a stun and always calls EndAttack; it applies a fixed
	/// 450/300 push away from the player.
	/// </summary>
	public virtual void DeflectedAttackByPlayer () {
		Stun = true;
		Animator.Play ("LittleSkeletonStun", -1, 0f);
		EndAttack ();
		PlayAudio (Random.Range (0, 3), 0.7f);
		StartCoroutine(ChangeColor ());
		Rigidbody2D.velocity = Vector2.zero;
		if (Player.transform.position.x <= transform.position.x) Rigidbody2D.AddForce(new Vector2 (450, 300));
		else Rigidbody2D.AddForce(new Vector2 (-450, 300));
	}

	public virtual IEnumerator WaitToActive ()  {
		yield return new WaitForSeconds(0.5f);
		CanMove = true;
	}

	public virtual	void SetPoison () {
		if (Poison) {
			PoisonCount += Time.deltaTime;
			// Ticks once per accumulated second: 20 HP per tick for 30 ticks, 600 in total.
			// Rearming Poison mid-run does not reset PoisonSec, so it does not extend the
			// duration.
			if (PoisonCount >= 1) {
				HP -= 20;
				PoisonSec++;
				PoisonCount = 0;
				PoisonEffect.SetActive (true);
			}
			if (PoisonSec >= 30) {
				PoisonSec = 0;
				Poison = false;
			}
		}
	}

	public virtual	void SetBurn () {
		if (Burn){
			BurnCount += Time.deltaTime;
			// 50 HP per tick for 15 ticks, 750 in total, counted the same way as poison.
			if (BurnCount >= 1)  {
				HP -= 50;
				BurnSec++;
				BurnCount = 0;
				BurnEffect.SetActive (true);
			}
			if (BurnSec >= 15) {
				BurnSec = 0;
				Burn = false;
			}
		}
	}

	/// <summary>
	/// Sounds 0–2 are the hit sounds (Random.Range(0, 3) yields 0, 1 or 2), and index 4 is played
	/// on death.
	/// </summary>
	public virtual void PlayAudio (int Index, float Volume) {
		GetComponent<AudioSource> ().volume = Volume;
		GetComponent<AudioSource> ().clip = Sounds [Index];
		GetComponent<AudioSource> ().Play ();
	}

	public virtual	void PlayAttackAudio (int Index) {
		EnemyAttack.GetComponent<AudioSource> ().clip = Sounds [Index];
		EnemyAttack.GetComponent<AudioSource> ().Play ();
	}

	public virtual void Death () {
		Destroy (gameObject);
	}

	/// <summary>
	/// Reached once: setting Death makes Update's main block and every trigger skip afterwards. It
	/// releases the incubator slot and counts the kill.
	/// </summary>
	public virtual void Remove () {
		if (WickedIncubator != null) if (WickedIncubator.GetComponent<WickedIncubator>().SpawnCount > 0) this.WickedIncubator.GetComponent<WickedIncubator>().SpawnCount = this.WickedIncubator.GetComponent<WickedIncubator>().SpawnCount - 1;
		Attack = false;
		ChargeAttack = false;
		Stun = false;
		IsInAttack = false;
		Animator.SetBool ("Move", false);
		Animator.SetBool ("Attack", false);
		Animator.SetBool ("Death", true);
		Animator.Play ("LittleSkeletonDeath", -1, 0f);
		Warning.SetActive(false);
		Global.GameData.LittleSkeletonDeathCount = Global.GameData.LittleSkeletonDeathCount + 1;
	}

	public virtual	void SpawnSpiritAndSoul (){
		Instantiate(EnemySpirit, transform.position, Quaternion.identity);
		GameObject Sou;
		Sou = (GameObject)Instantiate (Soul, new Vector2 (transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
		// The full Spirits value, growth included, goes to the dropped soul.
		Sou.GetComponent<Soul> ().SoulValue = Spirits;

		SpawnDrops ();
	}

	public virtual	void SpawnDrops () {
		// Random.Range with floats is truncated, giving about 1–99; ItemsDropPerc needs an entry
		// for every Items slot, and Items must not be empty.
		Perc = (int)Random.Range (1f, 100f);
		// Example: a base chance of 20 with PlayerItemDiscovery 150 and EffectItemDiscovery 5
		// gives 20*150/100 + 5 = 35, so a roll of 35 or less drops the item.
		if (Perc <= ItemsDropPerc [Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery) {
			GameObject It;
			It = (GameObject)Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
		}
		// Recurses once per entry in Items; each item gets its own roll.
		Index++;
		if (Index < Items.Length)
		   SpawnDrops ();
	}

	public virtual void Update () {
		if (Animator.GetBool ("Death") == false && CanMove == true) {
			// A linecast from a point to the same point acts as a point overlap test against the
			// Ground layer.
			Grounded = Physics2D.Linecast ((Vector2)Ground.position, (Vector2)Ground.position, 1 << LayerMask.NameToLayer ("Ground"));
			WallSensor = Physics2D.Linecast ((Vector2)Wall.position, (Vector2)Wall.position, 1 << LayerMask.NameToLayer ("Ground") | 1 << LayerMask.NameToLayer ("Trap"));
			if (Stun == false && Animator.GetBool ("Attack") == false) {
				// Each frame clears horizontal velocity, except during a stun or an attack, so
				// knockbacks and lunges carry on.
				Rigidbody2D.velocity = new Vector2 (0, Rigidbody2D.velocity.y);
			}
			if (Grounded == true) {
				// GroundInfo updates only while grounded; in the air it keeps the last platform it
				// saw.
				GroundInfo = Physics2D.Linecast ((Vector2)Foot.position, new Vector2 (Foot.position.x, Foot.position.y - 1), 1 << LayerMask.NameToLayer ("Ground"));
			}

			// Caps falling speed at 12 units per second.
			if (Rigidbody2D.velocity.y < -12)
				Rigidbody2D.velocity = new Vector2 (Rigidbody2D.velocity.x, -12);

			SetBurn ();
			SetPoison ();
			// Engages only if the player is within 12 units of the foot and between 1 below and 4
			// above it, and the collider under the foot matches Global.GroundInfo.collider.
			if (!(Vector2.Distance (Player.transform.position, Foot.position) > 12) &&
			    !(Player.transform.position.y > Foot.position.y + 4) &&
			    !(Player.transform.position.y <= Foot.position.y - 1) &&
			    Global.DialogActive == false &&
			    Global.PlayerDeath == false &&
			    Global.GroundInfo.collider == GroundInfo.collider) {
				if (Attack == false && Stun == false) {
					// A charge can start only at zero vertical velocity, so no charge begins
					// mid-jump or mid-fall.
					if (Rigidbody2D.velocity.y == 0) {
						if (!(Vector2.Distance (Player.transform.position, Foot.position) >= AttackDistance)) {
							if (ChargeAttack == false) {
								Animator.SetBool ("Move", false);
								AttackTime = Random.Range (0.3f, 0.5f);
								ChargeAttack = true;
							}
						}
					}
				}
				if (Stun == false) {
					if (Grounded == true) {
						if (WallSensor == false) {
							if (Attack == false && ChargeAttack == false) {
								// Walks only along x, at the speed of 1.5–2 units per second
								// rolled in Start. Any wall or trap sensed ahead, or being
								// airborne, stops the walk animation.
								transform.position = Vector3.MoveTowards (transform.position, new Vector3 (Player.transform.position.x,
								                                                                          transform.position.y,
								                                                                          transform.position.z), SPD * Time.deltaTime);
								if (transform.position != new Vector3 (Player.transform.position.x, transform.position.y, transform.position.z)) {
									Animator.SetBool ("Move", true);
								} else Animator.SetBool ("Move", false);
							} else Animator.SetBool ("Move", false);
						} else Animator.SetBool ("Move", false);
					} else Animator.SetBool ("Move", false);
					if (Rigidbody2D.velocity.y == 0 && IsInAttack == false) {
						FlipX ();
					}
				}
				StartAttack ();
				ResetAttack (0.2f); 

			} else {
				Animator.SetBool ("Move", false);
				CountAttack = 0;
				ChargeAttack = false;
				Warning.SetActive (false);
			}

			if (Global.PlayerDeath == false)
				HUDHP.SetHPBar (Player.transform.position, transform, HP, MaxHP);
			else
				HUD.gameObject.SetActive (false);
			// Remove sets Death, which disables this block from the next frame on, so the death
			// sound plays once.
			if (HP <= 0) {
				Remove ();
				PlayAudio (4, GetComponent<AudioDistance> ().SetAudio());
			}
		}
		RemoveToBonfire ();
		if (WaitABit == true) {
			// Waits for the first frame with zero vertical velocity, which counts as landing. It
			// then enables the Animator and the HUD and starts the 0.5 s delay before CanMove.
			if (Rigidbody2D.velocity.y == 0) {
				WaitABit = false;
				Rigidbody2D.velocity = new Vector2 (0, Rigidbody2D.velocity.y);
				((Animator)GetComponent (typeof(Animator))).enabled = true;
				HUD.gameObject.SetActive (true);
				StartCoroutine (WaitToActive ());
			}
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll) {
		if (Animator.GetBool ("Death") == false && CanMove == true) {
			if (coll.gameObject.tag == "PlayerAttack") {
				// With Blind active, half of melee hits become a "Miss" banner and deal nothing.
				if (Global.GameData.Blind == true && Random.Range (1, 101) <= 50) {
					GameObject Ba;
					Ba = (GameObject)Instantiate (DMGBanner, transform.position, Quaternion.identity);
					Ba.GetComponent<Damage> ().Miss = true;
					return;
				}
				// Poison needs a 20% proc roll and must then pass the PoisonResistence roll.
				if (Global.GameData.EffectPoisonAttack == true)
					if (!(Random.Range (0f, 100f) > 20))
						if (!(Random.Range (0f, 100f) <= PoisonResistence)) Poison = true;
				int Da = 0;
				Da = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				// Example: ATK 80 + equipment 20 = 100; +10 effect bonus gives 110; a crit with 50
				// bonus adds 55 for 165; DMGAbsorb 30 then gives (int)(165 − 49.5) = 115.
				Da += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * Da / 100;
				if (Random.Range (0f, 100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance)
					Da += (int)(Da * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
				// A successful pierce roll skips physical absorption entirely.
				if (Random.Range (0f, 100f) > Global.GameData.EquipPierceChance)
					Da = (int)(Da - Da * DMGAbsorb / 100);
				int Df = 0;
				if (Global.GameData.EffectBonusFireAttack == true)
					Df += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
				if (Global.GameData.EffectAttackToFire == true) {
					// Converting to fire adds the full attack as fire damage and zeroes physical
					// damage.
					Df += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
					Da = 0;
				}
				Df = (int)(Df - FireDMGAbsorb * Df / 100);
				PlayAudio (Random.Range (0, 3), 0.5f);
				GameObject B = null;
				B = (GameObject)Instantiate (DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
				B.GetComponent<Damage> ().DMG = Da + Df;
				HP -= Da + Df;
				StartCoroutine (ChangeColor ());
				GameObject Hit = null;
				
				Hit = (GameObject)Instantiate (HitEffect, new Vector3 (Foot.position.x, Foot.position.y + Random.Range (0.4f, 0.6f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2 (1.2f, 1.2f);
				if (Global.PlayerStrongAttack == true)
				  Hit.transform.localScale = new Vector2 (1.6f, 1.6f);
				Instantiate (Bones, new Vector2 (transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);

				// Purely physical hits spawn blood; any fire damage spawns flames instead and
				// gives a 15% chance to try a burn.
				if (Df == 0) {
					GameObject Bl = null;
					Bl = (GameObject)Instantiate (Blood, new Vector2 (transform.position.x, Foot.position.y + 0.3f), Quaternion.identity);
					Bl.transform.parent = transform;
					Bl.GetComponent<Blood> ().SetVelocityX (Player.transform.position.x, transform.position.x, new Color32 (175, 17, 28, 255));
				} else {
					GameObject F = null;
					F = (GameObject)Instantiate (Fire, new Vector2 (transform.position.x, Foot.position.y + 0.3f), Quaternion.identity);
					F.transform.parent = transform;
					if (!(Random.Range (0f, 100f) > 15))
						if (!(Random.Range (0f, 100f) <= BurnResistence)) Burn = true;
				}
				Stunned (Player.transform);
				
				if (Random.Range (0f, 100f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack) {
					// Heals the player 10% of the total damage dealt, after integer truncation:
					// 131 damage heals 13.
					Global.GameData.PlayerCurrHP += 10 * (Da + Df) / 100;
					PlayerHUD.SendMessage ("HPBarLight");
				}
				if (Random.Range (0f, 100f) <= Global.GameData.EquipSPDrainChance) {
					Global.GameData.PlayerCurrSP += 10 * Global.GameData.PlayerMaxSP / 100;
					PlayerHUD.SendMessage ("SPBarLight");
				}
				if (Random.Range (0f, 100f) <= Global.GameData.EquipENDrainChance) {
					Global.GameData.PlayerCurrEnergy += 25;
					PlayerHUD.SendMessage ("ENBarLight");
				}
				if (Random.Range (0f, 100f) <= Global.GameData.EquipSpiritDrainChance) {
					int S = 0;
					GameObject So = null;
					So = (GameObject)Instantiate (Soul, new Vector2 (transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
					So.transform.localScale = new Vector2 (0.5f, 0.5f);
					// The shard drops 10% of Spirits at half scale, capped at 5000.
					S = 10 * Spirits / 100;
					if (S > 5000) S = 5000;
					So.GetComponent<Soul> ().SoulValue = S;
				}
			}
			if (coll.gameObject.tag == "PlayerSkillAttack") {
				PlayerSkillAttack S = null;
				S = coll.gameObject.GetComponent<PlayerSkillAttack> ();
				// Skill poison and skill fire need only the resistance roll; no proc roll is made
				// first.
				if (S.Poison == true)
					if (!(Random.Range (0f, 100f) <= PoisonResistence)) Poison = true;
				int Da = 0;
				Da = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;

				GameObject Hit = null;
				Hit = (GameObject)Instantiate (HitEffect, new Vector3 (Foot.position.x, Foot.position.y + Random.Range (0.4f, 0.6f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2 (1.2f, 1.2f);
				Instantiate (Bones, new Vector2 (transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);

				if (S.Fire == false) {
					// Physical skill damage applies the effect bonus, then SkillATKBonus, then
					// absorption. Crit and pierce do not apply.
					Da += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * Da / 100;
					Da = (int)(Da * S.SkillATKBonus);
					Da = (int)(Da - Da * DMGAbsorb / 100);
					GameObject Bl = null;
					Bl = (GameObject)Instantiate (Blood, new Vector2 (transform.position.x, Foot.position.y + 0.3f), Quaternion.identity);
					Bl.transform.parent = transform;
					Bl.GetComponent<Blood> ().SetVelocityX (Player.transform.position.x, transform.position.x, new Color32 (175, 17, 28, 255));
				} else {
					// Fire skills skip the effect bonus and instead add 20% of base attack, then
					// multiply and apply fire absorption.
					if (Global.GameData.EffectBonusFireAttack == true)
						Da += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
					Da = (int)(Da * S.SkillATKBonus);
					Da = (int)(Da - FireDMGAbsorb * Da / 100);
					GameObject F = null;
					F = (GameObject)Instantiate (Fire, new Vector2 (transform.position.x, Foot.position.y + 0.3f), Quaternion.identity);
					F.transform.parent = transform;
					if (!(Random.Range (0f, 100f) <= BurnResistence)) Burn = true;
				}
				GameObject B = null;
				B = (GameObject)Instantiate (DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
				B.GetComponent<Damage> ().DMG = Da;
				HP -= Da;
				StartCoroutine (ChangeColor ());
				PlayAudio (Random.Range (0, 3), 0.5f);
				Stunned (Player.transform);
			}
			if (coll.gameObject.tag == "IllusionAttack") {
				StartCoroutine (ChangeColor ());
				PlayAudio (Random.Range(0, 3), 0.5f);
				IllusionAttack S = null;
				S = coll.transform.GetComponent<IllusionAttack> ();
				int Da = 0;
				Da = S.DMG;
				GameObject Hit = null;
				Hit = (GameObject)Instantiate (HitEffect, new Vector3 (Foot.position.x, Foot.position.y + Random.Range (0.4f, 0.6f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2 (1.2f, 1.2f);
				Instantiate (Bones, new Vector2 (transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				if (S.Fire == false) {
					GameObject Bl = null;
					Bl = (GameObject)Instantiate (Blood, new Vector2 (transform.position.x, Foot.position.y + 0.3f), Quaternion.identity);
					Bl.transform.parent = transform;
					// Blood and the knockback are aimed from the illusion's position, not the
					// player's.
					Bl.GetComponent<Blood> ().SetVelocityX (coll.gameObject.transform.position.x, transform.position.x, new Color32 (175, 17, 28, 255));
					Da = (int)(Da - Da * DMGAbsorb / 100);
				} else {
					Da = (int)(Da - Da * FireDMGAbsorb / 100);
					// Illusion fire burns only on a 15% proc, and illusion poison only on a 20%
					// proc, as melee does.
					if (!(Random.Range (0f, 100f) > 15))
						if (!(Random.Range (0f, 100f) <= BurnResistence)) Burn = true;
				}
				if (S.Poison == true)
					if (!(Random.Range (0f, 100f) > 20))
						if (!(Random.Range (0f, 100f) <= PoisonResistence)) Poison = true;
				GameObject B = null;
				B = (GameObject)Instantiate (DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
				B.GetComponent<Damage> ().DMG = Da;
				HP -= Da;
				Stunned (coll.transform);
			}
			if (coll.gameObject.tag == "Item") {
				ConsumableItems S = null;
				S = coll.gameObject.GetComponent<ConsumableItems> ();
				int Da = 0;
				Da = S.DMG;
				// Item damage takes absorption only; a fire or poison item tries its status with
				// just the resistance roll.
				if (S.Fire == false)
					Da = (int)(Da - Da * DMGAbsorb / 100);
				else {
					Da = (int)(Da - Da * FireDMGAbsorb / 100);
					if (!(Random.Range (0f, 100f) <= BurnResistence)) Burn = true;
				}
				if (S.Poison == true)
					if (!(Random.Range (0f, 100f) <= PoisonResistence)) Poison = true;
				GameObject B = null;
				B = (GameObject)Instantiate (DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
				B.GetComponent<Damage> ().DMG = Da;
				HP -= Da;
				PlayAudio (Random.Range (0, 3), 0.5f);
				StartCoroutine (ChangeColor ());
				Stunned (coll.transform);
			}
			if (coll.gameObject.tag == "Trap") {
				// Deals 5% of MaxHP, truncated: 515 MaxHP gives 25.
				int Da = MaxHP * 5 / 100;
				// Skipped while stunned, so the trap's own knockback prevents repeat damage until
				// the stun ends.
				if (Stun == false) {
					GameObject B = null;
					B = (GameObject)Instantiate (DMGBanner, new Vector2 (transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
					B.GetComponent<Damage> ().DMG = Da;
					HP -= Da;
					Stunned (coll.transform.Find ("Center"));
					StartCoroutine (ChangeColor ());
					PlayAudio (Random.Range (0, 3), 0.5f);
					GameObject Bl = null;
					Bl = (GameObject)Instantiate (Blood, new Vector2 (transform.position.x, Foot.position.y + 0.3f), Quaternion.identity);
					Bl.transform.parent = transform;
					Bl.GetComponent<Blood> ().SetVelocityX (coll.transform.Find ("Center").position.x, transform.position.x, new Color32 (175, 17, 28, 255));
					Instantiate (Bones, new Vector2 (transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
				}
			}
			if (coll.gameObject.tag == "DeathTerrian") {
				// Zeroing HP lets Update run Remove on the next frame; kinematic stops physics
				// from moving the body.
				HP = 0;
				Rigidbody2D.isKinematic = true;
			}
		}
	}
}
