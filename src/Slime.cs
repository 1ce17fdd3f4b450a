/*
 * Runs one patrolling slime enemy. Update reads point sensors for ground and walls, patrols
 * horizontally or vertically, starts an attack when the player comes within a random reach, and
 * ticks poison and burn damage. OnTriggerEnter2D turns hits from player attacks, skills,
 * illusions, thrown items, traps and lethal terrain into HP loss, knockback stun, effects and
 * status rolls, using the player's stats in Global.GameData. When HP reaches zero, Update calls
 * Remove(true), which records the kill in Global.GameData.Enemys and sets the Animator Death flag
 * that gates both Update and the hit handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Slime : MonoBehaviour
{
	 private GlobalVar Global;
	 private GameObject Player;

	 private Transform Ground;
	 private Transform Wall;
	 private Transform Foot;
	 private Transform EnemyAttack;

	 private GameObject Warning;

	 private SpriteRenderer Body;

	 private Transform HUD;
	 private EnemyHUD HUDHP;

	 /// <summary>
	 /// 1-based slot of this enemy in Global.GameData.Enemys; Start and Remove index it as ID-1, so
	 /// it must be at least 1.
	 /// </summary>
	 public int ID;

	 public GameObject DMGBanner;
	 public GameObject Soul;
	 public GameObject EnemySpirit;
	 public GameObject HitEffect;
	 public GameObject Blood;
	 public GameObject Flesh;
	 public GameObject Fire;
	 private GameObject PlayerHUD;

	 private GameObject PoisonEffect;
	 private GameObject BurnEffect;

	 private Rigidbody2D Rigidbody2D;
	 private Animator Animator;

	 /// <summary>
	 /// Refreshed every live Update from a point test at the Ground child against the Ground layer.
	 /// </summary>
	 private bool Grounded;
	 private bool WallSensor;

	 /// <summary>
	 /// True from Stunned until EndStun; while set, the slime neither patrols nor starts an attack.
	 /// </summary>
	 private bool Stun;
	 /// <summary>
	 /// Attack covers the attack itself and freezes horizontal movement; IsInAttack stays true for
	 /// an extra random delay after EndAttack, acting as the attack cooldown.
	 /// </summary>
	 private bool Attack;
	 private bool IsInAttack;
	 private float AttackDistance;

	 public int LV = 1;

	 public int HP = 600;
	 private int MaxHP;

	public int DMG = 100;
	 public int EnergyDMG = 30;

	 private float SPD;
	 public float DMGAbsorb = 30;
	 public float FireDMGAbsorb = 20;
	 public float PoisonResistence;
	 public float BurnResistence;

	 public int Spirits;


	 public int StabilityBreaker;

	 private bool Poison;
	 private bool Burn;

	 private float PoisonCount;
	 private float BurnCount;

	 private int PoisonSec;
	 private int BurnSec;

	 public GameObject[] Items;
	 public List<int> ItemsDropPerc=new List<int>();
	 /// <summary>
	 /// Cursor into Items for the recursive SpawnDrops walk; it ends equal to Items.Length, and
	 /// Remove(true) resets it to 0.
	 /// </summary>
	 private int Index;
	 private int Perc;

	 /// <summary>
	 /// True patrols left and right; false moves up and down, with the facing sign choosing the
	 /// direction.
	 /// </summary>
	 public bool MoveH=true;

	 public AudioClip[] Sounds;

	 /// <summary>
	 /// Position captured in Start that Respawn returns to.
	 /// </summary>
	 private Vector2 StartPos;

	public virtual void Start ()
	{
		Global=(GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player=GameObject.Find("Player");

		Ground=transform.Find("Ground");
		Wall=transform.Find("Wall");
		Foot=transform.Find("Foot");
		Body=transform.Find("Body").GetComponent<SpriteRenderer>();
		EnemyAttack=transform.Find("EnemyAttack");
		Warning=transform.Find("Warning").gameObject;
		PoisonEffect=transform.Find("PoisonEffect").gameObject;
		BurnEffect=transform.Find("BurnEffect").gameObject;

		Rigidbody2D=GetComponent<Rigidbody2D>();
		Animator=GetComponent<Animator>();

		PlayerHUD=Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;

		// Must run before the EnemyDMG copy and before MaxHP is taken, so the attack hitbox and
		// the HP bar both use the level-scaled values.
		SetGrowth();

		EnemyAttack.GetComponent<EnemyDMG>().DMG=DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG=EnergyDMG;
		EnemyAttack.GetComponent<EnemyDMG>().StabilityBreaker=StabilityBreaker;

		StartPos=transform.position;
		MaxHP=HP;
		HUD=transform.Find("HUD");
		HUDHP=HUD.Find("BarBG").GetComponent<EnemyHUD>();
		// Randomized per instance so slimes drift apart: 110 to 140 speed and 0.9 to 1.3 units of
		// reach.
		SPD=Random.Range(110,140);
		AttackDistance=Random.Range(0.9f,1.3f);

		// A slime already killed in the saved data is hidden at once.
		if(Global.GameData.Enemys[ID-1])Remove(false);
	}

	 /// <summary>
	 /// Integer percentage growth per level, e.g. LV 2 with HP 600 gives (600*1)/100=6, times 2, so
	 /// HP 612, and DMG 100 gives 2*2, so DMG 104; level 1 keeps the base values.
	 /// </summary>
	 public virtual void SetGrowth()
	{
		if(LV!=1)
		{
			HP=HP+((HP*1)/100)*LV;
			DMG=DMG+((DMG*2)/100)*LV;
			Spirits=Spirits+((Spirits*12)/100)*LV;
		}
	}

	 /// <summary>
	 /// Ignored while Attack is set, so an attack in progress cannot be interrupted; otherwise it
	 /// zeroes velocity and knocks the slime up and away from Target.
	 /// </summary>
	 public virtual void Stunned(Transform Target)
	{
		if(!Attack)
		{	
			float AdvantageForceX=1f;

			// A strong player hit doubles the horizontal push from 150 to 300.
			if(Global.PlayerStrongAttack)if(Target.tag=="Player")AdvantageForceX=2f;

			Stun=true;
			Animator.Play("SlimeStun",-1,0);

			Rigidbody2D.velocity=Vector2.zero;

			if(Target.position.x<=transform.position.x)Rigidbody2D.AddForce(new Vector2(150*AdvantageForceX,200));
			else Rigidbody2D.AddForce(new Vector2(-150*AdvantageForceX,200));
		}
	}

	 public virtual void EndStun(){Stun=false;}

	 /// <summary>
	 /// Clears Attack immediately so patrolling resumes, but holds IsInAttack for 0.8 to 1.3
	 /// seconds before another attack can start.
	 /// </summary>
	 public virtual IEnumerator EndAttack()
	{
		Attack=false;
		AttackDistance=Random.Range(0.9f,1.3f);

		yield return new WaitForSeconds(Random.Range(0.8f,1.3f));
		IsInAttack=false;
	}

	 /// <summary>
	 /// Called every live frame; each full second of poison costs 20 HP, and after 30 ticks (600 HP
	 /// in total) the poison ends.
	 /// </summary>
	 public virtual void SetPoison()
	{
		if(Poison)
		{
			PoisonCount+=Time.deltaTime;

			if(PoisonCount>=1)
			{
				HP-=20;
				PoisonSec++;
				PoisonCount=0;

				PoisonEffect.SetActive(true);
			}

			if(PoisonSec>=30)
			{
				PoisonSec= 0;
				Poison=false;
			}
		}
	}

	 /// <summary>
	 /// Same scheme as poison but stronger and shorter: 50 HP per second for 15 ticks, 750 HP in
	 /// total.
	 /// </summary>
	 public virtual void SetBurn()
	{
		if(Burn)
		{
			BurnCount+=Time.deltaTime;

			if(BurnCount>=1)
			{
				HP-=50;
				BurnSec++;
				BurnCount=0;

				BurnEffect.SetActive(true);
			}

			if(BurnSec>=15)
			{
				BurnSec= 0;
				Burn=false;
			}
		}
	}

	 /// <summary>
	 /// Red hit tint held for 0.15 seconds, then restored to white.
	 /// </summary>
	 public virtual IEnumerator ChangeColor()
	{
		Body.material.color=new Color32(255,103,103,255);
		yield return new WaitForSeconds(0.15f);
		Body.material.color=new Color32(255,255,255,255);
	}

	/// <summary>
	/// Sounds indices 0 to 2 are hit sounds and index 3 is played on death, so Sounds needs at
	/// least four clips.
	/// </summary>
	public virtual void PlayAudio(int Index, float Volume)
	{
		GetComponent<AudioSource>().volume=Volume;
		GetComponent<AudioSource>().clip=Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	public virtual void PlayAttackAudio(int Index)
	{
		EnemyAttack.GetComponent<AudioSource>().clip=Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play();
	}

	 /// <summary>
	 /// Undoes the Death physics changes only when the slime is dead; the kill flag in
	 /// Global.GameData.Enemys is left as it is.
	 /// </summary>
	 public virtual void Respawn()
	{
		if(Animator.GetBool("Death"))
		{
			GetComponent<Collider2D>().enabled=true;
			Rigidbody2D.isKinematic=false;
			Animator.SetBool("Death",false);
		}

		transform.position=StartPos;
		HP=MaxHP;
	}

	 /// <summary>
	 /// With false the object is only deactivated; with true the kill is recorded, status effects
	 /// and attack state are cleared and the death animation starts.
	 /// </summary>
	 public virtual void Remove(bool ByHP)
	{
		if(!ByHP)gameObject.SetActive(false);
		else
		{
			Global.GameData.Enemys[ID-1]=true;

			// Keeps only vertical velocity so the corpse stops sliding but can still fall.
			Rigidbody2D.velocity=Rigidbody2D.velocity*new Vector2(0,1);

			BurnSec=0;
			BurnCount=0;
			Burn=false;

			PoisonSec=0;
			PoisonCount=0;
			Poison=false;

			// Rewinds the drop cursor so SpawnDrops walks Items from the first entry.
			Index=0;

			Stun=false;
			Attack=false;
			IsInAttack=false;

			Warning.SetActive(false);
			Animator.SetBool("Death",true);

			Animator.Play("SlimeDeath",-1,0);

			Global.GameData.SlimeDeathCount++;
		}
	}

	 /// <summary>
	 /// Disables the collider and makes the body kinematic so the corpse stops colliding and is no
	 /// longer moved by physics.
	 /// </summary>
	 public virtual void Death()
	{
		GetComponent<Collider2D>().enabled=false;
		Rigidbody2D.isKinematic=true;
	}

	 public virtual void StopVelocityX(){Rigidbody2D.velocity=Rigidbody2D.velocity*new Vector2(0,1);}

	 public virtual void SpawnSpiritAndSoul()
	{
		Instantiate(EnemySpirit,transform.position,Quaternion.identity);

		GameObject NewSoul=(GameObject) Instantiate(Soul,transform.position,Quaternion.identity);
		// The full-size soul carries all of Spirits, unlike the capped 10 percent soul from a
		// drain hit.
		NewSoul.GetComponent<Soul>().SoulValue=Spirits;

		SpawnDrops();
	}

	 /// <summary>
	 /// Rolls each Items entry in turn by recursion, so ItemsDropPerc needs an entry for each item;
	 /// e.g. percentage 30, PlayerItemDiscovery 100 and EffectItemDiscovery 0 give a threshold of
	 /// 30, so a roll from 1 to 30 spawns the item.
	 /// </summary>
	 public virtual void SpawnDrops()
	{
		Perc =(int) Random.Range(1f,100f);

		if(Perc<=(ItemsDropPerc[Index]*Global.GameData.PlayerItemDiscovery)/100 + Global.GameData.EffectItemDiscovery)
		{
			GameObject b = (GameObject)Instantiate(Items[Index],new Vector3(transform.position.x+Random.Range(-0.2f,0.2f),Foot.position.y+0.4f,10),Quaternion.identity);
		}

		Index++;

		// Recurses until every item has had one roll.
		if(Index<Items.Length)SpawnDrops();
	}

	 public virtual void HideWarning(){Warning.SetActive(false);}

	 /// <summary>
	 /// Positive x scale faces left (patrol moves left at positive scale), so the slime turns
	 /// toward the player before attacking.
	 /// </summary>
	 public virtual void FlipX()
	{
		if(Player.transform.position.x<transform.position.x)transform.localScale=new Vector3(1,transform.localScale.y,transform.localScale.z);
		else transform.localScale=new Vector3(-1,transform.localScale.y,transform.localScale.z);
	}

	public virtual void Update()
	{
		if(!Animator.GetBool("Death"))
		{
			// A zero-length linecast acts as a point overlap test.
			Grounded = Physics2D.Linecast(Ground.position, Ground.position,1 << LayerMask.NameToLayer("Ground"));
			// Traps count as walls, so the slime turns back before walking into one.
			WallSensor = Physics2D.Linecast(Wall.position, Wall.position,1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));

			SetPoison();
			SetBurn();

			//Limit down Fill
			if(Rigidbody2D.velocity.y<-12)Rigidbody2D.velocity=new Vector2(Rigidbody2D.velocity.x,-12);

			//Enemy Attack
			if(Grounded && !Stun)if(!IsInAttack&&Vector2.Distance(Player.transform.position,transform.position)<=AttackDistance)if(!Global.PlayerDeath)if(!Global.DialogActive)
			{
				// Reached only when grounded, not stunned, off cooldown, within AttackDistance of
				// the player, and with the player alive and no dialog open.
				FlipX();
				Animator.Play("SlimeAttack",-1,0);
				Warning.SetActive(true);

				IsInAttack=true;
				Attack=true;
			}

			if(!Attack && !Stun)
			{
				//Movement
				if(Grounded&&Rigidbody2D.velocity.y==0)
				{
					if(MoveH)
					{
						// SPD times the fixed step gives a constant speed, e.g. 120 at a 0.02 step
						// is 2.4 units per second.
						if(transform.localScale.x>0)Rigidbody2D.velocity=new Vector2(-SPD*Time.fixedDeltaTime,Rigidbody2D.velocity.y);
						else Rigidbody2D.velocity=new Vector2(SPD*Time.fixedDeltaTime,Rigidbody2D.velocity.y);
					}
					else
					{
						// Vertical mode scales by the frame time, so its speed follows the current
						// frame duration.
						if(transform.localScale.x>0)Rigidbody2D.velocity=new Vector2(Rigidbody2D.velocity.x,SPD*Time.deltaTime);
						else Rigidbody2D.velocity=new Vector2(Rigidbody2D.velocity.x,-SPD*Time.deltaTime);
					}
				}
				else
				{
					// When the Ground point loses contact while vertical speed is still zero, the
					// facing flips so the slime turns back.
					if(Rigidbody2D.velocity.y==0)transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
				}

				if(WallSensor && Grounded)transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			}
			else
			{
				// During an attack horizontal motion stops; during a stun the knockback velocity
				// is kept.
				if(!Stun)Rigidbody2D.velocity=Rigidbody2D.velocity*new Vector2(0,1);
			}

			//Set HUD HP
			HUDHP.SetHPBar(Player.transform.position,transform,HP,MaxHP);

			//Sensors
			if(HP<=0)
			{
				// Remove sets the Death flag, so this branch runs only once per death.
				Remove(true);
				PlayAudio(3,GetComponent<AudioDistance>().SetAudio());
			}
		}

		// Hides the enemy HP bar once the player dies, even on a dead slime.
		if(Global.PlayerDeath){HUD.gameObject.SetActive(false);}
	}

	 /// <summary>
	 /// Every branch is skipped after death; each hit applies damage, a damage banner, effects and
	 /// a stun through Stunned.
	 /// </summary>
	 public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if(!Animator.GetBool("Death"))
		{
			//When enemy receive the attack
			if(coll.gameObject.tag == "PlayerAttack")
			{
				// Under Blind, half of the melee hits miss and show a miss banner without further
				// effect.
				if(Global.GameData.Blind)if(Random.Range(1,101)<=50)
				{
					GameObject DMG=(GameObject)Instantiate(DMGBanner,transform.position,Quaternion.identity);
					DMG.GetComponent<Damage>().Miss=true;
					return;
				}

				// A 20 percent chance to poison, then a resistance roll that blocks it.
				if(Global.GameData.EffectPoisonAttack)if(Random.Range(0f,100f)<=20)if(!(Random.Range(0f,100f)<=PoisonResistence))Poison=true;

				int DamageTotal=0;

				DamageTotal=Global.GameData.PlayerATK+Global.GameData.EquipAttackBonus;
				// Net bonus percent, e.g. base 200 with a 10 percent bonus gives 220.
				DamageTotal=DamageTotal+(((Global.GameData.EffectBonusAttack-Global.GameData.EffectMalusAttack)*DamageTotal)/100);

				// A critical adds its bonus percent, e.g. 220 with a 50 percent bonus becomes 330.
				if(Random.Range(0f,100f)<= Global.GameData.PlayerCriticChance+Global.GameData.EquipCriticChance)DamageTotal=(int)(DamageTotal+((DamageTotal*(Global.GameData.PlayerCriticBonus+Global.GameData.EquipCriticBonusDamage))/100));
				// Unless the pierce roll succeeds, DMGAbsorb percent is removed, e.g. 330 at 30
				// percent becomes 231.
				if(Random.Range(0f,100f)>Global.GameData.EquipPierceChance)DamageTotal=(int)(DamageTotal-((DamageTotal*DMGAbsorb)/100));

				int FireDamageTotal=0;

				// The fire bonus adds 20 percent of base attack as separate fire damage.
				if(Global.GameData.EffectBonusFireAttack)FireDamageTotal+=((Global.GameData.PlayerATK+Global.GameData.EquipAttackBonus)*20)/100;
				// Converts all base attack into fire and drops the physical part.
				if(Global.GameData.EffectAttackToFire)
				{
					FireDamageTotal+=Global.GameData.PlayerATK+Global.GameData.EquipAttackBonus;
					DamageTotal=0;
				}

				// Fire damage is reduced by FireDMGAbsorb instead of DMGAbsorb.
				FireDamageTotal=(int)(FireDamageTotal-((FireDamageTotal*FireDMGAbsorb)/100));

				PlayAudio(Random.Range(0,3),0.5f);

				GameObject DMGDamageBanner=(GameObject)Instantiate(DMGBanner,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
				DMGDamageBanner.GetComponent<Damage>().DMG=DamageTotal+FireDamageTotal;

				HP-=DamageTotal+FireDamageTotal;

				StartCoroutine(ChangeColor());

				GameObject Hit=(GameObject)Instantiate(HitEffect,new Vector3(Foot.position.x,Foot.position.y+Random.Range(0.4f,0.6f),-0.2f),Quaternion.identity);
				Hit.transform.localScale=new Vector2(1.2f,1.2f);

				if(Global.PlayerStrongAttack)Hit.transform.localScale=new Vector2(1.6f,1.6f);

				Instantiate(Flesh,new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);

				// Any fire damage swaps the blood effect for fire and allows a 15 percent burn
				// roll.
				if(FireDamageTotal==0)
				{
					GameObject blood=(GameObject)Instantiate(Blood,new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);
					blood.transform.parent=transform;

					blood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x,transform.position.x,new Color32(175,17,28,255));
				}
				else
				{
					GameObject fire=(GameObject)Instantiate(Fire,new Vector2(transform.position.x,Foot.position.y+0.1f),Quaternion.identity);
					fire.transform.parent=transform;

					if(Random.Range(0f,100f)<=15)if(!(Random.Range(0f,100f)<=BurnResistence))Burn=true;
				}

				Stunned(Player.transform);


				//Equips
				if( Random.Range(0f,100f)<=Global.GameData.EquipHPDrainChance+Global.GameData.EffectDrainAttack)
				{
				// The HP drain returns 10 percent of the total damage dealt by this hit.
				Global.GameData.PlayerCurrHP+=(10*(DamageTotal+FireDamageTotal))/100;
				PlayerHUD.SendMessage("HPBarLight");
			}

				if(Random.Range(0f,100f)<=Global.GameData.EquipSPDrainChance)
				{
				// The SP drain restores 10 percent of the player's max SP, independent of damage.
				Global.GameData.PlayerCurrSP+=(10*Global.GameData.PlayerMaxSP)/100;
				PlayerHUD.SendMessage("SPBarLight");
				}

				if(Random.Range(0f,100f)<=Global.GameData.EquipENDrainChance)
				{
				Global.GameData.PlayerCurrEnergy+=25;
				PlayerHUD.SendMessage("ENBarLight");
				}

				if(Random.Range(0f,100f)<=Global.GameData.EquipSpiritDrainChance)
				{
				int SpiritDrain=0;
				GameObject NewSoul=(GameObject)Instantiate(Soul,new Vector2(transform.position.x,Foot.position.y+0.4f),Quaternion.identity);
				NewSoul.transform.localScale=new Vector2(0.5f,0.5f);

				// The spirit drain drops a half-size soul worth 10 percent of Spirits, capped at
				// 5000.
				SpiritDrain=(10*Spirits)/100;

				if(SpiritDrain>5000)SpiritDrain=5000;

				NewSoul.GetComponent<Soul>().SoulValue=SpiritDrain;
				}
			}

			if(coll.gameObject.tag == "PlayerSkillAttack")
			{
				PlayerSkillAttack Skill=null;
				Skill=coll.gameObject.GetComponent<PlayerSkillAttack>();

				// Poison skills poison on every hit unless resisted, without the 20 percent roll.
				if(Skill.Poison)if(!(Random.Range(0f,100f)<=PoisonResistence))Poison=true;

				int DamageTotal=0;
				DamageTotal=Global.GameData.PlayerATK+Global.GameData.EquipAttackBonus;

				GameObject Hit=(GameObject)Instantiate(HitEffect,new Vector3(Foot.position.x,Foot.position.y+Random.Range(0.4f,0.6f),-0.2f),Quaternion.identity);
				Hit.transform.localScale=new Vector2(1.2f,1.2f);

				Instantiate(Flesh,new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);

				// Physical skills get the bonus percent, the SkillATKBonus multiplier and
				// DMGAbsorb; there is no critical or pierce roll here.
				if(!Skill.Fire)
				{		DamageTotal=DamageTotal+(((Global.GameData.EffectBonusAttack-Global.GameData.EffectMalusAttack)*DamageTotal)/100);

					DamageTotal=(int)(DamageTotal*Skill.SkillATKBonus);
					DamageTotal=(int)(DamageTotal-((DamageTotal*DMGAbsorb)/100));

					GameObject blood=(GameObject)Instantiate(Blood,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
					blood.transform.parent=transform;

					blood.GetComponent<Blood>().SetVelocityX(Player.transform.position.x,transform.position.x,new Color32(175,17,28,255));
				}
				else
				{
					// Fire skills skip the bonus percent, use FireDMGAbsorb, and burn on every hit
					// unless resisted.
					if(Global.GameData.EffectBonusFireAttack)DamageTotal+=((Global.GameData.PlayerATK+Global.GameData.EquipAttackBonus)*20)/100;

					DamageTotal=(int)(DamageTotal*Skill.SkillATKBonus);
					DamageTotal=(int)(DamageTotal-((FireDMGAbsorb*DamageTotal)/100));

					GameObject fire=(GameObject)Instantiate(Fire,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
					fire.transform.parent=transform;

					if(!(Random.Range(0f,100f)<=BurnResistence))Burn=true;
				}

				GameObject DMGDamageBanner=(GameObject)Instantiate(DMGBanner,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
				DMGDamageBanner.GetComponent<Damage>().DMG=DamageTotal;

				HP-=DamageTotal;

				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0,3),0.5f);

				Stunned(Player.transform);
			}

			if(coll.gameObject.tag == "IllusionAttack")
			{
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0,3),0.5f);

				IllusionAttack IllSkill=coll.transform.GetComponent<IllusionAttack>();

				// Illusion hits use the illusion's own DMG, and blood direction and knockback come
				// from the illusion's position, not the player's.
				int DamageTotal=IllSkill.DMG;

				GameObject Hit=(GameObject)Instantiate(HitEffect,new Vector3(Foot.position.x,Foot.position.y+Random.Range(0.4f,0.6f),-0.2f),Quaternion.identity);
				Hit.transform.localScale=new Vector2(1.2f,1.2f);

				Instantiate(Flesh,new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);

				if(!IllSkill.Fire)
				{
					GameObject blood=(GameObject)Instantiate(Blood,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
					blood.transform.parent=transform;

					blood.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x,transform.position.x,new Color32(175,17,28,255));

					DamageTotal=(int)(DamageTotal-((DamageTotal*DMGAbsorb)/100));
				}
				else
				{
					DamageTotal=(int)(DamageTotal-((DamageTotal*FireDMGAbsorb)/100));

					if(Random.Range(0f,100f)<=15)if(!(Random.Range(0f,100f)<=BurnResistence))Burn=true;
				}

				if(IllSkill.Poison)if(Random.Range(0f,100f)<=20)if(!(Random.Range(0f,100f)<=PoisonResistence))Poison=true;

				GameObject DMGDamageBanner=(GameObject)Instantiate(DMGBanner,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
				DMGDamageBanner.GetComponent<Damage>().DMG=DamageTotal;

				HP-=DamageTotal;

				Stunned(coll.transform);
			}

			if(coll.gameObject.tag == "Item")
			{
				ConsumableItems Item=coll.gameObject.GetComponent<ConsumableItems>();

				int DamageTotal=0;
				// Thrown items use their own DMG; fire items burn unless resisted, and poison
				// items poison unless resisted.
				DamageTotal=Item.DMG;

				if(!Item.Fire)
				{
					DamageTotal=(int)(DamageTotal-((DamageTotal*DMGAbsorb)/100));
				}
				else
				{
					DamageTotal=(int)(DamageTotal-((DamageTotal*FireDMGAbsorb)/100));
					if(!(Random.Range(0f,100f)<=BurnResistence))Burn=true;
				}

				if(Item.Poison)if(!(Random.Range(0f,100f)<=PoisonResistence))Poison=true;

				GameObject DMGDamageBanner=(GameObject)Instantiate(DMGBanner,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
				DMGDamageBanner.GetComponent<Damage>().DMG=DamageTotal;

				HP-=DamageTotal;

				PlayAudio(Random.Range(0,3),0.5f);
				StartCoroutine(ChangeColor());
				Stunned(coll.transform);
			}

			if(coll.gameObject.tag == "Trap")
			{
				// A trap takes 5 percent of MaxHP, e.g. 30 from 600.
				int DamageTotal=(MaxHP*5)/100;

				// Only an unstunned slime is hurt, so one knockback cannot trigger repeated trap
				// damage.
				if(!Stun)
				{
					GameObject DMGDamageBanner=(GameObject)Instantiate(DMGBanner,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
					DMGDamageBanner.GetComponent<Damage>().DMG=DamageTotal;

					HP-=DamageTotal;

					// Knockback pushes away from the trap's Center child.
					Stunned(coll.transform.Find("Center"));

					StartCoroutine(ChangeColor());
					PlayAudio(Random.Range(0,3),0.5f);

					GameObject blood=(GameObject)Instantiate(Blood,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
					blood.transform.parent=transform;

					blood.GetComponent<Blood>().SetVelocityX(coll.transform.Find("Center").position.x,transform.position.x,new Color32(175,17,28,255));
					Instantiate(Flesh,new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);
				}
			}

			if(coll.gameObject.tag == "DeathTerrian")
			{
				// Lethal terrain sets HP to zero and freezes physics; the next Update runs the
				// death path.
				HP=0;
				Rigidbody2D.isKinematic=true;
			}
		}
	}

	public virtual void Main (){}
}
