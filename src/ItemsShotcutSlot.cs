/*
 * Shows one shortcut slot's item icon and remaining count, reading the item ID from the GameData
 * slot field that SlotID (1 to 8) names and refreshing on every unpaused frame. ShowLight flashes
 * the slot's Light object for a given time, and disabling the slot turns the light off.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ItemsShotcutSlot : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private SpriteRenderer SpriteRenderer;
	private ItemsShortcut ItemsShortcut;
	private SpriteRenderer DecSprite;
	private SpriteRenderer UnitSprite;
	private GameObject SelectLight;
	/// <summary>
	/// Set per slot in the scene; a value outside 1 to 8 leaves ItemID at 0, so the slot shows as
	/// empty.
	/// </summary>
	public int SlotID;
	private int ItemID;
	private TextMesh Quantity;
	/// <summary>
	/// The last count written to the text; starting at -1 makes the first comparison differ for any
	/// count of 0 or more.
	/// </summary>
	private int ItemQuantityChange = -1;
	public virtual void Start ()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
		SpriteRenderer = transform.Find("Icon").GetComponent<SpriteRenderer>();
		ItemsShortcut = transform.parent.GetComponent<ItemsShortcut>();
		Quantity = transform.Find("Quantity").GetComponent<TextMesh>();
		SelectLight = transform.Find("Light").gameObject;
		SetItem();
	}
	/// <summary>
	/// The ShowLight coroutine stops when the object is deactivated, so without this the light
	/// would stay on after a container is hidden mid-flash.
	/// </summary>
	public virtual void OnDisable (){ SelectLight.SetActive(false); }
	public virtual void SetItem ()
	{
		if (SlotID == 1) ItemID = Global.GameData.Slot1ItemID;
		if (SlotID == 2) ItemID = Global.GameData.Slot2ItemID;
		if (SlotID == 3) ItemID = Global.GameData.Slot3ItemID;
		if (SlotID == 4) ItemID = Global.GameData.Slot4ItemID;
		if (SlotID == 5) ItemID = Global.GameData.Slot5ItemID;
		if (SlotID == 6) ItemID = Global.GameData.Slot6ItemID;
		if (SlotID == 7) ItemID = Global.GameData.Slot7ItemID;
		if (SlotID == 8) ItemID = Global.GameData.Slot8ItemID;
		if (ItemID > 0)
		{
			SpriteRenderer.sprite = GameSystem.ItemIcon[ItemID - 1];
			// The text is rewritten only when the count changes, for example from 2 to 1 after a
			// use.
			if (ItemQuantityChange != Global.GameData.ItemQuantity[ItemID - 1])
			{
				Quantity.text = Global.GameData.ItemQuantity[ItemID - 1].ToString();
				ItemQuantityChange = Global.GameData.ItemQuantity[ItemID - 1];
			}
		}
		else
		{
			// An empty slot clears the icon and text, and resets ItemQuantityChange
			// so a later item with the same count still refreshes its text.
			SpriteRenderer.sprite = null;
			Quantity.text = string.Empty;
			ItemQuantityChange = -1;
		}
	}
	
	public virtual IEnumerator ShowLight (float Sec)
	{
		SelectLight.SetActive(true);
		yield return new WaitForSeconds(Sec);
		SelectLight.SetActive(false);
	}
	public virtual void Update ()
	{
		if (!Global.Pause) SetItem();
	}
}
