/*
 * When a collider tagged PlayerAttack touches this object, it spawns an explosion and particles,
 * then rolls each entry of Items for a drop. It then turns invisible and stops colliding, plays
 * one of three hit sounds and destroys itself half a second later. Drop chances come from
 * ItemsDropPerc scaled by the item-discovery values in Global.GameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LifeBallLoot : MonoBehaviour
{
	GlobalVar Global;

	public GameObject[] Items;
	public List<int> ItemsDropPerc = new List<int>();
	public GameObject Explosion;
	public GameObject ParticleEffect;

	int Index;
	int Perc;

	public AudioClip[] Sounds;

	public virtual void Start ()
	{
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
	}

	public virtual void HitSound (int Index)
	{
		GetComponent<AudioSource>().clip = Sounds[Index];
		GetComponent<AudioSource>().Play();
	}

	public virtual void SpawnDrops ()
	{
		// Perc runs from 1 to 100 because the int overload of Random.Range excludes its upper
		// bound. With ItemsDropPerc 30, PlayerItemDiscovery 100 and EffectItemDiscovery 0, the
		// threshold is 30, so rolls 1 to 30 drop the item.
		Perc = Random.Range(1, 101);

		if (!(Perc > ItemsDropPerc[Index] * Global.GameData.PlayerItemDiscovery / 100 + Global.GameData.EffectItemDiscovery))
		{
			GameObject Item = (GameObject) Instantiate(Items[Index], new Vector3(transform.position.x + Random.Range(-0.4f, 0.4f), transform.position.y + 0.7f, 10f), Quaternion.identity);
		}

		// Index stays in the field, so the recursion walks Items once from 0 to the end;
		// ItemsDropPerc needs at least Items.Length entries.
		Index++;

		if (Index < Items.Length)
			SpawnDrops();
	}

	public virtual IEnumerator OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerAttack")
		{
			GameObject ExpClone = (GameObject) Instantiate(Explosion, new Vector2(transform.position.x, transform.position.y + 0.1f), Quaternion.identity);
			ExpClone.transform.localScale = new Vector2(0.7f, 0.7f);

			Instantiate(ParticleEffect, new Vector2(transform.position.x, transform.position.y + 0.3f), Quaternion.identity);

			SpawnDrops();

			// Evaluates to 0, making the sprite fully transparent while the object waits out its
			// sound.
			float Alpha = (1f / 255f) * 0f;
			Color SpriteColor = GetComponent<SpriteRenderer>().color;
			SpriteColor.a = Alpha;
			GetComponent<SpriteRenderer>().color = SpriteColor;

			// Disabling the collider stops further hits from repeating the drops during the wait.
			GetComponent<Collider2D>().enabled = false;

			// Random.Range(0, 3) picks index 0, 1 or 2, so Sounds needs at least three clips.
			HitSound(Random.Range(0, 3));

			// Unity runs this IEnumerator trigger handler as a coroutine, so the wait delays
			// destruction without blocking the frame.
			yield return new WaitForSeconds(0.5f);
			Destroy(gameObject);
		}
	}
}
