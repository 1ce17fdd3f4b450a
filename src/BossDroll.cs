/*
 * Sets the particles' horizontal velocity each time this object is enabled, opposite to the
 * parent's facing.
 */
using UnityEngine;

[System.Serializable]
public class BossDroll : MonoBehaviour {
	
	ParticleSystem Particles;
	ParticleSystem.VelocityOverLifetimeModule ParticlesVelocity;
	
	void OnEnable(){
		Particles = GetComponent<ParticleSystem>();
		ParticlesVelocity = Particles.velocityOverLifetime;
		ParticleSystem.MinMaxCurve Curve;
		
		Curve = new ParticleSystem.MinMaxCurve();
        // A parent x scale of exactly 1 gives -1; any other value, such as -1, gives +1.
        if(transform.parent.localScale.x ==  1){
        	Curve.constantMax = -1;
        }
        else {
        	Curve.constantMax = 1;
        }
        ParticlesVelocity.x= Curve;
	}
}
