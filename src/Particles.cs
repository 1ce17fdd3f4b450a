using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Particles : MonoBehaviour {
	private ParticleSystem ParticleSystem;
	
	public virtual void Start()
	{
		ParticleSystem = (ParticleSystem)((Component)this).GetComponent<ParticleSystem>();
		// The object is destroyed after one particle lifetime, measured from Start, whatever the
		// emitter's duration is.
		UnityEngine.Object.Destroy((UnityEngine.Object)gameObject, ParticleSystem.startLifetime);
	}

	public virtual void Main() {}
}
