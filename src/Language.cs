/*
 * Holds one language's text as plain serializable fields in ITA, and a Language component that
 * carries an ENG and an ITA instance side by side. Because ITA is marked Serializable and Language
 * derives from MonoBehaviour, Unity serializes the nested instances with the component. Their
 * strings and lists are therefore filled in the inspector and stored with the scene or prefab
 * rather than set in code. ITA has no methods; readers pick a field by name and, for lists, an
 * entry by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Without this attribute Unity would not serialize ITA as a nested field of Language, and its
/// values would neither show in the inspector nor persist.
/// </summary>
[System.Serializable]
public class ITA
{
    /// <summary>
    /// Every list is created inline, so a freshly constructed ITA holds empty lists rather than
    /// null; reading an entry by index still requires that many entries to have been filled in.
    /// </summary>
    public List<string> MainMenuButton = new List<string>();
    public List<string> ControlTipLabels = new List<string>();
    /// <summary>
    /// Single strings hold one label each; lists hold a series of labels that callers select by
    /// position.
    /// </summary>
    public string SpiritsRetrived;
    public List<string> GameMenuButtonName = new List<string>();
    
    // Other
    
    public List<string> Credits = new List<string>();
    
    // Objects Pickup
    
    public string Inventory;
    public string Consumable;
    public string Material;
    public string Key;
    public string NumHeld;
    public string Type;
    public string Effect;
    public string New;
    public string Emporium;
    /// <summary>
    /// Nothing in code ties the lengths or order of ItemNames, ItemDesc, ItemType and ItemEffect
    /// together; the same holds for the Material and Key groups, so keeping them aligned is up to
    /// whoever fills them.
    /// </summary>
    public List<string> ItemNames = new List<string>();
    public List<string> MaterialNames = new List<string>();
    public List<string> KeyNames = new List<string>();
    public List<string> ItemDesc = new List<string>();
    public List<string> MaterialDesc = new List<string>();
    public List<string> KeyDesc = new List<string>();
    public List<string> ItemType = new List<string>();
    public List<string> MaterialType = new List<string>();
    public List<string> KeyType = new List<string>();
    public List<string> ItemEffect = new List<string>();
    public List<string> MaterialEffect = new List<string>();
    public List<string> KeyEffect = new List<string>();
    public List<string> ConfirmUseText = new List<string>();
    
    // Weapons
    
    public string Equipments;
    public string WeaponsAttributeLabel;
    public List<string> WeaponsName = new List<string>();
    public List<string> WeaponsAttribute = new List<string>();
    public List<string> WeaponsStatus = new List<string>();
    public List<string> WeaponsStatusHelp = new List<string>();
    
    /// <summary>
    /// The Name, Desc and Skill groups each list the same ten weapon kinds in the same order, one
    /// list per kind.
    /// </summary>
    public List<string> SwordName = new List<string>();
    public List<string> TwinAxeName = new List<string>();
    public List<string> HammerName = new List<string>();
    public List<string> SpearName = new List<string>();
    public List<string> RapierName = new List<string>();
    public List<string> KatanaName = new List<string>();
    public List<string> TwinBladeName = new List<string>();
    public List<string> ScepterMaceName = new List<string>();
    public List<string> ArcaneBookName = new List<string>();
    public List<string> TermoGuntletsName = new List<string>();
    
    public List<string> SwordDesc = new List<string>();
    public List<string> TwinAxeDesc = new List<string>();
    public List<string> HammerDesc = new List<string>();
    public List<string> SpearDesc = new List<string>();
    public List<string> RapierDesc = new List<string>();
    public List<string> KatanaDesc = new List<string>();
    public List<string> TwinBladeDesc = new List<string>();
    public List<string> ScepterMaceDesc = new List<string>();
    public List<string> ArcaneBookDesc = new List<string>();
    public List<string> TermoGuntletsDesc = new List<string>();
    
    public List<string> SwordSkill = new List<string>();
    public List<string> TwinAxeSkill = new List<string>();
    public List<string> HammerSkill = new List<string>();
    public List<string> SpearSkill = new List<string>();
    public List<string> RapierSkill = new List<string>();
    public List<string> KatanaSkill = new List<string>();
    public List<string> TwinBladeSkill = new List<string>();
    public List<string> ScepterMaceSkill = new List<string>();
    public List<string> ArcaneBookSkill = new List<string>();
    public List<string> TermoGuntletsSkill = new List<string>();
    
    // Status
    
    public string Status;
    public List<string> StatusLabels = new List<string>();
    public List<string> StatusHelp = new List<string>();
    
    // Options
    
    public string Options;
    public List<string> OptionsButton = new List<string>();
    public string ScreenResolution;
    public string Fullscreen;
    public string Windowed;
    public string KeyboardMapping;
    public string GameControl;
    public string MenuControl;
    public List<string> KeyboardControlName = new List<string>();
    public string JoypadMapping;
    public string Connected;
    public string Disconnected;
    public string KeyboardPressKey;
    public string JoypadPressKey;
    public string JoypadMoveAxis;
    public List<string> Quality = new List<string>();
    
    // Bonfire
    
    public List<string> BonfireButtonsName = new List<string>();
    
    public string LevelUp;
    public List<string> LevelUpLabels = new List<string>();
    public List<string> StatusDescription = new List<string>();
    
    // Respec
    
    public string Alchemy;
    public string Ingredients;
    public string HeldRequired;
    
    // Illusions
    
    public string Illusions;
    public List<string> IllusionLabels = new List<string>();
    public List<string> IllusionHelp = new List<string>();
    public List<string> IllusionName = new List<string>();
    public List<string> IllusionGrowthType = new List<string>();
    /// <summary>
    /// Five numbered name lists and five description lists, one of each per skill slot; Unity does
    /// not serialize a list of lists, so each slot has its own field.
    /// </summary>
    public List<string> IllusionSkill1Name = new List<string>();
    public List<string> IllusionSkill2Name = new List<string>();
    public List<string> IllusionSkill3Name = new List<string>();
    public List<string> IllusionSkill4Name = new List<string>();
    public List<string> IllusionSkill5Name = new List<string>();
    public List<string> IllusionSkill1Desc = new List<string>();
    public List<string> IllusionSkill2Desc = new List<string>();
    public List<string> IllusionSkill3Desc = new List<string>();
    public List<string> IllusionSkill4Desc = new List<string>();
    public List<string> IllusionSkill5Desc = new List<string>();
    public string Required;
    
    // Dialog
    
    public List<string> ConfirmDialog = new List<string>();
    public List<string> NpcNames = new List<string>();
    /// <summary>
    /// Each numbered dialog field is its own list of lines; nothing in code links one of these
    /// lists to an entry in NpcNames.
    /// </summary>
    public List<string> VladDialog1 = new List<string>();
    public List<string> VladDialog2 = new List<string>();
    public List<string> VladDialog3 = new List<string>();
    public List<string> EdgarDialog1 = new List<string>();
    public List<string> EdgarDialog2 = new List<string>();
    public List<string> EdgarDialog3 = new List<string>();
    public List<string> EdgarDialog4 = new List<string>();
    public List<string> EdgarDialog5 = new List<string>();
    public List<string> EdgarDialog6 = new List<string>();
    public List<string> GluttonDialog1 = new List<string>();
    
    public List<string> AreaNames = new List<string>();
    public List<string> SubAreaNames = new List<string>();
    
    // Boss
    
    public List<string> BossNames = new List<string>();
    public List<string> BossDefeated = new List<string>();
    public string PlayerDefeated;
    
    // Tutorial
    
    public List<string> Tutorial1Text = new List<string>();
    public List<string> Tutorial2Text = new List<string>();
    public List<string> Tutorial3Text = new List<string>();
    public List<string> Tutorial4Text = new List<string>();
    public List<string> Tutorial5Text = new List<string>();
    public List<string> Tutorial6Text = new List<string>();
    public List<string> Tutorial7Text = new List<string>();
    public List<string> Tutorial8Text = new List<string>();
    public List<string> Tutorial9Text = new List<string>();
    public List<string> Tutorial10Text = new List<string>();
    
    // Final
    
    public List<string> DemoWarning = new List<string>();
    public List<string> DemoEnd = new List<string>();
    
    public string DataOverwrite;
}

[System.Serializable]
public class Language : MonoBehaviour
{
	/// <summary>
	/// Both languages are constructed inline, so the component starts with non-null ENG and ITA
	/// objects before any values are deserialized into them; each field name equals its type name,
	/// which C# allows.
	/// </summary>
	public ENG ENG = new ENG();
	public ITA ITA = new ITA();
}
