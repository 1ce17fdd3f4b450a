/*
 * Holds a set of game text as plain public fields: single strings for one-off labels and headings,
 * and List<string> fields for groups of entries such as menu buttons, item, weapon and skill
 * texts, dialogue and tutorial pages. The type has no logic beyond its constructor, which gives
 * every list field an empty list and leaves every string field null. Nothing here ties the lists
 * to one another, so any index alignment between them is kept only by whatever fills them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// [Serializable] marks the type for serializers that require it. All of its data lives in public
/// fields, so a serializer that maps data by field name would leave a renamed field unfilled;
/// renaming one of these is a data change, not just a code change.
/// </summary>
[Serializable]
public class ENG  {
	//言語　主選單
	public List<string> MainMenuButton;

	/// <summary>
	/// Like every List&lt;string&gt; here, this starts as an empty list from the constructor. Count
	/// is 0 until something adds entries, and reading any index before then throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public List<string> ControlTipLabels;

	/// <summary>
	/// Plain string fields such as this one are not set by the constructor and stay null until
	/// assigned; the name is used as it stands.
	/// </summary>
	public string SpiritsRetrived;

	//言語　遊戲主選單　選項按鈕
	public List<string> GameMenuButtonName;

	/// <summary>
	/// A list, unlike the single-string labels around it, so it can hold any number of entries in
	/// whatever order the filler gives them.
	/// </summary>
	public List<string> Credits;

	//言語　物品欄
	public string Inventory;
	/// <summary>
	/// The labels from here down to New are single strings, each left null by the constructor.
	/// </summary>
	public string Consumable;
	public string Material;
	public string Key;
	public string NumHeld;
	public string Type;
	public string Effect;
	public string New;

	/// <summary>
	/// A standalone string with no list counterpart, also null until set.
	/// </summary>
	public string Emporium;

	//言語　道具

	public List<string> ItemNames;

	/// <summary>
	/// Name, description, type and effect text each come as three lists, one per category (item,
	/// material, key), making twelve lists in all; nothing in this class keeps their lengths or
	/// orders in step.
	/// </summary>
	public List<string> MaterialNames;

	public List<string> KeyNames;

	/// <summary>
	/// No code here links an entry in this list to one in the name lists; if readers pair them by
	/// index, both must be filled in the same order.
	/// </summary>
	public List<string> ItemDesc;

	public List<string> MaterialDesc;

	public List<string> KeyDesc;

	/// <summary>
	/// Type text, split into the same three categories as the names and descriptions.
	/// </summary>
	public List<string> ItemType;

	public List<string> MaterialType;

	public List<string> KeyType;

	/// <summary>
	/// Effect text closes the four-part set of per-category lists.
	/// </summary>
	public List<string> ItemEffect;

	public List<string> MaterialEffect;

	public List<string> KeyEffect;

	/// <summary>
	/// Separate from the per-category lists; the constructor gives it its own empty list.
	/// </summary>
	public List<string> ConfirmUseText;

	//言語　裝備欄
	public string Equipments;
	/// <summary>
	/// Equipments and this label are single strings, null until assigned.
	/// </summary>
	public string WeaponsAttributeLabel;

	//言語　Status

	//萬能兵器的屬性和狀態

	public List<string> WeaponsName;

	/// <summary>
	/// WeaponsAttribute, WeaponsStatus and WeaponsStatusHelp are independent lists; a help entry
	/// lines up with a status entry only if both are filled in the same order.
	/// </summary>
	public List<string> WeaponsAttribute;

	public List<string> WeaponsStatus;

	public List<string> WeaponsStatusHelp;

	//劍

	public List<string> SwordName;

	//雙斧

	public List<string> TwinAxeName;

	//錘

	public List<string> HammerName;

	//長槍

	public List<string> SpearName;

	//細劍

	public List<string> RapierName;

	//太刀

	public List<string> KatanaName;

	//雙刃

	public List<string> TwinBladeName;

	//權杖和槌

	public List<string> ScepterMaceName;

	//魔法書

	public List<string> ArcaneBookName;

	//拳套

	public List<string> TermoGuntletsName;

	//武器介紹

	public List<string> SwordDesc;

	/// <summary>
	/// Descriptions for the same ten weapon kinds as the name lists above, declared in the same
	/// order; each is its own list and may hold a different count.
	/// </summary>
	public List<string> TwinAxeDesc;

	public List<string> HammerDesc;

	public List<string> SpearDesc;

	public List<string> RapierDesc;

	public List<string> KatanaDesc;

	public List<string> TwinBladeDesc;

	public List<string> ScepterMaceDesc;

	public List<string> ArcaneBookDesc;

	public List<string> TermoGuntletsDesc;

	//武器技能

	public List<string> SwordSkill;

	/// <summary>
	/// The skill lists form a third set of ten, one per weapon kind. Adding a weapon kind means
	/// adding a name, a description and a skill list here, plus a matching line for each in the
	/// constructor.
	/// </summary>
	public List<string> TwinAxeSkill;

	public List<string> HammerSkill;

	public List<string> SpearSkill;

	public List<string> RapierSkill;

	public List<string> KatanaSkill;

	public List<string> TwinBladeSkill;

	public List<string> ScepterMaceSkill;

	public List<string> ArcaneBookSkill;

	public List<string> TermoGuntletsSkill;

	//言語　角色資料
	public string Status;
	/// <summary>
	/// StatusLabels and StatusHelp are parallel only by convention; nothing here checks that their
	/// counts match.
	/// </summary>
	public List<string> StatusLabels;
	public List<string> StatusHelp;

	//言語　設定畫面

	//按鈕
	public string Options;
	/// <summary>
	/// Options is a single heading string, while the button texts are a list.
	/// </summary>
	public List<string> OptionsButton;

	//螢幕解析度
	public string ScreenResolution;
	/// <summary>
	/// Fullscreen and Windowed are separate strings rather than a list, so code chooses between
	/// them by field name.
	/// </summary>
	public string Fullscreen;
	public string Windowed;

	//鍵盤設定
	public string KeyboardMapping;
	public string GameControl;
	public string MenuControl;

	public List<string> KeyboardControlName;

	//手把設定
	public string JoypadMapping;
	/// <summary>
	/// Connected and Disconnected are separate strings, so a status display picks one by field.
	/// </summary>
	public string Connected;
	public string Disconnected;
	/// <summary>
	/// The press-key and move-axis prompts are three separate strings, each null until assigned.
	/// </summary>
	public string KeyboardPressKey;
	public string JoypadPressKey;
	public string JoypadMoveAxis;

	//圖像品質
	public List<string> Quality;

	//篝火
	public List<string> BonfireButtonsName;

	/// <summary>
	/// LevelUp is a single heading string, while its labels and the status descriptions are lists.
	/// </summary>
	public string LevelUp;

	public List<string> LevelUpLabels;

	public List<string> StatusDescription;

	/// <summary>
	/// Alchemy, Ingredients and HeldRequired are single strings, left null by the constructor.
	/// </summary>
	public string Alchemy;
	public string Ingredients;
	public string HeldRequired;

	public string Illusions;

	/// <summary>
	/// IllusionLabels and IllusionHelp form another label and help pair with no enforced length
	/// match.
	/// </summary>
	public List<string> IllusionLabels;

	public List<string> IllusionHelp;

	public List<string> IllusionName;

	public List<string> IllusionGrowthType;

	/// <summary>
	/// Five numbered skill-name lists, one per slot, rather than a list of lists, so code that
	/// wants slot n must name that slot's field.
	/// </summary>
	public List<string> IllusionSkill1Name;

	public List<string> IllusionSkill2Name;

	public List<string> IllusionSkill3Name;

	public List<string> IllusionSkill4Name;

	public List<string> IllusionSkill5Name;

	/// <summary>
	/// The descriptions mirror the five name lists slot for slot. A new slot needs both a Name and
	/// a Desc field, plus their constructor lines.
	/// </summary>
	public List<string> IllusionSkill1Desc;

	public List<string> IllusionSkill2Desc;

	public List<string> IllusionSkill3Desc;

	public List<string> IllusionSkill4Desc;

	public List<string> IllusionSkill5Desc;

	/// <summary>
	/// Required is a single string, null until set.
	/// </summary>
	public string Required;

	public List<string> ConfirmDialog;

	//NPC

	public List<string> NpcNames;

	/// <summary>
	/// Each conversation is its own numbered list, so the fields declared here fix the number of
	/// conversations per speaker at three, six and one.
	/// </summary>
	public List<string> VladDialog1;
	public List<string> VladDialog2;
	public List<string> VladDialog3;
	public List<string> EdgarDialog1;
	public List<string> EdgarDialog2;
	public List<string> EdgarDialog3;
	public List<string> EdgarDialog4;
	public List<string> EdgarDialog5;
	public List<string> EdgarDialog6;

	public List<string> GluttonDialog1;

	//地區名稱
	public List<string> AreaNames;

	/// <summary>
	/// The area, sub-area and boss name lists are independent; no field here maps a sub-area to its
	/// area.
	/// </summary>
	public List<string> SubAreaNames;

	public List<string> BossNames;

	/// <summary>
	/// BossDefeated is a list, while PlayerDefeated below is a single string.
	/// </summary>
	public List<string> BossDefeated;

	public string PlayerDefeated;

	//教學

	public List<string> Tutorial1Text;

	/// <summary>
	/// Ten numbered tutorial lists, one per tutorial, each started empty by the constructor.
	/// </summary>
	public List<string> Tutorial2Text;

	public List<string> Tutorial3Text;

	public List<string> Tutorial4Text;

	public List<string> Tutorial5Text;

	public List<string> Tutorial6Text;

	public List<string> Tutorial7Text;

	public List<string> Tutorial8Text;

	public List<string> Tutorial9Text;

	public List<string> Tutorial10Text;

	//試玩版

	public List<string> DemoWarning;

	/// <summary>
	/// DemoWarning and DemoEnd are lists; DataOverwrite below is the last single string and, like
	/// the others, starts null.
	/// </summary>
	public List<string> DemoEnd;

	//覆蓋存檔

	public string DataOverwrite;

	/// <summary>
	/// Gives every List&lt;string&gt; field a new empty list, so callers can use Count or Add
	/// without a null check. The string fields are not touched and keep their default of null. A
	/// list field added above needs its own line here, or it too starts null.
	/// </summary>
	public ENG() {
		this.MainMenuButton = new System.Collections.Generic.List<string>();
		this.ControlTipLabels = new System.Collections.Generic.List<string>();
		this.GameMenuButtonName = new System.Collections.Generic.List<string>();
		this.Credits = new System.Collections.Generic.List<string>();
		this.ItemNames = new System.Collections.Generic.List<string>();
		this.MaterialNames = new System.Collections.Generic.List<string>();
		this.KeyNames = new System.Collections.Generic.List<string>();
		this.ItemDesc = new System.Collections.Generic.List<string>();
		this.MaterialDesc = new System.Collections.Generic.List<string>();
		this.KeyDesc = new System.Collections.Generic.List<string>();
		this.ItemType = new System.Collections.Generic.List<string>();
		this.MaterialType = new System.Collections.Generic.List<string>();
		this.KeyType = new System.Collections.Generic.List<string>();
		this.ItemEffect = new System.Collections.Generic.List<string>();
		this.MaterialEffect = new System.Collections.Generic.List<string>();
		this.KeyEffect = new System.Collections.Generic.List<string>();
		this.ConfirmUseText = new System.Collections.Generic.List<string>();
		this.WeaponsName = new System.Collections.Generic.List<string>();
		this.WeaponsAttribute = new System.Collections.Generic.List<string>();
		this.WeaponsStatus = new System.Collections.Generic.List<string>();
		this.WeaponsStatusHelp = new System.Collections.Generic.List<string>();
		this.SwordName = new System.Collections.Generic.List<string>();
		this.TwinAxeName = new System.Collections.Generic.List<string>();
		this.HammerName = new System.Collections.Generic.List<string>();
		this.SpearName = new System.Collections.Generic.List<string>();
		this.RapierName = new System.Collections.Generic.List<string>();
		this.KatanaName = new System.Collections.Generic.List<string>();
		this.TwinBladeName = new System.Collections.Generic.List<string>();
		this.ScepterMaceName = new System.Collections.Generic.List<string>();
		this.ArcaneBookName = new System.Collections.Generic.List<string>();
		this.TermoGuntletsName = new System.Collections.Generic.List<string>();
		this.SwordDesc = new System.Collections.Generic.List<string>();
		this.TwinAxeDesc = new System.Collections.Generic.List<string>();
		this.HammerDesc = new System.Collections.Generic.List<string>();
		this.SpearDesc = new System.Collections.Generic.List<string>();
		this.RapierDesc = new System.Collections.Generic.List<string>();
		this.KatanaDesc = new System.Collections.Generic.List<string>();
		this.TwinBladeDesc = new System.Collections.Generic.List<string>();
		this.ScepterMaceDesc = new System.Collections.Generic.List<string>();
		this.ArcaneBookDesc = new System.Collections.Generic.List<string>();
		this.TermoGuntletsDesc = new System.Collections.Generic.List<string>();
		this.SwordSkill = new System.Collections.Generic.List<string>();
		this.TwinAxeSkill = new System.Collections.Generic.List<string>();
		this.HammerSkill = new System.Collections.Generic.List<string>();
		this.SpearSkill = new System.Collections.Generic.List<string>();
		this.RapierSkill = new System.Collections.Generic.List<string>();
		this.KatanaSkill = new System.Collections.Generic.List<string>();
		this.TwinBladeSkill = new System.Collections.Generic.List<string>();
		this.ScepterMaceSkill = new System.Collections.Generic.List<string>();
		this.ArcaneBookSkill = new System.Collections.Generic.List<string>();
		this.TermoGuntletsSkill = new System.Collections.Generic.List<string>();
		this.StatusLabels = new System.Collections.Generic.List<string>();
		this.StatusHelp = new System.Collections.Generic.List<string>();
		this.OptionsButton = new System.Collections.Generic.List<string>();
		this.KeyboardControlName = new System.Collections.Generic.List<string>();
		this.Quality = new System.Collections.Generic.List<string>();
		this.BonfireButtonsName = new System.Collections.Generic.List<string>();
		this.LevelUpLabels = new System.Collections.Generic.List<string>();
		this.StatusDescription = new System.Collections.Generic.List<string>();
		this.IllusionLabels = new System.Collections.Generic.List<string>();
		this.IllusionHelp = new System.Collections.Generic.List<string>();
		this.IllusionName = new System.Collections.Generic.List<string>();
		this.IllusionGrowthType = new System.Collections.Generic.List<string>();
		this.IllusionSkill1Name = new System.Collections.Generic.List<string>();
		this.IllusionSkill2Name = new System.Collections.Generic.List<string>();
		this.IllusionSkill3Name = new System.Collections.Generic.List<string>();
		this.IllusionSkill4Name = new System.Collections.Generic.List<string>();
		this.IllusionSkill5Name = new System.Collections.Generic.List<string>();
		this.IllusionSkill1Desc = new System.Collections.Generic.List<string>();
		this.IllusionSkill2Desc = new System.Collections.Generic.List<string>();
		this.IllusionSkill3Desc = new System.Collections.Generic.List<string>();
		this.IllusionSkill4Desc = new System.Collections.Generic.List<string>();
		this.IllusionSkill5Desc = new System.Collections.Generic.List<string>();
		this.ConfirmDialog = new System.Collections.Generic.List<string>();
		this.NpcNames = new System.Collections.Generic.List<string>();
		this.VladDialog1 = new System.Collections.Generic.List<string>();
		this.VladDialog2 = new System.Collections.Generic.List<string>();
		this.VladDialog3 = new System.Collections.Generic.List<string>();
		this.EdgarDialog1 = new System.Collections.Generic.List<string>();
		this.EdgarDialog2 = new System.Collections.Generic.List<string>();
		this.EdgarDialog3 = new System.Collections.Generic.List<string>();
		this.EdgarDialog4 = new System.Collections.Generic.List<string>();
		this.EdgarDialog5 = new System.Collections.Generic.List<string>();
		this.EdgarDialog6 = new System.Collections.Generic.List<string>();
		this.GluttonDialog1 = new System.Collections.Generic.List<string>();
		this.AreaNames = new System.Collections.Generic.List<string>();
		this.SubAreaNames = new System.Collections.Generic.List<string>();
		this.BossNames = new System.Collections.Generic.List<string>();
		this.BossDefeated = new System.Collections.Generic.List<string>();
		this.Tutorial1Text = new System.Collections.Generic.List<string>();
		this.Tutorial2Text = new System.Collections.Generic.List<string>();
		this.Tutorial3Text = new System.Collections.Generic.List<string>();
		this.Tutorial4Text = new System.Collections.Generic.List<string>();
		this.Tutorial5Text = new System.Collections.Generic.List<string>();
		this.Tutorial6Text = new System.Collections.Generic.List<string>();
		this.Tutorial7Text = new System.Collections.Generic.List<string>();
		this.Tutorial8Text = new System.Collections.Generic.List<string>();
		this.Tutorial9Text = new System.Collections.Generic.List<string>();
		this.Tutorial10Text = new System.Collections.Generic.List<string>();
		this.DemoWarning = new System.Collections.Generic.List<string>();
		this.DemoEnd = new System.Collections.Generic.List<string>();
	}
}
