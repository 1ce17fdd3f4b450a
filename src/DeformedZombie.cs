/*
 * Drives one zombie enemy in a 2D side view. Each frame, Update senses ground and walls, ticks
 * poison and burn, and then either chases and attacks the player or walks back toward the middle
 * of its own platform; it chases only when both stand on the same ground collider. An attack runs
 * in three stages: a short charge (StartAttack), a swing with possible repeats (ContinueAttack),
 * and a cooldown (EndAttack, then ResetAttack), linked through the Attack, ChargeAttack,
 * IsInAttack and IsEndAttack flags. OnTriggerEnter2D turns player hits, skills, illusions, items,
 * traps and death terrain into HP loss, status effects and knockback. When HP reaches zero, Remove
 * records the kill in the shared GlobalVar game data, and SpawnSpiritAndSoul with SpawnDrops
 * creates the rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DeformedZombie : MonoBehaviour
{
	private GlobalVar Global;
	private GameObject Player;
	private Transform Ground;
	private Transform Wall;
	private GameObject Warning;
	private  GameObject EnemyAttack;
	private Transform Foot;
	private Transform HUD;
	private EnemyHUD HUDHP;
	
	public int ID;
	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject HitEffect;
	public GameObject Blood;
	public GameObject Flesh;
	public GameObject Fire;
	public GameObject PlayerHUD;
	private GameObject PoisonEffect;
	private GameObject BurnEffect;
	
	private Rigidbody2D Rigidbody2D;
	private Animator Animator;
	
	private bool Grounded;
	private bool WallSensor;
	/// <summary>
	/// Holds the ground collider last stood on; it is kept while airborne, so the chase test and
	/// the walk home both use the last platform touched.
	/// </summary>
	private RaycastHit2D GroundInfo;
	/// <summary>
	/// Player distance that starts a charge: drawn from 2 to 3 units in Start, and redrawn from 2.5
	/// to 3.5 after each attack.
	/// </summary>
	private float AttackDistance;
	private bool Attack;
	private bool IsInAttack;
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
	
	/// <summary>
	/// Walking speed in units per second, drawn once from 0.7 to 1 in Start.
	/// </summary>
	private float SPD;
	private bool Poison;
	private bool Burn;
	private float PoisonCount;
	private float BurnCount;
	private int PoisonSec;
	private int BurnSec;
	
	public GameObject[] Items;
	public List<int> ItemsDropPerc = new List<int>();
	/// <summary>
	/// Current position in Items and ItemsDropPerc while SpawnDrops walks them; Remove(true) resets
	/// it to 0 on each death.
	/// </summary>
	private int Index;
	private int Perc;
	
	public AudioClip[] Sounds;
	
	/// <summary>
	/// Spawn position captured in Start and restored by Respawn.
	/// </summary>
	private Vector3 StartPos;
	
	private bool ChargeAttack;
	private float CountAttack;
	private float AttackTime;
	private float CountEndAttack;
	private float ResetAttackTime;
	private bool IsEndAttack;
	/// <summary>
	/// Set only by a killing hit; ApplyDeathForce pushes the body away from it once and then clears
	/// it.
	/// </summary>
	private Transform AttackerPosition;
	private int RandAttackSequence;
	private int AttackSequenceCount;
	/// <summary>
	/// Set whenever the player is in chase range and cleared on arriving home, so an enemy that
	/// never chased does not walk anywhere.
	/// </summary>
	private bool ActiveReturnBack;
	/// <summary>
	/// Offset from the platform centre, between -1.5 and 1.5, used as this enemy's home point.
	/// </summary>
	private float RandPosX;
	
	public virtual void Start()
	{	
		// Relies on scene objects named GlobalVar and Player and on the child objects Ground,
		// Wall, Warning, EnemyAttack, Foot, PoisonEffect, BurnEffect and HUD; a missing one leaves
		// a null that fails here or later.
		Global = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent (typeof(GlobalVar));
		Player = GameObject.Find ("Player");
		AttackDistance = Random.Range(2.0f,3.0f);
		Ground = transform.Find ("Ground");
		Wall = transform.Find ("Wall");
		Warning = transform.Find ("Warning").gameObject;
		EnemyAttack = transform.Find ("EnemyAttack").gameObject;
		Foot = transform.Find ("Foot");
		PoisonEffect = transform.Find ("PoisonEffect").gameObject;
		BurnEffect = transform.Find ("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent <Animator>();
		// SetGrowth has to run before DMG is copied to the attack hitbox and before MaxHP is
		// captured, so both carry the level-scaled values.
		SetGrowth ();
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
		SPD = Random.Range (0.7f,1);
		RandPosX = Random.Range(-1.5f,1.5f);
		StartPos = transform.position;
		// MaxHP includes growth; Respawn and trap damage both read it.
		MaxHP = HP;
		HUD = transform.Find ("HUD");
		HUDHP = (EnemyHUD)HUD.Find ("BarBG").GetComponent (typeof(EnemyHUD));
		PlayerHUD = Camera.main.transform.Find ("HUD").Find ("HPSPEnergyHUD").gameObject;
		RandomAttack = Random.Range(1,11);
		ResetAttackTime = Random.Range(0.7f,1.1f);
		RandAttackSequence = Random.Range(2,5);
		// Enemys is indexed by ID - 1, so IDs start at 1. An enemy already recorded as killed is
		// hidden at load instead of appearing again.
		if(Global.GameData.Enemys[ID -1]) Remove (false);	
	}

	public virtual void SetGrowth()
	{
		if (LV != 1)
		{
			// Integer math runs left to right. For HP 500 at LV 3: 500 * 1 / 100 = 5, times 3 is
			// 15, giving HP 515. For DMG 100: 200 / 100 = 2, times 3 is 6, giving 106. Any HP
			// under 100 grows by zero.
			HP += HP * 1 / 100 *  LV;
			DMG += DMG * 2 / 100 * LV;
			Spirits += Spirits * 12 / 100 * LV;
		}
	}

	public virtual void StartAttack()
	{
		// Counts only while a charge is pending and the enemy is neither stunned nor attacking;
		// the charge lasts AttackTime, which Update draws from 0.2 to 0.4 s.
		if (ChargeAttack == true && Stun == false && Attack == false)
		{
			CountAttack += Time.deltaTime;
			if (CountAttack >= AttackTime && Animator.GetBool("Death") == false)
			{
				// Starts the swing: the enemy stops, raises Attack1 and shows Warning for 0.3 s.
				// It also redraws 2 to 4 allowed repeats and resets their counter for
				// ContinueAttack.
				Rigidbody2D.velocity = Vector2.zero;
				Animator.SetBool("Attack1",true);
				Warning.SetActive(true);
				CountAttack = 0;
				ChargeAttack = false;
				IsInAttack = true;
				Attack = true;
				RandAttackSequence = Random.Range(2,5);
				AttackSequenceCount = 0;
				StartCoroutine (RemoveWarning());
			}
		}
	}

	public virtual IEnumerator RemoveWarning()
	{
		yield return new WaitForSeconds(0.3f);
		Warning.SetActive(false);
	}

	/// <summary>
	/// Sets horizontal velocity to 275 × Index × fixedDeltaTime toward the facing side; scale x of
	/// 1 faces left, so it gives negative x. With Index 1 and a 0.02 s fixed step, that is 5.5
	/// units/s. The move survives only while Attack1 is true, because Update clears x velocity
	/// otherwise.
	/// </summary>
	public virtual void StartSpeedAttack(int Index)
	{
		if (Grounded == true)
		{
			Rigidbody2D.velocity = new Vector2(0,Rigidbody2D.velocity.y);
			if (transform.localScale.x == 1)
			{
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -275 * Index * Time.fixedDeltaTime ,Rigidbody2D.velocity.y);
			}
			else
			{		
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime ,Rigidbody2D.velocity.y);
			}
		}
	}

    public virtual void StartJump(int Value)
	{
		Rigidbody2D.AddForce(new Vector2(0,Value)); 
	}
	
	public virtual void StopSpeedAttack()
	{
		Rigidbody2D.velocity = new Vector2(0,Rigidbody2D.velocity.y);
	}
	
	/// <summary>
	/// Lowers Attack1 and starts the cooldown counted in ResetAttack; the redrawn AttackDistance
	/// changes the range that triggers the next charge.
	/// </summary>
	public virtual void EndAttack()
	{
		Animator.SetBool("Attack1",false);
		AttackDistance = Random.Range(2.5f,3.5f);
		RandomAttack = Random.Range(1,11);
		CountEndAttack = 0;
		IsEndAttack = true;
	}
	
	/// <summary>
	/// Called every frame from Update with Time1 0.2. After 0.2 s, IsInAttack clears, so the enemy
	/// may turn and walk home. After ResetAttackTime (0.7–1.1 s), Attack clears and a new charge
	/// becomes possible.
	/// </summary>
	public virtual void ResetAttack (float Time1)
	{
		if (IsEndAttack == true)
		{
			CountEndAttack += Time.deltaTime;
			if (CountEndAttack >= Time1) IsInAttack = false;
			if (CountEndAttack >= ResetAttackTime)
			{
				Attack = false;
				ResetAttackTime = Random.Range(0.7f,1.1f);
				IsEndAttack = false;
			}
		}
	}

	public virtual void ContinueAttack()
	{
		// Restarts the attack clip from frame zero while fewer than RandAttackSequence repeats
		// have played, which gives 2 to 4 extra swings per attack at most.
		if (AttackSequenceCount < RandAttackSequence)
		{
			Animator.Play ("DeformedZombieAttack",-1,0);
			AttackSequenceCount++;

		}
	}

	public virtual void EndStun()
	{
		Stun = false;	
	}

	/// <summary>
	/// Scale x of -1 faces right, toward a player at or to the right of the enemy; 1 faces left.
	/// </summary>
	public virtual void FlipX()
	{
		if (Player.transform.position.x >= transform.position.x)
		{transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);}
		else
		{transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);}
	}
	
	public virtual IEnumerator ChangeColor()
	{
		// Tints the sprite red for 0.15 s as hit feedback.
		GetComponent<SpriteRenderer>().material.color = new Color32(255,103,103,255);
		yield return new WaitForSeconds(0.15f);
		GetComponent<SpriteRenderer>().material.color = new Color32(255,255,255,255);
	}
	
	public virtual void Stunned(Transform Target)
	{
		// Ignored while already stunned, so overlapping hits cannot chain knockback until EndStun
		// clears the flag. It also cancels any pending charge and any running attack.
		if (Stun == false)
		{
			CountAttack = 0;
			ChargeAttack = false;
			Warning.SetActive(false);
			if (Attack == true) EndAttack();
			Stun = true;	
			Animator.Play ("DeformedZombieStun",-1,0);
			float PowerStun = 1.0f;
			// A strong player attack doubles the horizontal push (for example, 200–250 becomes
			// 400–500); the upward 400 stays the same.
			if (Global.PlayerStrongAttack == true && Target.tag == "Player") PowerStun = 2.0f;
			Rigidbody2D.velocity = Vector2.zero;
			if (Target.position.x > transform.position.x) Rigidbody2D.AddForce (new Vector2(Random.Range(-200,-250) * PowerStun,400));
			else Rigidbody2D.AddForce(new Vector2(Random.Range(200,250) * PowerStun,400));
		}
	}

	/// <summary>
	/// Unlike Stunned, this forces a stun even when one is already active, and applies a fixed
	/// 450/300 push away from the player.
	/// </summary>
	public virtual void DeflectedAttackByPlayer()
	{
		Stun = true;
		Animator.Play ("DeformedZombieStun",-1,0);
		EndAttack();
		PlayAudio (Random.Range(0,3),0.7f);
		StartCoroutine (ChangeColor());
		Rigidbody2D.velocity = Vector2.zero;
		if (Player.transform.position.x > transform.position.x) Rigidbody2D.AddForce (new Vector2(-450,300));
		else Rigidbody2D.AddForce(new Vector2(450,300));
	}

	/// <summary>
	/// Each full second of poison removes 20 HP, and poison ends after 30 ticks (600 HP in total).
	/// Setting Poison again while it runs does not reset PoisonSec.
	/// </summary>
	public virtual void SetPoison()
	{
		if (Poison == true)
		{
			PoisonCount += Time.deltaTime;
			if (PoisonCount >= 1.0f)
			{
				HP = HP - 20;
				PoisonSec++;
				PoisonCount = 0;
				PoisonEffect.SetActive(true);
			}
			if (PoisonSec >= 30)
			{
				PoisonSec = 0;
				Poison = false;
			}
		}
	}
	
	/// <summary>
	/// Burn removes 50 HP each second for 15 ticks, 750 HP in total; the effect object is switched
	/// on at each tick.
	/// </summary>
	public virtual void SetBurn()
	{
		if (Burn == true)
		{
			BurnCount += Time.deltaTime;
			if (BurnCount >= 1.0f)
			{
				HP = HP - 50;
				BurnSec ++;
				BurnCount = 0;
				BurnEffect.SetActive(true);
				
			}
			if (BurnSec >= 15)
			{
				BurnSec = 0;
				Burn = false;
			}
		}
	}
	
	/// <summary>
	/// Sounds needs at least 7 clips: hits pick from indexes 0 to 2, and death uses index 6.
	/// </summary>
	public virtual void PlayAudio(int Index,float Volume)
	{
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play ();
	}

	public virtual void PlayAttackAudio(int Index)
	{
		EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play ();
	}

	public virtual void PlayEnemyAudio(int Index)
	{
		Foot.GetComponent<AudioSource>().clip = Sounds[Index];
		Foot.GetComponent<AudioSource>().Play ();
	}
	
	/// <summary>
	/// Undoes Death() only when the death flag is set, then returns the enemy to StartPos at full
	/// MaxHP.
	/// </summary>
	public virtual void Respawn()
	{
		if(Animator.GetBool ("Death") == true)
		{
			GetComponent<Collider2D>().enabled = true;
			Rigidbody2D.isKinematic = false;
			Animator.SetBool ("Death",false);
		}
		transform.position = StartPos;
		HP = MaxHP;
	}
	
	/// <summary>
	/// With false, it only hides the object, as Start does for recorded kills. With true, it
	/// records the kill, clears statuses, attack flags and the drop Index, and plays the death
	/// animation. Setting Death stops Update's body, so the death count rises once per death.
	/// </summary>
	public virtual void Remove(bool ByHP)
	{
		if (ByHP == false)	gameObject.SetActive (false);
		else
		{
			Global.GameData.Enemys[ID -1] = true;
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
			Stun = false;
			Animator.SetBool("Move",false);
			Animator.SetBool ("Attack1",false);
			Animator.SetBool ("Death",true);
			Animator.Play ("DeformedZombieDeath",-1,0);
			Warning.SetActive(false);
			Global.GameData.DeformedZombieDeathCount += 1; 
		}
	}

	/// <summary>
	/// Pushes the body 350–400 horizontally and 450 up, away from the killer; clearing
	/// AttackerPosition makes any second call do nothing.
	/// </summary>
	public virtual void ApplyDeathForce()
	{
		if (AttackerPosition != null)
		{
			Rigidbody2D.velocity = Vector2.zero;
			if (AttackerPosition.position.x > transform.position.x) Rigidbody2D.AddForce (new Vector2(Random.Range(-350,-400),450));
			else Rigidbody2D.AddForce(new Vector2(Random.Range(350,400),450));
			AttackerPosition = null;
		}
	}

	/// <summary>
	/// Turns off the collider and makes the body kinematic, so the corpse neither takes hits nor
	/// falls; Respawn undoes both.
	/// </summary>
	public virtual void Death()
	{
		GetComponent<Collider2D>().enabled = false;
		Rigidbody2D.isKinematic = true; 
	}

	//Spawns el Espiritu y Almas que otorga el enemigo al jugador
	public virtual void SpawnSpiritAndSoul()
	{
		// The soul carries Spirits after SetGrowth scaling.
		Instantiate (this.EnemySpirit,transform.position,Quaternion.identity);
		GameObject EnemySoul = (GameObject)Instantiate(this.Soul,new Vector2(transform.position.x,Foot.position.y + 0.4f),Quaternion.identity);
		EnemySoul.GetComponent<Soul>().SoulValue = Spirits;	
		SpawnDrops();
	}
	
	//Aplica la suerte al objeto para ganar un item
	public virtual void SpawnDrops()
	{
		// Walks every Items entry by recursion, starting from Index, so ItemsDropPerc needs at
		// least Items.Length entries. Example: 40 % base, PlayerItemDiscovery 150 and
		// EffectItemDiscovery 5 give 40 * 150 / 100 + 5 = 65, so a roll of 65 or lower drops the
		// item.
		Perc = (int)Random.Range(1f,100f);
		if (Perc <= (ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100) + Global.GameData.EffectItemDiscovery)
		{
			GameObject Item = (GameObject)Instantiate ((GameObject)Items[Index],new Vector3(transform.position.x + Random.Range(-0.2f,0.2f),Foot.position.y + 0.4f,10),Quaternion.identity); 
		}
		Index ++;
		if (Index < Items.Length) SpawnDrops();	
	}
	
	public virtual void Update ()
	{
		// Once the death flag is set, the whole frame is skipped.
		if (Animator.GetBool("Death") == false)
		{
			// A Linecast from a point to itself only finds colliders at that point, so Ground and
			// Wall act as point sensors; Wall also detects the Trap layer.
			Grounded = Physics2D.Linecast (Ground.position,Ground.position,1 << LayerMask.NameToLayer("Ground"));
			WallSensor = Physics2D.Linecast (Wall.position,Wall.position,1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));
			
			// Horizontal velocity is cleared every frame except during a stun or while Attack1 is
			// true, so knockback and lunges last only then; walking moves the transform directly.
			if (Stun == false && Animator.GetBool("Attack1") == false) Rigidbody2D.velocity = new Vector2(0,Rigidbody2D.velocity.y);
			
			if (Grounded == true) GroundInfo = Physics2D.Linecast(Ground.position,Ground.position,1 << LayerMask.NameToLayer("Ground"));

			//Velocidad Máxima de las Gravedad
			if (Rigidbody2D.velocity.y < -12) Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x,-12);
			
			SetBurn ();
			SetPoison();

			// The chase requires the player within 15 units of Foot, within 5 units vertically, no
			// dialog open, the player alive, and the player on the same ground collider as this
			// enemy.
			if (Vector2.Distance (Player.transform.position,Foot.position) <= 15 && Player.transform.position.y <= Foot.position.y + 5 && Player.transform.position.y > Foot.position.y - 5 && Global.DialogActive == false && Global.PlayerDeath == false && Global.GroundInfo.collider == GroundInfo.collider)
			{
				ActiveReturnBack = true;
				// A charge begins only when vertical velocity is exactly zero, that is, not while
				// rising or falling.
				if (Attack == false && Stun == false)
				{
					//Entra en Combo si el jugador está a una distancia mej
					if (Rigidbody2D.velocity.y == 0 && Vector2.Distance (Player.transform.position,Foot.position) < AttackDistance && ChargeAttack == false)
					{
						Animator.SetBool("Move",false);
						AttackTime = Random.Range(0.2f,0.4f);
						FlipX();
						ChargeAttack = true;
					}
				}
				if(Stun == false)
				{
					if (Grounded == true && WallSensor == false && Attack == false && ChargeAttack == false)
					{
						// Moves along x only, at SPD, and is blocked by a wall, by being airborne,
						// or by an attack or charge in progress.
						transform.position = Vector3.MoveTowards(transform.position,new Vector3(Player.transform.position.x,transform.position.y,transform.position.z),SPD * Time.deltaTime);
						if (transform.position != new Vector3(Player.transform.position.x,transform.position.y,transform.position.z)) Animator.SetBool("Move",true);
						else Animator.SetBool("Move",false);
					}
					else Animator.SetBool("Move",false);
					// Faces the player only while no swing or early cooldown is running, so a
					// lunge keeps its direction.
					if (Rigidbody2D.velocity.y == 0 && IsInAttack == false) FlipX();
				}
				StartAttack ();
			}
			else 
			{
				//Regresa hacia su posición
				if (GroundInfo.collider != null && IsInAttack == false && ActiveReturnBack == true && Global.DialogActive == false)
				{
					// The target is the platform centre plus RandPosX, compared exactly;
					// MoveTowards reaches it precisely, which lets the else branch fire.
					if (transform.position != new Vector3(GroundInfo.collider.bounds.center.x + RandPosX,transform.position.y,transform.position.z) && WallSensor == false)
					{
						if (transform.position.x <= GroundInfo.collider.bounds.center.x + RandPosX) transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
						else transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
						
						if (Grounded == true && WallSensor == false)
						{
							transform.position = Vector3.MoveTowards(transform.position,new Vector3(GroundInfo.collider.bounds.center.x + RandPosX,transform.position.y,transform.position.z),SPD * Time.deltaTime);
							Animator.SetBool("Move",true);
						}
					}
					else if (Animator.GetBool("Move") == true) 
					{
						// On arrival, the enemy stops, stops trying to return, and turns toward
						// the player.
						ActiveReturnBack = false;
						FlipX();
						Animator.SetBool("Move",false);
					}
				}
				// Leaving chase range cancels any pending charge and hides the warning.
				CountAttack = 0;
				ChargeAttack = false;
				Warning.SetActive(false);
			}
			ResetAttack (0.2f);
			// Updates the HP bar each frame, and hides it once the player is dead.
			if (Global.PlayerDeath == false) HUDHP.SetHPBar(Player.transform.position,transform,HP,MaxHP);
			else HUD.gameObject.SetActive(false);
			// Remove(true) sets the death flag, so this block runs only once per death; the volume
			// comes from AudioDistance.
			if (HP <= 0) 
			{
				Remove (true);
				PlayAudio (6,GetComponent<AudioDistance>().SetAudio());
			}
			
		}
	}

	/// <summary>
	/// Each tag has its own if, but an object carries one tag, so at most one block runs per
	/// contact; nothing happens once dead.
	/// </summary>
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (Animator.GetBool("Death") == false)
		{
			//Se recibe topes por parte del jugador
			if (coll.gameObject.tag == "PlayerAttack")
			{
				//Ataque Normal
				if (Global.GameData.Blind == true && Random.Range(1,101) <= 50)
				{
					// Under Blind, half of normal hits miss entirely, with no damage, effects or
					// drain.
					GameObject MissBanner = (GameObject)Instantiate(DMGBanner,transform.position,Quaternion.identity);
					MissBanner.GetComponent<Damage>().Miss = true;
				}
				else
				{
					//Efecto de Veneno
					if (Global.GameData.EffectPoisonAttack == true &&  Random.Range(0f,100f) <= 20 && Random.Range(0f,100f) > PoisonResistence) Poison = true;
					int DamageATK = 0;
					//EL DMG Aumenta con armas Físicas
					DamageATK = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
					// Example: ATK 90 plus equipment 10 gives 100; a 10 % bonus makes 110; with no
					// crit and a failed pierce roll, 30 % absorption gives 110 - 33 = 77.
					DamageATK += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DamageATK / 100;
					//Activa Efecto de Critico
					if (Random.Range(0f,100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) DamageATK += (int)(DamageATK * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
					if (Random.Range(0f,100f) > Global.GameData.EquipPierceChance)DamageATK = (int)(DamageATK - DamageATK * DMGAbsorb / 100);
					
					// Fire example: the fire bonus adds 20 % of base 100, which is 20; after 20 %
					// FireDMGAbsorb that becomes 16, for 93 total damage.
					int FireDamage = 0;
					//Efecto de Fuego
					if (Global.GameData.EffectBonusFireAttack == true) FireDamage += (int)((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20/ 100);
					if (Global.GameData.EffectAttackToFire == true)
					{
						FireDamage += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
						// AttackToFire turns the whole base into fire damage and zeroes the
						// physical part.
						DamageATK = 0;
					} 	
					FireDamage = (int)(FireDamage - FireDMGAbsorb * FireDamage / 100);
					
					PlayAudio (Random.Range(0,3),0.5f);
					GameObject Hit = (GameObject)Instantiate(DMGBanner,new Vector2 (transform.position.x,Foot.position.y + 0.7f),Quaternion.identity);
					Hit.GetComponent<Damage>().DMG = DamageATK + FireDamage;
					HP -= DamageATK + FireDamage;
					StartCoroutine (ChangeColor()); 
					GameObject EffectHit;
					EffectHit = (GameObject)Instantiate (HitEffect,new Vector3(Foot.position.x,Foot.position.y + Random.Range(0.4f,0.6f),-0.2f),Quaternion.identity);
					EffectHit.transform.localScale = new Vector2(1.2f,1.2f);
					if (Global.PlayerStrongAttack == true) EffectHit.transform.localScale = new Vector2(1.6f,1.6f);
					Instantiate (Flesh,new Vector2(transform.position.x,Foot.position.y + 0.5f),Quaternion.identity);
					// Whether any fire damage landed decides between blood and a fire object, and
					// only fire hits can roll the 15 % burn.
					if (FireDamage == 0)
					{
						GameObject Blood = (GameObject)Instantiate (this.Blood,new Vector2(transform.position.x,Foot.position.y + 0.6f),Quaternion.identity);
						Blood.transform.parent = transform;
						Blood.GetComponent<global::Blood>().SetVelocityX(Player.transform.position.x,transform.position.x,new Color32(175,17,28,255));
					}
					else 
					{
						GameObject FireObject = (GameObject)Instantiate (Fire,new Vector2(transform.position.x,Foot.position.y + 0.6f),Quaternion.identity);
						FireObject.transform.parent = transform;
						if (Random.Range(0f,100f) <= 15 && Random.Range(0f,100f) > BurnResistence) Burn = true;
					}
					//Efecto de Stun si lo aplica el equipo
					if (HP > 0)
					{
						// A surviving enemy may be stunned at EquipStunChance, doubled on strong
						// attacks; a killing hit instead records the player for ApplyDeathForce.
						float PowerStunChance = 1.0f;
						if (Global.PlayerStrongAttack == true) PowerStunChance = 2.0f;
						if (Random.Range(0f,100f) <= Global.GameData.EquipStunChance * PowerStunChance) Stunned (Player.transform);
					}
					else AttackerPosition = Player.transform;
					if (Random.Range(0f,100f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack)
					{
						// Heals 10 % of the damage dealt, so 93 damage gives 9 HP.
						Global.GameData.PlayerCurrHP = Global.GameData.PlayerCurrHP + (int)(((10 * (DamageATK + FireDamage)) / 100));
						PlayerHUD.SendMessage("HPBarLight");
					} 
					if (Random.Range(0f,100f) <= Global.GameData.EquipSPDrainChance)
					{
						Global.GameData.PlayerCurrSP = Global.GameData.PlayerCurrSP + (int)(((10 * Global.GameData.PlayerMaxSP) / 100));
						PlayerHUD.SendMessage("SPBarLight");
					} 
					if (Random.Range(0f,100f) <= Global.GameData.EquipENDrainChance)
					{
						Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerCurrEnergy + 25;
						PlayerHUD.SendMessage("ENBarLight");
					} 
					if (Random.Range(0f,100f) <= Global.GameData.EquipSpiritDrainChance)
					{
						int SpiritGain = 0;
						GameObject Soul = (GameObject)Instantiate (this.Soul,new Vector2(transform.position.x,Foot.position.y + 0.4f),Quaternion.identity);
						Soul.transform.localScale = new Vector2(0.5f,0.5f); 
						// Spawns a half-size soul worth 10 % of Spirits, capped at 5000.
						SpiritGain = (int)((10 * Spirits) / 100);
						if (SpiritGain > 5000) SpiritGain = 5000;
						Soul.GetComponent<global::Soul>().SoulValue = SpiritGain;						
					}
				}
			}
			//Recibe topes por Ataque Especial 
			if (coll.gameObject.tag == "PlayerSkillAttack")
			{
				// Skill hits never miss and always stun when the enemy survives. Physical skills
				// apply the bonus, SkillATKBonus and DMGAbsorb; fire skills apply the fire bonus,
				// SkillATKBonus and FireDMGAbsorb, and burn is blocked only by resistance.
				PlayerSkillAttack Skill = null;
				Skill = coll.gameObject.GetComponent<PlayerSkillAttack>();
				if (Skill.Poison == true && Random.Range(0f,100f) > PoisonResistence) Poison = true;
				int DamageATK = 0;
				DamageATK = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				GameObject Hit  =  (GameObject)Instantiate(HitEffect,new Vector3(Foot.position.x,Foot.position.y + Random.Range(0.4f,0.6f),-0.2f),Quaternion.identity);
				Hit.transform.localScale = new Vector2(1.2f,1.2f);
				Instantiate (Flesh,new Vector2(transform.position.x,Foot.position.y + 0.5f),Quaternion.identity);
				if (Skill.Fire == false){
					DamageATK += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DamageATK / 100;
					DamageATK = (int)(DamageATK * Skill.SkillATKBonus);
					DamageATK =  (int)(DamageATK - DamageATK * DMGAbsorb / 100);
					GameObject Blood = (GameObject)Instantiate (this.Blood,new Vector2(transform.position.x,Foot.position.y + 0.6f),Quaternion.identity);
					Blood.transform.parent = transform;
					Blood.GetComponent<global::Blood>().SetVelocityX(Player.transform.position.x,transform.position.x,new Color32(175,17,28,255));	
				}
				else
				{
					if (Global.GameData.EffectBonusFireAttack == true) DamageATK += (int)((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20/ 100);
					DamageATK = (int)(DamageATK * Skill.SkillATKBonus);
					DamageATK = (int)(DamageATK - FireDMGAbsorb * DamageATK / 100);
					GameObject FireObject =  (GameObject)Instantiate (Fire,new Vector2(transform.position.x,Foot.position.y + 0.6f),Quaternion.identity);
					FireObject.transform.parent = transform;
					if (Random.Range(0f,100f) > BurnResistence) Burn = true;
				}
				GameObject Banner = (GameObject)Instantiate(DMGBanner,new Vector2 (transform.position.x,Foot.position.y + 0.7f),Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DamageATK;
				HP -= DamageATK;
				StartCoroutine (ChangeColor()); 
				PlayAudio (Random.Range(0,3),0.5f);
				if (HP > 0) Stunned (Player.transform); 
				else AttackerPosition = coll.transform;
			}
			if (coll.gameObject.tag == "IllusionAttack")
			{
				StartCoroutine (ChangeColor()); 
				PlayAudio (Random.Range(0,3),0.5f);
				// Illusion damage comes from the skill itself, ignoring player stats, and is
				// reduced only by absorption.
				IllusionAttack Skill = ((IllusionAttack)coll.transform.GetComponent(typeof(IllusionAttack)));
				int DamageATK = Skill.DMG;
				GameObject Hit =(GameObject) Instantiate(HitEffect,new Vector3(Foot.position.x,Foot.position.y + Random.Range(0.4f,0.6f),-0.2f),Quaternion.identity);
				Hit.transform.localScale = new Vector2(1.2f,1.2f);
				Instantiate (Flesh,new Vector2(transform.position.x,Foot.position.y + 0.5f),Quaternion.identity);
				if (Skill.Fire == false)
				{
					GameObject Blood = (GameObject)Instantiate (this.Blood,new Vector2(transform.position.x,Foot.position.y + 0.6f),Quaternion.identity);
					Blood.transform.parent = transform;
					Blood.GetComponent<global::Blood>().SetVelocityX(coll.gameObject.transform.position.x,transform.position.x,new Color32(175,17,28,255));
					DamageATK = (int)(DamageATK - DamageATK * DMGAbsorb / 100);
				}
				else
				{
					DamageATK = (int)(DamageATK - DamageATK * FireDMGAbsorb / 100);
					if (Random.Range(0f,100f) <= 15 && Random.Range(0f,100f) > BurnResistence) Burn = true;
				}
				if (Skill.Poison == true && Random.Range(0f,100f) <= 20 && Random.Range(0f,100f) > PoisonResistence) Poison = true;
				GameObject Banner =(GameObject) Instantiate(DMGBanner,new Vector2 (transform.position.x,Foot.position.y + 0.7f),Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DamageATK;
				HP -= DamageATK;
				if (HP > 0) Stunned (coll.transform); 
				else AttackerPosition = coll.transform;
			}
			if (coll.gameObject.tag == "Item")
			{
				ConsumableItems Skill = coll.gameObject.GetComponent<ConsumableItems>();
				int DamageATK;
				DamageATK = Skill.DMG;
				// Holy items replace DMG with SpecialDMG before absorption.
				if (Skill.Holy == true) DamageATK = Skill.SpecialDMG;
				if (Skill.Fire == false) DamageATK = (int)(DamageATK - DamageATK * DMGAbsorb / 100);
				else
				{
					DamageATK = (int)(DamageATK - DamageATK * FireDMGAbsorb / 100);
					if (Random.Range(0f,100f) > BurnResistence) Burn = true;
				}
				if (Skill.Poison == true && Random.Range(0f,100f) > PoisonResistence) Poison = true;
				GameObject Banner = (GameObject)Instantiate(DMGBanner,new Vector2 (transform.position.x,Foot.position.y + 0.7f),Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DamageATK;
				HP -= DamageATK;
				PlayAudio (Random.Range(0,3),0.5f);
				StartCoroutine (ChangeColor()); 
				if (HP > 0) Stunned (coll.transform); 
				else AttackerPosition = coll.transform;
			}
			//Recibe daño por parte de las trampas si el enemigo es alcanzado
			if (coll.gameObject.tag == "Trap")
			{	
				// Traps deal 5 % of MaxHP (515 gives 25) and are ignored while stunned; the trap's
				// own knockback stun gives that window. Traps need a child named Center.
				int DamageATK = MaxHP * 5 / 100;
				if (Stun  == false) 
				{
					GameObject Banner =(GameObject) Instantiate(DMGBanner,new Vector2 (transform.position.x,Foot.position.y + 0.7f),Quaternion.identity);
					Banner.GetComponent<Damage>().DMG = DamageATK;
					HP -= DamageATK;
					if (HP > 0) Stunned (coll.transform.Find ("Center"));
					else AttackerPosition = coll.transform.Find ("Center");
					StartCoroutine (ChangeColor());
					PlayAudio (Random.Range(0,3),0.5f);
					GameObject Blood = (GameObject)Instantiate (this.Blood,new Vector2(transform.position.x,Foot.position.y + 0.5f),Quaternion.identity);
					Blood.transform.parent = transform;
					Blood.GetComponent<global::Blood>().SetVelocityX(coll.transform.Find ("Center").position.x,transform.position.x,new Color32(175,17,28,255));
					Instantiate (Flesh,new Vector2(transform.position.x,Foot.position.y + 0.5f),Quaternion.identity);
				}
			}
			if (coll.gameObject.tag == "DeathTerrian")
			{
				// HP 0 makes the next Update call Remove(true); kinematic stops the body from
				// falling further.
				HP = 0;
				Rigidbody2D.isKinematic = true; 
			}	
		}
	}

}
