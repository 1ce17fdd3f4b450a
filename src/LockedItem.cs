/*
 * Writes the given text into the child "Name" text mesh when asked.
 */
using System;
using UnityEngine;

[Serializable]
public class LockedItem : MonoBehaviour {
	private TextMesh Name;

	public virtual void SetRequiredKeyItem (String T){
		transform.Find("Name").GetComponent<TextMesh>().text = T;
	}

	public void Main(){}
}
