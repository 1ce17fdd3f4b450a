/*
 * Runs a two-choice confirm dialog. Controls turns keyboard, stick or D-pad input into an up or
 * down step that cycles IDCount between 1 and 2. Update maps a confirm press to EventResult "YES"
 * for 1 or "NO" for 2, and a back press always gives "NO". DialogConfirmButton children read
 * IDCount to light themselves and place the cursor. Disabling the object, as Close does, resets
 * the choice to 2 and clears the result.
 */
using UnityEngine;

[System.Serializable]
public class DialogConfirm : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	public GameObject MenuSoundEffect;
	private int MoveV;
	public int IDCount;
	private bool Pressed;
	private float Count;
	public string EventResult;

	public DialogConfirm ()
	{
		IDCount = 1;
		EventResult = string.Empty;
	}

	public virtual void Start ()
	{
		Global = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent (typeof(GlobalVar));
		this.GameSystem = GameObject.Find ("GameSystem").GetComponent<GameSystem> ();
	}

	public virtual void OnDisable ()
	{
		IDCount = 2;
		EventResult = string.Empty;
		transform.Find ("Cursor").localPosition = new Vector3 (transform.Find ("Cursor").localPosition.x, -0.36f, transform.Find ("Cursor").localPosition.z);
	}

	public virtual void Controls ()
	{
		// Because && binds tighter than ||, the keyboard key counts only when no joystick is
		// connected, while the stick and D-pad inputs count either way.
		if (Input.GetKey (Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis ("Vertical") > 0.5f || Input.GetAxis (Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton (Global.GameControl.JoystickDPadUp)) {
			MoveV = 1;
		}
		
		if (Input.GetKey (Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis ("Vertical") < -0.5f || Input.GetAxis (Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton (Global.GameControl.JoystickDPadDown)) {
			MoveV = -1;
		}
		
		// Without a joystick, releasing both keys zeroes MoveV even if an axis set it above.
		if (!Input.GetKey (Global.GameControl.Up) && !Input.GetKey (Global.GameControl.Down) && !InputX.JoystickConnected) {
			MoveV = 0;
		}

		if (InputX.JoystickConnected)
			if (Input.GetAxisRaw ("Vertical") == 0 &&
			    Input.GetAxis (Global.GameControl.JoystickDPadY) == 0 &&
			    !Input.GetButton (Global.GameControl.JoystickDPadUp) &&
			    !Input.GetButton (Global.GameControl.JoystickDPadDown))
				MoveV = 0;
		

		
		// Moving down wraps 2 to 1 and moving up wraps 1 to 2. Pressed allows one step per press,
		// and while the input is held Count re-arms it every 0.18 seconds.
		if (MoveV < 0) {
			if (Pressed == false) {
				if (IDCount < 2) {
					IDCount++;
				} else {
					IDCount = 1;
				}
				
				this.MenuSoundEffect.SendMessage ("PlayAudio", 2);
				Pressed = true;
			}
			
			Count += Time.deltaTime;
			if (Count >= 0.18f) {
				Pressed = false;
				Count = 0;
			}
		}
		
		if (MoveV > 0) {
			if (Pressed == false) {
				if (IDCount > 1) {
					IDCount--;
				} else {
					IDCount = 2;
				}
				
				this.MenuSoundEffect.SendMessage ("PlayAudio", 2);
				Pressed = true;
			}
			
			Count += Time.deltaTime;
			if (Count >= 0.18f) {
				Pressed = false;
				Count = 0;
			}
		}
		
		if (MoveV == 0) {
			Pressed = false;
			Count = 0;
		}
	}

	public virtual void Close ()
	{
		gameObject.SetActive (false);
	}

	public virtual void Update ()
	{
		Controls ();

		if (Input.GetKeyDown (Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonA)) {
			if (IDCount == 1) {
				this.MenuSoundEffect.SendMessage ("PlayAudio", 1);
				EventResult = "YES";
			}
			
			if (IDCount == 2) {
				this.MenuSoundEffect.SendMessage ("PlayAudio", 6);
				EventResult = "NO";
			}
		}
		
		if (Input.GetKeyDown (Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonB)) {
			this.MenuSoundEffect.SendMessage ("PlayAudio", 6);
			EventResult = "NO";
		}
	}

	public virtual void Main ()
	{
	}
}
