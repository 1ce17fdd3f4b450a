/*
 * Drives an inventory list that scrolls and, optionally, a grid of eight shortcut slots. When
 * enabled, it waits one frame, then sorts the registered item buttons by item ID, numbers them
 * from 1 and stacks them in rows. Each frame, Update reads keyboard or joystick input and moves a
 * highlight (SelectLight) through the rows. When the highlight reaches UpLimit or DownLimit, the
 * rows slide instead, and moving past either end wraps to the other end. While SlotSelection and
 * CanPress are both set, the same input picks a slot instead, and Confirm or Other writes to it.
 * PlayPlayerAnimation and SpawnItem share ItemID and IsItemThrow, so the animation call has to
 * come first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class ItemsScrollView : MonoBehaviour
{
	private GlobalVar Global;
	
	private Transform SelectLight;
	
	private GameSystem GameSystem;
	
	private GameObject Player;
	
	private Animator PlayerAnimator;
	
	private PlayerControl PlayerControl;
	
	/// <summary>
	/// Buttons in the view. The list is read one frame after enable, sorted and placed by
	/// FillScrollView, and cleared on disable.
	/// </summary>
	public List<GameObject> ActiveButtonArray = new List<GameObject>();
	
	public GameObject MenuSoundEffect;
	
	public GameObject ItemsDescription;
	
	private Inventory InventoryScript;
	
	public GameObject[] Slots;
	
	public GameObject[] ControlTips;
	
	public int AllButtons;
	
	/// <summary>
	/// Number of rows shown at once. Only lists longer than this need the whole-list shifts in
	/// MoveEndTop and OnDisable.
	/// </summary>
	public int VisibleButton = 7;
	
	/// <summary>
	/// One-based index of the highlighted row, shown as "IDCount/AllButtons".
	/// </summary>
	public int IDCount = 1;
	
	/// <summary>
	/// MoveH and MoveV hold the current input direction as -1, 0 or 1.
	/// </summary>
	private int MoveH;
	
	private int MoveV;
	
	/// <summary>
	/// Pressed and Count form the repeat timer for list navigation. A held direction acts once,
	/// then again every 0.18 s.
	/// </summary>
	private bool Pressed;
	
	private float Count;
	
	public float StartPosY;
	
	/// <summary>
	/// Used as a running offset while FillScrollView stacks the rows, then left at 1.2 as the step
	/// for one row.
	/// </summary>
	public float DistanceY;
	
	public int ItemID;
	
	public bool SlotSelection;
	
	public bool ConfirmUse;
	
	public bool CanPress;
	
	public int IDItemButton;
	
	public int ButtonItemQuantity;
	
	/// <summary>
	/// Selected shortcut slot, from 1 to 8.
	/// </summary>
	public int SlotID = 1;
	
	/// <summary>
	/// Repeat timers kept apart for the two axes in slot selection: 1 is vertical, 2 is horizontal.
	/// </summary>
	private bool Pressed1Slot;
	
	private float Count1Slot;
	
	private bool Pressed2Slot;
	
	private float Count2Slot;
	
	private bool IsItemThrow;
	
	private TextMesh ButtonCount;
	
	private Transform UpArrow;
	
	private Transform DownArrow;
	
	public virtual void  Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
		SelectLight = transform.Find("SelectLight");
		Player = GameObject.Find("Player");
		PlayerAnimator = Player.GetComponent<Animator>();
		PlayerControl = Player.GetComponent<PlayerControl>();
		InventoryScript = transform.parent.parent.GetComponent<Inventory>();
		ButtonCount = (TextMesh)transform.Find("ButtonCount").GetComponent(typeof(TextMesh));
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
	}
	
	/// <summary>
	/// Layout is put off to a coroutine so the buttons can be counted after the end of the frame.
	/// </summary>
	public virtual void  OnEnable()
	{
		StartCoroutine(Inizialize());
	}
	
	public virtual void  OnDisable()
	{
		// Moves every button down by the full overflow. For example, with 10 buttons, 7 visible
		// and DistanceY 1.2, each button drops 3.6.
		if (AllButtons > VisibleButton)
		{
			for (int i = 0; i < ActiveButtonArray.Count; i++)
			{
				ActiveButtonArray[i].transform.localPosition = new Vector3(ActiveButtonArray[i].transform.localPosition.x, ActiveButtonArray[i].transform.localPosition.y - (DistanceY * (AllButtons - VisibleButton)), ActiveButtonArray[i].transform.localPosition.z);
			}
		}
		// The reset lets the next enable rebuild the layout from StartPosY, starting at the first
		// row.
		DistanceY = 0;
		ActiveButtonArray.Clear();
		AllButtons = 0;
		IDCount = 1;
		SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, StartPosY, SelectLight.localPosition.z);
		SelectLight.gameObject.SetActive(false);
	}
	
	public virtual IEnumerator  Inizialize()
	{
		ScreenAdapter.LeftAnchor(transform, 3.5f);
		yield return new WaitForEndOfFrame();
		// The button count is taken only after the frame ends, so the list has to be filled by
		// then.
		AllButtons = ActiveButtonArray.Count;
		if (AllButtons > 0)
		{
			SelectLight.gameObject.SetActive(true);
			FillScrollView();
		}
		else
		{
			SelectLight.gameObject.SetActive(false);
		}
		if (AllButtons > 0)
		{
			ButtonCount.text = IDCount.ToString() + "/" + AllButtons.ToString();
		}
		else
		{
			// With an empty list, the counter reads "0/0".
			ButtonCount.text = "0" + "/" + AllButtons.ToString();
		}
	}
	
	public virtual void  FillScrollView()
	{
		// Sorting by ItemsButton.ItemID in ascending order sets the row order. The IDs given next
		// follow that order.
		ActiveButtonArray.Sort(SortMethod);
		for (int i = 0; i < ActiveButtonArray.Count; i++)
		{
			ActiveButtonArray[i].GetComponent<ItemsButton>().ID = i + 1;
			// Rows stack downward: with StartPosY 2 and DistanceY starting at 0, the rows land at
			// 2, 0.8, -0.4 and so on.
			ActiveButtonArray[i].transform.localPosition = new Vector3(ActiveButtonArray[i].transform.localPosition.x, StartPosY - DistanceY, ActiveButtonArray[i].transform.localPosition.z);
			DistanceY += 1.2f;
		}
		// After stacking, DistanceY becomes the fixed step for one row, used by the scroll
		// methods.
		DistanceY = 1.2f;
	}
	
	public virtual int SortMethod(GameObject A, GameObject B)
	{
		return ((ItemsButton)A.GetComponent("ItemsButton")).ItemID.CompareTo(((ItemsButton)B.GetComponent("ItemsButton")).ItemID);
	}
	
	/// <summary>
	/// Index 1 moves the highlight one row down and -1 moves it one row up. Once the highlight sits
	/// at a limit, the rows shift the other way by one row instead. The caller has already changed
	/// IDCount.
	/// </summary>
	public virtual IEnumerator  MoveAllButton(int Index)
	{
		yield return new WaitForEndOfFrame();
		if (Index == 1)
		{
			if (SelectLight.localPosition.y <= transform.Find("DownLimit").localPosition.y)
			{
				for (int i = 0; i < ActiveButtonArray.Count; i++)
				{
					if (Index == 1) {ActiveButtonArray[i].transform.localPosition = new Vector3(ActiveButtonArray[i].transform.localPosition.x, ActiveButtonArray[i].transform.localPosition.y + DistanceY, ActiveButtonArray[i].transform.localPosition.z);}
				}
			}
			else
			{
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, SelectLight.localPosition.y - DistanceY, SelectLight.localPosition.z);
			}
		}
		if (Index == -1)
		{
			if (SelectLight.localPosition.y >= transform.Find("UpLimit").localPosition.y)
			{
				for (int j = 0; j < ActiveButtonArray.Count; j++)
				{
					ActiveButtonArray[j].transform.localPosition = new Vector3(ActiveButtonArray[j].transform.localPosition.x, ActiveButtonArray[j].transform.localPosition.y - DistanceY, ActiveButtonArray[j].transform.localPosition.z);
				}
			}
			else
			{
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, SelectLight.localPosition.y + DistanceY, SelectLight.localPosition.z);
			}
		}
		ButtonCount.text = IDCount.ToString() + "/" + AllButtons.ToString();
	}
	
	/// <summary>
	/// Wraps the selection to the far end. Index 1 jumps to the last row and -1 to the first row.
	/// For a list longer than VisibleButton, every row shifts by DistanceY times the overflow, so
	/// the far end comes into view under the limit.
	/// </summary>
	public virtual IEnumerator  MoveEndTop(int Index)
	{
		yield return new WaitForEndOfFrame();
		if (Index == 1)
		{
			if (AllButtons > VisibleButton)
			{
				SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, transform.Find("DownLimit").localPosition.y, SelectLight.localPosition.z);
				for (int i = 0; i < ActiveButtonArray.Count; i++)
				{
					ActiveButtonArray[i].transform.localPosition = new Vector3(ActiveButtonArray[i].transform.localPosition.x, ActiveButtonArray[i].transform.localPosition.y + (DistanceY * (AllButtons - VisibleButton)), ActiveButtonArray[i].transform.localPosition.z);
				}
				IDCount = AllButtons;
			}
			else
			{
				if (ActiveButtonArray.Count > 0)
				{
					// A short list does not scroll, so the highlight takes the last button's own
					// y.
					SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, ActiveButtonArray[AllButtons - 1].transform.localPosition.y, SelectLight.localPosition.z);
					IDCount = AllButtons;
				}
			}
		}
		if (Index == -1)
		{
			SelectLight.localPosition = new Vector3(SelectLight.localPosition.x, transform.Find("UpLimit").localPosition.y, SelectLight.localPosition.z);
			IDCount = 1;
			if (AllButtons > VisibleButton)
			{
				for (int j = 0; j < ActiveButtonArray.Count; j++)
				{
					ActiveButtonArray[j].transform.localPosition = new Vector3(ActiveButtonArray[j].transform.localPosition.x, ActiveButtonArray[j].transform.localPosition.y - (DistanceY * (AllButtons - VisibleButton)), ActiveButtonArray[j].transform.localPosition.z);
				}
			}
		}
		ButtonCount.text = IDCount.ToString() + "/" + AllButtons.ToString();
	}
	
	public virtual void  Controls()
	{
		if (!SlotSelection)
		{
			// Because of operator precedence, the keyboard counts only when no joystick is
			// connected. The analog axis and the D-pad count either way. If both directions are
			// held, down wins because it is checked second.
			if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
			{
				MoveV = 1;
			}
			if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
			{
				MoveV = -1;
			}
			// Keyboard and joystick each have their own idle check, which clears the direction
			// only when that device is the active one.
			if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
			{
				MoveV = 0;
			}
			if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
			{
				MoveV = 0;
			}
			if (MoveV < 0)
			{
				// Down at the last row wraps to the top, through MoveEndTop(-1).
				if (!Pressed && AllButtons > 0)
				{
					if (IDCount < AllButtons)
					{
						IDCount ++;
						StartCoroutine(MoveAllButton(1));
						StartCoroutine(ArrowsBehaviour(-1));
					}
					else
					{
						StartCoroutine(MoveEndTop(-1));
					}
					MenuSoundEffect.SendMessage("PlayAudio", 2);
					Pressed = true;
				}
				// While a direction is held, the timer runs, and clearing Pressed after 0.18 s
				// lets the step repeat.
				Count += Time.deltaTime;
				if (Count >= 0.18f)
				{
					Pressed = false;
					Count = 0;
				}
			}
			if (MoveV > 0 && AllButtons > 0)
			{
				if (!Pressed)
				{
					if (IDCount > 1)
					{
						IDCount -= 1;
						StartCoroutine(MoveAllButton(-1));
						StartCoroutine(ArrowsBehaviour(1));
					}
					else
					{
						// Up at the first row wraps to the bottom, through MoveEndTop(1).
						StartCoroutine(MoveEndTop(1));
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
			// Letting go resets the timer, so the next press acts at once.
			if (MoveV == 0)
			{
				Pressed = false;
				Count = 0;
			}
		}
	}
	
	/// <summary>
	/// Pulses the matching arrow to 1.1 scale for 0.15 s. Index 1 is the up arrow and -1 the down
	/// arrow.
	/// </summary>
	public virtual IEnumerator  ArrowsBehaviour(int Index)
	{
		if (Index == 1)
		{
			UpArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = new Vector2(1, 1);
		}
		if (Index == - 1)
		{
			DownArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = new Vector2(1, 1);
		}
	}
	
	public virtual void  SlotSelectionControls()
	{
		if (Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
		{
			MoveV = 1;
		}
		if (Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = -1;
		}
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
		{
			MoveV = 0;
		}
		if (InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = 0;
		}
		// Horizontal input needs a full 1 or -1 on the axis, where vertical input uses a 0.5
		// threshold.
		if (Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected || Input.GetAxis("Horizontal") == 1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == 1 || Input.GetButton(Global.GameControl.JoystickDPadRight))
		{
			MoveH = 1;
		}
		if (Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected || Input.GetAxis("Horizontal") == -1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == -1 || Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = -1;
		}
		if (!Input.GetKey(Global.GameControl.Right) && !Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected)
		{
			MoveH = 0;
		}
		if (InputX.JoystickConnected && Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadX) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadRight) && !Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = 0;
		}
		if (MoveV < 0)
		{
			if (!Pressed1Slot)
			{
				// Slots act as two rows of four: 1–4 on top and 5–8 below. Down adds 4, so slot 3
				// becomes 7, and nothing happens on the bottom row.
				if (SlotID < 5)
				{
					SlotID += 4;
					MenuSoundEffect.SendMessage("PlayAudio", 2);
				}
				Pressed1Slot = true;
			}
			Count1Slot += Time.deltaTime;
			if (Count1Slot >= 0.18f)
			{
				Pressed1Slot = false;
				Count1Slot = 0;
			}
		}
		if (MoveV > 0)
		{
			if (!Pressed1Slot)
			{
				if (SlotID > 4)
				{
					SlotID -= 4;
					MenuSoundEffect.SendMessage("PlayAudio", 2);
				}
				Pressed1Slot = true;
			}
			Count1Slot += Time.deltaTime;
			if (Count1Slot >= 0.18f)
			{
				Pressed1Slot = false;
				Count1Slot = 0;
			}
		}
		if (MoveV == 0)
		{
			Pressed1Slot = false;
			Count1Slot = 0;
		}
		if (MoveH > 0)
		{
			if (!Pressed2Slot)
			{
				// Right moves through 1 to 8 in order, so from 4 it goes on to 5. It stops at 8,
				// and left stops at 1.
				if (SlotID < 8)
				{
					SlotID ++;
					MenuSoundEffect.SendMessage("PlayAudio", 2);
				}
				Pressed2Slot = true;
			}
			Count2Slot += Time.deltaTime;
			if (Count2Slot >= 0.18f)
			{
				Pressed2Slot = false;
				Count2Slot = 0;
			}
		}
		if (MoveH < 0)
		{
			if (!Pressed2Slot)
			{
				if (SlotID > 1)
				{
					SlotID -= 1;
					MenuSoundEffect.SendMessage("PlayAudio", 2);
				}
				Pressed2Slot = true;
			}
			Count2Slot += Time.deltaTime;
			if (Count2Slot >= 0.18f)
			{
				Pressed2Slot = false;
				Count2Slot = 0;
			}
		}
		if (MoveH == 0)
		{
			Pressed2Slot = false;
			Count2Slot = 0;
		}
	}
	
	public virtual void  SpawnItem()
	{
		// The choice is made by IsItemThrow and ItemID, both stored by PlayPlayerAnimation. ItemID
		// starts at 1, hence the -1 index into GameSystem.Items.
		if (!IsItemThrow)
		{
			GameObject Clone = (GameObject)Instantiate(GameSystem.Items[ItemID - 1], Player.transform.Find("ItemSpawn1").position, Quaternion.identity);
			// A used item is parented to the player, so it follows them. A thrown item is left
			// free at ItemSpawn2.
			Clone.transform.parent = Player.transform;
		}
		else
		{
			Instantiate(GameSystem.Items[ItemID - 1], Player.transform.Find("ItemSpawn2").position, Quaternion.identity);
		}
	}
	
	public virtual void  PlayPlayerAnimation(bool ItemThrow, int ID)
	{
		// While PlayerControl.UseItem is set, the call does nothing, so an item use already
		// running cannot be restarted.
		if (!PlayerControl.UseItem)
		{
			InventoryScript.Close();
			InventoryScript.MenuScript.Close();
			Global.ItemUsedByShotCut = false;
			IsItemThrow = ItemThrow;
			ItemID = ID;
			// Layer -1 with normalized time 0 plays the clip from its start.
			if (!ItemThrow) {PlayerAnimator.Play("UseItem", -1, 0);}
			else {PlayerAnimator.Play("ThrowItem", -1, 0);}
			PlayerControl.UseItem = true;
		}
	}
	
	/// <summary>
	/// The flags flip only after the frame ends, so for the rest of this frame slot selection still
	/// reads as active.
	/// </summary>
	public virtual IEnumerator  InsertComplete()
	{
		yield return new WaitForEndOfFrame();
		ControlTips[0].SetActive(true);
		ControlTips[1].SetActive(false);
		SlotSelection = false;
		CanPress = false;
	}
	
	public virtual void  Update()
	{
		if (!ConfirmUse)
		{
			Controls();
			// Controls runs too, but it returns at once while SlotSelection is set.
			if (SlotSelection && CanPress)
			{
				SlotSelectionControls();
				if (!ControlTips[1].activeSelf)
				{
					ControlTips[0].SetActive(false);
					ControlTips[1].SetActive(true);
				}
				if (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
				{
					// Writes IDItemButton into the selected slot, then leaves slot selection.
					if (SlotID == 1) {Slots[0].GetComponent<ItemSelectSlot>().SetItemSlot(1, IDItemButton);}
					if (SlotID == 2) {Slots[1].GetComponent<ItemSelectSlot>().SetItemSlot(2, IDItemButton);}
					if (SlotID == 3) {Slots[2].GetComponent<ItemSelectSlot>().SetItemSlot(3, IDItemButton);}
					if (SlotID == 4) {Slots[3].GetComponent<ItemSelectSlot>().SetItemSlot(4, IDItemButton);}
					if (SlotID == 5) {Slots[4].GetComponent<ItemSelectSlot>().SetItemSlot(5, IDItemButton);}
					if (SlotID == 6) {Slots[5].GetComponent<ItemSelectSlot>().SetItemSlot(6, IDItemButton);}
					if (SlotID == 7) {Slots[6].GetComponent<ItemSelectSlot>().SetItemSlot(7, IDItemButton);}
					if (SlotID == 8) {Slots[7].GetComponent<ItemSelectSlot>().SetItemSlot(8, IDItemButton);}
					StartCoroutine(InsertComplete());
					MenuSoundEffect.SendMessage("PlayAudio", 3);
				}
				if (Input.GetKeyDown(Global.GameControl.Other) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonY))
				{
					// Clears the selected slot with item 0 but stays in slot selection.
					if (SlotID == 1) {Slots[0].GetComponent<ItemSelectSlot>().SetItemSlot(1, 0);}
					if (SlotID == 2) {Slots[1].GetComponent<ItemSelectSlot>().SetItemSlot(2, 0);}
					if (SlotID == 3) {Slots[2].GetComponent<ItemSelectSlot>().SetItemSlot(3, 0);}
					if (SlotID == 4) {Slots[3].GetComponent<ItemSelectSlot>().SetItemSlot(4, 0);}
					if (SlotID == 5) {Slots[4].GetComponent<ItemSelectSlot>().SetItemSlot(5, 0);}
					if (SlotID == 6) {Slots[5].GetComponent<ItemSelectSlot>().SetItemSlot(6, 0);}
					if (SlotID == 7) {Slots[6].GetComponent<ItemSelectSlot>().SetItemSlot(7, 0);}
					if (SlotID == 8) {Slots[7].GetComponent<ItemSelectSlot>().SetItemSlot(8, 0);}
					MenuSoundEffect.SendMessage("PlayAudio", 7);
				}
				if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
				{
					if (SlotSelection)
					{
						StartCoroutine(InsertComplete());
						MenuSoundEffect.SendMessage("PlayAudio", 6);
					}
				}
			}
		}
	}
	
	public virtual void  Main()
	{
	}
}
