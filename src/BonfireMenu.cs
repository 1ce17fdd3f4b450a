/*
 * Runs the bonfire menu: after a 0.1 s delay on enable, it reads up/down input into a wrapping
 * IDCount, which the BonfireButton children read to draw the highlight and cursor. Confirm opens
 * the matching entry of MenuWindows or closes the menu, and Back closes it. Close restores the HUD
 * and player control, then disables the object, and OnDisable puts the cursor and IDCount back to
 * the first entry. Nothing responds while Global.Pause is set.
 */
using UnityEngine;

[System.Serializable]
public class BonfireMenu : MonoBehaviour{
	
	private GlobalVar Global;
	public GameSystem GameSystem;
	
	private GameObject Player;
	private Animator PlayerAnimator;
	
	private TextMesh AreaName;
	
	public int IDCount = 1;
	public int AllButtons = 4;
	
	public bool MainMenu;
	
	public GameObject[] MenuWindows;

	public Bonfire Bonfire;
	
	private int MoveV;
		
	private bool Pressed;
	private float Count;
	
	public GameObject MenuSoundEffect;
	
	virtual public void Start (){
		
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		
		GameSystem =  Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		
		Player = GameObject.Find("Player");
		PlayerAnimator = Player.GetComponent<Animator>();
		
		AreaName = transform.Find("Container").Find("AreaName").GetComponent<TextMesh>();

		CheckAreaName ();
		
		ScreenAdapter.LeftAnchor(transform.Find("Container"),5);
	}
	
	virtual public void OnEnable (){
		this.MenuSoundEffect.SendMessage("PlayAudio" , 5);
		StartCoroutine(Active());
	}
	
	virtual public void OnDisable (){
		Vector3 cursorPos = transform.Find("Container").Find("Cursor").localPosition;
		// The cursor returns to a fixed height together with IDCount 1.
		cursorPos.y = 2.36f;
		transform.Find("Container").Find("Cursor").localPosition = cursorPos;
		IDCount = 1;
	}
	
	/// <summary>
	/// MainMenu stays false for 0.1 s after enabling, so input during that time is ignored.
	/// </summary>
	virtual public System.Collections.IEnumerator  Active (){
		yield return new WaitForSeconds(0.1f);
		MainMenu = true;
	}
	
	/// <summary>
	/// Scenes other than the three checked here keep the AreaName text as it is.
	/// </summary>
	virtual public void CheckAreaName (){
		// The level's name is the same as scene name
		if(ApplicationX.loadedLevelName() == "TheForgottenCrypt_AncientTomb"){
			AreaName.text = GameSystem.SubAreaNames[0];
		}
		if(ApplicationX.loadedLevelName() == "Alusia'sOldGraveyard_TheLowerDepths"){
			AreaName.text = GameSystem.SubAreaNames[2];
		}
		if(ApplicationX.loadedLevelName() == "Alusia'sOldGraveyard_GardenOfSkulls"){
			AreaName.text = GameSystem.SubAreaNames[3];
		}
				
	}
	
	virtual public void Controls (){
		
		//Mouse and Keyboard & Mac Controller & Xbox 360 Suport
		if(Input.GetKey(Global.GameControl.Up)  && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp)){
			MoveV = 1;
		}
		
		if(Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown)){
			MoveV = -1;
		}
		
		if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected){
			MoveV = 0;
		}
		
		if(InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown)){
		
			MoveV = 0;
		}
		
		//Menu Buttons
		//Up
		if(MoveV < 0){
			// Down input advances IDCount and wraps from AllButtons back to 1; Pressed and Count
			// allow one step per press and a repeat every 0.18 s while held.
			if(!Pressed){
				if(IDCount < AllButtons){
					IDCount++;
	
				}else{
					IDCount = 1;
				}
				this.MenuSoundEffect.SendMessage("PlayAudio" , 2);

				Pressed =  true;
			}
			Count += Time.deltaTime;
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		// Up input steps back, wrapping from 1 to AllButtons.
		if(MoveV > 0){
			if(!Pressed){
				if(IDCount > 1){
					IDCount--;
				}else{
					IDCount = AllButtons;	
				}
				this.MenuSoundEffect.SendMessage("PlayAudio" , 2);
				
				Pressed =  true;
			}
	
			Count += Time.deltaTime;
			if(Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}
		if(MoveV == 0){
			Pressed = false;
			Count = 0;
		}
	}

	virtual public System.Collections.IEnumerator  Close (){
		
		// Clearing MainMenu first stops Update from handling input during the 0.1 s wait.
		MainMenu = false;
		yield return new WaitForSeconds(0.1f);	
		
		Bonfire.ShowControlTip();
		Camera.main.transform.Find("HUD").gameObject.SetActive(true);
		
		Player.GetComponent<PlayerControl>().Stop = false;
		PlayerAnimator.Play("Idle",-1,0);
		
		Global.BonFireActive = false;
		// Disabling triggers OnDisable, which resets the cursor and IDCount for the next opening.
		gameObject.SetActive(false);
		
	}
	
	virtual public void Update (){
		
		if(!Global.Pause){
			if(MainMenu){
				Controls ();
				//Confirm
				if( Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA)){
					// Keyboard Confirm counts only without a joystick, and joystick A counts
					// either way. Entries 4 and 5 only play sound 0, entry 6 closes the menu, and
					// any other entry opens MenuWindows[IDCount - 1], e.g. IDCount 2 opens
					// MenuWindows[1].
					if(IDCount != 4 && IDCount != 5){
						this.MenuSoundEffect.SendMessage("PlayAudio" , 1);
						if(IDCount != 6){
							MenuWindows[IDCount - 1].SetActive(true);
						}else{
							StartCoroutine(Close());
						}
						// Input stays off after opening a window until MainMenu is set true again.
						MainMenu = false;
					}else{
						this.MenuSoundEffect.SendMessage("PlayAudio" , 0);
					}
				}
				//Close window
				if( Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB)){
					this.MenuSoundEffect.SendMessage("PlayAudio" , 6);
					StartCoroutine(Close());
				}
			}
		}
		
	}
}
