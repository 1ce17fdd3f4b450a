/*
 * Fills the item detail panel when ItemsButton sends ItemsDesciptionChange with a 1-based item
 * number. The ConsumableItem, MaterialItem and KeyItem flags choose which GameSystem tables supply
 * the name, large icon, description, type and effect, and which GameData quantity is shown against
 * a fixed maximum. Start caches the child components and writes the localized labels; OnEnable
 * anchors the panel to the right edge of the screen.
 */
using UnityEngine;
using Vectrosity;
using UnityEngine.UI;

[System.Serializable]
public class ItemsDescription : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	public bool ConsumableItem;
	public bool MaterialItem;
	public bool KeyItem;

	private SpriteRenderer ItemImage;
	private TextMesh Name;
	private Text Description;
	private TextMesh Type;
	private TextMesh Effect;
	private TextMesh Quantity;

	public GameObject NumHeldText;
	public GameObject TypeText;
	public GameObject EffectText;

	public virtual void  Start ()
{
		//Reference to script in global
		Global = ( GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar)) as GlobalVar);

		ItemImage = transform.Find("ItemImage").GetComponent <SpriteRenderer>();
		Name = transform.Find("Name").GetComponent <TextMesh>();
		Description = transform.Find("Description").Find("Text").GetComponent <Text>();
		Quantity = transform.Find("Quantity").GetComponent <TextMesh>();
		Type  = transform.Find("Type").GetComponent <TextMesh>();
		Effect = transform.Find("Effect").GetComponent <TextMesh>();

		//Languages Text
		this.GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		NumHeldText.GetComponent <TextMesh>().text = this.GameSystem.NumHeld;
		TypeText.GetComponent <TextMesh>().text = this.GameSystem.Type;
		EffectText.GetComponent <TextMesh>().text = this.GameSystem.Effect;
	}

	public virtual void  OnEnable (){
		ScreenAdapter.RightAnchor(this.transform, 5.2f);
	}

	/// <summary>
	/// Each flag that is set writes every field, so with more than one flag set the last one
	/// checked wins.
	/// </summary>
	public virtual void  ItemsDesciptionChange ( int ID  ){

		if (ConsumableItem) {
			Name.text = this.GameSystem.ItemNames[ID - 1];
			ItemImage.sprite = this.GameSystem.ItemIconDesc[ID - 1];
			Description.text = this.GameSystem.ItemDescription[ID - 1];
			Type.text = this.GameSystem.ItemType[ID - 1];
			Effect.text = this.GameSystem.ItemEffect[ID - 1];

			// Consumable maximums: item 1 shows /5, item 2 /1, every other item /99; item 7 with
			// 12 held reads "12 /99".
			if (ID == 1) Quantity.text = Global.GameData.ItemQuantity[ID-1] + " /5";
			if (ID == 2) Quantity.text = Global.GameData.ItemQuantity[ID-1] + " /1";

			if (ID != 1 && ID != 2) Quantity.text = Global.GameData.ItemQuantity[ID-1] + " /99";
		}
		
		if (MaterialItem) {
			Name.text = this.GameSystem.MaterialNames[ID - 1];
			ItemImage.sprite = this.GameSystem.MaterialIconDesc[ID - 1];
			Description.text = this.GameSystem.MaterialDescription[ID - 1];
			Type.text = this.GameSystem.MaterialType[ID - 1];
			Effect.text = this.GameSystem.MaterialEffect[ID - 1];

			// Materials always show a maximum of 999.
			Quantity.text = Global.GameData.MaterialQuantity[ID-1] + " /999";
		}

		if (KeyItem) {
			Name.text = this.GameSystem.KeyNames[ID - 1];
			ItemImage.sprite = this.GameSystem.KeyIconDesc[ID - 1];
			Description.text = this.GameSystem.KeyDescription[ID - 1];
			Type.text = this.GameSystem.KeyType[ID - 1];
			Effect.text = this.GameSystem.KeyEffect[ID - 1];

			// Keys default to /1; items 29, 32 and 33 are rewritten to /5 and item 30 to /3.
			Quantity.text = Global.GameData.KeyQuantity[ID-1] + " /1";

			if (ID == 29 || ID == 32 || ID == 33) Quantity.text = Global.GameData.KeyQuantity[ID-1] + " /5";
			if (ID == 30) Quantity.text = Global.GameData.KeyQuantity[ID-1] + " /3";
		}

	}

	public virtual void  Main (){}
}
