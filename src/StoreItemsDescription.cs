/*
 * Fills the store's detail panel for the selected entry. Start caches child components by fixed
 * names and writes the static labels from GameSystem. ItemsDesciptionChange uses those cached
 * references; StoreItemsButton calls it on selection and after each confirm. It looks up name,
 * icon, description, type, effect and held count by 1-based ID in either the item or material
 * tables, then shows the required currency beside its held amount. The panel's own flags choose
 * the tables and the currency slot, separately from the button's flags.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class StoreItemsDescription : MonoBehaviour
{
	private GlobalVar Global;

	private GameSystem GameSystem;

	public bool UseSolidMiasma;

	public bool UseCandle;

	/// <summary>
	/// If both ConsumableItem and MaterialItem are set, the material values are written last and
	/// remain.
	/// </summary>
	public bool ConsumableItem;

	public bool MaterialItem;

	private SpriteRenderer ItemImage;

	private TextMesh Name;

	private Text Description;

	private TextMesh Type;

	private TextMesh Effect;

	private TextMesh Quantity;

	private SpriteRenderer ReqImage;

	private TextMesh ReqDesc;

	private TextMesh ReqQuantity;

	private TextMesh ReqHeldRequired;

	/// <summary>
	/// Label objects whose text is set once in Start from GameSystem.
	/// </summary>
	public GameObject NumHeldText;

	public GameObject TypeText;

	public GameObject EffectText;

	public GameObject Required;

	public StoreItemsDescription()
	{
	}

	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		ItemImage = transform.Find("ItemImage").GetComponent<SpriteRenderer>();
		Name = transform.Find("Name").GetComponent<TextMesh>();
		Description = transform.Find("Description").Find("Text").GetComponent<Text>();
		Quantity = transform.Find("Quantity").GetComponent<TextMesh>();
		Type = transform.Find("Type").GetComponent<TextMesh>();
		Effect = transform.Find("Effect").GetComponent<TextMesh>();
		ReqImage = Required.transform.Find("Image").GetComponent<SpriteRenderer>();
		ReqDesc = Required.transform.Find("Desc").GetComponent<TextMesh>();
		ReqQuantity = Required.transform.Find("Quantity").GetComponent<TextMesh>();
		ReqHeldRequired = Required.transform.Find("HeldRequired").GetComponent<TextMesh>();
		// GameSystem must be found before the label texts below read from it.
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		NumHeldText.GetComponent<TextMesh>().text = GameSystem.NumHeld;
		TypeText.GetComponent<TextMesh>().text = GameSystem.Type;
		EffectText.GetComponent<TextMesh>().text = GameSystem.Effect;
		ReqHeldRequired.text = GameSystem.HeldRequired;
	}

	public virtual void OnEnable()
	{
		// The panel is re-anchored each time it is enabled.
		ScreenAdapter.RightAnchor(transform, 5.2f);
	}

	/// <summary>
	/// ID is the 1-based entry index, and Value is the price shown as the required amount.
	/// </summary>
	public virtual void ItemsDesciptionChange(int ID, int Value)
	{
		if (ConsumableItem)
		{
			Name.text = GameSystem.ItemNames[ID - 1];
			ItemImage.sprite = GameSystem.ItemIconDesc[ID - 1];
			Description.text = GameSystem.ItemDescription[ID - 1];
			Type.text = GameSystem.ItemType[ID - 1];
			Effect.text = GameSystem.ItemEffect[ID - 1];
			// Example: 5 held shows "5 /99".
			Quantity.text = RuntimeServices.op_Addition(Global.GameData.ItemQuantity[ID - 1].ToString(), " /99");
		}
		if (MaterialItem)
		{
			Name.text = GameSystem.MaterialNames[ID - 1];
			ItemImage.sprite = GameSystem.MaterialIconDesc[ID - 1];
			Description.text = GameSystem.MaterialDescription[ID - 1];
			Type.text = GameSystem.MaterialType[ID - 1];
			Effect.text = GameSystem.MaterialEffect[ID - 1];
			Quantity.text = RuntimeServices.op_Addition(Global.GameData.MaterialQuantity[ID - 1].ToString(), " /999");
		}
		if (UseSolidMiasma)
		{
			ReqImage.sprite = GameSystem.MaterialIcon[0];
			ReqDesc.text = GameSystem.MaterialNames[0];
			// Example: 12 held against Value 30 shows "12 / 30" in red because 30 exceeds 12. An
			// equal amount stays white, matching the purchase test, which accepts held >= price.
			ReqQuantity.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Global.GameData.MaterialQuantity[0].ToString(), " / "), Value.ToString());
			if (Value > Global.GameData.MaterialQuantity[0])
			{
				ReqQuantity.color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
			}
			else
			{
				ReqQuantity.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			}
		}
		// Uses currency slot 1. If both currency flags are set, this block overwrites the slot 0
		// display.
		if (UseCandle)
		{
			ReqImage.sprite = GameSystem.MaterialIcon[1];
			ReqDesc.text = GameSystem.MaterialNames[1];
			ReqQuantity.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Global.GameData.MaterialQuantity[1].ToString(), " / "), Value.ToString());
			if (Value > Global.GameData.MaterialQuantity[1])
			{
				ReqQuantity.color = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);
			}
			else
			{
				ReqQuantity.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			}
		}
	}

	public virtual void Main()
	{
	}
}
