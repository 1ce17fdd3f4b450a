/*
 * Fills a credits screen's text meshes from GameSystem.Credits when it starts, then waits for a
 * Back press, plays a sound, sets MainMenu.rg and hides its own GameObject.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Credits : MonoBehaviour
{
	GlobalVar Global;
	GameSystem GameSystem;
	MainMenu MainMenu;
	
	public GameObject[] Texts;

	public virtual void Start () 
	{
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
		MainMenu = transform.parent.GetComponent<MainMenu>();
		
		// GameSystem.Credits needs at least as many entries as Texts, since each Texts[i] takes
		// entry i.
		for (int i = 0; i < Texts.Length; i++)
			Texts[i].GetComponent<TextMesh>().text = GameSystem.Credits[i];
	}

	public virtual void Update () 
	{
		// Parsed as (keyboard Back with no joystick connected) or joystick button B.
		if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
		{
			MainMenu.MenuSoundEffect.SendMessage("PlayAudio", 6);
			MainMenu.rg = true;
			this.gameObject.SetActive(false);
		}
	}
}
