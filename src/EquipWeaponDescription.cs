/*
 * Fills a weapon detail panel. Start looks up the child TextMesh, Text and SpriteRenderer nodes by
 * fixed path names once and writes the static labels from GameSystem. EquipsDesciptionChange then
 * writes one weapon's values into those cached references. When this weapon is not marked as
 * equipped and GameData holds a nonzero EquipID, each numeric stat is colored blue or red against
 * the matching Equip* value in Global.GameData; otherwise all are set white. Six attribute ranks
 * become sprites through RankImage. Start must have run before EquipsDesciptionChange or
 * ResetColor, since both only use the references it caches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class EquipWeaponDescription : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	/// <summary>
	/// Rank sprites used by RankImage: slot 0 for an empty rank, then slots 1 through 6 for E, D,
	/// C, B, A, S, so at least seven entries are needed.
	/// </summary>
	public Sprite[] Ranks;
	private TextMesh WeaponName;
	private Text Description;
	private TextMesh TxtAttack;
	private TextMesh TxtEnergyUsage;
	private TextMesh TxtParryAbsorption;
	private TextMesh TxtCriticalChance;
	private TextMesh TxtCriticalBonusDamage;
	private TextMesh TxtStunChance;
	private TextMesh TxtHPDrainChance;
	private TextMesh TxtSPDrainChance;
	private TextMesh TxtEnergyDrainChance;
	private TextMesh TxtSpiritDrainChance;
	private TextMesh TxtPierceChance;
	private TextMesh TxtATKStability;
	private TextMesh TxtSpecialSkill;
	private TextMesh TxtSPUsage;
	/// <summary>
	/// Marker object whose active state, set by CheckIfEquip, decides whether the stat comparison
	/// runs.
	/// </summary>
	private GameObject Equipped;
	private SpriteRenderer LifeRank;
	private SpriteRenderer StaminaRank;
	private SpriteRenderer ResistenceRank;
	private SpriteRenderer StrenghtRank;
	private SpriteRenderer DexterityRank;
	private SpriteRenderer AlchemyRank;
	private TextMesh ATKBonus;
	/// <summary>
	/// Holds the last sprite chosen by RankImage. Because it is a field, a rank string that matches
	/// no case returns whatever an earlier call picked, or null before any match.
	/// </summary>
	private Sprite Sprite;
	private TextMesh WeaponsAttributeLabel;
	/// <summary>
	/// Needs at least six entries, filled from GameSystem.WeaponsAttribute in Start.
	/// </summary>
	public GameObject[] AttributeLabel;
	/// <summary>
	/// Needs at least fourteen entries, filled from GameSystem.WeaponsStatus in Start.
	/// </summary>
	public GameObject[] StatusLabel;
	public GameObject Unlock;

	public virtual void Start()
	{
		// Every lookup below is by exact child name. If a node in the hierarchy is renamed, Find
		// returns null and the following call on it throws a NullReferenceException.
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		WeaponName = transform.Find("Name").GetComponent<TextMesh>();
		Description = transform.Find("Description").Find("Text").GetComponent<Text>();
		Equipped = transform.Find("Equipped").gameObject;
		TxtAttack = transform.Find("WeaponStatus").Find("Attack").Find("Value").GetComponent<TextMesh>();
		TxtEnergyUsage = transform.Find("WeaponStatus").Find("EnergyUsage").Find("Value").GetComponent<TextMesh>();
		TxtParryAbsorption = transform.Find("WeaponStatus").Find("ParryAbsorption").Find("Value").GetComponent<TextMesh>();
		TxtCriticalChance = transform.Find("WeaponStatus").Find("CriticalChance").Find("Value").GetComponent<TextMesh>();
		TxtCriticalBonusDamage = transform.Find("WeaponStatus").Find("CriticalBonusDamage").Find("Value").GetComponent<TextMesh>();
		TxtStunChance = transform.Find("WeaponStatus").Find("StunChance").Find("Value").GetComponent<TextMesh>();
		TxtHPDrainChance = transform.Find("WeaponStatus").Find("HPDrainChance").Find("Value").GetComponent<TextMesh>();
		TxtSPDrainChance = transform.Find("WeaponStatus").Find("SPDrainChance").Find("Value").GetComponent<TextMesh>();
		TxtEnergyDrainChance = transform.Find("WeaponStatus").Find("EnergyDrainChance").Find("Value").GetComponent<TextMesh>();
		TxtSpiritDrainChance = transform.Find("WeaponStatus").Find("SpiritsDrainChance").Find("Value").GetComponent<TextMesh>();
		TxtPierceChance = transform.Find("WeaponStatus").Find("PierceChance").Find("Value").GetComponent<TextMesh>();
		TxtATKStability = transform.Find("WeaponStatus").Find("ATKStability").Find("Value").GetComponent<TextMesh>();
		TxtSpecialSkill = transform.Find("WeaponStatus").Find("SpecialSkill").Find("Value").GetComponent<TextMesh>();
		TxtSPUsage = transform.Find("WeaponStatus").Find("SPUsage").Find("Value").GetComponent<TextMesh>();
		LifeRank = transform.Find("EquipmentsRank").Find("Life").Find("Rank").GetComponent<SpriteRenderer>();
		StaminaRank = transform.Find("EquipmentsRank").Find("Stamina").Find("Rank").GetComponent<SpriteRenderer>();
		ResistenceRank = transform.Find("EquipmentsRank").Find("Resistence").Find("Rank").GetComponent<SpriteRenderer>();
		StrenghtRank = transform.Find("EquipmentsRank").Find("Strenght").Find("Rank").GetComponent<SpriteRenderer>();
		DexterityRank = transform.Find("EquipmentsRank").Find("Dexterity").Find("Rank").GetComponent<SpriteRenderer>();
		AlchemyRank = transform.Find("EquipmentsRank").Find("Alchemy").Find("Rank").GetComponent<SpriteRenderer>();
		WeaponsAttributeLabel = transform.Find("Attributes").GetComponent<TextMesh>();
		WeaponsAttributeLabel.text = GameSystem.WeaponsAttributeLabel;
		int idx;
		// Copies exactly six attribute names, so GameSystem.WeaponsAttribute and AttributeLabel
		// both need at least six items.
		for (idx = 0; idx < 6; idx++)
		{
			AttributeLabel[idx].GetComponent<TextMesh>().text = GameSystem.WeaponsAttribute[idx];
		}
		int i;
		// Copies exactly fourteen status names, one per StatusLabel slot.
		for (i = 0; i < 14; i++)
		{
			StatusLabel[i].GetComponent<TextMesh>().text = GameSystem.WeaponsStatus[i];
		}
	}

	public virtual void OnEnable()
	{
		// Applied on every enable rather than once in Start.
		ScreenAdapter.RightAnchor(transform, 5.2f);
	}

	/// <summary>
	/// Maps a rank letter to a sprite by exact, case-sensitive match. For example, "B" returns
	/// Ranks[4], while a lowercase "b" matches nothing and returns the held Sprite field.
	/// </summary>
	public virtual Sprite RankImage(string Rank)
	{
		if (Rank == string.Empty)
		{
			Sprite = Ranks[0];
		}
		if (Rank == "E")
		{
			Sprite = Ranks[1];
		}
		if (Rank == "D")
		{
			Sprite = Ranks[2];
		}
		if (Rank == "C")
		{
			Sprite = Ranks[3];
		}
		if (Rank == "B")
		{
			Sprite = Ranks[4];
		}
		if (Rank == "A")
		{
			Sprite = Ranks[5];
		}
		if (Rank == "S")
		{
			Sprite = Ranks[6];
		}
		return Sprite;
	}

	/// <summary>
	/// Shows or hides the Equipped marker. EquipsDesciptionChange reads its activeSelf right after
	/// calling this, so the order of those two steps matters there.
	/// </summary>
	public virtual void CheckIfEquip(bool IsEquip)
	{
		if (IsEquip)
		{
			Equipped.SetActive(true);
		}
		else
		{
			Equipped.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the thirteen compared stat texts back to white. The special skill text is never
	/// recolored, so it is not included here.
	/// </summary>
	public virtual void ResetColor()
	{
		TxtAttack.color = new Color32(255, 255, 255, 255);
		TxtEnergyUsage.color = new Color32(255, 255, 255, 255);
		TxtParryAbsorption.color = new Color32(255, 255, 255, 255);
		TxtCriticalChance.color = new Color32(255, 255, 255, 255);
		TxtCriticalBonusDamage.color = new Color32(255, 255, 255, 255);
		TxtStunChance.color = new Color32(255, 255, 255, 255);
		TxtHPDrainChance.color = new Color32(255, 255, 255, 255);
		TxtSPDrainChance.color = new Color32(255, 255, 255, 255);
		TxtEnergyDrainChance.color = new Color32(255, 255, 255, 255);
		TxtSpiritDrainChance.color = new Color32(255, 255, 255, 255);
		TxtPierceChance.color = new Color32(255, 255, 255, 255);
		TxtATKStability.color = new Color32(255, 255, 255, 255);
		TxtSPUsage.color = new Color32(255, 255, 255, 255);
	}

	/// <summary>
	/// Writes one weapon into the panel. Attack is shown in two parts: Attack 30 with RanksBonus 5
	/// shows "30+5", while the comparison uses the sum 35. Percent stats get a "%" suffix, and
	/// floats are formatted with the current culture's default ToString.
	/// </summary>
	public virtual void EquipsDesciptionChange(string Life, string Stamina, string Resistence, string Strenght, string Dexterity, string Alchemy, string Name, string Desc, int Attack, int RanksBonus, int EnergyUsage, float ParryAbsorption, float CriticalChance, float CriticalBonusDamage, float StunChance, float HPDrainChance, float SPDrainChance, float EnergyDrainChance, float SpiritDrainChance, float PierceChance, float ATKStability, string SpecialSkill, int SPUsage, bool IsEquip)
	{
		WeaponName.text = Name;
		Description.text = Desc;
		TxtAttack.text = Attack + "+" + RanksBonus;
		TxtEnergyUsage.text = EnergyUsage.ToString();
		TxtParryAbsorption.text = ParryAbsorption + "%";
		TxtCriticalChance.text = CriticalChance + "%";
		TxtCriticalBonusDamage.text = CriticalBonusDamage + "%";
		TxtStunChance.text = StunChance + "%";
		TxtHPDrainChance.text = HPDrainChance + "%";
		TxtSPDrainChance.text = SPDrainChance + "%";
		TxtEnergyDrainChance.text = EnergyDrainChance + "%";
		TxtSpiritDrainChance.text = SpiritDrainChance + "%";
		TxtPierceChance.text = PierceChance + "%";
		TxtATKStability.text = ATKStability.ToString();
		TxtSpecialSkill.text = SpecialSkill;
		TxtSPUsage.text = SPUsage.ToString();
		// Must run before the check below, which reads Equipped.activeSelf to decide whether to
		// compare.
		CheckIfEquip(IsEquip);
		// Compares only when this weapon is not the equipped one and an equipped weapon exists
		// (EquipID nonzero); blue marks better and red marks worse. For example, a sum of 35
		// against EquipAttackBonus 32 turns the attack text blue.
		if (!Equipped.activeSelf && Global.GameData.EquipID != 0)
		{
			if (Attack + RanksBonus > Global.GameData.EquipAttackBonus)
			{
				TxtAttack.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (Attack + RanksBonus < Global.GameData.EquipAttackBonus)
				{
					TxtAttack.color = new Color32(255, 0, 0, 255);
				}
			}
			// Energy usage is inverted: a value lower than the equipped weapon's is shown blue,
			// and a higher one red. Equal values in any stat leave the color as the previous call
			// set it.
			if (EnergyUsage < Global.GameData.EquipEnergyUsage)
			{
				TxtEnergyUsage.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (EnergyUsage > Global.GameData.EquipEnergyUsage)
				{
					TxtEnergyUsage.color = new Color32(255, 0, 0, 255);
				}
			}
			// Parry absorption and the critical, stun, drain, pierce and stability stats all treat
			// higher as blue.
			if (ParryAbsorption > Global.GameData.EquipParryAbsorption)
			{
				TxtParryAbsorption.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (ParryAbsorption < Global.GameData.EquipParryAbsorption)
				{
					TxtParryAbsorption.color = new Color32(255, 0, 0, 255);
				}
			}
			if (CriticalChance > Global.GameData.EquipCriticChance)
			{
				TxtCriticalChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (CriticalChance < Global.GameData.EquipCriticChance)
				{
					TxtCriticalChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (CriticalBonusDamage > Global.GameData.EquipCriticBonusDamage)
			{
				TxtCriticalBonusDamage.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (CriticalBonusDamage < Global.GameData.EquipCriticBonusDamage)
				{
					TxtCriticalBonusDamage.color = new Color32(255, 0, 0, 255);
				}
			}
			if (StunChance > Global.GameData.EquipStunChance)
			{
				TxtStunChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (StunChance < Global.GameData.EquipStunChance)
				{
					TxtStunChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (HPDrainChance > Global.GameData.EquipHPDrainChance)
			{
				TxtHPDrainChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (HPDrainChance < Global.GameData.EquipHPDrainChance)
				{
					TxtHPDrainChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (SPDrainChance > Global.GameData.EquipSPDrainChance)
			{
				TxtSPDrainChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (SPDrainChance < Global.GameData.EquipSPDrainChance)
				{
					TxtSPDrainChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (EnergyDrainChance > Global.GameData.EquipENDrainChance)
			{
				TxtEnergyDrainChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (EnergyDrainChance < Global.GameData.EquipENDrainChance)
				{
					TxtEnergyDrainChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (SpiritDrainChance > Global.GameData.EquipSpiritDrainChance)
			{
				TxtSpiritDrainChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (SpiritDrainChance < Global.GameData.EquipSpiritDrainChance)
				{
					TxtSpiritDrainChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (PierceChance > Global.GameData.EquipPierceChance)
			{
				TxtPierceChance.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (PierceChance < Global.GameData.EquipPierceChance)
				{
					TxtPierceChance.color = new Color32(255, 0, 0, 255);
				}
			}
			if (ATKStability > Global.GameData.EquipATKStability)
			{
				TxtATKStability.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (ATKStability < Global.GameData.EquipATKStability)
				{
					TxtATKStability.color = new Color32(255, 0, 0, 255);
				}
			}
			// SP usage is inverted like energy usage, so lower is blue.
			if (SPUsage < Global.GameData.EquipSPUsage)
			{
				TxtSPUsage.color = new Color32(0, 127, 255, 255);
			}
			else
			{
				if (SPUsage > Global.GameData.EquipSPUsage)
				{
					TxtSPUsage.color = new Color32(255, 0, 0, 255);
				}
			}
		}
		else
		{
			// Covers the equipped weapon and the case with no equipped weapon. All compared stats
			// are shown white, the same as ResetColor.
			TxtAttack.color = new Color32(255, 255, 255, 255);
			TxtEnergyUsage.color = new Color32(255, 255, 255, 255);
			TxtParryAbsorption.color = new Color32(255, 255, 255, 255);
			TxtCriticalChance.color = new Color32(255, 255, 255, 255);
			TxtCriticalBonusDamage.color = new Color32(255, 255, 255, 255);
			TxtStunChance.color = new Color32(255, 255, 255, 255);
			TxtHPDrainChance.color = new Color32(255, 255, 255, 255);
			TxtSPDrainChance.color = new Color32(255, 255, 255, 255);
			TxtEnergyDrainChance.color = new Color32(255, 255, 255, 255);
			TxtSpiritDrainChance.color = new Color32(255, 255, 255, 255);
			TxtPierceChance.color = new Color32(255, 255, 255, 255);
			TxtATKStability.color = new Color32(255, 255, 255, 255);
			TxtSPUsage.color = new Color32(255, 255, 255, 255);
		}
		// Rank sprites are set last and do not depend on the equip comparison.
		LifeRank.sprite = RankImage(Life);
		StaminaRank.sprite = RankImage(Stamina);
		ResistenceRank.sprite = RankImage(Resistence);
		StrenghtRank.sprite = RankImage(Strenght);
		DexterityRank.sprite = RankImage(Dexterity);
		AlchemyRank.sprite = RankImage(Alchemy);
	}
}
