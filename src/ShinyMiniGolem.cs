/*
 * A rare enemy that survives a roughly 60% removal roll at start, waits for the player to come
 * near, then runs away, turning at walls. It dies when killed or after 20 seconds of grounded
 * running. Update drives movement, status ticks, the HP bar and the death check, while
 * OnTriggerEnter2D turns each kind of hit into damage, effects and status rolls on the shared HP.
 * Remove starts the death sequence; SpawnDrops grants items only if the run timer did not expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShinyMiniGolem : MonoBehaviour {

	private GlobalVar Global;
	private GameObject Player;
	private Transform Ground;
	private Transform Wall;
	private GameObject EnemyAttack;
	private Transform Foot;

	private Transform HUD;
	private EnemyHUD HUDHP;

	public GameObject DMGBanner;
	public GameObject Soul;
	public GameObject EnemySpirit;
	public GameObject HitEffect;
	public GameObject Rock;
	public GameObject Fire;

	//Player
	private GameObject PlayerHUD;

	private GameObject PoisonEffect;
	private GameObject BurnEffect;

	private Rigidbody2D Rigidbody2D;
	private Animator Animator;

	private bool Grounded;
	private bool WallSensor;
	private float AttackDistance;
	private bool Attack;
	private bool IsInAttack;
	private int Hit;
	private bool Stun;
	private int RandomAttack;

	public int LV = 1;
	public int HP = 600;
	private int MaxHP;
	public int DMG=100;
	public float DMGAbsorb=80;
	public float FireDMGAbsorb=80;
	public float PoisonResistence=0;
	public float BurnResistence=0;
	public int Spirits=0;

	public GameObject RunningSmoke;

	/// <summary>
	/// Horizontal run speed. Its sign is the run direction, and it is flipped together with
	/// localScale.x at walls.
	/// </summary>
	private float SPD;

	private bool Poison;
	private bool Burn;

	private float PoisonCount=0;
	private float BurnCount=0;
	private int PoisonSec=0;
	private int BurnSec=0;

	public GameObject[] Items;
	public List<int> ItemsDropPerc=new List<int>();

	private int Index;
	private float Perc;

	public AudioClip[] Sounds;

	private Vector3 StartPos;
	private Transform Parent;

	/// <summary>
	/// Set once the player first enters range and never cleared while alive, so the direction
	/// chosen then is kept except for wall turns.
	/// </summary>
	private bool ActiveRun;

	private float LifeCount;

	public void Start() {
		// With int arguments Random.Range returns 0 to 100, so 61 of 101 values (about 60%) remove
		// the golem. Destroy takes effect at frame end, so the rest of Start still runs.
		if(Random.Range(0,101)<=60){
			Destroy(gameObject);
		}
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		Wall = transform.Find("Wall");
		EnemyAttack = transform.Find("EnemyAttack").gameObject;
		Foot = transform.Find("Foot");
		PoisonEffect = transform.Find("PoisonEffect").gameObject;
		BurnEffect = transform.Find("BurnEffect").gameObject;
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Animator = GetComponent<Animator>();

		PlayerHUD = Camera.main.transform.Find("HUD").Find("HPSPEnergyHUD").gameObject;

		SPD = Random.Range(250,270);
		StartPos = transform.position;

		SetGrowth();
		// MaxHP is taken after SetGrowth, so the HP bar and trap damage use the grown value.
		MaxHP=HP;
		HUD = transform.Find("HUD");
		HUDHP = HUD.Find("BarBG").GetComponent<EnemyHUD>();
	}

	/// <summary>
	/// Integer division happens before multiplying by LV. With HP 600 and LV 3: 600*1/100 = 6,
	/// times 3 = 18, giving 618; DMG 100 gives 106. HP below 100 truncates to no growth.
	/// </summary>
	public void SetGrowth(){
		if(LV!=1){
			HP = HP+(HP*1/100)*LV;
			DMG = DMG+(DMG*2/100)*LV;
			Spirits = Spirits+(Spirits*12/100)*LV;
		}
	}

	public void SpawnRunningSmoke(){
		if(Rigidbody2D.velocity.y==0){
			GameObject Smoke = (GameObject)Instantiate(RunningSmoke,new Vector3(Foot.position.x,Foot.position.y,-1.1f),Quaternion.identity);
			Vector3 Scale = Smoke.transform.localScale;
			Scale.x = transform.localScale.x;
			Smoke.transform.localScale = Scale;
		}
	}

	public void FlipX() {
		if (Player.transform.position.x >= transform.position.x) {
			int flipX = 1;
			Vector3 flipScale = transform.localScale;
			flipScale.x = flipX;
			transform.localScale = flipScale;
		}else{
			int flipX = -1;
			Vector3 flipScale = transform.localScale;
			flipScale.x = flipX;
			transform.localScale = flipScale;
		}
	}

	public IEnumerator ChangeColor() {
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 103, 103, 255);
		yield return new WaitForSeconds(0.15f);
		GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
	}

	/// <summary>
	/// Runs every frame. Accumulated time deals a 20 HP tick once per second, and after 30 ticks
	/// (600 HP) poison ends. Re-poisoning while active does not reset PoisonSec.
	/// </summary>
	public void SetPoison(){
		if(Poison){
			PoisonCount+=Time.deltaTime;

			if(PoisonCount>=1){
				HP-=20;
				PoisonSec+=1;
				PoisonCount=0;
				PoisonEffect.SetActive(true);
			}
			if(PoisonSec>=30){
				PoisonSec=0;
				Poison=false;
			}
		}
	}

	public void SetBurn(){
		if(Burn){
			BurnCount+=Time.deltaTime;

			if(BurnCount>=1){
				HP-=50;
				BurnSec+=1;
				BurnCount=0;
				BurnEffect.SetActive(true);
			}
			if(BurnSec>=15){
				BurnSec=0;
				Burn=false;
			}
		}
	}

	public void PlayAudio(int Index, float Volume){
		GetComponent<AudioSource>().volume = Volume;
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	public void PlayAttackAudio(int Index, float Volume){
		EnemyAttack.GetComponent<AudioSource>().volume = Volume;
		EnemyAttack.GetComponent<AudioSource>().clip = Sounds[Index];
		EnemyAttack.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Setting the Death bool stops Update and OnTriggerEnter2D from doing anything more, so this
	/// runs once per death. Statuses are cleared so no ticks follow, and Index is reset for
	/// SpawnDrops.
	/// </summary>
	public void Remove(){
		Rigidbody2D.velocity = new Vector2(0,Rigidbody2D.velocity.y);
		ActiveRun=false;
		BurnSec=0;
		BurnCount=0;
		Burn=false;
		PoisonSec=0;
		PoisonCount=0;
		Poison=false;
		Index=0;
		Animator.SetBool("Move", false);
		Animator.SetBool("Death", true);
		Animator.Play("ShinyMiniGolemDeath", -1, 0f);
		Global.GameData.ShinyMiniGolemDeathCount+=1;
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the two lines after it still run.
	/// </summary>
	public void Death(){
		Destroy(gameObject);
		GetComponent<Collider2D>().enabled=false;
		Rigidbody2D.isKinematic=true;
	}

	public void SpawnSpiritAndSoul(){
		Instantiate(EnemySpirit, transform.position, Quaternion.identity);
		GameObject SoulEffect = (GameObject)Instantiate(Soul, new Vector2(transform.position.x, Foot.position.y+0.4f), Quaternion.identity);
		SoulEffect.GetComponent<Soul>().SoulValue=Spirits;
		SpawnDrops();
	}

	/// <summary>
	/// Rolls each entry of Items independently by recursing on Index; ItemsDropPerc needs an entry
	/// per item. A base chance of 10 with PlayerItemDiscovery 100 and EffectItemDiscovery 5 gives
	/// 10*100/100+5 = 15 against a roll of 1 to 100. Nothing drops once LifeCount has reached 20.
	/// </summary>
	public void SpawnDrops(){
		if(LifeCount<20){
			Perc = Random.Range(1f,100f); 
			if(Perc<=ItemsDropPerc[Index]*Global.GameData.PlayerItemDiscovery/100+Global.GameData.EffectItemDiscovery){ 
				GameObject Item = (GameObject)Instantiate(Items[Index], new Vector3(transform.position.x+Random.Range(-0.2f,0.2f), Foot.position.y + 0.4f, 10), Quaternion.identity);
			}
			Index+=1;
			if(Index < Items.Length) SpawnDrops();
		}
		LifeCount=0;
	}

	public void Update(){
		if(!Animator.GetBool("Death")){
			// A linecast from a point to itself tests whether the Wall point overlaps Ground or
			// Trap colliders. The shifts bind tighter than |, so both layers are in the mask.
			WallSensor = Physics2D.Linecast(Wall.position, Wall.position, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Trap"));
			if(Rigidbody2D.velocity.y<-12){
				Rigidbody2D.velocity = new Vector2(Rigidbody2D.velocity.x,-12);
			}

			SetBurn();
			SetPoison();

			// Trigger zone: within 5 units of Foot, with the player between 0.5 below and 5.5
			// above it. Because ActiveRun latches, this fires only once.
			if(Vector2.Distance(Player.transform.position, Foot.position)<=5){
				if(Player.transform.position.y<=Foot.position.y+5.5f){
					if(Player.transform.position.y>Foot.position.y-0.5f && !Global.DialogActive && !Global.PlayerDeath && !ActiveRun){
						// SPD starts positive, so a player on the right makes it negative, and the
						// golem runs away from the player.
						if(Player.transform.position.x>=transform.position.x) SPD=-SPD;
						FlipX();
						ActiveRun=true;
					}
				}
			}

			if(ActiveRun){
				// Running, wall turns and the life timer only advance while vertical velocity is
				// exactly zero, so they pause in the air.
				if(Rigidbody2D.velocity.y==0){
					Animator.SetBool("Move", true);
					if(WallSensor){
						Vector3 Scale = transform.localScale;
						Scale.x = transform.localScale.x * -1;
						transform.localScale = Scale;
						SPD=SPD * -1;
					}
					// Velocity is set, not added. With a fixed timestep of 0.02, SPD 250 gives 5
					// units per second.
					Rigidbody2D.velocity = new Vector2(SPD*Time.fixedDeltaTime, Rigidbody2D.velocity.y);
					LifeCount+=Time.deltaTime;
					// Running out the 20 seconds kills the golem through the HP check below, and
					// SpawnDrops then grants no items.
					if(LifeCount>=20) HP=0;
				}
			}

			if(!Global.PlayerDeath){
				HUDHP.SetHPBar(Player.transform.position, transform, HP, MaxHP);
			}else{
				HUD.gameObject.SetActive(false);
			}

			if(HP<=0){
				Remove();
				PlayAudio(3,GetComponent<AudioDistance>().SetAudio());
			}
		}
	}

	public void OnTriggerEnter2D(Collider2D coll) {
		if(!Animator.GetBool("Death")){
			if(coll.gameObject.tag == "PlayerAttack") {
				// Blind gives a 50% miss that returns before any damage or effect.
				if(Global.GameData.Blind){
					if(Random.Range(1,101)<=50){
						GameObject MissBanner = (GameObject)Instantiate(DMGBanner, transform.position, Quaternion.identity);
						MissBanner.GetComponent<Damage>().Miss=true;
						return;
					}
				}

				// A 20% proc, then a resistance roll; with PoisonResistence 0 almost every proc
				// passes.
				if(Global.GameData.EffectPoisonAttack){
					if(Random.Range(0f,100f)<=20){
						if(Random.Range(0f,100f)>PoisonResistence){
							Poison=true;
						}
					}
				}

				// Worked example: PlayerATK 100 plus EquipAttackBonus 20 is 120. A net effect
				// bonus of 10 gives 132, and a crit with a 50 bonus makes 198. Unless the pierce
				// roll succeeds, DMGAbsorb 80 removes 158.4, and the cast truncates 39.6 to 39.
				int DMGValue = 0;
				DMGValue = (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);
				DMGValue = DMGValue + ((Global.GameData.EffectBonusAttack-Global.GameData.EffectMalusAttack) * DMGValue / 100);
				if(Random.Range(0f,100f)<=Global.GameData.PlayerCriticChance+Global.GameData.EquipCriticChance) DMGValue = (int)(DMGValue + (DMGValue * (Global.GameData.PlayerCriticBonus+Global.GameData.EquipCriticBonusDamage)/100));
				if(Random.Range(0f,100f)>Global.GameData.EquipPierceChance) DMGValue = (int)(DMGValue - (DMGValue * DMGAbsorb) / 100);

				int FireDMGValue = 0;
				// EffectBonusFireAttack adds 20% of base attack as fire. EffectAttackToFire moves
				// the whole base attack into fire and zeroes physical damage. With base 120 and
				// both effects, fire is 144, and FireDMGAbsorb 80 leaves 28.
				if(Global.GameData.EffectBonusFireAttack) FireDMGValue = FireDMGValue+(((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus)*20)/100);
				if(Global.GameData.EffectAttackToFire) {
					FireDMGValue = FireDMGValue+(Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);
					DMGValue=0;
				}
				FireDMGValue = (int)(FireDMGValue - (FireDMGAbsorb * FireDMGValue) / 100);

				PlayAudio(Random.Range(0,3),0.5f);

				GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, transform.position.y+0.2f), Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DMGValue + FireDMGValue;

				HP -= DMGValue + FireDMGValue;

				StartCoroutine(ChangeColor());

				GameObject Hit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y+Random.Range(0.1f,0.2f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2(1.2f,1.2f);
				if(Global.PlayerStrongAttack) Hit.transform.localScale = new Vector2(1.6f,1.6f);

				Instantiate(Rock, new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);

				// Burn is only rolled when some fire damage survived absorption: a 15% proc, then
				// the resistance roll.
				if(FireDMGValue>0){
					GameObject FireEffect = (GameObject)Instantiate(Fire,new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);
					FireEffect.transform.parent=transform;
					if(Random.Range(0f,100f)<=15){
						if(Random.Range(0f,100f)>BurnResistence){
							Burn=true;
						}
					}
				}

				// Each drain has its own roll: HP returns 10% of the damage dealt here, SP 10% of
				// max SP, and energy a flat 25.
				if(Random.Range(0f,100f)<=Global.GameData.EquipHPDrainChance+Global.GameData.EffectDrainAttack){
					Global.GameData.PlayerCurrHP+=10*(DMGValue+FireDMGValue)/100;
					PlayerHUD.SendMessage("HPBarLight");
				}

				if(Random.Range(0f,100f)<=Global.GameData.EquipSPDrainChance){
					Global.GameData.PlayerCurrSP+=10*Global.GameData.PlayerMaxSP/100;
					PlayerHUD.SendMessage("SPBarLight");
				}

				if(Random.Range(0f,100f)<=Global.GameData.EquipENDrainChance){
					Global.GameData.PlayerCurrEnergy+=25;
					PlayerHUD.SendMessage("ENBarLight");
				}

				// Spawns a half-size soul worth 10% of Spirits, capped at 5000. this.Soul names
				// the prefab because the local Soul hides the field.
				if(Random.Range(0f,100f)<=Global.GameData.EquipSpiritDrainChance){
					int SpiritValue=0;
					GameObject Soul = (GameObject)Instantiate(this.Soul, new Vector2(transform.position.x, Foot.position.y+0.4f), Quaternion.identity);
					Soul.transform.localScale = new Vector2(0.5f,0.5f);
					SpiritValue = 10*Spirits/100;
					if(SpiritValue>5000) SpiritValue=5000;
					Soul.GetComponent<Soul>().SoulValue=SpiritValue;
				}
			}
			if(coll.gameObject.tag == "PlayerSkillAttack") {
				PlayerSkillAttack PlayerSkillAttack = null;
				PlayerSkillAttack = coll.gameObject.GetComponent<PlayerSkillAttack>();

				// Skill poison skips the 20% proc that normal attacks use; only resistance is
				// rolled.
				if(PlayerSkillAttack.Poison){
					if(Random.Range(0f,100f)>PoisonResistence){
						Poison=true;
					}
				}

				int DMGValue = 0;
				DMGValue = (Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus);

				GameObject Hit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y+Random.Range(0.4f,0.6f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2(1.2f,1.2f);
				Instantiate(Rock, new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);
			
				// Skills get no crit or pierce. Physical skills apply the effect modifier,
				// SkillATKBonus and DMGAbsorb. Fire skills add the 20% fire bonus instead of the
				// effect modifier, then multiply, use FireDMGAbsorb and always roll burn against
				// resistance.
				if(!PlayerSkillAttack.Fire){
					DMGValue = DMGValue + ((Global.GameData.EffectBonusAttack-Global.GameData.EffectMalusAttack) * DMGValue / 100);
					DMGValue = (int)(DMGValue * PlayerSkillAttack.SkillATKBonus);
					DMGValue = (int)(DMGValue - (DMGValue * DMGAbsorb) / 100);
				}else{
					if(Global.GameData.EffectBonusFireAttack) DMGValue = DMGValue+(((Global.GameData.PlayerATK + Global.GameData.EquipAttackBonus)*20)/100);

					DMGValue = (int)(DMGValue * PlayerSkillAttack.SkillATKBonus);
					DMGValue = (int)(DMGValue - (FireDMGAbsorb * DMGValue) / 100);

					GameObject FireEffect = (GameObject)Instantiate(Fire,new Vector2(transform.position.x,Foot.position.y+0.3f),Quaternion.identity);
					FireEffect.transform.parent=transform;
					if(Random.Range(0f,100f)>BurnResistence){
						Burn=true;
					}
				}

				GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, Foot.position.y+0.2f), Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DMGValue;

				HP -= DMGValue;

				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0,3),0.5f);
			}

			if (coll.gameObject.tag == "IllusionAttack") {
				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0,3),0.5f);

				IllusionAttack IllusionAttack = coll.transform.GetComponent<IllusionAttack>();
				int DMGValue = IllusionAttack.DMG;

				GameObject Hit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y+Random.Range(0.4f,0.6f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2(1.2f,1.2f);
				Instantiate(Rock, new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);

				if(!IllusionAttack.Fire){
					DMGValue = (int)(DMGValue - (DMGValue * DMGAbsorb) / 100);
				}else{
					DMGValue = (int)(DMGValue - (DMGValue * FireDMGAbsorb) / 100);
					if(Random.Range(0f,100f)<=15){
						if(Random.Range(0f,100f)>BurnResistence){
							Burn=true;
						}
					}
				}

				if(IllusionAttack.Poison){
					if(Random.Range(0f,100f)<=20){
						if(Random.Range(0f,100f)>PoisonResistence){
							Poison=true;
						}
					}
				}

				GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, transform.position.y+0.2f), Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DMGValue;

				HP -= DMGValue;
			}

			if (coll.gameObject.tag == "Item") {
				ConsumableItems ConsumableItems = coll.gameObject.GetComponent<ConsumableItems>();
				int DMGValue = 0;

				DMGValue = ConsumableItems.DMG;

				// Corrosive items replace DMG with SpecialDMG before absorption, and fire items
				// always roll burn against resistance.
				if(ConsumableItems.Corrosive) DMGValue = ConsumableItems.SpecialDMG;
				if(!ConsumableItems.Fire){
					DMGValue = (int)(DMGValue - (DMGValue * DMGAbsorb) / 100);
				}else{
					DMGValue = (int)(DMGValue - (DMGValue * FireDMGAbsorb) / 100);

					if(Random.Range(0f,100f)>BurnResistence){
						Burn=true;
					}
				}

				if(ConsumableItems.Poison){
					if(Random.Range(0f,100f)>PoisonResistence){
						Poison=true;
					}
				}

				GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, transform.position.y+0.2f), Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DMGValue;

				HP -= DMGValue;

				PlayAudio(Random.Range(0,3),0.5f);

				StartCoroutine(ChangeColor());
			}

			if (coll.gameObject.tag == "Trap") {
				// Traps bypass absorption: 5% of MaxHP, so 30 for a 600 HP golem.
				int DMGValue = MaxHP*5/100;
				GameObject Banner = (GameObject)Instantiate(DMGBanner, new Vector2(transform.position.x, transform.position.y+0.2f), Quaternion.identity);
				Banner.GetComponent<Damage>().DMG = DMGValue;

				GameObject Hit = (GameObject)Instantiate(HitEffect, new Vector3(Foot.position.x, Foot.position.y+Random.Range(0.4f,0.6f), -0.2f), Quaternion.identity);
				Hit.transform.localScale = new Vector2(1.2f,1.2f);
				Instantiate(Rock, new Vector2(transform.position.x,Foot.position.y+0.5f),Quaternion.identity);

				HP -= DMGValue;

				StartCoroutine(ChangeColor());
				PlayAudio(Random.Range(0,3),0.5f);
			}

			// Zeroing HP makes the next Update run Remove; kinematic stops further physics
			// movement.
			if (coll.gameObject.tag == "DeathTerrian") {
				HP=0;
				Rigidbody2D.isKinematic=true;
			}
		}
	}
}
