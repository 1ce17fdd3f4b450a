/*
 * Holds editable lists of weapon text, split by category into names, descriptions and skills, and
 * on start fetches the shared GlobalVar and Language components. As public fields on a
 * MonoBehaviour, the lists can be filled in the Unity Inspector. The two component references stay
 * private and are set only in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EquipSystem : MonoBehaviour
{
	private GlobalVar Global;
	private Language Language;
	public List<String> WeaponsName = new List<String>();
	/// <summary>
	/// The same ten categories repeat in three groups: names, then descriptions, then skills.
	/// </summary>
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
	public virtual void Start()
	{
		// GameObject.Find searches only active objects. If none named GlobalVar exists, it returns
		// null and GetComponent throws.
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		// Finds the same object a second time and reads a different component from it.
		this.Language = GameObject.Find("GlobalVar").GetComponent<Language>();
	}
	public virtual void Main()
	{
	}
}
