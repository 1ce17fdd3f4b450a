/*
 * Plays one clip from Sounds, chosen by index; other menus call PlayAudio through SendMessage with
 * indices such as 1, 2 and 6.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSoundEffect : MonoBehaviour {
	public AudioClip[] Sounds;
	
	private AudioSource Audio;

	public virtual void Start (){
		Audio = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Index must lie inside Sounds; each call swaps the clip and starts the source again.
	/// </summary>
	public virtual void PlayAudio (int Index){
		Audio.clip = Sounds[Index];
		Audio.Play();
	}

	public void Main(){}
}
