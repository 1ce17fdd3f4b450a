/*
 * Runs one melee enemy in a 2D Unity scene. It chases the player while both stand on the same
 * ground collider, winds up and plays one of two attack animations, backs off, and otherwise walks
 * back to a random point near the centre of its platform. Trigger hits from several tagged sources
 * lower HP, and poison and burn drain HP once per second. The flags Attack, ChargeAttack,
 * IsInAttack and IsEndAttack form a cycle: Update sets ChargeAttack, StartAttack sets Attack and
 * IsInAttack, EndAttack sets IsEndAttack, and ResetAttack clears the others over time. At zero HP,
 * Remove records the defeat in shared game data, and SpawnSpiritAndSoul drops rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Zombie : MonoBehaviour {
	private GlobalVar Global;
	private GameObject Player;
	private Transform Ground;
	private Transform BGround;
	private Transform Wall;
	private Transform BWall;
	private GameObject Warning;
	private GameObject EnemyAttack;
	private Transform Foot;
	private Transform HUD;
	private EnemyHUD HUDHP;

	/// <summary>
	/// When true, the zombie starts hanging, kinematic and without a collider, and stays inactive
	/// until ActiveZombieTrap runs.
	/// </summary>
	public bool ZombieTrap = false;
	/// <summary>
	/// One-based: the defeat flag is read and written at GameData.Enemys[ID - 1].
	/// </summary>
	public int ID = 0;
	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject HitEffect;
	public GameObject Blood;
	public GameObject Flesh;
	public GameObject Fire;
	public GameObject Puke;

	private GameObject PlayerHUD;
	
	private GameObject PoisonEffect;
	private GameObject BurnEffect;
	
	private Rigidbody2D Rigidbody2D;
	private Animator Animator;
	
	private bool Grounded = false;
	private bool BackGrounded = false;
	private bool WallSensor = false;
	private bool BackWallSensor = false;
	private RaycastHit2D GroundInfo;
	/// <summary>
	/// Distance below which the zombie begins an attack wind-up; it is re-rolled between 1.3 and
	/// 1.6 after each attack.
	/// </summary>
	private float AttackDistance = 0;
	private bool Attack = false;
	private bool IsInAttack = false;
	private int Hit = 0;
	private bool Stun = false;
	/// <summary>
	/// Integer from 1 to 10; values up to 5 pick the first attack animation, so each variant is
	/// equally likely.
	/// </summary>
	private int RandomAttack = 0;
	
	public int LV = 1;
	public int HP = 600;
	/// <summary>
	/// Set from HP after SetGrowth, so it includes level scaling; used to refill HP on respawn and
	/// to size trap damage.
	/// </summary>
	private int MaxHP = 0;
	public int DMG = 100;
	public int EnergyDMG = 30;
	
	/// <summary>
	/// Percentages removed from incoming physical and fire damage.
	/// </summary>
	public float DMGAbsorb = 30;
	public float FireDMGAbsorb = 20;
	/// <summary>
	/// A status sticks only when a roll from 0 to 100 beats this value, so 100 blocks it
	/// completely.
	/// </summary>
	public float PoisonResistence = 0;
	public float BurnResistence = 0;
	
	public int Spirits = 0;
	public int StabilityBreaker;
	
	private float SPD = 0;
	private bool Poison = false;
	private bool Burn = false;
	
	private float PoisonCount = 0;
	private float BurnCount = 0;
	/// <summary>
	/// Counts of whole-second ticks already applied; poison ends at 30 ticks and burn at 15.
	/// </summary>
	private int PoisonSec = 0;
	private int BurnSec = 0;
	
	public GameObject[] Items;
	/// <summary>
	/// Drop chance per entry of Items, matched by index; it needs at least as many entries as
	/// Items.
	/// </summary>
	public List<int> ItemsDropPerc = new List<int>();
	/// <summary>
	/// Cursor for the recursion in SpawnDrops; Remove resets it to 0.
	/// </summary>
	private int Index = 0;
	private float Perc = 0;
	public AudioClip[] Sounds;

	private Vector3 StartPos;
	private float CountAttack = 0;
	private float AttackTime = 0;
	private bool ChargeAttack = false;
	private float CountEndAttack = 0;
	private float ResetAttackTime = 0;
	private bool IsEndAttack = false;
	private bool CanMove = true;
	/// <summary>
	/// Original parent of a trap zombie, kept so Respawn can hang it back in place.
	/// </summary>
	private Transform Parent;
	/// <summary>
	/// Set only by a hit that drops HP to zero; ApplyDeathForce pushes the body away from it, then
	/// clears it.
	/// </summary>
	private Transform AttackerPosition;
	/// <summary>
	/// Set while the player is engaged, so the zombie walks home once the player leaves; cleared
	/// when it arrives.
	/// </summary>
	private bool ActiveReturnBack = false;
	/// <summary>
	/// Fixed offset from the platform centre chosen per zombie, so several zombies don't stop on
	/// the same spot.
	/// </summary>
	private float RandPosX = 0;
	
	public void Start () {
		// Needs scene objects named GlobalVar and Player, and the child transforms looked up
		// below; a missing one throws here.
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Player = GameObject.Find("Player");
		AttackDistance = Random.Range(1.3f, 1.6f);
		Ground = transform.Find("Ground");
		BGround = transform.Find("BGround");
		Wall = transform.Find("Wall");
		BWall = transform.Find("BWall");
		Warning = transform.Find("Warning").gameObject;
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();
		PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
		// Growth must run before the damage copy and before MaxHP is taken, so the hitbox and the
		// HP bar both use the scaled values.
		SetGrowth();
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
		SPD = Random.Range(1.7f, 2.3f);
		StartPos = transform.position;
		RandPosX = Random.Range(-1.5f, 1.5f);
		MaxHP = HP;
		HUD = transform.Find("HUD");
		HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
		RandomAttack = Random.Range(1, 11);
		ResetAttackTime = Random.Range(0.7f, 1.1f);
		// A trap zombie also gets CanMove false, which stops Update from running any AI until it
		// is released.
		if (ZombieTrap) {
			HUD.gameObject.SetActive(false);
			Animator.Play("ZombieHang");
			Rigidbody2D.isKinematic = true;
			GetComponent<Collider2D>().enabled = false;
			Parent = transform.parent;
			transform.eulerAngles = new Vector3 (
				transform.eulerAngles.x,
				transform.eulerAngles.y,
				0);
			CanMove = false;
		}
		// A zombie already recorded as defeated is hidden at once through Remove(false), which
		// skips the death bookkeeping.
		if (Global.GameData.Enemys[ID - 1]) {
			Remove(false);
		}
	}
	
	/// <summary>
	/// Integer math runs left to right and truncates before multiplying by LV. For HP 600 at LV 3,
	/// 600/100 = 6, times 3 is 18, so HP becomes 618. For Spirits 5, 60/100 truncates to 0, so
	/// there is no gain.
	/// </summary>
	public void SetGrowth () {
		if (LV != 1) {
			HP += HP * 1 / 100 * LV;
			DMG += DMG * 2 / 100 * LV;
			Spirits += Spirits * 12 / 100 * LV;
		}
	}
	
	/// <summary>
	/// Called every frame from Update's chase branch; it fires only after ChargeAttack has been set
	/// and the wind-up time AttackTime has passed.
	/// </summary>
	public void StartAttack () {
		if (ChargeAttack && !Stun && !Attack) {
			CountAttack += Time.deltaTime;
			if (CountAttack >= AttackTime && !Animator.GetBool("Death")) {
				FlipX();
				if (RandomAttack <= 5) {
					Animator.SetBool("Attack", true);
					PlayAttackAudio(4, 0.8f);
				} else {
					Animator.SetBool("Attack2", true);
					PlayAttackAudio(5, 0.8f);
				}
				Warning.SetActive(true);
				CountAttack = 0;
				ChargeAttack = false;
				Attack = true;
				IsInAttack = true;
				// The warning flash is shown only for the first 0.3 seconds of the attack.
				StartCoroutine(RemoveWarning());
			}
		}
	}
	
	public IEnumerator RemoveWarning () {
		yield return new WaitForSeconds(0.3f);
		Warning.SetActive(false);
	}
	
	/// <summary>
	/// Re-rolls the attack range and variant for the next attack, and starts the recovery timer
	/// that ResetAttack reads.
	/// </summary>
	public void EndAttack () {
		Animator.SetBool("Attack", false);
		Animator.SetBool("Attack2", false);
		AttackDistance = Random.Range(1.3f, 1.6f);
		RandomAttack = Random.Range(1, 11);
		CountEndAttack = 0;
		IsEndAttack = true;
	}
	
	public void StopVelocityX () {
		Rigidbody2D.velocity = new Vector2 (
			0,
			Rigidbody2D.velocity.y );
	}
	
	/// <summary>
	/// Update passes Time1 = 0.2. After 0.2 seconds the zombie may turn and back away again. Only
	/// after ResetAttackTime (0.7–1.1 s at first, 1–1.5 s afterwards) can a new attack start.
	/// </summary>
	public void ResetAttack ( float Time1 ) {
		if (IsEndAttack) {
			CountEndAttack += Time.deltaTime;
			if (CountEndAttack >= Time1) {
				IsInAttack = false;
			}
			if (CountEndAttack >= ResetAttackTime) {
				Attack = false;
				// Uses the float overload, since 1.5f makes the call a float range.
				ResetAttackTime = Random.Range(1, 1.5f);
				IsEndAttack = false;
			}
		}
	}
	
	public void PukeSpawn () {
		GameObject PukeObject = Instantiate (
			Puke,
			transform.Find("Puke").position,
			Quaternion.identity
		);
		PukeObject.GetComponent<EnemyDMG>().DMG = DMG;
		// Passes the facing sign (+1 or -1) so the projectile knows its direction.
		PukeObject.GetComponent<ZombiePuke>().PukeBehaviour(transform.localScale.x);
	}
	
	public void EndStun () {
		Stun = false;
	}
	
	public void FlipX () {
		// Scale x +1 is used when the player is to the left and -1 when the player is to the right
		// or level with it.
		if (Player.transform.position.x < transform.position.x) {
			transform.localScale = new Vector3 (
				1,
				transform.localScale.y,
				transform.localScale.z );
		} else {
			transform.localScale = new Vector3 (
				-1,
				transform.localScale.y,
				transform.localScale.z );
		}
	}
	
	public IEnumerator ChangeColor () {
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
		yield return new WaitForSeconds(0.15f);
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
	}
	
	public void Stunned ( Transform Target ) {
		// The guard stops repeated hits from stacking knockback while a stun is in progress;
		// EndStun lifts it.
		if (!Stun) {
			
			CountAttack = 0;
			ChargeAttack = false;
			Warning.SetActive(false);
			if (Attack) {
				// EndAttack sets IsEndAttack, so the flag is cleared again below to cancel the
				// recovery timer and back-off.
				EndAttack();
			}
			Stun = true;
			Animator.Play("ZombieStun");
			Attack = false;
			IsEndAttack = false;
			IsInAttack = false;
			float Faktor = 1;
			// Strong player attacks double only the horizontal push.
			if (Global.PlayerStrongAttack && Target.tag == "Player") {
				Faktor = 2;
			}
			Rigidbody2D.velocity = Vector2.zero;
			// The zombie is always pushed away from Target; a target at the same x counts as being
			// on the left.
			if (Target.position.x <= transform.position.x) {
				Rigidbody2D.AddForce (new Vector2 (
					Random.Range (200, 250) * Faktor,
					450 ));
			} else {
				Rigidbody2D.AddForce (new Vector2 (
					Random.Range (-200, -250) * Faktor,
					450 ));
			}
		}
	}

	public void ActiveZombieTrap () {
		// Runs the trap release only once, while the zombie is still frozen, reversing each step
		// of the hanging setup in Start.
		if (!CanMove) {
			HUD.gameObject.SetActive(true);
			Animator.Play("ZombieIdle");
			Rigidbody2D.isKinematic = false;
			GetComponent<Collider2D>().enabled = true;
			transform.parent = null;
			transform.eulerAngles = new Vector3 (
				transform.eulerAngles.x,
				transform.eulerAngles.y,
				0);
			CanMove = true;
		}
	}

	/// <summary>
	/// Unlike Stunned, there is no Stun guard, and the push is a fixed, stronger 450. EndAttack's
	/// IsEndAttack is left set here, so normal recovery follows.
	/// </summary>
	public void DeflectedAttackByPlayer () {
		Stun = true;
		Animator.Play("ZombieStun");
		EndAttack();
		PlayAudio(Random.Range(0, 3), 0.7f);
		StartCoroutine(ChangeColor());
		Rigidbody2D.velocity = Vector2.zero;
		if (Player.transform.position.x <= transform.position.x) {
			Rigidbody2D.AddForce (new Vector2 (450, 350));
		} else {
			Rigidbody2D.AddForce (new Vector2 (-450, 350));
		}
	}

	/// <summary>
	/// Called every frame. Time builds up to one-second ticks of 20 HP, so a full 30-tick poison
	/// deals 600. Poisoning it again mid-course does not reset the tick count.
	/// </summary>
	public void SetPoison () {
		if (Poison) {
			PoisonCount += Time.deltaTime;
			if (PoisonCount >= 1) {
				HP -= 20;
				PoisonSec += 1;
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
	/// Same scheme as SetPoison: 50 HP per second for 15 ticks, 750 in all.
	/// </summary>
	public void SetBurn () {
		if (Burn) {
			BurnCount += Time.deltaTime;
			if (BurnCount >= 1) {
				HP -= 50;
				BurnSec += 1;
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
	/// Hit and death sounds share this one AudioSource, so a new clip cuts off the one playing.
	/// </summary>
	public void PlayAudio ( int Index, float Volume ) {
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Uses the attack child's own AudioSource, so attack sounds are not cut off by hit sounds.
	/// </summary>
	public void PlayAttackAudio ( int Index, float Volume ) {
		EnemyAttack.GetComponent<AudioSource>().volume = Volume;
		EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play();
	}

	public void Respawn () {
		// Restores physics and the collider only if the zombie died, undoing Death.
		if (Animator.GetBool("Death")) {
			GetComponent<Collider2D>().enabled = true;
			Rigidbody2D.isKinematic = false;
			Animator.SetBool("Death", false);
		}
		if (ZombieTrap) {
			Animator.Play("ZombieHang");
			Rigidbody2D.isKinematic = true;
			GetComponent<Collider2D>().enabled = false;
			transform.parent = Parent;
			transform.eulerAngles = new Vector3 (
				transform.eulerAngles.x,
				transform.eulerAngles.y,
				0);
			CanMove = false;
		}
		transform.position = StartPos;
		HP = MaxHP;
	}

	/// <summary>
	/// Remove(false) just hides the object. Remove(true) is the in-game death, and Update reaches
	/// it only once, because the Death animator flag then blocks further updates.
	/// </summary>
	public void Remove ( bool ByHP ) {
		if (!ByHP) {
			gameObject.SetActive(false);
		} else {
			Global.GameData.Enemys[ID - 1] = true;
			BurnSec = 0;
			BurnCount = 0;
			Burn = false;
			PoisonSec = 0;
			PoisonCount = 0;
			Poison = false;
			// Resets the drop cursor so SpawnDrops starts from the first item.
			Index = 0;
			
			Attack = false;
			ChargeAttack = false;
			IsInAttack = false;
			IsEndAttack = false;
			Stun = false;
			
			Animator.SetBool("Move", false);
			Animator.SetBool("Attack", false);
			Animator.SetBool("Attack2", false);
			Animator.SetBool("Stun", false);
			Animator.SetBool("Death", true);
			Animator.Play("ZombieDeath");
			
			Warning.SetActive(false);
			
			// Counted once per death, because of the Death guard in Update.
			Global.GameData.ZombieDeathCount += 1;
		}
	}

	/// <summary>
	/// Pushes 300–350 sideways, away from the killer; it does nothing when death came from
	/// DeathTerrian, which sets no attacker.
	/// </summary>
	public void ApplyDeathForce () {
		if (AttackerPosition != null) {
			Rigidbody2D.velocity = Vector2.zero;
			if (AttackerPosition.position.x <= transform.position.x) {
				Rigidbody2D.AddForce (new Vector2 (
					Random.Range (300, 350),
					450 ));
			} else {
				Rigidbody2D.AddForce (new Vector2 (
					Random.Range (-300, -350),
					450 ));
			}
			AttackerPosition = null;
		}
	}

	public void Death () {
		GetComponent<Collider2D>().enabled = false;
		Rigidbody2D.isKinematic = true;
	}

	/// <summary>
	/// The soul carries the full, level-scaled Spirits value; item drops are rolled right after.
	/// </summary>
	public void SpawnSpiritAndSoul () {
		Instantiate (
			EnemySpirit,
			transform.position,
			Quaternion.identity );
		GameObject SoulObject = Instantiate (
			Soul,
			new Vector2 (
				transform.position.x,
				Foot.position.y + 0.4f ),
			Quaternion.identity );
		SoulObject.GetComponent<Soul>().SoulValue = Spirits;
		SpawnDrops();
	}

	/// <summary>
	/// Walks Items recursively from Index, with one independent roll per item, and always reads
	/// index 0 first, so Items must not be empty. Example: chance 20, PlayerItemDiscovery 150 and
	/// EffectItemDiscovery 5 give 20*150/100 + 5 = 35, so a roll from 1 to 100 drops the item when
	/// it is at most 35.
	/// </summary>
	public void SpawnDrops () {
		Perc = Random.Range(1f, 100f);
		if (Perc <= ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 +
		Global.GameData.EffectItemDiscovery) {
			GameObject ItemObject = Instantiate (
				Items[Index],
				new Vector3 (
					transform.position.x + Random.Range(-0.2f, 0.2f),
					Foot.position.y + 0.4f, 10 ),
				Quaternion.identity );
		}
		Index += 1;
		if (Index < Items.Length) {
			SpawnDrops();
		}
	}

	public void Update () {
		// A dead or still-hanging zombie does nothing at all here, not even status ticks or HP bar
		// updates.
		if (!Animator.GetBool("Death") && CanMove) {
			
			// A linecast whose start and end are the same point acts as a point test of which
			// layer lies under each sensor.
			Grounded = Physics2D.Linecast (
				Ground.position,
				Ground.position,
				1 << LayerMask.NameToLayer("Ground") );
			
			BackGrounded = Physics2D.Linecast (
				BGround.position,
				BGround.position,
				1 << LayerMask.NameToLayer("Ground") );
			
			// Wall sensors also react to the Trap layer, so traps block walking like walls.
			WallSensor = Physics2D.Linecast (
				Wall.position,
				Wall.position,
				1 << LayerMask.NameToLayer("Ground") |
				1 << LayerMask.NameToLayer("Trap"));
			
			BackWallSensor = Physics2D.Linecast (
				BWall.position,
				BWall.position,
				1 << LayerMask.NameToLayer("Ground") |
				1 << LayerMask.NameToLayer("Trap"));
			
			// Horizontal velocity is zeroed every frame, so walking is done by moving the
			// transform, and knockback survives only while stunned.
			if (!Stun) {
				Rigidbody2D.velocity = new Vector2 (
					0,
					Rigidbody2D.velocity.y );
			}
			
			if (Grounded) {
				// Refreshed only when grounded, so in the air it keeps the last platform stood on.
				GroundInfo = Physics2D.Linecast (
					Ground.position,
					Ground.position,
					1 << LayerMask.NameToLayer("Ground"));
			}
			
			// Caps falling speed at 12 units per second.
			if (Rigidbody2D.velocity.y < -12) {
				Rigidbody2D.velocity = new Vector2 (
					Rigidbody2D.velocity.x,
					-12 );
			}
			
			SetBurn();
			SetPoison();
			
			// Aggro needs all of these: within 15 units, vertical gap within 5 (top inclusive,
			// bottom exclusive), no dialog, player alive, and both standing on the same ground
			// collider.
			if (Vector2.Distance (Player.transform.position, Foot.position) <= 15 &&
			Player.transform.position.y <= Foot.position.y + 5 &&
			Player.transform.position.y > Foot.position.y - 5 &&
			!Global.DialogActive &&
			!Global.PlayerDeath && 
			Global.GroundInfo.collider == GroundInfo.collider) {

				ActiveReturnBack = true;

				if (!Attack && !Stun) {
					// A wind-up starts only while standing, with vertical velocity exactly 0, and
					// it lasts 0.3–0.4 seconds before StartAttack fires.
					if (Rigidbody2D.velocity.y == 0 &&
					Vector2.Distance (Player.transform.position, Foot.position) < AttackDistance &&
					!ChargeAttack) {
						Animator.SetBool("Move", false);
						AttackTime = Random.Range(0.3f, 0.4f);
						ChargeAttack = true;
					}
				}
				
				if (!Stun) {
					if (Grounded && !WallSensor &&
					!Attack && !ChargeAttack) {
						// Moves only along x, at SPD (1.7–2.3) units per second.
						transform.position = Vector3.MoveTowards(
							transform.position,
							new Vector3 (
								Player.transform.position.x,
								transform.position.y,
								transform.position.z),
							SPD * Time.deltaTime);
						if (transform.position != new Vector3 (
						Player.transform.position.x,
						transform.position.y,
						transform.position.z)) {
							Animator.SetBool("Move", true);
						} else {
							Animator.SetBool("Move", false);
						}
					} else {
						Animator.SetBool("Move", false);
					}
					
					// Facing is frozen during an attack, so a swing keeps its direction.
					if (Rigidbody2D.velocity.y == 0 && !IsInAttack) {
						FlipX();
					}
				}
				
				StartAttack();
				
				// After the 0.2-second recovery, the zombie backs away at one third of its speed
				// while the player is within 2.5 units and there is ground and no wall behind it.
				// SPD 2.1 gives 0.7 units per second.
				if (IsEndAttack && !IsInAttack &&
				!Stun && !BackWallSensor && BackGrounded &&
				Vector2.Distance(Player.transform.position, Foot.position) <= 2.5f) {
					Animator.SetBool("MoveBack", true);
					if (Player.transform.position.x <= transform.position.x ) {
						transform.position = new Vector3 (
							transform.position.x + SPD / 3 * Time.deltaTime,
							transform.position.y,
							transform.position.z);
					} else {
						transform.position = new Vector3 (
							transform.position.x - SPD / 3 * Time.deltaTime,
							transform.position.y,
							transform.position.z);
					}
				} else {
					Animator.SetBool("MoveBack", false);
				}
				
			} else {
				// Returns to the centre of the last platform plus RandPosX, but only after having
				// chased the player and never mid-attack.
				if (GroundInfo.collider != null && !IsInAttack && ActiveReturnBack && !Global.DialogActive) {
					if (transform.position != new Vector3 (
					GroundInfo.collider.bounds.center.x + RandPosX,
					transform.position.y,
					transform.position.z) &&
					!WallSensor) {
						if (transform.position.x <= GroundInfo.collider.bounds.center.x + RandPosX) {
							transform.localScale = new Vector3(
								-1,
								transform.localScale.y,
								transform.localScale.z );
						} else {
							transform.localScale = new Vector3(
								1,
								transform.localScale.y,
								transform.localScale.z );
						}
						
						if (Grounded && !WallSensor) {
							transform.position = Vector3.MoveTowards(
								transform.position,
								new Vector3 (
									GroundInfo.collider.bounds.center.x + RandPosX,
									transform.position.y,
									transform.position.z ),
								SPD * Time.deltaTime);
							Animator.SetBool("Move", true);
						}
					} else if (Animator.GetBool("Move")) {
						FlipX();
						ActiveReturnBack = false;
						Animator.SetBool("Move", false);
					}
				}
				Animator.SetBool("MoveBack", false);
				// Leaving aggro cancels any wind-up and hides the warning.
				CountAttack = 0;
				ChargeAttack = false;
				Warning.SetActive(false);
				
			}
			
			ResetAttack(0.2f);
			
			if (!Global.PlayerDeath) {
				HUDHP.SetHPBar(
					Player.transform.position,
					transform,
					HP,
					MaxHP );
			} else {
				HUD.gameObject.SetActive(false);
			}
			
			// At zero HP it plays the death clip (Sounds index 3) at a volume set by distance.
			if (HP <= 0) {
				
				Remove(true);
				PlayAudio(3, GetComponent<AudioDistance>().SetAudio());
				
			}
			
		}
	}
	
	public void OnTriggerEnter2D ( Collider2D coll ) {
		if (!Animator.GetBool("Death")) {
			if (coll.gameObject.tag == "PlayerAttack") {
				// Blind makes exactly half the hits miss, because the roll is 1 to 100; a miss
				// shows a banner and skips every other effect.
				if (Global.GameData.Blind && Random.Range(1, 101) <= 50) {
					GameObject DMGEffectMiss = Instantiate (
						DMGBanner,
						transform.position,
						Quaternion.identity);
					DMGEffectMiss.GetComponent<Damage>().Miss = true;
					return;
				}
				
				// Poison needs two rolls: a 20% proc, then one that beats the resistance.
				if (Global.GameData.EffectPoisonAttack &&
				Random.Range(0f, 100f) <=  20 && 
				Random.Range(0f, 100f) > PoisonResistence) {
					Poison = true;
				}
				
				int DMG = 0;
				DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				// Example: base 100+20 = 120. A 10% bonus gives 132. A crit with a 50% bonus adds
				// 66, for 198. Unpierced, 30% absorb leaves (int)138.6 = 138.
				DMG += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100;
				if (Random.Range(0f, 100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) {
					DMG += (int)(DMG * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
				}
				// A pierce roll that succeeds skips physical absorb entirely.
				if (Random.Range(0f, 100f) > Global.GameData.EquipPierceChance ) {
					DMG = (int)(DMG - DMG * DMGAbsorb / 100);
				}
				
				
				int FireDMG = 0;
				if (Global.GameData.EffectBonusFireAttack) {
					// Fire bonus is 20% of base attack, ignoring effect modifiers and crits.
					FireDMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
				}
				// Converts the whole hit to fire. With base 120, bonus 24 plus 120 gives 144 fire
				// and 0 physical, and 20% fire absorb leaves 115.
				if (Global.GameData.EffectAttackToFire) {
					FireDMG += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
					DMG = 0;
				}
				FireDMG = (int)(FireDMG - FireDMGAbsorb * FireDMG / 100);

				PlayAudio(Random.Range(0, 3), 0.5f);
				
				GameObject DMGEffect = Instantiate (
					DMGBanner,
					new Vector2(
						transform.position.x,
						Foot.position.y + 0.5f ),
					Quaternion.identity);
				DMGEffect.GetComponent<Damage>().DMG = DMG + FireDMG;
				
				HP -= DMG + FireDMG;
				
				StartCoroutine(ChangeColor());
				
				GameObject HitEffectObject = Instantiate (
					HitEffect,
					new Vector3(
						Foot.position.x,
						Foot.position.y + Random.Range(0.4f, 0.6f),
						-0.2f),
					Quaternion.identity );
				HitEffectObject.transform.localScale = new Vector2(1.2f, 1.2f);
				if (Global.PlayerStrongAttack) {
					HitEffectObject.transform.localScale = new Vector2(1.6f, 1.6f);
				}
				
				GameObject FleshEffect = Instantiate (
					Flesh,
					new Vector2(
						transform.position.x,
						Foot.position.y + 0.5f ),
					Quaternion.identity );
				
				// Any fire damage swaps the blood effect for fire and allows a 15% burn roll,
				// which the resistance must then also beat.
				if (FireDMG == 0) {
					GameObject BloodEffect = Instantiate (
						Blood,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					BloodEffect.GetComponent<Blood>().SetVelocityX(
						Player.transform.position.x,
						transform.position.x,
						new Color32(175,17,28,255) );
				} else {
					GameObject BloodEffect = Instantiate (
						Fire,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					if (Random.Range(0f, 100f) <= 15 && Random.Range(0f, 100f) > BurnResistence) {
						Burn = true;
					}
				}

				// Stun chance is doubled for strong attacks. A lethal hit skips the stun and
				// stores the player as the killer for the death knockback.
				if (HP > 0) {
					float Faktor = 1;
					if (Global.PlayerStrongAttack) {
						Faktor = 2;
					}
					if (Random.Range(0f, 100f) <= Global.GameData.EquipStunChance * Faktor) {
						Stunned(Player.transform);
					}
				} else {
					AttackerPosition = Player.transform;
				}
				
				// Each drain roll runs on its own, even when this hit was lethal. HP drain returns
				// 10% of the damage dealt.
				if ( Random.Range (0f, 100f) <= (Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack) ) {
					Global.GameData.PlayerCurrHP += 10 * (DMG + FireDMG) / 100;
					PlayerHUD.SendMessage("HPBarLight");
				}
				
				if (Random.Range(0f, 100f) <= Global.GameData.EquipSPDrainChance) {
					Global.GameData.PlayerCurrSP += 10 * Global.GameData.PlayerMaxSP / 100;
					PlayerHUD.SendMessage("SPBarLight");
				}
				
				if (Random.Range(0f, 100f) <= Global.GameData.EquipENDrainChance) {
					Global.GameData.PlayerCurrEnergy += 25;
					PlayerHUD.SendMessage("ENBarLight");
				}
				
				if (Random.Range(0f, 100f) <= Global.GameData.EquipSpiritDrainChance) {
					int Value = 0;
					GameObject SoulObject = Instantiate (
						Soul,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.4f ),
						Quaternion.identity );
					SoulObject.transform.localScale = new Vector2(0.5f, 0.5f);
					// The small soul is worth 10% of Spirits, capped at 5000.
					Value = 10 * Spirits / 100;
					if (Value > 5000) {
						Value = 5000;
					}
					SoulObject.GetComponent<Soul>().SoulValue = Value;
				}
				
			}
			
			if (coll.gameObject.tag == "PlayerSkillAttack") {
				
				PlayerSkillAttack SkillAttack = null;
				SkillAttack = coll.gameObject.GetComponent<PlayerSkillAttack>();
				
				// Skill poison needs only the resistance roll, without the 20% proc.
				if (SkillAttack.Poison && Random.Range(0f, 100f) > PoisonResistence) {
					Poison = true;
				}
				
				int DMG = 0;
				DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				GameObject HitEffectObject = Instantiate (
					HitEffect,
					new Vector3(
						Foot.position.x,
						Foot.position.y + Random.Range(0.4f, 0.6f),
						-0.2f),
					Quaternion.identity );
				HitEffectObject.transform.localScale = new Vector2(1.2f, 1.2f);
				
				GameObject FleshEffect = Instantiate (
					Flesh,
					new Vector2(
						transform.position.x,
						Foot.position.y + 0.5f ),
					Quaternion.identity );
				
				// Skill hits never crit or pierce; they are scaled by SkillATKBonus after the
				// effect modifier and before absorb.
				if (!SkillAttack.Fire) {
					DMG += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100;
					DMG = (int)(DMG * SkillAttack.SkillATKBonus);
					DMG = (int)(DMG - DMG * DMGAbsorb / 100);
					
					GameObject BloodEffect = Instantiate (
						Blood,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					BloodEffect.GetComponent<Blood>().SetVelocityX(
						Player.transform.position.x,
						transform.position.x,
						new Color32(175,17,28,255) );
				} else {
					
					// On fire skills the fire bonus replaces the effect modifier, and burn needs
					// only the resistance roll.
					if(Global.GameData.EffectBonusFireAttack) {
						DMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
					}
					DMG = (int)(DMG * SkillAttack.SkillATKBonus);
					DMG = (int)(DMG - FireDMGAbsorb * DMG / 100);
					
					GameObject BloodEffect = Instantiate (
						Fire,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					if (Random.Range(0f, 100f) > BurnResistence) {
						Burn = true;
					}
				}
				
				GameObject DMGEffect = Instantiate (
					DMGBanner,
					new Vector2(
						transform.position.x,
						Foot.position.y + 0.6f ),
					Quaternion.identity);
				DMGEffect.GetComponent<Damage>().DMG = DMG;
				
				HP -= DMG;
				
				StartCoroutine(ChangeColor());
				
				PlayAudio(Random.Range(0, 3), 0.5f);
				
				// Every surviving skill hit tries to stun, pushing away from the player; Stunned's
				// own guard stops repeat stuns.
				if (HP > 0) {
					Stunned(Player.transform);
				} else {
					AttackerPosition = coll.transform;
				}
				
			}
			
			if (coll.gameObject.tag == "IllusionAttack") {
				
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), 0.5f);
				
				IllusionAttack IllusionAttackScript = coll.transform.GetComponent<IllusionAttack>();
				// Illusion damage comes fixed from the attacker, with no player stats applied;
				// knockback and blood direction use the illusion's position.
				int DMG = IllusionAttackScript.DMG;
				
				GameObject HitEffectObject = Instantiate (
					HitEffect,
					new Vector3(
						Foot.position.x,
						Foot.position.y + Random.Range(0.4f, 0.6f),
						-0.2f),
					Quaternion.identity );
				HitEffectObject.transform.localScale = new Vector2(1.2f, 1.2f);
				
				GameObject FleshEffect = Instantiate (
					Flesh,
					new Vector2(
						transform.position.x,
						Foot.position.y + 0.5f ),
					Quaternion.identity );
				
				if (!IllusionAttackScript.Fire) {
					GameObject BloodEffect = Instantiate (
						Blood,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					BloodEffect.GetComponent<Blood>().SetVelocityX(
						coll.gameObject.transform.position.x,
						transform.position.x,
						new Color32(175,17,28,255) );
					
					DMG = (int)(DMG - DMG * DMGAbsorb / 100);
				} else {
					
					GameObject BloodEffect = Instantiate (
						Fire,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					
					DMG = (int)(DMG - DMG * FireDMGAbsorb / 100);
					if (Random.Range(0f, 100f) <= 15 && Random.Range(0f, 100f) > BurnResistence) {
						Burn = true;
					}
				}
				
				if (IllusionAttackScript.Poison &&
				Random.Range(0f, 100f) <= 20 && Random.Range(0f, 100f) > PoisonResistence) {
					Poison = true;
				}
				
				GameObject DMGEffect = Instantiate (
					DMGBanner,
					new Vector2(
						transform.position.x,
						transform.position.y + 0.2f ),
					Quaternion.identity);
				DMGEffect.GetComponent<Damage>().DMG = DMG;
				
				HP -= DMG;
				
				if (HP > 0) {
					Stunned(coll.transform);
				} else {
					AttackerPosition = coll.transform;
				}
				
			}
			
			if (coll.gameObject.tag == "Item") {
				
				ConsumableItems Item = coll.gameObject.GetComponent<ConsumableItems>();
				
				int DMG = 0;
				DMG = Item.DMG;
				// Holy items use SpecialDMG instead of DMG.
				if (Item.Holy) {
					DMG = Item.SpecialDMG;
				}
				
				if (!Item.Fire) {
					DMG = (int)(DMG - DMG * DMGAbsorb / 100);
				} else {
					DMG = (int)(DMG - DMG * FireDMGAbsorb / 100);
					if (Random.Range(0f, 100f) > BurnResistence) {
						Burn = true;
					}
				}
				
				if (Item.Poison && Random.Range(0f, 100f) > PoisonResistence) {
					Poison = true;
				}
				
				GameObject DMGEffect = Instantiate (
					DMGBanner,
					new Vector2(
						transform.position.x,
						transform.position.y + 0.2f ),
					Quaternion.identity);
				DMGEffect.GetComponent<Damage>().DMG = DMG;
				
				HP -= DMG;
				
				PlayAudio(Random.Range(0, 3), 0.5f);
				
				StartCoroutine(ChangeColor());
				
				if (HP > 0) {
					Stunned(coll.transform);
				} else {
					AttackerPosition = coll.transform;
				}
				
			}
			
			if (coll.gameObject.tag == "Trap") {

				// Traps deal 5% of MaxHP, for example 618*5/100 = 30.
				int DMG = MaxHP * 5 / 100;

				// No trap damage while stunned, so the knockback from one trap hit can't chain
				// into more.
				if (!Stun) {

					GameObject DMGEffect = Instantiate (
						DMGBanner,
						new Vector2(
							transform.position.x,
							transform.position.y + 0.2f ),
						Quaternion.identity);
					DMGEffect.GetComponent<Damage>().DMG = DMG;

					HP -= DMG;

					if (HP > 0) {
						// Needs a Center child on the trap, used for the knockback direction and
						// blood direction.
						Stunned(coll.transform.Find("Center"));
					} else {
						AttackerPosition = coll.transform.Find("Center");
					}

					StartCoroutine(ChangeColor());

					PlayAudio(Random.Range(0, 3), 0.5f);

					GameObject BloodEffect = Instantiate (
						Blood,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
					BloodEffect.transform.parent = transform;
					BloodEffect.GetComponent<Blood>().SetVelocityX(
						coll.transform.Find("Center").position.x,
						transform.position.x,
						new Color32(175,17,28,255) );

					GameObject FleshEffect = Instantiate (
						Flesh,
						new Vector2(
							transform.position.x,
							Foot.position.y + 0.5f ),
						Quaternion.identity );
				}
				
			}
			
			if (coll.gameObject.tag == "DeathTerrian") {
				// Kills on the next Update, which sees HP 0 and calls Remove; with no attacker
				// stored, no death knockback is applied.
				HP = 0;
				Rigidbody2D.isKinematic = true;
			}
		}
	}
	
}
