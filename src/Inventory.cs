/*
 * Drives a three-page inventory screen. Update acts only when the game is unpaused and the
 * consumable page's scroll view is neither choosing a shortcut slot nor confirming a use, so those
 * submenus keep the input to themselves. Controls turns left and right input into a wrapping page
 * number, ChangeInventaryPage shows the matching page, icon and localized page name, and
 * ArrowsBehaviour briefly enlarges the arrow pressed. A back press plays a sound and Close hands
 * control back to GameMenu and hides the screen.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

[System.Serializable]
public class Inventory : MonoBehaviour
{
	private GlobalVar Global;
	/// <summary>
	/// Current page, 1-based, matching the three cases in ChangeInventaryPage.
	/// </summary>
	private int IDCount = 1;
	private int MoveH;
	/// <summary>
	/// Pressed and Count form the key-repeat throttle shared by both directions in Controls; Close
	/// and a released direction reset them.
	/// </summary>
	private bool Pressed;
	private float Count;
	public GameMenu MenuScript;
	public GameObject GameMenu;

	public GameObject[] InvenctaryPage = new GameObject[3];
	private ItemsScrollView ConsumableItemPage;
	public GameObject[] InvenctaryPageIcon = new GameObject[3];
	public GameObject PageName;
	private TextMesh PageNameText;
	private Transform LeftArrow;
	private Transform RightArrow;
	private GameSystem GameSystem;
	public GameObject Title;

	public virtual void  Start ()
{
		Global = ( GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar)) as GlobalVar);
		this.GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		MenuScript = this.GameMenu.GetComponent<GameMenu>();

		ConsumableItemPage = InvenctaryPage[0].transform.Find("ScrollView").GetComponent<ItemsScrollView>();
		PageNameText = PageName.GetComponent <TextMesh>();

		ChangeInventaryPage(IDCount);

		LeftArrow = transform.Find("Icons").Find("LeftArrow");
		RightArrow = transform.Find("Icons").Find("RightArrow");

		//Title
		Title.GetComponent <TextMesh>().text = this.GameSystem.Inventory;
	}

	public virtual void  OnEnable (){
		ScreenAdapter.LeftAnchor(transform.Find("Icons"), 2.0f);
	}

	public virtual void  Controls ()
{
		//Make slow the inventary navegation
		if ((Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected) || (Input.GetAxis("Horizontal") == 1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == 1 || Input.GetButton(Global.GameControl.JoystickDPadRight))) {MoveH = 1;}
		if ((Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected)  || (Input.GetAxis("Horizontal") == -1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == -1 || Input.GetButton(Global.GameControl.JoystickDPadLeft))) {MoveH = -1;}
		// Keyboard keys count only when no joystick is connected, while stick and D-pad input
		// always count. The two resets split the same way: without a joystick, releasing both keys
		// stops movement; with one, only a centred stick and D-pad with neither D-pad button held
		// do.
		if (!Input.GetKey(Global.GameControl.Right) && !Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected) {MoveH = 0;}
		if (InputX.JoystickConnected && Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadX) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadRight) && !Input.GetButton(Global.GameControl.JoystickDPadLeft)) {MoveH = 0;}

		//Left
		if (MoveH  < 0) {
			// A new press acts at once; Pressed then blocks further steps until Count reaches 0.18
			// s, so holding a direction repeats about every 0.18 s, roughly 11 frames at 60 fps.
			if (!Pressed){
				// Wraps: left from page 1 goes to page 3, and right from page 3 goes back to page
				// 1.
				if (IDCount > 1){IDCount--;}
				else {IDCount = 3;}
				StartCoroutine(ArrowsBehaviour(-1));
				ChangeInventaryPage(IDCount);

				MenuScript.MenuSoundEffect.SendMessage("PlayAudio",4);
				Pressed = true;
			}

			Count = Count + Time.deltaTime;
			if(  Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}

		if (MoveH  > 0) {
			if (!Pressed){
				if (IDCount < 3){IDCount++;}
				else {IDCount = 1;}
				StartCoroutine(ArrowsBehaviour(1));
				ChangeInventaryPage(IDCount);

				MenuScript.MenuSoundEffect.SendMessage("PlayAudio",4);
				Pressed = true;
			}

			Count = Count + Time.deltaTime;
			if(  Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}

		// Releasing the direction clears the throttle so the next press steps immediately instead
		// of waiting out the 0.18 s.
		if (MoveH == 0) {
			Pressed = false;
			Count = 0;
		}
	}

	/// <summary>
	/// Index 1 pulses the right arrow and -1 the left one at scale 1.1 for 0.15 s; any other value
	/// does nothing.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour (int Index){

		if (Index == 1) {
			RightArrow.localScale = new Vector2(1.1f,1.1f);
			yield return new WaitForSeconds (0.15f);
			RightArrow.localScale = new Vector2(1,1);
		}

		if (Index == -1) {
			LeftArrow.localScale = new Vector2(1.1f,1.1f);
			yield return new WaitForSeconds (0.15f);
			LeftArrow.localScale = new Vector2(1,1);
		}
	}

	public virtual void  Close (){

		// Clears the input state so reopening starts with no repeat pending; deactivating the
		// object also stops its Update.
		MenuScript.MainMenu = true;
		MoveH = 0;
		Pressed = false;
		Count = 0;
		gameObject.SetActive(false);
	}

	public virtual void  ChangeInventaryPage ( int Index  ){

		// Only 1, 2 and 3 are handled; any other index leaves the pages, icons and label as they
		// are.
		switch(Index)
		{
		case 1:
			InvenctaryPage[0].SetActive(true);
			InvenctaryPage[1].SetActive(false);
			InvenctaryPage[2].SetActive(false);

			InvenctaryPageIcon[0].SetActive(true);
			InvenctaryPageIcon[1].SetActive(false);
			InvenctaryPageIcon[2].SetActive(false);

			//Name Page
			PageNameText.text = this.GameSystem.Consumable;
			break;
		case 2:
			InvenctaryPage[0].SetActive(false);
			InvenctaryPage[1].SetActive(true);
			InvenctaryPage[2].SetActive(false);

			InvenctaryPageIcon[0].SetActive(false);
			InvenctaryPageIcon[1].SetActive(true);
			InvenctaryPageIcon[2].SetActive(false);

			//Name Page
			PageNameText.text = this.GameSystem.Material;
			break;
		case 3:
			InvenctaryPage[0].SetActive(false);
			InvenctaryPage[1].SetActive(false);
			InvenctaryPage[2].SetActive(true);

			InvenctaryPageIcon[0].SetActive(false);
			InvenctaryPageIcon[1].SetActive(false);
			InvenctaryPageIcon[2].SetActive(true);

			//Name Page
			PageNameText.text = this.GameSystem.Key;
			break;
		}
	}

	public virtual void  Update (){

		if (!Global.Pause && !ConsumableItemPage.SlotSelection && !ConsumableItemPage.ConfirmUse) {
			//Invenctary Controls
			Controls();

			//Back
			if ((Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected) || (Input.GetButtonDown(Global.GameControl.JoystickButtonB))){

				MenuScript.MenuSoundEffect.SendMessage("PlayAudio",6);
				Close();
			}
		}
	}

	public virtual void  Main (){}
}
