/*
 * On enable it disables the player's collider, clears three global flags and fades this object to
 * full alpha over 1.5 s while fading the camera audio. When the fade completes it saves all data
 * and loads the main menu.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveAndExit : MonoBehaviour {
	private GlobalVar Global;
	private Collider2D PlayerCollider;
	private AudioSource Audio;

	public virtual void OnEnable (){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		PlayerCollider = GameObject.Find("Player").transform.Find("Collision").GetComponent<Collider2D>();
		Audio = Camera.main.transform.GetComponent<AudioSource>();
		PlayerCollider.enabled = false;
		Global.ItemUsedByShotCut = false;
		Global.CrystalDisappear = false;
		Global.BonFireActive = false;
		LeanTween.alpha(gameObject, 1, 1.5f).setOnComplete(Quit);
	}
	
	public virtual void Update (){
		// Lowering by deltaTime / 1.5 each frame takes a volume of 1 down to 0 in the same 1.5 s
		// as the fade.
		Audio.volume -= Time.deltaTime / 1.5f;
	}
	
	public virtual void Quit (){
		Global.SaveAllData();
		ApplicationX.LoadLevel("MainMenu");
	}

	public void Main(){}
}
