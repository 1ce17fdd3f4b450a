/*
 * Breaks a cocoon when a player attack hits it. It spawns explosion and flesh effects 0.7 units
 * below the cocoon, rolls each entry of Items for a drop and plays one of the first two Sounds. It
 * then hides the cocoon and removes this component, so the hit runs once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BawigCocoonLoot : MonoBehaviour{
	private GlobalVar Global;
	
	private GameObject Cocoon;
	
	public GameObject[] Items;
	public List<int> ItemsDropPerc = new List<int>();
	
	public GameObject Explosion;
	public GameObject Flesh;
	
	private int Index;
	private int Perc;
	
	public AudioClip[] Sounds;
	
	
	public virtual void Start () {
		this.Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		
		this.Cocoon = this.transform.Find("Cocoon").gameObject;
	}
	
	public virtual void HitSound (int Index) {
		GetComponent<AudioSource>().clip = this.Sounds[Index];
		GetComponent<AudioSource>().Play();
	}
	
	 public virtual void SpawnDrops () {
		this.Perc = UnityEngine.Random.Range(1, 101);
		
		// Perc is 1 to 100, and the threshold is the item's ItemsDropPerc scaled by
		// PlayerItemDiscovery percent plus EffectItemDiscovery: 20 with discovery 150 and effect 5
		// gives 35, so rolls of 35 or less drop the item.
		if (this.Perc <= (this.ItemsDropPerc[this.Index] * this.Global.GameData.PlayerItemDiscovery / 100) + this.Global.GameData.EffectItemDiscovery) {
			var Item = Instantiate(this.Items[this.Index], new Vector3(this.Cocoon.transform.position.x + UnityEngine.Random.Range(-0.4f, 0.4f), this.transform.position.y, 10), Quaternion.identity) as GameObject;
		};
		
		Index += 1;
		
		if (this.Index < this.Items.Length) SpawnDrops();
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "PlayerAttack") {
			var EFX = Instantiate(this.Explosion, new Vector2(this.Cocoon.transform.position.x, this.Cocoon.transform.position.y - 0.7f), Quaternion.identity) as GameObject;
			Instantiate(this.Flesh, new Vector2(this.Cocoon.transform.position.x, this.Cocoon.transform.position.y - 0.7f), Quaternion.identity);
			
			SpawnDrops();
			
			this.GetComponent<Collider2D>().enabled = false;
			HitSound(UnityEngine.Random.Range(0, 2));
			
			this.Cocoon.SetActive(false);
			
			Destroy(this);
		}
	}
}
