/*
 * Runs a save-slot selection page: while MainPage is true, each frame reads vertical input to move
 * a 1-to-4 cursor held in IDCount, with key repeat, and reacts to Confirm, Other and Back presses.
 * Save files live under Application.persistentDataPath as SaveDemo plus the slot index plus
 * .GameData. Only slot 1 loads data or leaves the page. Setting MainPage to false stops both
 * cursor movement and button handling in this component. NewGame and DeleteSlotFile take the slot
 * index as a string and act only when that slot's file exists.
 */
using System;
using System.IO;
using UnityEngine;

[System.Serializable]
public class DataSlots : MonoBehaviour
{
	GlobalVar Global;
	
	public GameObject[] Slots;
	public int IDCount;
	public GameObject MenuSoundEffect;
	public bool MainPage = true;
	
	/// <summary>
	/// Pressed blocks further steps until Count, the seconds the direction has been held since the
	/// last step, reaches 0.18; the result is one step per press plus auto-repeat while held.
	/// </summary>
	bool Pressed;
	float Count;
	
	int MoveV;
	int SlotsNumber;
	
	public virtual void Start () 
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		SlotsNumber = Slots.Length;
	}
	
	public virtual void Controls()
	{
		if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f
			|| Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
		{
			MoveV = 1;
		}
		// Checked after Up, so if both directions read as held in the same frame, Down wins.
		if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f
			|| Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = -1;
		}
		// With no joystick this clears MoveV whenever neither key is held, overriding any axis
		// reading set above.
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
			MoveV = 0;
		// With a joystick, MoveV returns to 0 only once the raw axis, the D-pad axis and both
		// D-pad buttons are all at rest.
		if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0
			&& !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
			MoveV = 0;
		
		if (MoveV < 0)
		{
			if (!Pressed)
			{
				// Down advances and wraps 4 to 1; Up below retreats and wraps 1, or a starting
				// value of 0, to 4.
				if (IDCount < 4)
					IDCount += 1;
				else
					IDCount = 1;
				
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				
				Pressed = true;
			}
			
			Count += Time.deltaTime;
			
			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}
		
		if (MoveV > 0)
		{
			if (!Pressed)
			{
				if (IDCount > 1)
					IDCount -= 1;
				else
					IDCount = 4;
				
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				
				Pressed = true;
			}
			
			Count += Time.deltaTime;
			
			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}
		
		// Releasing the direction clears the repeat state, so the next press steps at once.
		if (MoveV == 0)
		{
			Pressed = false;
			Count = 0;
		}
	}
	
	public virtual void NewGame(string Index)
	{
		// Index "2" checks for SaveDemo2.GameData; SaveAllData runs only if that file already
		// exists.
		if (File.Exists(Application.persistentDataPath + "/SaveDemo" + Index + ".GameData") == true)
		{
			Global.SaveAllData();
		}
	}
	
	public virtual void DeleteSlotFile(string Index)
	{
		if (File.Exists(Application.persistentDataPath + "/SaveDemo" + Index + ".GameData") == true)
			File.Delete(Application.persistentDataPath + "/SaveDemo" + Index + ".GameData");
	}

	public virtual void Update () 
	{
		if (MainPage == true)
		{
			Controls();
			
			if (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
			{
				// Confirm on slot 1 leaves the page when its file is missing and loads it when
				// present; other slots do nothing here.
				if (IDCount == 1 && File.Exists(Application.persistentDataPath + "/SaveDemo1.GameData") == false)
					MainPage = false;
				else
				{
					if (IDCount == 1)
					{
						Global.SaveSlot = "1";
						Global.LoadAllData();
					}
				}
			}
			
			// Other or Y leaves the page only for slot 1 with an existing file, the opposite case
			// from the Confirm branch above.
			if (Input.GetKeyDown(Global.GameControl.Other) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonY))
			{
				if (IDCount == 1 && File.Exists(Application.persistentDataPath + "/SaveDemo1.GameData") == true)
					MainPage = false;
			}
			
			if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
				MenuSoundEffect.SendMessage("PlayAudio", 6);
		}
	}
}
