/*
 * Configures a blood particle burst; SetVelocityX must run before Start, because only it assigns
 * Particles, which Start reads to destroy the object after the particle lifetime.
 */
using UnityEngine;
using System;

[Serializable]
public class Blood : MonoBehaviour{
	private ParticleSystem Particles;
	private ParticleSystem.VelocityOverLifetimeModule ParticlesVelocity;
	
	
	public virtual void Start () {
		Destroy(this.gameObject, this.Particles.startLifetime);
	}
	    
	public virtual void SetVelocityX (float PlayerX, float ParentX, Color32 color) {
		this.Particles = GetComponent<ParticleSystem>();
		this.ParticlesVelocity = this.Particles.velocityOverLifetime;
		
		this.Particles.startColor = color;
		this.Particles.gravityModifier = UnityEngine.Random.Range(0, 3);
		
		var x = new ParticleSystem.MinMaxCurve();
		// Sideways speed is negative when PlayerX is at or left of ParentX, else 1 or 2.
		if (PlayerX <= ParentX) x.constantMax = UnityEngine.Random.Range(-1, -3);
		else x.constantMax = UnityEngine.Random.Range(1, 3);
		
		this.ParticlesVelocity.x = x;
	}
}
