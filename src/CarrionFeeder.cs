/*
 * Drives one ground-bound melee enemy. Each frame, Update samples ground and wall sensors and
 * ticks poison and burn. It then either chases and attacks the player, when both stand on the same
 * ground collider within range, or walks back to a randomized point near that platform's centre.
 * Attacks run as a small state machine across StartAttack, EndAttack and ResetAttack, with the
 * Attack, ChargeAttack, IsInAttack and IsEndAttack flags gating one another. OnTriggerEnter2D
 * turns incoming hits into HP loss from the shared GlobalVar game data and this enemy's absorb and
 * resistance values. At zero HP, Remove(true) records the kill and switches the Animator into its
 * death state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CarrionFeeder : MonoBehaviour
{
    GlobalVar Global;
    GameObject Player;
    Transform Ground, Evade, Wall;
    GameObject Warning, EnemyAttack;
    Transform Foot;
    Transform HUD;
    EnemyHUD HUDHP;
    /// <summary>
    /// One-based slot of this enemy in Global.GameData.Enemys; Start and Remove both read index ID
    /// - 1, so 0 would fall outside the array.
    /// </summary>
    public int ID;
    public GameObject DMGBanner;
    public GameObject Soul, EnemySpirit, HitEffect, Blood, Flesh, Fire, PlayerHUD;
    GameObject PoisonEffect, BurnEffect;

    Rigidbody2D Rigidbody2D;
    Animator Animator;

    /// <summary>
    /// Refreshed at the top of each living Update: Grounded and WallSensor test the Ground and Wall
    /// child points, and DeepGrounded tests a 2-unit line downward from Ground.
    /// </summary>
    bool Grounded, WallSensor, DeepGrounded;
    /// <summary>
    /// Ground collider last stood on. It is compared with the player's ground to decide whether to
    /// chase, and its bounds centre is where the enemy walks back to.
    /// </summary>
    RaycastHit2D GroundInfo;

    /// <summary>
    /// Player distance below which a charge begins. It is re-rolled between 2 and 3 units in Start
    /// and after each attack, so the trigger range varies.
    /// </summary>
    float AttackDistance;
    /// <summary>
    /// Attack blocks a new charge until ResetAttack clears it. IsInAttack is cleared earlier and
    /// only stops facing changes and the walk back.
    /// </summary>
    bool Attack, IsInAttack;
    /// <summary>
    /// RandomAttack picks the move in StartAttack (1 to 10, since the int maximum is exclusive).
    /// StunCycle counts CountStunCycle calls while stunned.
    /// </summary>
    int RandomAttack, StunCycle;
    bool Stun;

    //Stats
    public int LV = 1;
    public int HP;
    /// <summary>
    /// Copied from HP in Start after SetGrowth, so it is the levelled maximum used by Respawn, the
    /// HP bar and trap damage.
    /// </summary>
    int MaxHP;
    public int DMG = 100, EnergyDMG = 30;
    public float DMGAbsorb = 30, FireDMGAbsorb = 20;
    public float PoisonResistence, BurnResistence;
    public int Spirits;
    public int StabilityBreaker;
    float SPD;

    bool Poison, Burn;
    /// <summary>
    /// PoisonCount and BurnCount add up seconds toward the next one-second tick. PoisonSec and
    /// BurnSec count ticks already dealt.
    /// </summary>
    float PoisonCount, BurnCount;
    int PoisonSec, BurnSec;

    //Drops
    public GameObject[] Items;
    /// <summary>
    /// Read in parallel with Items by SpawnDrops: entry i is the percent chance for Items[i], so
    /// this list needs at least as many entries as Items.
    /// </summary>
    public List<int> ItemsDropPerc = new List<int>();
    /// <summary>
    /// Index is the cursor SpawnDrops advances through Items. Remove(true) resets it to 0 so drops
    /// start from the first item.
    /// </summary>
    int Index, Perc;

    public AudioClip[] Sounds;

    /// <summary>
    /// Spawn point captured in Start, restored by Respawn.
    /// </summary>
    Vector3 StartPos;

    //Movement
    bool ChargeAttack;
    /// <summary>
    /// CountAttack counts charge time up to AttackTime. CountEndAttack counts time since EndAttack,
    /// measured against ResetAttackTime.
    /// </summary>
    float CountAttack, AttackTime, CountEndAttack, ResetAttackTime;
    bool IsEndAttack;

    /// <summary>
    /// When set, ApplyDeathForce uses it to knock the body away from that position, then clears it
    /// so the push happens once.
    /// </summary>
    Transform AttackerPosition;
    bool ActiveReturnBack;
    /// <summary>
    /// Horizontal offset, between -1.5 and 1.5 units, added to the platform centre when returning.
    /// It keeps several enemies from stacking on one spot.
    /// </summary>
    float RandPosX;

    public void Start()
    {
        // Both lookups are by scene object name, so a GlobalVar object and a Player object must
        // exist when Start runs.
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        Player = GameObject.Find("Player");

        //Sensores
        AttackDistance = Random.Range(2f, 3f);
        Ground = transform.Find("Ground");
        Wall = transform.Find("Wall");
        // These child objects are found by exact name; a missing child makes the matching
        // .gameObject access throw.
        Warning = transform.Find("Warning").gameObject;
        EnemyAttack = transform.Find("EnemyAttack").gameObject;
        Foot = transform.Find("Foot");
        PoisonEffect = transform.Find("PoisonEffect").gameObject;
        BurnEffect = transform.Find("BurnEffect").gameObject;

        //Inicialização de Componentes
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();

        //Calculando Growth
        SetGrowth();

        //Definindo Danos
        EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
        EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
        EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;

        ////Movimentação
        SPD = Random.Range(2.4f, 3f);
        RandPosX = Random.Range(-1.5f, 1.5f);

        ////Ações
        StartPos = transform.position;
        MaxHP = HP;

        ////HUD
        HUD = transform.Find("HUD");
        HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
        // The player HUD is found under the main camera. Hits that drain HP, SP or energy send it
        // messages to flash the matching bar.
        PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;

        ////Attack
        RandomAttack = Random.Range(1, 11); //1-10

        // The first cooldown range (0.7 to 1.1 s) differs from the 0.8 to 1.3 s re-roll in
        // ResetAttack.
        ResetAttackTime = Random.Range(0.7f, 1.1f);

        // An enemy already marked killed in saved data is deactivated at once, without the death
        // sequence.
        if (Global.GameData.Enemys[ID - 1])
            Remove(false);
    }

    /// <summary>
    /// Scales HP, DMG and Spirits linearly with LV using integer percentages; at level 1 the base
    /// values are kept. With HP 1000, DMG 100, Spirits 500 and LV 3: HP gains 1000*1/100*3 = 30 to
    /// 1030, DMG gains 2*3 = 6 to 106, and Spirits gains 60*3 = 180 to 680.
    /// </summary>
    public void SetGrowth()
    {
        if (LV != 1)
        {
            HP += (HP * 1 / 100) * LV;
            DMG += (DMG * 2 / 100) * LV;
            Spirits += (Spirits * 12 / 100) * LV;
        }
    }

    /// <summary>
    /// Run every frame from Update while the player is in range. It waits out the random AttackTime
    /// set when the charge began, then commits to an attack: it stops movement, picks an animation,
    /// shows the warning for 0.3 s and sets Attack and IsInAttack. Those flags hold off another
    /// charge until ResetAttack clears them.
    /// </summary>
    public void StartAttack()
    {
        if (ChargeAttack && !Stun && !Attack)
        {
            CountAttack += Time.deltaTime;
            if (CountAttack >= AttackTime && Animator.GetBool("Death") == false)
            {
                Rigidbody2D.velocity = Vector2.zero;
                // RandomAttack 6 to 10 picks Attack1. 1 to 5 picks the Attack2 lunge, unless a
                // wall is already sensed ahead, in which case Attack1 is used.
                if (RandomAttack >= 6)
                    Animator.SetBool("Attack1", true);
                else if (!WallSensor)
                    Animator.SetBool("Attack2", true);
                else
                    Animator.SetBool("Attack1", true);

                Warning.SetActive(true);
                CountAttack = 0;
                ChargeAttack = false;
                IsInAttack = true;
                Attack = true;
                StartCoroutine(RemoveWarning());
            }
        }
    }

    public IEnumerator RemoveWarning()
    {
        yield return new WaitForSeconds(0.3f);
        Warning.SetActive(false);
    }

    /// <summary>
    /// Sets a horizontal lunge speed from facing: scale x of 1 faces left, so velocity is negative.
    /// With Index 1 and a 0.02 s fixed step the speed is 275*0.02 = 5.5 units per second. Nothing
    /// happens while airborne.
    /// </summary>
    public void StartSpeedAttack(float Index)
    {
        if (Grounded)
        {
            // Zeroes x first so the lunge replaces, rather than adds to, any current horizontal
            // speed.
            Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
            if (transform.localScale.x == 1)
            {
                Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + (-275) * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
            }
            else
            {
                Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
            }
        }
    }

    public void StartJump(int Value)
    {
        Rigidbody2D.AddForce(new Vector2(0, Value));
    }

    public void StopSpeedAttack()
    {
        Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
    }

    /// <summary>
    /// Clears both attack animations, re-rolls the next attack's range and type, and starts the
    /// cooldown that ResetAttack measures from here.
    /// </summary>
    public void EndAttack()
    {
        Animator.SetBool("Attack1", false);
        Animator.SetBool("Attack2", false);
        AttackDistance = Random.Range(2f, 3f);
        RandomAttack = Random.Range(1, 11);
        CountEndAttack = 0;
        IsEndAttack = true;
    }

    /// <summary>
    /// Run every Update with Time1 = 0.2. After EndAttack, IsInAttack drops once Time1 seconds
    /// pass, which lets the enemy turn and walk again. Attack drops later, at ResetAttackTime,
    /// which allows the next charge. If Time1 exceeded ResetAttackTime, both would clear on the
    /// same frame.
    /// </summary>
    public void ResetAttack(float Time1)
    {
        if (IsEndAttack)
        {
            CountEndAttack += Time.deltaTime;
            if (CountEndAttack >= Time1)
                IsInAttack = false;
            if (CountEndAttack >= ResetAttackTime)
            {
                Attack = false;
                ResetAttackTime = Random.Range(0.8f, 1.3f);
                IsEndAttack = false;
            }
        }
    }

    /// <summary>
    /// An Attack2 lunge that runs into a wall stuns the enemy. The Stun check keeps the animation
    /// and sound from restarting on every frame the wall stays sensed.
    /// </summary>
    public void StunByWallHit()
    {
        if (Animator.GetBool("Attack2") && WallSensor && !Stun)
        {
            Animator.Play("CarrionFeederStun", -1, 0);
            PlayAudio(Random.Range(0, 3), 0.8f);
            Stun = true;
        }
    }

    /// <summary>
    /// Ends the stun on the fourth call: it returns to idle and calls EndAttack so the attack
    /// cooldown begins. StunCycle goes back to 0 for the next stun.
    /// </summary>
    public void CountStunCycle()
    {
        StunCycle++;
        if (StunCycle >= 4)
        {
            Animator.Play("CarrionFeederIdle", -1, 0);
            EndAttack();
            Stun = false;
            StunCycle = 0;
        }
    }

    /// <summary>
    /// Clears Stun without resetting StunCycle or the attack flags, unlike the end of
    /// CountStunCycle.
    /// </summary>
    public void EndStun()
    {
        Stun = false;
    }

    /// <summary>
    /// Faces the player using the same sign rule as StartSpeedAttack: scale x of 1 when the player
    /// is to the left, -1 otherwise.
    /// </summary>
    public void FlipX()
    {
        if (Player.transform.position.x < transform.position.x)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
        }
    }

    /// <summary>
    /// Tints the sprite red for 0.15 s as hit feedback, then sets it back to white.
    /// </summary>
    public IEnumerator ChangeColor()
    {
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
        yield return new WaitForSeconds(0.15f);
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Called each Update. While poisoned it deals 20 HP per full second and ends after 30 ticks,
    /// 600 HP in all. Poison applied again while active does not reset PoisonSec, so it does not
    /// extend the duration.
    /// </summary>
    public void SetPoison()
    {
        if (Poison)
        {
            PoisonCount += Time.deltaTime;
            if (PoisonCount >= 1)
            {
                HP -= 20;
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
    /// Like SetPoison but stronger and shorter: 50 HP per second for 15 ticks, 750 HP in all.
    /// </summary>
    public void SetBurn()
    {
        if (Burn)
        {
            BurnCount += Time.deltaTime;
            if (BurnCount >= 1)
            {
                HP -= 50;
                BurnSec++;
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
    /// Shares this object's single AudioSource, so a new sound cuts off the one playing. Index must
    /// be valid for Sounds; hits use 0 to 2 and death uses 5.
    /// </summary>
    public void PlayAudio(int Index, float Volume)
    {
        GetComponent<AudioSource>().volume = Volume;
        GetComponent<AudioSource>().clip = Sounds[Index];
        GetComponent<AudioSource>().Play();
    }

    public void PlayAttackAudio(int Index)
    {
        EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
        EnemyAttack.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Re-enables the collider and physics only when the enemy died, since Death() disabled them.
    /// It then restores the spawn position and the levelled full HP.
    /// </summary>
    public void Respawn()
    {
        if (Animator.GetBool("Death"))
        {
            GetComponent<Collider2D>().enabled = true;
            Rigidbody2D.isKinematic = false;
            Animator.SetBool("Death", false);
        }
        transform.position = StartPos;
        HP = MaxHP;
    }

    /// <summary>
    /// With false it just deactivates the object, which Start uses for enemies already killed. With
    /// true it records the kill in Global.GameData, clears every status and attack flag, and plays
    /// the death animation. Setting the Death bool is what makes Update and OnTriggerEnter2D ignore
    /// the enemy from then on.
    /// </summary>
    public void Remove(bool ByHP)
    {
        if (!ByHP)
            gameObject.SetActive(false);
        else
        {
            Global.GameData.Enemys[ID - 1] = true;

            BurnSec = 0;
            BurnCount = 0;
            Burn = false;

            PoisonSec = 0;
            PoisonCount = 0;
            Poison = false;

            // Resets the drop cursor so SpawnDrops walks Items from the start.
            Index = 0;
            Attack = false;
            ChargeAttack = false;
            IsInAttack = false;
            IsEndAttack = false;
            Stun = false;
            Animator.SetBool("Move", false);
            Animator.SetBool("Attack1", false);
            Animator.SetBool("Attack2", false);
            Animator.SetBool("Death", true);
            Animator.Play("CarrionFeederDeath", -1, 0);
            Warning.SetActive(false);

            Global.GameData.CarrionFeederDeathCount++;
        }
    }

    /// <summary>
    /// Stops the body, then pushes it away from the last attacker: rightward when the attacker is
    /// on its left or level with it, leftward otherwise, always with 450 upward.
    /// </summary>
    public void ApplyDeathForce()
    {
        if (AttackerPosition != null)
        {
            Rigidbody2D.velocity = new Vector2 { x = 0, y = 0 };
            if (AttackerPosition.position.x <= transform.position.x)
                Rigidbody2D.AddForce(new Vector2(Random.Range(350, 400), 450));
            else
                Rigidbody2D.AddForce(new Vector2(Random.Range(-350, -400), 450));
            AttackerPosition = null;
        }
    }

    /// <summary>
    /// Turns off collisions and physics so the corpse stays put. Respawn reverses both.
    /// </summary>
    public void Death()
    {
        GetComponent<Collider2D>().enabled = false;
        Rigidbody2D.isKinematic = true;
    }

    /// <summary>
    /// Spawns the spirit effect and a soul worth this enemy's levelled Spirits, then rolls the item
    /// drops.
    /// </summary>
    public void SpawnSpiritAndSoul()
    {
        Instantiate(EnemySpirit, transform.position, Quaternion.identity);

        GameObject SoulBody = Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
        SoulBody.GetComponent<Soul>().SoulValue = Spirits;

        SpawnDrops();
    }

    /// <summary>
    /// Walks Items recursively, one call per item, rolling each drop on its own. Chance is the
    /// item's percent times PlayerItemDiscovery percent, plus EffectItemDiscovery. With 20 and 150
    /// the base is 30; with 5 added it is 35, so a Perc roll of 1 to 35 drops it.
    /// </summary>
    public void SpawnDrops()
    {
        Perc = (int)Random.Range(1f, 100f);
        if (Perc <= (ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100) + Global.GameData.EffectItemDiscovery)
        {
            GameObject ItemB = Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
        }

        Index++;
        if (Index < Items.Length)
            SpawnDrops();
    }

    /// <summary>
    /// Per-frame AI, skipped entirely once the Death animator bool is set. Order matters: sensors
    /// first, then velocity damping and status ticks, then chase or return, then attack cooldown,
    /// then HP bar and the death check.
    /// </summary>
    public void Update()
    {
        if (!Animator.GetBool("Death"))
        {
            // Start and end are the same point, so this samples only the Ground child's position
            // against the Ground layer.
            Grounded = Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));
            WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));
            DeepGrounded = Physics2D.Linecast(Ground.position, new Vector3(Ground.position.x, Ground.position.y - 2), 1 << LayerMask.NameToLayer("Ground"));

            // Horizontal velocity is zeroed every frame except during Attack1, during stun, or
            // during Attack2 with ground within 2 units below. That lets a lunge carry momentum
            // but stops it at a ledge.
            if (!Stun && !Animator.GetBool("Attack1"))
                if (!Animator.GetBool("Attack2") || !DeepGrounded)
                {
                    Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
                }

            // Caps falling speed at 12 units per second.
            if (Rigidbody2D.velocity.y < -12)
            {
                Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, -12);
            }

            StunByWallHit();
            SetBurn();
            SetPoison();

            // The platform is remembered only when grounded outside a lunge. A mid-lunge reading
            // cannot then replace the platform used to match the player and to return.
            if (Grounded && !Animator.GetBool("Attack2"))
                GroundInfo = Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));

            // Engages only when the player is within 15 units of Foot, within 5 units above or
            // below it, no dialog is open, the player is alive, and both stand on the same ground
            // collider.
            if (Vector2.Distance(Player.transform.position, Foot.position) <= 15 && Player.transform.position.y <= Foot.position.y + 5 && Player.transform.position.y > Foot.position.y - 5 && !Global.DialogActive && !Global.PlayerDeath && Global.GroundInfo.collider == GroundInfo.collider)
            {
                // Arms the walk back, so leaving the engage zone later sends the enemy back toward
                // the platform centre.
                ActiveReturnBack = true;

                // Frente Comportamentos
                if (!Attack && !Stun)
                    if (Rigidbody2D.velocity.y == 0 && Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance && !ChargeAttack)
                    {
                        Animator.SetBool("Move", false);
                        AttackTime = Random.Range(0.2f, 0.4f);

                        FlipX();

                        ChargeAttack = true;
                    }

                // Tras Comportamentos
                if (!Stun)
                {
                    // Chases along x only, keeping its own height and depth. The chase stops at
                    // walls, in the air, and while charging or attacking.
                    if (Grounded && !WallSensor && !Attack && !ChargeAttack)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.transform.position.x, transform.position.y, transform.position.z), SPD * Time.deltaTime);
                        if (transform.position != new Vector3(Player.transform.position.x, transform.position.y, transform.position.z))
                            Animator.SetBool("Move", true);
                        else
                            Animator.SetBool("Move", false);
                    }
                    else
                        Animator.SetBool("Move", false);

                    // Keeps facing the player between attacks, but not during the IsInAttack
                    // window, so a lunge keeps its direction.
                    if (Rigidbody2D.velocity.y == 0 && !IsInAttack)
                        FlipX();
                }

                StartAttack();
            }
            else
            {
                // Out of range: walk back toward the platform centre plus RandPosX. Once there,
                // Move is turned off, the enemy faces the player, and ActiveReturnBack drops until
                // the next engagement.
                if (GroundInfo.collider != null && !IsInAttack && ActiveReturnBack && !Global.DialogActive)
                {
                    if (transform.position != new Vector3(GroundInfo.collider.bounds.center.x + RandPosX, transform.position.y, transform.position.z) && !WallSensor)
                    {
                        if (transform.position.x <= GroundInfo.collider.bounds.center.x + RandPosX)
                        {
                            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
                        }
                        else
                        {
                            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
                        }

                        if (Grounded && !WallSensor)
                        {
                            transform.position = Vector3.MoveTowards(transform.position, new Vector3(GroundInfo.collider.bounds.center.x + RandPosX, transform.position.y, transform.position.z), SPD * Time.deltaTime);
                            Animator.SetBool("Move", true);
                        }
                    }
                    else
                    {
                        if (Animator.GetBool("Move"))
                        {
                            FlipX();
                            ActiveReturnBack = false;
                            Animator.SetBool("Move", false);
                        }
                    }
                }

                // Leaving the engage zone cancels any charge in progress and hides the warning.
                CountAttack = 0;
                ChargeAttack = false;
                Warning.SetActive(false);
            }

            // Called whether or not the player is in range, so the attack cooldown keeps running
            // while the enemy walks back.
            ResetAttack(0.2f);

            if (!Global.PlayerDeath)
            {
                HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
            }
            else
            {
                HUD.gameObject.SetActive(false);
            }

            // Death check after all of this frame's HP changes. Remove(true) sets the Death bool,
            // so this runs once; the death sound uses volume from AudioDistance.
            if (HP <= 0)
            {
                Remove(true);

                PlayAudio(5, GetComponent<AudioDistance>().SetAudio());
            }
        }
    }

    /// <summary>
    /// Each tag is checked in turn, not in an if-else chain. Every branch subtracts damage from HP
    /// directly; death itself is handled by the next Update's HP check.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (!Animator.GetBool("Death"))
        {
            //Player Attack
            if (coll.gameObject.tag == "PlayerAttack")
            {
                // Player blindness makes half of melee hits (roll 1 to 100, miss on 50 or less)
                // show a miss banner and do nothing else.
                if (Global.GameData.Blind && Random.Range(1, 100 + 1) <= 50)
                {
                    GameObject MissBlock = Instantiate(DMGBanner, transform.position, Quaternion.identity);
                    MissBlock.GetComponent<Damage>().Miss = true;
                    return;
                }

                // Needs two rolls to poison: a 20% chance, then a roll above PoisonResistence.
                // With resistence 40, 60% of eligible hits poison.
                if (Global.GameData.EffectPoisonAttack && Random.Range((float)0, (float)100) <= 20 && Random.Range((float)0, (float)100) > PoisonResistence)
                    Poison = true;

                int DMGCount = 0;
                //Add Bonus Attack
                DMGCount = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;

                //Add Effect Bonus Attack
                DMGCount += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMGCount / 100);

                //Critical Damage
                if (Random.Range((float)0, (float)100) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance)
                {
                    DMGCount = (int)(DMGCount + DMGCount * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
                }

                //Damage Calculation
                if (Random.Range((float)0, (float)100) > Global.GameData.EquipPierceChance)
                {
                    // Physical absorb applies unless the pierce roll succeeds. For example, 100
                    // damage with DMGAbsorb 30 becomes 100 - 30 = 70.
                    DMGCount = (int)(DMGCount - DMGCount * DMGAbsorb / 100);
                }

                int FireDMGCount = 0;

                if (Global.GameData.EffectBonusFireAttack)
                    FireDMGCount += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100;

                if (Global.GameData.EffectAttackToFire)
                {
                    // Converting attack to fire moves the raw attack into fire damage and drops
                    // the physical part, so crit and physical absorb no longer count.
                    FireDMGCount += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                    DMGCount = 0;
                }

                // Fire damage loses FireDMGAbsorb percent; with 20, 20 fire becomes 16.
                FireDMGCount = (int)(FireDMGCount - FireDMGAbsorb * FireDMGCount / 100);

                PlayAudio(Random.Range(0, 3), 0.5f);

                GameObject DMGBlock = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMGBlock.GetComponent<Damage>().DMG = DMGCount + FireDMGCount;

                HP -= (DMGCount + FireDMGCount);
                StartCoroutine(ChangeColor());

                GameObject Hit = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
                Hit.transform.localScale = new Vector2(1.2f, 1.2f);

                if (Global.PlayerStrongAttack)
                    Hit.transform.localScale = new Vector2(1.6f, 1.6f);

                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);

                // Any fire damage shows fire instead of blood, and only then can the hit cause
                // burn (15% chance, then beat BurnResistence).
                if (FireDMGCount == 0)
                {
                    GameObject BloodObject = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    BloodObject.transform.parent = transform;
                    BloodObject.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                }
                else
                {
                    GameObject FireObject = Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    FireObject.transform.parent = transform;
                    if (Random.Range((float)0, (float)100) <= 15 && Random.Range((float)0, (float)100) > BurnResistence)
                        Burn = true;
                }

                if (Random.Range((float)0, (float)100) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack)
                {
                    // HP drain returns 10% of the total damage this hit dealt; for 86 damage that
                    // is 8.
                    Global.GameData.PlayerCurrHP += (int)(10 * (DMGCount + FireDMGCount) / 100);
                    PlayerHUD.SendMessage("HPBarLight");
                }

                if (Random.Range((float)0, (float)100) <= Global.GameData.EquipSPDrainChance)
                {
                    // SP drain restores 10% of the player's maximum SP, not of damage dealt.
                    Global.GameData.PlayerCurrSP += (int)(10 * Global.GameData.PlayerMaxSP / 100);
                    PlayerHUD.SendMessage("SPBarLight");
                }

                if (Random.Range((float)0, (float)100) <= Global.GameData.EquipENDrainChance)
                {
                    Global.GameData.PlayerCurrEnergy += 25;
                    PlayerHUD.SendMessage("ENBarLight");
                }

                if (Random.Range((float)0, (float)100) <= Global.GameData.EquipSpiritDrainChance)
                {
                    int SpiritReturn = 0;
                    GameObject SoulBody = Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
                    SoulBody.transform.localScale = new Vector2(0.5f, 0.5f);
                    // The spirit drain soul is worth 10% of this enemy's Spirits, capped at 5000,
                    // and spawns at half size.
                    SpiritReturn = (int)(10 * Spirits / 100);
                    if (SpiritReturn > 5000)
                        SpiritReturn = 5000;
                    SoulBody.GetComponent<Soul>().SoulValue = SpiritReturn;
                }
            }

            //Player Skill Attack
            if (coll.gameObject.tag == "PlayerSkillAttack")
            {
                // Skill hits have no miss or crit roll. SkillATKBonus scales the damage after the
                // effect bonus and before absorb.
                PlayerSkillAttack SkillAttack = null;
                SkillAttack = coll.gameObject.GetComponent<PlayerSkillAttack>();

                if (SkillAttack.Poison && Random.Range((float)0, (float)100) > PoisonResistence)
                    Poison = true;

                int DMGCount = 0;

                //Add Bonus Attack
                DMGCount = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;

                GameObject Hit = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
                Hit.transform.localScale = new Vector2(1.2f, 1.2f);
                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);

                //Damage Calculation
                if (!SkillAttack.Fire)
                {
                    DMGCount += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMGCount / 100);
                    DMGCount = (int)(DMGCount * SkillAttack.SkillATKBonus);
                    DMGCount = (int)(DMGCount - DMGCount * DMGAbsorb / 100);

                    GameObject BloodObject = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    BloodObject.transform.parent = transform;
                    BloodObject.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                }
                else
                {
                    // A fire skill skips the effect attack modifier, adds the 20% fire bonus, uses
                    // fire absorb, and burns on any roll above BurnResistence, with no 15% gate.
                    if (Global.GameData.EffectBonusFireAttack)
                        DMGCount += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100;
                    DMGCount = (int)(DMGCount * SkillAttack.SkillATKBonus);
                    DMGCount = (int)(DMGCount - FireDMGAbsorb * DMGCount / 100);

                    GameObject FireObject = Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    FireObject.transform.parent = transform;
                    if (Random.Range((float)0, (float)100) > BurnResistence)
                        Burn = true;
                }

                GameObject DMGBlock = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMGBlock.GetComponent<Damage>().DMG = DMGCount;

                HP -= DMGCount;
                StartCoroutine(ChangeColor());

                PlayAudio(Random.Range(0, 3), 0.5f);
            }

            //Illusion Attack
            if (coll.gameObject.tag == "IllusionAttack")
            {
                StartCoroutine(ChangeColor());
                PlayAudio(Random.Range(0, 3), 0.5f);

                IllusionAttack IllusionAttack = coll.transform.GetComponent<IllusionAttack>();

                // Illusion hits take their damage as-is from the IllusionAttack component and
                // apply only this enemy's absorb for the hit's element.
                int DMGCount = IllusionAttack.DMG;

                GameObject Hit = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
                Hit.transform.localScale = new Vector2(1.2f, 1.2f);
                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);

                if (!IllusionAttack.Fire)
                {
                    GameObject BloodObject = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    BloodObject.transform.parent = transform;
                    BloodObject.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                    DMGCount = (int)(DMGCount - DMGCount * DMGAbsorb / 100);
                }
                else
                {
                    DMGCount = (int)(DMGCount - DMGCount * FireDMGAbsorb / 100);
                    if (Random.Range((float)0, (float)100) <= 15 && Random.Range((float)0, (float)100) > BurnResistence)
                        Burn = true;
                }

                if (IllusionAttack.Poison && Random.Range((float)0, (float)100) <= 20 && Random.Range((float)0, (float)100) > PoisonResistence)
                    Poison = true;

                GameObject DMGBlock = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMGBlock.GetComponent<Damage>().DMG = DMGCount;

                HP -= DMGCount;
            }

            //Projectile And Area Attack
            if (coll.gameObject.tag == "Item")
            {
                // Items carry their own damage, element and poison flag. Fire items burn on any
                // roll above BurnResistence.
                ConsumableItems ProjectileAttack = coll.gameObject.GetComponent<ConsumableItems>();

                int DMGCount = default(int);
                DMGCount = ProjectileAttack.DMG;
                if (!ProjectileAttack.Fire)
                    DMGCount = (int)(DMGCount - DMGCount * DMGAbsorb / 100);
                else
                {
                    DMGCount = (int)(DMGCount - DMGCount * FireDMGAbsorb / 100);
                    if (Random.Range((float)0, (float)100) > BurnResistence)
                        Burn = true;
                }

                if (ProjectileAttack.Poison && Random.Range((float)0, (float)100) > PoisonResistence)
                    Poison = true;

                GameObject DMGBlock = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMGBlock.GetComponent<Damage>().DMG = DMGCount;

                HP -= DMGCount;
                PlayAudio(Random.Range(0, 3), 0.5f);
                StartCoroutine(ChangeColor());
            }

            //Trap
            if (coll.gameObject.tag == "Trap")
            {
                // Traps deal 5% of levelled max HP, integer-divided: MaxHP 1030 takes 51.
                int DMGCount = MaxHP * 5 / 100;
                GameObject DMGBlock = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMGBlock.GetComponent<Damage>().DMG = DMGCount;

                HP -= DMGCount;
                StartCoroutine(ChangeColor());
                PlayAudio(Random.Range(0, 3), 0.5f);

                //Blood
                GameObject BloodObject = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
                BloodObject.transform.parent = transform;
                // The blood direction comes from the trap's child named "Center", which every
                // Trap-tagged collider needs.
                BloodObject.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));
                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
            }

            //Lava
            if (coll.gameObject.tag == "DeathTerrian")
            {
                // Zero HP makes the next Update run Remove(true). Kinematic mode stops the body
                // from falling further into the hazard.
                HP = 0;
                Rigidbody2D.isKinematic = true;
            }
        }
    }
}
