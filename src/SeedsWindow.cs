/*
 * Holds the selection state of the seed window: Controls turns left or right input into IDCount,
 * which wraps over slots 1 to 5 and which each SeedButton compares with its own ID, while Back or
 * a slot's confirm runs Close, which blocks input, waits 0.1 s, unlocks the player at the vase and
 * hides the window.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class SeedsWindow : MonoBehaviour
{
	private GlobalVar Global;
	public GameObject Vase;
	/// <summary>
	/// Selected slot, 1 to 5; set back to 1 on disable so the window reopens on the first slot.
	/// </summary>
	public int IDCount;
	public GameObject MenuSoundEffect;
	int MoveH = 0;
	bool Pressed = false;
	float Count = 0;
	public bool CanPress = false;
	public virtual void  Start (){
		Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar> ();
	}
	public virtual void  OnEnable (){
		CanPress = true;
		MenuSoundEffect.SendMessage ("PlayAudio", 5);
	}
	public virtual void  OnDisable (){
		transform.Find ("Name").GetComponent<TextMesh> ().text = string.Empty;
		transform.Find ("Container").Find ("Cursor").localPosition = new Vector3 (-3, transform.Find ("Container").Find ("Cursor").localPosition.y, transform.Find ("Container").Find ("Cursor").localPosition.z);
		IDCount = 1;
	}
	public virtual void  Controls (){
		// Keyboard
		if (Input.GetKey (Global.GameControl.Right) && !InputX.JoystickConnected || Input.GetAxis ("Horizontal") == 1 || Input.GetAxis (Global.GameControl.JoystickDPadX) == 1 || Input.GetButton (Global.GameControl.JoystickDPadRight)) // Moves Right
			MoveH = 1;
		// Left is checked after right, so when both are held MoveH ends at -1.
		if (Input.GetKey (Global.GameControl.Left) && !InputX.JoystickConnected || Input.GetAxis ("Horizontal") == -1 || Input.GetAxis (Global.GameControl.JoystickDPadX) == -1 || Input.GetButton (Global.GameControl.JoystickDPadLeft)) // Moves Left
			MoveH = -1;
		// Applies only without a joystick; with one, the next check clears MoveH from the axes and
		// d-pad instead.
		if (!Input.GetKey (Global.GameControl.Right) && !Input.GetKey (Global.GameControl.Left) && !InputX.JoystickConnected)  // Not moving
			MoveH = 0;
		// Joystick
		if (InputX.JoystickConnected && Input.GetAxisRaw ("Horizontal") == 0 && Input.GetAxis (Global.GameControl.JoystickDPadX) == 0 && !Input.GetButton (Global.GameControl.JoystickDPadRight) && !Input.GetButton (Global.GameControl.JoystickDPadLeft))
			MoveH = 0;
		//Buttons
		if (MoveH < 0) { // Move Left
			// A held direction steps once straight away, then again each time Count reaches 0.18
			// s; holding right from slot 5 goes to 1, then to 2 about 0.18 s later.
			if (!Pressed) {
				if (IDCount > 1)
					IDCount -= 1;
				else
					IDCount = 5;
				MenuSoundEffect.SendMessage ("PlayAudio", 4);
				Pressed = true;
			}
			Count = Count + Time.deltaTime;
			if (!(Count < 0.18f)) { // Delay H
				Pressed = false;
				Count = 0;
			}
		}
		if (MoveH > 0) { // Move Right
			if (!Pressed) {
				if (IDCount < 5)
					IDCount += 1;
				else
					IDCount = 1;
				MenuSoundEffect.SendMessage ("PlayAudio", 4);
				Pressed = true;
			}
			Count = Count + Time.deltaTime;
			if (!(Count < 0.18f)) { // Delay H
				Pressed = false;
				Count = 0;
			}
		}
		if (MoveH == 0) { // No H movement
			Pressed = false;
			Count = 0;
		}
	}
	public virtual IEnumerator  Close (){
		// Cleared first so slot highlights, confirm and Back stop during the 0.1 s wait.
		CanPress = false;
		yield return new WaitForSeconds(0.1f);
		Vase.GetComponent<Vases> ().UnlockPlayer ();
		Global.DialogActive = false;
		gameObject.SetActive (false);
	}
	public virtual void  Update (){
		Controls ();
		if (CanPress)
			if (Input.GetKeyDown (Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonB)) {
				MenuSoundEffect.SendMessage ("PlayAudio", 6);
				StartCoroutine (Close ());
			}
	}
}
