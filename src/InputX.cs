using System;
using UnityEngine;

/// <summary>
/// Input helpers: whether a gamepad is in use, and the key, button or axis that the mapping
/// pages take, named as GameControl writes them.
/// </summary>
public static class InputX
{
	// The engine lists a removed joystick as an empty name.
	public static bool JoystickConnected
	{
		get
		{
			foreach (string name in Input.GetJoystickNames())
				if (!String.IsNullOrEmpty(name)) return true;
			return false;
		}
	}

	// The keyboard key pressed this frame, else KeyCode.None.
	public static KeyCode GetKeyboardControl ()
	{
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
			if (key != KeyCode.None && key < KeyCode.Mouse0 && Input.GetKeyDown(key)) return key;
		return KeyCode.None;
	}

	// "Joystick Button N" for a button pressed this frame, "Joystick Axis N" for an axis pushed
	// past half, else null.
	public static string GetJoystikeControl (bool buttons, bool axes)
	{
		if (buttons)
			for (int i = 0; i < 20; i++)
				if (Input.GetKeyDown(KeyCode.JoystickButton0 + i)) return "Joystick Button " + i;
		if (axes)
			for (int i = 1; i <= 28; i++)
				if (Mathf.Abs(Input.GetAxisRaw("Joystick Axis " + i)) > 0.5f) return "Joystick Axis " + i;
		return null;
	}
}
