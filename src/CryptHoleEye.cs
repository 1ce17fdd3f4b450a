/*
 * Drives a breakable eye in a crypt wall. It blinks out for 0.2 seconds at random 3 to 5 second
 * intervals. The first PlayerAttack or PlayerSkillAttack hit hides its web and plays a sound, and
 * 0.3 seconds later it rolls a separate drop chance for each entry of Items.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CryptHoleEye : MonoBehaviour
{
	private GameObject Player;
	private SpriteRenderer Sprite;
	private float Count;
	private float EyeTime;
	private bool Active;
	public GameObject[] Items;
	public int[] ItemsDropPerc;
	public GameObject Web;
	private bool Dropped;
	private float Perc;
	private int Index;

	public virtual void Start ()
	{
		Player = GameObject.Find ("Player");
		Sprite = GetComponent<SpriteRenderer> ();
		// The int overload of Random.Range excludes its maximum, so EyeTime is 3, 4 or 5 seconds.
		EyeTime = Random.Range (3, 6);
	}

	public virtual IEnumerator CloseEyes ()
	{
	    Sprite.color = new Color (Sprite.color.r, Sprite.color.g, Sprite.color.b, 0);
	    yield return new WaitForSeconds (0.2f);
		Sprite.color = new Color (Sprite.color.r, Sprite.color.g, Sprite.color.b, 1);
	}

	public virtual void SpawnDrops ()
	{
		// Perc is a float from 1 to 100, so an ItemsDropPerc entry of 25 drops its item about a
		// quarter of the time; ItemsDropPerc is read in step with Items.
		Perc = Random.Range (1f, 100);
		
		if (Perc <= ItemsDropPerc [Index]) {
			GameObject Instance = (GameObject)Instantiate (Items [Index], new Vector3 (transform.position.x + Random.Range (-0.4f, 0.4f), transform.position.y + 0.4f, 10), Quaternion.identity);
		}

		// Each call handles one entry and recurses on the next until Index reaches Items.Length;
		// Index is never reset, and Dropped keeps the pass to the first hit.
		Index++;

		if (Index < Items.Length) {
			SpawnDrops ();
		}
	}

	public virtual void Update ()
	{
		if (!Active) {
		    Sprite.color = new Color (Sprite.color.r, Sprite.color.g, Sprite.color.b, 1);
			Active = true;
		}
		
		Count += Time.deltaTime;
		
		if (Count >= EyeTime) {
		    StartCoroutine(CloseEyes());
			EyeTime = Random.Range (3, 6);
			Count = 0;
		}
	}

	public virtual IEnumerator OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerAttack" || coll.gameObject.tag == "PlayerSkillAttack") {
			if (!Dropped) {
				Web.SetActive (false);
				Dropped = true;
				GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.3f);
				SpawnDrops ();
			}
		}
	}

	public virtual void Main ()
	{
	}
}
