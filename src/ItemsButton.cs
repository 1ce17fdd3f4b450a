/*
 * Backs one row of the scrolling item list. The ConsumableItem, MaterialItem and KeyItem flags
 * choose which GameData quantity and seen-flag arrays and which GameSystem name table the row
 * uses, all indexed by ItemID - 1. On enable, a row with a positive quantity registers in
 * ScrollView.ActiveButtonArray and fills its name, count and NEW marker, otherwise its container
 * is hidden. Update hides rows outside the scroll limits, sends the description when a row becomes
 * selected, and on a selected consumable opens the use prompt or starts slot selection.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

[System.Serializable]
public class ItemsButton : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	public bool ConsumableItem;
	public bool MaterialItem;
	public bool KeyItem;

	public GameObject Parent;
	public GameObject ConfirmUse;
	private ItemsScrollView ScrollView;
	private GameObject Button;
	public int ItemID = 0;
	/// <summary>
	/// Position in the list; the row counts as selected when it equals ScrollView.IDCount.
	/// </summary>
	public int ID = 0;
	public Transform UpLimit;
	public Transform DownLimit;

	//Merge Relics
	public bool UndeadRelic;
	public bool ResonantBelt;

	private GameObject New;
	private TextMesh QuantityText;
	private TextMesh NameText;
	/// <summary>
	/// Set once the description has been sent for the current selection and cleared when the
	/// selection moves away, so ItemsDesciptionChange is sent once per visit.
	/// </summary>
	private bool CheckOneTime;

	public virtual void  OnEnable (){

		Global = ( GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar)) as GlobalVar);
		this.GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();

		ScrollView = Parent.GetComponent<ItemsScrollView>();
		Button = transform.Find("Container").gameObject;
		QuantityText = Button.transform.Find("NumItems").GetComponent <TextMesh>();
		NameText = Button.transform.Find("Name").GetComponent <TextMesh>();
		New = Button.transform.Find("New").gameObject;

		CheckOneTime = false;

		//INITIALIZATIONS
		if (ConsumableItem){
			// UndeadRelic or ResonantBelt keep a consumable row listed even at a quantity of zero.
			if (Global.GameData.ItemQuantity[ItemID - 1] > 0 || UndeadRelic || ResonantBelt) {
				ScrollView.ActiveButtonArray.Add(gameObject);

				NameText.text = this.GameSystem.ItemNames[ItemID - 1];
				QuantityText.text = Global.GameData.ItemQuantity[ItemID - 1].ToString();

				if (Global.GameData.NotNewItem[ItemID - 1]) {New.SetActive(false);}
				
			}else{Button.SetActive(false);}
		}

		if (MaterialItem){
			if (Global.GameData.MaterialQuantity[ItemID - 1] > 0) {
				ScrollView.ActiveButtonArray.Add(gameObject);

				NameText.text = this.GameSystem.MaterialNames[ItemID - 1];
				QuantityText.text = Global.GameData.MaterialQuantity[ItemID - 1].ToString();

				if (Global.GameData.NotNewMaterial[ItemID - 1]) {New.SetActive(false);}
				
			}else{Button.SetActive(false);}
		}

		if (KeyItem){
			if (Global.GameData.KeyQuantity[ItemID - 1] > 0) {

				ScrollView.ActiveButtonArray.Add(gameObject);

				NameText.text = this.GameSystem.KeyNames[ItemID - 1];
				QuantityText.text = Global.GameData.KeyQuantity[ItemID - 1].ToString();

				if (Global.GameData.NotNewKey[ItemID - 1]) {New.SetActive(false);}
				
			}else{Button.SetActive(false);}
		}

		New.GetComponent <TextMesh>().text = this.GameSystem.New;
	}

	public virtual void  Update (){

		if (!Global.Pause) {
			//Ative buttons by numbers of itens
			if ((ConsumableItem && Global.GameData.ItemQuantity[ItemID - 1] > 0) || (UndeadRelic || ResonantBelt) || 
				(MaterialItem && Global.GameData.MaterialQuantity[ItemID - 1] > 0) || 
				(KeyItem && Global.GameData.KeyQuantity[ItemID - 1] > 0) ){

				// Rows within 0.02 of the limits stay visible. With UpLimit at y 2.0, a row at
				// 2.03 gives 2.01 > 2.0 and is hidden, while one at 2.01 gives 1.99 and stays
				// shown.
				if (transform.localPosition.y -  0.02f > UpLimit.localPosition.y){
					Button.SetActive(false);
				}else if (transform.localPosition.y +  0.02f < DownLimit.localPosition.y){
					Button.SetActive(false);
				}else{Button.SetActive(true);}

			}

			// Requires the container to be visible, so a row scrolled out of view sends its
			// description only once it is shown.
			if (ID == ScrollView.IDCount && CheckOneTime == false && Button.activeSelf) {

				//Change Items description
				ScrollView.ItemsDescription.SendMessage("ItemsDesciptionChange", ItemID);
				CheckOneTime = true;

				//Select Item and remove NEW text
				if (ConsumableItem) {
					New.SetActive(false);
					Global.GameData.NotNewItem[ItemID - 1] = true;
				}

				if (MaterialItem) {
					New.SetActive(false);
					Global.GameData.NotNewMaterial[ItemID - 1] = true;
				}

				if (KeyItem) {
					New.SetActive(false);
					Global.GameData.NotNewKey[ItemID - 1] = true;
				}
			}

			if (ID != ScrollView.IDCount) {CheckOneTime = false;}

			//Ativate submenu to use itens
			if (ConsumableItem && ID == ScrollView.IDCount && Global.GameData.ItemQuantity[ItemID - 1] > 0 && !ScrollView.SlotSelection && !ScrollView.ConfirmUse){

				if ((Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected) || (Input.GetButtonDown(Global.GameControl.JoystickButtonA))){

					// While EffectMalusStopItem is set the prompt does not open and a different
					// sound plays instead.
					if (!Global.GameData.EffectMalusStopItem){

						ScrollView.ConfirmUse = true;

						ConfirmUse.SetActive(true);
						// The shared prompt is moved under this row at local x 3.5, keeping its z,
						// and given this row's scroll view and item before it runs.
						ConfirmUse.transform.parent = this.transform;
						ConfirmUse.transform.localPosition = new Vector3(3.5f,0,ConfirmUse.transform.localPosition.z);
						ConfirmUse.GetComponent<ItemConfirmUse>().ScrollView = ScrollView;
						ConfirmUse.GetComponent<ItemConfirmUse>().ItemID = ItemID;

						ScrollView.MenuSoundEffect.SendMessage("PlayAudio",1);

					}else{
						ScrollView.MenuSoundEffect.SendMessage("PlayAudio",0);
					}
				}
			}


			//Ativate Slot selection
			if(ConsumableItem &&  ID == ScrollView.IDCount && !ScrollView.SlotSelection && !ScrollView.ConfirmUse && (Global.GameData.ItemQuantity[ItemID - 1] > 0 || UndeadRelic)){

				// Only UndeadRelic allows slot selection at zero quantity; ResonantBelt does not.
				if ((Input.GetKeyDown(Global.GameControl.Other) && !InputX.JoystickConnected) || (Input.GetButtonDown(Global.GameControl.JoystickButtonY))){

					ScrollView.IDItemButton = ItemID;
					StartCoroutine(PreventSlotSameKeyPress());
					ScrollView.SlotSelection = true;

					ScrollView.MenuSoundEffect.SendMessage("PlayAudio",7);
				}
			}
		}
	}

	public virtual IEnumerator PreventSlotSameKeyPress (){
		// ScrollView.CanPress is raised only after this frame ends, so anything waiting on it
		// cannot act in the same frame as the press that began slot selection.
		yield return new WaitForEndOfFrame();
		ScrollView.CanPress = true;
	}

	public virtual void  Main (){}
}
