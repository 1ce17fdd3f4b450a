/*
 * Each instance is one recipe entry in a scrolling alchemy list. On enable it registers itself
 * with the parent AlchemyScrollView. It checks the player's key count in GlobalVar.GameData to
 * decide whether the recipe is known, then draws the entry either normally or as a dark locked
 * silhouette. Every frame, Update hides the container outside the scroll bounds. When the entry's
 * ID matches the view's IDCount, it refreshes the shared AlchemyDescription panel, lets left and
 * right input change how many units to craft, and on confirm runs ItemsCrafting. That method
 * spends ingredients, adds the result and opens AlchemyItemsShow. All item IDs are 1-based indices
 * into GameData and GameSystem arrays.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class AlchemyButton : MonoBehaviour
{
	    /// <summary>
	    /// Found by object name in OnEnable; its GameData quantity arrays are both read and written
	    /// by crafting.
	    /// </summary>
	    private GlobalVar Global;
	    private GameSystem GameSystem;

	    public GameObject Parent;
	    private AlchemyScrollView ScrollView;

	    private GameObject Button;
	    private TextMesh Name;
	    private SpriteRenderer Icon;
	    private TextMesh Quantity;

	    private Transform RightArrow;
	    private Transform LeftArrow;

	    /// <summary>
	    /// 1-based index into GameData.KeyQuantity and GameSystem.KeyNames; the recipe counts as
	    /// known when that key count is above zero.
	    /// </summary>
	    public int AlchemyArchiveID;
	    /// <summary>
	    /// Compared with ScrollView.IDCount to tell whether this entry is the selected one.
	    /// </summary>
	    public int ID;

	    /// <summary>
	    /// Local y bounds for visibility: the container stays active only while this transform is
	    /// within 0.02 of the range between them.
	    /// </summary>
	    public Transform UpLimit;
	    public Transform DownLimit;
	    /// <summary>
	    /// For each ingredient these flags pick the array that is checked and spent: Consumable
	    /// uses ItemQuantity, Material uses MaterialQuantity; with both false the ingredient is
	    /// never ready.
	    /// </summary>
	    public bool IsItem1Consumable;
	    public bool IsItem1Material;
	    public bool IsItem2Consumable;
	    public bool IsItem2Material;
	    public bool IsItem3Consumable;
	    public bool IsItem3Material;
	    /// <summary>
	    /// 1-based IDs; IDItem3 of 0 marks a two-ingredient recipe and makes its slot count as
	    /// always ready.
	    /// </summary>
	    public int IDCraftItem;
	    public int IDItem1;
	    public int IDItem2;
	    public int IDItem3;
	    /// <summary>
	    /// Per-unit costs; every check, spend and description call multiplies them by ItemCountID.
	    /// </summary>
	    public int Item1CraftQuantity;
	    public int Item2CraftQuantity;
	    public int Item3CraftQuantity;

	    /// <summary>
	    /// Upper limit for ItemCountID, set on enable as 99 minus the held count of the result,
	    /// e.g. holding 95 gives at most 4.
	    /// </summary>
	    private int MaxItem;
	    /// <summary>
	    /// Units to craft per confirm; starts at 1 and goes back to 1 after a successful craft.
	    /// </summary>
	    private int ItemCountID;
	    /// <summary>
	    /// Makes the description or lock panel update once per selection; cleared in Update when
	    /// another entry is selected.
	    /// </summary>
	    private bool CheckOneTime;
	    private GameObject LockedItem;

	    private bool Item1Ready;
	    private bool Item2Ready;
	    private bool Item3Ready;
	    /// <summary>
	    /// True when the recipe key is held.
	    /// </summary>
	    private bool KnownRecipe;

	    private int MoveH;
	    private int MoveV;
	    /// <summary>
	    /// Key-repeat state: the first frame of a held direction steps once, then Count sums frame
	    /// time and re-arms Pressed every 0.18 s.
	    /// </summary>
	    private bool Pressed;
	    private float Count;

	public AlchemyButton() {
		ItemCountID = 1;
	}

	public virtual void OnEnable() {
		Global = ((GlobalVar)(GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar))));
		ScrollView = Parent.GetComponent<AlchemyScrollView>();
		Button = transform.Find("Container").gameObject;
		Name = Button.transform.Find("Name").GetComponent<TextMesh>();
		Icon = Button.transform.Find("Icon").GetComponent<SpriteRenderer>();
		Quantity = Button.transform.Find("Quantity").GetComponent<TextMesh>();
		RightArrow = Button.transform.Find("Arrow2");
		LeftArrow = Button.transform.Find("Arrow1");
		LockedItem = ScrollView.AlchemyDescription.transform.Find("LockedItem").gameObject;
		CheckOneTime = false;
		Item1Ready = false;
		Item2Ready = false;
		Item3Ready = false;
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		ScrollView.ActiveButtonArray.Add(gameObject);
		// KnownRecipe is private and only ever set to true, so once known it stays known for this
		// component.
		if (Global.GameData.KeyQuantity[(AlchemyArchiveID - 1)] > 0)
		{
			KnownRecipe = true;
		}
		if (KnownRecipe)
		{
			Icon.sprite = GameSystem.ItemIcon[(IDCraftItem - 1)];
			Icon.color = new Color32(255, 255, 255, 255);
			Name.text = GameSystem.ItemNames[(IDCraftItem - 1)];
			// ItemCountID is reset here too, so a count chosen before the entry was disabled does
			// not carry over.
			MaxItem = (99 - Global.GameData.ItemQuantity[(IDCraftItem - 1)]);
			ItemCountID = 1;
			Quantity.text = Convert.ToString(ItemCountID);
			RightArrow.gameObject.SetActive(true);
			LeftArrow.gameObject.SetActive(true);
			// Marks the absent third ingredient as satisfied so CheckNextRequiredQuantity can
			// accept it through Item3Ready.
			if (IDItem3 == 0)
			{
				Item3Ready = true;
			}
		}
		     else
		{
			Icon.sprite = GameSystem.ItemIcon[(IDCraftItem - 1)];
			// The same icon tinted black at alpha 100 gives the locked silhouette.
			Icon.color = new Color32(0, 0, 0, 100);
			Name.text = " ? ? ?";
			Quantity.text = string.Empty;
			RightArrow.gameObject.SetActive(false);
			LeftArrow.gameObject.SetActive(false);
			LockedItem.SetActive(true);
			// Label text is GameSystem.Required, then ": ", then the key's name, joined with Boo's
			// runtime string addition.
			LockedItem.GetComponent<LockedItem>().SetRequiredKeyItem(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.Required, ": "), GameSystem.KeyNames[(AlchemyArchiveID - 1)]));
		}
	}

	/// <summary>
	/// Checks every ingredient against cost times ItemCountID and the 99 cap, then spends them and
	/// adds the result. The Ready flags are cleared at the start of every attempt, so a flag
	/// set by an earlier attempt never counts later.
	/// </summary>
	public virtual void ItemsCrafting() {
		Item1Ready = false;
		Item2Ready = false;
		Item3Ready = false;
		// For each ingredient, passing either its consumable check or its material check is
		// enough. Example: cost 3 with ItemCountID 2 needs at least 6 held.
		if (IsItem1Consumable && Global.GameData.ItemQuantity[(IDItem1 - 1)] >= Item1CraftQuantity * ItemCountID)
		{
			Item1Ready = true;
		}
		if (IsItem1Material && Global.GameData.MaterialQuantity[(IDItem1 - 1)] >= Item1CraftQuantity * ItemCountID)
		{
			Item1Ready = true;
		}
		if (IsItem2Consumable && Global.GameData.ItemQuantity[(IDItem2 - 1)] >= Item2CraftQuantity * ItemCountID)
		{
			Item2Ready = true;
		}
		if (IsItem2Material && Global.GameData.MaterialQuantity[(IDItem2 - 1)] >= Item2CraftQuantity * ItemCountID)
		{
			Item2Ready = true;
		}
		if (IDItem3 > 0)
		{
			if (IsItem3Consumable && Global.GameData.ItemQuantity[(IDItem3 - 1)] >= Item3CraftQuantity * ItemCountID)
			{
				Item3Ready = true;
			}
			if (IsItem3Material && Global.GameData.MaterialQuantity[(IDItem3 - 1)] >= Item3CraftQuantity * ItemCountID)
			{
				Item3Ready = true;
			}
		}
		else
		{
			Item3Ready = true;
		}
		// Cap check: holding 97 with ItemCountID 2 reaches exactly 99 and passes; ItemCountID 3
		// fails and plays the error sound.
		if (Global.GameData.ItemQuantity[(IDCraftItem - 1)] + ItemCountID <= 99 && Item1Ready && Item2Ready && Item3Ready)
		{
			// Ingredients are spent only after every check has passed, so a failed attempt changes
			// no quantities.
			if (IsItem1Consumable)
			{
				Global.GameData.ItemQuantity[(IDItem1 - 1)] = Global.GameData.ItemQuantity[(IDItem1 - 1)] - Item1CraftQuantity * ItemCountID;
			}
			if (IsItem1Material)
			{
				Global.GameData.MaterialQuantity[(IDItem1 - 1)] = Global.GameData.MaterialQuantity[(IDItem1 - 1)] - Item1CraftQuantity * ItemCountID;
			}
			if (IsItem2Consumable)
			{
				Global.GameData.ItemQuantity[(IDItem2 - 1)] = Global.GameData.ItemQuantity[(IDItem2 - 1)] - Item2CraftQuantity * ItemCountID;
			}
			if (IsItem2Material)
			{
				Global.GameData.MaterialQuantity[(IDItem2 - 1)] = Global.GameData.MaterialQuantity[(IDItem2 - 1)] - Item2CraftQuantity * ItemCountID;
			}
			if (IDItem3 > 0)
			{
				if (IsItem3Consumable)
				{
					Global.GameData.ItemQuantity[(IDItem3 - 1)] = Global.GameData.ItemQuantity[(IDItem3 - 1)] - Item3CraftQuantity * ItemCountID;
				}
				if (IsItem3Material)
				{
					Global.GameData.MaterialQuantity[(IDItem3 - 1)] = Global.GameData.MaterialQuantity[(IDItem3 - 1)] - Item3CraftQuantity * ItemCountID;
				}
			}
			Global.GameData.ItemQuantity[(IDCraftItem - 1)] = Global.GameData.ItemQuantity[(IDCraftItem - 1)] + ItemCountID;
			Item1Ready = false;
			Item2Ready = false;
			// Puts Item3Ready back for two-ingredient recipes, which CheckNextRequiredQuantity
			// relies on.
			Item3Ready = IDItem3 == 0;
			ScrollView.AlchemyItemShow.SetActive(true);
			// Called before ItemCountID is reset so the popup shows the amount actually made.
			ScrollView.AlchemyItemShow.GetComponent<AlchemyItemsShow>().GetItemInfo(IDCraftItem, ItemCountID);
			ItemCountID = 1;
			ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 1);
		}
		else
		{
			// Sound index 0 is used for every refusal in this class; index 1 marks success.
			ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
		}
	}

	/// <summary>
	/// Tells whether one more unit (ItemCountID + 1) is affordable and the total stays under 99.
	/// Example: holding 97 with count 1 gives 98 &lt; 99, so the count may rise to 2. The third
	/// clause also passes through Item3Ready when there is no third ingredient.
	/// </summary>
	public virtual bool CheckNextRequiredQuantity() {
		return (Global.GameData.ItemQuantity[(IDCraftItem - 1)] + ItemCountID < 99 && ((IsItem1Consumable && Global.GameData.ItemQuantity[(IDItem1 - 1)] >= Item1CraftQuantity * (ItemCountID + 1) || IsItem1Material && Global.GameData.MaterialQuantity[(IDItem1 - 1)] >= Item1CraftQuantity * (ItemCountID + 1)) && (IsItem2Consumable && Global.GameData.ItemQuantity[(IDItem2 - 1)] >= Item2CraftQuantity * (ItemCountID + 1) || IsItem2Material && Global.GameData.MaterialQuantity[(IDItem2 - 1)] >= Item2CraftQuantity * (ItemCountID + 1))) && ((IsItem3Consumable && Global.GameData.ItemQuantity[(IDItem3 - 1)] >= Item3CraftQuantity * (ItemCountID + 1) || (IsItem3Material && Global.GameData.MaterialQuantity[(IDItem3 - 1)] >= Item3CraftQuantity * (ItemCountID + 1) || Item3Ready))));
	}

	public virtual void SelectItemQuantity() {
		// Keyboard keys count only while no joystick is connected; axes must read exactly 1 or -1.
		if (Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected || (double)Input.GetAxis("Horizontal") == 1 || (double)Input.GetAxis(Global.GameControl.JoystickDPadX) == 1 || Input.GetButton(Global.GameControl.JoystickDPadRight))
		{
			MoveH = 1;
		}
		if (Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected || (double)Input.GetAxis("Horizontal") == -1 || (double)Input.GetAxis(Global.GameControl.JoystickDPadX) == -1 || Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = -1;
		}
		// Keyboard and joystick have separate release tests, so MoveH drops to 0 only when the
		// active device is idle.
		if (!Input.GetKey(Global.GameControl.Right) && !Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected)
		{
			MoveH = 0;
		}
		if (InputX.JoystickConnected && (double)Input.GetAxisRaw("Horizontal") == 0 && (double)Input.GetAxis(Global.GameControl.JoystickDPadX) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadRight) && !Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = 0;
		}
		// Raising is gated by affordability and MaxItem; lowering only stops at 1. Each change
		// refreshes the panel with the scaled costs.
		if (MoveH > 0 && CheckNextRequiredQuantity())
		{
			if (!Pressed)
			{
				if (ItemCountID < MaxItem)
				{
					ItemCountID++;
					StartCoroutine_Auto(ArrowsBehaviour(1));
					ScrollView.AlchemyDescription.GetComponent<AlchemyDescription>().AlchemyRecipeDesciptionChange(IDCraftItem, IDItem1, IDItem2, IDItem3, IsItem1Material, IsItem1Consumable, IsItem2Material, IsItem2Consumable, IsItem3Material, IsItem3Consumable, Item1CraftQuantity * ItemCountID, Item2CraftQuantity * ItemCountID, Item3CraftQuantity * ItemCountID);
					ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 2);
				}
				// Set even when the count could not change, so a blocked press waits for the same
				// 0.18 s repeat.
				Pressed = true;
			}
			Count += Time.deltaTime;
			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}
		if (MoveH < 0)
		{
			if (!Pressed)
			{
				if (ItemCountID > 1)
				{
					ItemCountID--;
					StartCoroutine_Auto(ArrowsBehaviour(-1));
					ScrollView.AlchemyDescription.GetComponent<AlchemyDescription>().AlchemyRecipeDesciptionChange(IDCraftItem, IDItem1, IDItem2, IDItem3, IsItem1Material, IsItem1Consumable, IsItem2Material, IsItem2Consumable, IsItem3Material, IsItem3Consumable, Item1CraftQuantity * ItemCountID, Item2CraftQuantity * ItemCountID, Item3CraftQuantity * ItemCountID);
					ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 2);
				}
				Pressed = true;
			}
			Count += Time.deltaTime;
			if (Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}
		// Releasing clears the timer so the next press acts at once.
		if (MoveH == 0)
		{
			Pressed = false;
			Count = 0;
		}
		Quantity.text = Convert.ToString(ItemCountID);
	}

	/// <summary>
	/// Briefly enlarges the arrow for the given direction (1 right, -1 left) from scale 0.6 to 0.7
	/// for 0.1 s.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour(int Index) {
		if (Index == 1)
		{
			RightArrow.localScale = new Vector2(0.7f, 0.7f);
			yield return new WaitForSeconds(0.1f);
			RightArrow.localScale = new Vector2(0.6f, 0.6f);
		}
		if (Index == -1)
		{
			LeftArrow.localScale = new Vector2(0.7f, 0.7f);
			yield return new WaitForSeconds(0.1f);
			LeftArrow.localScale = new Vector2(0.6f, 0.6f);
		}
	}

	public virtual void Update() {
		if (!Global.Pause)
		{
			if (!(transform.localPosition.y - 0.02f > UpLimit.localPosition.y) && !(transform.localPosition.y + 0.02f < DownLimit.localPosition.y))
			{
				Button.SetActive(true);
			}
			else
			{
				Button.SetActive(false);
			}
			if (KnownRecipe)
			{
				// Requires the container to be visible, so a selected entry scrolled out of bounds
				// does not yet push its data to the panel.
				if (ID == ScrollView.IDCount && !CheckOneTime && Button.activeSelf)
				{
					ScrollView.AlchemyDescription.GetComponent<AlchemyDescription>().AlchemyRecipeDesciptionChange(IDCraftItem, IDItem1, IDItem2, IDItem3, IsItem1Material, IsItem1Consumable, IsItem2Material, IsItem2Consumable, IsItem3Material, IsItem3Consumable, Item1CraftQuantity, Item2CraftQuantity, Item3CraftQuantity);
					LockedItem.SetActive(false);
					CheckOneTime = true;
				}
				if (ID == ScrollView.IDCount)
				{
					SelectItemQuantity();
				}
			}
			else if (ID == ScrollView.IDCount && !CheckOneTime)
			{
				LockedItem.SetActive(true);
				LockedItem.GetComponent<LockedItem>().SetRequiredKeyItem(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.Required, ": "), GameSystem.KeyNames[(AlchemyArchiveID - 1)]));
				CheckOneTime = true;
			}
			if (ID != ScrollView.IDCount)
			{
				CheckOneTime = false;
			}
			// Confirm is ignored while the result popup is active.
			if (ID == ScrollView.IDCount && (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA)))
			{
				if (!ScrollView.AlchemyItemShow.activeSelf)
				{
					if (KnownRecipe)
					{
						ItemsCrafting();
						// After a success ItemCountID is back to 1, so this shows single-unit
						// costs against the new holdings.
						ScrollView.AlchemyDescription.GetComponent<AlchemyDescription>().AlchemyRecipeDesciptionChange(IDCraftItem, IDItem1, IDItem2, IDItem3, IsItem1Material, IsItem1Consumable, IsItem2Material, IsItem2Consumable, IsItem3Material, IsItem3Consumable, Item1CraftQuantity * ItemCountID, Item2CraftQuantity * ItemCountID, Item3CraftQuantity * ItemCountID);
					}
					else
					{
						ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
				}
			}
		}
	}

	public virtual void Main() {
	}
}
