/*
 * Drives the weapons menu page. Update reads input while the Help object is inactive. Controls
 * turns left and right input into page steps over ten pages with wraparound, and ChangeWeaponsPage
 * shows the matching scroll view, icon and name. CheckWeaponTypeEquipped lights a marker for each
 * weapon-type flag set in Global.GameData. Back closes the page and returns control to GameMenu by
 * setting MainMenu, while the help key opens Help, which pauses this input until it is hidden
 * again.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EquipmentsWeapons : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	public GameObject GameMenu;
	public GameMenu MenuScript;
	/// <summary>
	/// Uses the same index as WeaponsPageIcon, so it needs at least as many entries.
	/// </summary>
	public GameObject[] WeaponsScrollView;
	public GameObject[] WeaponsPageIcon;
	public GameObject[] WeaponsPageEquipped;
	public GameObject PageName;
	public GameObject Help;
	/// <summary>
	/// Current page, one-based from 1 to 10; ChangeWeaponsPage subtracts one to index the arrays.
	/// </summary>
	private int IDCount;
	private int MoveH;
	/// <summary>
	/// Pressed and Count make a held direction repeat: one step on the first frame, then another
	/// each time Count reaches 0.18 seconds.
	/// </summary>
	private bool Pressed;
	private float Count;
	private TextMesh PageNameText;
	private Transform LeftArrow;
	private Transform RightArrow;
	public GameObject Title;

	public EquipmentsWeapons()
	{
		IDCount = 1;
	}

	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		MenuScript = GameMenu.GetComponent<GameMenu>();
		PageNameText = PageName.GetComponent<TextMesh>();
		ChangeWeaponsPage(IDCount);
		CheckWeaponTypeEquipped();
		LeftArrow = transform.Find("Icons").Find("LeftArrow");
		RightArrow = transform.Find("Icons").Find("RightArrow");
		Title.GetComponent<TextMesh>().text = GameSystem.Equipments;
	}

	public virtual void OnEnable()
	{
		ScreenAdapter.LeftAnchor(transform.Find("Icons"), 2f);
	}

	public virtual void Controls()
	{
		// Keyboard keys count only when no joystick is connected, while the axes and D-pad buttons
		// count either way. If right and left are both held, the left test runs second and wins.
		if (Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected || Input.GetAxis("Horizontal") == 1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == 1 || Input.GetButton(Global.GameControl.JoystickDPadRight))
		{
			MoveH = 1;
		}
		if (Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected || Input.GetAxis("Horizontal") == -1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == -1 || Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = -1;
		}
		// Each of the two reset tests covers one input mode, so MoveH returns to 0 once nothing is
		// held.
		if (!Input.GetKey(Global.GameControl.Right) && !Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected)
		{
			MoveH = 0;
		}
		if (InputX.JoystickConnected && Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadX) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadRight) && !Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = 0;
		}
		if (MoveH < 0)
		{
			if (!Pressed)
			{
				// Wraps from page 1 back to 10. Holding left from page 2 steps 2, 1, 10, 9 at 0.18
				// second intervals.
				if (IDCount > 1)
				{
					IDCount--;
				}
				else
				{
					IDCount = 10;
				}
				StartCoroutine(ArrowsBehaviour(-1));
				ChangeWeaponsPage(IDCount);
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 4);
				Pressed = true;
			}
			Count = Count + Time.deltaTime;
			// Once 0.18 seconds have built up, clearing Pressed lets the next frame step again.
			if (!(Count < 0.18f))
			{
				Pressed = false;
				Count = 0;
			}
		}
		if (MoveH > 0)
		{
			if (!Pressed)
			{
				if (IDCount < 10)
				{
					IDCount++;
				}
				else
				{
					IDCount = 1;
				}
				StartCoroutine(ArrowsBehaviour(1));
				ChangeWeaponsPage(IDCount);
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 4);
				Pressed = true;
			}
			Count = Count + Time.deltaTime;
			if (!(Count < 0.18f))
			{
				Pressed = false;
				Count = 0;
			}
		}
		if (MoveH == 0)
		{
			Pressed = false;
			Count = 0;
		}
	}

	/// <summary>
	/// Enlarges the arrow for the pressed direction by a tenth for 0.15 seconds, then restores it.
	/// Any other Index does nothing.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour(int Index)
	{
		if (Index == 1)
		{
			RightArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			RightArrow.localScale = new Vector2(1, 1);
		}
		if (Index == -1)
		{
			LeftArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			LeftArrow.localScale = new Vector2(1, 1);
		}
	}

	public virtual void Close()
	{
		// Clears the repeat state so a direction held at close does not carry over when the page
		// opens again.
		MenuScript.MainMenu = true;
		MoveH = 0;
		Pressed = false;
		Count = 0;
		gameObject.SetActive(false);
	}

	public virtual void ChangeWeaponsPage(int Index)
	{
		int i;
		// The loop bound comes from WeaponsPageIcon, so WeaponsScrollView must be at least that
		// long.
		for (i = 0; i < WeaponsPageIcon.Length; i++)
		{
			WeaponsScrollView[i].SetActive(false);
			WeaponsPageIcon[i].SetActive(false);
		}
		WeaponsScrollView[Index - 1].SetActive(true);
		WeaponsPageIcon[Index - 1].SetActive(true);
		PageNameText.text = GameSystem.WeaponsName[Index - 1];
	}

	public virtual void CheckWeaponTypeEquipped()
	{
		int i;
		for (i = 0; i < WeaponsPageEquipped.Length; i++)
		{
			WeaponsPageEquipped[i].SetActive(false);
		}
		// Each flag is tested on its own, so several markers can be lit at once. The fixed slots 0
		// to 9 need ten entries.
		if (Global.GameData.Sword)
		{
			WeaponsPageEquipped[0].SetActive(true);
		}
		if (Global.GameData.TwinAxe)
		{
			WeaponsPageEquipped[1].SetActive(true);
		}
		if (Global.GameData.Hammer)
		{
			WeaponsPageEquipped[2].SetActive(true);
		}
		if (Global.GameData.Spear)
		{
			WeaponsPageEquipped[3].SetActive(true);
		}
		if (Global.GameData.Rapier)
		{
			WeaponsPageEquipped[4].SetActive(true);
		}
		if (Global.GameData.Katana)
		{
			WeaponsPageEquipped[5].SetActive(true);
		}
		if (Global.GameData.TwinBlade)
		{
			WeaponsPageEquipped[6].SetActive(true);
		}
		if (Global.GameData.ScepterMace)
		{
			WeaponsPageEquipped[7].SetActive(true);
		}
		if (Global.GameData.ArcaneBook)
		{
			WeaponsPageEquipped[8].SetActive(true);
		}
		if (Global.GameData.TermoGuntlets)
		{
			WeaponsPageEquipped[9].SetActive(true);
		}
	}

	public virtual void Update()
	{
		// While Help is active, no paging, closing or help input is read here.
		if (!Help.activeSelf)
		{
			Controls();
			if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
			{
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 6);
				Close();
			}
			if (Input.GetKeyDown(Global.GameControl.Help) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonX))
			{
				Help.SetActive(true);
				MenuScript.MenuSoundEffect.SendMessage("PlayAudio", 5);
			}
		}
	}
}
