/*
 * Fills an illusion detail panel from saved game data and lets experience be fed into one
 * illusion. Start caches every child TextMesh, the experience bar and the four skill lock objects
 * by fixed child names, so SetDescription and SetIllusionExp only work after Start has run.
 * SetDescription writes the texts it is given and reads level, max HP and experience from
 * Global.GameData. SetIllusionExp changes those arrays, may raise the level and open the level-up
 * page, then redraws the same fields. Both methods take a 1-based ID that indexes each GameData
 * array at ID - 1.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class IllusionMenuDescription : MonoBehaviour
{
	private GlobalVar Global;

	private GameSystem GameSystem;

	private Animator Image;

	private TextMesh Name;

	private TextMesh LV;

	private TextMesh HP;

	private TextMesh TimeDmg;

	private TextMesh LinkDmg;

	private TextMesh GrowthType;

	private Transform ExpBar;

	private TextMesh Exp;

	private TextMesh NextExp;

	private TextMesh Skill1Name;

	private TextMesh Skill1Desc;

	private TextMesh Skill2Name;

	private TextMesh Skill2Desc;

	private TextMesh Skill3Name;

	private TextMesh Skill3Desc;

	private TextMesh Skill4Name;

	private TextMesh Skill4Desc;

	private TextMesh Skill5Name;

	private TextMesh Skill5Desc;

	private GameObject Skill2Lock;

	private GameObject Skill3Lock;

	private GameObject Skill4Lock;

	private GameObject Skill5Lock;

	/// <summary>
	/// Last computed fill percentage; it is overwritten on each redraw and read nowhere else in
	/// this class.
	/// </summary>
	private float Perc;

	/// <summary>
	/// Inspector-assigned label objects; Start writes index 7, so the array needs at least eight
	/// elements.
	/// </summary>
	public GameObject[] IllusionLabels;

	/// <summary>
	/// Panel shown on a level-up; Start takes its IllusionLevelUp component, which SetIllusionExp
	/// calls after activating the panel.
	/// </summary>
	public GameObject IllusionLevelUpPage;

	private IllusionLevelUp IllusionLevelUp;

	public virtual void Start()
	{
		// Every lookup uses a fixed object or child name; if a child is missing, Find returns null
		// and the chained call throws, leaving the later fields unset.
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		Image = transform.Find("Image").GetComponent<Animator>();
		Name = transform.Find("Name").GetComponent<TextMesh>();
		LV = transform.Find("LblLV").Find("LV").GetComponent<TextMesh>();
		HP = transform.Find("LblHP").Find("HP").GetComponent<TextMesh>();
		TimeDmg = transform.Find("LblTimeDmg").Find("DMG").GetComponent<TextMesh>();
		LinkDmg = transform.Find("LblLinkDmg").Find("DMG").GetComponent<TextMesh>();
		GrowthType = transform.Find("LblGrowthType").Find("Growth").GetComponent<TextMesh>();
		ExpBar = transform.Find("ExpBar").Find("Bar");
		Exp = transform.Find("EXP").GetComponent<TextMesh>();
		NextExp = transform.Find("NextEXP").GetComponent<TextMesh>();
		Skill1Name = transform.Find("IllusionSkill1").Find("Name").GetComponent<TextMesh>();
		Skill1Desc = transform.Find("IllusionSkill1").Find("Description").GetComponent<TextMesh>();
		Skill2Name = transform.Find("IllusionSkill2").Find("Name").GetComponent<TextMesh>();
		Skill2Desc = transform.Find("IllusionSkill2").Find("Description").GetComponent<TextMesh>();
		Skill3Name = transform.Find("IllusionSkill3").Find("Name").GetComponent<TextMesh>();
		Skill3Desc = transform.Find("IllusionSkill3").Find("Description").GetComponent<TextMesh>();
		Skill4Name = transform.Find("IllusionSkill4").Find("Name").GetComponent<TextMesh>();
		Skill4Desc = transform.Find("IllusionSkill4").Find("Description").GetComponent<TextMesh>();
		Skill5Name = transform.Find("IllusionSkill5").Find("Name").GetComponent<TextMesh>();
		Skill5Desc = transform.Find("IllusionSkill5").Find("Description").GetComponent<TextMesh>();
		Skill2Lock = transform.Find("IllusionSkill2").Find("Lock").gameObject;
		Skill3Lock = transform.Find("IllusionSkill3").Find("Lock").gameObject;
		Skill4Lock = transform.Find("IllusionSkill4").Find("Lock").gameObject;
		Skill5Lock = transform.Find("IllusionSkill5").Find("Lock").gameObject;
		// Only entries 0 to 4 and 7 are copied; entries 5 and 6 of the source array become
		// prefixes of the Exp and NextExp texts instead.
		IllusionLabels[0].GetComponent<TextMesh>().text = GameSystem.IllusionLabels[0];
		IllusionLabels[1].GetComponent<TextMesh>().text = GameSystem.IllusionLabels[1];
		IllusionLabels[2].GetComponent<TextMesh>().text = GameSystem.IllusionLabels[2];
		IllusionLabels[3].GetComponent<TextMesh>().text = GameSystem.IllusionLabels[3];
		IllusionLabels[4].GetComponent<TextMesh>().text = GameSystem.IllusionLabels[4];
		IllusionLabels[7].GetComponent<TextMesh>().text = GameSystem.IllusionLabels[7];
		IllusionLevelUp = IllusionLevelUpPage.GetComponent<IllusionLevelUp>();
	}

	public virtual void OnEnable()
	{
		// Runs on every enable, which in Unity comes before Start on the first activation, so it
		// uses only this transform and none of the cached fields.
		ScreenAdapter.RightAnchor(transform, 5.2f);
	}

	/// <summary>
	/// The name, damage, growth and skill strings come from the caller, while level and max HP are
	/// read from GameData at ID - 1, so ID 1 reads element 0.
	/// </summary>
	public virtual void SetDescription(int ID, RuntimeAnimatorController Animation, string SName, string TD, string LD, string GT, string Skill1N, string Skill1D, string Skill2N, string Skill2D, string Skill3N, string Skill3D, string Skill4N, string Skill4D, string Skill5N, string Skill5D)
	{
		Image.runtimeAnimatorController = Animation;
		Name.text = SName;
		LV.text = Global.GameData.IllusionLV[ID - 1].ToString();
		HP.text = Global.GameData.IllusionMaxHP[ID - 1].ToString();
		TimeDmg.text = TD;
		LinkDmg.text = LD;
		GrowthType.text = GT;
		Skill1Name.text = Skill1N;
		Skill1Desc.text = Skill1D;
		Skill2Name.text = Skill2N;
		Skill2Desc.text = Skill2D;
		Skill3Name.text = Skill3N;
		Skill3Desc.text = Skill3D;
		Skill4Name.text = Skill4N;
		Skill4Desc.text = Skill4D;
		Skill5Name.text = Skill5N;
		Skill5Desc.text = Skill5D;
		// Levels below 10 show progress, e.g. Exp 50 and NextExp 200 give Perc 5000 / 200 = 25, a
		// bar x scale of 0.25, and a NextExp text of the label plus 150.
		if (Global.GameData.IllusionLV[ID - 1] < 10)
		{
			Perc = Global.GameData.IllusionExp[ID - 1] * 100 / Global.GameData.IllusionNextExp[ID - 1];
			float barScale = Perc / 100;
			Vector3 localScale = ExpBar.localScale;
			localScale.x = barScale;
			ExpBar.localScale = localScale;
			Exp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[5], " "), Global.GameData.IllusionExp[ID - 1].ToString());
			NextExp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[6], " "), (Global.GameData.IllusionNextExp[ID - 1] - Global.GameData.IllusionExp[ID - 1]).ToString());
		}
		else
		{
			// At level 10 both texts show a dash and the bar is drawn full.
			Exp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[5], " "), "-");
			NextExp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[6], " "), "-");
			Vector3 fullScale = ExpBar.localScale;
			fullScale.x = 1;
			ExpBar.localScale = fullScale;
		}
		// Each lock hides once its level is reached: skill 2 at 3, skill 3 at 5, skill 4 at 7, and
		// skill 5 only when the level equals 10.
		if (Global.GameData.IllusionLV[ID - 1] >= 3)
		{
			Skill2Lock.SetActive(false);
		}
		else
		{
			Skill2Lock.SetActive(true);
		}
		if (Global.GameData.IllusionLV[ID - 1] >= 5)
		{
			Skill3Lock.SetActive(false);
		}
		else
		{
			Skill3Lock.SetActive(true);
		}
		if (Global.GameData.IllusionLV[ID - 1] >= 7)
		{
			Skill4Lock.SetActive(false);
		}
		else
		{
			Skill4Lock.SetActive(true);
		}
		if (Global.GameData.IllusionLV[ID - 1] == 10)
		{
			Skill5Lock.SetActive(false);
		}
		else
		{
			Skill5Lock.SetActive(true);
		}
	}

	/// <summary>
	/// Adds FeedExp to one illusion and applies at most one level-up per call, since the check is
	/// an if and not a loop; at level 10 the experience is still added but never spent.
	/// </summary>
	public virtual void SetIllusionExp(int ID, int FeedExp)
	{
		Global.GameData.IllusionExp[ID - 1] = Global.GameData.IllusionExp[ID - 1] + FeedExp;
		if (Global.GameData.IllusionExp[ID - 1] >= Global.GameData.IllusionNextExp[ID - 1] && Global.GameData.IllusionLV[ID - 1] < 10)
		{
			// Surplus carries over, so Exp 250 against NextExp 200 leaves 50 at the new level.
			Global.GameData.IllusionExp[ID - 1] = Global.GameData.IllusionExp[ID - 1] - Global.GameData.IllusionNextExp[ID - 1];
			Global.GameData.IllusionLV[ID - 1] = Global.GameData.IllusionLV[ID - 1] + 1;
			// Companion 1's threshold grows by 100 a level, whichever companion is equipped.
			if (ID == 1)
			{
				Global.GameData.IllusionNextExp[ID - 1] = Global.GameData.IllusionNextExp[ID - 1] + 100;
			}
			// This test follows the increment, so illusion 1 gets the extra 50 max HP on reaching
			// level 3, on top of the 10 added on every level-up; e.g. 100 becomes 160.
			if (ID == 1 && Global.GameData.IllusionLV[ID - 1] == 3)
			{
				Global.GameData.IllusionMaxHP[ID - 1] = Global.GameData.IllusionMaxHP[ID - 1] + 50;
			}
			Global.GameData.IllusionMaxHP[ID - 1] = Global.GameData.IllusionMaxHP[ID - 1] + 10;
			// The page is activated before GetIllusionInfo is called with the same ID.
			IllusionLevelUpPage.SetActive(true);
			IllusionLevelUp.GetIllusionInfo(ID);
		}
		// Redraws the same fields as SetDescription from the updated data, so the panel shows the
		// new level, bar and locks without another SetDescription call.
		LV.text = Global.GameData.IllusionLV[ID - 1].ToString();
		HP.text = Global.GameData.IllusionMaxHP[ID - 1].ToString();
		if (Global.GameData.IllusionLV[ID - 1] < 10)
		{
			Perc = Global.GameData.IllusionExp[ID - 1] * 100 / Global.GameData.IllusionNextExp[ID - 1];
			float barScale = Perc / 100;
			Vector3 localScale = ExpBar.localScale;
			localScale.x = barScale;
			ExpBar.localScale = localScale;
			Exp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[5], " "), Global.GameData.IllusionExp[ID - 1].ToString());
			NextExp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[6], " "), (Global.GameData.IllusionNextExp[ID - 1] - Global.GameData.IllusionExp[ID - 1]).ToString());
		}
		else
		{
			Exp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[5], " "), "-");
			NextExp.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSystem.IllusionLabels[6], " "), "-");
			Vector3 fullScale = ExpBar.localScale;
			fullScale.x = 1;
			ExpBar.localScale = fullScale;
		}
		if (Global.GameData.IllusionLV[ID - 1] >= 3)
		{
			Skill2Lock.SetActive(false);
		}
		else
		{
			Skill2Lock.SetActive(true);
		}
		if (Global.GameData.IllusionLV[ID - 1] >= 5)
		{
			Skill3Lock.SetActive(false);
		}
		else
		{
			Skill3Lock.SetActive(true);
		}
		if (Global.GameData.IllusionLV[ID - 1] >= 7)
		{
			Skill4Lock.SetActive(false);
		}
		else
		{
			Skill4Lock.SetActive(true);
		}
		if (Global.GameData.IllusionLV[ID - 1] == 10)
		{
			Skill5Lock.SetActive(false);
		}
		else
		{
			Skill5Lock.SetActive(true);
		}
	}
}
