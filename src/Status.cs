/*
 * Shows the player's status screen: Start caches the text meshes under three containers and fills
 * the fixed labels from GameSystem, each enable anchors the containers to the screen edges and,
 * after the end of the frame, writes every value from Global.GameData, and Update closes the
 * screen or opens help on input and rewrites the HP, SP, energy and ailment lines whenever their
 * values change. Closing hands control back to the game menu by setting its MainMenu flag.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Status : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	/// <summary>
	/// Menu object whose GameMenu component gets MainMenu set when this screen closes.
	/// </summary>
	public GameObject GameMenu;
	private GameMenu Menu;
	public GameObject MenuSoundEffect;
	/// <summary>
	/// Matched by index with GameSystem.StatusLabels, which needs at least as many entries.
	/// </summary>
	public GameObject[] StatusLabels;
	public GameObject Title;
	public GameObject Help;
	private TextMesh CurrLv;
	private TextMesh CurrSouls;
	private TextMesh RequiredSouls;
	private TextMesh LifeLv;
	private TextMesh StaminaLv;
	private TextMesh ResistenceLv;
	private TextMesh StrengthLv;
	private TextMesh DexterityLv;
	private TextMesh AlchemyLv;
	private TextMesh MaxHP;
	private TextMesh MaxSP;
	private TextMesh MaxEnergy;
	private TextMesh Attack;
	private TextMesh CriticalChance;
	private TextMesh CriticalBonusDamage;
	private TextMesh DmgAbsorb;
	private TextMesh FireDmgAbsorb;
	private TextMesh PoisonResistence;
	private TextMesh BurnResistence;
	private TextMesh BlindResistence;
	private TextMesh DoomResistence;
	private TextMesh ItemDiscovery;
	private TextMesh AlchemyProficency;
	/// <summary>
	/// Last values written to the HP, SP, energy and ailment lines; Update compares them with the
	/// live data and rewrites a line only when its value differs. They start at 0, so a nonzero
	/// value is written on the first check.
	/// </summary>
	private int HPChange = 0;
	private int SPChange = 0;
	private int ENChange = 0;
	private float PoisonChange = 0;
	private float BurnChange = 0;
	private float BlindChange  = 0;
	private float DoomChange = 0;
	public virtual void  Start (){
		Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar> ();
		GameSystem = Camera.main.transform.Find ("GameSystem").GetComponent<GameSystem> ();
		Menu = GameMenu.GetComponent<GameMenu> ();
		// Every lookup follows a fixed child path; renaming a child in the hierarchy makes Find
		// return null and the GetComponent call throw.
		CurrLv = transform.Find ("StatusContainer1").Find ("LblLevel").Find ("CurrLevel").GetComponent<TextMesh> ();
		CurrSouls = transform.Find ("StatusContainer1").Find ("LblCurrSouls").Find ("CurrSouls").GetComponent<TextMesh> ();
		RequiredSouls = transform.Find ("StatusContainer1").Find ("LblRequiredSouls").Find ("RequiredSouls").GetComponent<TextMesh> ();
		LifeLv = transform.Find ("StatusContainer1").Find ("LblLife").Find ("Life").GetComponent<TextMesh> ();
		StaminaLv = transform.Find ("StatusContainer1").Find ("LblStamina").Find ("Stamina").GetComponent<TextMesh> ();
		ResistenceLv = transform.Find ("StatusContainer1").Find ("LblResistence").Find ("Resistence").GetComponent<TextMesh> ();
		StrengthLv = transform.Find ("StatusContainer1").Find ("LblStrength").Find ("Strength").GetComponent<TextMesh> ();
		DexterityLv = transform.Find ("StatusContainer1").Find ("LblDexterity").Find ("Dexterity").GetComponent<TextMesh> ();
		AlchemyLv = transform.Find ("StatusContainer1").Find ("LblAlchemy").Find ("Alchemy").GetComponent<TextMesh> ();
		MaxHP = transform.Find ("StatusContainer2").Find ("LblHP").Find ("HP").GetComponent<TextMesh> ();
		MaxSP = transform.Find ("StatusContainer2").Find ("LblSP").Find ("SP").GetComponent<TextMesh> ();
		MaxEnergy = transform.Find ("StatusContainer2").Find ("LblEN").Find ("EN").GetComponent<TextMesh> ();
		ItemDiscovery = transform.Find ("StatusContainer2").Find ("LblItemDiscovery").Find ("ItemDiscovery").GetComponent<TextMesh> ();
		AlchemyProficency = transform.Find ("StatusContainer2").Find ("LblAlchemyProficency").Find ("AlchemyProficency").GetComponent<TextMesh> ();
		Attack = transform.Find ("StatusContainer2").Find ("LblAttack").Find ("ATK").GetComponent<TextMesh> ();
		CriticalChance = transform.Find ("StatusContainer2").Find ("LblCriticalChance").Find ("CriticalChance").GetComponent<TextMesh> ();
		CriticalBonusDamage = transform.Find ("StatusContainer2").Find ("LblCriticalBonusDamage").Find ("CriticalBonusDamage").GetComponent<TextMesh> ();
		DmgAbsorb = transform.Find ("StatusContainer2").Find ("LblNeutralDamageAbsorption").Find ("NeutralDamageAbsorption").GetComponent<TextMesh> ();
		FireDmgAbsorb = transform.Find ("StatusContainer2").Find ("LblFireDamageAbsorption").Find ("FireDamageAbsorption").GetComponent<TextMesh> ();
		PoisonResistence = transform.Find ("StatusContainer3").Find ("LblPoisonResistence").Find ("PoisonResistence").GetComponent<TextMesh> ();
		BurnResistence = transform.Find ("StatusContainer3").Find ("LblBurnResistence").Find ("BurnResistence").GetComponent<TextMesh> ();
		BlindResistence = transform.Find ("StatusContainer3").Find ("LblBlindResistence").Find ("BlindResistence").GetComponent<TextMesh> ();
		DoomResistence = transform.Find ("StatusContainer3").Find ("LblDoomResistence").Find ("DoomResistence").GetComponent<TextMesh> ();
		// Title and labels come from GameSystem's text and are set once here, not on each enable.
		Title.GetComponent<TextMesh> ().text = GameSystem.Status;
		// Labels
		for (int i = 0; i < StatusLabels.Length; i++)
			StatusLabels [i].GetComponent<TextMesh> ().text = GameSystem.StatusLabels [i];
	}
	public virtual void  OnEnable (){
		// Values are refilled on each enable, so stats changed while the screen was hidden show up
		// when it opens.
		StartCoroutine (Inizialize ());

	}
	public virtual IEnumerator  Inizialize (){
		// ScreenAdapter places Icons and StatusContainer1 against the left edge and
		// StatusContainer3 against the right, each with the given number.
		ScreenAdapter.LeftAnchor (transform.Find ("Icons"), 2);
		ScreenAdapter.LeftAnchor (transform.Find ("StatusContainer1"), 2.8f);
		ScreenAdapter.RightAnchor (transform.Find ("StatusContainer3"), 2.8f);
		yield return new WaitForEndOfFrame ();
		// Content
		CurrLv.text = Global.GameData.PlayerLV.ToString ();
		CurrSouls.text = Global.GameData.CurrSoulCount.ToString ();
		RequiredSouls.text = Global.GameData.RequiredSouls.ToString ();
		LifeLv.text = Global.GameData.Life.ToString ();
		StaminaLv.text = Global.GameData.Stamina.ToString ();
		ResistenceLv.text = Global.GameData.Resistence.ToString ();
		StrengthLv.text = Global.GameData.Strength.ToString ();
		DexterityLv.text = Global.GameData.Dexterity.ToString ();
		AlchemyLv.text = Global.GameData.Alchemy.ToString ();
		// Pool lines show current/max, for example 45 HP of 60 as "45/60".
		MaxHP.text = Global.GameData.PlayerCurrHP.ToString () + "/" + Global.GameData.PlayerMaxHP.ToString ();
		MaxSP.text = Global.GameData.PlayerCurrSP.ToString () + "/" + Global.GameData.PlayerMaxSP.ToString ();
		// Energy is a float, so it is rounded to the nearest whole number here.
		MaxEnergy.text = Mathf.Round (Global.GameData.PlayerCurrEnergy) + "/" + Global.GameData.PlayerMaxEnergy.ToString ();
		// Base and equipment values are shown side by side rather than summed, for example ATK 12
		// with bonus 5 as "12 + 5".
		Attack.text = Global.GameData.PlayerATK.ToString () + " + " + Global.GameData.EquipAttackBonus.ToString ();
		CriticalChance.text = Global.GameData.PlayerCriticChance.ToString () + "% + " + Global.GameData.EquipCriticChance.ToString () + "%";
		CriticalBonusDamage.text = Global.GameData.PlayerCriticBonus.ToString () + "% + " + Global.GameData.EquipCriticBonusDamage.ToString () + "%";
		DmgAbsorb.text = Global.GameData.PlayerDmgAbsorb.ToString () + "%";
		FireDmgAbsorb.text = Global.GameData.PlayerFireDmgAbsorb.ToString () + "%";
		// Each ailment line shows its Value field over its Resistence field.
		PoisonResistence.text = Global.GameData.PoisonValue.ToString () + "/" + Global.GameData.PoisonResistence.ToString ();
		BurnResistence.text = Global.GameData.BurnValue.ToString () + "/" + Global.GameData.BurnResistence.ToString ();
		BlindResistence.text = Global.GameData.BlindValue.ToString () + "/" + Global.GameData.BlindResistence.ToString ();
		DoomResistence.text = Global.GameData.DoomValue.ToString () + "/" + Global.GameData.DoomResistence.ToString ();
		ItemDiscovery.text = Global.GameData.PlayerItemDiscovery.ToString ();
		// AlchemyProficency is already text, so it is assigned without ToString.
		AlchemyProficency.text = Global.GameData.AlchemyProficency;
	}
	/// <summary>
	/// Hides the screen and sets MainMenu on the game menu's component; called from Update on Back.
	/// </summary>
	public virtual void  Close (){
		// Return to Main Menu
		Menu.MainMenu = true;
		gameObject.SetActive (false);
	}
	public virtual void  Update (){
		// Show Help
		if (!Help.activeSelf) {
			// As elsewhere, && binds before ||: the keyboard key counts only with no joystick, the
			// joystick button always.
			if (Input.GetKeyDown (Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonB)) {
				MenuSoundEffect.SendMessage ("PlayAudio", 6);
				Close ();
			}
			if (Input.GetKeyDown (Global.GameControl.Help) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonX)) {
				Help.SetActive (true);
				MenuSoundEffect.SendMessage ("PlayAudio", 5);
			}
		}
		// Only the current value is watched; the maximum is read again whenever the line is
		// rebuilt.
		if (HPChange != Global.GameData.PlayerCurrHP) {
			MaxHP.text = Global.GameData.PlayerCurrHP.ToString () + "/" + Global.GameData.PlayerMaxHP.ToString ();
			HPChange = Global.GameData.PlayerCurrHP;
		}
		if (SPChange != Global.GameData.PlayerCurrSP) {
			MaxSP.text = Global.GameData.PlayerCurrSP.ToString () + "/" + Global.GameData.PlayerMaxSP.ToString ();
			SPChange = Global.GameData.PlayerCurrSP;
		}
		// ENChange holds the energy truncated to an int, for example 7.6 becomes 7, while the
		// shown text rounds it to 8.
		if (ENChange != Global.GameData.PlayerCurrEnergy) {
			MaxEnergy.text = Math.Round (Global.GameData.PlayerCurrEnergy) + "/" + Global.GameData.PlayerMaxEnergy.ToString ();
			ENChange = (int)Global.GameData.PlayerCurrEnergy;
		}
		
		if (ENChange != Global.GameData.PlayerCurrEnergy) {
			MaxEnergy.text = Mathf.Round (Global.GameData.PlayerCurrEnergy) + "/" + Global.GameData.PlayerMaxEnergy.ToString ();
			ENChange = (int)Global.GameData.PlayerCurrEnergy;
		}
		// Ailment values are rounded for display here; the tracked value keeps its fraction, so
		// any change, however small, rebuilds the line.
		if (PoisonChange != Global.GameData.PoisonValue) {
			PoisonResistence.text = Mathf.Round (Global.GameData.PoisonValue) + "/" + Global.GameData.PoisonResistence.ToString ();
			PoisonChange = Global.GameData.PoisonValue;
		}
		if (BurnChange != Global.GameData.BurnValue) {
			BurnResistence.text = Mathf.Round (Global.GameData.BurnValue) + "/" + Global.GameData.BurnResistence.ToString ();
			BurnChange = Global.GameData.BurnValue;
		}
		if (BlindChange != Global.GameData.BlindValue) {
			BlindResistence.text = Mathf.Round (Global.GameData.BlindValue) + "/" + Global.GameData.BlindResistence.ToString ();
			BlindChange = Global.GameData.BlindValue;
		}
		if (DoomChange != Global.GameData.DoomValue) {
			DoomResistence.text = Mathf.Round (Global.GameData.DoomValue) + "/" + Global.GameData.DoomResistence.ToString ();
			DoomChange = Global.GameData.DoomValue;
		}
	}
}
