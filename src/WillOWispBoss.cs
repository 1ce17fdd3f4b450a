/*
 * Controls a wisp enemy that blinks its eye at random intervals, dives at a stored player position
 * once AttackFollowPlayer is called, and takes damage from four kinds of trigger hits. Start has
 * to run first: it caches child objects, copies DMG and EnergyDMG into the EnemyAttack child's
 * EnemyDMG, and records StartPos and MaxHP so Respawn can restore them. Update runs the blink
 * timer and the dive, and calls Remove once HP reaches zero or BossAnimator's "Death" bool is set.
 * The Animator "Death" bool then stops both Update and OnTriggerEnter2D until Respawn clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WillOWispBoss : MonoBehaviour
{
    private GlobalVar Global;
    private GameObject Player;
    private GameObject EnemyAttack;
    private GameObject Warning;
    private Transform Foot;
    private GameObject Eye;

    public GameObject DMGBanner;
    public GameObject EnemySpirit;
    public GameObject HitEffect;
    public GameObject PlayerHUD;
    public GameObject Fire;

    private Rigidbody2D Rigidbody2D;
    private Animator Animator;

    /// <summary>
    /// Seconds since the last blink; Update compares it with CloseEyeTime and resets it to zero
    /// after each blink.
    /// </summary>
    private float EyeCount;
    private float CloseEyeTime;
    /// <summary>
    /// Set by AttackFollowPlayer and cleared by Respawn; while it is true, Update moves the enemy
    /// toward PlayerPos.
    /// </summary>
    private bool CanMove;
    /// <summary>
    /// The player's position, sampled once when AttackFollowPlayer runs, so the dive aims at where
    /// the player was, not where the player is now.
    /// </summary>
    private Vector2 PlayerPos;
    private Quaternion newRotation;

    public int HP;
    /// <summary>
    /// Copy of the inspector HP taken in Start, which Respawn uses to refill HP.
    /// </summary>
    private int MaxHP;
    public int DMG = 100;
    public int EnergyDMG = 30;
    /// <summary>
    /// Percent of damage removed from non-fire hits; for example, 30 turns a 100-damage hit into
    /// 70.
    /// </summary>
    public float DMGAbsorb = 30;
    public float FireDMGAbsorb = 20;
    public int Spirits;
    public float SPD;

    public Animator BossAnimator;
    public AudioClip[] Sounds;

    private Vector3 StartPos;
    private Vector2 Direction;

    public void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
        EnemyAttack = transform.Find("EnemyAttack").gameObject;
        Player = GameObject.Find("Player");
        Eye = transform.Find("Eye").gameObject;
        Foot = transform.Find("Foot");
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();

        EnemyAttack.GetComponent<EnemyDMG>().FireDMG = DMG;
        EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
        // The first blink comes after a random 2 to 6 seconds.
        CloseEyeTime = UnityEngine.Random.Range(2f, 6f);

        StartPos = transform.position;
        MaxHP = HP;
    }

    /// <summary>
    /// Tints the sprite's material red for 0.15 seconds as hit feedback, then sets it to plain
    /// white rather than to any earlier colour.
    /// </summary>
    public IEnumerator ChangeColor()
    {
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
        yield return new WaitForSeconds(0.15f);
        GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Index must fall within Sounds. Hit handlers pick 0 to 2 (the int Random.Range excludes its
    /// upper bound) and the death path in Update uses 3, so Sounds needs at least four clips.
    /// </summary>
    public void PlayAudio(int Index, float Volume)
    {
        GetComponent<AudioSource>().volume = Volume;
        GetComponent<AudioSource>().clip = Sounds[Index];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Returns the enemy to its start position with full HP. The death-related parts are undone
    /// only if Remove had set the "Death" bool. CanMove is cleared, so the enemy waits for another
    /// AttackFollowPlayer.
    /// </summary>
    public void Respawn()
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
        CanMove = false;
    }

    /// <summary>
    /// Hides the eye, disables the attack collider and plays the death animation from its first
    /// frame; setting "Death" makes Update and OnTriggerEnter2D skip all their work.
    /// </summary>
    public void Remove()
    {
        Eye.SetActive(false);
        EnemyAttack.GetComponent<Collider2D>().enabled = false;
        Animator.SetBool("Death", true);
        Animator.Play("WillOWispDeath", -1, 0);
    }

    public void Death()
    {
        Destroy(gameObject);
    }

    public void SetZeroHP()
    {
        HP = 0;
    }

    /// <summary>
    /// One blink: hides the eye for 0.2 seconds.
    /// </summary>
    public IEnumerator SetEyes()
    {
        Eye.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Eye.SetActive(true);
    }

    /// <summary>
    /// Starts the dive and fixes its target at the player's current position.
    /// </summary>
    public void AttackFollowPlayer()
    {
        CanMove = true;
        PlayerPos = Player.transform.position;
    }

    public void Update()
    {
        if (!Animator.GetBool("Death"))
        {
            EyeCount += Time.deltaTime;
            if (EyeCount >= CloseEyeTime)
            {
                StartCoroutine(SetEyes());
                CloseEyeTime = UnityEngine.Random.Range(2f, 6f);
                EyeCount = 0;
            }

            if (CanMove)
            {
                // The target is 0.5 units above the stored player position, at the enemy's own z
                // so the move stays in the 2D plane; the speed is SPD units per second.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(PlayerPos.x, PlayerPos.y + 0.5f, transform.position.z), SPD * Time.deltaTime);

                // Builds a rotation that faces away from the player with Vector3.back as up, then
                // zeroes the quaternion's x and y so only its z part is kept before slerping
                // toward it.
                newRotation = Quaternion.LookRotation(transform.position - (Vector3)PlayerPos, Vector3.back);
                newRotation.x = 0;
                newRotation.y = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, SPD * Time.deltaTime);
                // MoveTowards lands exactly on the target, so arriving there sets HP to zero and
                // the dive ends in the wisp's own death.
                if (transform.position == new Vector3(PlayerPos.x, PlayerPos.y + 0.5f, transform.position.z))
                    HP = 0;
            }

            // Remove sets "Death", so this block runs once per death. The boss's "Death" bool also
            // kills this enemy.
            if (HP <= 0 || BossAnimator.GetBool("Death"))
            {
                Remove();
                // The volume comes from the AudioDistance component.
                PlayAudio(3, GetComponent<AudioDistance>().SetAudio());
            }                
        }
    }

    /// <summary>
    /// Each tag is checked on its own. No branch calls Remove; Update sees HP &lt;= 0 on the next
    /// frame.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (!Animator.GetBool("Death"))
        {
            // Ataque do Player sem SKILL
            if (coll.gameObject.tag == "PlayerAttack")
            {
                // Random.Range(1, 101) yields 1 to 100, so Blind gives a 50% miss. A miss shows a
                // miss banner and deals no damage.
                if (Global.GameData.Blind && UnityEngine.Random.Range(1, 101) <= 50)
                {
                    GameObject MissDMG = (GameObject)Instantiate(DMGBanner, transform.position, Quaternion.identity);
                    MissDMG.GetComponent<Damage>().Miss = true;
                    return;
                }

                int ATK = 0;
                ATK = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                // Applies the net effect percent using integer maths; for example, ATK 100 with
                // bonus 20 and malus 0 gives 120.
                ATK += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * ATK / 100;

                // With a total crit chance of 25 and a total crit bonus of 50, a 120 attack
                // becomes 180 on a crit.
                if (UnityEngine.Random.Range(0f, 100f) <= (Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance)) // CALCULAR DANO CRITICO
                    ATK += (int)((ATK * (Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage)) / 100);

                // Unless the pierce roll succeeds, DMGAbsorb percent is removed; for example, 180
                // with 30 becomes 126.
                if (UnityEngine.Random.Range(0f, 100f) > Global.GameData.EquipPierceChance)
                    ATK = (int)(ATK - ATK * (DMGAbsorb) / 100);

                int FireATK = 0;
                // Extra fire damage equal to 20% of base attack, before effects or crit; a base of
                // 100 gives 20.
                if (Global.GameData.EffectBonusFireAttack)
                    FireATK += (((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100);

                // Turns the whole hit into fire: the base attack is added as fire and the physical
                // part is zeroed, so the crit and effect bonuses are dropped.
                if (Global.GameData.EffectAttackToFire)
                {
                    FireATK += (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);
                    ATK = 0;
                }

                // For example, 20 fire damage with FireDMGAbsorb 20 becomes 16.
                FireATK = (int)(FireATK - FireATK * (FireDMGAbsorb) / 100);

                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);

                GameObject DMG = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMG.GetComponent<Damage>().DMG = ATK + FireATK;
                HP -= ATK + FireATK;

                StartCoroutine(ChangeColor());

                GameObject attackEffect = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.2f, 0.4f), -0.2f), Quaternion.identity);
                attackEffect.transform.localScale = new Vector2(1.2f, 1.2f);
                if (Global.PlayerStrongAttack)
                    attackEffect.transform.localScale = new Vector2(1.6f, 1.6f);

                // The fire effect is parented to the enemy so it moves with it.
                if (FireATK > 0)
                {
                    GameObject FireEffect = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + (0.6f)), Quaternion.identity);
                    FireEffect.transform.parent = transform;
                }
            }
            // Ataque do Player com SKILL
            if (coll.gameObject.tag == "PlayerSkillAttack")
            {
                PlayerSkillAttack Skill = null;
                Skill = coll.gameObject.GetComponent<PlayerSkillAttack>();
                int SKILLATK = 0;
                SKILLATK = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
                // Neither skill path rolls crit or pierce. A non-fire skill applies the effect
                // percent, SkillATKBonus and DMGAbsorb: base 100 with a multiplier of 1.5 and
                // absorb 30 gives 150, then 105. A fire skill uses the fire bonus instead of
                // effects and always spawns a fire effect.
                if (Skill.Fire == false)
                {
                    SKILLATK += (Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack) * SKILLATK / 100;

                    SKILLATK = (int)(SKILLATK * (Skill.SkillATKBonus));
                    SKILLATK = (int)(SKILLATK - (SKILLATK * DMGAbsorb) / 100);
                }
                else
                {
                    if (Global.GameData.EffectBonusFireAttack)
                        SKILLATK += (((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus) * 20) / 100);
                    SKILLATK = (int)(SKILLATK * (Skill.SkillATKBonus));
                    SKILLATK = (int)(SKILLATK - (SKILLATK * FireDMGAbsorb) / 100);
                    GameObject FireEffect = (GameObject)Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y + (0.6f)), Quaternion.identity);
                    FireEffect.transform.parent = transform;
                }

                GameObject DMG = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMG.GetComponent<Damage>().DMG = SKILLATK;
                HP -= SKILLATK;

                GameObject attackEffect = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.2f, 0.4f), -0.2f), Quaternion.identity);
                attackEffect.transform.localScale = new Vector2(1.2f, 1.2f);
                if (Global.PlayerStrongAttack)
                    attackEffect.transform.localScale = new Vector2(1.6f, 1.6f);
                StartCoroutine(ChangeColor());

                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
            }
            // Ataque com SUMMON
            if (coll.gameObject.tag == "IllusionAttack")
            {
                StartCoroutine(ChangeColor());

                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                IllusionAttack Illusion = coll.transform.GetComponent<IllusionAttack>();
                // Summon damage comes from IllusionAttack.DMG and ignores player stats; only the
                // matching absorb percent applies.
                int IluATK = Illusion.DMG;
                if (Illusion.Fire == false)
                    IluATK = (int)(IluATK - (IluATK * DMGAbsorb) / 100);
                else
                    IluATK = (int)(IluATK - (IluATK * FireDMGAbsorb) / 100);

                GameObject attackEffect = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + UnityEngine.Random.Range(0.2f, 0.4f), -0.2f), Quaternion.identity);
                attackEffect.transform.localScale = new Vector2(1.2f, 1.2f);

                GameObject DMG = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMG.GetComponent<Damage>().DMG = IluATK;
                HP -= IluATK;
            }
            // Dano com ITEM
            if (coll.gameObject.tag == "Item")
            {
                ConsumableItems Item = coll.gameObject.GetComponent<ConsumableItems>();
                // Item damage likewise comes from the item itself, reduced by the fire or non-fire
                // absorb.
                int ItemDMG = Item.DMG;
                if (Item.Fire == false)
                    ItemDMG = (int)(ItemDMG - (ItemDMG * DMGAbsorb) / 100);
                else
                    ItemDMG = (int)(ItemDMG - (ItemDMG * FireDMGAbsorb) / 100);
                GameObject DMG = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.7f), Quaternion.identity);
                DMG.GetComponent<Damage>().DMG = ItemDMG;
                HP -= ItemDMG;
                PlayAudio(UnityEngine.Random.Range(0, 3), 0.5f);
                StartCoroutine(ChangeColor());
            }
        }
    }
}
