/*
 * A breakable loot container that drops items after 2 or 3 player hits and, if it was placed in
 * the scene, comes back after a respawn delay. Hits arrive through OnTriggerEnter2D. Update
 * notices when the count is reached, rolls each drop and calls Remove to hide the container.
 * Placed containers keep their looted flag and elapsed time in the GlobalVar game data by 1-based
 * ID; Respawn restores one once Update has cleared the flag. Spawned containers skip this
 * bookkeeping and are destroyed once the current sound ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ItemsLoot : MonoBehaviour
{
	private GlobalVar Global;
	private int Hit;
	private GameObject Tip;
	private SpriteRenderer Image;
	public int ID;
	public GameObject[] Items;
	public List<int> ItemsDropPerc = new List<int>();
	public GameObject Explosion;
	public GameObject ParticleEffect;
	public bool VeryFast;
	public bool Fast;
	public bool Medium;
	public bool Slow;
	public bool VerySlow;
	public bool IsSpawned;
	private int Index;
	private int Perc;
	public AudioClip[] Sounds;
	private float Amount = 0;
	private bool AmountPlus = true;
	private bool AmountMinus = true;
	private bool StartCount;
	private float RespawnTime;
	private int LootHit;

	public virtual void Start ()
	{
		Global = ((GlobalVar)(GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
		Tip = transform.Find("Tip").gameObject;
		Image = transform.Find("Image").GetComponent<SpriteRenderer>();
		// The integer range excludes its upper bound, so the hits needed are 2 or 3.
		LootHit = Random.Range(2,4);
		if(!IsSpawned){
		// Later flags overwrite earlier ones. With none set, RespawnTime stays 0 and the looted
		// flag clears on the first counted frame.
		if(VeryFast) RespawnTime = 120;
		if(Fast) RespawnTime = 180;
		if(Medium) RespawnTime = 240;
		if(Slow) RespawnTime = 300;
		if(VerySlow) RespawnTime = 360;	
		// A container already looted at start is hidden without an explosion, and its stored timer
		// keeps counting from the saved value.
		if(Global.GameData.Loots[ID-1]) StartCoroutine(Remove(false));	
		else Global.GameData.LootsTimeCount[ID-1] = 0;}
	}
	
	public virtual void HitSound (int Index)
	{
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}
	
	public virtual void SpawnDrops ()
	{
		// Rolls 1 to 100. An item drops when the roll is at most its percentage plus the luck and
		// discovery values, each divided by 100. With 30% and bonuses adding up to 5, a roll of 1
		// to 35 drops the item.
		Perc = Random.Range(1,101);
		if(!(Perc > ((ItemsDropPerc)[Index])+((Global.GameData.PlayerItemLuck/100)+(Global.GameData.PlayerItemDiscovery/100)+(Global.GameData.EffectItemDiscovery/100)))){
			GameObject a;
				a = (GameObject)Instantiate(Items[Index],new Vector3((transform.position.x+Random.Range(-0.2f,0.2f)),transform.position.y,10), Quaternion.identity);
		}
		// Recurses through Items from the current Index, which only Respawn resets. Items must not
		// be empty, and ItemsDropPerc needs an entry for each item.
		Index++;
		if (Index < Items.Length) SpawnDrops();
	}
	
	public virtual IEnumerator Remove (bool ByAttack)
	{
		// A placed container stays alive but hidden and cannot be hit; setting StartCount hands
		// control to the respawn timer in Update.
		if(!IsSpawned){
		Color y;
         Color x = y = Image.color;
         float automatic;
         x.a = automatic = 0;
		Color temporary_variable;
         Image.color = temporary_variable = x;
		Tip.SetActive(false);
		GetComponent<Animator>().enabled = false;
		GetComponent<Collider2D>().enabled = false;
		if(ByAttack)Instantiate(Explosion,new Vector2((transform.position.x),transform.position.y+0.5f), Quaternion.identity);		
		Global.GameData.Loots[ID-1] = true;
		StartCount = true;}
		else
		{
		// A spawned container waits for the AudioSource's current clip, the last hit sound, to end
		// before it is destroyed.
		Color y;
         Color x = y = Image.color;
         float automatic;
         x.a = automatic = 0;
		Color temporary_variable;
         Image.color = temporary_variable = x;
		Tip.SetActive(false);
		GetComponent<Animator>().enabled = false;
		GetComponent<Collider2D>().enabled = false;		
		Tip.SetActive(false);
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		Destroy(gameObject);
		}
	}
	
	public virtual void Respawn ()
	{
		// Does nothing while the looted flag is set or for a spawned container; otherwise it
		// restores full alpha, the animator and the collider, and zeroes the timer.
		if(!Global.GameData.Loots[ID-1] && !IsSpawned){
		Index = 0;
		Color y;
         Color x = y = Image.color;
         float automatic;
         x.a = automatic = 1;
		Color temporary_variable;
         Image.color = temporary_variable = x;
		GetComponent<Animator>().enabled = true;
		GetComponent<Collider2D>().enabled = true;
		Global.GameData.LootsTimeCount[ID-1] = 0;}
	}
	
	/// <summary>
	/// With Death false, the flash clears after 0.15 s. With true, the amount is set and left in
	/// place, as Update does with 0 to clear any flash.
	/// </summary>
	public virtual IEnumerator ChangeColor (object Death, float Amount)
	{
		Image.material.SetFloat("_FlashAmount",Amount);
		if(object.Equals(Death, false)){
			yield return new WaitForSeconds(0.15f);
			Image.material.SetFloat("_FlashAmount",0);}
	}
	
	public virtual void ResetAnimation ()
	{
		GetComponent<Animator>().SetBool("Hit",false);
	}
	
	public virtual void Update ()
	{
		if(!Global.Pause){
			// Hit is reset so the drop runs once, and Remove disables the collider so no new hits
			// arrive.
			if(Hit >= LootHit){
				StartCoroutine(ChangeColor(true,0));				
				SpawnDrops();			
				StartCoroutine(Remove(true));
				Hit = 0;
			}
			{
				if(StartCount && !IsSpawned){
					// The timer advances only while the game is not paused; with Fast, the flag
					// clears after 180 s of unpaused time.
					Global.GameData.LootsTimeCount[ID-1] += Time.deltaTime;
					if(Global.GameData.LootsTimeCount[ID-1] >= RespawnTime){
						Global.GameData.Loots[ID-1] = false;
						StartCount = false;}}
			}}
	}
	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if(coll.gameObject.tag == "PlayerAttack" || coll.gameObject.tag == "PlayerSkillAttack")
			if(Hit < LootHit){
				GetComponent<Animator>().SetBool("Hit",true);
				Hit+=1;
					// A skill attack sets Hit to 3, which meets either LootHit value, so one skill
					// hit breaks the container.
					if(coll.gameObject.tag == "PlayerSkillAttack")Hit = 3;
				Instantiate(ParticleEffect,new Vector2((transform.position.x+Random.Range(-0.3f,0.3f)),transform.position.y+0.5f),Quaternion.identity);		
				// Picks sound 0, 1 or 2, so Sounds needs at least three clips.
				HitSound(Random.Range(0,3));
				StartCoroutine(ChangeColor(false,0.5f));
			}
		// The tip is shown while the player's collider is inside the trigger.
		if(coll.gameObject.tag == "PlayerCollider")Tip.SetActive(true);
	}
	
	public virtual void OnTriggerExit2D (Collider2D coll)
	{
		if(coll.gameObject.tag == "PlayerCollider")Tip.SetActive(false);
	}
	
	public virtual void Main ()
	{
	}
}
