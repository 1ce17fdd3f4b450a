/*
 * A projectile pushed sideways by PukeBehaviour. It is removed after four seconds, when it lands,
 * or when it touches the player outside an evade window. The last two cases spawn ParticlesEffect
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PaleBawigPuke : MonoBehaviour {

	private PlayerControl PlayerControl;

	private Rigidbody2D RB;
	private bool VelocitySet;

	public GameObject ParticlesEffect;

	public void OnEnable(){
		PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();
		RB = GetComponent<Rigidbody2D>();
		Destroy(gameObject, 4);
	}

	public void PukeBehaviour(float ScaleX){
		if (ScaleX <= 0){
			RB.AddForce(new Vector2(-400, 50));
		}else{
			RB.AddForce(new Vector2(400, 50));
		}
	}

	public void Update(){
		// Landing only counts once the projectile has risen. Without VelocitySet, the zero
		// vertical speed before PukeBehaviour applies its force would destroy it at once.
		if (RB.velocity.y > 0){
			if (!VelocitySet) VelocitySet = true;
		}
		if (RB.velocity.y == 0){
			if (VelocitySet){
				Instantiate(ParticlesEffect, transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
		}

	}

	public IEnumerator OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "PlayerCollider" && !PlayerControl.ImmortalFrameEvade){
			yield return new WaitForEndOfFrame();
			Instantiate(ParticlesEffect, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
