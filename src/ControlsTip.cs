/*
 * Shows the Joypad child when a joystick is connected and the Keyboard child otherwise. It
 * rechecks every frame, so the tip follows a controller being plugged in or removed.
 */
using UnityEngine;

public class ControlsTip : MonoBehaviour
{

	GameObject Keyboard;
	GameObject Joypad;

	public virtual void OnEnable ()
	{
		Keyboard = transform.Find ("Keyboard").gameObject;
		Joypad   = transform.Find ("Joypad").gameObject;

		CheckControls ();
	}

	public virtual  void CheckControls ()
	{
		if (InputX.JoystickConnected) {
			Joypad.SetActive (true);
			Keyboard.SetActive(false);
		} else {
			Keyboard.SetActive(true);
			Joypad.SetActive (false);
		}
	}

	public virtual void Update ()
	{
		CheckControls ();
	}


}
