/*
 * Drives a vertical list menu: Controls turns keyboard, stick and D-pad input into a wrapping
 * selection index, and Update opens the matching window on confirm or closes the menu on back. The
 * selection IDCount runs from 1 to AllButtons and indexes MenuWindows at IDCount - 1. Opening a
 * window clears MainMenu, which stops Update from reading input until MainMenu is set again. Both
 * close paths set it back, release the player's Stop flag and clear the animator's Menu bool
 * before deactivating the object. Global is assigned only in Start, which must run before Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMenu : MonoBehaviour{

		
		//PLAYER
		private GlobalVar Global;
		private GameObject Player;
		private Animator PlayerAnimator;
		
		public int IDCount = 1;
		public int AllButtons = 5;
		public bool MainMenu= true;
		public GameObject[] MenuWindows;

		//INPUT
		private int MoveV = 0;
		
		private bool Pressed = false;
		private float Count = 0;
		
		//SOUND
		public GameObject MenuSoundEffect;
		
		private bool CanUseMenu = false;

	// Use this for initialization
	public virtual void  Start (){
		Global = (GlobalVar) GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");
		PlayerAnimator = Player.GetComponent<Animator>();
	}
	
	public virtual void  OnEnable (){
		MenuSoundEffect.SendMessage("PlayAudio", 5);
		CanUseMenu = true;
	}
	
	public virtual void  Controls (){
		if(CanUseMenu){
			if (Input.GetKey (Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp)) {
				MoveV = 1;
			}
			
			// Checked after Up, so when both directions read at once, MoveV ends at -1.
			if (Input.GetKey (Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown)) {
				MoveV = -1;
			}
			
			if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected){
				MoveV = 0;
			}
			
			// With a joystick connected, the keyboard test above is skipped, so MoveV returns to 0
			// only when the stick and both D-pad inputs are neutral.
			if((InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0) && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown)){
				MoveV = 0;
			}

			if (MoveV < 0) 
			{
				// The first frame of a hold moves at once, and Count then re-arms Pressed every
				// 0.18 s. Holding down from 5 of 5 gives 1, then 2 after another 0.18 s.
				if (!Pressed) 
				{	
					if(IDCount < AllButtons){
						IDCount = IDCount + 1;
					}else{
						IDCount = 1;
					}
					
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
					if(IDCount > 1){
						IDCount = IDCount - 1;
					}else{
						IDCount = AllButtons;
					}
					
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
			if (MoveV == 0) 
			{
				Pressed = false;
				Count = 0;
			}
		}
	}
		
		public virtual void Close(){
			CanUseMenu = false;
			MainMenu= true;
			Player.GetComponent<PlayerControl>().Stop = false;
			PlayerAnimator.SetBool("Menu", false);
			gameObject.SetActive(false);
		}
		
		public virtual IEnumerator CloseByMenu(){	
			// Input stops at once, while the player and menu are released only after 0.1 s.
			CanUseMenu = false;
			
			yield return new WaitForSeconds(0.1f);
			MainMenu= true;
			Player.GetComponent<PlayerControl>().Stop = false;
			PlayerAnimator.SetBool("Menu", false);			
			gameObject.SetActive(false);
		}
	
		public virtual void Update(){

			if(!Global.Pause && MainMenu == true){
			
				Controls();
				
				if (Input.GetKeyDown (Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA) && CanUseMenu){
					// Slot 4 opens no window and only plays sound 0, so MenuWindows[3] is never
					// read.
					if(IDCount != 4){
						MenuSoundEffect.SendMessage("PlayAudio", 1);
						MenuWindows[IDCount - 1].SetActive(true);
						MainMenu = false;
					}else{
						MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
				}
					
				if ((Input.GetKeyDown(Global.GameControl.Back) || Input.GetKeyDown(Global.GameControl.MenuKey)) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB) || Input.GetButtonDown(Global.GameControl.JoystickButtonStart) && CanUseMenu){
					MenuSoundEffect.SendMessage("PlayAudio", 6);
					StartCoroutine(CloseByMenu());
				}
			}

		}
}
