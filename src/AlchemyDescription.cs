/*
 * Fills a shared detail panel with one recipe's result item and up to three ingredient slots.
 * Start caches the child renderers and text meshes by name, including those under
 * CraftItemSlot[0..2], and writes GameSystem label strings into DescLabels[0..4]. AlchemyButton
 * calls AlchemyRecipeDesciptionChange with either base or already multiplied costs. The method
 * reads current holdings from GlobalVar.GameData and shows each ingredient as "held / needed", in
 * red when short. An IDCraftItem of 0 blanks the panel. Start must run before the first update
 * call, because every field that call uses is cached there.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class AlchemyDescription : MonoBehaviour
{
	    private GlobalVar Global;
	    private GameSystem GameSystem;

	    /// <summary>
	    /// Needs at least three entries, each with Icon, Quantity and Name children.
	    /// </summary>
	    public GameObject[] CraftItemSlot;

	    private SpriteRenderer ItemImage;
	    private TextMesh Name;
	    private Text Description;
	    private TextMesh Type;
	    private TextMesh Effect;
	    private TextMesh Quantity;

	    private SpriteRenderer CraftItem1Sprite;
	    private TextMesh CraftItem1Quantity;
	    private TextMesh CraftItem1Name;
	    private SpriteRenderer CraftItem2Sprite;
	    private TextMesh CraftItem2Quantity;
	    private TextMesh CraftItem2Name;
	    private SpriteRenderer CraftItem3Sprite;
	    private TextMesh CraftItem3Quantity;
	    private TextMesh CraftItem3Name;

	    /// <summary>
	    /// Needs at least five entries with a TextMesh, filled in order by Start.
	    /// </summary>
	    public GameObject[] DescLabels;

	public AlchemyDescription() {}

	public virtual void Start() {
		Global = ((GlobalVar)(GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
		ItemImage = ((SpriteRenderer)(transform.Find("ItemImage").GetComponent(typeof(SpriteRenderer))));
		Name = ((TextMesh)(transform.Find("Name").GetComponent(typeof(TextMesh))));
		Description = ((Text)(transform.Find("Description").Find("Text").GetComponent(typeof(Text))));
		Quantity = ((TextMesh)(transform.Find("Quantity").GetComponent(typeof(TextMesh))));
		Type = ((TextMesh)(transform.Find("Type").GetComponent(typeof(TextMesh))));
		Effect = ((TextMesh)(transform.Find("Effect").GetComponent(typeof(TextMesh))));
		CraftItem1Sprite = ((SpriteRenderer)(CraftItemSlot[0].transform.Find("Icon").GetComponent(typeof(SpriteRenderer))));
		CraftItem2Sprite = ((SpriteRenderer)(CraftItemSlot[1].transform.Find("Icon").GetComponent(typeof(SpriteRenderer))));
		CraftItem3Sprite = ((SpriteRenderer)(CraftItemSlot[2].transform.Find("Icon").GetComponent(typeof(SpriteRenderer))));
		CraftItem1Quantity = ((TextMesh)(CraftItemSlot[0].transform.Find("Quantity").GetComponent(typeof(TextMesh))));
		CraftItem2Quantity = ((TextMesh)(CraftItemSlot[1].transform.Find("Quantity").GetComponent(typeof(TextMesh))));
		CraftItem3Quantity = ((TextMesh)(CraftItemSlot[2].transform.Find("Quantity").GetComponent(typeof(TextMesh))));
		CraftItem1Name = ((TextMesh)(CraftItemSlot[0].transform.Find("Name").GetComponent(typeof(TextMesh))));
		CraftItem2Name = ((TextMesh)(CraftItemSlot[1].transform.Find("Name").GetComponent(typeof(TextMesh))));
		CraftItem3Name = ((TextMesh)(CraftItemSlot[2].transform.Find("Name").GetComponent(typeof(TextMesh))));
		GameSystem = ((GameSystem)(Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem))));
		DescLabels[0].GetComponent<TextMesh>().text = GameSystem.NumHeld;
		DescLabels[1].GetComponent<TextMesh>().text = GameSystem.Type;
		DescLabels[2].GetComponent<TextMesh>().text = GameSystem.Effect;
		DescLabels[3].GetComponent<TextMesh>().text = GameSystem.Ingredients;
		DescLabels[4].GetComponent<TextMesh>().text = GameSystem.HeldRequired;
	}

	public virtual void OnEnable() {
		// Runs on every enable, not only the first.
		ScreenAdapter.RightAnchor(transform, 5.2f);
	}

	/// <summary>
	/// The three quantity parameters are the amounts needed, passed in already scaled by the
	/// caller; held counts are read fresh on each call.
	/// </summary>
	public virtual void AlchemyRecipeDesciptionChange(int IDCraftItem, int IDItem1, int IDItem2, int IDItem3, bool IsItem1Material, bool IsItem1Consumable, bool IsItem2Material, bool IsItem2Consumable, bool IsItem3Material, bool IsItem3Consumable, int Item1CraftQuantity, int Item2CraftQuantity, int Item3CraftQuantity) {
		if (IDCraftItem != 0)
		{
			Name.text = GameSystem.ItemNames[(IDCraftItem - 1)];
			ItemImage.sprite = GameSystem.ItemIconDesc[(IDCraftItem - 1)];
			Description.text = GameSystem.ItemDescription[(IDCraftItem - 1)];
			// Held count of the result shown against the fixed 99 cap, e.g. "12 / 99".
			Quantity.text = Global.GameData.ItemQuantity[(IDCraftItem - 1)] + " / " + "99";
			Type.text = GameSystem.ItemType[(IDCraftItem - 1)];
			Effect.text = GameSystem.ItemEffect[(IDCraftItem - 1)];
			// With IDItem1 of 0 this slot is not touched and keeps whatever it showed before; only
			// slot 3 has a clearing branch.
			if (IDItem1 > 0)
			{
				if (IsItem1Material)
				{
					CraftItem1Sprite.sprite = GameSystem.MaterialIcon[(IDItem1 - 1)];
					CraftItem1Quantity.text = Global.GameData.MaterialQuantity[(IDItem1 - 1)] + " / " + Item1CraftQuantity;
					CraftItem1Name.text = GameSystem.MaterialNames[(IDItem1 - 1)];
				}
				// If both flags are set, this branch runs second and its item data overwrites the
				// material data.
				if (IsItem1Consumable)
				{
					CraftItem1Name.text = GameSystem.ItemNames[(IDItem1 - 1)];
					CraftItem1Sprite.sprite = GameSystem.ItemIcon[(IDItem1 - 1)];
					CraftItem1Quantity.text = Global.GameData.ItemQuantity[(IDItem1 - 1)] + " / " + Item1CraftQuantity;
				}
				// Red marks a shortfall: holding 2 with 6 needed shows "2 / 6" in red; holding 6
				// or more shows white.
				if (IsItem1Material && Global.GameData.MaterialQuantity[(IDItem1 - 1)] < Item1CraftQuantity || IsItem1Consumable && Global.GameData.ItemQuantity[(IDItem1 - 1)] < Item1CraftQuantity)
				{
					CraftItem1Quantity.color = new Color32(255, 0, 0, 255);
				}
				else
				{
					CraftItem1Quantity.color = new Color32(255, 255, 255, 255);
				}
			}
			if (IDItem2 > 0)
			{
				if (IsItem2Material)
				{
					CraftItem2Sprite.sprite = GameSystem.MaterialIcon[(IDItem2 - 1)];
					CraftItem2Quantity.text = Global.GameData.MaterialQuantity[(IDItem2 - 1)] + " / " + Item2CraftQuantity;
					CraftItem2Name.text = GameSystem.MaterialNames[(IDItem2 - 1)];
				}
				if (IsItem2Consumable)
				{
					CraftItem2Name.text = GameSystem.ItemNames[(IDItem2 - 1)];
					CraftItem2Sprite.sprite = GameSystem.ItemIcon[(IDItem2 - 1)];
					CraftItem2Quantity.text = Global.GameData.ItemQuantity[(IDItem2 - 1)] + " / " + Item2CraftQuantity;
				}
				// Same red or white rule as slot 1, applied to the second ingredient.
				if (IsItem2Material && Global.GameData.MaterialQuantity[(IDItem2 - 1)] < Item2CraftQuantity || IsItem2Consumable && Global.GameData.ItemQuantity[(IDItem2 - 1)] < Item2CraftQuantity)
				{
					CraftItem2Quantity.color = new Color32(255, 0, 0, 255);
				}
				else
				{
					CraftItem2Quantity.color = new Color32(255, 255, 255, 255);
				}
			}
			if (IDItem3 > 0)
			{
				if (IsItem3Material)
				{
					CraftItem3Sprite.sprite = GameSystem.MaterialIcon[(IDItem3 - 1)];
					CraftItem3Quantity.text = Global.GameData.MaterialQuantity[(IDItem3 - 1)] + " / " + Item3CraftQuantity;
					CraftItem3Name.text = GameSystem.MaterialNames[(IDItem3 - 1)];
				}
				if (IsItem3Consumable)
				{
					CraftItem3Name.text = GameSystem.ItemNames[(IDItem3 - 1)];
					CraftItem3Sprite.sprite = GameSystem.ItemIcon[(IDItem3 - 1)];
					CraftItem3Quantity.text = Global.GameData.ItemQuantity[(IDItem3 - 1)] + " / " + Item3CraftQuantity;
				}
				// Same rule for the third ingredient, which is only checked when it exists.
				if (IsItem3Material && Global.GameData.MaterialQuantity[(IDItem3 - 1)] < Item3CraftQuantity || IsItem3Consumable && Global.GameData.ItemQuantity[(IDItem3 - 1)] < Item3CraftQuantity)
				{
					CraftItem3Quantity.color = new Color32(255, 0, 0, 255);
				}
				else
				{
					CraftItem3Quantity.color = new Color32(255, 255, 255, 255);
				}
			}
			else
			{
				// A two-ingredient recipe empties slot 3 so a previous recipe's third ingredient
				// does not linger.
				CraftItem3Sprite.sprite = null;
				CraftItem3Quantity.text = string.Empty;
				CraftItem3Name.text = string.Empty;
			}
		}
		else
		{
			// Clearing resets text and sprites but leaves the slot quantity colours as they were.
			Name.text = string.Empty;
			ItemImage.sprite = null;
			Description.text = string.Empty;
			Quantity.text = string.Empty;
			Type.text = string.Empty;
			Effect.text = string.Empty;
			CraftItem1Sprite.sprite = null;
			CraftItem1Quantity.text = string.Empty;
			CraftItem1Name.text = string.Empty;
			CraftItem2Sprite.sprite = null;
			CraftItem2Quantity.text = string.Empty;
			CraftItem2Name.text = string.Empty;
			CraftItem3Sprite.sprite = null;
			CraftItem3Quantity.text = string.Empty;
			CraftItem3Name.text = string.Empty;
		}
	}

	public virtual void Main() {
	}
}
