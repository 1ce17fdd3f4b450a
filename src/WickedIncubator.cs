/*
 * Runs one stationary enemy that charges timed attacks while its active area reports the player is
 * near, takes damage from several trigger tags, suffers poison and burn over time, and records its
 * own defeat in the shared save data. Start caches child objects and components, scales HP and
 * Spirits by level, and deactivates the object at once if the save data already marks this enemy
 * as killed. Each frame, Update ticks the status effects, advances the attack charge, refreshes
 * the HP bar and calls Remove(true) once HP falls to zero or below. SpawnLittleSkeleton,
 * EndAttack, FlipX, Death, Respawn and SpawnSpiritAndSoul are not called from within this class.
 */
using System;
using System.Collections.Generic;
using System.Collections;

[Serializable]
public class WickedIncubator : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Shared game state: the per-enemy defeat flags, player stats, equipment and effect modifiers,
    /// dialog state and player death flag are all read from here.
    /// </summary>
    private GlobalVar Global;
    private UnityEngine.GameObject Player;
    private UnityEngine.GameObject Warning;
    private UnityEngine.Transform Foot;
    private UnityEngine.Transform ActiveArea;
    /// <summary>
    /// Its Active flag decides whether Update charges attacks or cancels them.
    /// </summary>
    private WIActiveArea WIActiveArea;
    private UnityEngine.Transform HUD;
    private EnemyHUD HUDHP;
    private List<UnityEngine.GameObject> SpawnArray = new List<UnityEngine.GameObject>(4);
    /// <summary>
    /// One-based index into Global.GameData.Enemys, so an ID of 1 maps to slot 0.
    /// </summary>
    public int ID;
    public UnityEngine.GameObject DMGBanner;
    public UnityEngine.GameObject Soul;
    public UnityEngine.GameObject EnemySpirit;
    public UnityEngine.GameObject HitEffect;
    public UnityEngine.GameObject Blood;
    public UnityEngine.GameObject Flesh;
    public UnityEngine.GameObject Fire;
    public UnityEngine.GameObject PlayerHUD;
    public UnityEngine.GameObject LittleSkeleton;
    private UnityEngine.GameObject PoisonEffect;
    private UnityEngine.GameObject BurnEffect;
    private UnityEngine.Rigidbody2D Rigidbody2D;
    private UnityEngine.Animator Animator;
    private bool Grounded;
    private bool WallSensor;
    private bool Attack;
    public int LV = 1;
    public int HP;
    private int MaxHP;
    /// <summary>
    /// Percentage of physical damage removed from each hit, so 30 turns a hit of 100 into 70.
    /// </summary>
    public float DMGAbsorb = 30;
    public float FireDMGAbsorb = 20;
    /// <summary>
    /// Percentage chance to ignore poison once it has been rolled; BurnResistence does the same for
    /// burn.
    /// </summary>
    public float PoisonResistence;
    public float BurnResistence;
    public int Spirits;
    /// <summary>
    /// Number of little skeletons spawned; Update starts no new charge once it reaches 10, and
    /// Remove(true) resets it.
    /// </summary>
    public int SpawnCount;
    private bool Poison;
    private bool Burn;
    /// <summary>
    /// Seconds accumulated toward the next damage tick; PoisonSec and BurnSec count the ticks
    /// already dealt.
    /// </summary>
    private float PoisonCount;
    private float BurnCount;
    private int PoisonSec;
    private int BurnSec;
    /// <summary>
    /// Parallel to ItemsDropPerc: entry i of that list is the base drop percentage for Items[i].
    /// </summary>
    public UnityEngine.GameObject[] Items;
    public List<int> ItemsDropPerc = new List<int>();
    /// <summary>
    /// Cursor that SpawnDrops advances through Items; Remove(true) puts it back to 0 so drops start
    /// from the first item.
    /// </summary>
    private int Index;
    private int Perc;
    /// <summary>
    /// Indices 0 to 2 are picked at random for hit sounds, and index 3 is played on death.
    /// </summary>
    public UnityEngine.AudioClip[] Sounds;
    /// <summary>
    /// Set while a charge is under way; CountAttack climbs toward AttackTime, which Update rolls
    /// between 1 and 1.5 seconds for each charge.
    /// </summary>
    private bool ChargeAttack;
    private float CountAttack;
    private float AttackTime;
    private float CountEndAttack;
    private float ResetAttackTime;
    private bool IsEndAttack;

    public virtual void Start()
    {
        Global = (GlobalVar)(UnityEngine.GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar)));
        Player = UnityEngine.GameObject.Find("Player");
        Warning = this.transform.Find("Warning").gameObject;
        Foot = this.transform.Find("Foot");
        ActiveArea = this.transform.Find("ActiveArea");
        this.WIActiveArea = ActiveArea.GetComponent<WIActiveArea >();
        PoisonEffect = this.transform.Find("PoisonEffect").gameObject;
        BurnEffect = this.transform.Find("BurnEffect").gameObject;
        Rigidbody2D = GetComponent<UnityEngine.Rigidbody2D>();
        Animator = GetComponent<UnityEngine.Animator>();
        // MaxHP is taken after SetGrowth, so the level-scaled HP counts as full health for the bar
        // and for trap damage.
        SetGrowth();
        MaxHP = HP;
        HUD = transform.Find("HUD");
        HUDHP = (EnemyHUD)HUD.Find("BarBG").GetComponent(typeof(EnemyHUD));
        PlayerHUD = UnityEngine.Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
        ResetAttackTime = UnityEngine.Random.Range(0.7f, 1.1f);
        // An enemy already marked as defeated is only deactivated; it gets no death animation and
        // no drops.
        if (Global.GameData.Enemys[ID - 1])
            Remove(false);
        }
    /// <summary>
    /// Scales HP and Spirits by level using left-to-right integer math, so small values gain
    /// nothing: HP 1000 at LV 3 gives 1000/100*3 = 30 and becomes 1030, while Spirits 500 gives
    /// 6000/100*3 = 180 and becomes 680.
    /// </summary>
    public virtual void SetGrowth()
    {
        if (LV != 1)
        {
            HP += HP * 1 / 100 * LV;
            Spirits += Spirits * 12 / 100 * LV;
        }
        }
    /// <summary>
    /// Advances the charge that Update started. Once at least AttackTime has elapsed, it starts the
    /// attack animation and shows the warning sign for 0.3 seconds. Attack then stays true until
    /// EndAttack clears it, and this blocks any new charge.
    /// </summary>
    public virtual void StartAttack()
    {
        if (ChargeAttack && !Attack)
        {
            CountAttack += UnityEngine.Time.deltaTime;
            // The Death check keeps a charge that finishes on the frame of death from starting an
            // attack.
            if (!(CountAttack < AttackTime) && !(Animator.GetBool("Death")))
            {
                Animator.SetBool("Attack", true);
                Warning.SetActive(true);
                CountAttack = 0;
                ChargeAttack = false;
                Attack = true;
                StartCoroutine(RemoveWarning());
            }
        }
        }
    public virtual IEnumerator RemoveWarning()
    {
        yield return new UnityEngine.WaitForSeconds(0.3f);
        Warning.SetActive(false);
        }
    /// <summary>
    /// Clears the animator flag at once but keeps Attack set for another 0.2 to 0.5 seconds, which
    /// acts as a random cooldown before Update may start the next charge.
    /// </summary>
    public virtual IEnumerator EndAttack()
    {
        Animator.SetBool("Attack", false);
        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.5f));
        Attack = false;
        }
    /// <summary>
    /// Spawns a skeleton at the SpawnPos child, passes on this level and a reference back to this
    /// object, places it at depth 1.9, and launches it sideways with an upward push of 400.
    /// </summary>
    public virtual void SpawnLittleSkeleton()
    {
        UnityEngine.GameObject o = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.LittleSkeleton, this.transform.Find("SpawnPos").position, UnityEngine.Quaternion.identity);
        o.GetComponent<LittleSkeleton>().LV = LV;
        o.GetComponent<LittleSkeleton>().WickedIncubator = this.gameObject;
        UnityEngine.Vector3 pos = o.transform.position;
        pos.z = 1.9f;
        o.transform.position = pos;
        // With a positive own scale.x the skeleton is pushed toward +x and faced with scale.x -1;
        // otherwise it is pushed toward -x with scale.x 1.
        if (this.transform.localScale.x > 0)
        {
            o.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(500, 600), 400));
            var scale = o.transform.localScale;
            scale.x = -1;
            o.transform.localScale = scale;
        }
        else
        {
            o.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-500, -600), 400));
            var scale = o.transform.localScale;
            scale.x = 1;
            o.transform.localScale = scale;
        }
        SpawnCount++;
        }
    /// <summary>
    /// Uses scale.x -1 when the player is level with or to the right of this enemy, and 1 when the
    /// player is to the left.
    /// </summary>
    public virtual void FlipX()
    {
        if (!(Player.transform.position.x < this.transform.position.x))
        {
            var scale = this.transform.localScale;
            scale.x = -1;
            this.transform.localScale = scale;
        }
        else
        {
            var scale = this.transform.localScale;
            scale.x = 1;
            this.transform.localScale = scale;
        }
        }
    /// <summary>
    /// Flashes the sprite red for 0.15 seconds as hit feedback, then resets it to plain white.
    /// </summary>
    public virtual IEnumerator ChangeColor()
    {
        GetComponent<UnityEngine.SpriteRenderer>().material.color = new UnityEngine.Color32(255, 103, 103, 255);
        yield return new UnityEngine.WaitForSeconds(0.15f);
        GetComponent<UnityEngine.SpriteRenderer>().material.color = new UnityEngine.Color32(255, 255, 255, 255);
        }
    /// <summary>
    /// Each full second of accumulated time deals 20 damage and counts one tick. After 30 ticks,
    /// poison ends, for a total of 600. Setting Poison again while it is active leaves PoisonSec as
    /// it is, so it does not extend the duration.
    /// </summary>
    public virtual void SetPoison()
    {
        if (Poison)
        {
            PoisonCount += UnityEngine.Time.deltaTime;
            if (!(PoisonCount < 1))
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
    /// Works like SetPoison but deals 50 per tick and ends after 15 ticks, for a total of 750.
    /// </summary>
    public virtual void SetBurn()
    {
        if (Burn)
        {
            BurnCount += UnityEngine.Time.deltaTime;
            if (!(BurnCount < 1))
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
    public virtual void PlayAudio(int Index, float Volume)
    {
        GetComponent<UnityEngine.AudioSource>().volume = Volume;
        GetComponent<UnityEngine.AudioSource>().clip = Sounds[Index];
        GetComponent<UnityEngine.AudioSource>().Play();
        }
    /// <summary>
    /// Plays the clip through the ActiveArea child's AudioSource, which is separate from the body
    /// source that PlayAudio uses.
    /// </summary>
    public virtual void PlayAttackAudio(int Index)
    {
        ActiveArea.GetComponent<UnityEngine.AudioSource>().clip = Sounds[Index];
        ActiveArea.GetComponent<UnityEngine.AudioSource>().Play();
        }
    /// <summary>
    /// Revives only the health and the death state. The collider comes back only if the death flag
    /// was set, and the saved defeat flag in GameData.Enemys is left unchanged.
    /// </summary>
    public virtual void Respawn()
    {
        if (Animator.GetBool("Death"))
        {
            GetComponent<UnityEngine.Collider2D>().enabled = true;
            Animator.SetBool("Death", false);
        }
        HP = MaxHP;
        }
    public virtual void Remove(bool ByHP)
    {
        // The false path only hides the object, as used by Start for enemies already marked as
        // killed.
        if (!ByHP)
            this.gameObject.SetActive(false);
        else
        {
            // The true path saves the defeat, clears every status and attack state, and plays the
            // death animation from its first frame. The object stays active so the animation can
            // run.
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
            SpawnCount = 0;
            Animator.SetBool("Attack", false);
            // Once Death is set, Update and OnTriggerEnter2D do nothing, so this branch runs only
            // once per death.
            Animator.SetBool("Death", true);
            Animator.Play("WickedIncubatorDeath", -1, 0f);
            Warning.SetActive(false);
            Global.GameData.WickedIncubatorDeathCount = Global.GameData.WickedIncubatorDeathCount + 1;
        }
        }
    /// <summary>
    /// Turns the collider off so a dying enemy receives no more trigger hits.
    /// </summary>
    public virtual void Death()
    {
        GetComponent<UnityEngine.Collider2D>().enabled = false;
        }
    /// <summary>
    /// Spawns the spirit effect and a soul worth the full level-scaled Spirits, then rolls the item
    /// drops.
    /// </summary>
    public virtual void SpawnSpiritAndSoul()
    {
        UnityEngine.Object.Instantiate(this.EnemySpirit, this.transform.position, UnityEngine.Quaternion.identity);
        UnityEngine.GameObject soul = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Soul, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.4f), UnityEngine.Quaternion.identity);
        soul.GetComponent<Soul>().SoulValue = Spirits;
        SpawnDrops();
        }
    /// <summary>
    /// Rolls each item in turn by calling itself until Index passes the end of Items. ItemsDropPerc
    /// needs an entry for every index of Items, and Items must not be empty.
    /// </summary>
    public virtual void SpawnDrops()
    {
        // Perc runs from 1 to 100. The item drops when Perc is at or below the threshold. With a
        // base of 30, PlayerItemDiscovery 100 and EffectItemDiscovery 5, the threshold is
        // 30*100/100+5 = 35, which is roughly a 35% chance.
        Perc = (int)UnityEngine.Random.Range(1f, 100);
        if (!(Perc > ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery))
        {
            // The drop lands at depth 10, just above the foot, with up to 0.2 units of random
            // horizontal jitter.
            UnityEngine.GameObject item = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Items[Index], new UnityEngine.Vector3(this.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10f), UnityEngine.Quaternion.identity);
        }
        Index++;
        if (Index < Items.Length)
            SpawnDrops();
        }
    public virtual void Update()
    {
        // Does nothing while the death animation plays or a dialog is open, so status ticks and
        // attack timing pause during dialogs.
        if (!(Animator.GetBool("Death") || Global.DialogActive))
        {
            if (!(Global.PlayerDeath))
            {
                SetBurn();
                SetPoison();
                if (WIActiveArea.Active)
                {
                    // A new charge begins only when no attack or charge is running and fewer than
                    // 10 skeletons have been spawned.
                    if (!Attack && !ChargeAttack && SpawnCount < 10)
                    {
                        AttackTime = UnityEngine.Random.Range(1f, 1.5f);
                        ChargeAttack = true;
                    }
                    
                    StartAttack();
                }
                else
                {
                    // Leaving the active area discards any partial charge, so the next charge
                    // starts over from zero.
                    CountAttack = 0;
                    ChargeAttack = false;
                    Warning.SetActive(false);
                }
            }
            if (!Global.PlayerDeath)
                HUDHP.SetHPBar(Player.transform.position, this.transform, HP, MaxHP);
            else
                HUD.gameObject.SetActive(false);
            // Death from any source, hits or status ticks, is settled here on the next frame and
            // not in the trigger handler. The death sound volume comes from AudioDistance.
            if (HP <= 0)
            {
                Remove(true);
                PlayAudio(3, GetComponent<AudioDistance >().SetAudio());
            }
        }
        }
    /// <summary>
    /// Tags are checked with separate if statements, and each branch applies its own damage
    /// formula. A dead enemy ignores every trigger.
    /// </summary>
    public virtual void OnTriggerEnter2D(UnityEngine.Collider2D coll)
    {
        if (!Animator.GetBool("Death"))
        {
            if (coll.gameObject.tag == "PlayerAttack")
            {
                // While the player is blinded, half of all basic attacks miss: a miss shows a
                // banner and returns before any damage, status effect or drain.
                if (Global.GameData.Blind && UnityEngine.Random.Range(1, 101) <= 50)
                {
                    UnityEngine.GameObject miss = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DMGBanner, this.transform.position, UnityEngine.Quaternion.identity);
                    miss.GetComponent<Damage>().Miss = true;
                    return;
                }
                // The pattern !(roll > X) means roll <= X, so X acts as a percentage chance. Here
                // poison needs a 20% roll and must then beat PoisonResistence.
                if (Global.GameData.EffectPoisonAttack && !(UnityEngine.Random.Range(0f, 100f) > 20) && !(UnityEngine.Random.Range(0f, 100f) <= PoisonResistence))
                    Poison = true;
                int DMG = 0;
                // Example: ATK 100 plus bonus 20 gives 120. A net effect of +10% makes 132, a 50%
                // crit makes 198, and 30 DMGAbsorb leaves 138 (198 minus 59.4, truncated). A
                // successful pierce roll skips the absorption step.
                DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                DMG += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100;
                if (!(UnityEngine.Random.Range(0f, 100f) > Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance))
                    DMG = DMG + (int)(DMG * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
                if (!(UnityEngine.Random.Range(0f, 100f) <= Global.GameData.EquipPierceChance))
                    DMG = (int)(DMG - (DMG * DMGAbsorb / 100));
                int FireDMG = 0;
                if (Global.GameData.EffectBonusFireAttack)
                    FireDMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
                if (Global.GameData.EffectAttackToFire)
                {
                    // Converting to fire zeroes physical damage and adds the full attack as fire, so
                    // ATK 150 adds 150.
                    FireDMG += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                    DMG = 0;
                }
                // Fire damage is reduced by FireDMGAbsorb and never by DMGAbsorb, and the cast
                // truncates toward zero.
                FireDMG = (int)(FireDMG - FireDMGAbsorb * FireDMG / 100);
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                UnityEngine.GameObject dmg = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DMGBanner, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.7f), UnityEngine.Quaternion.identity);
                dmg.GetComponent<Damage>().DMG = DMG + FireDMG;
                HP -= DMG + FireDMG;
                StartCoroutine(ChangeColor());
                UnityEngine.GameObject hitEffect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(HitEffect, new UnityEngine.Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), UnityEngine.Quaternion.identity);
                hitEffect.transform.localScale = new UnityEngine.Vector2(1.2f, 1.2f);
                // The larger hit effect for strong attacks is only visual and does not change the
                // damage.
                if (Global.PlayerStrongAttack)
                    hitEffect.transform.localScale = new UnityEngine.Vector2(1.6f, 1.6f);
                UnityEngine.Object.Instantiate(Flesh, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                // The fire effect and the 15% burn chance happen only when some fire damage
                // remains after absorption; otherwise blood flies away from the player.
                if (FireDMG == 0)
                {
                    UnityEngine.GameObject blood = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Blood, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                    blood.transform.parent = transform;
                    blood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, this.transform.position.x, new UnityEngine.Color32(175, 17, 28, 255));
                }
                else
                {
                    UnityEngine.GameObject fire = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Fire, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                    fire.transform.parent = transform;
                    if (!(UnityEngine.Random.Range(0f, 100f) > 15) && !(UnityEngine.Random.Range(0f, 100f) <= BurnResistence))
                        Burn = true;
                    }
                    if (!(UnityEngine.Random.Range(0f, 100f) > Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack))
                {
                    // HP drain restores 10% of the total damage dealt, and SP drain restores 10%
                    // of the player's maximum SP. Energy drain adds a flat 25. Each one flashes
                    // its HUD bar with SendMessage.
                    Global.GameData.PlayerCurrHP = Global.GameData.PlayerCurrHP + 10 * (DMG + FireDMG) / 100;
                    PlayerHUD.SendMessage("HPBarLight");
                }
                if (!(UnityEngine.Random.Range(0f, 100f) > Global.GameData.EquipSPDrainChance))
                {
                    Global.GameData.PlayerCurrSP = Global.GameData.PlayerCurrSP + 10 * Global.GameData.PlayerMaxSP / 100;
                    PlayerHUD.SendMessage("SPBarLight");
                }
                if (!(UnityEngine.Random.Range(0f, 100f) > Global.GameData.EquipENDrainChance))
                {
                    Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerCurrEnergy + 25;
                    PlayerHUD.SendMessage("ENBarLight");
                }

                if (!(UnityEngine.Random.Range(0f, 100f) > Global.GameData.EquipSpiritDrainChance))
                {
                    int DSpirits = 0;
                    UnityEngine.GameObject soul = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Soul, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.4f), UnityEngine.Quaternion.identity);
                    soul.transform.localScale = new UnityEngine.Vector2(0.5f, 0.5f);
                    // The half-size soul is worth 10% of Spirits, capped at 5000, so 680 Spirits
                    // gives 68.
                    DSpirits = 10 * Spirits / 100;
                    if (DSpirits > 5000)
                        DSpirits = 5000;
                    soul.GetComponent<Soul>().SoulValue = DSpirits;                    
                }
            }
            // Skill hits have no crit, pierce, miss or drain. Poison depends only on the skill
            // flag and resistance, with no 20% gate.
            if (coll.gameObject.tag == "PlayerSkillAttack")
            {
                PlayerSkillAttack skillatk = null;
                skillatk = coll.gameObject.GetComponent<PlayerSkillAttack>();
                if (skillatk.Poison && !(UnityEngine.Random.Range(0f, 100f) <= PoisonResistence))
                    Poison = true;
                int DMG = 0;
                DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                UnityEngine.GameObject hitEffect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(HitEffect, new UnityEngine.Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), UnityEngine.Quaternion.identity);
                hitEffect.transform.localScale = new UnityEngine.Vector2(1.2f, 1.2f);
                UnityEngine.Object.Instantiate(Flesh, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                // Physical skills apply the effect bonus, then the skill multiplier, then
                // absorption. Base 120 with a multiplier of 1.5 becomes 180, and after 30
                // DMGAbsorb this leaves 126.
                if (!skillatk.Fire)
                {
                    DMG += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100;
                    DMG = (int)(DMG * skillatk.SkillATKBonus);
                    DMG = (int)(DMG - DMG * DMGAbsorb / 100);
                    UnityEngine.GameObject blood = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Blood, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                    blood.transform.parent = transform;
                    blood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, this.transform.position.x, new UnityEngine.Color32(175, 17, 28, 255));
                }
                else
                {
                    // Fire skills skip the attack effect bonus and always burn unless
                    // BurnResistence succeeds.
                    if (Global.GameData.EffectBonusFireAttack)
                        DMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
                    DMG = (int)(DMG * skillatk.SkillATKBonus);
                    DMG = (int)(DMG - FireDMGAbsorb * DMG / 100);
                    UnityEngine.GameObject fire = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Fire, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                    fire.transform.parent = transform;
                    if (!(UnityEngine.Random.Range(0f, 100f) <= BurnResistence))
                        Burn = true;
                }
                UnityEngine.GameObject dmg = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DMGBanner, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.7f), UnityEngine.Quaternion.identity);
                dmg.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
            }
            // Illusion hits bring their own flat damage. Blood flies away from the illusion
            // instead of from the player.
            if (coll.gameObject.tag == "IllusionAttack")
            {
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                IllusionAttack illatk = coll.transform.GetComponent<IllusionAttack>();
                int DMG = illatk.DMG;
                UnityEngine.GameObject hitEffect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(HitEffect, new UnityEngine.Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.4f, 0.6f), -0.2f), UnityEngine.Quaternion.identity);
                hitEffect.transform.localScale = new UnityEngine.Vector2(1.2f, 1.2f);
                UnityEngine.Object.Instantiate(Flesh, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                if (!illatk.Fire)
                {
                    UnityEngine.GameObject blood = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Blood, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
                    blood.transform.parent = transform;
                    blood.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, this.transform.position.x, new UnityEngine.Color32(175, 17, 28, 255));
                    DMG = (int)(DMG - DMG * DMGAbsorb / 100);
                }
                else
                {
                    DMG = (int)(DMG - DMG * FireDMGAbsorb / 100);
                    // Fire illusions have a 15% burn chance, and poisonous ones a 20% poison
                    // chance, each checked against resistance.
                    if (!(UnityEngine.Random.Range(0f, 100f) > 15) && !(UnityEngine.Random.Range(0f, 100f) <= BurnResistence))
                        Burn = true;
                    }
                    if (illatk.Poison && !(UnityEngine.Random.Range(0f, 100f) > 20) && !(UnityEngine.Random.Range(0f, 100f) <= PoisonResistence))
                    Poison = true;
                UnityEngine.GameObject dmg = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DMGBanner, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.7f), UnityEngine.Quaternion.identity);
                dmg.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
            }
            // Item damage comes from the consumable itself, uses the matching absorption, and
            // shows no hit effect. Fire items always burn unless resisted.
            if (coll.gameObject.tag == "Item")
            {
                ConsumableItems cons = coll.gameObject.GetComponent<ConsumableItems>();
                int DMG = default (int);
                DMG = cons.DMG;
                if (! cons.Fire)
                    DMG = (int)(DMG - DMG * DMGAbsorb / 100);
                else
                    {
                    DMG = (int)(DMG - DMG * FireDMGAbsorb / 100);
                    if (!(UnityEngine.Random.Range(0f, 100f) <= BurnResistence))
                        Burn = true;
                    }
                    if (cons.Poison && !(UnityEngine.Random.Range(0f, 100f) <= PoisonResistence))
                    Poison = true;
                UnityEngine.GameObject dmg = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DMGBanner, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.7f), UnityEngine.Quaternion.identity);
                dmg.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                StartCoroutine(ChangeColor());
            }
            if (coll.gameObject.tag == "Trap")
            {
                // Trap hits ignore absorption and remove 5% of maximum HP, so a MaxHP of 1030
                // loses 51 per hit.
                int DMG = MaxHP * 5 / 100;
                UnityEngine.GameObject dmg = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(DMGBanner, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.7f), UnityEngine.Quaternion.identity);
                dmg.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
                StartCoroutine(ChangeColor());
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                UnityEngine.GameObject blood = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Blood, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.5f), UnityEngine.Quaternion.identity);
                blood.transform.parent = transform;
                // Blood flies away from the trap's Center child.
                blood.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x, this.transform.position.x, new UnityEngine.Color32(175, 17, 28, 255));
                UnityEngine.Object.Instantiate(Flesh, new UnityEngine.Vector2(this.transform.position.x, Foot.position.y + 0.6f), UnityEngine.Quaternion.identity);
            }
        }
        }
}
