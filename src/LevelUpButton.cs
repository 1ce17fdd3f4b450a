/*
 * Lights this level-up button each frame while its ID equals the IDCount of the LevelUpPage three
 * levels up its hierarchy.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelUpButton : MonoBehaviour
{
	private GlobalVar Global;

	public int ID;

	private LevelUpPage Parent;

	private GameObject ButtonLight;

	public virtual void Start()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Parent = transform.parent.parent.parent.GetComponent<LevelUpPage>();
		ButtonLight = transform.Find("Light").gameObject;
	}

	public virtual void Update()
	{
		ButtonLight.SetActive(ID == Parent.IDCount);
	}
}
