/*
 * Runs the two-option use-or-cancel prompt for a consumable item. ItemsButton activates it, sets
 * ScrollView and ItemID, and raises ScrollView.ConfirmUse, which keeps the inventory and item list
 * from reading input while the prompt is open. Vertical input moves IDCount between 1 (use) and 2
 * (cancel) with the same 0.18 s repeat throttle as the inventory pages; confirm either uses the
 * item or cancels, and back cancels. Every exit goes through Close, which lowers ConfirmUse and
 * hides the prompt.
 */
using UnityEngine;
using Vectrosity;

[System.Serializable]
public class ItemConfirmUse : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	/// <summary>
	/// 1-based item number; the entry at ItemID - 1 is used in GameSystem.Items and
	/// GameData.ItemQuantity.
	/// </summary>
	public int ItemID = 0;
	public ItemsScrollView ScrollView;
	private int MoveV;
	public int IDCount = 1;
	private bool Pressed;
	private float Count;

	public virtual void  Start (){

		Global = ( GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar)) as GlobalVar);
		this.GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
	}

	public virtual void  OnDisable (){
		//Reset unit
		IDCount = 1;
		// Each time the prompt hides it returns to option 1 and puts the cursor at local y 0.45,
		// keeping its x and z.
		transform.Find("Cursor").localPosition = new Vector3(transform.Find("Cursor").localPosition.x,0.45f,transform.Find("Cursor").localPosition.z);
	}

	public virtual void  Controls (){

		//Up
		if ((Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected) || (Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))){MoveV = 1;}
		//Down
		if ((Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected) || (Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))){MoveV = -1;}
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected) {MoveV = 0;}
		if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown)) {MoveV = 0;}

		// Down steps forward and up steps back, each wrapping between the two options; for
		// example, down from 2 returns to 1.
		if (MoveV == -1) {
			if (!Pressed){
				if(IDCount < 2){IDCount++;}
				else {IDCount = 1;}
				ScrollView.MenuSoundEffect.SendMessage("PlayAudio",2);
				Pressed = true;
			}

			Count = Count + Time.deltaTime;
			if(  Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}

		if (MoveV == 1) {
			if (!Pressed){
				if(IDCount > 1){IDCount--;}
				else {IDCount = 2;}
				ScrollView.MenuSoundEffect.SendMessage("PlayAudio",2);
				Pressed = true;
			}

			Count = Count + Time.deltaTime;
			if(  Count >= 0.18f){
				Pressed = false;
				Count = 0;
			}
		}

		if (MoveV == 0) {
			Pressed = false;
			Count = 0;
		}
	}

	public virtual void  UseItem (){

		ScrollView.PlayPlayerAnimation(this.GameSystem.Items[ItemID - 1].GetComponent<ConsumableItems>().ItemThrow, ItemID);
		// Consumes one unit after starting the player animation; ItemsButton only opens the prompt
		// when the quantity is above zero.
		Global.GameData.ItemQuantity[ItemID - 1] -= 1;
		ScrollView.MenuSoundEffect.SendMessage("PlayAudio",1);
		Close();
	}

	public virtual void  Close (){

		ScrollView.ConfirmUse = false;
		gameObject.SetActive(false);
	}

	public virtual void  Update (){
		Controls();

		//Confirm
		if ((Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected) || (Input.GetButtonDown(Global.GameControl.JoystickButtonA))){
			// Use closes at once, while cancel waits for the end of the frame through
			// CloseAfterPress.
			if(IDCount == 1) {UseItem();}
			if(IDCount == 2) {
				ScrollView.MenuSoundEffect.SendMessage("PlayAudio",6);
				ScrollView.StartCoroutine(CloseAfterPress());
			}
		}

		if ((Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected) || (Input.GetButtonDown(Global.GameControl.JoystickButtonB))){

			ScrollView.MenuSoundEffect.SendMessage("PlayAudio",6);
			ScrollView.StartCoroutine(CloseAfterPress());
		}
	}

	/// <summary>
	/// Deferred to the end of the frame, on the scroll view that stays open, so the same confirm
	/// or back press that cancels is not read again by the item list or the inventory.
	/// </summary>
	public virtual System.Collections.IEnumerator  CloseAfterPress (){
		yield return new WaitForEndOfFrame();
		Close();
	}

	public virtual void  Main (){}
}
