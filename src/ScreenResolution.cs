/*
 * Screen resolution menu. On enable it fills one ResolutionButton per supported resolution plus
 * one extra entry, then tracks the highlighted entry in IDCount from 1 to AllButton with
 * wraparound, using the same hold-to-repeat input as the options menu. Each ResolutionButton
 * compares its ID with IDCount to highlight itself and handle confirm. The title shows the current
 * size and mode. Back reactivates the sibling OptionMenu and hides this one.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ScreenResolution : MonoBehaviour {
	private GlobalVar Global;
	public GameSystem GameSystem;
	private Resolution[] AllResolution;
	private Resolution[] SortAllResolution;
	public GameObject[] ButtonArray;
	public GameObject MenuSoundEffect;
	private TextMesh Title;

	private Transform UpArrow;
	private Transform DownArrow;

	private int MoveV;
	private Boolean Pressed;
	private Single Count;

	private int AllButton;
	/// <summary>
	/// Highlighted entry, 1-based; ResolutionButton reads it each frame.
	/// </summary>
	public int IDCount = 1;

	public virtual void OnEnable (){
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		Title = transform.Find("BG").Find("Title").GetComponent<TextMesh>();
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
		AllResolution = Screen.resolutions;
		SortAllResolution = Screen.resolutions;
		// One button more than there are resolutions; ButtonArray must hold at least that many.
		AllButton = AllResolution.Length + 1;
		
		// Copies SortAllResolution into AllResolution back to front, so AllResolution[0] is set
		// from the last entry of SortAllResolution.
		for(int i = 0; i < AllResolution.Length; i++){
			AllResolution[AllResolution.Length - 1 - i] = SortAllResolution[i];
		}
		
		// Button IDs start at 1. Buttons 1 and 2 both receive AllResolution[0], and from then on
		// button i + 1 receives AllResolution[i - 1]. Example: with three resolutions, four
		// buttons get entries 0, 0, 1 and 2.
		for(int i = 0; i < AllButton; i++){
			var _button = ButtonArray[i];
			_button.SetActive(true);
			if(i == 0){
				_button.GetComponent<ResolutionButton>().SetButton(i + 1, AllResolution[0]);
			}else{
				_button.GetComponent<ResolutionButton>().SetButton(i + 1, AllResolution[i - 1]);
			}
		}
		
		IDCount = 1;
		
		SetTitle(Screen.width, Screen.height, Screen.fullScreen);

		ScreenAdapter.LeftAnchor(transform.Find("BG").Find("Effect1"), 2.6f);
		ScreenAdapter.RightAnchor(transform.Find("BG").Find("Effect2"), 2.6f);
	}

	public virtual void OnDisable (){
		IDCount = 1;
		// Resets the cursor to the height used for the first entry.
		transform.Find("Cursor").localPosition = new Vector3(transform.Find("Cursor").localPosition.x, 2.83f, transform.Find("Cursor").localPosition.z);
	}
	
	/// <summary>
	/// Example: 1920, 1080, windowed gives the ScreenResolution label, then ": 1920 x 1080 - ",
	/// then the windowed label.
	/// </summary>
	public virtual void SetTitle (int Width, int Height, bool Fullscreen){
		string NTE = string.Empty;
		if(Fullscreen){
			NTE = GameSystem.Fullscreen;
		}else{
			NTE = GameSystem.Windowed;
		}
		
		Title.text = GameSystem.ScreenResolution + ": " + Width.ToString() + " x " + Height.ToString() + " - " + NTE;
	}
	
	/// <summary>
	/// Pulses the up arrow for 1 and the down arrow for -1, scaling it to 1.1 for 0.15 s.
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
	
	public virtual void Controls (){
		// Keyboard keys count only without a joystick; with both directions registering, down
		// wins.
		if(Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp)){
			MoveV = 1;
		}
		
		if(Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown)){
			MoveV = -1;
		}

		if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected) MoveV = 0;

		if(InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown)){
			MoveV = 0;
		}
		
		if(MoveV < 0){
			if(!Pressed){
				// Moving down past AllButton wraps to 1 and moving up past 1 wraps to AllButton;
				// wrapping skips the arrow pulse.
				if(IDCount < AllButton){
					IDCount = IDCount + 1;
					StartCoroutine(ArrowsBehaviour(-1));
				}else{
					IDCount = 1;
				}
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			
			// Holding repeats the step each time 0.18 s of frame time accumulates.
			Count = Count + Time.deltaTime;
			
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		
		if(MoveV > 0){
			if(!Pressed){
				if(IDCount > 1){
					IDCount = IDCount - 1;
					StartCoroutine(ArrowsBehaviour(1));
				}else{
					IDCount = AllButton;
				}
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			
			Count = Count + Time.deltaTime;
			
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		
		
		// Releasing clears the repeat state so the next press moves at once.
		if(MoveV == 0){
			Pressed = false;
			Count = 0;
		}
	}
	
	/// <summary>
	/// Unlike Options, this runs whether or not Global.Pause is set.
	/// </summary>
	public virtual void Update (){
		Controls();

		if(Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB)){
			MenuSoundEffect.SendMessage("PlayAudio", 6);
			// OptionMenu must be a sibling under the same parent.
			transform.parent.Find("OptionMenu").gameObject.SetActive(true);
			gameObject.SetActive(false);
		}

		// Re-anchors the edge effects every frame, as on enable.
		ScreenAdapter.LeftAnchor(transform.Find("BG").Find("Effect1"), 2.6f);
		ScreenAdapter.RightAnchor(transform.Find("BG").Find("Effect2"), 2.6f);
	}

	public void Main(){}
}
