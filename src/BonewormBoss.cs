/*
 * Runs a two-dimensional boss enemy as a Unity component. Update walks it in for an entry
 * sequence, then patrols and turns at ledges and walls, charges and starts one of two attacks
 * while the player is inside an engagement box, and ticks poison and burn damage. OnTriggerEnter2D
 * works out damage by the tag of what hit it: player strikes, player skills, illusions, thrown
 * items, traps and deadly terrain. Several public methods are not called from this class and only
 * act on the shared attack and death state. When HP reaches zero the boss is flagged as defeated
 * in the global game data, plays its death clip, and later becomes an inert body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The boss faces left when localScale.x is 1 and right when it is -1; movement, FlipX and
/// StartSpeedAttack all rely on this sign.
/// </summary>
[System.Serializable]

public class BonewormBoss : MonoBehaviour {
	//Private Variables
	private GlobalVar Global;
	private GameObject Player;

	/// <summary>
	/// Child sensors and spawn points, looked up by name in Start; each named child must exist or
	/// Start throws.
	/// </summary>
	private Transform Ground;
	private Transform Evade;
	private Transform Wall;
	private Transform BWall;
	private GameObject Warning;
	private GameObject EnemyAttack;
	private Transform Foot;
	private ParticleSystem SmokeParticles;
	private Transform BossHUD;
	private BossHUD BossHPBar;

	//Public Editor Variables Variables	
	public int ID;

	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject HitEffect;
	public GameObject Blood;
	public GameObject Bone;
	public GameObject Stone;
	public GameObject Fire;
	public GameObject BoneBullet;
	public GameObject PlayerHUD;
	public GameObject BossTrigger;
	public GameObject Smoke;
	private BossTrigger BossTriggerScript;
	private GameObject BossDefeated;

	private GameObject PoisonEffect;
	private GameObject BurnEffect;
	
	private Rigidbody2D Rigidbody2D;
	private Animator Animator;

	/// <summary>
	/// Set each Update by point linecasts at the Ground and Wall children.
	/// </summary>
	private bool Grounded;
	private bool WallSensor;
	/// <summary>
	/// Distance from Foot to the player, under which a charge begins; rerolled between 3.0 and 3.4
	/// after each attack.
	/// </summary>
	private float AttackDistance;
	/// <summary>
	/// True from attack start until ResetAttack's cooldown ends; while set, Update starts no new
	/// charge.
	/// </summary>
	private bool Attack;
	private bool IsInAttack;
	/// <summary>
	/// Value from 1 to 10; 1 to 5 picks the first attack and 6 to 10 the second, an even split.
	/// </summary>
	private int RandomAttack;
	private int CycleCount;
	/// <summary>
	/// How many times the current attack clip plays in total before it may end.
	/// </summary>
	private int RandomAttackCycle;
	/// <summary>
	/// Set once the entry clip has played, so it does not restart every frame.
	/// </summary>
	private bool Entry;

	//Enemy Variables
	public int HP;
	/// <summary>
	/// HP as set in the editor, kept for the HUD ratio and for trap damage.
	/// </summary>
	private int MaxHP;
	public int DMG = 200;
	public int EnergyDMG = 70;
	public float DMGAbsorb = 30;
	public float FireDMGAbsorb = 20;
	public float PoisonResistence;
	public float BurnResistence;
	public int Spirits;
	public int StabilityBreaker;
	/// <summary>
	/// Walk speed; multiplied by the fixed timestep, so 180 at a 0.02 s step is 3.6 units per
	/// second.
	/// </summary>
	private float SPD;
	
	private bool Poison;
	private bool Burn;
	/// <summary>
	/// Seconds gathered toward the next damage tick; PoisonSec and BurnSec count the ticks already
	/// dealt.
	/// </summary>
	private float PoisonCount;
	private float BurnCount;
	private int PoisonSec;
	private int BurnSec;

	public GameObject[] Items;

	/// <summary>
	/// Drop chance in percent for each entry of Items, matched by index.
	/// </summary>
	public List<int> ItemsDropPerc = new List<int>();

	/// <summary>
	/// Position reached by the recursive walk in SpawnDrops.
	/// </summary>
	private int Index;
	private int Perc;
	public AudioClip[] Sounds;

	private Vector3 StartPos;
	
	/// <summary>
	/// Charge state: ChargeAttack is set when the player comes near, and CountAttack builds up
	/// until AttackTime.
	/// </summary>
	private bool ChargeAttack;
	private float CountAttack;
	private float AttackTime;
	/// <summary>
	/// Cooldown state after EndAttack: CountEndAttack runs until ResetAttackTime, while IsEndAttack
	/// is set.
	/// </summary>
	private float CountEndAttack;
	private float ResetAttackTime;
    private bool IsEndAttack;

   

    /// <summary>
    /// Transform of whatever last damaged the boss; ApplyDeathForce pushes the body away from it
    /// once.
    /// </summary>
    private Transform AttackerPosition;

	// Use this for initialization
	public virtual void Start () {	
		// GlobalVar, the Player object, the HUD children and the BossTrigger component must all
		// exist here, or the lookups throw.
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		
		// Random.Range with float bounds includes both ends.
		AttackDistance = Random.Range(3.0f, 3.4f);

		Ground = transform.Find("Ground");
		Evade = transform.Find("Evade");
		Wall = transform.Find("Wall");
		BWall = transform.Find("BWall");
		Warning = transform.Find("Warning").gameObject;
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		SmokeParticles = transform.Find("Smoke").GetComponent<ParticleSystem>();
		BossTriggerScript = BossTrigger.GetComponent<BossTrigger>();
		BossDefeated = Camera.main.transform.Find("HUD").Find("BossDefeated").gameObject;
		
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;

		Rigidbody2D = GetComponent<Rigidbody2D>();	
		Animator = GetComponent<Animator>();

		// DMG, EnergyDMG and StabilityBreaker are copied into the attack hitbox only here, so
		// later changes to these fields do not reach it.
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
		SPD = 180;

		StartPos = transform.position;

		BossHUD = Camera.main.transform.Find("HUD").Find("BossHUD");
		BossHPBar = BossHUD.GetComponent<BossHUD>();
		
		// HP read at this point becomes the maximum, so HP must be set before Start runs.
		MaxHP = HP;
		BossHPBar.SetHP((int)HP, MaxHP);
        // ID counts from 1; the HUD name index and the Bosses array both use ID - 1.
        BossHPBar.SetName(ID - 1);

		PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;

        // With integer bounds the upper limit is excluded, so this gives 1 to 10.
        RandomAttack = Random.Range(1, 11);
        ResetAttackTime = Random.Range(2, 4);

        

        // A boss already beaten in saved data is destroyed at once, so it never appears again.
        if (Global.GameData.Bosses[ID - 1])
		{
			Remove(false);
		}

		// Setup ends with the object inactive; Update and trigger events run only after it is
		// activated again.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Called each frame from Update inside the engagement box. Once a charge has lasted
	/// AttackTime, it stops the boss, picks the attack with its clip count, shows the warning for
	/// 0.3 s and locks out new charges by setting Attack.
	/// </summary>
	public virtual void StartAttack()
    {
        if (ChargeAttack && !Attack)
        {
            CountAttack += Time.deltaTime;

            if (CountAttack >= AttackTime && !Animator.GetBool("Death"))
            {
				Rigidbody2D.velocity = Vector2.zero;

				if (RandomAttack <= 5)
                {
                    // With integer bounds this gives 3 to 6 plays of the first attack, and the
                    // else branch 2 or 3 plays of the second.
                    RandomAttackCycle = Random.Range(3, 7);
                    Animator.SetBool("Attack1", true);
                }
                else
                {
                    RandomAttackCycle = Random.Range(2, 4);
                    Animator.SetBool("Attack2", true);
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

	/// <summary>
	/// Each call counts one play and restarts the clip from its first frame until the rolled count
	/// is reached. With RandomAttackCycle at 4, calls one to three restart it and the fourth lets
	/// it run out. Nothing in this class calls it.
	/// </summary>
	public virtual void Attack1Cycle()
    {
        CycleCount++;

        if (CycleCount < RandomAttackCycle)
        {
            Animator.Play("BoneWormAttack1", -1, 0);
        }
    }

	public virtual void Attack2Cycle()
    {
        // Works like Attack1Cycle but restarts the second attack clip.
        CycleCount++;
        if (CycleCount < RandomAttackCycle)
        {
            Animator.Play("BoneWormAttack2", -1, 0);
        }
    }

	/// <summary>
	/// Fires two bullets from Foot in opposite directions, each with two thirds of DMG; a DMG of
	/// 200 gives (int)133.33 = 133.
	/// </summary>
	public virtual void SpawnBoneBullet()
    {
		GameObject BoneBulletSpawn = Instantiate(BoneBullet, Foot.position, Quaternion.identity) as GameObject;
        GameObject BoneBulletSpawn2 = Instantiate(BoneBullet, Foot.position, Quaternion.identity) as GameObject;

        BoneBulletSpawn.GetComponent<BoneBullet>().BulletBehaviour(1.0f);
        BoneBulletSpawn2.GetComponent<BoneBullet>().BulletBehaviour(-1.0f);

        BoneBulletSpawn.GetComponent<EnemyDMG>().DMG = (int)(DMG / 1.5f);
        BoneBulletSpawn2.GetComponent<EnemyDMG>().DMG = (int)(DMG / 1.5f);
    }

	public virtual void SpawnBoneEffect()
    {
        // The effect goes at Foot's x but one unit above the boss's own position.
        GameObject BoneEffect = Instantiate(Bone, new Vector2(Foot.position.x, transform.position.y + 1), Quaternion.identity) as GameObject;
    }

	public virtual void SpawnStoneEffect()
    {
		GameObject BoneEffect1 = Instantiate(Stone, new Vector2(Ground.position.x, Ground.position.y + 0.5f), Quaternion.identity) as GameObject;
    }

	/// <summary>
	/// Stops and restarts the smoke particle system on the Smoke child.
	/// </summary>
	public virtual void PauseEmitting()
    {
        SmokeParticles.Stop();
    }

	public virtual void PlayEmitting()
    {
        SmokeParticles.Play();
    }

	/// <summary>
	/// Started by StartAttack, so the warning shows for 0.3 seconds after an attack begins.
	/// </summary>
	public virtual IEnumerator RemoveWarning()
	{
		yield return new WaitForSeconds(0.3f);
		Warning.SetActive(false);
	}

	/// <summary>
	/// Sets horizontal speed to 275 * Index * fixedDeltaTime toward the facing side after first
	/// zeroing it. With Index 2 and a 0.02 s step the speed is 11 units per second; facing left
	/// (scale 1) makes it negative.
	/// </summary>
	public virtual void StartSpeedAttack(int Index)
    {
        int PlayerFlipX = 0;
        Rigidbody2D.velocity = new Vector2(PlayerFlipX, Rigidbody2D.velocity.y);

        if (transform.localScale.x == 1)
        {
			// The comparison is exact, which holds because the scale is only ever set to 1 or -1
			// here.
			Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
        }
        else
        {
            Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
        }
    }

	/// <summary>
	/// Adds an upward force of Value in a single call, not continuously.
	/// </summary>
	public virtual void StartJump(int Value)
    {
        Rigidbody2D.AddForce(new Vector2(0, Value));
    }

	public virtual void StopSpeedAttack()
    {
        int PlayerFlipX = 0;

		Rigidbody2D.velocity = new Vector2(PlayerFlipX, Rigidbody2D.velocity.y);
    }

	/// <summary>
	/// Clears both attack flags and rerolls range, next attack and a cooldown of 3 or 4 seconds. It
	/// resets the clip counter for the next attack and starts the cooldown that ResetAttack
	/// measures.
	/// </summary>
	public virtual void EndAttack()
    {
        Animator.SetBool("Attack1", false);
        Animator.SetBool("Attack2", false);

        AttackDistance = Random.Range(3.0f, 3.4f);
        RandomAttack = Random.Range(1, 11);
        ResetAttackTime = Random.Range(3, 5);

        CountEndAttack = 0;
        CycleCount = 0;
        IsEndAttack = true;
    }

	/// <summary>
	/// Runs only after EndAttack. IsInAttack clears once Time1 seconds pass, and Attack clears once
	/// ResetAttackTime passes, which lets Update start a new charge.
	/// </summary>
	public virtual void ResetAttack(float Time1)
    {
        if (IsEndAttack)
        {
            CountEndAttack += Time.deltaTime;

            if (CountEndAttack >= Time1)
            {
                IsInAttack = false;
            }


            if (CountEndAttack >= ResetAttackTime)
            {
                Attack = false;

                // This value is replaced by EndAttack before ResetAttack reads it again.
                ResetAttackTime = Random.Range(0.7f, 1.1f);
                IsEndAttack = false;
            }
        }
    }

	/// <summary>
	/// Turns the boss toward the player; a player at the same x counts as being to the right.
	/// </summary>
	public virtual void FlipX()
    {
        if (Player.transform.position.x >= transform.position.x)
        {
            int LookRight = -1;
            transform.localScale = new Vector3(LookRight, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            int LookRight = 1;
            transform.localScale = new Vector3(LookRight, transform.localScale.y, transform.localScale.z);
        }
    }

	/// <summary>
	/// Tints the sprite red for 0.15 s on each hit, then sets it back to white.
	/// </summary>
	public virtual IEnumerator ChangeColor()
    {
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);

        yield return new WaitForSeconds(0.15f);

		GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
    }

	/// <summary>
	/// Deals 20 HP each second while poisoned and ends after 30 ticks, 600 HP in all. Poisoning
	/// again during an active poison keeps the tick count, so it does not extend the effect.
	/// </summary>
	public virtual void SetPoison()
    {
        if (Poison)
        {
            PoisonCount += Time.deltaTime;
            if (PoisonCount >= 1.0f)
            {
                HP -= 20;
                PoisonSec += 1;
                PoisonCount = 0.0f;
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
	/// Deals 50 HP each second while burning and ends after 15 ticks, 750 HP in all; the count
	/// behaves as for poison.
	/// </summary>
	public virtual void SetBurn()
    {
        if (Burn)
        {
            BurnCount += Time.deltaTime;
            if (BurnCount >= 1.0f)
            {
                HP -= 50;
                BurnSec += 1;
                BurnCount = 0.0f;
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
	/// Sounds indices 0 to 2 are used as random hit sounds, and index 3 as the death sound.
	/// </summary>
	public virtual void PlayAudio(int Index, float Volume)
    {
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
    }

	/// <summary>
	/// Plays on the hitbox's own AudioSource, so it does not replace the clip playing on the boss's
	/// source.
	/// </summary>
	public virtual void PlayAttackAudio(int Index)
    {
        EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
        EnemyAttack.GetComponent<AudioSource>().Play();
    }

	public virtual void PlayEnemyAudio(int Index)
    {
		Foot.GetComponent<AudioSource>().clip = Sounds[Index];
		Foot.GetComponent<AudioSource>().Play();
    }

	/// <summary>
	/// With ByHP it records the defeat in saved data, starts the death clip and hides the boss HUD;
	/// otherwise it destroys the whole object.
	/// </summary>
	public virtual void Remove(bool ByHP)
    {
        if (ByHP)
        {
            Global.GameData.Bosses[ID - 1] = true;

            Animator.SetBool("Attack1", false);
            Animator.SetBool("Attack2", false);
            Animator.SetBool("Death", true);
            Animator.Play("BoneWormDeath", -1, 0);
            Warning.SetActive(false);
            BossHUD.gameObject.SetActive(false);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

	/// <summary>
	/// Pushes the body away from the last attacker with an upward force of 450 and a sideways force
	/// of about 350 to 400. Clearing AttackerPosition makes it act once.
	/// </summary>
	public virtual void ApplyDeathForce()
    {
        if (AttackerPosition != null)
        {
			Rigidbody2D.velocity = Vector2.zero;

			if (AttackerPosition.position.x <= transform.position.x)
            {
                Rigidbody2D.AddForce(new Vector2(Random.Range(350, 400), 450));
            }
            else
            {
                Rigidbody2D.AddForce(new Vector2(Random.Range(-350, -400), 450));
            }

            AttackerPosition = null;
        }
    }

	/// <summary>
	/// Shows the defeat banner and freezes the body. Destroying only this component leaves the
	/// sprite in the scene without behaviour.
	/// </summary>
	public virtual void Death()
    {
		BossDefeated.SetActive(true);

		GetComponent<Collider2D>().enabled = false;
		Rigidbody2D.isKinematic = true;

		Destroy(this);
    }

	/// <summary>
	/// Spawns the spirit and a soul worth Spirits, then rolls the item drops.
	/// </summary>
	public virtual void SpawnSpiritAndSoul()
    {
        GameObject EnemySpiritSpawn = Instantiate(EnemySpirit, transform.position, Quaternion.identity) as GameObject;
		GameObject SoulSpawn = Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity) as GameObject;
        SoulSpawn.GetComponent<Soul>().SoulValue = Spirits;

        SpawnDrops();
    }

	/// <summary>
	/// Walks Items recursively using the Index field, rolling 1 to 100 for each. An item drops when
	/// the roll is at most ItemsDropPerc * PlayerItemDiscovery / 100 + EffectItemDiscovery, so 30,
	/// 150 and 5 give 50. Items must not be empty, and ItemsDropPerc needs an entry for each item.
	/// </summary>
	public virtual void SpawnDrops()
    {
        Perc = (int)Random.Range(1, 100.0f);
        if (Perc <= ((ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100) + Global.GameData.EffectItemDiscovery))
        {
            GameObject PropItemSpawn = Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f , 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity) as GameObject;
        }

        Index++;

        if (Index < Items.Length)
        {
            SpawnDrops();
        }
    }

    // Update is called once per frame
	public virtual void Update () {
        // All behaviour stops once the Death flag is set.
        if (!Animator.GetBool("Death"))
        {
            // During the intro the boss walks left until within 5 units of the player, then plays
            // the entry clip once; after that the boss HUD is kept visible.
            if (BossTriggerScript.StartVideo)
            {
				if (Vector2.Distance(Player.transform.position, transform.position) >= 5.0f)
                {
					Rigidbody2D.velocity = new Vector2(-SPD * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
                }
				else if (!Entry)
                {
					Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
					Animator.Play("BoneWormEntry", -1, 0);
					Entry = true;
                }
            }
            else
            {
				BossHUD.gameObject.SetActive(true);
            }

			// A linecast from a point to itself only tests that point for overlap with the layer
			// mask.
			Grounded = Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));
            WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));

			// Caps falling speed at 17 units per second.
			if (Rigidbody2D.velocity.y < -17)
            {
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, -17);
            }

            SetBurn();
            SetPoison();
            
            //Distance with player
            //for player above and below check (1st Check if Player > boss head and player < boss foot)
            //for any conversation check
            if (Vector2.Distance(Player.transform.position, Foot.position) <= 30
                && Player.transform.position.y <= Foot.position.y + 6
                && Player.transform.position.y > Foot.position.y - 4
                && !Global.DialogActive && !Global.PlayerDeath)
            {
                if (!Attack)
                {
					// A charge starts only on exact zero vertical speed, so never in mid-air.
					if (Rigidbody2D.velocity.y == 0 && Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance && !ChargeAttack)
                    {
                        AttackTime = Random.Range(0.3f, 0.5f);
						Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
                        ChargeAttack = true;
                        FlipX();
                    }
                }
                
                //for attack behaviour check
                if (!Animator.GetBool("Attack1") && !Animator.GetBool("Attack2"))
                {
                    // While no attack is playing it patrols. It walks toward its facing side on
                    // ground and turns around when the ground sensor leaves the floor or the wall
                    // sensor hits ground or a trap.
                    if (Grounded)
                    {
						if (Rigidbody2D.velocity.y == 0)
                        {
							if (transform.localScale.x <= 0)
                            { // move right
								Rigidbody2D.velocity = new Vector2(SPD * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
                            }
                            else
                            { // move left
								Rigidbody2D.velocity = new Vector2(-SPD * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
                            }
                        }
                    }
                    else
                    {
						if (Rigidbody2D.velocity.y == 0)
                        {
							transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                        }
                    }

                    if (WallSensor && Grounded)
                    {
						transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                    }
                }
                
                StartAttack();
                ResetAttack(0.2f);
            } else {
                // Leaving the box drops any charge in progress and hides the warning, but an
                // attack already running continues.
                CountAttack = 0;
                ChargeAttack = false;
                Warning.SetActive(false);
            }
            BossHPBar.SetHP((int)HP, MaxHP);

            // Remove sets the Death flag, so this branch runs for a single frame.
            if (HP <= 0)
            {
                Remove(true);
				PlayAudio(3, GetComponent<AudioDistance>().SetAudio());
            }
        }
	}

	/// <summary>
	/// Each tag has its own check and applies its own damage rules, hit effects and status rolls.
	/// Every hit stores the hitter in AttackerPosition for the death push.
	/// </summary>
	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if (!Animator.GetBool("Death"))
        {

		//if player attack
            if (coll.gameObject.tag == "PlayerAttack")
            {
                // While the player is blinded, half of all strikes miss: an integer roll of 1 to
                // 100 passes at 50 or less.
                if (Global.GameData.Blind)
                {
					if (Random.Range(1, 101) <= 50) {
						GameObject MissBanner = Instantiate(DMGBanner, transform.position, Quaternion.identity) as GameObject;
						MissBanner.GetComponent<Damage>().Miss = true;
						return;
					}
                }

                //poison check
                if (Global.GameData.EffectPoisonAttack)
                {
					// Poison lands on a 20% roll and then needs to pass the resistance roll.
					if (Random.Range(0.0f, 100.0f) <= 20)
					{
						if (Random.Range(0.0f, 100.0f) <= PoisonResistence)
						{

						}
						else
						{
							Poison = true;
						}
					}
                }

                //Main Attack with Escalon
                int TotalPlayerAttack = (int)(Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);
                TotalPlayerAttack = (int)(TotalPlayerAttack + (TotalPlayerAttack * (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) / 100));

                //Crit Chance Check
                if (Random.Range(0.0f, 100.0f) <= (Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance))
                {
                    TotalPlayerAttack = (int)(TotalPlayerAttack + (TotalPlayerAttack * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100));
                }

                //DMG Pierce Check (Only apply to non fire damage)
                if (Random.Range(0.0f, 100.0f) > Global.GameData.EquipPierceChance)
                {
                    TotalPlayerAttack = (int)(TotalPlayerAttack - (TotalPlayerAttack * DMGAbsorb / 100));
                }

                //double check for fire damage
                int TotalPlayerAddional = 0;
                // Fire bonus adds 20% of base attack, so 120 gives 24. Attack-to-fire turns the
                // whole base into fire and zeroes the physical part, so crit and absorb no longer
                // count.
                if (Global.GameData.EffectBonusFireAttack)
                {
                    TotalPlayerAddional += (int)((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100);
                }

                if (Global.GameData.EffectAttackToFire)
                {
                    TotalPlayerAddional += (int)(Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);
                    TotalPlayerAttack = 0;
                }

                // Fire absorb of 20% turns 24 into (int)19.2 = 19.
                TotalPlayerAddional = (int)(TotalPlayerAddional - (TotalPlayerAddional * FireDMGAbsorb / 100));

				PlayAudio(Random.Range(0, 3), 0.5f);

				GameObject DMGBanners = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as GameObject;
                DMGBanners.GetComponent<Damage>().DMG = TotalPlayerAttack + TotalPlayerAddional;

				HP = HP - (TotalPlayerAttack + TotalPlayerAddional);
				StartCoroutine(ChangeColor());

				GameObject HitBanners = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.6f, 0.8f), -0.2f), Quaternion.identity) as GameObject;
                HitBanners.transform.localScale = new Vector2(1.2f, 1.2f);

                if (Global.PlayerStrongAttack)
                {
                    HitBanners.transform.localScale = new Vector2(1.6f, 1.6f);
                }

				Instantiate(Bone, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity);

                // Blood shows for purely physical hits; any fire part shows fire instead and gives
                // a 15% burn chance, subject to resistance.
                if (TotalPlayerAddional == 0)
                {
					GameObject BloodBanners = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as GameObject;
					BloodBanners.transform.parent = transform;
					BloodBanners.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                }
                else
                {
					GameObject BloodBanners = Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as GameObject;
					BloodBanners.transform.parent = transform;

                    //Burn Check
                    if (Random.Range(0.0f, 100.0f) <= 15)
                    {
                        //burn resistence
                        if (Random.Range(0.0f, 100.0f) <= BurnResistence) { } else { Burn = true; }
                    }
                }

				AttackerPosition = Player.transform;
                
				StartCoroutine(BossHPBar.ShowEffect());

                //life steal from equip
                if (Random.Range(0.0f, 100.0f) <= (Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack))
                {
                    // Drain returns 10% of the total damage dealt, so a 157 hit restores 15 HP
                    // with integer division.
                    Global.GameData.PlayerCurrHP = Global.GameData.PlayerCurrHP + ((10 * (TotalPlayerAttack + TotalPlayerAddional)) / 100);
                    PlayerHUD.SendMessage("HPBarLight");
                }

                if (Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSPDrainChance)
                {
                    Global.GameData.PlayerCurrSP = Global.GameData.PlayerCurrSP + ((10 * Global.GameData.PlayerMaxSP) / 100);
                    PlayerHUD.SendMessage("SPBarLight");
                }

                if (Random.Range(0.0f, 100.0f) <= Global.GameData.EquipENDrainChance)
                {
                    Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerCurrEnergy + 25;
                    PlayerHUD.SendMessage("ENBarLight");
                }

                // Spirit drain spawns a half-size soul worth 10% of Spirits, capped at 5000.
                if (Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSpiritDrainChance)
                {
                    int RewardSpirit = 0;

					GameObject SoulSpawn = Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity) as GameObject;
					SoulSpawn.transform.localScale = new Vector2(0.5f, 0.5f);

                    RewardSpirit = (10 * Spirits / 100);

                    //Max Spirit is 5000
                    if (RewardSpirit > 5000)
                    {
                        RewardSpirit = 5000;
                    }
                    SoulSpawn.GetComponent<Soul>().SoulValue = (int)RewardSpirit;
                }
            }

            // Skill hits skip miss, crit and pierce, always take the absorb and scale by
            // SkillATKBonus. Poison and burn need only the resistance roll, with no extra chance
            // roll.
            if (coll.gameObject.tag == "PlayerSkillAttack")
            {
                PlayerSkillAttack PSkillAttack = null;
                PSkillAttack = coll.gameObject.GetComponent<PlayerSkillAttack>();

                //poison check
                if (PSkillAttack.Poison)
                {
					if (Random.Range(0.0f, 100.0f) <= PoisonResistence) { } else { Poison = true; }
                }

                //Boss HP Effect
				StartCoroutine(BossHPBar.ShowEffect());
				
				//Main Attack with Escalon
				int TotalPlayerAttack = 0;
				TotalPlayerAttack = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				GameObject HitBanners = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity) as GameObject;
				HitBanners.transform.localScale = new Vector2(1.2f, 1.2f);
				Instantiate(Bone, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity);

				//normal attack
				if (!PSkillAttack.Fire)
                {
                    // The attack bonus and malus count only for non-fire skills; a fire skill
                    // starts from base plus the fire bonus.
                    TotalPlayerAttack = (int)(TotalPlayerAttack + (TotalPlayerAttack * (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) / 100));
					TotalPlayerAttack = (int)(TotalPlayerAttack * PSkillAttack.SkillATKBonus);

					TotalPlayerAttack = (int)(TotalPlayerAttack - (TotalPlayerAttack * DMGAbsorb / 100));

					GameObject BloodBanners = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as GameObject;
					BloodBanners.transform.parent = transform;
					BloodBanners.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
				}
				else
                {
                    int TotalPlayerAddional = 0;
                    if (Global.GameData.EffectBonusFireAttack)
                    {
                        TotalPlayerAddional += (int)((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100);
                    }
                    
					TotalPlayerAttack = (int)(TotalPlayerAttack + TotalPlayerAddional);
                    TotalPlayerAttack = (int)(TotalPlayerAttack * PSkillAttack.SkillATKBonus);

                    TotalPlayerAttack = (int)(TotalPlayerAttack - (TotalPlayerAttack * FireDMGAbsorb / 100));

					GameObject BloodBanners = Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as GameObject;
					BloodBanners.transform.parent = transform;

					//Burn Check
                    if (Random.Range(0.0f, 100.0f) <= BurnResistence)
                    {
                        //burn resistence
                    }
                    else
                    {
                        Burn = true;
                    }
                }

				//Create DMG Banner
				GameObject DMGBanners = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as GameObject;
                DMGBanners.GetComponent<Damage>().DMG = TotalPlayerAttack;

				HP = HP - (TotalPlayerAttack);
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), 0.5f);

                AttackerPosition = coll.transform;
            }

            // Illusion hits use their own DMG value and absorb by type. They keep the 15% burn and
            // 20% poison chance rolls, and blood flies from the illusion's position.
            if (coll.gameObject.tag == "IllusionAttack")
            {
			
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), 0.5f);
                IllusionAttack IIAttack = coll.transform.GetComponent<IllusionAttack>();
				StartCoroutine(BossHPBar.ShowEffect());
				GameObject HitBanners = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.6f, 0.8f), -0.2f), Quaternion.identity) as GameObject;
                HitBanners.transform.localScale = new Vector2(1.2f, 1.2f);
				Instantiate(Bone, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity);

                int TotalPlayerAttack = IIAttack.DMG;
                if (!IIAttack.Fire)
                {
					GameObject BloodBanners = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as GameObject;
					BloodBanners.transform.parent = transform;
					BloodBanners.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));

					TotalPlayerAttack = (int)(TotalPlayerAttack - (TotalPlayerAttack * DMGAbsorb / 100));
				}
                else
                {
                    TotalPlayerAttack = (int)(TotalPlayerAttack - (TotalPlayerAttack * FireDMGAbsorb / 100));

                    //Burn Check
                    if (Random.Range(0.0f, 100.0f) <= 15)
                    {
                        //burn resistence
                        if (Random.Range(0.0f, 100.0f) <= BurnResistence) { } else { Burn = true; }
                    }
                }

                //poison check
                if (IIAttack.Poison)
                {
					if (Random.Range(0.0f, 100.0f) <= 20)
					{
						if (Random.Range(0.0f, 100.0f) <= PoisonResistence)
						{

						}
						else
						{
							Poison = true;
						}
					}
                }

				GameObject DMGBanners = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as GameObject;
                DMGBanners.GetComponent<Damage>().DMG = TotalPlayerAttack;

				HP = HP - (TotalPlayerAttack);

				AttackerPosition = coll.transform;
            }
            
            // Thrown items apply the item's damage with the matching absorb; fire and poison need
            // only the resistance roll.
            if (coll.gameObject.tag == "Item")
            {
                ConsumableItems consumable = coll.gameObject.GetComponent<ConsumableItems>();
                int TotalAttack = 0;

				StartCoroutine(BossHPBar.ShowEffect());

				TotalAttack = consumable.DMG;
                
                if (!consumable.Fire)
                {
                    TotalAttack = (int)(TotalAttack - (TotalAttack * DMGAbsorb / 100));
                }
                else
                {
                    TotalAttack = (int)(TotalAttack - (TotalAttack * FireDMGAbsorb / 100));

                    //Burn Check
                    if (Random.Range(0.0f, 100.0f) <= BurnResistence)
                    {
                    }
                    else
                    {
                        Burn = true;
                    }
                }

                //poison check
                if (consumable.Poison)
                {
					if (Random.Range(0.0f, 100.0f) <= PoisonResistence)
					{
						
					}
					else
					{
						Poison = true;
					}
                }

				GameObject DMGBanners = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as GameObject;
                DMGBanners.GetComponent<Damage>().DMG = TotalAttack;
				HP = HP - (TotalAttack);
				PlayAudio(Random.Range(0, 3), 0.5f);
				StartCoroutine(ChangeColor());

                AttackerPosition = coll.transform;
            }

            //Spike Trap
            if (coll.gameObject.tag == "Trap")
            {
                // Traps ignore absorb and deal 5% of max HP, so 4000 gives 200. The trap must have
                // a child named Center, used as the knockback origin.
                int TotalAttack = (int)MaxHP * 5 / 100;

				GameObject DMGBanners = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as GameObject;
                DMGBanners.GetComponent<Damage>().DMG = TotalAttack;

				HP = HP - (TotalAttack);
				StartCoroutine(BossHPBar.ShowEffect());
				AttackerPosition = coll.transform.Find("Center");
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0, 3), 0.5f);

				GameObject BloodBanners = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as GameObject;
				BloodBanners.transform.parent = transform;
				BloodBanners.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));

			}

            // Zeroing HP lets the next Update run the normal death path, and the kinematic body
            // stops falling.
            if (coll.gameObject.tag == "DeathTerrian")
            {
                HP = 0;
				Rigidbody2D.isKinematic = true;
            }
        }
	}
}
