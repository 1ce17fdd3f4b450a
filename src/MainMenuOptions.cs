/*
 * Runs the options list of five entries selected by IDCount. Navigation wraps and repeats while
 * held. Confirm either opens a sub-window or toggles a setting in place, and Back closes the list
 * and hands input back to MainMenu through its rg flag. OnDisable clears the selection, cursor and
 * repeat state, so each opening starts from entry 1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection.Emit;
using UnityEngine.Networking;
using UnityEngine.Networking;
using System.Collections.Generic;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class MainMenuOptions : MonoBehaviour
{
	private GlobalVar Global;
	public GameSystem GameSystem;

	public int IDCount = 1;

	private int MoveV;
	private bool Pressed;
	private float Count;

	public MainMenu MenuScript;
	public GameObject GameMenu;
	public GameObject[] OptionWindows;
	public GameObject Title;

	private Transform UpArrow;
	private Transform DownArrow;


	public virtual void OnEnable()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = (GameSystem)Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem));

		MenuScript = (MainMenu)GameMenu.GetComponent(typeof(MainMenu));

		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");

		ScreenAdapter.LeftAnchor(transform.Find("Effect1"), 2.6f);
		ScreenAdapter.RightAnchor(transform.Find("Effect2"), 2.6f);

		IDCount = 1;

		Title.GetComponent<TextMesh>().text = GameSystem.Options;
	}

	public virtual void OnDisable()
	{
		IDCount = 1;
		Vector3 cursorPosition = transform.Find("Cursor").localPosition;
		cursorPosition.y = 2.5f;
		transform.Find("Cursor").localPosition = cursorPosition;
		MoveV = 0;
		Pressed = false;
		Count = 0;
	}

	public virtual void Controls()
	{
		// Here stick and D-pad count once past half deflection, 0.5, rather than needing a full 1
		// as in MainMenu.
		if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || (Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp)))
			MoveV = 1;
		if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || (Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown)))
			MoveV = -1;
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
			MoveV = 0;
		if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
			MoveV = 0;

		if (MoveV == -1)
		{
			if (!Pressed)
			{
				// Only a step without wrapping pulses an arrow; wrapping from 5 to 1 or from 1 to
				// 5 does not.
				if (IDCount < 5)
				{
					IDCount += 1;
					StartCoroutine(ArrowsBehaviour(-1));
				}
				else
				{
					IDCount = 1;
				}

				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}

			// Repeat timing matches MainMenu: one step on the first frame of a hold, then one per
			// 0.18 s.
			Count = Count + Time.deltaTime;

			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}


		if (MoveV == 1)
		{
			if (!Pressed)
			{
				if (IDCount > 1)
				{
					IDCount -= 1;
					StartCoroutine(ArrowsBehaviour(1));
				}
				else
				{
					IDCount = 5;
				}

				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}

			Count = Count + Time.deltaTime;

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



	/// <summary>
	/// Index 1 pulses the up arrow and -1 the down arrow to 1.1 scale for 0.15 s; casting Vector2
	/// to Vector3 sets z to 0.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour(int Index)
	{
		if (Index == 1)
		{
			UpArrow.localScale = (Vector3)new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = (Vector3)new Vector2(1, 1);
		}

		if (Index == -1)
		{
			DownArrow.localScale = (Vector3)new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = (Vector3)new Vector2(1, 1);
		}
	}

	public virtual void Close()
	{
		MenuScript.rg = true;
		// Deactivating the parent also runs OnDisable here, which resets the list state.
		transform.parent.gameObject.SetActive(false);
	}

	public virtual void Update()
	{
		if (!Global.Pause)
		{
			Controls();

			if (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
			{
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 1);

				// Entries 1, 3 and 4 open the OptionWindows entry at IDCount - 1 and hide this
				// list; entries 2 and 5 are handled in place.
				if (IDCount != 2 && IDCount != 5)
				{
					OptionWindows[IDCount - 1].SetActive(true);
					gameObject.SetActive(false);
				}

				if (IDCount == 2)
				{
					// Audio is switched by muting or unmuting the global AudioListener, and the
					// setting is then saved.
					Global.GameSettings.Audio = !Global.GameSettings.Audio;

					if (Global.GameSettings.Audio)
					{
						AudioListener.volume = 1;
						((TextMesh)OptionWindows[1].transform.Find("Text").GetComponent(typeof(TextMesh))).text = GameSystem.OptionsButton[1] + ": ON";
					}
					else
					{
						AudioListener.volume = 0;
						((TextMesh)OptionWindows[1].transform.Find("Text").GetComponent(typeof(TextMesh))).text = GameSystem.OptionsButton[1] + ": OFF";
					}

					Global.SaveSettings();
				}

				if (IDCount == 5)
				{
					string[] QualityNames = QualitySettings.names;

					// Quality flips between Low (index 0) and High (index 1); any other stored
					// name leaves both unchanged, though the level is still applied and saved.
					switch (Global.GameSettings.QualityName)
					{
						case "Low":
							{
								Global.GameSettings.QualityIndex = 1;
								Global.GameSettings.QualityName = "High";
								break;
							}
						case "High":
							{
								Global.GameSettings.QualityIndex = 0;
								Global.GameSettings.QualityName = "Low";
								break;
							}
					}

					((TextMesh)OptionWindows[4].transform.Find("Text").GetComponent(typeof(TextMesh))).text = GameSystem.OptionsButton[4] + ": " + GameSystem.Quality[Global.GameSettings.QualityIndex];
					// Passing false skips expensive changes such as anti-aliasing when the level
					// is switched.
					QualitySettings.SetQualityLevel(Global.GameSettings.QualityIndex, false);
					Global.SaveSettings();
				}
			}

			// Back is checked after Confirm, so if both arrive in one frame the entry is acted on
			// first and then the list closes.
			if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
			{
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 6);
				Close();
			}
		}
	}

	public virtual void Main()
	{

	}
}
