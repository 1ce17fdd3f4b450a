/*
 * Applies a consumable item's effect to the player as soon as the item appears, or acts as a
 * spinning thrown item that bursts on contact. Start gathers scene references. It then either pins
 * the object in place and schedules its removal after 0.7 s, or launches it in the direction the
 * player faces. After that it runs the ItemID-driven effects and scales damage by alchemy rank.
 * The effect helpers write straight into the shared GlobalVar game data and restart effect objects
 * on the player or icons on the HUD. A thrown item spins every frame until a trigger contact
 * starts RemoveThrowItem, which hides it, plays its sound and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ConsumableItems : MonoBehaviour
{
	private GlobalVar Global;
	private GameObject Player;
	private Animator PlayerAnimator;
	private PlayerControl PlayerControl;
	private Rigidbody2D Rigidbody2D;
	private Collider2D Collider2D;
	private SpriteRenderer SpriteRenderer;
	private AudioSource AudioSource;
	private GameObject CureEffect;
	private GameObject SPCureEffect;
	private GameObject SpiritEffect;
	private GameObject BonusMalus;
	/// <summary>
	/// ItemID picks which branches of NotThrowItemEffect run; an ID with no branch changes nothing
	/// there.
	/// </summary>
	public int ItemID;
	/// <summary>
	/// ItemThrow chooses between a launched, spinning, colliding item and a fixed one that
	/// disappears after 0.7 s.
	/// </summary>
	public bool ItemThrow;
	public GameObject Explosion;
	public GameObject ValueBanner;
	public GameObject ParticlesEffect;
	/// <summary>
	/// DMG and SpecialDMG are multiplied once in Start by the alchemy rank factor.
	/// </summary>
	public int DMG;
	public int SpecialDMG;
	public bool Poison;
	public bool Fire;
	public bool Holy;
	public bool Corrosive;
	public float ThrowForce = 800;
	/// <summary>
	/// Degrees turned per frame by Update, drawn in Start as the integer 3, 4 or 5.
	/// </summary>
	private float RandRotation;

	public virtual void Start ()
	{
		// Requires objects named GlobalVar and Player, the player children LifeEffect, SPEffect
		// and SpiritEffect, and HUD/BonusHUD under the main camera; if any is missing, the lookup
		// fails here.
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Player = GameObject.Find("Player");
		CureEffect = Player.transform.Find("LifeEffect").gameObject;
		SPCureEffect = Player.transform.Find("SPEffect").gameObject;
		SpiritEffect = Player.transform.Find("SpiritEffect").gameObject;
		PlayerControl = Player.GetComponent<PlayerControl>();
		PlayerAnimator = Player.GetComponent<Animator>();
		Rigidbody2D = GetComponent<Rigidbody2D>();
		Collider2D = GetComponent<Collider2D>();
		AudioSource = GetComponent<AudioSource>();
		SpriteRenderer = GetComponent<SpriteRenderer>();
		BonusMalus = Camera.main.transform.Find("HUD").Find("BonusHUD").gameObject;
		// A non-thrown item takes no part in physics or triggers, so the trigger removal path does
		// not run for it.
		if(!ItemThrow){
		Rigidbody2D.isKinematic = true;
		Collider2D.enabled = false;		
		StartCoroutine(Remove());
		}
		// This runs for thrown items too, so a thrown item whose ItemID matches a branch also
		// applies that effect.
		NotThrowItemEffect();
		if(ItemThrow)
		{
			RandRotation = Random.Range(3,6);			
			// The sign of the player's x scale gives the facing: negative pushes left and positive
			// pushes right, each with an upward push of 150.
			if(Player.transform.localScale.x <= 0)Rigidbody2D.AddForce(new Vector2(-ThrowForce,150));
			if(Player.transform.localScale.x >= 0)Rigidbody2D.AddForce(new Vector2(ThrowForce,150));	
		}
		// This runs last, so the multiplier is applied to the inspector values of DMG and
		// SpecialDMG.
		ItemAlchemyProficency(Global.GameData.AlchemyProficency);
	}
	
	/// <summary>
	/// Rank F, E or any unlisted string leaves the factor at 1; ranks D to S raise it by 0.1 per
	/// step, up to 1.5. The cast truncates, so DMG 25 at rank D gives 27.5, which is stored as 27.
	/// </summary>
	public virtual void ItemAlchemyProficency (string Rank)
	{
		float Mult = 1;
		
		
		switch (Rank){
		case "F":
		break;
		case "E":
		break;
		case "D":		
				Mult = 1.1f;		
			break;
		case "C":		
				Mult = 1.2f;
			break;
		case "B":		
				Mult = 1.3f;
			break;
		case "A":		
				Mult = 1.4f;
			break;
		case "S":		
				Mult = 1.5f;
			break;}
			
			DMG = (int)(DMG * Mult);
			SpecialDMG = (int)(SpecialDMG * Mult);
	}
	
	/// <summary>
	/// When ShowValue is true, spawns a green number banner showing Value through its Damage
	/// component, jittered up to 0.3 sideways and placed 0.6 above the player.
	/// </summary>
	public virtual void CureEffectSpawn (bool ShowValue, int Value)
	{
		GameObject CurePoints = null;
		if(ShowValue){
			CurePoints = (GameObject)Instantiate(ValueBanner,new Vector2((Player.transform.position.x+Random.Range(-0.3f,0.3f)),Player.transform.position.y+0.6f), Quaternion.identity);		
			CurePoints.GetComponent<Damage>().SetColor(new Color32((byte)103,(byte)255,(byte)103,(byte)255));
			CurePoints.GetComponent<Damage>().DMG = Value;}		
		// Turning the effect off and then on reactivates it even while it is still active from an
		// earlier use.
		CureEffect.SetActive(false);
		CureEffect.SetActive(true);
	}
	
	/// <summary>
	/// Works like CureEffectSpawn but uses a blue-violet banner only 0.2 above the player, so item
	/// 38's HP and SP banners sit at different heights.
	/// </summary>
	public virtual void SPCureEffectSpawn (bool ShowValue, int Value)
	{
		GameObject CurePoints = null;
		if(ShowValue){
			CurePoints = (GameObject)Instantiate(ValueBanner,new Vector2((Player.transform.position.x+Random.Range(-0.3f,0.3f)),Player.transform.position.y+0.2f), Quaternion.identity);		
			CurePoints.GetComponent<Damage>().SetColor(new Color32((byte)150,(byte)159,(byte)255,(byte)255));
			CurePoints.GetComponent<Damage>().DMG = Value;}		
		SPCureEffect.SetActive(false);
		SPCureEffect.SetActive(true);
	}
	
	public virtual void SpiritEffectSpawn ()
	{
		SpiritEffect.SetActive(false);
		SpiritEffect.SetActive(true);
	}
	
	/// <summary>
	/// Each ID is tested separately. The percentage heals use integer arithmetic, so PlayerMaxHP
	/// 355 at 50% gives 17750/100 = 177, and that same number is both added and shown.
	/// </summary>
	public virtual void NotThrowItemEffect ()
	{
		 if(ItemID == 1){Global.GameData.PlayerCurrHP+=Global.GameData.PlayerMaxHP*50/100; CureEffectSpawn(true, Global.GameData.PlayerMaxHP*50/100);}
		 if(ItemID == 2){
			// Items 2 and 51 refill an active illusion to the max HP stored for its 1-based equip
			// ID, or summon one through the IllusionSpawner under the camera if none is out.
			if(Global.GameData.IllusionIsSummoned)Global.GameData.IllusionActiveHP = Global.GameData.IllusionMaxHP[Global.GameData.IllusionEquipID-1];
			else Camera.main.transform.Find("IllusionSpawner").GetComponent<IllusionSpawner>().SummonIllusion();}		
		 if(ItemID == 3){Global.GameData.PlayerCurrHP+=200; CureEffectSpawn(true, 200);}	
		 if(ItemID == 4){Global.GameData.PlayerCurrHP+=400; CureEffectSpawn(true, 400);}	
		 if(ItemID == 5){Global.GameData.PlayerCurrHP+=800; CureEffectSpawn(true, 800);}
		 if(ItemID == 6){Global.GameData.PlayerCurrHP+=Global.GameData.PlayerMaxHP*75/100; CureEffectSpawn(true, Global.GameData.PlayerMaxHP*75/100);}
		 if(ItemID == 7){Global.GameData.PlayerCurrHP = Global.GameData.PlayerMaxHP; CureEffectSpawn(true, Global.GameData.PlayerMaxHP);}	
		 // Items 8 to 12 clear a status flag and its accumulated value, and the cure effect plays
		 // without a banner.
		 if(ItemID == 8){Global.GameData.Poison = false; Global.GameData.PoisonValue = 0; CureEffectSpawn(false, 0);}
		 if(ItemID == 9){Global.GameData.Blind = false; Global.GameData.BlindValue = 0; CureEffectSpawn(false, 0);}
		 if(ItemID == 10){Global.GameData.Burn = false; Global.GameData.BurnValue = 0; CureEffectSpawn(false, 0);}	
		 if(ItemID == 11){Global.GameData.Poison = false; Global.GameData.Blind = false; Global.GameData.Burn = false; Global.GameData.PoisonValue = 0; Global.GameData.BlindValue = 0; Global.GameData.BurnValue = 0; CureEffectSpawn(false, 0);}
		 if(ItemID == 12){Global.GameData.Doom = false; Global.GameData.DoomValue = 0; CureEffectSpawn(false, 0);}
		 if(ItemID == 13){Global.GameData.PlayerCurrSP+=Global.GameData.PlayerMaxSP*50/100; SPCureEffectSpawn(true, Global.GameData.PlayerMaxSP*50/100);}
		 // Items 16 to 20 add a fixed soul count and play the spirit effect.
		 if(ItemID == 16){Global.GameData.CurrSoulCount +=500; SpiritEffectSpawn();}		
		 if(ItemID == 17){Global.GameData.CurrSoulCount +=3000; SpiritEffectSpawn();}
		 if(ItemID == 18){Global.GameData.CurrSoulCount +=7000; SpiritEffectSpawn();}
		 if(ItemID == 19){Global.GameData.CurrSoulCount +=12000; SpiritEffectSpawn();}		
		 if(ItemID == 20){Global.GameData.CurrSoulCount +=50000; SpiritEffectSpawn();}
		 // Bonus items enable their named icon under BonusHUD and then call ChargeTime on its
		 // BonusIcon component.
		 if(ItemID == 21){BonusMalus.transform.Find("BonusDmgAbsorb").gameObject.SetActive(true); BonusMalus.transform.Find("BonusDmgAbsorb").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 22){Global.GameData.PlayerCurrEnergy = Global.GameData.PlayerMaxEnergy; CureEffectSpawn(false, 0);}
		 if(ItemID == 23){BonusMalus.transform.Find("BonusENRegen").gameObject.SetActive(true); BonusMalus.transform.Find("BonusENRegen").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 // Item 24 restores half the maximum SP but adds 1000 to the poison value.
		 if(ItemID == 24){Global.GameData.PlayerCurrSP+=Global.GameData.PlayerMaxSP*50/100; Global.GameData.PoisonValue+=1000; SPCureEffectSpawn(true, Global.GameData.PlayerMaxSP*50/100);}
		 // Item 25 lowers the doom value by 300 and raises the blind value by 1000.
		 if(ItemID == 25){Global.GameData.DoomValue-=300; Global.GameData.BlindValue+=1000; CureEffectSpawn(false, 0);}
		 if(ItemID == 26){}
		 if(ItemID == 27)Global.GameData.PoisonValue+=1200;		
		 // Item 30 combines item 11's cure of poison, blind and burn with its immunity icon; item
		 // 31 does the same for doom.
		 if(ItemID == 30){BonusMalus.transform.Find("BonusPBBImmunity").gameObject.SetActive(true); BonusMalus.transform.Find("BonusPBBImmunity").gameObject.GetComponent<BonusIcon>().ChargeTime(); Global.GameData.Poison = false; Global.GameData.Blind = false; Global.GameData.Burn = false; Global.GameData.PoisonValue = 0; Global.GameData.BlindValue = 0; Global.GameData.BurnValue = 0; CureEffectSpawn(false, 0);}	
		 if(ItemID == 31){BonusMalus.transform.Find("BonusDoomImmunity").gameObject.SetActive(true); BonusMalus.transform.Find("BonusDoomImmunity").gameObject.GetComponent<BonusIcon>().ChargeTime(); Global.GameData.Doom = false; Global.GameData.DoomValue = 0; CureEffectSpawn(false, 0);}		 
		 if(ItemID == 37){BonusMalus.transform.Find("BonusFireAbsorb").gameObject.SetActive(true);BonusMalus.transform.Find("BonusFireAbsorb").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}		 
		 if(ItemID == 38){
						Global.GameData.PlayerCurrHP+=Global.GameData.PlayerMaxHP*20/100; CureEffectSpawn(true, Global.GameData.PlayerMaxHP*20/100);
						Global.GameData.PlayerCurrSP+=Global.GameData.PlayerMaxSP*20/100; SPCureEffectSpawn(true, Global.GameData.PlayerMaxSP*20/100);}		
		 if(ItemID == 41){BonusMalus.transform.Find("BonusItemDiscovery").gameObject.SetActive(true);BonusMalus.transform.Find("BonusItemDiscovery").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 42){BonusMalus.transform.Find("BonusPoisonAttack").gameObject.SetActive(true);BonusMalus.transform.Find("BonusPoisonAttack").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 43){BonusMalus.transform.Find("BonusAttackToFire").gameObject.SetActive(true);BonusMalus.transform.Find("BonusAttackToFire").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 44){BonusMalus.transform.Find("BonusDrainAttack").gameObject.SetActive(true);BonusMalus.transform.Find("BonusDrainAttack").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 45){BonusMalus.transform.Find("BonusFireAttack").gameObject.SetActive(true);BonusMalus.transform.Find("BonusFireAttack").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 46){BonusMalus.transform.Find("BonusAttack").gameObject.SetActive(true);BonusMalus.transform.Find("BonusAttack").gameObject.GetComponent<BonusIcon>().ChargeTime(); CureEffectSpawn(false, 0);}
		 if(ItemID == 51){
			if(Global.GameData.IllusionIsSummoned)Global.GameData.IllusionActiveHP = Global.GameData.IllusionMaxHP[Global.GameData.IllusionEquipID-1];
			else Camera.main.transform.Find("IllusionSpawner").GetComponent<IllusionSpawner>().SummonIllusion();}		 		
	}
	
	/// <summary>
	/// Destroys a non-thrown item 0.7 s after Start schedules it.
	/// </summary>
	public virtual IEnumerator Remove ()
	{
		yield return new WaitForSeconds(0.7f);
		Destroy(gameObject);
	}
	
	public virtual void Update ()
	{
		// Rotates the item clockwise by RandRotation degrees each frame; the turn is not scaled by
		// frame time.
		if(ItemThrow)transform.Rotate(new Vector3(0,0,-RandRotation));
	}
	
	/// <summary>
	/// The collider is disabled before the first yield, and that part runs inside the
	/// StartCoroutine call itself, so the item stops registering contacts right away.
	/// </summary>
	public virtual IEnumerator RemoveThrowItem ()
	{
		Collider2D.enabled = false;
		Rigidbody2D.isKinematic = true;	
		Color y;
         Color x = y = SpriteRenderer.color;
         float automatic;
         // Only alpha is set to 0, so the object stays alive but invisible and its AudioSource can
         // finish the clip before Destroy.
         x.a = automatic = 0;
		Color temporary_variable;
         SpriteRenderer.color = temporary_variable = x;
		AudioSource.Play();
		// Requires an AudioSource with a clip assigned; the object lives for exactly the clip's
		// length.
		yield return new WaitForSeconds(AudioSource.clip.length);
		Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		// Only these three tags end the throw; other triggers let the item keep spinning and
		// falling.
		if(coll.gameObject.tag == "Ground" || coll.gameObject.tag == "Enemy" || coll.gameObject.tag == "Boss"){
			GameObject Effect;
				Effect = (GameObject)Instantiate(Explosion,transform.position, Quaternion.identity);		
				// The explosion is shrunk to 0.7 of its scale on both axes.
				Effect.transform.localScale = new Vector2(0.7f,0.7f);	
			Instantiate(ParticlesEffect,transform.position, Quaternion.identity);	
			StartCoroutine(RemoveThrowItem());}
	}
	
	public virtual void Main ()
	{
	}
}
