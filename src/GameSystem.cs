/*
 * Chooses a display language once at startup from the operating system's language and fills many
 * public text fields with the matching strings, so menus, inventory, equipment, options, illusion,
 * dialog, area and tutorial text can all be read from one component. Awake finds the object named
 * GlobalVar, takes its GlobalVar and Language components, and writes the chosen code into
 * GlobalVar's Language field. It then copies every text field from either the Language component's
 * ENG member or its ITA member. Nothing in this class changes the language after Awake. The sprite
 * and GameObject arrays are never assigned here, so they do not vary with the language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity lists the public fields below in the Inspector, but Awake overwrites every text field at
/// runtime, so any text typed there does not survive entering play mode.
/// </summary>
[Serializable]
public class GameSystem : MonoBehaviour {
	/// <summary>
	/// Set in Awake from the object named GlobalVar; the chosen language code is written into it
	/// before any strings are copied.
	/// </summary>
	private GlobalVar Global;
	/// <summary>
	/// Comes from the same GlobalVar object, and every text field below is read from its ENG or ITA
	/// member. Those members must expose fields with the names and types that Awake reads, or the
	/// class will not compile.
	/// </summary>
	private Language Language;

	/// <summary>
	/// The lists start empty and Awake replaces them whole rather than filling them in place. Until
	/// Awake has run, a reader sees empty lists here.
	/// </summary>
	public List<String> ControlTipLabels = new List<String>();
	/// <summary>
	/// Strings like this one hold only their default or serialized value until Awake assigns the
	/// localized text.
	/// </summary>
	public string SpiritsRetrived;
	
	/// <summary>
	/// Button labels for the main menu and the in-game menu.
	/// </summary>
	public List<String> MainMenuButton = new List<String>();
	public List<String> GameMenuButtonName = new List<String>();
	
	/// <summary>
	/// Credits text, filled from the selected language set like every other list.
	/// </summary>
	public List<String> Credits = new List<String>();
	
	/// <summary>
	/// Single inventory labels, one string each: section headings, column captions, the held-count
	/// caption and the new-item marker.
	/// </summary>
	public string Inventory;
	public string Consumable;
	public string Material;
	public string Key;
	public string Type;
	public string Effect;
	public string NumHeld;
	public string New;
	public string Emporium;
	
	/// <summary>
	/// Awake never touches this array or the sprite arrays below, so they keep their serialized
	/// contents whatever language is chosen.
	/// </summary>
	public GameObject[] Items;
	/// <summary>
	/// Names, descriptions, types and effects come as parallel lists for each of the three
	/// categories. If other code reads them with one shared index, both language sets must keep the
	/// same length and entry order.
	/// </summary>
	public List<String> ItemNames = new List<String>();
	public List<String> MaterialNames = new List<String>();
	public List<String> KeyNames = new List<String>();
	public List<String> ItemDescription = new List<String>();
	public List<String> MaterialDescription = new List<String>();
	public List<String> KeyDescription = new List<String>();
	public List<String> ItemType = new List<String>();
	public List<String> MaterialType = new List<String>();
	public List<String> KeyType = new List<String>();
	
	/// <summary>
	/// Prompt text shown when confirming the use of an item; it is replaced in Awake like the other
	/// lists.
	/// </summary>
	public List<String> ConfirmUseText = new List<String>();
	
	public List<String> ItemEffect = new List<String>();
	public List<String> MaterialEffect = new List<String>();
	public List<String> KeyEffect = new List<String>();
	
	/// <summary>
	/// Sprites for the three categories, with a second set of arrays per category. Like the Items
	/// array, these are not localized.
	/// </summary>
	public Sprite[] ItemIcon;
	public Sprite[] MaterialIcon;
	public Sprite[] KeyIcon;
	public Sprite[] ItemIconDesc;
	public Sprite[] MaterialIconDesc;
	public Sprite[] KeyIconDesc;
	
	/// <summary>
	/// Equipment text. There are three list groups, one each for names, descriptions and skills,
	/// and each group has one list per weapon family, so a family added in one group needs matching
	/// entries in the other two and in both language sets.
	/// </summary>
	public string Equipments;
	public string WeaponsAttributeLabel;
	public List<String> WeaponsName = new List<String>();
	public List<String> WeaponsAttribute = new List<String>();
	public List<String> WeaponsStatus = new List<String>();
	public List<String> WeaponsStatusHelp = new List<String>();
	public List<String> SwordName = new List<String>();
	public List<String> TwinAxeName = new List<String>();
	public List<String> HammerName = new List<String>();
	public List<String> SpearName = new List<String>();
	public List<String> RapierName = new List<String>();
	public List<String> KatanaName = new List<String>();
	public List<String> TwinBladeName = new List<String>();
	public List<String> ScepterMaceName = new List<String>();
	public List<String> ArcaneBookName = new List<String>();
	public List<String> TermoGuntletsName = new List<String>();
	public List<String> SwordDesc = new List<String>();
	public List<String> TwinAxeDesc = new List<String>();
	public List<String> HammerDesc = new List<String>();
	public List<String> SpearDesc = new List<String>();
	public List<String> RapierDesc = new List<String>();
	public List<String> KatanaDesc = new List<String>();
	public List<String> TwinBladeDesc = new List<String>();
	public List<String> ScepterMaceDesc = new List<String>();
	public List<String> ArcaneBookDesc = new List<String>();
	public List<String> TermoGuntletsDesc = new List<String>();
	public List<String> SwordSkill = new List<String>();
	public List<String> TwinAxeSkill = new List<String>();
	public List<String> HammerSkill = new List<String>();
	public List<String> SpearSkill = new List<String>();
	public List<String> RapierSkill = new List<String>();
	public List<String> KatanaSkill = new List<String>();
	public List<String> TwinBladeSkill = new List<String>();
	public List<String> ScepterMaceSkill = new List<String>();
	public List<String> ArcaneBookSkill = new List<String>();
	public List<String> TermoGuntletsSkill = new List<String>();
	
	/// <summary>
	/// Status screen caption, labels and help text.
	/// </summary>
	public string Status;
	public List<String> StatusLabels = new List<String>();
	public List<String> StatusHelp = new List<String>();
	
	/// <summary>
	/// Options screen text, covering display mode, input mapping, joypad connection state,
	/// key-press prompts and quality levels. BonfireButtonsName sits in this group and is copied
	/// alongside the options text.
	/// </summary>
	public string Options;
	public List<String> OptionsButton = new List<String>();
	public string ScreenResolution;
	public string Fullscreen;
	public string Windowed;
	public string KeyboardMapping;
	public string GameControl;
	public string MenuControl;
	public List<String> KeyboardControlName = new List<String>();
	public string JoypadMapping;
	public string Connected;
	public string Disconnected;
	public string KeyboardPressKey;
	public string JoypadPressKey;
	public string JoypadMoveAxis;
	public List<String> Quality = new List<String>();
	public List<String> BonfireButtonsName = new List<String>();
	
	/// <summary>
	/// Level-up screen caption and labels, plus descriptions of each status entry.
	/// </summary>
	public string LevelUp;
	public List<String> LevelUpLabels = new List<String>();
	public List<String> StatusDescription = new List<String>();
	
	/// <summary>
	/// Captions for the alchemy screen.
	/// </summary>
	public string Alchemy;
	public string Ingredients;
	public string HeldRequired;
	
	/// <summary>
	/// Illusion screen text. Each illusion has five skill slots, and each slot has its own name
	/// list and description list.
	/// </summary>
	public string Illusions;
	public List<String> IllusionLabels = new List<String>();
	public List<String> IllusionHelp = new List<String>();
	public List<String> IllusionName = new List<String>();
	public List<String> IllusionGrowthType = new List<String>();
	public List<String> IllusionSkill1Name = new List<String>();
	public List<String> IllusionSkill2Name = new List<String>();
	public List<String> IllusionSkill3Name = new List<String>();
	public List<String> IllusionSkill4Name = new List<String>();
	public List<String> IllusionSkill5Name = new List<String>();
	public List<String> IllusionSkill1Desc = new List<String>();
	public List<String> IllusionSkill2Desc = new List<String>();
	public List<String> IllusionSkill3Desc = new List<String>();
	public List<String> IllusionSkill4Desc = new List<String>();
	public List<String> IllusionSkill5Desc = new List<String>();
	/// <summary>
	/// Single caption string, assigned in Awake after the illusion lists.
	/// </summary>
	public string Required;
	
	/// <summary>
	/// Confirmation prompts, NPC names and the numbered dialog lists for each character. Each
	/// numbered list is a separate field and must be added to both language blocks in Awake.
	/// </summary>
	public List<String> ConfirmDialog = new List<String>();
	public List<String> NpcNames = new List<String>();
	public List<String> VladDialog1 = new List<String>();
	public List<String> VladDialog2 = new List<String>();
	public List<String> VladDialog3 = new List<String>();
	public List<String> EdgarDialog1 = new List<String>();
	public List<String> EdgarDialog2 = new List<String>();
	public List<String> EdgarDialog3 = new List<String>();
	public List<String> EdgarDialog4 = new List<String>();
	public List<String> EdgarDialog5 = new List<String>();
	public List<String> EdgarDialog6 = new List<String>();
	public List<String> GluttonDialog1 = new List<String>();
	
	/// <summary>
	/// Area, sub-area and boss names, defeat messages and ten separate tutorial text lists.
	/// </summary>
	public List<String> AreaNames = new List<String>();
	public List<String> SubAreaNames = new List<String>();
	public List<String> BossNames = new List<String>();
	public List<String> BossDefeated = new List<String>();
	public string PlayerDefeated;
	public List<String> Tutorial1Text = new List<String>();
	public List<String> Tutorial2Text = new List<String>();
	public List<String> Tutorial3Text = new List<String>();
	public List<String> Tutorial4Text = new List<String>();
	public List<String> Tutorial5Text = new List<String>();
	public List<String> Tutorial6Text = new List<String>();
	public List<String> Tutorial7Text = new List<String>();
	public List<String> Tutorial8Text = new List<String>();
	public List<String> Tutorial9Text = new List<String>();
	public List<String> Tutorial10Text = new List<String>();

	/// <summary>
	/// Messages specific to the demo build.
	/// </summary>
	public List<String> DemoWarning = new List<String>();
	public List<String> DemoEnd = new List<String>();

	/// <summary>
	/// Warning text about save-data overwrite, the last field assigned in each language block.
	/// </summary>
	public string DataOverwrite;

	/// <summary>
	/// Builds all localized text in one pass. It is virtual, so a subclass that overrides it must
	/// call base.Awake or every text field keeps its default. Unity does not order Awake calls
	/// across objects by default, so code that reads these fields from its own Awake may still see
	/// empty lists.
	/// </summary>
	public virtual void Awake () {
		// GameObject.Find returns null when no active object has that name, and calling
		// GetComponent on that null result throws. If the component itself is missing,
		// GetComponent returns null and the first use below throws.
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Language = GameObject.Find("GlobalVar").GetComponent<Language>();
		
		// Any value already stored in Global.Language is overwritten here. For example, a system
		// reporting SystemLanguage.Italian gives "ITA", while German, French or any other language
		// gives "ENG". The player therefore gets no language choice through this path.
		if(Application.systemLanguage == SystemLanguage.Italian) Global.Language = "ITA";
	    else Global.Language = "ENG";

		// The two language blocks are separate if statements rather than an if/else. Because the
		// code was set to "ENG" or "ITA" just above, one of them is expected to run. Both blocks
		// assign the same fields, so a field added to only one block keeps its empty default in
		// the other language.
		if(Global.Language == "ENG") {
			MainMenuButton = Language.ENG.MainMenuButton;
			ControlTipLabels = Language.ENG.ControlTipLabels;
			SpiritsRetrived = Language.ENG.SpiritsRetrived;
			GameMenuButtonName = Language.ENG.GameMenuButtonName;
			// Credits are copied together with the menu text, before the inventory section.
			Credits = Language.ENG.Credits;

			Inventory = Language.ENG.Inventory;
			Consumable = Language.ENG.Consumable;
			Material = Language.ENG.Material;
			Key = Language.ENG.Key;
			Type = Language.ENG.Type;
			Effect = Language.ENG.Effect;
			NumHeld = Language.ENG.NumHeld;
			New = Language.ENG.New;
			Emporium = Language.ENG.Emporium;
			// The parallel item, material and key lists are taken as a set here, so their lengths
			// and order follow whatever the ENG set provides.
			ItemNames = Language.ENG.ItemNames;
			MaterialNames = Language.ENG.MaterialNames;
			KeyNames = Language.ENG.KeyNames;
			// The source members for descriptions are named ItemDesc, MaterialDesc and KeyDesc,
			// which differ from the local field names.
			ItemDescription = Language.ENG.ItemDesc;
			MaterialDescription = Language.ENG.MaterialDesc;
			KeyDescription = Language.ENG.KeyDesc;
			ItemType = Language.ENG.ItemType;
			MaterialType = Language.ENG.MaterialType;
			KeyType = Language.ENG.KeyType;
			ItemEffect = Language.ENG.ItemEffect;
			MaterialEffect = Language.ENG.MaterialEffect;
			KeyEffect = Language.ENG.KeyEffect;
			ConfirmUseText = Language.ENG.ConfirmUseText;
			
			// Equipment captions come first, then the names, descriptions and skills for each
			// weapon family, in the same family order in all three groups.
			Equipments = Language.ENG.Equipments;
			WeaponsName = Language.ENG.WeaponsName;
			WeaponsAttributeLabel = Language.ENG.WeaponsAttributeLabel;
			WeaponsAttribute = Language.ENG.WeaponsAttribute;
			WeaponsStatus = Language.ENG.WeaponsStatus;
			WeaponsStatusHelp = Language.ENG.WeaponsStatusHelp;
			SwordName = Language.ENG.SwordName;
			TwinAxeName = Language.ENG.TwinAxeName;
			HammerName = Language.ENG.HammerName;
			SpearName = Language.ENG.SpearName;
			RapierName = Language.ENG.RapierName;
			KatanaName = Language.ENG.KatanaName;
			TwinBladeName = Language.ENG.TwinBladeName;
			ScepterMaceName = Language.ENG.ScepterMaceName;
			ArcaneBookName = Language.ENG.ArcaneBookName;
			TermoGuntletsName = Language.ENG.TermoGuntletsName;
			SwordDesc = Language.ENG.SwordDesc;
			TwinAxeDesc = Language.ENG.TwinAxeDesc;
			HammerDesc = Language.ENG.HammerDesc;
			SpearDesc = Language.ENG.SpearDesc;
			RapierDesc = Language.ENG.RapierDesc;
			KatanaDesc = Language.ENG.KatanaDesc;
			TwinBladeDesc = Language.ENG.TwinBladeDesc;
			ScepterMaceDesc = Language.ENG.ScepterMaceDesc;
			ArcaneBookDesc = Language.ENG.ArcaneBookDesc;
			TermoGuntletsDesc = Language.ENG.TermoGuntletsDesc;
			SwordSkill = Language.ENG.SwordSkill;
			TwinAxeSkill = Language.ENG.TwinAxeSkill;
			HammerSkill = Language.ENG.HammerSkill;
			SpearSkill = Language.ENG.SpearSkill;
			RapierSkill = Language.ENG.RapierSkill;
			KatanaSkill = Language.ENG.KatanaSkill;
			TwinBladeSkill = Language.ENG.TwinBladeSkill;
			ScepterMaceSkill = Language.ENG.ScepterMaceSkill;
			ArcaneBookSkill = Language.ENG.ArcaneBookSkill;
			TermoGuntletsSkill = Language.ENG.TermoGuntletsSkill;

			// Status text, followed by the options section.
			Status = Language.ENG.Status;
			StatusLabels = Language.ENG.StatusLabels;
			StatusHelp = Language.ENG.StatusHelp;
			
			Options = Language.ENG.Options;
			OptionsButton = Language.ENG.OptionsButton;
			ScreenResolution = Language.ENG.ScreenResolution;
			Fullscreen = Language.ENG.Fullscreen;
			Windowed = Language.ENG.Windowed;
			KeyboardMapping = Language.ENG.KeyboardMapping;
			GameControl = Language.ENG.GameControl;
			MenuControl = Language.ENG.MenuControl;
			KeyboardControlName = Language.ENG.KeyboardControlName;
			JoypadMapping = Language.ENG.JoypadMapping;
			Connected = Language.ENG.Connected;
			Disconnected = Language.ENG.Disconnected;
			KeyboardPressKey = Language.ENG.KeyboardPressKey;
			JoypadPressKey = Language.ENG.JoypadPressKey;
			JoypadMoveAxis = Language.ENG.JoypadMoveAxis;
			// Quality level labels, then the bonfire button names, which are copied with the
			// options text.
			Quality = Language.ENG.Quality;
			BonfireButtonsName = Language.ENG.BonfireButtonsName;

			// Level-up labels and the status descriptions.
			LevelUp = Language.ENG.LevelUp;
			LevelUpLabels = Language.ENG.LevelUpLabels;
			StatusDescription = Language.ENG.StatusDescription;
			
			Alchemy = Language.ENG.Alchemy;
			Ingredients = Language.ENG.Ingredients;
			HeldRequired = Language.ENG.HeldRequired;
			
			// Illusion text: labels, help, names, growth types, then the five skill-name lists and
			// the five skill-description lists in slot order.
			Illusions = Language.ENG.Illusions;
			IllusionLabels = Language.ENG.IllusionLabels;
			IllusionHelp = Language.ENG.IllusionHelp;
			IllusionName = Language.ENG.IllusionName;
			IllusionGrowthType = Language.ENG.IllusionGrowthType;
			IllusionSkill1Name = Language.ENG.IllusionSkill1Name;
			IllusionSkill2Name = Language.ENG.IllusionSkill2Name;
			IllusionSkill3Name = Language.ENG.IllusionSkill3Name;
			IllusionSkill4Name = Language.ENG.IllusionSkill4Name;
			IllusionSkill5Name = Language.ENG.IllusionSkill5Name;
			IllusionSkill1Desc = Language.ENG.IllusionSkill1Desc;
			IllusionSkill2Desc = Language.ENG.IllusionSkill2Desc;
			IllusionSkill3Desc = Language.ENG.IllusionSkill3Desc;
			IllusionSkill4Desc = Language.ENG.IllusionSkill4Desc;
			IllusionSkill5Desc = Language.ENG.IllusionSkill5Desc;
			Required = Language.ENG.Required;
			
			// Dialog prompts, NPC names and each character's numbered dialog lists.
			ConfirmDialog = Language.ENG.ConfirmDialog;
			NpcNames = Language.ENG.NpcNames;
			VladDialog1 = Language.ENG.VladDialog1;
			VladDialog2 = Language.ENG.VladDialog2;
			VladDialog3 = Language.ENG.VladDialog3;
			EdgarDialog1 = Language.ENG.EdgarDialog1;
			EdgarDialog2 = Language.ENG.EdgarDialog2;
			EdgarDialog3 = Language.ENG.EdgarDialog3;
			EdgarDialog4 = Language.ENG.EdgarDialog4;
			EdgarDialog5 = Language.ENG.EdgarDialog5;
			EdgarDialog6 = Language.ENG.EdgarDialog6;
			GluttonDialog1 = Language.ENG.GluttonDialog1;
			
			// In the ENG block the area names are copied here, together with the other world text.
			AreaNames = Language.ENG.AreaNames;
			SubAreaNames = Language.ENG.SubAreaNames;
			BossNames = Language.ENG.BossNames;
			BossDefeated = Language.ENG.BossDefeated;
			PlayerDefeated = Language.ENG.PlayerDefeated;
			// The ten tutorial lists are each copied by name; a new tutorial needs its own field,
			// a line here and a line in the ITA block.
			Tutorial1Text = Language.ENG.Tutorial1Text;
			Tutorial2Text = Language.ENG.Tutorial2Text;
			Tutorial3Text = Language.ENG.Tutorial3Text;
			Tutorial4Text = Language.ENG.Tutorial4Text;
			Tutorial5Text = Language.ENG.Tutorial5Text;
			Tutorial6Text = Language.ENG.Tutorial6Text;
			Tutorial7Text = Language.ENG.Tutorial7Text;
			Tutorial8Text = Language.ENG.Tutorial8Text;
			Tutorial9Text = Language.ENG.Tutorial9Text;
			Tutorial10Text = Language.ENG.Tutorial10Text;

			// Demo messages and the overwrite warning finish the ENG block.
			DemoWarning = Language.ENG.DemoWarning;
			DemoEnd = Language.ENG.DemoEnd;
			DataOverwrite = Language.ENG.DataOverwrite;
		}
		// Italian text. It mirrors the ENG block field for field, with the same left-hand fields
		// and the ITA member as the source.
		if(Global.Language == "ITA") {
			MainMenuButton = Language.ITA.MainMenuButton;
			ControlTipLabels = Language.ITA.ControlTipLabels;
			SpiritsRetrived = Language.ITA.SpiritsRetrived;
			GameMenuButtonName = Language.ITA.GameMenuButtonName;
			Credits = Language.ITA.Credits;

			Inventory = Language.ITA.Inventory;
			Consumable = Language.ITA.Consumable;
			Material = Language.ITA.Material;
			Key = Language.ITA.Key;
			Type = Language.ITA.Type;
			Effect = Language.ITA.Effect;
			NumHeld = Language.ITA.NumHeld;
			New = Language.ITA.New;
			Emporium = Language.ITA.Emporium;
			ItemNames = Language.ITA.ItemNames;
			MaterialNames = Language.ITA.MaterialNames;
			KeyNames = Language.ITA.KeyNames;
			// As in the ENG block, descriptions come from ItemDesc, MaterialDesc and KeyDesc.
			ItemDescription = Language.ITA.ItemDesc;
			MaterialDescription = Language.ITA.MaterialDesc;
			KeyDescription = Language.ITA.KeyDesc;
			ItemType = Language.ITA.ItemType;
			MaterialType = Language.ITA.MaterialType;
			KeyType = Language.ITA.KeyType;
			ItemEffect = Language.ITA.ItemEffect;
			MaterialEffect = Language.ITA.MaterialEffect;
			KeyEffect = Language.ITA.KeyEffect;
			ConfirmUseText = Language.ITA.ConfirmUseText;
			
			// Equipment text for the Italian set, in the same family order as the ENG block.
			Equipments = Language.ITA.Equipments;
			WeaponsName = Language.ITA.WeaponsName;
			WeaponsAttributeLabel = Language.ITA.WeaponsAttributeLabel;
			WeaponsAttribute = Language.ITA.WeaponsAttribute;
			WeaponsStatus = Language.ITA.WeaponsStatus;
			WeaponsStatusHelp = Language.ITA.WeaponsStatusHelp;
			SwordName = Language.ITA.SwordName;
			TwinAxeName = Language.ITA.TwinAxeName;
			HammerName = Language.ITA.HammerName;
			SpearName = Language.ITA.SpearName;
			RapierName = Language.ITA.RapierName;
			KatanaName = Language.ITA.KatanaName;
			TwinBladeName = Language.ITA.TwinBladeName;
			ScepterMaceName = Language.ITA.ScepterMaceName;
			ArcaneBookName = Language.ITA.ArcaneBookName;
			TermoGuntletsName = Language.ITA.TermoGuntletsName;
			SwordDesc = Language.ITA.SwordDesc;
			TwinAxeDesc = Language.ITA.TwinAxeDesc;
			HammerDesc = Language.ITA.HammerDesc;
			SpearDesc = Language.ITA.SpearDesc;
			RapierDesc = Language.ITA.RapierDesc;
			KatanaDesc = Language.ITA.KatanaDesc;
			TwinBladeDesc = Language.ITA.TwinBladeDesc;
			ScepterMaceDesc = Language.ITA.ScepterMaceDesc;
			ArcaneBookDesc = Language.ITA.ArcaneBookDesc;
			TermoGuntletsDesc = Language.ITA.TermoGuntletsDesc;
			SwordSkill = Language.ITA.SwordSkill;
			TwinAxeSkill = Language.ITA.TwinAxeSkill;
			HammerSkill = Language.ITA.HammerSkill;
			SpearSkill = Language.ITA.SpearSkill;
			RapierSkill = Language.ITA.RapierSkill;
			KatanaSkill = Language.ITA.KatanaSkill;
			TwinBladeSkill = Language.ITA.TwinBladeSkill;
			ScepterMaceSkill = Language.ITA.ScepterMaceSkill;
			ArcaneBookSkill = Language.ITA.ArcaneBookSkill;
			TermoGuntletsSkill = Language.ITA.TermoGuntletsSkill;

			// Italian status text and options text.
			Status = Language.ITA.Status;
			StatusLabels = Language.ITA.StatusLabels;
			StatusHelp = Language.ITA.StatusHelp;
			
			Options = Language.ITA.Options;
			OptionsButton = Language.ITA.OptionsButton;
			ScreenResolution = Language.ITA.ScreenResolution;
			Fullscreen = Language.ITA.Fullscreen;
			Windowed = Language.ITA.Windowed;
			KeyboardMapping = Language.ITA.KeyboardMapping;
			GameControl = Language.ITA.GameControl;
			MenuControl = Language.ITA.MenuControl;
			KeyboardControlName = Language.ITA.KeyboardControlName;
			JoypadMapping = Language.ITA.JoypadMapping;
			Connected = Language.ITA.Connected;
			Disconnected = Language.ITA.Disconnected;
			KeyboardPressKey = Language.ITA.KeyboardPressKey;
			JoypadPressKey = Language.ITA.JoypadPressKey;
			JoypadMoveAxis = Language.ITA.JoypadMoveAxis;
			Quality = Language.ITA.Quality;
			AreaNames = Language.ITA.AreaNames;
			BonfireButtonsName = Language.ITA.BonfireButtonsName;

			// Italian level-up text.
			LevelUp = Language.ITA.LevelUp;
			LevelUpLabels = Language.ITA.LevelUpLabels;
			StatusDescription = Language.ITA.StatusDescription;
			
			Alchemy = Language.ITA.Alchemy;
			Ingredients = Language.ITA.Ingredients;
			HeldRequired = Language.ITA.HeldRequired;
			
			// Italian illusion text, with the five skill slots in the same order as the ENG block.
			Illusions = Language.ITA.Illusions;
			IllusionLabels = Language.ITA.IllusionLabels;
			IllusionHelp = Language.ITA.IllusionHelp;
			IllusionName = Language.ITA.IllusionName;
			IllusionGrowthType = Language.ITA.IllusionGrowthType;
			IllusionSkill1Name = Language.ITA.IllusionSkill1Name;
			IllusionSkill2Name = Language.ITA.IllusionSkill2Name;
			IllusionSkill3Name = Language.ITA.IllusionSkill3Name;
			IllusionSkill4Name = Language.ITA.IllusionSkill4Name;
			IllusionSkill5Name = Language.ITA.IllusionSkill5Name;
			IllusionSkill1Desc = Language.ITA.IllusionSkill1Desc;
			IllusionSkill2Desc = Language.ITA.IllusionSkill2Desc;
			IllusionSkill3Desc = Language.ITA.IllusionSkill3Desc;
			IllusionSkill4Desc = Language.ITA.IllusionSkill4Desc;
			IllusionSkill5Desc = Language.ITA.IllusionSkill5Desc;
			Required = Language.ITA.Required;
			
			// Italian dialog prompts, NPC names and character dialog lists.
			ConfirmDialog = Language.ITA.ConfirmDialog;
			NpcNames = Language.ITA.NpcNames;
			VladDialog1 = Language.ITA.VladDialog1;
			VladDialog2 = Language.ITA.VladDialog2;
			VladDialog3 = Language.ITA.VladDialog3;
			EdgarDialog1 = Language.ITA.EdgarDialog1;
			EdgarDialog2 = Language.ITA.EdgarDialog2;
			EdgarDialog3 = Language.ITA.EdgarDialog3;
			EdgarDialog4 = Language.ITA.EdgarDialog4;
			EdgarDialog5 = Language.ITA.EdgarDialog5;
			EdgarDialog6 = Language.ITA.EdgarDialog6;
			GluttonDialog1 = Language.ITA.GluttonDialog1;
			
			// Italian world text: area, sub-area and boss names, defeat messages, then the
			// tutorial lists.
			AreaNames = Language.ITA.AreaNames;
			SubAreaNames = Language.ITA.SubAreaNames;
			BossNames = Language.ITA.BossNames;
			BossDefeated = Language.ITA.BossDefeated;
			PlayerDefeated = Language.ITA.PlayerDefeated;
			Tutorial1Text = Language.ITA.Tutorial1Text;
			Tutorial2Text = Language.ITA.Tutorial2Text;
			Tutorial3Text = Language.ITA.Tutorial3Text;
			Tutorial4Text = Language.ITA.Tutorial4Text;
			Tutorial5Text = Language.ITA.Tutorial5Text;
			Tutorial6Text = Language.ITA.Tutorial6Text;
			Tutorial7Text = Language.ITA.Tutorial7Text;
			Tutorial8Text = Language.ITA.Tutorial8Text;
			Tutorial9Text = Language.ITA.Tutorial9Text;
			Tutorial10Text = Language.ITA.Tutorial10Text;

			// Italian demo messages and overwrite warning. After this, the language and every text
			// field stay fixed for the life of this component.
			DemoWarning = Language.ITA.DemoWarning;
			DemoEnd = Language.ITA.DemoEnd;
			DataOverwrite = Language.ITA.DataOverwrite;
		}
	}
}
