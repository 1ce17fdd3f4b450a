/*
 * Runs a scrollable menu for rebinding 23 keyboard controls. OnEnable copies the current bindings
 * from Global.GameControl into private fields and labels each button. Update drives up and down
 * navigation through Controls and handles the Other and Back shortcuts, while OnGUI, once
 * ButtonMap is set, assigns the next captured key to the selected entry. Navigation moves a
 * highlight between UpLimit and DownLimit, scrolls every button by DistanceY once the highlight is
 * at a limit, and wraps between the first and last entries through MoveEndTop. Edited bindings
 * stay in this component until Back calls SaveAndExit, which writes them back and calls
 * Global.SaveControls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class KeyboardMappingScrollView : MonoBehaviour
{
	/// <summary>
	/// Found by the object name GlobalVar in OnEnable; its GameControl holds the bindings this menu
	/// loads from and writes back to.
	/// </summary>
	private GlobalVar Global;

	public GameSystem GameSystem;

	private Transform SelectLight;

	private Transform Cursor;

	/// <summary>
	/// The order must match SetButtonText, ResetDefault and the IDCount cases in OnGUI: Buttons[i]
	/// is entry i + 1.
	/// </summary>
	public List<GameObject> Buttons;

	private TextMesh ButtonCount;

	public GameObject MenuSoundEffect;

	/// <summary>
	/// Cached from Buttons.Count in OnEnable; it is the last valid IDCount and the denominator of
	/// the counter text.
	/// </summary>
	private int AllButtons;

	/// <summary>
	/// One-based index of the selected entry; entry n is shown by Buttons[n - 1], and OnGUI rebinds
	/// the field chosen by this value.
	/// </summary>
	public int IDCount;

	public int IDColumn;

	/// <summary>
	/// Vertical step in local units, used both for moving the highlight one row and for scrolling
	/// the buttons one row.
	/// </summary>
	public float DistanceY;

	/// <summary>
	/// Rows that fit between UpLimit and DownLimit; wrapping scrolls the list by AllButtons minus
	/// this many rows.
	/// </summary>
	public int VisibleButton;

	public GameObject Title;

	private Transform UpArrow;

	private Transform DownArrow;

	/// <summary>
	/// Set by Controls each frame: 1 for up, -1 for down, 0 when no vertical input is held.
	/// </summary>
	private int MoveV;

	/// <summary>
	/// Pressed and Count together give hold-to-repeat: one step when the input starts, then another
	/// step every 0.18 seconds while it is held.
	/// </summary>
	private bool Pressed;

	private float Count;

	/// <summary>
	/// These key fields are working copies of Global.GameControl, loaded in OnEnable and written
	/// back by SaveAndExit.
	/// </summary>
	private KeyCode RightKey;

	private KeyCode LeftKey;

	private KeyCode JumpKey;

	private KeyCode AttackKey;

	private KeyCode EvadeKey;

	private KeyCode DefendKey;

	private KeyCode SkillKey;

	private KeyCode InteractKey;

	private KeyCode MenuKey;

	private KeyCode TelescopeKey;

	private KeyCode ChangeShortcut;

	private KeyCode Slot1;

	private KeyCode Slot2;

	private KeyCode Slot3;

	private KeyCode Slot4;

	private KeyCode Right;

	private KeyCode Left;

	private KeyCode Up;

	private KeyCode Down;

	private KeyCode Confirm;

	private KeyCode Other;

	private KeyCode Back;

	private KeyCode Help;

	/// <summary>
	/// Blocks OnGUI from capturing another key while EndButtonMap is finishing the current capture.
	/// </summary>
	private bool CanPress;

	/// <summary>
	/// While true, Update ignores navigation and shortcuts, and OnGUI waits for the next key to
	/// bind.
	/// </summary>
	public bool ButtonMap;

	/// <summary>
	/// Defaults in entry order, from index 0 for RightKey to 22 for Help; ResetDefault needs at
	/// least 23 elements.
	/// </summary>
	public KeyCode[] DefaultKey;

	public KeyboardMappingScrollView()
	{
		Buttons = new List<GameObject>();
		IDCount = 1;
		IDColumn = 1;
		CanPress = true;
	}

	public virtual void OnEnable()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		SelectLight = transform.Find("SelectLight");
		Cursor = transform.Find("Cursor");
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
		ButtonCount = transform.Find("ButtonCount").GetComponent<TextMesh>();
		// The count is taken here, so buttons added to the list after the menu is enabled are not
		// counted.
		AllButtons = Buttons.Count;
		Title.GetComponent<TextMesh>().text = GameSystem.KeyboardMapping;
		// Reloaded on every enable, so each visit starts from the bindings currently held in
		// Global.GameControl.
		RightKey = Global.GameControl.RightKey;
		LeftKey = Global.GameControl.LeftKey;
		JumpKey = Global.GameControl.JumpKey;
		AttackKey = Global.GameControl.AttackKey;
		EvadeKey = Global.GameControl.EvadeKey;
		DefendKey = Global.GameControl.DefendKey;
		SkillKey = Global.GameControl.SkillKey;
		InteractKey = Global.GameControl.InteractKey;
		MenuKey = Global.GameControl.MenuKey;
		TelescopeKey = Global.GameControl.TelescopeKey;
		ChangeShortcut = Global.GameControl.ChangeShortcut;
		Slot1 = Global.GameControl.Slot1;
		Slot2 = Global.GameControl.Slot2;
		Slot3 = Global.GameControl.Slot3;
		Slot4 = Global.GameControl.Slot4;
		Right = Global.GameControl.Right;
		Left = Global.GameControl.Left;
		Up = Global.GameControl.Up;
		Down = Global.GameControl.Down;
		Confirm = Global.GameControl.Confirm;
		Other = Global.GameControl.Other;
		Back = Global.GameControl.Back;
		Help = Global.GameControl.Help;
		SetButtonText();
		// Each visit starts with the first entry selected, the highlight at UpLimit and the cursor
		// on the same row.
		IDCount = 1;
		SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, transform.Find("UpLimit").localPosition.y, SelectLight.localPosition.z);
		Cursor.localPosition = new Vector3(Cursor.localPosition.x, SelectLight.localPosition.y, Cursor.localPosition.z);
		ButtonCount.text = IDCount + "/" + AllButtons;
		ScreenAdapter.LeftAnchor(transform.parent.Find("Effect1"), 2.6f);
		ScreenAdapter.RightAnchor(transform.parent.Find("Effect2"), 2.6f);
	}

	/// <summary>
	/// Writes each label as the control name, a colon and two spaces, then the KeyCode name, joined
	/// by RuntimeServices.op_Addition. Buttons[i] pairs with GameSystem.KeyboardControlName[i], so
	/// both lists need at least 23 entries.
	/// </summary>
	public virtual void SetButtonText()
	{
		Buttons[0].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[0], ":  "), RightKey.ToString());
		Buttons[1].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[1], ":  "), LeftKey.ToString());
		Buttons[2].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[2], ":  "), JumpKey.ToString());
		Buttons[3].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[3], ":  "), AttackKey.ToString());
		Buttons[4].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[4], ":  "), EvadeKey.ToString());
		Buttons[5].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[5], ":  "), DefendKey.ToString());
		Buttons[6].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[6], ":  "), SkillKey.ToString());
		Buttons[7].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[7], ":  "), InteractKey.ToString());
		Buttons[8].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[8], ":  "), MenuKey.ToString());
		Buttons[9].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[9], ":  "), TelescopeKey.ToString());
		Buttons[10].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[10], ":  "), ChangeShortcut.ToString());
		Buttons[11].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[11], ":  "), Slot1.ToString());
		Buttons[12].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[12], ":  "), Slot2.ToString());
		Buttons[13].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[13], ":  "), Slot3.ToString());
		Buttons[14].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[14], ":  "), Slot4.ToString());
		Buttons[15].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[15], ":  "), Right.ToString());
		Buttons[16].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[16], ":  "), Left.ToString());
		Buttons[17].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[17], ":  "), Up.ToString());
		Buttons[18].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[18], ":  "), Down.ToString());
		Buttons[19].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[19], ":  "), Confirm.ToString());
		Buttons[20].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[20], ":  "), Other.ToString());
		Buttons[21].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[21], ":  "), Back.ToString());
		Buttons[22].transform.Find("Text").GetComponent<TextMesh>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.KeyboardControlName[22], ":  "), Help.ToString());
	}

	/// <summary>
	/// Commits every working binding to Global.GameControl and then calls Global.SaveControls;
	/// Update calls this when Back is pressed.
	/// </summary>
	public virtual void SaveAndExit()
	{
		Global.GameControl.RightKey = RightKey;
		Global.GameControl.LeftKey = LeftKey;
		Global.GameControl.JumpKey = JumpKey;
		Global.GameControl.AttackKey = AttackKey;
		Global.GameControl.EvadeKey = EvadeKey;
		Global.GameControl.DefendKey = DefendKey;
		Global.GameControl.SkillKey = SkillKey;
		Global.GameControl.InteractKey = InteractKey;
		Global.GameControl.MenuKey = MenuKey;
		Global.GameControl.TelescopeKey = TelescopeKey;
		Global.GameControl.ChangeShortcut = ChangeShortcut;
		Global.GameControl.Slot1 = Slot1;
		Global.GameControl.Slot2 = Slot2;
		Global.GameControl.Slot3 = Slot3;
		Global.GameControl.Slot4 = Slot4;
		Global.GameControl.Right = Right;
		Global.GameControl.Left = Left;
		Global.GameControl.Up = Up;
		Global.GameControl.Down = Down;
		Global.GameControl.Confirm = Confirm;
		Global.GameControl.Other = Other;
		Global.GameControl.Back = Back;
		Global.GameControl.Help = Help;
		Global.SaveControls();
	}

	/// <summary>
	/// Overwrites the working bindings with DefaultKey in entry order. Nothing reaches
	/// Global.GameControl until SaveAndExit, and the caller must call SetButtonText to refresh the
	/// labels, as Update does.
	/// </summary>
	public virtual void ResetDefault()
	{
		RightKey = DefaultKey[0];
		LeftKey = DefaultKey[1];
		JumpKey = DefaultKey[2];
		AttackKey = DefaultKey[3];
		EvadeKey = DefaultKey[4];
		DefendKey = DefaultKey[5];
		SkillKey = DefaultKey[6];
		InteractKey = DefaultKey[7];
		MenuKey = DefaultKey[8];
		TelescopeKey = DefaultKey[9];
		ChangeShortcut = DefaultKey[10];
		Slot1 = DefaultKey[11];
		Slot2 = DefaultKey[12];
		Slot3 = DefaultKey[13];
		Slot4 = DefaultKey[14];
		Right = DefaultKey[15];
		Left = DefaultKey[16];
		Up = DefaultKey[17];
		Down = DefaultKey[18];
		Confirm = DefaultKey[19];
		Other = DefaultKey[20];
		Back = DefaultKey[21];
		Help = DefaultKey[22];
	}

	/// <summary>
	/// Moves the view one row after the frame ends. With Index 1 the highlight moves down by
	/// DistanceY while it is above DownLimit; at DownLimit every button scrolls up by DistanceY
	/// instead, so the next button slides into the highlight. Index -1 mirrors this against
	/// UpLimit. Controls changes IDCount before starting this, so here the counter text is only
	/// refreshed.
	/// </summary>
	public virtual IEnumerator MoveAllButton(int Index)
	{
		yield return new WaitForEndOfFrame();
		if (Index == 1)
		{
			if (SelectLight.localPosition.y > transform.Find("DownLimit").localPosition.y)
			{
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, SelectLight.localPosition.y - DistanceY, SelectLight.localPosition.z);
			}
			else
			{
				for (int i = 0; i < Buttons.Count; i++)
				{
					if (Index == 1)
					{
						Buttons[i].transform.localPosition = new Vector3(Buttons[i].transform.localPosition.x, Buttons[i].transform.localPosition.y + DistanceY, Buttons[i].transform.localPosition.z);
					}
				}
			}
		}
		if (Index == -1)
		{
			if (SelectLight.localPosition.y < transform.Find("UpLimit").localPosition.y)
			{
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, SelectLight.localPosition.y + DistanceY, SelectLight.localPosition.z);
			}
			else
			{
				for (int j = 0; j < Buttons.Count; j++)
				{
					Buttons[j].transform.localPosition = new Vector3(Buttons[j].transform.localPosition.x, Buttons[j].transform.localPosition.y - DistanceY, Buttons[j].transform.localPosition.z);
				}
			}
		}
		// The cursor follows the highlight's row after every step.
		Cursor.localPosition = new Vector3(Cursor.localPosition.x, SelectLight.localPosition.y, Cursor.localPosition.z);
		ButtonCount.text = IDCount + "/" + AllButtons;
	}

	/// <summary>
	/// Wraps the selection between the ends: Index 1 jumps from the first entry to the last, and
	/// Index -1 jumps from the last entry to the first. With more buttons than VisibleButton the
	/// list scrolls by the hidden row count. For example, with 23 buttons and 8 visible, every
	/// button shifts by 15 * DistanceY, up for Index 1 and back down for Index -1.
	/// </summary>
	public virtual IEnumerator MoveEndTop(int Index)
	{
		yield return new WaitForEndOfFrame();
		if (Index == 1)
		{
			if (AllButtons > VisibleButton)
			{
				IDCount = AllButtons;
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, transform.Find("DownLimit").localPosition.y, SelectLight.localPosition.z);
				for (int i = 0; i < Buttons.Count; i++)
				{
					Buttons[i].transform.localPosition = new Vector3(Buttons[i].transform.localPosition.x, Buttons[i].transform.localPosition.y + DistanceY * (AllButtons - VisibleButton), Buttons[i].transform.localPosition.z);
				}
			}
			else
			{
				// With every button visible there is no scroll, so the highlight goes straight to
				// the last button's own row.
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, Buttons[AllButtons - 1].transform.localPosition.y, SelectLight.localPosition.z);
				IDCount = AllButtons;
			}
		}
		if (Index == -1)
		{
			SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, transform.Find("UpLimit").localPosition.y, SelectLight.localPosition.z);
			IDCount = 1;
			if (AllButtons > VisibleButton)
			{
				for (int j = 0; j < Buttons.Count; j++)
				{
					Buttons[j].transform.localPosition = new Vector3(Buttons[j].transform.localPosition.x, Buttons[j].transform.localPosition.y - DistanceY * (AllButtons - VisibleButton), Buttons[j].transform.localPosition.z);
				}
			}
		}
		Cursor.localPosition = new Vector3(Cursor.localPosition.x, SelectLight.localPosition.y, Cursor.localPosition.z);
		ButtonCount.text = IDCount + "/" + AllButtons;
	}

	/// <summary>
	/// Scales the up arrow (Index 1) or the down arrow (Index -1) to 1.1 for 0.15 seconds as
	/// feedback for a one-row step; wrapping steps do not start this.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour(int Index)
	{
		if (Index == 1)
		{
			UpArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = new Vector2(1f, 1f);
		}
		if (Index == -1)
		{
			DownArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = new Vector2(1f, 1f);
		}
	}

	/// <summary>
	/// Reads the keyboard, the Vertical axis and the joystick D-pad into MoveV, then turns MoveV
	/// into selection steps with hold-to-repeat.
	/// </summary>
	public virtual void Controls()
	{
		if (Input.GetKey(Global.GameControl.Up) || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
		{
			MoveV = 1;
		}
		// Checked after up, so when both directions are held, down wins.
		if (Input.GetKey(Global.GameControl.Down) || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = -1;
		}
		// MoveV clears only when every input reads zero; an axis resting between zero and the 0.5
		// threshold keeps the previous direction.
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && Input.GetAxisRaw("Vertical") == 0f && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0f && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = 0;
		}
		// Down increases IDCount; at the last entry it wraps to the first through MoveEndTop(-1).
		if (MoveV < 0)
		{
			if (!Pressed)
			{
				if (IDCount < AllButtons)
				{
					IDCount++;
					StartCoroutine_Auto(MoveAllButton(1));
					StartCoroutine_Auto(ArrowsBehaviour(-1));
				}
				else
				{
					StartCoroutine_Auto(MoveEndTop(-1));
				}
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			// The first step happens when the input starts; after 0.18 seconds of holding, Pressed
			// clears and the next frame steps again.
			Count += Time.deltaTime;
			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0f;
			}
		}
		// Up mirrors down: IDCount decreases, and at entry 1 MoveEndTop(1) wraps to the last
		// entry.
		if (MoveV > 0)
		{
			if (!Pressed)
			{
				if (IDCount > 1)
				{
					IDCount--;
					StartCoroutine_Auto(MoveAllButton(-1));
					StartCoroutine_Auto(ArrowsBehaviour(1));
				}
				else
				{
					StartCoroutine_Auto(MoveEndTop(1));
				}
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			Count += Time.deltaTime;
			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0f;
			}
		}
		// Releasing the input resets the repeat timer, so the next press steps at once.
		if (MoveV == 0)
		{
			Pressed = false;
			Count = 0f;
		}
	}

	/// <summary>
	/// Navigation and the Other and Back shortcuts are ignored while ButtonMap is set, so a key
	/// pressed for rebinding is not also acted on here.
	/// </summary>
	public virtual void Update()
	{
		if (!ButtonMap)
		{
			Controls();
		}
		// Other, or joystick Y, restores the defaults in the working copy and relabels the buttons
		// without saving.
		if (!ButtonMap && (Input.GetKeyDown(Global.GameControl.Other) || Input.GetButtonDown(Global.GameControl.JoystickButtonY)))
		{
			MenuSoundEffect.SendMessage("PlayAudio", 1);
			ResetDefault();
			SetButtonText();
		}
		// Back, or joystick B, saves, shows OptionMenu under the grandparent and hides this view's
		// parent. Hiding the parent also disables this component, so OnEnable reloads the bindings
		// when the view is shown again.
		if (!ButtonMap && (Input.GetKeyDown(Global.GameControl.Back) || Input.GetButtonDown(Global.GameControl.JoystickButtonB)))
		{
			MenuSoundEffect.SendMessage("PlayAudio", 6);
			SaveAndExit();
			transform.parent.parent.Find("OptionMenu").gameObject.SetActive(true);
			transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Ends a capture. CanPress goes false at once so no second rebind can happen, the labels
	/// refresh, and ButtonMap stays set for another 0.1 seconds so Update keeps ignoring input
	/// briefly.
	/// </summary>
	public virtual IEnumerator EndButtonMap()
	{
		CanPress = false;
		SetButtonText();
		yield return new WaitForSeconds(0.1f);
		ButtonMap = false;
		CanPress = true;
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, and GetKeyDown stays true for that whole
	/// frame, so CanPress limits each capture to one rebind. The key from InputX.GetKeyboardControl
	/// goes into the field for the selected entry, from IDCount 1 for RightKey to 23 for Help. Any
	/// other IDCount stores nothing but still plays the sound and ends the capture.
	/// </summary>
	public virtual void OnGUI()
	{
		if (ButtonMap && CanPress && Input.GetKeyDown(InputX.GetKeyboardControl()))
		{
			switch (IDCount)
			{
			case 1:
				RightKey = InputX.GetKeyboardControl();
				break;
			case 2:
				LeftKey = InputX.GetKeyboardControl();
				break;
			case 3:
				JumpKey = InputX.GetKeyboardControl();
				break;
			case 4:
				AttackKey = InputX.GetKeyboardControl();
				break;
			case 5:
				EvadeKey = InputX.GetKeyboardControl();
				break;
			case 6:
				DefendKey = InputX.GetKeyboardControl();
				break;
			case 7:
				SkillKey = InputX.GetKeyboardControl();
				break;
			case 8:
				InteractKey = InputX.GetKeyboardControl();
				break;
			case 9:
				MenuKey = InputX.GetKeyboardControl();
				break;
			case 10:
				TelescopeKey = InputX.GetKeyboardControl();
				break;
			case 11:
				ChangeShortcut = InputX.GetKeyboardControl();
				break;
			case 12:
				Slot1 = InputX.GetKeyboardControl();
				break;
			case 13:
				Slot2 = InputX.GetKeyboardControl();
				break;
			case 14:
				Slot3 = InputX.GetKeyboardControl();
				break;
			case 15:
				Slot4 = InputX.GetKeyboardControl();
				break;
			case 16:
				Right = InputX.GetKeyboardControl();
				break;
			case 17:
				Left = InputX.GetKeyboardControl();
				break;
			case 18:
				Up = InputX.GetKeyboardControl();
				break;
			case 19:
				Down = InputX.GetKeyboardControl();
				break;
			case 20:
				Confirm = InputX.GetKeyboardControl();
				break;
			case 21:
				Other = InputX.GetKeyboardControl();
				break;
			case 22:
				Back = InputX.GetKeyboardControl();
				break;
			case 23:
				Help = InputX.GetKeyboardControl();
				break;
			}
			MenuSoundEffect.SendMessage("PlayAudio", 1);
			StartCoroutine_Auto(EndButtonMap());
		}
	}
}
