/*
 * Destroys this object once one start lifetime has passed, counted from Start.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Particles : MonoBehaviour {
	private ParticleSystem ParticleSystem;
	
	public virtual void Start()
	{
		ParticleSystem = GetComponent<ParticleSystem>();
		UnityEngine.Object.Destroy(gameObject, ParticleSystem.startLifetime);
	}

	public virtual void Main() {}
}
