/*
 * Drives one melee skeleton enemy in a 2D Unity scene. Each Update it senses ground and walls,
 * chases the player along its platform, hops ledges or walls toward the player, winds up and
 * launches one of two attacks, ticks poison and burn, and dies once HP reaches zero. Hits arrive
 * through OnTriggerEnter2D, which branches on the other collider's tag, subtracts damage after
 * absorb percentages and either stuns, shoves the soldier back from its shield, or records the
 * source for the death push. Short of death, EndStun and EndJump are the only code that clears
 * Stun and Jump. A death is stored in Global.GameData.Enemys, so the next Start hides the soldier.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;
[Serializable]
public class SkeletonSoldier : MonoBehaviour
{
    /// <summary>
    /// Shared game state: GameData holds player stats, equipment and effect bonuses and the
    /// per-enemy dead flags, and the PlayerStrongAttack, DialogActive, PlayerDeath and GroundInfo
    /// members are read every frame or hit.
    /// </summary>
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
    /// One-based: Enemys[ID - 1] is this soldier's dead flag, so ID must be at least 1.
    /// </summary>
    public int ID;
    public GameObject DMGBanner;
    public GameObject Soul;
    public GameObject EnemySpirit;
    public GameObject HitEffect;
    public GameObject Blood;
    public GameObject Bones;
    public GameObject DefendParticleEffect;
    public GameObject Fire;
    public GameObject JumpSmoke;
    public GameObject PlayerHUD;
    private GameObject PoisonEffect;
    private GameObject BurnEffect;
    private Rigidbody2D Rigidbody2D;
    private Animator Animator;
    private bool Grounded;
    private bool WallSensor;
    /// <summary>
    /// Collider under Foot, refreshed only while Grounded. It is compared with Global.GroundInfo to
    /// tell whether the player stands on the same platform, and its bounds drive the ledge hops.
    /// </summary>
    private RaycastHit2D GroundInfo;
    /// <summary>
    /// Starts at 2 to 3 in Start and is rerolled to 1.5 to 2.4 after each attack.
    /// </summary>
    private float AttackDistance;
    /// <summary>
    /// Attack blocks a new charge until ResetAttackTime passes after EndAttack. IsInAttack clears
    /// sooner, after ResetAttack's Time1, and only gates turning and wall jumps.
    /// </summary>
    private bool Attack;
    private bool IsInAttack;
    /// <summary>
    /// Counts unblocked PlayerAttack hits. Once it reaches 4, the next hit that lands while the
    /// soldier is not charging or attacking raises the shield and resets it to 0.
    /// </summary>
    private int Hit;
    private bool Defend;
    private bool Stun;
    /// <summary>
    /// Integer Random.Range excludes its top, so this is 1 to 10. Values 1 to 6 pick Attack1 and 7
    /// to 10 pick Attack2, a 60/40 split.
    /// </summary>
    private int RandomAttack;
    /// <summary>
    /// While true, hits on the raised shield skip ShiledDefend's push. Immortal sets it and
    /// ResetDefendHit clears it.
    /// </summary>
    public bool ImmortalAfterDefend;
    /// <summary>
    /// Only values other than 1 apply SetGrowth's scaling.
    /// </summary>
    public int LV = 1;
    public int HP;
    private int MaxHP;
    public int DMG = 100;
    public int EnergyDMG = 30;
    /// <summary>
    /// Percent removed from physical damage; FireDMGAbsorb does the same for fire. With 30, a 200
    /// hit becomes 140.
    /// </summary>
    public float DMGAbsorb = 30;
    public float FireDMGAbsorb = 20;
    /// <summary>
    /// Chance in percent to ignore a poison application that already passed its own roll;
    /// BurnResistence works the same way for burn.
    /// </summary>
    public float PoisonResistence;
    public float BurnResistence;
    /// <summary>
    /// Value of the soul spawned on death, and the base for spirit drain.
    /// </summary>
    public int Spirits;
    public int StabilityBreaker;
    private float SPD;
    private bool Poison;
    private bool Burn;
    private float PoisonCount;
    private float BurnCount;
    private int PoisonSec;
    private int BurnSec;
    public GameObject[] Items;
    /// <summary>
    /// Drop chance in percent for each entry of Items, matched by index, so it needs at least as
    /// many entries as Items.
    /// </summary>
    public List<int> ItemsDropPerc = new List<int>();
    /// <summary>
    /// Cursor for the recursive SpawnDrops walk; Remove(true) resets it to 0.
    /// </summary>
    private int Index;
    private int Perc;
    public AudioClip[] Sounds;
    private Vector3 StartPos;
    /// <summary>
    /// ChargeAttack with CountAttack and AttackTime is the wind-up before an attack. IsEndAttack
    /// with CountEndAttack and ResetAttackTime is the cooldown after EndAttack.
    /// </summary>
    private bool ChargeAttack;
    private float CountAttack;
    private float AttackTime;
    private float CountEndAttack;
    private float ResetAttackTime;
    private bool IsEndAttack;
    /// <summary>
    /// Set by the three jump branches in Update. While set, Update steers toward LastPlayerPosX and
    /// blocks chasing, charging and Stunned.
    /// </summary>
    private bool Jump;
    /// <summary>
    /// Source of the killing blow; ApplyDeathForce uses it once and clears it.
    /// </summary>
    private Transform AttackerPosition = null;
    private float LastPlayerPosX;
    /// <summary>
    /// The child objects named below must exist. Several lookups dereference the result of Find at
    /// once, and Update reads Ground, Wall and Foot every frame.
    /// </summary>
    public void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        Player = GameObject.Find("Player");
        AttackDistance = Random.Range(2.0f, 3.0f);
        Ground = transform.Find("Ground");
        Wall = transform.Find("Wall");
        Warning = transform.Find("Warning").gameObject;
        EnemyAttack = transform.Find("EnemyAttack").gameObject;
        Foot = transform.Find("Foot");
        PoisonEffect = transform.Find("PoisonEffect").gameObject;
        BurnEffect = transform.Find("BurnEffect").gameObject;
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();
        // SetGrowth runs before DMG is copied to EnemyDMG and before MaxHP is taken from HP, so
        // both use the level-scaled values.
        SetGrowth();
        EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
        EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
        EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker = StabilityBreaker;
        // Float overload, so chase speed is 2 to 2.6 units per second.
        SPD = Random.Range(2, 2.6f);
        StartPos = transform.position;
        MaxHP = HP;
        HUD = transform.Find("HUD");
        HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
        PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
        RandomAttack = Random.Range(1, 11);
        ResetAttackTime = Random.Range(0.7f, 1.1f);
        // A soldier already marked dead in GameData is hidden at load instead of being fought
        // again.
        if(Global.GameData.Enemys[ID -1])
            Remove(false);
    }
    /// <summary>
    /// Integer math evaluated left to right, so each percentage is truncated before it is
    /// multiplied by LV. HP 1000 at LV 5 gains 1000*1/100*5 = 50; DMG 100 gains 100*2/100*5 = 10;
    /// Spirits 500 at LV 3 gains 500*12/100*3 = 180. An HP below 100 gains nothing.
    /// </summary>
    public void SetGrowth()
    {
        if(LV != 1)
        {
            HP += ( HP * 1/100 * LV);
            DMG += ( DMG * 2/100 * LV);
            Spirits += ( Spirits * 12/100 * LV);
        }
    }
    /// <summary>
    /// Called every frame while the player is in range. After ChargeAttack has run for AttackTime
    /// (0.3 to 0.4 s, set when the charge began), it stops the body, starts one of the two attack
    /// animations and shows Warning for 0.3 s. A jump pauses the wind-up timer, and Stunned resets
    /// it.
    /// </summary>
    public void StartAttack()
    {
        if(ChargeAttack == true && !Stun && !Attack && !Jump)
        {
            CountAttack += Time.deltaTime;
            if(CountAttack >= AttackTime && !Animator.GetBool("Death"))
            {
                Rigidbody2D.velocity = Vector2.zero;
                if(RandomAttack <= 6)
                    Animator.SetBool("Attack1", true);
                else
                    Animator.SetBool("Attack2", true);
                Warning.SetActive(true);
                CountAttack = 0;
                ChargeAttack = false;
                Attack = true;
                IsInAttack = true;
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
    /// Lunge: zeroes horizontal speed, then sets it toward the facing side (scale x of 1 faces
    /// left, per FlipX) at 275*Index*fixedDeltaTime. With Index 2 and a 0.02 s fixed step that is
    /// 11 units per second. Update keeps this velocity only while Attack1 or Attack2 is set;
    /// otherwise it zeroes x each frame. Does nothing while airborne.
    /// </summary>
    public void StartSpeedAttack(int Index)
    {
        if(Grounded)
        {
            Vector2 Velocity = Rigidbody2D.velocity;
            Velocity.x = 0;
            Rigidbody2D.velocity = Velocity;
            Velocity = Rigidbody2D.velocity;
            if(transform.localScale.x == 1)
                Velocity.x = Rigidbody2D.velocity.x + ((-275 * Index) * Time.fixedDeltaTime);
            else
                Velocity.x = Rigidbody2D.velocity.x + ((275 * Index) * Time.fixedDeltaTime);
            Rigidbody2D.velocity = Velocity;
        }
    }
    public void StopSpeedAttack()
    {
        Vector2 Velocity = Rigidbody2D.velocity;
        Velocity.x = 0;
        Rigidbody2D.velocity = Velocity;
    }
    /// <summary>
    /// Clears the attack animations and starts the cooldown that ResetAttack measures. The next
    /// attack gets a fresh range and a fresh Attack1/Attack2 roll.
    /// </summary>
    public void EndAttack()
    {
        Animator.SetBool("Attack1", false);
        Animator.SetBool("Attack2", false);
        AttackDistance = Random.Range(1.5f, 2.4f);
        RandomAttack = Random.Range(1, 11);
        CountEndAttack = 0;
        IsEndAttack = true;
    }
    /// <summary>
    /// Called from Update with Time1 of 0.2 on each in-range frame. After Time1 seconds IsInAttack
    /// clears, so the soldier can turn and jump again. After ResetAttackTime (0.7 to 1.1 s,
    /// rerolled each time) Attack clears and a new charge may begin. Time only accumulates while
    /// the player is in range.
    /// </summary>
    public void ResetAttack(float Time1)
    {
        if(IsEndAttack)
        {
            CountEndAttack += Time.deltaTime;
            if(CountEndAttack >= Time1)
                IsInAttack = false;
            if(CountEndAttack >= ResetAttackTime)
                {
                    Attack = false;
                    ResetAttackTime = Random.Range(0.7f, 1.1f);
                    IsEndAttack = false;
                }
        }
    }
    public void EndStun()
    {
        Stun = false;
    }
    /// <summary>
    /// Scale x becomes 1 when the player is to the left and -1 otherwise, including equal x.
    /// Elsewhere a positive scale is read as facing left.
    /// </summary>
    public void FlipX()
    {
        Vector3 Scale = transform.localScale;
        if(Player.transform.position.x < transform.position.x)
            Scale.x = 1;
        else
            Scale.x = -1;
        transform.localScale = Scale;
    }
    /// <summary>
    /// Hit flash: tints the sprite's material for 0.15 s, then sets it back to white.
    /// </summary>
    public IEnumerator ChangeColor()
    {
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
        yield return new WaitForSeconds(.15f);
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
    }
    /// <summary>
    /// Ignored while defending, already stunned or jumping. Otherwise it cancels any charge or
    /// attack, plays the stun animation and knocks the body up and away from Target; a Target at or
    /// left of the soldier pushes it right. Power doubles the horizontal push for a strong player
    /// attack.
    /// </summary>
    public void Stunned(Transform Target)
    {
        if(!Defend)
            if(!Stun)
                if(!Jump)
                {
                    CountAttack = 0;
                    ChargeAttack = false;
                    Warning.SetActive(false);
                    // EndAttack is called for its animation reset and rerolls. IsEndAttack is
                    // cleared after it, so no cooldown runs and the soldier may charge again once
                    // the stun ends.
                    if(Attack)
                        EndAttack();
                    Stun = true;
                    Animator.Play("SkeletonSoldierStun", -1, 0);
                    Attack = false;
                    IsInAttack = false;
                    IsEndAttack = false;
                    float Power = 1.0f;
                    if(Global.PlayerStrongAttack)
                        if(Target.tag == "Player")
                            Power = 2;
                    Rigidbody2D.velocity = Vector2.zero;
                    if(Target.position.x <= transform.position.x)
                        Rigidbody2D.AddForce(new Vector2(Random.Range(200, 250) * Power, 450));
                    else
                        Rigidbody2D.AddForce(new Vector2(Random.Range(-200, -250) * Power, 450));
                }
    }
    /// <summary>
    /// Reaction to a blocked hit: plays sound 5, sets DefendHit and shoves the soldier horizontally
    /// away from Target with about 1000 to 1300 force. The force is multiplied by 2.5 for a strong
    /// attack from the player.
    /// </summary>
    public void ShiledDefend(GameObject Target)
    {
        float Power = 1.0f;
        if(Global.PlayerStrongAttack)
            if(Target.tag == "Player")
                Power = 2.5f;
        PlayAudio(5, 0.7f);
        Animator.SetBool("DefendHit", true);
        Rigidbody2D.velocity = Vector2.zero;
        if(Target.transform.position.x <= transform.position.x)
            Rigidbody2D.AddForce(new Vector2(Random.Range(1000, 1300) * Power, 0));
        else
            Rigidbody2D.AddForce(new Vector2(Random.Range(-1000, -1300) * Power, 0));
    }
    /// <summary>
    /// Started when a hit raises the shield; clears Defend and the Defend animation flag 2 s later.
    /// </summary>
    public IEnumerator StopShiledDefend()
    {
        yield return new WaitForSeconds(2);
        Defend = false;
        Animator.SetBool("Defend", false);
    }
    public void Immortal()
    {
        ImmortalAfterDefend = true;
    }
    public void ResetDefendHit()
    {
        ImmortalAfterDefend = false;
        Animator.SetBool("DefendHit", false);
    }
    public void SpawnDefendParticles()
    {
        Instantiate(DefendParticleEffect, new Vector2(transform.position.x, transform.position.y + 0.8f), Quaternion.identity);
    }
    /// <summary>
    /// Unlike Stunned, this has no Defend, Stun or Jump guard and leaves ChargeAttack and
    /// IsInAttack as they are. EndAttack starts the normal cooldown, and the push is a fixed 450
    /// sideways and 300 up, away from the player.
    /// </summary>
    public void DeflectedAttackByPlayer()
    {
        Stun = true;
        Animator.Play("SkeletonSoldierStun", -1, 0);
        EndAttack();
        PlayAudio(Random.Range(0,3), 0.7f);
        StartCoroutine(ChangeColor());
        Rigidbody2D.velocity = Vector2.zero;
        if(Player.transform.position.x <= transform.position.x)
            Rigidbody2D.AddForce(new Vector2(450, 300));
        else
            Rigidbody2D.AddForce(new Vector2(-450, 300));
    }
    /// <summary>
    /// Runs every frame from Update. Each full second deals 20 HP and counts a tick, and after 30
    /// ticks (600 HP in total) poison ends. Applying poison again while it is active does not
    /// restart the count. HP may go below zero here; Update's HP check handles the death.
    /// </summary>
    public void SetPoison()
    {
        if(Poison == true)
        {
            PoisonCount += Time.deltaTime;
            if(PoisonCount >= 1.0f)
            {
                HP -= 20;
                PoisonSec += 1;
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
    /// Same scheme as SetPoison: 50 HP per second for 15 ticks, 750 HP in total.
    /// </summary>
    public void SetBurn()
    {
        if(Burn == true)
        {
            BurnCount += Time.deltaTime;
            if(BurnCount >= 1.0f)
            {
                HP -= 50;
                BurnSec += 1;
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
    /// Indices used in this class are 0 to 2 for hit sounds, 5 for the shield block and 6 for
    /// death, so Sounds needs at least 7 clips.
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
    /// Undoes Death's collider and physics changes and the Death flag, then restores the start
    /// position and full HP. Global.GameData.Enemys is left as it is.
    /// </summary>
    public void Respawn()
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
    /// ByHP false only hides the object; Start uses it for soldiers already dead. ByHP true is the
    /// death path: it sets the dead flag, clears status effects and attack, stun, jump and defend
    /// state, resets Index for SpawnDrops and plays the death animation. The Death animator flag it
    /// sets stops all further work in Update and OnTriggerEnter2D.
    /// </summary>
    public void Remove(bool ByHP)
    {
        if(!ByHP)
            gameObject.SetActive(false);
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
            Stun = false;
            Jump = false;
            IsInAttack = false;
            IsEndAttack = false;
            Hit = 0;
            // Update stops zeroing horizontal speed once Death is set, so a slide from a shield
            // push is stopped here.
            if(Defend)
            {
                Vector2 Velocity = Rigidbody2D.velocity;
                Velocity.x = 0;
                Rigidbody2D.velocity = Velocity;
                Defend = false;
            }
            Animator.SetBool("Move", false);
            Animator.SetBool("MoveBack", false);
            Animator.SetBool("Attack1", false);
            Animator.SetBool("Attack2", false);
            Animator.SetBool("Death", true);
            Animator.Play("SkeletonSoldierDeath", -1, 0);
            Warning.SetActive(false);
            Global.GameData.SkeletonSoldierDeathCount += 1;
        }
    }
    /// <summary>
    /// Launches the body away from the killing blow's source, 400 to 450 sideways and 450 up, then
    /// clears AttackerPosition so it applies once. Deaths with no recorded source, such as from
    /// poison, burn or DeathTerrian, get no push.
    /// </summary>
    public void ApplyDeathForce()
    {
        if(AttackerPosition != null)
        {
            Rigidbody2D.velocity = Vector2.zero;
            if(AttackerPosition.position.x <= transform.position.x)
                Rigidbody2D.AddForce(new Vector2(Random.Range(400, 450), 450));
            else
                Rigidbody2D.AddForce(new Vector2(Random.Range(-400, -450), 450));
            AttackerPosition = null;
        }
    }
    /// <summary>
    /// A disabled collider takes no more triggers, and a kinematic body ignores gravity and forces;
    /// Respawn reverses both.
    /// </summary>
    public void Death()
    {
        GetComponent<Collider2D>().enabled = false;
        Rigidbody2D.isKinematic = true;
    }
    /// <summary>
    /// The soul carries the full Spirits value, and the item drops are rolled after it.
    /// </summary>
    public void SpawnSpiritAndSoul()
    {
        Instantiate(EnemySpirit, transform.position, Quaternion.identity);
        GameObject Temp = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
        Temp.GetComponent<Soul>().SoulValue = Spirits;
        SpawnDrops();
    }
    /// <summary>
    /// Walks Items recursively through Index, with one roll per entry. Perc runs 1 to 99, and
    /// reaches 100 only if the float lands exactly on its top. The threshold scales the entry's
    /// percentage by PlayerItemDiscovery and adds EffectItemDiscovery: 20 with discovery 150 and
    /// effect 5 gives 20*150/100+5 = 35, so rolls 1 to 35 drop. Entry 0 of both lists is read
    /// before any length check, and Index must start at 0.
    /// </summary>
    public void SpawnDrops()
    {
        Perc = (int)Random.Range(1.0f, 100f);
        if(Perc <= ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery)
        {
            Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
        }
        Index++;
        if(Index < Items.Length)
            SpawnDrops();
    }
    public void EndJump()
    {
        Jump = false;
    }
    /// <summary>
    /// All per-frame behavior stops once the Death animator flag is set.
    /// </summary>
    public void Update () 
    {
         if(!Animator.GetBool("Death"))
         {
            // Grounded casts 4 units down from the Ground child against the Ground layer.
            // WallSensor tests only the Wall child's position, against the Ground and Trap layers.
            Grounded = Physics2D.Linecast(Ground.position, new Vector2(Ground.position.x, Ground.position.y - 4), 1 << LayerMask.NameToLayer("Ground"));
            WallSensor = Physics2D.Linecast(Wall.position, Wall.position, (1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("Trap")));
            // Walking moves the transform with MoveTowards rather than velocity, so x velocity is
            // wiped every frame except during attack animations and stun knockback.
            if(!Stun)
                if(!Animator.GetBool("Attack1") && !Animator.GetBool("Attack2"))
                {
                    Vector2 Velocity = Rigidbody2D.velocity;
                    Velocity.x = 0;
                    Rigidbody2D.velocity = Velocity;
                }
            // While airborne GroundInfo keeps the last platform, since it is refreshed only when
            // grounded.
            if(Grounded)
                GroundInfo = Physics2D.Linecast(Foot.position, new Vector2(Foot.position.x, Foot.position.y - 1), 1 << LayerMask.NameToLayer("Ground"));
            // Caps falling speed at 12 units per second.
            if(Rigidbody2D.velocity.y < -12)
            {
                Vector2 FallVelocity = Rigidbody2D.velocity;
                FallVelocity.y = -12;
                Rigidbody2D.velocity = FallVelocity;
            }

            if(!Stun)
            {
                // The Fall animation depends on vertical speed being exactly zero.
                if(Rigidbody2D.velocity.y == 0)
                    Animator.SetBool("Fall", false);
                else
                    Animator.SetBool("Fall", true);
            }
            SetBurn();
            SetPoison();
            // Aggro zone: within 15 units of Foot, and vertically from 5 below (exclusive) to 5
            // above (inclusive), with no dialog open and the player alive. Leaving it cancels any
            // charge.
            if(Vector2.Distance(Player.transform.position, Foot.position) <= 15 && Player.transform.position.y <= Foot.position.y + 5 && Player.transform.position.y > Foot.position.y - 5 && !Global.DialogActive && !Global.PlayerDeath)
            {
                if(!Attack && !Stun && !Defend && !Jump)
                    if(Rigidbody2D.velocity.y == 0 && Vector2.Distance(Player.transform.position, Foot.position) < AttackDistance && !ChargeAttack && Global.GroundInfo.collider == GroundInfo.collider)
                    {
                        Animator.SetBool("Move", false);
                        AttackTime = Random.Range(0.3f, 0.4f);
                        FlipX();
                        ChargeAttack = true;
                    }
                if(!Stun)
                {
                    if(Grounded && !WallSensor && !Attack && !ChargeAttack && !Defend && !Jump)
                    {
                        // The chase moves only along x toward the player's x at SPD per second. It
                        // runs only when the soldier is grounded, not against a wall and not busy.
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.transform.position.x, transform.position.y, transform.position.z), SPD * Time.deltaTime);
                        if(transform.position != new Vector3(Player.transform.position.x, transform.position.y, transform.position.z))
                            Animator.SetBool("Move", true);
                        else
                            Animator.SetBool("Move", false);
                    }
                    else
                        Animator.SetBool("Move", false);
                    // Facing locks during an attack until ResetAttack clears IsInAttack, but a
                    // defending soldier always turns toward the player.
                    if(Rigidbody2D.velocity.y == 0)
                        if(!IsInAttack || Defend)
                            FlipX();
                    // Wall jump: the soldier is blocked by a wall, and the player is within 4
                    // units vertically on another platform. It pushes with force 1700 upward, and
                    // LastPlayerPosX fixes the player's x at take-off as the steering target.
                    if(!Jump)
                        if(Rigidbody2D.velocity.y == 0 && !IsInAttack && WallSensor && !ChargeAttack)
                            if(!(Mathf.Abs(Player.transform.position.y - Foot.position.y) > 4) && Global.GroundInfo.collider != GroundInfo.collider)
                            {
                                Rigidbody2D.AddForce(new Vector2(0, 1700));
                                Animator.Play("SkeletonSoldierJump", -1, 0);
                                Instantiate(JumpSmoke, Foot.position, Quaternion.identity);
                                LastPlayerPosX = Player.transform.position.x;
                                Jump = true;
                            }
                    // Ledge hops: once Foot passes the right or left edge of the current
                    // platform's bounds, the soldier hops with force 600 and steers toward a point
                    // 2 units beyond the Ground child on that side.
                    if(Grounded)
                    {
                        if(GroundInfo.collider != null)
                            if(Foot.position.x > GroundInfo.collider.bounds.max.x)
                                if(Rigidbody2D.velocity.y == 0)
                                {
                                    Rigidbody2D.AddForce(new Vector2(0, 600));
                                    Animator.Play("SkeletonSoldierJump", -1, 0);
                                    LastPlayerPosX = Ground.position.x + 2;
                                    Jump = true;
                                }
                        if(GroundInfo.collider != null)
                            if(Foot.position.x < GroundInfo.collider.bounds.min.x)
                                if(Rigidbody2D.velocity.y == 0)
                                {
                                    Rigidbody2D.AddForce(new Vector2(0, 600));
                                    Animator.Play("SkeletonSoldierJump", -1, 0);
                                    LastPlayerPosX = Ground.position.x - 2;
                                    Jump = true;
                                }
                                
                    }
                }
                // Wind-up and cooldown timers advance only while the player is in range.
                StartAttack();
                ResetAttack(0.2f);
            }
            else
            {
                Animator.SetBool("Move", false);
                Animator.SetBool("MoveBack", false);
                CountAttack = 0;
                ChargeAttack = false;
                Warning.SetActive(false);
            }
            // Jump steering runs even out of range, moving x toward LastPlayerPosX at SPD.
            if(Jump)
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(LastPlayerPosX, transform.position.y, transform.position.z), SPD * Time.deltaTime);
            if(!Global.PlayerDeath)
                HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
            else
                HUD.gameObject.SetActive(false);
            // HP can reach zero from poison, burn or DeathTerrian as well as from hits.
            // Remove(true) sets Death, so this block runs once. The death sound's volume comes
            // from AudioDistance.
            if(HP <= 0)
            {
                Remove(true);
                PlayAudio(6, GetComponent<AudioDistance>().SetAudio());
            }
         }
           
    }
    /// <summary>
    /// Branches on the other collider's tag. Each damaging branch checks for a block, subtracts the
    /// matching absorb percentage, rolls status effects, shows the banner and effects, then stuns a
    /// survivor or records the source for ApplyDeathForce. The death itself happens in the next
    /// Update.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if(!Animator.GetBool("Death"))
        {
            if(coll.gameObject.tag == "PlayerAttack")
            {
                // Blind makes half of player melee hits miss: values 1 to 100, at most 50. A miss
                // also skips the drain rolls below.
                if(Global.GameData.Blind && Random.Range(1, 101) <= 50)
                {
                    GameObject MissBanner = (GameObject)Instantiate(DMGBanner, transform.position, Quaternion.identity);
                    MissBanner.GetComponent<Damage>().Miss = true;
                    return;
                }
                // These locals shadow the DMG field. They stay 0 while the shield is up, so a
                // blocked hit deals nothing but still reaches the drain rolls.
                int DMG = 0;
                int FireDMG = 0;
                if(!Defend)
                {
                    // Poison needs a 20% roll, then a second roll above PoisonResistence.
                    if(Global.GameData.EffectPoisonAttack)
                        if(Random.Range(0.0f, 100.0f) <= 20)
                            if(!(Random.Range(0.0f, 100.0f) <= PoisonResistence))
                                Poison = true;
                    Hit += 1;
                    if(Hit >= 4 && !ChargeAttack && !Animator.GetBool("Attack1") && !Animator.GetBool("Attack2"))
                    {
                        // The hit that raises the shield still lands in full; only later hits are
                        // blocked.
                        Animator.SetBool("Defend", true); 
                        StartCoroutine(StopShiledDefend());
                        Hit = 0;
                        Defend = true;        
                    }
                    DMG = 0;
                    // Example: ATK plus equipment 200, effect bonus 10 and malus 0 give
                    // 200+10*200/100 = 220. A crit with total bonus 50 makes 330. With DMGAbsorb
                    // 30 and a failed pierce roll, (int)(330-99.0) = 231. A roll at or under
                    // EquipPierceChance skips the absorb.
                    DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                    DMG += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100;
                    if(Random.Range(0.0f, 100.0f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance)
                        DMG = (int)( DMG + ((DMG * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage )) /100));
                    if(Random.Range(0.0f, 100.0f) > Global.GameData.EquipPierceChance)
                        DMG = (int)( DMG - (( DMG * DMGAbsorb) /100));
                    FireDMG = 0;
                    // The fire bonus adds 20% of base attack as fire. AttackToFire moves the whole
                    // base attack into fire and zeroes the physical part. With base 200 and both
                    // effects active that makes 240 fire, which FireDMGAbsorb 20 cuts to 192.
                    if(Global.GameData.EffectBonusFireAttack)
                        FireDMG += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100);
                    if(Global.GameData.EffectAttackToFire)
                    {
                        FireDMG += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                        DMG = 0;
                    }
                    FireDMG = (int)( FireDMG - ((FireDMG * FireDMGAbsorb) /100));
                    PlayAudio(Random.Range(0,3), 0.5f);
                    GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                    Banner.GetComponent<Damage>().DMG = DMG + FireDMG;
                    HP -= DMG + FireDMG;
                    StartCoroutine(ChangeColor());
                    GameObject Temp1 = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, (Foot.position.y + Random.Range(0.4f, 0.6f)), -0.2f), Quaternion.identity);
                    Temp1.transform.localScale = new Vector2(1.2f, 1.2f);
                    if(Global.PlayerStrongAttack)
                        Temp1.transform.localScale = new Vector2(1.6f, 1.6f);
                    Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    // Blood shows only for hits with no fire damage. Any fire damage shows flames
                    // and can ignite: a 15% roll, then the BurnResistence roll.
                    if(FireDMG == 0)
                    {
                        GameObject Blood1 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                        Blood1.transform.parent = transform;
                        Blood1.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28,255));
                    }
                    else
                    {
                        GameObject Fire1 = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                        Fire1.transform.parent = transform;
                        if(Random.Range(0.0f, 100.0f) <= 15)
                            if(!(Random.Range(0.0f, 100.0f) <= BurnResistence))
                                Burn = true;
                    }
                }
                // An unblocked hit on a survivor stuns with chance EquipStunChance, doubled for a
                // strong attack. A blocked one triggers the shield push unless ImmortalAfterDefend
                // is set. A killing hit records the player as the death-push source.
                if(HP > 0)
                {
                    if(!Defend)
                    {
                        float Power = 1.0f;
                        if(Global.PlayerStrongAttack)
                            Power = 2;
                        if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipStunChance * Power)
                            Stunned(Player.transform);
                    }
                    else if(!ImmortalAfterDefend)
                        ShiledDefend(Player);
                }
                else
                    AttackerPosition = Player.transform;
                // Each drain rolls separately on every hit that did not miss, blocked or not. HP
                // drain is 10% of the damage dealt, so 231 restores 23.
                if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack)
                {
                    Global.GameData.PlayerCurrHP += (10 * (DMG + FireDMG) / 100);
                    PlayerHUD.SendMessage("HPBarLight");
                }
                // SP drain restores 10% of the player's max SP; energy drain adds a flat 25.
                if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSPDrainChance)
                {
                    Global.GameData.PlayerCurrSP += (10 * Global.GameData.PlayerMaxSP / 100);
                    PlayerHUD.SendMessage("SPBarLight");
                }
                if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipENDrainChance)
                {
                    Global.GameData.PlayerCurrEnergy += 25;
                    PlayerHUD.SendMessage("ENBarLight");
                }
                // Spawns a half-size soul worth 10% of Spirits, capped at 5000; Spirits 800 yields
                // 80.
                if(Random.Range(0.0f, 100.0f) <= Global.GameData.EquipSpiritDrainChance)
                {
                    int SoulsValueDrain = 0;
                    GameObject SoulDrain = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity);
                    SoulDrain.transform.localScale = new Vector2(0.5f, 0.5f);
                    SoulsValueDrain = 10 * Spirits / 100;
                    if(SoulsValueDrain > 5000)
                        SoulsValueDrain = 5000;
                    SoulDrain.GetComponent<Soul>().SoulValue = SoulsValueDrain;
                }
            }
            // While defending, a skill hit only triggers the shield push. Otherwise poison and
            // burn skip the base percentage roll and need only beat resistance. SkillATKBonus
            // multiplies damage after the attack bonus and before absorb. There is no crit or
            // pierce, the fire path skips the attack effect bonus, and a survivor is always passed
            // to Stunned.
            if(coll.gameObject.tag == "PlayerSkillAttack")
                if(!Defend)
                {
                    PlayerSkillAttack Script = null;
                    Script = coll.gameObject.GetComponent<PlayerSkillAttack>();
                    if(Script.Poison)
                        if(!(Random.Range(0.0f, 100.0f) <= PoisonResistence))
                            Poison = true;
                    int SDMG = 0;
                    SDMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                    GameObject Temp1 = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, (Foot.position.y + Random.Range(0.4f, 0.6f)), -0.2f), Quaternion.identity);
                    Temp1.transform.localScale = new Vector2(1.2f, 1.2f);
                    Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    if(!Script.Fire)
                    {
                        GameObject Blood1 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                        Blood1.transform.parent = transform;
                        Blood1.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28,255));
                        SDMG += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * SDMG / 100;
                        SDMG = (int)( SDMG * Script.SkillATKBonus);
                        SDMG = (int)( SDMG - (( SDMG * DMGAbsorb) /100));
                    }
                    else
                    {
                        if(Global.GameData.EffectBonusFireAttack)
                            SDMG += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100);
                        SDMG = (int)( SDMG * Script.SkillATKBonus);
                        SDMG = (int)( SDMG - ((SDMG * FireDMGAbsorb) /100));
                        GameObject Fire1 = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                        Fire1.transform.parent = transform;
                        if(!(Random.Range(0.0f, 100.0f) <= BurnResistence))
                            Burn = true;
                    }
                    GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                    Banner.GetComponent<Damage>().DMG = SDMG;
                    HP -= SDMG;
                    StartCoroutine(ChangeColor());
                    PlayAudio(Random.Range(0,3), 0.5f);
                    if(HP > 0)
                        Stunned(Player.transform);
                    else
                        AttackerPosition = coll.transform;
                }
                else if(!ImmortalAfterDefend)
                    ShiledDefend(Player);
            // A raised shield blocks only hits from the side the soldier faces. A negative scale
            // faces right, so a source on the right with scale below 0, or on the left with scale
            // above 0, is blocked and the method returns. Damage is the IllusionAttack's own DMG
            // less the matching absorb, and burn and poison use the 15% and 20% rolls as melee
            // does.
            if(coll.gameObject.tag == "IllusionAttack")
            {
                if(Defend)
                    if(transform.position.x < coll.transform.position.x && transform.localScale.x < 0 || transform.position.x > coll.transform.position.x && transform.localScale.x > 0)
                        {
                            if(!ImmortalAfterDefend)
                                ShiledDefend(coll.gameObject);
                            return;
                        }    
                StartCoroutine(ChangeColor());
                PlayAudio(Random.Range(0,3), 0.5f);
                IllusionAttack Script = coll.transform.GetComponent<IllusionAttack>();
                int DMG = Script.DMG;
                GameObject Temp1 = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, (Foot.position.y + Random.Range(0.4f, 0.6f)), -0.2f), Quaternion.identity);
                Temp1.transform.localScale = new Vector2(1.2f, 1.2f);
                Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                if(!Script.Fire)
                {
                    GameObject Blood1 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                    Blood1.transform.parent = transform;
                    Blood1.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
                    DMG = (int)( DMG - (( DMG * DMGAbsorb) /100));
                }
                else
                {
                    DMG = (int)( DMG - (( DMG * FireDMGAbsorb) /100));
                    if(Random.Range(0.0f, 100.0f) <= 15)
                        if(!(Random.Range(0.0f, 100.0f) <= BurnResistence))
                            Burn = true;
                }
                if(Script.Poison)
                    if(Random.Range(0.0f, 100.0f) <= 20)
                        if(!(Random.Range(0.0f, 100.0f) <= PoisonResistence))
                            Poison = true;
                GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                Banner.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
                if(HP > 0)
                    Stunned(coll.transform);
                else
                    AttackerPosition = coll.transform;
            }
            // Uses the same facing-based block as IllusionAttack. Holy items deal SpecialDMG
            // instead of DMG before the absorb, and fire and poison apply on the resistance roll
            // alone.
            if(coll.gameObject.tag == "Item")
            {
                if(Defend)
                    if(transform.position.x < coll.transform.position.x && transform.localScale.x < 0 || transform.position.x > coll.transform.position.x && transform.localScale.x > 0)
                        {
                            if(!ImmortalAfterDefend)
                                ShiledDefend(coll.gameObject);
                            return;
                        }
                ConsumableItems ConsumableScript = coll.gameObject.GetComponent<ConsumableItems>();
                int IDMG = ConsumableScript.DMG;
                if(ConsumableScript.Holy)
                    IDMG = ConsumableScript.SpecialDMG;
                if(!ConsumableScript.Fire)
                    IDMG = (int)( IDMG - (( IDMG * DMGAbsorb) /100));
                else
                {
                    IDMG = (int)( IDMG - (( IDMG * FireDMGAbsorb) /100));
                    if(!(Random.Range(0.0f, 100.0f) <= BurnResistence))
                        Burn = true;
                }
                if(ConsumableScript.Poison)
                    if(!(Random.Range(0.0f, 100.0f) <= PoisonResistence))
                        Poison = true;
                GameObject Banner1 = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                Banner1.GetComponent<Damage>().DMG = IDMG;
                HP -= IDMG;
                PlayAudio(Random.Range(0,3), 0.5f);
                StartCoroutine(ChangeColor());
                if(HP > 0)
                    Stunned(coll.transform);
                else
                    AttackerPosition = coll.transform;
            }
            // Deals 5% of MaxHP in integer math, so MaxHP 1050 takes 52. Trap contacts while
            // stunned deal no damage. The trap's Center child sets the knockback and blood
            // direction.
            if(coll.gameObject.tag == "Trap")
            {
                int DMG7 = (MaxHP * 5 / 100);
                if(!Stun)
                {
                    GameObject Banner3 = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                    Banner3.GetComponent<Damage>().DMG = DMG7;
                    HP -= DMG7;
                    if(HP > 0)
                        Stunned(coll.transform.Find("Center"));
                    else
                        AttackerPosition = coll.transform.Find("Center");
                    StartCoroutine(ChangeColor());
                    PlayAudio(Random.Range(0,3), 0.5f);
                    GameObject Blood3 = (GameObject)Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y + 0.5f), Quaternion.identity);
                    Blood3.transform.parent = transform;
                    Blood3.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, transform.position.x, new Color32(175, 17, 28, 255));
                    Instantiate(Bones, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity);
                }
            }
            // Sets HP to 0 and freezes the body; Update's HP check performs the death. No attacker
            // is recorded here.
            if(coll.gameObject.tag == "DeathTerrian")
            {
                HP = 0;
                Rigidbody2D.isKinematic = true;
            }
        }
    }
}
