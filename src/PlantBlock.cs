/*
 * A plant block that burns away and drops items. A saved flag destroys it on load if it has
 * already burned. A player attack with a fire effect, or a fire item, starts smoke and an
 * explosion, saves the block as burned, and after 5 seconds fades the plants. At zero alpha the
 * collider is disabled, smoke stops, drops are rolled and this component is removed. Every hit
 * flashes the sprites and plays a random hit sound.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class PlantBlock : MonoBehaviour {

	private GlobalVar Global;
	
	public int ID;
	
	public GameObject[] Items;
	
	public List<int> ItemsDropPerc = new List<int>();
	
	public GameObject[] Plants;
	
	public SpriteRenderer[] PlantsSprite;
	
	public GameObject Explosion;
	
	public GameObject ParticleEffect;
	
	private GameObject Smoke;
	
	private int Perc;
	
	private int Index;
	
	private bool StartFading;
	
	private bool CanHit = true;
	
	public AudioClip[] Sounds;
	
	public virtual void Start()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Smoke = transform.Find("Smoke").gameObject;

		// ID is 1-based, so ID 1 uses Blocks[0].
		if (Global.GameData.Blocks[ID - 1])
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		
		for (int i = 0; i < UnityScript.Lang.Extensions.get_length((Array)Plants); i++)
		{
			// PlantsSprite must hold at least as many slots as Plants.
			PlantsSprite[i] = (SpriteRenderer)Plants[i].GetComponent<SpriteRenderer>();
		}
	}
	
	public virtual IEnumerator DestroyPlants()
	{
		// Hits are ignored from here on, and the burned flag is saved before the fade even starts.
		CanHit = false;
		Global.GameData.Blocks[ID - 1] = true;
		yield return new WaitForSeconds((float)5);
		StartFading = true;
	}
	
	public virtual void SpawnDrops()
	{
		// The integer Range excludes its maximum, so the roll is 1 to 100.
		Perc = (int)UnityEngine.Random.Range(1, 101);
		// An item drops when the roll is at or below its threshold. For example, a percentage of
		// 30, discovery of 100 and a bonus of 5 give 35, so rolls 1 to 35 drop.
		if (!(Perc > ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery))
		{
			// The drop gets a random x offset of up to ±0.2 and is placed at z 10.
			GameObject instantiatedProjectile = (GameObject)UnityEngine.Object.Instantiate(Items[Index], new Vector3(transform.position.x 
				+ UnityEngine.Random.Range(-0.2f, 0.2f), (float)transform.position.y, (float)10), Quaternion.identity);
		}
		
		Index++;
		
		// One roll is made per entry of Items, and Items must hold at least one entry.
		// ItemsDropPerc needs as many entries.
		if (Index < Items.Length)
		{
			SpawnDrops();
		}
	}
	
	public virtual IEnumerator ChangeColor(object Death, float Amount)
	{
		for (int i = 0; i < Plants.Length; i++)
		{
			((Renderer)PlantsSprite[i]).material.SetFloat("_FlashAmount", (float)Amount);
		}
		
		// When Death is false, the flash is cleared after 0.15 seconds. When Death is true, it
		// stays.
		if (RuntimeServices.EqualityOperator(Death, false))
		{
			yield return new WaitForSeconds((float)0.15f);
			for (int j = 0; j < Plants.Length; j++)
			{
				((Renderer)PlantsSprite[j]).material.SetFloat("_FlashAmount", (float)0);
			}
		}
	}
	
	public virtual void HitSound(int Index)
	{
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	public virtual void Update()
	{
		if (StartFading)
		{
			for (int i = 0; i < Plants.Length; i++)
			{
				Color spriteColor = PlantsSprite[i].color;
				// From full alpha, the fade takes 4 seconds.
				spriteColor.a = PlantsSprite[i].color.a - Time.deltaTime / 4;
				PlantsSprite[i].color = spriteColor;
			}
			
			// Only the first sprite's alpha decides when the fade is finished.
			if (!(PlantsSprite[0].color.a > 0))
			{
				GetComponent<Collider2D>().enabled = false;
				Smoke.GetComponent<ParticleSystem>().Stop();
				SpawnDrops();
				// This removes only this component, so the object stays with its collider
				// disabled.
				UnityEngine.Object.Destroy(this);
			}
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{		
		if (CanHit)
		{
			if (coll.gameObject.tag == "PlayerAttack")
			{
				if (Global.GameData.EffectAttackToFire || Global.GameData.EffectBonusFireAttack)
				{
					Smoke.SetActive(true);
					this.StartCoroutine_Auto(DestroyPlants());
					UnityEngine.Object.Instantiate(Explosion, (Vector3)new Vector2((float)transform.position.x, (float)transform.position.y), Quaternion.identity);
				}

				UnityEngine.Object.Instantiate(ParticleEffect, (Vector3)new Vector2((float)transform.position.x, (float)transform.position.y), Quaternion.identity);
				// The integer Range gives 0 to 2, so Sounds needs three clips.
				HitSound(UnityEngine.Random.Range(0, 3));
				this.StartCoroutine_Auto(ChangeColor(false, 0.5f)); 
			}
			
			if (coll.gameObject.tag == "Item")
			{
				if (coll.gameObject.GetComponent<ConsumableItems>().Fire)
				{
					Smoke.SetActive(true);
					this.StartCoroutine_Auto(DestroyPlants());
					UnityEngine.Object.Instantiate(Explosion, (Vector3)new Vector2((float)transform.position.x, (float)transform.position.y), Quaternion.identity);
				}

				HitSound(UnityEngine.Random.Range(0, 3));
				this.StartCoroutine_Auto(ChangeColor(false, 0.5f));
			}
		}
	}

	public virtual void Main() {}
}
