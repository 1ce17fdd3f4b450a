/*
 * Options menu controller. It tracks the highlighted row in IDCount, which runs from 1 to 5 and
 * wraps around, and moves it with keyboard or joystick input. On confirm it either opens the
 * matching option window or toggles audio or quality in place and saves. The OptionButton rows
 * read IDCount each frame to draw their highlight. Back plays a sound and closes the menu by
 * setting the GameMenu's MainMenu flag and hiding the parent object, and OnDisable resets row,
 * cursor and input state so the next opening starts at row 1.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Options : MonoBehaviour {
	private GlobalVar Global;
	public GameSystem GameSystem;
	
	/// <summary>
	/// Currently highlighted row, 1-based, from 1 to 5.
	/// </summary>
	public Int32 IDCount = 1;
	
	/// <summary>
	/// Vertical direction for this frame: 1 up, -1 down, 0 none.
	/// </summary>
	private int MoveV;
	/// <summary>
	/// Pressed and Count implement hold-to-repeat: one step per press, then another each time 0.18
	/// s of holding accumulates.
	/// </summary>
	private Boolean Pressed;
	
	private Single Count;
	
	public GameMenu MenuScript;
	public GameObject GameMenu;
	public GameObject[] OptionWindows;
	public GameObject Title;

	private Transform UpArrow;
	private Transform DownArrow;

	public virtual void OnEnable (){
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		MenuScript = GameMenu.GetComponent<GameMenu>();
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
		ScreenAdapter.LeftAnchor(transform.Find("Effect1"), 2.6f);
		ScreenAdapter.RightAnchor(transform.Find("Effect2"), 2.6f);
		IDCount = 1;

		Title.GetComponent<TextMesh>().text = GameSystem.Options;
	}

	public virtual void OnDisable (){
		IDCount = 1;
		// Puts the cursor back at the height used for row 1.
		transform.Find("Cursor").localPosition = new Vector3(transform.Find("Cursor").localPosition.x, 2.5f, transform.Find("Cursor").localPosition.z);
		MoveV = 0;
		Pressed = false;
		Count = 0;
	}
	
	public virtual void Controls (){
		// Keyboard keys count only when no joystick is connected; the stick axis, D-pad axis and
		// D-pad buttons count either way. If up and down both register, the later check wins and
		// MoveV ends as -1.
		if(Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp)){
			MoveV = 1;
		}
		
		if(Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown)){
			MoveV = -1;
		}

		// Without a joystick, releasing both keys stops movement.
		if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected) MoveV = 0;

		// With a joystick, movement stops only once both axes read zero and neither D-pad button
		// is held.
		if(InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown)){
			MoveV = 0;
		}
		
		if(MoveV < 0){
			if(!Pressed){
				// Moving down past row 5 wraps to row 1; the arrow pulse plays only on a normal
				// step, not on the wrap.
				if(IDCount < 5){
					IDCount = IDCount + 1;
					StartCoroutine(ArrowsBehaviour(-1));
				}else{
					IDCount = 1;
				}
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			
			// Example at 60 frames per second: Count passes 0.18 on about the eleventh held frame,
			// Pressed clears, and the next frame steps again.
			Count = Count + Time.deltaTime;
			
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		
		if(MoveV > 0){
			if(!Pressed){
				// Moving up past row 1 wraps to row 5, again without the arrow pulse.
				if(IDCount > 1){
					IDCount = IDCount - 1;
					StartCoroutine(ArrowsBehaviour(1));
				}else{
					IDCount = 5;
				}
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			
			Count = Count + Time.deltaTime;
			
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		
		
		// Releasing the direction clears the repeat state, so the next press moves at once.
		if(MoveV == 0){
			Pressed = false;
			Count = 0;
		}
	}
	
	/// <summary>
	/// Index 1 pulses the up arrow and -1 the down arrow, scaling it to 1.1 for 0.15 s; any other
	/// value does nothing.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour (int Index){
		if(Index == 1){
			UpArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = new Vector2(1, 1);
		}
		if(Index == -1){
			DownArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = new Vector2(1, 1);
		}	
	}

	/// <summary>
	/// Setting MainMenu before hiding the parent hands control back to the game menu.
	/// </summary>
	public virtual void Close (){
		MenuScript.MainMenu = true;
		transform.parent.gameObject.SetActive(false);
	}

	public virtual void Update (){
		if(!Global.Pause){
			Controls();
			
			if(Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA)){
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 1);
				// Rows 2 and 5 act in place. Every other row opens OptionWindows[IDCount - 1] and
				// hides this menu, so OptionWindows needs an entry for each such row.
				if(IDCount != 2 && IDCount != 5){
					OptionWindows[IDCount - 1].SetActive(true);
					gameObject.SetActive(false);
				}else{
					if(IDCount == 2){
						// Toggling audio mutes or restores the global listener volume and rewrites
						// the label on OptionWindows[1] before saving.
						Global.GameSettings.Audio = !Global.GameSettings.Audio;
						if(Global.GameSettings.Audio){
							AudioListener.volume = 1;
							OptionWindows[1].transform.Find("Text").GetComponent<TextMesh>().text = GameSystem.OptionsButton[1] + ": ON";
						}else{
							AudioListener.volume = 0;
							OptionWindows[1].transform.Find("Text").GetComponent<TextMesh>().text = GameSystem.OptionsButton[1] + ": OFF";
						}
						Global.SaveSettings();
					}
					
					if(IDCount == 5){
						string[] AvailableNames = QualitySettings.names;
						string Name = Global.GameSettings.QualityName;
						// The quality name flips between "Low" and "High", with index 0 and 1. Any
						// other stored name leaves both unchanged, and the current index is still
						// applied and saved.
						switch(Name){
							case "Low":
								Global.GameSettings.QualityIndex = 1;
								Global.GameSettings.QualityName = "High";
								break;
							
							case "High":
								Global.GameSettings.QualityIndex = 0;
								Global.GameSettings.QualityName = "Low";
								break;
						}
						OptionWindows[4].transform.Find("Text").GetComponent<TextMesh>().text = GameSystem.OptionsButton[4] + ": " + GameSystem.Quality[Global.GameSettings.QualityIndex];
						QualitySettings.SetQualityLevel(Global.GameSettings.QualityIndex, false);
						Global.SaveSettings();
					}
				}	
			}
			
			// Back is checked after confirm, so both can act in the same frame.
			if(Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB)){
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 6);
				Close();
			}
		}
	}

	public void Main(){}
}
