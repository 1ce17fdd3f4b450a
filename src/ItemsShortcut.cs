/*
 * Drives the item shortcut bar. Four inputs (keyboard slot keys, or D-pad axis or button presses)
 * pick one of four slots from the shortcut set chosen by GameData.Shortcut1. A pick with stock
 * spends one unit, starts the player's use or throw animation, flashes the slot and plays a sound.
 * D-pad axes become one-frame presses by comparing against LastX and LastY, which DPadReset
 * refreshes at the end of every ItemUse_Shortcut call, either directly or through PlayAudio.
 * SpawnItem later reads the SlotID and IsItemThrow stored by a successful use, and Update keeps
 * exactly one of the four containers visible.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ItemsShortcut : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private GameObject Player;
	private PlayerControl PlayerControl;
	private Animator PlayerAnimator;
	private Rigidbody2D PlayerRigidbody;
	private GameObject ShortcutContainer1Keyboard;
	private GameObject ShortcutContainer2Keyboard;
	private GameObject ShortcutContainer1Joystick;
	private GameObject ShortcutContainer2Joystick;
	/// <summary>
	/// One-frame D-pad presses set by DPadControls: each is true only on the call where its axis
	/// first reaches its end value since the last DPadReset.
	/// </summary>
	private bool Up;
	private bool Down;
	private bool Left;
	private bool Right;
	/// <summary>
	/// Axis values sampled by DPadReset; a direction fires again only after its axis has left the
	/// end value and been sampled there.
	/// </summary>
	private float LastX;
	private float LastY;
	/// <summary>
	/// Clip indices used by PlayAudio: 0 when switching shortcut sets, 1 on a successful use, and 2
	/// when the slot holds an item with no stock or items are blocked.
	/// </summary>
	public AudioClip[] Audios;
	/// <summary>
	/// Set by PlayPlayerAnimation and read by SpawnItem to choose between a held spawn and a thrown
	/// spawn.
	/// </summary>
	private bool IsItemThrow;
	/// <summary>
	/// Holds the 1-based item ID of the last item used, not the slot position, so SpawnItem indexes
	/// GameSystem.Items with SlotID - 1.
	/// </summary>
	private int SlotID;
	/// <summary>
	/// Copy of InputX.JoystickConnected refreshed by CheckJoystickConnected; it picks which
	/// container's slot flashes, while the key checks read InputX directly.
	/// </summary>
	private bool JoystickConnected;
	public ItemsShortcut() {}
	public virtual void Start ()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
		Player = GameObject.Find("Player");
		PlayerControl = Player.GetComponent<PlayerControl>();
		PlayerAnimator = Player.GetComponent<Animator>();
		PlayerRigidbody = Player.GetComponent<Rigidbody2D>();
		ShortcutContainer1Joystick = transform.Find("ShortcutContainer1Joystick").gameObject;
		ShortcutContainer2Joystick = transform.Find("ShortcutContainer2Joystick").gameObject;
		ShortcutContainer1Keyboard = transform.Find("ShortcutContainer1Keyboard").gameObject;
		ShortcutContainer2Keyboard = transform.Find("ShortcutContainer2Keyboard").gameObject;
		// Runs once here so the matching container is already shown before the first Update.
		CheckJoystickConnected();
		ScreenAdapter.LeftAnchor(transform, 0f);
	}
	
	public virtual void DPadControls ()
	{
		// The exact comparisons with 1 and -1 mean a partly pressed axis never counts. With the
		// axis held right, the first call sees LastX 0 and sets Right; DPadReset then stores 1,
		// and later calls leave Right false until the axis returns and is sampled away from 1.
		if (Input.GetAxis(Global.GameControl.JoystickDPadX) == 1 && LastX != 1) Right = true; else Right = false;
		if (Input.GetAxis(Global.GameControl.JoystickDPadX) == -1 && LastX != -1) Left = true; else Left = false;
		if (Input.GetAxis(Global.GameControl.JoystickDPadY) == 1 && LastY != 1) Up = true; else Up = false;
		if (Input.GetAxis(Global.GameControl.JoystickDPadY) == -1 && LastY != -1) Down = true; else Down = false;
	}
	
	public virtual void DPadReset ()
	{
		// Clears the presses and samples the current axes, so the values just acted on become the
		// baseline for the next DPadControls call.
		Up = Down = Left = Right = false;
		LastX = Input.GetAxis(Global.GameControl.JoystickDPadX);
		LastY = Input.GetAxis(Global.GameControl.JoystickDPadY);
	}
	
	public virtual void SpawnItem ()
	{
		// A used item spawns at ItemSpawn1 and is parented to the player so it moves with them; a
		// thrown item spawns at ItemSpawn2 with no parent.
		if (!IsItemThrow)
		{
			GameObject g = (GameObject)Instantiate(GameSystem.Items[SlotID - 1], Player.transform.Find("ItemSpawn1").position, Quaternion.identity);
			g.transform.parent = Player.transform;
		}
		else
		{
			Instantiate(GameSystem.Items[SlotID - 1], Player.transform.Find("ItemSpawn2").position, Quaternion.identity);
		}
	}
	
	public virtual void PlayPlayerAnimation (bool ItemThrow)
	{
		// Marks on the shared GlobalVar that this use came from the shortcut bar.
		Global.ItemUsedByShotCut = true;
		IsItemThrow = ItemThrow;
		// A normalized time of 0 restarts the state from its beginning even if it is already
		// playing.
		if (!ItemThrow) PlayerAnimator.Play("UseItem", -1, 0); else PlayerAnimator.Play("ThrowItem", -1, 0);
		int V = 0;
		// Only the horizontal velocity is zeroed; the vertical velocity is kept, so a jump or fall
		// continues.
		Vector2 tmp = PlayerRigidbody.velocity;
		tmp.x = V;
		PlayerRigidbody.velocity = tmp;
		PlayerControl.UseItem = true;
	}
	
	public virtual void PlayAudio (int Index)
	{
		// Every call also runs DPadReset, so the D-pad press that led to the sound is consumed.
		GetComponent<AudioSource>().clip = Audios[Index];
		GetComponent<AudioSource>().Play();
		DPadReset();
	}
	
	public virtual void ItemUse_Shortcut ()
	{
		// Presses are computed once up front. Each slot check below combines its key (counted only
		// without a joystick), its D-pad axis press and its D-pad button.
		DPadControls();
		// With Shortcut1 set, Down/Slot1, Left/Slot2, Up/Slot3 and Right/Slot4 map to GameData
		// Slot1 to Slot4ItemID and to children 0 to 3 of container 1. Otherwise the same inputs
		// map to Slot5 to Slot8ItemID and container 2.
		if (Global.GameData.Shortcut1)
		{
			if (((Input.GetKeyDown(Global.GameControl.Slot1) && !InputX.JoystickConnected) || Down || Input.GetButtonDown(Global.GameControl.JoystickDPadDown)))
			{
				// Item ID 0 marks an empty slot: nothing happens and control falls through to the
				// next direction. With several inputs in one call, the first non-empty slot in the
				// order Down, Left, Up, Right is the one handled.
				if (Global.GameData.Slot1ItemID > 0)
				{
					// IDs are 1-based. With Slot1ItemID 3 and ItemQuantity[2] at 2, the use plays
					// the animation of GameSystem.Items[2], leaves ItemQuantity[2] at 1 and stores
					// SlotID 3. A count of 0, or EffectMalusStopItem set, plays sound 2 instead
					// and spends nothing.
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot1ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						// The prefab's ConsumableItems.ItemThrow chooses between use and throw,
						// and PlayPlayerAnimation stores it for SpawnItem.
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot1ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot1ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot1ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot1ItemID;
						// DontRequireReceiver lets the message go unanswered without an error; the
						// matching slot child is asked to light for 0.9 seconds.
						if (!JoystickConnected) ShortcutContainer1Keyboard.transform.GetChild(0).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer1Joystick.transform.GetChild(0).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					// Any press on a non-empty slot ends the call here, after PlayAudio has
					// already reset the D-pad.
					return;
				}
			}
			if (((Input.GetKeyDown(Global.GameControl.Slot2) && !InputX.JoystickConnected) || Left || Input.GetButtonDown(Global.GameControl.JoystickDPadLeft)))
			{
				if (Global.GameData.Slot2ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot2ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot2ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot2ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot2ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot2ItemID;
						if (!JoystickConnected) ShortcutContainer1Keyboard.transform.GetChild(1).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer1Joystick.transform.GetChild(1).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
			if (((Input.GetKeyDown(Global.GameControl.Slot3) && !InputX.JoystickConnected) || Up || Input.GetButtonDown(Global.GameControl.JoystickDPadUp)))
			{
				if (Global.GameData.Slot3ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot3ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot3ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot3ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot3ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot3ItemID;
						if (!JoystickConnected) ShortcutContainer1Keyboard.transform.GetChild(2).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer1Joystick.transform.GetChild(2).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
			if (((Input.GetKeyDown(Global.GameControl.Slot4) && !InputX.JoystickConnected) || Right || Input.GetButtonDown(Global.GameControl.JoystickDPadRight)))
			{
				if (Global.GameData.Slot4ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot4ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot4ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot4ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot4ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot4ItemID;
						if (!JoystickConnected) ShortcutContainer1Keyboard.transform.GetChild(3).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer1Joystick.transform.GetChild(3).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
		}
		// Shortcut1 is not changed in the block above, so only one of the two blocks can run in a
		// call.
		if (!Global.GameData.Shortcut1)
		{
			if (((Input.GetKeyDown(Global.GameControl.Slot1) && !InputX.JoystickConnected) || Down || Input.GetButtonDown(Global.GameControl.JoystickDPadDown)))
			{
				if (Global.GameData.Slot5ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot5ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot5ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot5ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot5ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot5ItemID;
						if (!JoystickConnected) ShortcutContainer2Keyboard.transform.GetChild(0).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer2Joystick.transform.GetChild(0).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
			if (((Input.GetKeyDown(Global.GameControl.Slot2) && !InputX.JoystickConnected) || Left || Input.GetButtonDown(Global.GameControl.JoystickDPadLeft)))
			{
				if (Global.GameData.Slot6ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot6ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot6ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot6ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot6ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot6ItemID;
						if (!JoystickConnected) ShortcutContainer2Keyboard.transform.GetChild(1).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer2Joystick.transform.GetChild(1).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
			if (((Input.GetKeyDown(Global.GameControl.Slot3) && !InputX.JoystickConnected) || Up || Input.GetButtonDown(Global.GameControl.JoystickDPadUp)))
			{
				if (Global.GameData.Slot7ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot7ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot7ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot7ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot7ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot7ItemID;
						if (!JoystickConnected) ShortcutContainer2Keyboard.transform.GetChild(2).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer2Joystick.transform.GetChild(2).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
			if (((Input.GetKeyDown(Global.GameControl.Slot4) && !InputX.JoystickConnected) || Right || Input.GetButtonDown(Global.GameControl.JoystickDPadRight)))
			{
				if (Global.GameData.Slot8ItemID > 0)
				{
					if (Global.GameData.ItemQuantity[(Global.GameData.Slot8ItemID) - 1] > 0 && !Global.GameData.EffectMalusStopItem)
					{
						PlayPlayerAnimation(GameSystem.Items[(Global.GameData.Slot8ItemID) - 1].GetComponent<ConsumableItems>().ItemThrow);
						Global.GameData.ItemQuantity[(Global.GameData.Slot8ItemID) - 1] = Global.GameData.ItemQuantity[(Global.GameData.Slot8ItemID) - 1] - 1;
						SlotID = Global.GameData.Slot8ItemID;
						if (!JoystickConnected) ShortcutContainer2Keyboard.transform.GetChild(3).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						else ShortcutContainer2Joystick.transform.GetChild(3).SendMessage("ShowLight", 0.9f, SendMessageOptions.DontRequireReceiver);
						PlayAudio(1);
						return;
					}
					else PlayAudio(2);
					return;
				}
			}
		}
		// Reached only when no non-empty slot was triggered, so the D-pad baseline is still
		// refreshed on every call.
		DPadReset();
	}
	
	public virtual void ChangeShortcutContainer ()
	{
		// The key counts only without a joystick; the LB button counts in either case.
		if ((Input.GetKeyDown(Global.GameControl.ChangeShortcut) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonLB))
		{
			// Only the flag flips here; the visible container follows on the next
			// CheckJoystickConnected in Update.
			Global.GameData.Shortcut1 = !Global.GameData.Shortcut1;
			PlayAudio(0);
		}
	}
	
	public virtual void CheckJoystickConnected ()
	{
		// First hides both containers of the unused input type. Below, it turns on whichever
		// container of the current type Shortcut1 selects and turns its partner off, leaving one
		// of the four active.
		if (InputX.JoystickConnected)
		{
			JoystickConnected = true;
			ShortcutContainer1Keyboard.SetActive(false);
			ShortcutContainer2Keyboard.SetActive(false);
		}
		else
		{
			JoystickConnected = false;
			ShortcutContainer1Joystick.SetActive(false);
			ShortcutContainer2Joystick.SetActive(false);
		}
		if (Global.GameData.Shortcut1)
		{
			if (!JoystickConnected)
			{
				ShortcutContainer1Keyboard.SetActive(true);
				ShortcutContainer2Keyboard.SetActive(false);
			}
			else
			{
				ShortcutContainer1Joystick.SetActive(true);
				ShortcutContainer2Joystick.SetActive(false);
			}
		}
		else
		{
			if (!JoystickConnected)
			{
				ShortcutContainer1Keyboard.SetActive(false);
				ShortcutContainer2Keyboard.SetActive(true);
			}
			else
			{
				ShortcutContainer1Joystick.SetActive(false);
				ShortcutContainer2Joystick.SetActive(true);
			}
		}
	}
	
	public virtual void Update ()
	{
		// Checked every frame, so connecting or removing a joystick, or switching sets, swaps the
		// containers right away.
		CheckJoystickConnected();
		ScreenAdapter.LeftAnchor(transform, 0f);
	}
}
