/*
 * Drives one entry in a scrolling store list. When enabled, it registers with the parent
 * StoreScrollView and labels itself. Each frame it shows its visual container only while it sits
 * between UpLimit and DownLimit. When its ID equals the scroll view's IDCount, it refreshes the
 * shared description panel and handles purchases on confirm. A purchase adds one to the entry's
 * count in Global.GameData and subtracts CurrencyRequired from material slot 0 (UseSolidMiasma) or
 * slot 1 (UseCandle).
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class StoreItemsButton : MonoBehaviour
{

	private GlobalVar Global;

	private GameSystem GameSystem;

	/// <summary>
	/// Selects the item tables and quantities; MaterialItem below selects the material ones
	/// instead.
	/// </summary>
	public bool ConsumableItem;

	public bool MaterialItem;

	public bool UseSolidMiasma;

	public bool UseCandle;

	public GameObject Parent;

	private StoreScrollView ScrollView;

	private GameObject Button;

	/// <summary>
	/// 1-based index into the name and quantity arrays, so ItemID 1 reads element 0.
	/// </summary>
	public int ItemID;

	/// <summary>
	/// Compared with ScrollView.IDCount to decide whether this entry is the selected one.
	/// </summary>
	public int ID;

	public Transform UpLimit;

	public Transform DownLimit;

	public int CurrencyRequired;

	private TextMesh QuantityText;

	private TextMesh NameText;

	/// <summary>
	/// Makes the description refresh happen once per selection rather than every frame. It is
	/// cleared when the selection moves to another entry.
	/// </summary>
	private bool CheckOneTime;

	public StoreItemsButton()
	{
	}

	public virtual void OnEnable()
	{
		this.Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		this.GameSystem = GameObject.Find("GameSystem").GetComponent<GameSystem>();
		this.ScrollView = this.Parent.GetComponent<StoreScrollView>();
		this.Button = this.transform.Find("Container").gameObject;
		this.QuantityText = this.Button.transform.Find("NumItems").GetComponent<TextMesh>();
		this.NameText = this.Button.transform.Find("Name").GetComponent<TextMesh>();
		// Cleared so the panel refreshes again after a re-enable. Registration in
		// ActiveButtonArray repeats on every enable.
		this.CheckOneTime = false;
		if (this.ConsumableItem)
		{
			this.ScrollView.ActiveButtonArray.Add(this.gameObject);
			this.NameText.text = this.GameSystem.ItemNames[this.ItemID - 1];
		}
		if (this.MaterialItem)
		{
			this.ScrollView.ActiveButtonArray.Add(this.gameObject);
			this.NameText.text = this.GameSystem.MaterialNames[this.ItemID - 1];
		}
	}

	public virtual void Update()
	{
		if (!this.Global.Pause)
		{
			// Allows 0.02 of slack past either limit. Example: with UpLimit at y 1.0, an entry at
			// 1.015 gives 0.995, which is not above 1.0, so the entry is shown.
			if (this.transform.localPosition.y - 0.02f <= this.UpLimit.localPosition.y && this.transform.localPosition.y + 0.02f >= this.DownLimit.localPosition.y)
			{
				this.Button.SetActive(true);
			}
			else
			{
				this.Button.SetActive(false);
			}
			// Requiring the container to be active means a selected entry that is scrolled out of
			// view waits until it is visible before updating the panel.
			if (this.ID == this.ScrollView.IDCount && !this.CheckOneTime && this.Button.activeSelf)
			{
				this.ScrollView.StoreItemsDescription.GetComponent<StoreItemsDescription>().ItemsDesciptionChange(this.ItemID, this.CurrencyRequired);
				this.CheckOneTime = true;
			}
			if (this.ID != this.ScrollView.IDCount)
			{
				this.CheckOneTime = false;
			}
			// Keyboard confirm counts only without a joystick, while joystick A counts in either
			// case.
			if (this.ID == this.ScrollView.IDCount && ((Input.GetKeyDown(this.Global.GameControl.Confirm) && !InputX.JoystickConnected) || Input.GetButtonDown(this.Global.GameControl.JoystickButtonA)))
			{
				if (this.UseSolidMiasma)
				{
					// Consumables cap at 99. Sound 10 marks a purchase and sound 0 a refusal,
					// either because the count is full or the currency is short. Example: a price
					// of 30 with 25 held is refused.
					if (this.ConsumableItem && this.Global.GameData.ItemQuantity[this.ItemID - 1] < 99 && this.Global.GameData.MaterialQuantity[0] >= this.CurrencyRequired)
					{
						this.Global.GameData.ItemQuantity[this.ItemID - 1] = this.Global.GameData.ItemQuantity[this.ItemID - 1] + 1;
						this.Global.GameData.MaterialQuantity[0] = this.Global.GameData.MaterialQuantity[0] - this.CurrencyRequired;
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 10);
					}
					else if (this.ConsumableItem)
					{
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
					// Materials cap at 999, checked against the same currency slot.
					if (this.MaterialItem && this.Global.GameData.MaterialQuantity[this.ItemID - 1] < 999 && this.Global.GameData.MaterialQuantity[0] >= this.CurrencyRequired)
					{
						this.Global.GameData.MaterialQuantity[this.ItemID - 1] = this.Global.GameData.MaterialQuantity[this.ItemID - 1] + 1;
						this.Global.GameData.MaterialQuantity[0] = this.Global.GameData.MaterialQuantity[0] - this.CurrencyRequired;
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 10);
					}
					else if (this.MaterialItem)
					{
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
				}
				// Same rules, paid from material slot 1. If both currency flags are set, both
				// branches run on one confirm.
				if (this.UseCandle)
				{
					if (this.ConsumableItem && this.Global.GameData.ItemQuantity[this.ItemID - 1] < 99 && this.Global.GameData.MaterialQuantity[1] >= this.CurrencyRequired)
					{
						this.Global.GameData.ItemQuantity[this.ItemID - 1] = this.Global.GameData.ItemQuantity[this.ItemID - 1] + 1;
						this.Global.GameData.MaterialQuantity[1] = this.Global.GameData.MaterialQuantity[1] - this.CurrencyRequired;
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 10);
					}
					else if (this.ConsumableItem)
					{
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
					if (this.MaterialItem && this.Global.GameData.MaterialQuantity[this.ItemID - 1] < 999 && this.Global.GameData.MaterialQuantity[1] >= this.CurrencyRequired)
					{
						this.Global.GameData.MaterialQuantity[this.ItemID - 1] = this.Global.GameData.MaterialQuantity[this.ItemID - 1] + 1;
						this.Global.GameData.MaterialQuantity[1] = this.Global.GameData.MaterialQuantity[1] - this.CurrencyRequired;
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 10);
					}
					else if (this.MaterialItem)
					{
						this.ScrollView.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
				}
				// Refreshes the panel after every confirm so the held and currency figures reflect
				// the outcome.
				this.ScrollView.StoreItemsDescription.GetComponent<StoreItemsDescription>().ItemsDesciptionChange(this.ItemID, this.CurrencyRequired);
			}
		}
	}

	public virtual void Main()
	{
	}
}
