/*
 * Controls a flying enemy that hovers and wanders near an anchor point, chases the player within 8
 * units, and takes damage from player attacks, skills, illusions and thrown items. Trigger
 * callbacks compute damage, roll poison and burn, and apply stun knockback. FixedUpdate ticks
 * those effects, moves the enemy and refreshes its health bar. When HP drops to zero, Remove(true)
 * records the kill in the shared game data so that Start deactivates the enemy on later loads. The
 * enemy also dies outright on contact with the player's body.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fly : MonoBehaviour {
	//PRIVATES
	private GlobalVar Global;
	private GameObject Player;
	private Transform Foot;
	private GameObject EnemyAttack;

	private Transform HUD;
	private EnemyHUD HUDHP;
	
	//PUBLICS
	public int ID;
	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject HitEffect;
	public GameObject Blood;
	public GameObject Fire;
	public GameObject PlayerHUD;

	//PRIVATES
	private GameObject PoisonEffect;
	private GameObject BurnEffect;

	private Rigidbody2D Rigidbody2D;
	private Animator Animator;
	private Collider2D Collider2D;

	/// <summary>
	/// While set, FixedUpdate neither moves the enemy nor zeroes its vertical velocity, so the
	/// knockback from Stunned can play out until EndStun clears it.
	/// </summary>
	private bool Stun;

	/// <summary>
	/// Random height offset added to the chase target, so each fly hovers at a slightly different
	/// height above the player.
	/// </summary>
	private float RandY;
	private bool Grounded;

	//Basic Attributes
	public int HP = 400;
	private int MaxHP;
	public int DMG = 100;
	public int EnergyDMG = 30;
	public float DMGAbsorb = 30;
	private float SPD;

	//Additional Attributes
	public float FireDMGAbsorb = 20;
	public float PoisonResistence;
	public float BurnResistence;
	public int Spirits;

	/// <summary>
	/// Poison and Burn are switched on by hit rolls and off by SetPoison and SetBurn once their
	/// tick count runs out.
	/// </summary>
	private bool Poison;
	private bool Burn;

	private float PoisonCount;
	private float BurnCount;
	
	private int PoisonSec;
	private int BurnSec;

	//Batle
	public GameObject[] Items;
	public System.Collections.Generic.List<int> ItemsDropPerc = new System.Collections.Generic.List<int>();
	/// <summary>
	/// Position in Items that SpawnDrops works from; Remove(true) resets it to 0 so a drop pass
	/// walks the whole list.
	/// </summary>
	private int Index;
	private int Perc;
	//Sound
	public AudioClip[] Sounds;

	//Fly
	private Vector2 StartPos;
	/// <summary>
	/// Random wander offset, up to 0.5 on each axis, measured from CurrentPos.
	/// </summary>
	private Vector2 MovePosition;
	/// <summary>
	/// Anchor for idle wandering; it follows the enemy while chasing, so wandering resumes from
	/// wherever the chase ended.
	/// </summary>
	private Vector2 CurrentPos;
	/// <summary>
	/// Makes sound 3 play once each time the player comes into chase range; it is cleared when the
	/// player leaves.
	/// </summary>
	private bool PlayOneTime;
	//Optimized
	private float Count;
	
	public virtual void Start () {
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;
		
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();
		Collider2D = GetComponent<Collider2D>();
		
		// The attack child carries its own damage values, copied from this enemy's fields here.
		EnemyAttack.GetComponent<EnemyDMG>().DMG = DMG;
		EnemyAttack.GetComponent<EnemyDMG>().EnergyDMG = EnergyDMG;
		
		//Fly
		StartPos = transform.position;
		CurrentPos = transform.position;
		MovePosition = new Vector2(Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f));

		//Hud
		HUD = transform.Find("HUD");
		HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
		
		// Per-instance chase speed; idle wandering uses a fifth of it.
		SPD = Random.Range(3.5f,4);
		
		RandY = Random.Range(-0.1f,0.3f);
		
		// Respawn restores HP to this starting value.
		MaxHP = HP;
		
		// ID is one-based: slot ID-1 is set when this enemy is killed, so an enemy already killed
		// is deactivated as soon as it loads.
		if (Global.GameData.Enemys[ID-1]) Remove(false);
	}
	public virtual void Stunned (Transform Target) {
		float Vezes = 1;
		// A strong attack from the player doubles the knockback; hits from other sources never do.
		if (Global.PlayerStrongAttack && Target.tag == "Player") Vezes = 2;

		Stun = true;
		Animator.SetBool("Stun",true);
		Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
		// Pushes away from whatever hit it: a target to the right gives a force of (-300, 30), or
		// (-600, 30) when doubled.
		if (Target.transform.position.x > transform.position.x) Rigidbody2D.AddForce(new Vector2(-300*Vezes,30)); 
		else Rigidbody2D.AddForce(new Vector2(300*Vezes,30));
	}
	public virtual void EndStun () {
		Stun = false;
		Animator.SetBool("Stun",false);
	}
	public virtual void FlipX() {
		// The X scale is set to exactly 1 or -1, which discards any other X scale magnitude.
		if (Player.transform.position.x >= transform.position.x) { 
			transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
		} else { 
			transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
		}
	}
	/// <summary>
	/// Called every FixedUpdate, so Time.deltaTime is the fixed step. Each whole second accumulated
	/// costs 20 HP. After 30 ticks (600 HP in total) the poison ends.
	/// </summary>
	public virtual void SetPoison () {
		if (Poison) {
			PoisonCount += Time.deltaTime;
			if (PoisonCount >= 1f) {
				HP = HP-20;
				PoisonSec += 1;
				PoisonCount = 0;
				PoisonEffect.SetActive(true);
			}
			if (PoisonSec >= 30) {
				PoisonSec = 0;
				Poison = false;
			}
		}
	}

	/// <summary>
	/// Same scheme as SetPoison, but each tick costs 50 HP and the burn ends after 15 ticks, 750 HP
	/// in total.
	/// </summary>
	public virtual void SetBurn () {
		if (Burn) {
			BurnCount += Time.deltaTime;
			if (BurnCount >= 1f) {
				HP = HP-50;
				BurnSec += 1;
				BurnCount = 0;
				BurnEffect.SetActive(true);
			}
			if (BurnSec >= 15) {
				BurnSec = 0;
				Burn = false;
			}
		}
	}
	
	public virtual IEnumerator  ChangeColor () {
		GetComponent<SpriteRenderer>().material.color = new Color32 (255,103,103,255);
		yield return new WaitForSeconds (0.15f);
		GetComponent<SpriteRenderer>().material.color = new Color32 (255,255,255,255);
	}

	/// <summary>
	/// Sounds needs at least five clips: indexes 0 to 2 are hit sounds, 3 plays when a chase starts
	/// and 4 on death.
	/// </summary>
	public virtual void PlayAudio (int Index, float Volume) {
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Brings a dead enemy back by undoing Remove(true)'s collider, animation and attack changes,
	/// then resets its position, anchor and HP.
	/// </summary>
	public virtual void  Respawn () {
		if (Animator.GetBool("Death")) {
			GetComponent<Collider2D>().enabled = true;
			Animator.SetBool("Death",false);
			transform.Find("EnemyAttack").gameObject.SetActive(true);
		}
		Rigidbody2D.isKinematic = false;
		transform.position = StartPos;
		CurrentPos = StartPos;
		HP = MaxHP;
	}
	
	/// <summary>
	/// With ByHP false the object is only deactivated. With ByHP true it stays active in its death
	/// state: the kill is recorded, all status effects and Index are reset, and its attack,
	/// collider and physics are switched off.
	/// </summary>
	public virtual void Remove (bool ByHP) {
		if(!ByHP) gameObject.SetActive(false);
		else {	
			Global.GameData.Enemys[ID-1] = true;
			
			BurnSec = 0;
			BurnCount = 0;
			Burn = false;
			PoisonSec = 0;
			PoisonCount = 0;
			Poison = false;
			Index = 0;
			Stun = false;
			
			Animator.SetBool("Stun",false);
			Animator.SetBool("Death",true);
			transform.Find("EnemyAttack").gameObject.SetActive(false);
			GetComponent<Collider2D>().enabled = false;
			Rigidbody2D.isKinematic = true;
		}
	}

	public virtual void SpawnSpiritAndSoul () {
		Object.Instantiate(this.EnemySpirit, transform.position, Quaternion.identity);
		GameObject Soul = (GameObject) Object.Instantiate(this.Soul, transform.position, Quaternion.identity);
		// The spawned soul carries this enemy's Spirits value.
		Soul.GetComponent<Soul>().SoulValue = Spirits;
	}

	/// <summary>
	/// Walks Items recursively from Index, rolling separately for each item. The chance scales the
	/// item's base percentage by the player's discovery and then adds a flat bonus: a base of 40,
	/// discovery 150 and bonus 5 give 40*150/100+5 = 65, so a roll of 1 to 65 drops it.
	/// ItemsDropPerc needs an entry for every item.
	/// </summary>
	public virtual void SpawnDrops () {
		Perc = (int)Random.Range(1f, 100);
		if (Perc <= (ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery)/100 + Global.GameData.EffectItemDiscovery) {
			// The drop is scattered up to 0.2 sideways and placed 0.4 above the foot.
			GameObject Drop = (GameObject) Object.Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.2f,0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
		}
		Index++;
		if (Index < Items.Length) SpawnDrops();
	}

	/// <summary>
	/// Each time at least 0.01 s has built up, flips the body collider and the attack object on or
	/// off, so repeated calls make them flicker.
	/// </summary>
	public virtual void AttackActive () {
		Count += Time.deltaTime;
		if (Count >= 0.01f) {
			Collider2D.enabled =!	Collider2D.enabled;
			EnemyAttack.SetActive(!EnemyAttack.activeSelf);
			Count = 0;
		}
	}

	public virtual void FixedUpdate () {
		if (!Global.Pause) {
			// Dead enemies and open dialogs freeze all movement, status ticks and HP checks.
			if (!Animator.GetBool("Death") && !Global.DialogActive) {
				SetPoison(); SetBurn();
				// Clearing vertical velocity on every step keeps the fly hovering instead of
				// falling.
				if (!Stun) Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x, 0);
				// Distance is measured from the Foot child, not from the transform, against the
				// 8-unit chase range.
				if (!Stun && Vector2.Distance(Player.transform.position, Foot.position) <= 8) {
					
						transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.transform.position.x, Player.transform.position.y+0.2f+RandY, transform.position.z), SPD*Time.deltaTime);
						Rigidbody2D.velocity = new Vector2(0, Rigidbody2D.velocity.y);
						FlipX();
						CurrentPos = transform.position;
						if (!PlayOneTime) {
							PlayAudio(3, 0.8f);
							PlayOneTime = true;
						}
				} 
				else if (!Stun)
				{
					// Drifts at a fifth of the chase speed toward the anchor plus the wander
					// offset, and faces the way it is drifting.
					transform.position = Vector2.MoveTowards(transform.position, CurrentPos + MovePosition, SPD/5 * Time.deltaTime);
					if (MovePosition.x > 0) { 
						transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
					} else { 
						transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
					}
					// A new offset is picked only once the target point is reached.
					if (transform.position == (Vector3)(CurrentPos + MovePosition)) MovePosition = new Vector2(Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f));
					if(PlayOneTime) PlayOneTime = false;
				}
			
				HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
				
				// Remove(true) sets the Death flag, so the guard above stops this block from
				// running again on later steps.
				if (HP <= 0) { 
					Remove(true);
					PlayAudio(4, 0.8f);
				}
				
			}
			if (Global.PlayerDeath) HUD.gameObject.SetActive(false);
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll) {

		if (coll.gameObject.tag == "PlayerAttack") {
			// While the player is blinded, half of all basic attacks miss; a miss shows a banner
			// and skips everything else, including stun.
			if (Global.GameData.Blind && Random.Range(1, 101) <= 50) {
				GameObject MissBanner = (GameObject) Object.Instantiate(DMGBanner, transform.position, Quaternion.identity);
				MissBanner.GetComponent<Damage>().Miss = true;
				return;
			}

			// Poison needs two rolls: a 20% proc, then a roll above PoisonResistence. A resistence
			// of 30 gives 20% of 70%, or 14% overall.
			if (Global.GameData.EffectPoisonAttack && Random.Range(0.00F, 100.0F) <= 20 && Random.Range(0.00F, 100.0F) > PoisonResistence) Poison = true;
			
			int DMG = 0;
			DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
			// Worked example: an ATK of 100 plus an equipment bonus of 20 gives 120. An effect
			// bonus of 10% makes it 132. A crit with a 50% bonus makes it 198. An unpierced absorb
			// of 30 then removes (int)59.4 = 59, leaving 139.
			DMG += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack)*DMG)/100;
			if (Random.Range(0.00F, 100.0F) <= Global.GameData.PlayerCriticChance + Global.GameData.EquipCriticChance) DMG += (int) ((DMG*(Global.GameData.PlayerCriticBonus + Global.GameData.EquipCriticBonusDamage))/100);
			if (Random.Range(0.00F, 100.0F) > Global.GameData.EquipPierceChance) DMG -= (int) ((DMG*DMGAbsorb)/100);
			
			int FireDMG = 0;
			// Fire damage is based on the raw attack without effect or crit changes;
			// attack-to-fire moves the whole base into fire and zeroes physical damage.
			if (Global.GameData.EffectBonusFireAttack) FireDMG += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus)*20)/100;
			if (Global.GameData.EffectAttackToFire) {
				FireDMG += Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus;
				DMG = 0;
			}


			// With a base of 120 and both fire effects: 24+120 = 144, and a FireDMGAbsorb of 20
			// removes (int)28.8 = 28, leaving 116.
			FireDMG -= (int) ((FireDMGAbsorb*FireDMG)/100);
			PlayAudio(Random.Range(0,3), 0.5f);
			GameObject Banner = (GameObject) Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y+0.3f), Quaternion.identity);
			Banner.GetComponent<Damage>().DMG = DMG + FireDMG;
			HP = HP - (DMG + FireDMG);
			StartCoroutine(ChangeColor());
			GameObject Object1 = (GameObject) Object.Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
			Object1.transform.localScale = new Vector2(1.2f,1.2f);
			
			if (Global.PlayerStrongAttack) Object1.transform.localScale = new Vector2(1.6f,1.6f);
			
			// Any fire damage at all swaps the green blood effect for a fire effect and allows a
			// 15% burn roll.
			if (FireDMG == 0) {
				GameObject Object2 = (GameObject) Object.Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y+0.1f), Quaternion.identity);
				Object2.transform.parent = transform;
				Object2.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(128, 158, 73, 255));
			} 
			else { 
				GameObject Object3 = (GameObject) Object.Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y+0.1f), Quaternion.identity);
				Object3.transform.parent = transform;
				if (Random.Range(0.00F, 100.0F) <= 15 && Random.Range(0.00F, 100.0F) > BurnResistence) Burn = true;
			}
			
			// Every hit that gets past the miss check stuns, even a killing one.
			Stunned(Player.transform);
			
			//SUCK THROAT!
			if (Random.Range(0.00F, 100.0F) <= Global.GameData.EquipHPDrainChance + Global.GameData.EffectDrainAttack) { Global.GameData.PlayerCurrHP = Global.GameData.PlayerCurrHP + ((5*Global.GameData.PlayerMaxHP)/100); PlayerHUD.SendMessage("HPBarLight"); }
			if (Random.Range(0.00F, 100.0F) <= Global.GameData.EquipSPDrainChance) { Global.GameData.PlayerCurrSP = Global.GameData.PlayerCurrSP + ((5*Global.GameData.PlayerMaxSP)/100); PlayerHUD.SendMessage("SPBarLight"); }
			if (Random.Range(0.00F, 100.0F) <= Global.GameData.EquipENDrainChance) { Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerCurrEnergy + ((5*Global.GameData.PlayerMaxEnergy)/100); PlayerHUD.SendMessage("ENBarLight"); }
			if (Random.Range(0.00F, 100.0F) <= Global.GameData.EquipSpiritDrainChance) { GameObject Object5 = (GameObject) Object.Instantiate(Soul, new Vector3(transform.position.x, Foot.position.y+0.4f, 0), Quaternion.identity); Object5.transform.localScale = new Vector2(0.5f,0.5f);  Object5.GetComponent<Soul>().SoulValue = 200; }
		}
		
		// Touching the player's body outside immortal frames sets HP to 0; the enemy dies on the
		// next FixedUpdate.
		if (coll.gameObject.tag == "PlayerCollider" && !Player.GetComponent<PlayerControl>().ImmortalFrameEvade && !Player.GetComponent<PlayerControl>().ImmortalFrame) HP = 0; 
		
		if (coll.gameObject.tag == "PlayerSkillAttack") {
			PlayerSkillAttack SkillAttack = null; SkillAttack = coll.gameObject.GetComponent<PlayerSkillAttack>();
			
			// Skill poison has no 20% proc roll; only resistence can stop it.
			if (SkillAttack.Poison && Random.Range(0.00F, 100.0F) > PoisonResistence) Poison = true;

			int DMG = 0;
			DMG = Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus; 
			
			// Skill hits never crit and always pay the absorb; the fire branch uses the fire bonus
			// and FireDMGAbsorb, and its burn is stopped only by resistence.
			if (!SkillAttack.Fire) {
				DMG += ((Global.GameData.EffectBonusAttack - Global.GameData.EffectMalusAttack)*DMG)/100;
				DMG = (int)(DMG*SkillAttack.SkillATKBonus);
				DMG = (int) (DMG - ((DMGAbsorb*DMG)/100));
				GameObject Object2 = (GameObject) Object.Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y+0.1f), Quaternion.identity);
				Object2.transform.parent = transform;
				Object2.GetComponent<Blood>().SetVelocityX(Player.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
			} else { 
				if (Global.GameData.EffectBonusFireAttack) DMG += ((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus)*20)/100;
				DMG = (int)(DMG*SkillAttack.SkillATKBonus); 
				DMG = (int) (DMG - ((FireDMGAbsorb*DMG)/100));
				GameObject Object3 = (GameObject) Object.Instantiate(Fire, new Vector2(transform.position.x, Foot.position.y+0.3f), Quaternion.identity);
				Object3.transform.parent = transform;
				if (Random.Range(0.00F, 100.0F) > BurnResistence) Burn = true;
			}
			GameObject Banner = (GameObject) Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y+0.3f), Quaternion.identity);
			Banner.GetComponent<Damage>().DMG = DMG;
			HP = HP - DMG;

			GameObject Object1 = (GameObject) Object.Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
			Object1.transform.localScale = new Vector2(1.2f,1.2f);
			if (Global.PlayerStrongAttack) Object1.transform.localScale = new Vector2(1.6f,1.6f);
		
			StartCoroutine(ChangeColor());
			PlayAudio(Random.Range(0,3), 0.5f);
			Stunned(Player.transform);
		}

		// Illusion hits take their damage from the hitting object and skip the player's bonuses;
		// they stun only if the enemy survives, and they knock away from the illusion rather than
		// the player.
		if (coll.gameObject.tag == "IllusionAttack") {
			StartCoroutine(ChangeColor());
			PlayAudio(Random.Range(0,3), 0.5f);

			IllusionAttack IllusionAttack = null; IllusionAttack = coll.transform.GetComponent<IllusionAttack>();
			int DMG = IllusionAttack.DMG;
			if (!IllusionAttack.Fire) DMG = (int) (DMG - ((DMGAbsorb*DMG)/100));
			else {
				DMG = (int) (DMG - ((FireDMGAbsorb*DMG)/100));
				if (Random.Range(0.00F, 100.0F) <= 15 && Random.Range(0.00F, 100.0F) > BurnResistence) Burn = true;
			}
			
			if (IllusionAttack.Poison && Random.Range(0.00F, 100.0F) <= 20 && Random.Range(0.00F, 100.0F) > PoisonResistence) Poison = true;

			GameObject Object1 = (GameObject) Object.Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y + Random.Range(0.4f, 0.6f), -0.2f), Quaternion.identity);
			Object1.transform.localScale = new Vector2(1.2f,1.2f);

			GameObject Object2 = (GameObject) Object.Instantiate(Blood, new Vector2(transform.position.x, Foot.position.y+0.1f), Quaternion.identity);
			Object2.transform.parent = transform;
			Object2.GetComponent<Blood>().SetVelocityX(coll.gameObject.transform.position.x, transform.position.x, new Color32(175, 17, 28, 255));
			
			GameObject Banner = (GameObject) Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y+0.3f), Quaternion.identity);
			Banner.GetComponent<Damage>().DMG = DMG;
			HP = HP - DMG;
			if (HP > 0) Stunned(coll.transform);
		}
		
		// Item hits work like illusion hits, except that burn and poison are checked only against
		// resistence.
		if (coll.gameObject.tag == "Item") {
			ConsumableItems Item = null; Item = coll.gameObject.GetComponent<ConsumableItems>();
			int DMG = 0; DMG = Item.DMG;

			if (!Item.Fire) DMG = (int) (DMG - ((DMGAbsorb*DMG)/100));
			else {
				DMG = (int) (DMG - ((FireDMGAbsorb*DMG)/100));
				if (Random.Range(0.00F, 100.0F) > BurnResistence) Burn = true;
			}
			
			if (Item.Poison && Random.Range(0.00F, 100.0F) > PoisonResistence) Poison = true;

			GameObject Banner = (GameObject) Object.Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y + 0.1f), Quaternion.identity);
			Banner.GetComponent<Damage>().DMG = DMG;
			HP = HP - DMG;

			PlayAudio(Random.Range(0,3), 0.5f);
			
			StartCoroutine(ChangeColor());
			if (HP > 0) Stunned(coll.transform);
		}
	}

	/// <summary>
	/// Staying in contact with the player's body kills the enemy as soon as the player's immortal
	/// frames end.
	/// </summary>
	public virtual void OnTriggerStay2D(Collider2D coll) {
		if (coll.gameObject.tag == "PlayerCollider" && !Player.GetComponent<PlayerControl>().ImmortalFrameEvade && !Player.GetComponent<PlayerControl>().ImmortalFrame) HP = 0; 
	}
}
