/*
 * Spins its object about the z axis at SPD degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuEffect : MonoBehaviour {
	public Single SPD;

	public virtual void Start (){}

	public virtual void Update (){
		transform.Rotate(new Vector3(0, 0, SPD * Time.deltaTime));
	}

	public void Main(){}
}
