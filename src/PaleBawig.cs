/*
 * Runs one enemy that steers straight toward a point just above the Player whenever the player is
 * inside a box around it. When it lines up beside and slightly above the player, it charges
 * briefly and then starts an attack. Update runs each frame: it reads the sensors, ticks poison
 * and burn, moves, times the charge through StartAttack and ResetAttack, and calls Remove(true)
 * once HP reaches zero. OnTriggerEnter2D turns hits into HP loss and sets the Poison, Burn, Stun
 * and AttackerPosition state that the other methods read. Attack is cleared only after EndAttack
 * runs, and Stun only by EndStun or Remove, so those public methods must be called from outside
 * for the enemy to attack again or leave a stun. A death is saved in Global.GameData.Enemys under
 * ID, and that flag keeps the enemy hidden on later loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PaleBawig : MonoBehaviour {

    private GlobalVar Global;
    private GameObject Player;
    private GameObject Warning;
    /// <summary>
    /// Reference point for the player height checks in Update and for placing damage numbers,
    /// souls, drops and hit effects.
    /// </summary>
    private Transform Foot;
    /// <summary>
    /// Child points whose positions are tested against the Ground layer each frame to fill
    /// WallSensor and GroundSensor.
    /// </summary>
    private Transform Wall;
    private Transform Ground;
    private Transform HUD;
    private EnemyHUD HUDHP;
    /// <summary>
    /// One-based: slot ID - 1 of Global.GameData.Enemys holds whether this enemy has already been
    /// killed.
    /// </summary>
    public int ID;
    public GameObject DMGBanner;
    public GameObject Soul;
    public GameObject EnemySpirit;
    public GameObject HitEffect;
    public GameObject Blood;
    public GameObject Flesh;
    public GameObject Fire;
    public GameObject PlayerHUD;
    /// <summary>
    /// The spawned prefab needs EnemyDMG and PaleBawigPuke components, because SpawnPuke writes to
    /// both.
    /// </summary>
    public GameObject BawigPuke;
    private bool WallSensor;
    private bool GroundSensor;
    private GameObject PoisonEffect;
    private GameObject BurnEffect;
    private Rigidbody2D Rigidbody2D;
    private Animator Animator;
    /// <summary>
    /// Horizontal stand-off from the player at which a charge may begin, rolled between 1.2 and 1.7
    /// in Start and again after every attack.
    /// </summary>
    private float AttackDistance;
    /// <summary>
    /// Attack lasts from the charge firing until ResetAttack clears it. IsInAttack ends sooner and
    /// only stops FlipX, so facing is fixed during the swing.
    /// </summary>
    private bool Attack;
    private bool IsInAttack;
    private bool Stun;
    private int RandomAttack;
    private float RandY;
    private Vector2 MovePosition;
    /// <summary>
    /// Signed form of AttackDistance. It is negative when the player is to the right, so the target
    /// point lies on the side of the player where this enemy is.
    /// </summary>
    private float AttackDiscance2;
    public int LV = 1;
    public int HP;
    /// <summary>
    /// Copied from HP after SetGrowth, so it includes the level bonus. Respawn restores HP to it,
    /// and the HP bar and trap damage read it.
    /// </summary>
    private int MaxHP;
    public int DMG = 100;
    public int EnergyDMG = 30;
    public float DMGAbsorb = 30;
    public float FireDMGAbsorb = 20;
    public float PoisonResistence;
    public float BurnResistence;
    public int Spirits;
    /// <summary>
    /// Chase speed rolled once per enemy. Update scales it by 50*fixedDeltaTime, which with a 0.02
    /// step gives the same value in units per second.
    /// </summary>
    private float SPD;
    private bool Poison;
    private bool Burn;
    /// <summary>
    /// Seconds built up toward the next poison tick. PoisonSec counts ticks already applied.
    /// </summary>
    private float PoisonCount;
    private float BurnCount;
    private int PoisonSec;
    private int BurnSec;
    /// <summary>
    /// Parallel to ItemsDropPerc: entry i of that list is the base drop chance, in percent, for
    /// Items[i].
    /// </summary>
    public GameObject[] Items;
    public List<int> ItemsDropPerc = new List<int>();
    /// <summary>
    /// Cursor for the recursive walk in SpawnDrops. Remove(true) resets it to 0 so the walk starts
    /// at the first item.
    /// </summary>
    private int Index;
    private int Perc;
    public AudioClip[] Sounds;
    private Vector3 StartPos;
    /// <summary>
    /// True while the enemy is frozen and counting toward AttackTime before the attack fires.
    /// </summary>
    private bool ChargeAttack;
    private float CountAttack;
    private float AttackTime;
    private float CountEndAttack;
    private float ResetAttackTime;
    private bool IsEndAttack;
    /// <summary>
    /// Set when a hit takes HP to zero or below. ApplyDeathForce reads it once and then clears it.
    /// </summary>
    private Transform AttackerPosition;
    private Vector2 Direction;

    /// <summary>
    /// Looks up scene objects by name, so GlobalVar, Player, a main camera with HUD/HPSPEnergyHUD,
    /// and the Wall, Ground, Warning, Foot, effect and HUD children must all exist.
    /// </summary>
    public virtual void  Start (){
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        Player = GameObject.Find ("Player");
        Wall = transform.Find("Wall");
        Ground = transform.Find("Ground");
        Warning = transform.Find("Warning").gameObject;
        Foot = transform.Find("Foot");
        PoisonEffect = transform.Find("PoisonEffect").gameObject;
        BurnEffect = transform.Find("BurnEffect").gameObject;
        Rigidbody2D = GetComponent <Rigidbody2D> ();
        Animator = GetComponent <Animator> ();
        PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
        // Growth must run before MaxHP is copied, otherwise a full heal on Respawn would drop the
        // level bonus.
        SetGrowth();
        SPD = UnityEngine.Random.Range(3.5f,4.3f);
        StartPos = transform.position;
        MaxHP = HP;
        HUD = transform.Find("HUD");
        HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
        AttackDistance = UnityEngine.Random.Range(1.2f,1.7f);
        ResetAttackTime = UnityEngine.Random.Range(1f,1.7f);
        RandY = UnityEngine.Random.Range(-0.1f,0.8f);
        // An enemy already recorded as killed is hidden at once and does not fight again.
        if(Global.GameData.Enemys[ID - 1]) Remove(false);
    }

    /// <summary>
    /// The integer math runs left to right, so growth truncates. With HP 500 at LV 3: 500*1/100 =
    /// 5, times 3 = 15, giving HP 515. DMG 100 gets 100*2/100*3 = 6, giving 106. HP below 100 gains
    /// nothing.
    /// </summary>
    public virtual void SetGrowth(){
        if(LV != 1){
            HP += HP * 1/100 * LV;
            DMG += DMG * 2/100 * LV;
            Spirits += Spirits * 12 /100 * LV;
        }
    }

    /// <summary>
    /// Fires only after ChargeAttack has been held for AttackTime seconds (0.3 to 0.4, set in
    /// Update) with no stun and no attack running. A dead enemy keeps counting but never fires.
    /// </summary>
    public virtual void StartAttack(){
        if(ChargeAttack && !Stun && !Attack){
            CountAttack += Time.deltaTime;
            if(CountAttack >= AttackTime && !Animator.GetBool("Death")){
                Animator.SetBool("Attack1", true);
                Warning.SetActive(true);
                CountAttack = 0;
                ChargeAttack = false;
                IsInAttack = true;
                Attack = true;
                // The warning marker is visible for only the first 0.3 s of the attack.
                StartCoroutine(RemoveWarning());
            }
        }
    }

    /// <summary>
    /// The projectile carries this enemy's grown DMG and gets localScale.x, so it flies in the
    /// direction the enemy faces.
    /// </summary>
    public virtual void SpawnPuke(){
        GameObject Puke = (GameObject)Instantiate(BawigPuke, transform.Find("PukePoint").position , Quaternion.identity);
        Puke.GetComponent<EnemyDMG>().DMG = DMG;
        Puke.GetComponent<PaleBawigPuke>().PukeBehaviour(transform.localScale.x);
    }

    public virtual IEnumerator RemoveWarning(){
        yield return new WaitForSeconds(0.3f);
        Warning.SetActive(false);
    }

    /// <summary>
    /// The velocity is rebuilt from zero, so repeated calls don't stack. The horizontal speed is
    /// 275*Index*fixedDeltaTime. With the default 0.02 step and Index 1, that is 5.5 units/s. A
    /// localScale.x of -1 (facing left, as FlipX sets it) moves toward negative x, and 1 toward
    /// positive x, the way the spit flies.
    /// </summary>
    public virtual void StartSpeedAttack(int Index){
        Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
        // Only an exact -1 takes the leftward branch. Any other scale moves toward positive x.
        if(transform.localScale.x == -1)
            Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + -275 * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);
        else
            Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x + 275  * Index * Time.fixedDeltaTime, Rigidbody2D.velocity.y);     
    }

    /// <summary>
    /// Clears only horizontal speed, so vertical motion continues.
    /// </summary>
    public virtual void StopSpeedAttack(){
        Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y); 
    }

    /// <summary>
    /// Starts the recovery timer that ResetAttack reads, and rolls a new stand-off distance for the
    /// next approach.
    /// </summary>
    public virtual void EndAttack(){
        Animator.SetBool("Attack1", false);
        AttackDistance = UnityEngine.Random.Range(1.2f,1.7f);
        RandY = UnityEngine.Random.Range(-0.1f,0.8f);
        CountEndAttack = 0;
        IsEndAttack = true;
    }
    /// <summary>
    /// Two thresholds on one timer. With Time1 0.2 and ResetAttackTime 1.3, facing resumes after
    /// 0.2 s and a new charge is allowed after 1.3 s, when a fresh 1 to 1.7 s delay is rolled.
    /// </summary>
    public virtual void ResetAttack(float Time1){
        if(IsEndAttack){
            CountEndAttack += Time.deltaTime;
            if(CountEndAttack >= Time1)
                IsInAttack = false;
            if(CountEndAttack >= ResetAttackTime){
                Attack =  false;
                ResetAttackTime = UnityEngine.Random.Range(1f,1.7f);
                IsEndAttack = false;
            }
        }
    }

    /// <summary>
    /// Stunned checks this flag, so until it is cleared, later hits neither stun nor knock back.
    /// </summary>
    public virtual void EndStun()
    {
        Stun = false;
    }

    /// <summary>
    /// Exactly one of -1 or 1 is written, the sign StartSpeedAttack and SpawnPuke use for
    /// direction.
    /// </summary>
    public virtual void FlipX(){
        if(Player.transform.position.x < transform.position.x){
            transform.localScale = new Vector3(-1 , transform.localScale.y , transform.localScale.z);
        }else
            transform.localScale = new Vector3(1 , transform.localScale.y , transform.localScale.z);
    }

    /// <summary>
    /// Tints the sprite red for 0.15 s. Overlapping hits each start their own coroutine, and the
    /// last to finish restores white.
    /// </summary>
    public virtual IEnumerator ChangeColor(){
        GetComponent<SpriteRenderer>().material.color = new Color32(255,103,103,255);
        yield return new WaitForSeconds(0.15f);
        GetComponent<SpriteRenderer>().material.color = new Color32(255,255,255,255);
    }

    /// <summary>
    /// Cancels a pending charge, ends a running attack and plays the stun clip from its first
    /// frame, then knocks the body away from Target.
    /// </summary>
    public virtual void Stunned(Transform Target){
        if(!Stun){
            CountAttack = 0;
            ChargeAttack = false;
            Warning.SetActive(false);
            // Ending the attack here starts the recovery timer, so Attack still clears through
            // ResetAttack after the stun.
            if(Attack)
               EndAttack();
            Stun = true;
            Animator.Play("PaleBawigStun" , -1 , 0);
            float Critic = 1;
            // Doubling applies only to the player's strong attacks. Skills, illusions, items and
            // traps always use 1.
            if(Global.PlayerStrongAttack && Target.tag == "Player")
                Critic = 2;
            Rigidbody2D.velocity = Vector2.zero;
            // A Target at or left of the enemy pushes it toward +x. For example, a roll of 220
            // with Critic 2 gives a force of 440.
            if(Target.position.x <= transform.position.x)
                Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(200,250) * Critic , 0));
            else
                Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(-200,-250) * Critic , 0));
        }
    }

    /// <summary>
    /// Deals 20 HP at each full second. The 30th tick switches poison off, 600 HP in total. Setting
    /// Poison again while active does not reset PoisonSec.
    /// </summary>
    public virtual void SetPoison(){
        if(Poison){
            PoisonCount += Time.deltaTime;
            if(PoisonCount >= 1){
                HP -= 20;
                PoisonSec ++;
                PoisonCount = 0;
                PoisonEffect.SetActive(true);
            }
            // The tick counter is cleared here so the next poisoning lasts a full 30 ticks.
            if(PoisonSec >= 30){
                PoisonSec = 0;
                Poison = false;
            }
        }
    }

    /// <summary>
    /// Deals 50 HP per second for 15 ticks, 750 HP in total, counted the same way as SetPoison.
    /// </summary>
    public virtual void SetBurn(){
          if(Burn){
            BurnCount += Time.deltaTime;
            if(BurnCount >= 1){
                HP -= 50;
                BurnSec ++;
                BurnCount = 0;
                BurnEffect.SetActive(true);
            }
            if(BurnSec >= 15){
                BurnSec = 0;
                Burn = false;
            }
        }
    }

    /// <summary>
    /// Hit sounds use the enemy's own AudioSource, and each call replaces whatever clip was
    /// playing.
    /// </summary>
    public virtual void PlayAudio(int Index , float Volume){
        GetComponent<AudioSource>().volume = Volume;
        GetComponent<AudioSource>().clip = Sounds[Index];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Uses the Foot AudioSource, so an attack sound and a hit sound can play together.
    /// </summary>
    public virtual void PlayAttackAudio (int Index){
        Foot.GetComponent<AudioSource>().clip = Sounds[Index];
        Foot.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Undoes what Death and Remove(true) changed on the body and animator, then returns to the
    /// start position with full HP. The Enemys flag in GameData is left as is.
    /// </summary>
    public virtual void Respawn(){
        if(Animator.GetBool("Death")){
            GetComponent<Collider2D>().enabled = true;
            Rigidbody2D.isKinematic = false;
            Animator.SetBool("Death" , false);
            Animator.SetBool("Ground" , false);
            // Zero gravity restores the free movement that Update's velocity steering depends on.
            // Remove(true) had set it to 3.
            Rigidbody2D.gravityScale = 0; 
        }
        transform.position = StartPos;
        HP = MaxHP;
    }

    /// <summary>
    /// false only hides the object, which Start uses for enemies already killed. true begins the
    /// death sequence.
    /// </summary>
    public virtual void Remove(bool ByHP){
        if(!ByHP)
            gameObject.SetActive(false);
        else{
            Rigidbody2D.gravityScale = 3;
            // The small downward speed keeps Update's dead branch from reading velocity.y == 0 and
            // landing before the fall starts.
            Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x,-0.1f);
            // Saves the kill, so Start hides this enemy the next time it loads.
            Global.GameData.Enemys[ID - 1] = true;
            BurnSec = 0;
            BurnCount = 0;
            Burn = false;
            PoisonSec = 0;
            PoisonCount = 0;
            Poison = false;
            // Clearing the statuses and timers keeps a later Respawn from resuming a stale poison,
            // burn, charge or drop walk.
            Index = 0;
            Attack = false;
            ChargeAttack = false;
            IsInAttack = false;
            Stun = false;
            Animator.SetBool("Move", false);
            Animator.SetBool("Attack1", false);
            Animator.SetBool("Death" , true);
            Animator.Play("PaleBawigDeath" , -1 , 0);
            Warning.SetActive(false);
            Global.GameData.PaleBawigDeathCount ++;
        }
    }

    /// <summary>
    /// Launches the corpse up with force 450 and sideways away from the killing hit.
    /// AttackerPosition is cleared so the force applies only once.
    /// </summary>
    public virtual void ApplyDeathForce(){
        if(AttackerPosition != null){
            Rigidbody2D.velocity = Vector2.zero;
            if(AttackerPosition.position.x <= transform.position.x)
                Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(350,400) , 450));
            else
                Rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(-350,-400), 450));
            AttackerPosition = null;
        }
    }

    /// <summary>
    /// With the collider off and the body kinematic, no further hits are registered and physics
    /// stops moving the corpse.
    /// </summary>
    public virtual void Death(){
        GetComponent<Collider2D>().enabled = false;
        Rigidbody2D.isKinematic = true;
    }

    /// <summary>
    /// The soul carries the full grown Spirits value. The item drops follow.
    /// </summary>
    public virtual void SpawnSpiritAndSoul(){
        Instantiate(EnemySpirit , transform.position , Quaternion.identity);
        GameObject NewSoul = (GameObject)Instantiate(Soul , new Vector2(transform.position.x , Foot.position.y+0.4f) , Quaternion.identity);
        NewSoul.GetComponent<Soul>().SoulValue = Spirits;
        SpawnDrops();
    }

    /// <summary>
    /// Walks Items by recursion from Index, rolling once per item. The first entry is read before
    /// any length check, so Items needs at least one entry and ItemsDropPerc at least as many as
    /// Items.
    /// </summary>
    public virtual void SpawnDrops(){
        // Gives a whole-number roll from 1 to 100.
        Perc = (int)UnityEngine.Random.Range(1f,100);
        // With a base chance of 20, PlayerItemDiscovery 100 and EffectItemDiscovery 5, the
        // threshold is 20*100/100+5 = 25, so rolls of 25 or less drop the item.
        if(Perc <= ((ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery/100 + Global.GameData.EffectItemDiscovery)))
        {
            GameObject DropItem = (GameObject)Instantiate(Items[Index] , new Vector3(transform.position.x + UnityEngine.Random.Range(-0.2f,0.2f),Foot.position.y+0.4f,10) , Quaternion.identity);
        }
        Index ++;
        if(Index < Items.Length)
            SpawnDrops();
    }
    
    /// <summary>
    /// The living branch runs the full behaviour. After Remove(true) sets Death, only the landing
    /// check below runs, which is also why Remove(true) fires only once.
    /// </summary>
    public virtual void Update (){
        if(!Animator.GetBool("Death")){
            //Sensorier
            WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground"));
            GroundSensor = Physics2D.Linecast(Ground.position, Ground.position, 1 << LayerMask.NameToLayer("Ground"));
            // Horizontal speed is cleared each frame unless a knockback or attack dash should
            // carry on.
            if(!Stun && !Animator.GetBool("Attack1"))
               Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
            
            SetBurn();
            SetPoison();

            // Engagement box: within 15 units of Foot and no more than 8 above or below it, and
            // only while no dialog is open and the player is alive.
            if(Vector2.Distance(Player.transform.position, Foot.position) <= 15
               && Player.transform.position.y <= Foot.position.y + 8
               && Player.transform.position.y > Foot.position.y - 8
               && !Global.DialogActive && !Global.PlayerDeath)
            {
                 if(Player.transform.position.x > transform.position.x)
                 {
                     // Both branches aim at the same point 0.4 above the player. Only the sign of
                     // the stand-off differs.
                     Direction = ( new Vector2(Player.transform.position.x , Player.transform.position.y + 0.4f) - (Vector2)transform.position).normalized;
                     AttackDiscance2 = - AttackDistance;
                 }
                 else
                 {
                     Direction = ( new Vector2(Player.transform.position.x , Player.transform.position.y + 0.4f) - (Vector2)transform.position).normalized;
                     AttackDiscance2 = AttackDistance;
                 }
                // A charge needs the enemy within AttackDistance of the stand-off point and its
                // Foot 0.3 to 1.2 above the player. With AttackDistance 1.5, player at x 10 and
                // enemy at x 12, the point is x 11.5.
                if(!Attack && !Stun)
                   if( Vector2.Distance(new Vector2(Player.transform.position.x + AttackDiscance2 , Player.transform.position.y + 0.4f) , transform.position) <= AttackDistance)
                       if(Foot.position.y >= Player.transform.position.y + 0.3f)
                           if(Foot.position.y <= Player.transform.position.y + 1.2f)
                                if(!ChargeAttack)
                                {
                                  Animator.SetBool("Move" , false);
                                  AttackTime = UnityEngine.Random.Range(0.3f,0.4f);
                                  Rigidbody2D.velocity = Vector2.zero;
                                  ChargeAttack = true;
                                }
                // Movement stops while charging or attacking, so the charge holds still and the
                // attack dash is not overwritten.
                if(!Stun && !ChargeAttack && !Attack)
                { 
                    // Speed toward the player, for example 4*50*0.02 = 4 units per second.
                    Rigidbody2D.velocity = Direction * (SPD * 50 * Time.fixedDeltaTime);
                    if(WallSensor)
                       Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
                    if(GroundSensor){
                       // Touching ground blocks further descent but still allows climbing.
                       if(Rigidbody2D.velocity.y < 0)
                          Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, 0);  
                    }
                }
                // Facing is frozen until ResetAttack clears IsInAttack, so the attack keeps its
                // direction.
                if(!IsInAttack)
                   FlipX();
                StartAttack();
                ResetAttack(0.2f);
            }else{
               // Leaving the box stops movement and cancels a pending charge. An attack already
               // running is not cancelled.
               Rigidbody2D.velocity = Vector2.zero;
               CountAttack = 0;
               ChargeAttack = false;
               Warning.SetActive(false);
            }
            if(!Global.PlayerDeath){
               // HPBAR
               HUDHP.SetHPBar(Player.transform.position , transform , HP , MaxHP);
            }else
               HUD.gameObject.SetActive(false);
            // Damage from OnTriggerEnter2D and the status ticks is checked once per frame here.
            if(HP <= 0)
               Remove(true);
        }else
            if(Rigidbody2D.velocity.y == 0)
                Animator.SetBool("Ground" , true);
    }

    /// <summary>
    /// Each branch tests one tag. A hit sets AttackerPosition when it kills and stuns when it
    /// doesn't.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D coll){
        if(!Animator.GetBool("Death")){
           if(coll.gameObject.tag == "PlayerAttack")
           {
                // With Blind set, half of the player's hits miss, show a miss banner and do
                // nothing else.
                if(Global.GameData.Blind && UnityEngine.Random.Range(1,101) <= 50)
                {
                    GameObject NewObj = (GameObject)Instantiate(DMGBanner, transform.position,Quaternion.identity);
                    NewObj.GetComponent<Damage>().Miss = true;
                    return;
                }
                // Two rolls: a 20% chance, then a roll above PoisonResistence. With resistance 40
                // the overall chance is 12%.
                if(Global.GameData.EffectPoisonAttack && UnityEngine.Random.Range(0f,100f) <= 20 && UnityEngine.Random.Range(0f,100f) > PoisonResistence) 
                    Poison = true;
                int TotalDMG = 0;
                TotalDMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                // With ATK 100, equipment 20 and a bonus of 10: 120+12 = 132. A 50% crit gives
                // 198. Unless the hit pierces, 30 absorb leaves (int)138.6 = 138.
                TotalDMG += (Global.GameData.EffectBonusAttack  - Global.GameData.EffectMalusAttack) * TotalDMG/100;
                if(UnityEngine.Random.Range(0,100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) 
                    TotalDMG = (int)(TotalDMG + TotalDMG * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
                // A pierce skips physical absorption. It doesn't affect fire damage.
                if(UnityEngine.Random.Range(0,100f) > Global.GameData.EquipPierceChance)
                    TotalDMG = (int)(TotalDMG - TotalDMG * DMGAbsorb / 100);
                int TotalFireDMG = 0;
                if(Global.GameData.EffectBonusFireAttack)
                   TotalFireDMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20/100;
                if(Global.GameData.EffectAttackToFire){
                   TotalFireDMG += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                   TotalDMG = 0;
                }
                // With AttackToFire and bonus fire from base 120: 24+120 = 144 fire. After 20
                // absorb that is (int)115.2 = 115, and physical damage is 0.
                TotalFireDMG = (int)(TotalFireDMG - FireDMGAbsorb * TotalFireDMG/100);
                PlayAudio(UnityEngine.Random.Range(0,3) , 0.5f);//Hit SFX
                GameObject NewObj1 = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x , Foot.position.y +0.7f),Quaternion.identity);
                NewObj1.GetComponent<Damage>().DMG = TotalDMG + TotalFireDMG;
                HP -= (TotalDMG + TotalFireDMG);     
                StartCoroutine(ChangeColor());
                GameObject NewHitEffect = (GameObject)Instantiate(HitEffect , new Vector3(Foot.position.x,Foot.position.y + UnityEngine.Random.Range(0.4f,0.6f), - 0.2f), Quaternion.identity);
                NewHitEffect.transform.localScale = new Vector2(1.2f,1.2f);
                if(Global.PlayerStrongAttack)
                    NewHitEffect.transform.localScale = new Vector2(1.6f,1.6f);
                Instantiate(Flesh, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                // Any fire damage shows flames instead of blood and may add burning: a 15% chance,
                // then a resistance roll.
                if(TotalFireDMG == 0){
                   GameObject NewBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                   NewBlood.transform.parent = transform;
                   NewBlood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x , transform.position.x , new Color32(175,17,28,255));
                }
                else{
                    GameObject NewFire = (GameObject)Instantiate(Fire, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                    NewFire.transform.parent = transform;
                    if(UnityEngine.Random.Range(0f,100f) <= 15 && UnityEngine.Random.Range(0f,100f) > BurnResistence)
                        Burn = true;
                }
                // The stun chance doubles on strong attacks. A killing hit instead records the
                // player as the source for the death launch.
                if(HP > 0)
                {
                   float Critic = 1;
                   if(Global.PlayerStrongAttack)
                       Critic = 2;
                   if(UnityEngine.Random.Range(0,100f) <= Global.GameData.EquipStunChance * Critic)
                      Stunned(Player.transform); 
                }
                else
                   AttackerPosition = Player.transform;
                if(UnityEngine.Random.Range(0,100f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack)
                {
                   // Heals 10% of the damage dealt, for example 13 HP from 138.
                   Global.GameData.PlayerCurrHP += (10 * (TotalDMG + TotalFireDMG) / 100);
                   PlayerHUD.SendMessage("HPBarLight");   
                }
                if(UnityEngine.Random.Range(0,100f) <= Global.GameData.EquipSPDrainChance)
                {
                   Global.GameData.PlayerCurrSP += (10 * Global.GameData.PlayerMaxSP / 100);
                   PlayerHUD.SendMessage("SPBarLight");   
                }
                if(UnityEngine.Random.Range(0,100f) <= Global.GameData.EquipENDrainChance)
                {
                   Global.GameData.PlayerCurrEnergy += 25;
                   PlayerHUD.SendMessage("ENBarLight");   
                }
                if(UnityEngine.Random.Range(0,100f) <= Global.GameData.EquipSpiritDrainChance)
                {
                    int SoulValue = 0;
                    GameObject NewSoul = (GameObject)Instantiate(Soul , new Vector2(transform.position.x,Foot.position.y + 0.4f) , Quaternion.identity);
                    NewSoul.transform.localScale = new Vector2(0.5f,0.5f);
                    // The half-size soul holds 10% of Spirits, capped at 5000.
                    SoulValue =  10 * Spirits /100;
                    if(SoulValue > 5000)
                       SoulValue = 5000;
                    NewSoul.GetComponent<Soul>().SoulValue = SoulValue;
                }
            }

           if(coll.gameObject.tag == "PlayerSkillAttack")
           {
               PlayerSkillAttack PSA = null;
               PSA = coll.gameObject.GetComponent<PlayerSkillAttack>();
               // Unlike normal attacks, skill poison has no 20% gate, only the resistance roll.
               if(PSA.Poison && UnityEngine.Random.Range(0f,100f) > PoisonResistence) 
                    Poison = true;
               int TotalDMG = 0;
               TotalDMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
               GameObject NewHitEffect = (GameObject)Instantiate(HitEffect , new  Vector3(Foot.position.x,Foot.position.y + UnityEngine.Random.Range(0.4f,0.6f), - 0.2f), Quaternion.identity);
               NewHitEffect.transform.localScale = new Vector2(1.2f,1.2f);
               Instantiate(Flesh, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
               if(!PSA.Fire)
               {
                   TotalDMG += (Global.GameData.EffectBonusAttack  - Global.GameData.EffectMalusAttack) * TotalDMG/100;
                   // Skills get the effect bonus and SkillATKBonus but no crit or pierce. For
                   // example, 120 times 1.5 = 180, and 30 absorb leaves 126.
                   TotalDMG = (int)(TotalDMG * PSA.SkillATKBonus);
                   TotalDMG = (int)(TotalDMG - TotalDMG * DMGAbsorb/100);
                   GameObject NewBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                   NewBlood.transform.parent = transform;
                   NewBlood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x , transform.position.x , new Color32(175,17,28,255));
               }else{
                   if(Global.GameData.EffectBonusFireAttack)
                      TotalDMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20/100;
                   TotalDMG = (int)(TotalDMG * PSA.SkillATKBonus);
                   TotalDMG = (int)(TotalDMG - FireDMGAbsorb * TotalDMG/100);
                   GameObject NewFire = (GameObject)Instantiate(Fire, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                   NewFire.transform.parent = transform;
                   // A fire skill burns on the resistance roll alone.
                   if(UnityEngine.Random.Range(0f,100f) > BurnResistence)
                       Burn = true;
               }
               GameObject NewObj1 = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x , Foot.position.y +0.7f),Quaternion.identity);
               NewObj1.GetComponent<Damage>().DMG = TotalDMG;
               HP -= TotalDMG;
               StartCoroutine(ChangeColor());
               PlayAudio(UnityEngine.Random.Range(0,3) , 0.5f);//Hit SFX
               // A surviving target is always sent to Stunned, though that does nothing while
               // already stunned.
               if(HP > 0)
                  Stunned(Player.transform);
               else
                  AttackerPosition = coll.transform;
           }    

           if(coll.gameObject.tag == "IllusionAttack"){
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0,3) , 0.5f);//Hit SFX
                IllusionAttack Illusion = coll.transform.GetComponent<IllusionAttack>();
                // The illusion supplies its own base damage, and player stats aren't added.
                int TotalDMG = Illusion.DMG;
                GameObject NewHitEffect = (GameObject)Instantiate(HitEffect , new Vector3(Foot.position.x,Foot.position.y + UnityEngine.Random.Range(0.4f,0.6f), - 0.2f), Quaternion.identity);
                NewHitEffect.transform.localScale = new Vector2(1.2f,1.2f);
                Instantiate(Flesh, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                if(!Illusion.Fire)
                {
                   GameObject NewBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
                   NewBlood.transform.parent = transform;
                   NewBlood.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x , transform.position.x, new Color32(175,17,28,255));
                   TotalDMG = (int)(TotalDMG - TotalDMG * DMGAbsorb/100);
                }else{
                   // Illusion burn and poison use the same 15% and 20% gates as normal attacks.
                   TotalDMG = (int)(TotalDMG - TotalDMG * FireDMGAbsorb/100);
                   if(UnityEngine.Random.Range(0f,100f) <= 15 && UnityEngine.Random.Range(0f,100f) > BurnResistence)
                        Burn = true;
                }
                if(Illusion.Poison && UnityEngine.Random.Range(0f,100f) <= 20 && UnityEngine.Random.Range(0f,100f) > PoisonResistence) 
                    Poison = true;
                GameObject NewObj2 = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x , Foot.position.y +0.7f),Quaternion.identity);
                NewObj2.GetComponent<Damage>().DMG = TotalDMG;
                HP -= TotalDMG;
                if(HP > 0)
                   Stunned(coll.transform);
                else
                   AttackerPosition = coll.transform;
           }

           if(coll.gameObject.tag == "Item"){
               ConsumableItems Item = coll.gameObject.GetComponent<ConsumableItems>();
               int TotalDMG = default(int);
               // Consumable items use their own damage, with fire burning and poison checked
               // against resistance only.
               TotalDMG = Item.DMG;
               if(!Item.Fire)
                   TotalDMG = (int)(TotalDMG - TotalDMG * DMGAbsorb/100);
               else{
                   TotalDMG = (int)(TotalDMG - TotalDMG * FireDMGAbsorb/100);
                   if(UnityEngine.Random.Range(0f,100f) > BurnResistence)
                       Burn = true;
               }
               if(Item.Poison && UnityEngine.Random.Range(0f,100f) > PoisonResistence) 
                    Poison = true;
               GameObject NewObj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x , Foot.position.y +0.7f),Quaternion.identity);
               NewObj.GetComponent<Damage>().DMG = TotalDMG;
               HP -= TotalDMG;
               PlayAudio(UnityEngine.Random.Range(0,3) , 0.5f);//Hit SFX
               StartCoroutine(ChangeColor());
               if(HP > 0)
                  Stunned(coll.transform);
               else
                  AttackerPosition = coll.transform;
           }

           if(coll.gameObject.tag == "Trap"){
               // Five percent of MaxHP, integer-truncated. MaxHP 515 gives 25.
               int TotalDMG = MaxHP * 5/100;
               // A trap does nothing to a stunned enemy, so the knockback can't chain repeated
               // trap hits.
               if(!Stun)
               {
                   GameObject NewObj = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x , Foot.position.y +0.7f),Quaternion.identity);
                   NewObj.GetComponent<Damage>().DMG = TotalDMG;
                   HP -= TotalDMG; 
                   if(HP > 0)
                      Stunned(coll.transform.Find("Center"));
                   else
                      AttackerPosition = coll.transform.Find("Center");
                   StartCoroutine(ChangeColor());
                   PlayAudio(UnityEngine.Random.Range(0,3) , 0.5f);//Hit SFX
                   GameObject NewBlood = (GameObject)Instantiate(Blood, new Vector2(transform.position.x , Foot.position.y + 0.5f),Quaternion.identity);
                   NewBlood.transform.parent = transform;
                   NewBlood.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x , transform.position.x , new Color32(175,17,28,255));
                   Instantiate(Flesh, new Vector2(transform.position.x , Foot.position.y +0.6f),Quaternion.identity);
               }
           }
           if(coll.gameObject.tag == "DeathTerrian"){
             // Update sees HP at zero on its next frame and runs Remove(true). The kinematic body
             // stops physics from moving it meanwhile.
             HP = 0;
             Rigidbody2D.isKinematic = true;
           }
        }
       }
}
