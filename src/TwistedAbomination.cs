/*
 * A boss enemy that waits inactive until activated, then chases the player along the ground,
 * charges, and fires animator attack flags chosen by a random roll and its current phase. It takes
 * damage from the player's attacks, skills, illusions, thrown items, traps and death terrain, and
 * tracks poison and burn over time. Start caches child transforms, HUD objects and a saved defeat
 * flag, then deactivates the object. Each frame, Update runs the sensors, damage over time, chase,
 * StartAttack and ResetAttack, the HP bar and the death check. EndAttack, the spawn, dash, sound
 * and death helpers are not called by the code here, so their effects depend on outside callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class TwistedAbomination : MonoBehaviour
{
    /// <summary>
    /// Resolved in Start from the object named "GlobalVar"; its GameData supplies the saved boss
    /// flags and every player stat used in the damage formulas.
    /// </summary>
    GlobalVar Global;
    GameObject Player;
    Transform Ground;
    Transform Evade;
    Transform Wall;
    Transform BWall;
    GameObject Warning;
    GameObject EnemyAttack;
    Transform Foot;
    Transform BossHUD;
    BossHUD BossHPBar;
    GameObject BossHUDATKBuff;
    public int ID;
    public GameObject DMGBanner;
    public GameObject Soul;
    public GameObject EnemySpirit;
    public GameObject HitEffect;
    public GameObject Blood;
    public GameObject Flesh;
    public GameObject Stone;
    public GameObject Fire;
    public GameObject PlayerHUD;
    public GameObject BossTrigger;
    public GameObject Smoke;
    BossTrigger BossTriggerScript;
    GameObject BossDefeated;
    public GameObject WillOWisp;
    /// <summary>
    /// SpawnWillOWisp writes into existing indices, so the list must already hold at least as many
    /// entries as the number of wisps it spawns.
    /// </summary>
    public List<GameObject> WillOWispArray = new List<GameObject>();
    /// <summary>
    /// Copied from the MaxX and MinX child markers in Start, before those markers are destroyed;
    /// they bound the X range where wisps appear.
    /// </summary>
    float MaxX;
    float MinX;
    GameObject PoisonEffect;
    GameObject BurnEffect;
    Rigidbody2D Rigidbody2D;
    Animator Animator;
    bool Grounded;
    bool WallSensor;
    bool BackWallSensor;
    /// <summary>
    /// Rerolled between 3.0 and 3.4 after each attack; a charge starts only when the player is
    /// closer than this to Foot.
    /// </summary>
    float AttackDistance;
    /// <summary>
    /// True from the moment an attack fires until ResetAttack's cooldown expires, and blocks any
    /// new charge or chase step in that time.
    /// </summary>
    bool Attack;
    /// <summary>
    /// Cleared sooner than Attack (after ResetAttack's Time1), so the boss can turn toward the
    /// player again while still unable to start the next charge.
    /// </summary>
    bool IsInAttack;
    /// <summary>
    /// Integer roll from 1 to 10 inclusive, because the int overload of Random.Range excludes its
    /// upper bound of 11.
    /// </summary>
    int RandomAttack;
    /// <summary>
    /// Moves 1 to 2 once HP is at or below 75% and 2 to 3 at or below 30%, checked only when an
    /// attack fires; it never decreases.
    /// </summary>
    int Phase = 1;
    /// <summary>
    /// Set after the intro growl plays, so the growl and camera shake happen only once.
    /// </summary>
    bool Growl;
    //Paramêtros
    public int HP;
    int MaxHP;
    public int DMG = 200;
    public int EnergyDMG = 70;
    /// <summary>
    /// Percentage removed from physical damage; FireDMGAbsorb is the same for fire damage. With 30,
    /// a 200 hit becomes 140.
    /// </summary>
    public float DMGAbsorb = 30;
    public float FireDMGAbsorb = 20;
    /// <summary>
    /// Percent chances, from 0 to 100, that a poison or burn roll is resisted.
    /// </summary>
    public float PoisonResistence;
    public float BurnResistence;
    public int Spirits;
    public int StabilityBreaker;
    float SPD;
    bool Poison;
    bool Burn;
    /// <summary>
    /// Seconds gathered toward the next tick; PoisonSec and BurnSec count the ticks already dealt.
    /// </summary>
    float PoisonCount;
    float BurnCount;
    int PoisonSec;
    int BurnSec;
    //Ítens que o Inimigo Dropa
    public GameObject[] Items;
    /// <summary>
    /// Drop chances in percent, matched to Items by index, so it needs at least as many entries as
    /// Items.
    /// </summary>
    public List<int> ItemsDropPerc = new List<int>();
    /// <summary>
    /// Cursor for SpawnDrops; it only increases and is never reset.
    /// </summary>
    int Index;
    int Perc;
    public AudioClip[] Sounds;
    Vector3 StartPos;
    bool ChargeAttack;
    float CountAttack;
    /// <summary>
    /// AttackTime is the charge delay (0.2 to 0.3 s); ResetAttackTime is the post-attack cooldown
    /// (0.7 to 1.1 s), rerolled after each use.
    /// </summary>
    float AttackTime;
    float CountEndAttack;
    float ResetAttackTime;
    bool IsEndAttack;
    /// <summary>
    /// Last source of a hit; ApplyDeathForce reads it to push the body away from that side.
    /// </summary>
    Transform AttackerPosition;

    public virtual  void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        Player = GameObject.Find("Player");
        // First trigger distance; EndAttack rerolls it over the same range.
        AttackDistance = UnityEngine.Random.Range(3.0f, 3.4f);
        Ground = transform.Find("Ground");
        Evade = transform.Find("Evade");
        Wall = transform.Find("Wall");
        BWall = transform.Find("BWall");
        Warning = transform.Find("Warning").gameObject;
        EnemyAttack = transform.Find("EnemyAttack").gameObject;
        Foot = transform.Find("Foot");
        // BossTrigger must be assigned in the Inspector; Update polls its StartVideo flag for the
        // intro.
        BossTriggerScript = BossTrigger.GetComponent<BossTrigger>();
        BossDefeated = Camera.main.transform.Find("HUD").Find("BossDefeated").gameObject;
        PoisonEffect = transform.Find("PoisonEffect").gameObject;
        BurnEffect = transform.Find("BurnEffect").gameObject;
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();
        // The hitbox gets its own copy of the damage stats, so any later DMG change (the phase 3
        // buff) has to be pushed to it again.
        EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
        EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
        EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
        // Only the X of each marker is kept, which is why the markers can be destroyed at the end
        // of Start.
        MaxX = transform.Find("MaxX").position.x;
        MinX = transform.Find("MinX").position.x;
        SPD = 3.5f;
        StartPos = transform.position;
        BossHUD = Camera.main.transform.Find("HUD").Find("BossHUD");
        BossHPBar = BossHUD.GetComponent<BossHUD>();
        BossHUDATKBuff = BossHUD.Find("ATKBuff").gameObject;
        // MaxHP takes the Inspector HP; the phase thresholds and trap damage are fractions of it.
        MaxHP = HP;
        BossHPBar.SetHP(HP, MaxHP);
        // ID is 1-based: ID-1 indexes both the boss name and the GameData.Bosses defeat flags.
        BossHPBar.SetName(ID-1);
        PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
        RandomAttack = UnityEngine.Random.Range(1, 11);
        ResetAttackTime = UnityEngine.Random.Range(0.7f, 1.1f);

        // An already-defeated boss is removed with Remove(false); Destroy takes effect at the end
        // of the frame, so the rest of Start still runs.
        if (Global.GameData.Bosses[ID-1])
        {
            Remove(false);
        }

        // The markers are no longer needed once MaxX and MinX hold their positions.
        Destroy(transform.Find("MaxX").gameObject);
        Destroy(transform.Find("MinX").gameObject);
        // The boss starts hidden, and stays that way until something outside this class activates
        // it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called every in-range frame: it counts the charge time and, once AttackTime passes, picks
    /// one animator flag. The phase checks run from 3 down to 1, so a transition frame plays only
    /// its own animation. In phase 2 at 30% HP, Buff is set and Phase becomes 3, and the phase 2
    /// and phase 1 blocks are skipped. A phase 1 boss already at 25% HP first moves to phase 2 with
    /// Attack3, and buffs on the next attack.
    /// </summary>
    public virtual  void StartAttack()
    {
        if (ChargeAttack && !Attack)
        {
            CountAttack += Time.deltaTime;

            if (CountAttack >= AttackTime && !Animator.GetBool("Death"))
            {
                Rigidbody2D.velocity = Vector2.zero;

                if (Phase == 3)
                {
                    // Phase 3 odds: rolls 1 to 7 give Attack4 (70%), rolls 8 to 10 give Attack3
                    // (30%).
                    if (RandomAttack <= 7)
                    {
                        Animator.SetBool("Attack4", true);
                    }
                    if (RandomAttack > 7 && RandomAttack <= 10)
                    {
                        Animator.SetBool("Attack3", true);
                    }
                }
                if (HP <= MaxHP * 0.3f && Phase == 2)
                {
                    Animator.SetBool("Buff", true);
                    BossHUDATKBuff.SetActive(true);
                    // A one-time 1.5x buff, so 200 becomes 300, pushed again to the hitbox because
                    // the hitbox holds its own copy.
                    DMG = (int)(DMG * 1.5f);
                    EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
                    Phase = 3;
                }
                if (Phase == 2)
                {
                    // Phase 2 odds: 1 to 4 give Attack1 (40%), 5 to 7 give Attack2 (30%), 8 to 10
                    // give Attack3 (30%).
                    if (RandomAttack <= 4)
                    {
                        Animator.SetBool("Attack1", true);
                    }
                    if (RandomAttack > 4 && RandomAttack <= 7)
                    {
                        Animator.SetBool("Attack2", true);
                    }
                    if (RandomAttack > 7 && RandomAttack <= 10)
                    {
                        Animator.SetBool("Attack3", true);
                    }
                }
                if (HP <= MaxHP * 0.75f && Phase == 1)
                {
                    Animator.SetBool("Attack3", true);
                    Phase = 2;
                }
                if (Phase == 1)
                {
                    // Phase 1 odds: rolls 1 to 5 give Attack1 and rolls 6 to 10 give Attack2, an
                    // even split.
                    if (RandomAttack < 6)
                    {
                        Animator.SetBool("Attack1", true);
                    }
                    else
                    {
                        Animator.SetBool("Attack2", true);
                    }
                }

                // The warning flashes as each attack begins; RemoveWarning hides it 0.3 s later.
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
    /// Stone burst at the feet; SpawnStoneEffect uses the "SS" child's position instead.
    /// </summary>
    public virtual  void SpawnStoneEffectGround()
    {
        GameObject A = Instantiate(Stone, Foot.position, Quaternion.identity) as
        GameObject;
    }

    public virtual  void SpawnStoneEffect()
    {
        GameObject A = Instantiate(Stone, transform.Find("SS").position, Quaternion.identity) as
        GameObject;
    }

    /// <summary>
    /// While any slot still holds a live wisp, the boss orders the existing wisps to attack and
    /// spawns none. Unity's null check treats destroyed objects as null, so a new wave appears only
    /// after all wisps are gone.
    /// </summary>
    public virtual  void SpawnWillOWisp()
    {
        for (int i = 0; i < WillOWispArray.Count; i++)
        {
            if (WillOWispArray[i] != null)
            {
                StartCoroutine(AttackWillOWisp());
                return;
            }
        }

        // The upper bound is re-rolled on each pass, so the loop stops at the first index that
        // reaches a fresh roll between 10 and Count - 1.
        for (int i = 0; i < UnityEngine.Random.Range(10, WillOWispArray.Count); i++)
        {
            // Random X between MinX and MaxX, from 0 to 4 units above the feet, at a fixed z of
            // 0.9.
            GameObject A = Instantiate(WillOWisp, new Vector3(UnityEngine.Random.Range(MinX, MaxX), Foot.position.y + UnityEngine.Random.Range(0f, 4f), 0.9f), Quaternion.identity) as
            GameObject;
            // Each wisp is given this boss's Animator.
            A.GetComponent<WillOWispBoss>().BossAnimator = Animator;
            WillOWispArray[i] = A;
        }
    }

    /// <summary>
    /// Sends the attack message to each live wisp, 0.2 s apart, so they strike one after another
    /// rather than together.
    /// </summary>
    public virtual  IEnumerator AttackWillOWisp()
    {
        for (int i = 0; i < WillOWispArray.Count; i++)
        {
            if (WillOWispArray[i] != null)
            {
                WillOWispArray[i].SendMessage("AttackFollowPlayer", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    public virtual  IEnumerator RemoveWarning()
    {
        yield return new WaitForSeconds(0.3f);
        Warning.SetActive(false);
    }

    /// <summary>
    /// A dash that works only on the ground. A scale x of 1 means the boss faces left (FlipX sets
    /// -1 when the player is to the right), so the velocity goes negative. With a fixed step of
    /// 0.02 s and Index 1, the speed is 275 * 0.02 = 5.5 units/s. Update zeroes x velocity unless
    /// Attack1, Attack2 or Attack4 is set, so the dash lasts only during those attacks.
    /// </summary>
    public virtual  void StartSpeedAttack(int Index)
    {
        if (Grounded)
        {
            Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);

            if (transform.localScale.x == 1)
            {
                Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
            }

            else
            {
                Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
            }
        }
    }

    public virtual  void StartJump(int Value)
    {
        // Uses AddForce's default force mode, so the lift depends on how many physics steps apply
        // it.
        Rigidbody2D.AddForce(new Vector2(0, Value));
    }

    public virtual  void StopSpeedAttack()
    {
        Rigidbody2D.velocity = new Vector2(0 , Rigidbody2D.velocity.y);
    }

    /// <summary>
    /// Clears every attack flag and starts the end-of-attack timer that ResetAttack counts; the
    /// next distance and attack type are rolled here.
    /// </summary>
    public virtual  void EndAttack()
    {
        Animator.SetBool("Attack1", false);
        Animator.SetBool("Attack2", false);
        Animator.SetBool("Attack3", false);
        Animator.SetBool("Attack4", false);
        Animator.SetBool("Buff", false);
        AttackDistance = UnityEngine.Random.Range(3.0f, 3.4f);
        RandomAttack = UnityEngine.Random.Range(1, 11);
        CountEndAttack = 0;
        IsEndAttack = true;
    }

    /// <summary>
    /// Counts only after EndAttack. Past Time1 (0.2 from Update) the boss may turn again; past
    /// ResetAttackTime it may charge again. Because Update calls this only while the player is in
    /// range, the cooldown pauses while the player is away.
    /// </summary>
    public virtual  void ResetAttack(float Time1)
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
                ResetAttackTime = UnityEngine.Random.Range(0.7f, 1.1f);
                IsEndAttack = false;
            }
        }
    }

    public virtual  void FlipX()
    {
        // Faces right (scale x -1) when the player is level or to the right, otherwise faces left.
        if (Player.transform.position.x >= transform.position.x)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
        }

        else
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
        }
    }

    /// <summary>
    /// Red hit tint held for 0.15 s, then reset to white.
    /// </summary>
    public virtual  IEnumerator ChangeColor()
    {
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
        yield return new WaitForSeconds(0.15f);
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Deals 20 HP each full second for 30 ticks, 600 in all. Setting Poison again while active
    /// does not reset PoisonSec, so a new poison hit does not extend it.
    /// </summary>
    public virtual  void SetPoison()
    {
        if (Poison)
        {
            PoisonCount += Time.deltaTime;

            if (PoisonCount >= 1.0f)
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
    /// Deals 50 HP each second for 15 ticks, 750 in all, under the same counter rule as SetPoison.
    /// </summary>
    public virtual  void SetBurn()
    {
        if (Burn)
        {
            BurnCount += Time.deltaTime;

            if (BurnCount >= 1.0f)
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
    /// Index must be valid in Sounds; the hit handlers pick 0 to 2, and the death path uses 3.
    /// </summary>
    public virtual  void PlayAudio(int Index, float Volume)
    {
        GetComponent<AudioSource>().volume = Volume;
        GetComponent<AudioSource>().clip = Sounds[Index];
        GetComponent<AudioSource>().Play();
    }

    public virtual  void PlayAttackAudio(int Index)
    {
        EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
        EnemyAttack.GetComponent<AudioSource>().Play();
    }

    public virtual  void PlayEnemyAudio(int Index)
    {
        Foot.GetComponent<AudioSource>().clip = Sounds[Index];
        Foot.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// When HP reaches zero, this saves the defeat, starts the death animation from its first frame
    /// and hides the boss HUD. The Death flag then stops Update and OnTriggerEnter2D from doing
    /// anything more. The false path is used when the save already marks the boss as beaten.
    /// </summary>
    public virtual  void Remove(bool ByHP)
    {
        if (ByHP)
        {
            Global.GameData.Bosses[ID-1] = true;
            Animator.SetBool("Move", false);
            Animator.SetBool("Attack1", false);
            Animator.SetBool("Death", true);
            Animator.Play("TwistedAbominationDeath", -1, 0f);
            Warning.SetActive(false);
            BossHUD.gameObject.SetActive(false);
        }

        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Knocks the body away from the last attacker with an upward force of 450, then clears the
    /// reference so the push is applied once.
    /// </summary>
    public virtual  void ApplyDeathForce()
    {
        if (AttackerPosition != null)
        {
            Rigidbody2D.velocity = Vector2.zero;

            if (AttackerPosition.position.x > transform.position.x)
            {
                Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(-350,-400), 450));
            }

            else
            {
                Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(350, 400), 450));
            }

            AttackerPosition = null;
        }
    }

    /// <summary>
    /// Shows the defeat banner and freezes the body. Only this component is destroyed, so the
    /// sprite and animator remain.
    /// </summary>
    public virtual  void Death()
    {
        BossDefeated.SetActive(true);
        GetComponent<Collider2D>().enabled = false;
        Rigidbody2D.isKinematic = true;
        Destroy(this);
    }

    /// <summary>
    /// Spawns the spirit effect and a soul worth Spirits, then rolls the item drops.
    /// </summary>
    public virtual  void SpawnSpiritAndSoul()
    {
        Instantiate(EnemySpirit, transform.position, Quaternion.identity);
        GameObject Soul = Instantiate(this.Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity) as
        GameObject;
        Soul.GetComponent<Soul>().SoulValue = Spirits;
        SpawnDrops();
    }

    /// <summary>
    /// Recursive walk over Items, starting at Index, with one roll per item. Items needs at least
    /// one entry, because index 0 is read before the length check. The rolled float is truncated to
    /// an int, mostly 1 to 99.
    /// </summary>
    public virtual  void SpawnDrops()
    {
        Perc = (int)UnityEngine.Random.Range(1f, 100f);

        // Chance is the base percent scaled by item discovery, plus a flat bonus. For example,
        // base 20 with discovery 150 and bonus 5 gives 20 * 150 / 100 + 5 = 35, so rolls of 35 or
        // less drop the item.
        if (Perc <= ((ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery) / 100 + Global.GameData.EffectItemDiscovery))
        {
            GameObject Item = Instantiate(Items[Index], new Vector3(transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity) as GameObject;
        }

        Index++;

        if (Index < Items.Length) { SpawnDrops(); }
    }

    public virtual  void Update()
    {
        // Everything stops once the Death flag is set, which also keeps Remove(true) from running
        // twice.
        if (!Animator.GetBool("Death"))
        {
            // While the intro video flag is on, the boss growls and shakes the camera once it
            // lands; afterwards the HUD is shown again every frame.
            if (BossTriggerScript.StartVideo)
            {
                if (Grounded && !Growl)
                {
                    Camera.main.GetComponent<MainCamera>().Shaking(50);
                    Animator.Play("TwistedAbominationGrowl", -1, 0f);
                    Growl = true;
                }
            }
            else
            {
                BossHUD.gameObject.SetActive(true);
            }

            // A linecast whose start and end are the same point works as a point test. The wall
            // test also includes the Trap layer, so traps stop the chase.
            Grounded = Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));
            WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));

            // X velocity is held at zero unless a dash attack is active, so walking comes from
            // MoveTowards on the transform rather than from physics.
            if (!Animator.GetBool("Attack1") && !Animator.GetBool("Attack2") && !Animator.GetBool("Attack4"))
            {
                Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
            }

            // Caps the fall speed at 17 units/s.
            if (Rigidbody2D.velocity.y < -17)
            {
                Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, -17);
            }

            SetBurn();
            SetPoison();

            // Engagement area: within 30 units of the feet, with the player no more than 6 above
            // and less than 4 below them, no dialog open and the player alive.
            if (Vector2.Distance(Player.transform.position, Foot.position) <= 30 && Player.transform.position.y <= Foot.position.y + 6 &&
                Player.transform.position.y > Foot.position.y - 4 && !Global.DialogActive && !Global.PlayerDeath)
            {
                if (!Attack)
                {
                    // A charge starts only when vertical speed is exactly zero, which means
                    // standing, and the player is inside AttackDistance.
                    if (Rigidbody2D.velocity.y == 0 && Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance && !ChargeAttack)
                    {
                        Animator.SetBool("Move", false);
                        AttackTime = UnityEngine.Random.Range(0.2f, 0.3f);
                        ChargeAttack = true;
                    }
                }

                if (Grounded && !WallSensor && !ChargeAttack && !Attack)
                {
                    // Moves only along X toward the player at SPD (3.5 units/s); Move stays on
                    // until the boss reaches the player's X.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.transform.position.x, transform.position.y, transform.position.z), SPD * Time.deltaTime);

                    if (transform.position != new Vector3(Player.transform.position.x, transform.position.y, transform.position.z))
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

                // Turns only when not rising or falling and outside the attack window.
                if (Rigidbody2D.velocity.y == 0 && !IsInAttack)
                {
                    FlipX();
                }

                StartAttack();
                ResetAttack(0.2f);
            }
            else
            {
                // Leaving the area cancels a charge in progress, but Attack stays set until
                // ResetAttack runs again back in range.
                Animator.SetBool("Move", false);
                CountAttack = 0;
                ChargeAttack = false;
                Warning.SetActive(false);
            }

            // The bar is refreshed every frame, so damage from triggers shows on the next Update.
            BossHPBar.SetHP(HP, MaxHP);

            if (HP <= 0)
            {
                Remove(true);
                // Death sound 3, at a volume taken from AudioDistance.
                PlayAudio(3, GetComponent<AudioDistance>().SetAudio());
            }
        }
    }

    /// <summary>
    /// Each tag is checked on its own; no damage is taken once the Death flag is set.
    /// </summary>
    public virtual  void OnTriggerEnter2D(Collider2D coll)
    {
        if (!Animator.GetBool("Death"))
        {
            //Player Ataca
            if (coll.gameObject.tag == "PlayerAttack")
            {
                if (Global.GameData.Blind)
                {
                    // A 50% miss chance while the player is blind: 1 to 100 gives 50 hits out of
                    // 100. A miss shows a banner and skips all damage and effects.
                    if (UnityEngine.Random.Range(1, 101) <= 50)
                    {
                        GameObject M = Instantiate(DMGBanner, transform.position, Quaternion.identity) as GameObject;
                        M.GetComponent<Damage>().Miss = true;
                        return;
                    }
                }

                if (Global.GameData.EffectPoisonAttack)
                {
                    // Poison needs a 20% roll and then a failed resistance roll; with 25
                    // resistance the chance is 0.2 * 0.75 = 15%.
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) > 20))
                    {
                        if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= PoisonResistence))
                        {
                            Poison = true;
                        }
                    }
                }

                int Damage = 0;
                Damage = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                // Worked hit: ATK 100 + equipment 20 = 120; bonus 10 gives 132; a crit with bonus
                // 50 gives 198; with no pierce, 30% absorb gives 138.6, truncated to 138.
                Damage = Damage + ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * Damage) / 100;

                if (UnityEngine.Random.Range(0.0f, 100.0f) <= (Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance))
                {
                    Damage = (int)(Damage + (Damage * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage)) / 100);
                }
                // Pierce skips absorption when the roll falls at or below the pierce chance.
                if (UnityEngine.Random.Range(0.0f, 100.0f) > Global.GameData.EquipPierceChance)
                {
                    Damage = (int)(Damage - (Damage * DMGAbsorb) / 100);
                }

                int FireDamage = 0;
                if (Global.GameData.EffectBonusFireAttack)
                {
                    // The fire bonus adds 20% of base attack as fire. AttackToFire moves the whole
                    // base attack to fire and zeroes physical damage. With both and base 120, fire
                    // is 144, reduced by 20% absorb to 115.
                    FireDamage += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100;
                }
                if (Global.GameData.EffectAttackToFire)
                {
                    FireDamage += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                    Damage = 0;
                }
                FireDamage = (int)(FireDamage - (FireDMGAbsorb * FireDamage) / 100);

                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                GameObject A = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as
                        GameObject;
                A.GetComponent<Damage>().DMG = Damage + FireDamage;
                HP -= Damage + FireDamage;
                StartCoroutine(ChangeColor());
                GameObject B = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.6f, 0.8f), -0.2f), Quaternion.identity) as
                        GameObject;
                B.transform.localScale = new Vector2(1.2f, 1.2f);
                if (Global.PlayerStrongAttack)
                {
                    B.transform.localScale = new Vector2(1.6f, 1.6f);
                }
                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity);
                // The blood or fire effect is picked by whether any fire damage was dealt; fire
                // also has a 15% burn roll, gated by resistance.
                if (FireDamage == 0)
                {
                    GameObject C = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as
                    GameObject;
                    C.transform.parent = transform;
                    C.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                }
                else
                {
                    GameObject D = Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as
                    GameObject;
                    D.transform.parent = transform;
                    
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) > 15))
                    {
                        if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= BurnResistence))
                        {
                            Burn = true;
                        }
                    }
                }

                // Stored for the knockback in ApplyDeathForce.
                AttackerPosition = Player.transform;
                StartCoroutine(BossHPBar.ShowEffect());

                if (UnityEngine.Random.Range(0.0f, 100.0f) <= (Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack))
                {
                    // Drains 10% of the total dealt, using integer math: 138 restores 13 HP.
                    Global.GameData.PlayerCurrHP = Global.GameData.PlayerCurrHP + (10 * (Damage + FireDamage) / 100);
                    PlayerHUD.SendMessage("HPBarLight");
                }

                if (UnityEngine.Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSPDrainChance)
                {
                    // Restores 10% of max SP; the energy drain below adds a flat 25.
                    Global.GameData.PlayerCurrSP = Global.GameData.PlayerCurrSP + (10 * Global.GameData.PlayerMaxSP / 100);
                    PlayerHUD.SendMessage("SPBarLight");
                }

                if (UnityEngine.Random.Range(0.0f, 100.0f) <= Global.GameData.EquipENDrainChance)
                {
                    Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerCurrEnergy + 25;
                    PlayerHUD.SendMessage("ENBarLight");
                }

                if (UnityEngine.Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSpiritDrainChance)
                {
                    int SpiritsDrain = 0;
                    GameObject E = Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity) as
                    GameObject;
                    E.transform.localScale = new Vector2(0.5f, 0.5f);
                    // A small soul worth 10% of Spirits, capped at 5000: 80000 Spirits would give
                    // 8000, reduced to 5000.
                    SpiritsDrain = 10 * Spirits / 100;
                    if (SpiritsDrain > 5000)
                    {
                        SpiritsDrain = 5000;
                    }
                    E.GetComponent<Soul>().SoulValue = SpiritsDrain;
                }
            }

            //Player Ataca Com Habilidade
            if (coll.gameObject.tag == "PlayerSkillAttack")
            {
                // A skill hit uses base attack with no crit or pierce, and its poison applies on a
                // failed resistance roll alone, with no 20% gate.
                PlayerSkillAttack PlayerSkill = null;
                PlayerSkill = coll.gameObject.GetComponent<PlayerSkillAttack>();
                if (PlayerSkill.Poison)
                {
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= PoisonResistence))
                    {
                        Poison = true;
                    }
                }
                StartCoroutine(BossHPBar.ShowEffect());

                int Damage = 0;
                Damage = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;

                GameObject B = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity) as
                        GameObject;
                B.transform.localScale = new Vector2(1.2f, 1.2f);
                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity);

                if (!PlayerSkill.Fire)
                {
                    // Physical skill damage: base 120 times a SkillATKBonus of 1.5 gives 180, and
                    // 30% absorb leaves 126.
                    Damage = Damage + ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * Damage) / 100;
                    Damage = (int)(Damage * PlayerSkill.SkillATKBonus);
                    Damage = (int)(Damage - (Damage * DMGAbsorb)/ 100);
                    GameObject C = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as
                    GameObject;
                    C.transform.parent = transform;
                    C.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                }
                else
                {
                    // Fire skill damage skips the attack bonus and malus but adds the 20% fire
                    // bonus before the multiplier; a burn needs only a failed resistance roll.
                    if (Global.GameData.EffectBonusFireAttack)
                    {
                        Damage += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100;
                    }
                    Damage = (int)(Damage * PlayerSkill.SkillATKBonus);
                    Damage = (int)(Damage - (FireDMGAbsorb * Damage) / 100);
                    GameObject D = Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as
                    GameObject;
                    D.transform.parent = transform;
                    
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= BurnResistence))
                    {
                        Burn = true;
                    }
                }

                GameObject A = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as
                        GameObject;
                A.GetComponent<Damage>().DMG = Damage;
                HP -= Damage;
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                AttackerPosition = coll.transform;
            }

            if (coll.gameObject.tag == "IllusionAttack")
            {
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                IllusionAttack IllusionAttack = coll.transform.GetComponent<IllusionAttack>();
                // The illusion brings its own damage; absorption is picked by its element, and
                // burn (15%) and poison (20%) rolls follow the basic attack's gates.
                int Damage = IllusionAttack.DMG;
                StartCoroutine(BossHPBar.ShowEffect());

                GameObject B = Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.6f, 0.8f), -0.2f), Quaternion.identity) as
                        GameObject;
                B.transform.localScale = new Vector2(1.2f, 1.2f);
                Instantiate(Flesh, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity);

                if (!IllusionAttack.Fire)
                {
                    GameObject C = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as
                    GameObject;
                    C.transform.parent = transform;
                    C.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                    Damage = (int)(Damage - (Damage * DMGAbsorb) / 100);
                }
                else
                {
                    Damage = (int)(Damage - (Damage * FireDMGAbsorb) / 100);

                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) > 15))
                    {
                        if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= BurnResistence))
                        {
                            Burn = true;
                        }
                    }
                }

                if (IllusionAttack.Poison)
                {
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) > 20))
                    {
                        if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= PoisonResistence))
                        {
                            Poison = true;
                        }
                    }
                }

                GameObject A = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as
                        GameObject;
                A.GetComponent<Damage>().DMG = Damage;
                HP -= Damage;
                AttackerPosition = coll.transform;
            }

            if (coll.gameObject.tag == "Item")
            {
                ConsumableItems Item = coll.gameObject.GetComponent<ConsumableItems>();
                int Damage = 0;
                StartCoroutine(BossHPBar.ShowEffect());
                Damage = Item.DMG;
                // Holy items replace DMG with SpecialDMG. A fire item burns on any failed
                // resistance roll, and poison does the same.
                if (Item.Holy)
                    Damage = Item.SpecialDMG;
                if (!Item.Fire)
                    Damage = (int)(Damage - (Damage * DMGAbsorb) / 100);
                else
                {
                    Damage = (int)(Damage - (Damage * FireDMGAbsorb) / 100);
                   
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= BurnResistence))
                    {
                        Burn = true;
                    }
                }

                if (Item.Poison)
                {
                    if (!(UnityEngine.Random.Range(0.0f, 100.0f) <= PoisonResistence))
                    {
                        Poison = true;
                    }
                }

                GameObject A = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as
                        GameObject;
                A.GetComponent<Damage>().DMG = Damage;
                HP -= Damage;
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                StartCoroutine(ChangeColor());
                AttackerPosition = coll.transform;
            }

            if (coll.gameObject.tag == "Trap")
            {
                // A trap deals 5% of MaxHP with integer math, so 20000 gives 1000; the trap needs
                // a "Center" child for knockback and blood direction.
                int Damage = MaxHP * 5 / 100;
                GameObject A = Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 1), Quaternion.identity) as
                        GameObject;
                A.GetComponent<Damage>().DMG = Damage;
                HP -= Damage;
                StartCoroutine(BossHPBar.ShowEffect());
                AttackerPosition = coll.transform.Find("Center");
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);

                GameObject C = Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.8f), Quaternion.identity) as
                    GameObject;
                C.transform.parent = transform;
                C.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));
            }

            if (coll.gameObject.tag == "DeathTerrian")
            {
                // Zero HP makes the next Update call Remove(true); the body becomes kinematic so
                // it stops falling.
                HP = 0;
                Rigidbody2D.isKinematic = true;
            }
        }
    }

    /// <summary>
    /// Empty method.
    /// </summary>
    public virtual  void Main() { }
}
