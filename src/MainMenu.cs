/*
 * Drives the title menu of five entries selected by IDCount, which the button objects read to
 * highlight themselves. Input is enabled only after the ExitBG cover has faded out. Whether a save
 * file exists for the current slot decides whether starting a game asks for confirmation and
 * whether loading is allowed. Options windows clear rg to pause this menu until they set it back.
 * Every exit path fades ExitBG in and the music out before loading or quitting.
 */
using UnityEngine;
using System;
using System.IO;
using System.Reflection.Emit;
using UnityEngine.Networking;
using UnityEngine.Networking;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class MainMenu : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;

	public bool rg = true;

	public GameObject MenuSoundEffect;

	public int IDCount;
	public GameObject[] Windows;
	public GameObject ExitBG;

	private int MoveV;
	private bool Pressed;
	private float Count;

	private bool CanPress;
	private bool FadeAudio;
	private AudioSource Audio;
	private DialogConfirm Confirm;


	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = (GameSystem)Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem));

		Audio = (AudioSource)Camera.main.transform.GetComponent(typeof(AudioSource));
		Confirm = (DialogConfirm)Windows[0].transform.Find("Confirm").GetComponent(typeof(DialogConfirm));

		transform.Find("ControlsTip").gameObject.SetActive(true);

		ExitBG.SetActive(true);
		LeanTween.alpha(ExitBG, 0, 1.5f).setOnComplete(Inizialize);

		// Without a save, the name text of Windows[1] is drawn at alpha 90 of 255; with one, entry
		// 2 starts selected.
		if (!File.Exists(Application.persistentDataPath + "/SaveDemo" + Global.SaveSlot + ".GameData"))
			((TextMesh)Windows[1].transform.Find("Name").GetComponent(typeof(TextMesh))).color = new Color32(255, 255, 255, 90);
		else
			IDCount = 2;
	}


	public virtual void Inizialize()
	{
		CanPress = true;
	}

	public virtual void Controls()
	{
		// Keyboard keys count only when no joystick is connected; stick and D-pad always count,
		// and the stick needs a full deflection of exactly 1.
		if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || (Input.GetAxis("Vertical") == 1 || Input.GetAxis(Global.GameControl.JoystickDPadY) == 1 || Input.GetButton(Global.GameControl.JoystickDPadUp)))
			MoveV = 1;
		if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || (Input.GetAxis("Vertical") == -1 || Input.GetAxis(Global.GameControl.JoystickDPadY) == -1 || Input.GetButton(Global.GameControl.JoystickDPadDown)))
			MoveV = -1;
		// Each input type clears MoveV only when all of its own inputs are at rest.
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
			MoveV = 0;
		if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
			MoveV = 0;

		if (MoveV == -1)
		{
			if (!Pressed)
			{
				// Selection wraps within 1..5: down from 5 goes to 1, and up from 1 goes to 5.
				if (IDCount < 5)
					IDCount += 1;
				else
					IDCount = 1;

				MenuSoundEffect.SendMessage("PlayAudio", 4);
				Pressed = true;
			}

			// Holding a direction repeats: one step on the first frame, then another each time
			// 0.18 s of hold has built up.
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
					IDCount -= 1;
				else
					IDCount = 5;

				MenuSoundEffect.SendMessage("PlayAudio", 4);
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

	public virtual void Load()
	{
		ApplicationX.LoadLevel("Loading");
	}

	public virtual void Quit()
	{
		Application.Quit();
	}

	public virtual void NewGame()
	{
		// DestroyImmediate removes the old component at once, so the GetComponent after
		// AddComponent returns the fresh GlobalVar and not the one being destroyed.
		DestroyImmediate(((GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
		GameObject.Find("GlobalVar").AddComponent(typeof(GlobalVar));
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));

		Global.Inizialize();

		Global.SaveAllData();
		Global.LoadSettings();
		Global.LoadControls();
	}

	public virtual void Update()
	{
		if (CanPress && rg)
		{
			Controls();

			if (!InputX.JoystickConnected && Input.GetKeyDown(Global.GameControl.Confirm) || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
			{
				if (IDCount == 1)
				{
					// With a save present, starting anew opens the confirm dialog in Windows[0]
					// and waits; without one, the new game starts at once.
					if (File.Exists(Application.persistentDataPath + "/SaveDemo" + Global.SaveSlot + ".GameData"))
					{
						Windows[0].SetActive(true);
						CanPress = false;
					}
					else
					{
						NewGame();
						LeanTween.alpha(ExitBG, 1, 1.5f).setOnComplete(Load);
						FadeAudio = true;
						CanPress = false;
					}

					MenuSoundEffect.SendMessage("PlayAudio", 1);
				}

				if (IDCount == 2)
				{
					if (File.Exists(Application.persistentDataPath + "/SaveDemo" + Global.SaveSlot + ".GameData"))
					{
						Global.LoadAllData();
						Global.SetDemoUpdate();
						LeanTween.alpha(ExitBG, 1, 1.5f).setOnComplete(Load);
						FadeAudio = true;
						CanPress = false;
						MenuSoundEffect.SendMessage("PlayAudio", 1);
					}
					else
					{
						// With no save, entry 2 only plays sound 0.
						MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
				}

				if (IDCount == 3)
				{
					Windows[IDCount - 1].SetActive(true);
					// Clearing rg stops this menu's input while the opened window handles its own.
					rg = false;
					MenuSoundEffect.SendMessage("PlayAudio", 1);
				}

				if (IDCount == 4)
				{
					Windows[IDCount - 1].SetActive(true);
					rg = false;
					MenuSoundEffect.SendMessage("PlayAudio", 1);
				}

				if (IDCount == 5)
				{
					LeanTween.alpha(ExitBG, 1, 1.5f).setOnComplete(Quit);
					FadeAudio = true;
					CanPress = false;
					MenuSoundEffect.SendMessage("PlayAudio", 1);
				}
			}
		}

		// The dialog result is acted on only until a fade has started, so a YES cannot restart the
		// new game during the fade.
		if (!FadeAudio)
		{
			if (Confirm.EventResult == "YES")
			{
				NewGame();
				LeanTween.alpha(ExitBG, 1, 1.5f).setOnComplete(Load);
				FadeAudio = true;
				CanPress = false;
				Windows[0].SetActive(false);
			}

			if (Confirm.EventResult == "NO")
			{
				Windows[0].SetActive(false);
				CanPress = true;
			}
		}

		// Volume falls by 1 over 1.5 s, the same time the ExitBG fade takes.
		if (FadeAudio)
			Audio.volume = Audio.volume - Time.deltaTime / 1.5f;
	}

	public virtual void Main()
	{

	}
}
