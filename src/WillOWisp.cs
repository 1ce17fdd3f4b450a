/*
 * Runs one wisp enemy: it reads shared game state from the GlobalVar object, scales its stats by
 * level, blinks its eye on a random timer, draws its HP bar and takes damage through trigger
 * contacts from player attacks, skills, illusions and items. Every damage formula starts from
 * player and equipment values in Global.GameData and then subtracts the wisp's physical or fire
 * absorption percentage. When HP drops to zero, Update calls Remove(true), which sets this enemy's
 * killed flag and starts the death animation. Start hides the enemy at once if that flag is
 * already set. SpawnSpiritAndSoul and Death are not called within this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Math = System.Math;
using Array = System.Array;
using Random = UnityEngine.Random;

[Serializable]
public class WillOWisp : MonoBehaviour
{
    private GlobalVar Global;
    private GameObject Player;
    private GameObject EnemyAttack;
    private GameObject Warning;
    private Transform Foot;
    private GameObject Eye;
    private Transform HUD;
    private EnemyHUD HUDHP;
    /// <summary>
    /// ID is 1-based: ID - 1 indexes Global.GameData.Enemys, so it must be at least 1.
    /// </summary>
    public int ID;
    public GameObject DMGBanner;
    public GameObject Soul;
    public GameObject EnemySpirit;
    public GameObject HitEffect;
    public GameObject PlayerHUD;
    public GameObject Fire;
    private Rigidbody2D Rigidbody2D;
    private Animator Animator;
    private float EyeCount;
    private float CloseEyeTime;
    /// <summary>
    /// At level 1, SetGrowth leaves HP, DMG and Spirits unchanged.
    /// </summary>
    public int LV = 1;
    public int HP;
    private int MaxHP;
    public int DMG = 100;
    public int EnergyDMG = 30;
    /// <summary>
    /// Percentages taken off incoming physical and fire damage; 30 turns a 100-point hit into 70.
    /// </summary>
    public float DMGAbsorb = 30;
    public float FireDMGAbsorb = 20;
    public int Spirits;
    private float SPD;
    public GameObject[] Items;
    /// <summary>
    /// Drop chance in percent for the item at the same index in Items.
    /// </summary>
    public List<int> ItemsDropPerc = new List<int>();
    /// <summary>
    /// Cursor into Items while SpawnDrops recurses; Remove(true) resets it to 0.
    /// </summary>
    private int Index = 0;
    private int Perc = 0;
    public AudioClip[] Sounds;
    private Vector3 StartPos;
    private Vector2 Direction;
    public virtual void Start()
    {
        Global = (GameObject.Find("GlobalVar") as GameObject).GetComponent(typeof(GlobalVar)) as GlobalVar;
        EnemyAttack = transform.Find("EnemyAttack").gameObject;
        Player = GameObject.Find("Player");
        Eye = transform.Find("Eye").gameObject;
        Foot = transform.Find("Foot");
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();
        // Growth must run before DMG is copied to the attack collider and before MaxHP is taken
        // from HP, so both use the levelled values.
        SetGrowth();
        EnemyAttack.GetComponent<EnemyDMG>().FireDMG = DMG;
        CloseEyeTime = Random.Range(2f, 6f);
        StartPos = transform.position;
        MaxHP = HP;
        HUD = transform.Find("HUD");
        HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
        PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;
        // A true flag means this enemy was already killed, so Remove(false) only deactivates it.
        if (Global.GameData.Enemys[ID - 1]) Remove(false);
    }

    public virtual void SetGrowth()
    {
        if (LV != 1)
        {
            // Integer division truncates before the multiply: HP 500 at LV 3 gives 500*1/100 = 5,
            // times 3 = 15, so HP becomes 515. With HP under 100 the gain is 0. DMG 100 at LV 3
            // becomes 106, and Spirits 50 becomes 68.
            HP += (HP * 1 / 100) * LV;
            DMG += (DMG * 2 / 100) * LV;
            Spirits += (Spirits * 12 / 100) * LV;
        }
    }

    /// <summary>
    /// Tints the sprite red for 0.15 seconds as hit feedback, then sets it back to white.
    /// </summary>
    public virtual IEnumerator ChangeColor()
    {
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
        yield return new WaitForSeconds(0.15f);
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// One AudioSource is shared, so a new clip cuts off the one playing. Indices 0 to 2 are used
    /// for hit sounds and 3 for the death sound.
    /// </summary>
    public virtual void PlayAudio(int Index, float Volume)
    {
        GetComponent<AudioSource>().volume = Volume;
        GetComponent<AudioSource>().clip = Sounds[Index];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Undoes the death state only if it was set. The killed flag in GameData is not cleared here.
    /// </summary>
    public virtual void Respawn()
    {
        if (Animator.GetBool("Death"))
        {
            GetComponent<Collider2D>().enabled = true;
            Animator.SetBool("Death", false);
            EnemyAttack.GetComponent<Collider2D>().enabled = true;
            Eye.SetActive(true);
        }
        transform.position = StartPos;
        HP = MaxHP;
    }

    /// <summary>
    /// ByHP false just hides the object. True keeps the object active so the death animation can
    /// play, and leaves the body collider on until Death runs.
    /// </summary>
    public virtual void Remove(bool ByHP)
    {
        if (!ByHP)
        {
            gameObject.SetActive(false);
            return;
        }
        Eye.SetActive(false);
        EnemyAttack.GetComponent<Collider2D>().enabled = false;
        Global.GameData.Enemys[ID - 1] = true;
        Index = 0;
        Animator.SetBool("Death", true);
        // Layer -1 and normalized time 0 restart the death clip from its first frame.
        Animator.Play("WillOWispDeath", -1, 0f);
        Global.GameData.WillOWispDeathCount += 1;
    }

    public virtual void Death() => GetComponent<Collider2D>().enabled = false;

    public virtual void SpawnSpiritAndSoul()
    {
        Object.Instantiate(EnemySpirit, transform.position, Quaternion.identity);
        var TempSoul = Object.Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity) as GameObject;
        TempSoul.GetComponent<Soul>().SoulValue = Spirits;
        SpawnDrops();
    }

    /// <summary>
    /// Rolls once per entry in Items by recursing with Index. ItemsDropPerc[Index] is read before
    /// the bounds check, so both lists need at least one entry. Example: base 20,
    /// PlayerItemDiscovery 150, EffectItemDiscovery 5 gives 20*150/100 + 5 = 35, so rolls of 35 or
    /// less drop the item.
    /// </summary>
    public virtual void SpawnDrops()
    {
        Perc = (int)Random.Range(1f, 100f);
        if (Perc <= (ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery))
        {
            var TempItm = Object.Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f, 0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity) as GameObject;
        }
        Index += 1;
        if (Index < Items.Length) SpawnDrops();
    }

    public virtual void SetZeroHP() => HP = 0;

    public virtual IEnumerator SetEyes()
    {
        Eye.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Eye.SetActive(true);
    }

    /// <summary>
    /// Runs only while alive. Remove(true) sets the Death bool, so the death branch and its sound
    /// fire once.
    /// </summary>
    public virtual void Update()
    {
        if (!Animator.GetBool("Death"))
        {
            EyeCount += Time.deltaTime;
            if (EyeCount >= CloseEyeTime)
            {
                StartCoroutine(SetEyes());
                CloseEyeTime = Random.Range(2f, 6f);
                EyeCount = 0;
            }
            // The HP bar is hidden once the player dies and is not re-shown here.
            if (!Global.PlayerDeath) HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
            else HUD.gameObject.SetActive(false);
            if (HP <= 0)
            {
                Remove(true);
                PlayAudio(3, GetComponent<AudioDistance>().SetAudio());
            }
        }
    }

    /// <summary>
    /// Hits are ignored during death. Each tag branch computes its own damage, and only plain
    /// player attacks can crit, pierce, drain or be missed.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (!Animator.GetBool("Death"))
        {
            GameObject TempDMG;
            if (coll.gameObject.tag == "PlayerAttack") {
                // Random.Range with ints excludes 101, so this draws 1 to 100 and a blinded player
                // misses half the time, dealing no damage.
                if (Global.GameData.Blind && Random.Range(1, 101) <= 50) {
                    TempDMG = Object.Instantiate(DMGBanner, transform.position, Quaternion.identity) as GameObject;
                    TempDMG.GetComponent<Damage>().Miss = true;
                    return;
                }
                var DMG = 0;
                DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                // Bonus minus malus as a percentage: ATK 100 with a bonus of 20 gives 120.
                DMG += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100);
                // A crit adds the combined crit bonus percent: 120 with a 50 bonus becomes 180.
                if (Random.Range(0f, 100f) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) DMG = (int)(DMG + DMG * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage) / 100);
                // Absorption applies unless the pierce roll succeeds: 180 against 30 absorption
                // becomes 126.
                if (Random.Range(0f, 100f) > Global.GameData.EquipPierceChance) DMG = (int)(DMG - (DMG * DMGAbsorb / 100));
                var FireDMG = 0;
                // Fire damage comes from base attack alone. The bonus effect adds 20 percent of
                // it, and AttackToFire adds all of it and zeroes the physical part. With base 100
                // and both effects, fire is 120, and after 20 absorption it is 96.
                if (Global.GameData.EffectBonusFireAttack) FireDMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
                if (Global.GameData.EffectAttackToFire) {
                    FireDMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);
                    DMG = 0;
                }
                FireDMG = (int)(FireDMG - (FireDMGAbsorb * FireDMG / 100));
                PlayAudio(Random.Range(0, 3), 0.5f);
                TempDMG = Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity) as GameObject;
                // The banner and the HP loss both use the physical plus fire total.
                TempDMG.GetComponent<Damage>().DMG = DMG + FireDMG;
                HP -= DMG + FireDMG;
                StartCoroutine(ChangeColor());
                var TempHitEffect = Object.Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.2f, 0.4f), -0.2f), Quaternion.identity) as GameObject;
                TempHitEffect.transform.localScale = new Vector2(1.2f, 1.2f);
                if (Global.PlayerStrongAttack) TempHitEffect.transform.localScale = new Vector2(1.6f, 1.6f);
                // The fire effect is parented to the wisp so it follows it.
                if (FireDMG > 0) {
                    var TempFire = Object.Instantiate(Fire,new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity) as GameObject;
                    TempFire.transform.parent = transform;
                }
                // Heals the player by 10 percent of the damage dealt: 126 gives 12 HP.
                if (Random.Range(0f, 100f) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack) {
                    Global.GameData.PlayerCurrHP += (10 * (DMG + FireDMG)) / 100;
                    PlayerHUD.SendMessage("HPBarLight");
                }
                if (Random.Range(0f, 100f) <= Global.GameData.EquipSPDrainChance) {
                    // SP drain restores 10 percent of the player's max SP. Energy drain adds a
                    // flat 25.
                    Global.GameData.PlayerCurrSP += (10 * Global.GameData.PlayerMaxSP) / 100;
                    PlayerHUD.SendMessage("SPBarLight");
                }
                if (Random.Range(0f, 100f) <= Global.GameData.EquipENDrainChance) {
                    Global.GameData.PlayerCurrEnergy += 25;
                    PlayerHUD.SendMessage("ENBarLight");
                }
                if (Random.Range(0f, 100f) <= Global.GameData.EquipSpiritDrainChance) {
                    int SpiritValue = 0;
                    var TempSoul = Object.Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y + 0.4f), Quaternion.identity) as GameObject;
                    TempSoul.transform.localScale = new Vector2(0.5f, 0.5f);
                    // The bonus soul is worth 10 percent of Spirits, capped at 5000.
                    SpiritValue = (10 * Spirits / 100);
                    if (SpiritValue > 5000) SpiritValue = 5000;
                    TempSoul.GetComponent<Soul>().SoulValue = SpiritValue;
                }
            }

            // Skill damage skips crit, pierce and the drains. A non-fire skill applies bonus and
            // malus, then the skill multiplier, then physical absorption: base 100, multiplier 1.5
            // and absorption 30 give 105. A fire skill uses only the 20 percent fire bonus and
            // fire absorption.
            if (coll.gameObject.tag == "PlayerSkillAttack") {
                PlayerSkillAttack Skill = null;
                Skill = coll.gameObject.GetComponent<PlayerSkillAttack>();
                var DMG = 0;
                DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                if (!Skill.Fire) {
                    DMG += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * DMG / 100);
                    DMG = (int)(DMG * Skill.SkillATKBonus);
                    DMG = (int)(DMG - (DMG * DMGAbsorb / 100));
                }
                else {
                    if (Global.GameData.EffectBonusFireAttack) DMG += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20 / 100;
                    DMG = (int)(DMG * Skill.SkillATKBonus);
                    DMG = (int)(DMG - (FireDMGAbsorb * DMG / 100));
                    var TempFire = Object.Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + 0.6f), Quaternion.identity) as GameObject;
                    TempFire.transform.parent = transform;
                }
                TempDMG = Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity) as GameObject;
                TempDMG.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
                var TempHitEffect = Object.Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.2f, 0.4f), -0.2f), Quaternion.identity) as GameObject;
                TempHitEffect.transform.localScale = new Vector2(1.2f, 1.2f);
                if (Global.PlayerStrongAttack) TempHitEffect.transform.localScale = new Vector2(1.6f, 1.6f);
                StartCoroutine(ChangeColor());
                PlayAudio(Random.Range(0, 3), 0.5f);
            }

            // Illusion damage comes from the attacking object itself, and only absorption is
            // applied.
            if (coll.gameObject.tag == "IllusionAttack") {
                StartCoroutine(ChangeColor());
                PlayAudio(Random.Range(0, 3), 0.5f);
                var Illusion = coll.transform.GetComponent<IllusionAttack>();
                var DMG = Illusion.DMG;
                if (!Illusion.Fire) DMG = (int)(DMG - (DMG * DMGAbsorb / 100));
                else DMG = (int)(DMG - (DMG * FireDMGAbsorb / 100));
                var TempHitEffect = Object.Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.2f, 0.4f), -0.2f), Quaternion.identity) as GameObject;
                TempHitEffect.transform.localScale = new Vector2(1.2f, 1.2f);
                TempDMG = Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity) as GameObject;
                TempDMG.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
            }

            // Thrown items deal their own DMG minus absorption and spawn no hit effect.
            if (coll.gameObject.tag == "Item") {
                var ITM = coll.gameObject.GetComponent<ConsumableItems>();
                var DMG = default (int);
                DMG = ITM.DMG;
                if (!ITM.Fire) DMG = (int)(DMG - (DMG * DMGAbsorb / 100));
                else DMG = (int)(DMG - (DMG * FireDMGAbsorb / 100));
                TempDMG = Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity) as GameObject;
                TempDMG.GetComponent<Damage>().DMG = DMG;
                HP -= DMG;
                PlayAudio(Random.Range(0, 3), 0.5f);
                StartCoroutine(ChangeColor());
            }
        }
    }
}
