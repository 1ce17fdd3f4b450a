/*
 * Shows one of eight shortcut slots in the item menu. SlotID picks which GameData.SlotNItemID
 * field it reads and writes, where an item number of 0 means empty and any other value is 1-based
 * into the icon and quantity tables. On each enable it refreshes its icon and count, SetItemSlot
 * stores a new item and redraws, and Update lights the slot while the scroll view is choosing a
 * slot and points at this one.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

[System.Serializable]
public class ItemSelectSlot : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private ItemsScrollView ScrollView;
	public GameObject Parent;

	private SpriteRenderer SpriteRenderer;
	private GameObject SelectLight;
	private int Unit;
	private int Dec;

	public int SlotID = 0;

	private TextMesh Quantity;

	public virtual void  Start (){

		Global = ( GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar)) as GlobalVar);
		this.GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();

		SpriteRenderer =  transform.Find("Icon").GetComponent<SpriteRenderer>();
		ScrollView = Parent.GetComponent<ItemsScrollView>();
		Quantity = transform.Find("Quantity").GetComponent<TextMesh>();
		SelectLight = transform.Find("Light").gameObject;
	}

	public virtual void  OnEnable (){
		StartCoroutine(CheckItemInSlot());
	}

	private IEnumerator  CheckItemInSlot (){
		// Waiting until the end of the frame lets Start, which runs after the first OnEnable, fill
		// in Global and the cached components before they are used.
		yield return new WaitForEndOfFrame();

		if (SlotID == 1) {ItemIconAndQuantity(Global.GameData.Slot1ItemID);}
		if (SlotID == 2) {ItemIconAndQuantity(Global.GameData.Slot2ItemID);}
		if (SlotID == 3) {ItemIconAndQuantity(Global.GameData.Slot3ItemID);}
		if (SlotID == 4) {ItemIconAndQuantity(Global.GameData.Slot4ItemID);}
		if (SlotID == 5) {ItemIconAndQuantity(Global.GameData.Slot5ItemID);}
		if (SlotID == 6) {ItemIconAndQuantity(Global.GameData.Slot6ItemID);}
		if (SlotID == 7) {ItemIconAndQuantity(Global.GameData.Slot7ItemID);}
		if (SlotID == 8) {ItemIconAndQuantity(Global.GameData.Slot8ItemID);}

	}

	private void  ItemIconAndQuantity ( int ItemID  ){

		// An empty slot (0) is not drawn here, so the icon and count already shown stay; only
		// SetItemSlot clears them.
		if (ItemID > 0) {
			SpriteRenderer.sprite = this.GameSystem.ItemIcon[ItemID - 1];
			Quantity.text = Global.GameData.ItemQuantity[ItemID - 1].ToString();
		}
	}

	public virtual void  SetItemSlot ( int SlotNumber ,   int ItemID  ){

		// A SlotNumber outside 1 to 8 stores nothing, yet the display below is still redrawn for
		// ItemID.
		if (SlotNumber == 1) {Global.GameData.Slot1ItemID = ItemID;}
		if (SlotNumber == 2) {Global.GameData.Slot2ItemID = ItemID;}
		if (SlotNumber == 3) {Global.GameData.Slot3ItemID = ItemID;}
		if (SlotNumber == 4) {Global.GameData.Slot4ItemID = ItemID;}
		if (SlotNumber == 5) {Global.GameData.Slot5ItemID = ItemID;}
		if (SlotNumber == 6) {Global.GameData.Slot6ItemID = ItemID;}
		if (SlotNumber == 7) {Global.GameData.Slot7ItemID = ItemID;}
		if (SlotNumber == 8) {Global.GameData.Slot8ItemID = ItemID;}

		if (ItemID > 0) {
			SpriteRenderer.sprite = this.GameSystem.ItemIcon[ItemID - 1];
			Quantity.text = Global.GameData.ItemQuantity[ItemID - 1].ToString();
		} else {
			SpriteRenderer.sprite = null;
			Quantity.text = string.Empty;
		}
	}

	public virtual void  Update (){

		if (!Global.Pause) {

			//Selection light
			if (SlotID == ScrollView.SlotID && ScrollView.SlotSelection) {SelectLight.SetActive(true);}
			else{SelectLight.SetActive(false);}
		}
	}

	public virtual void  Main (){}
}
