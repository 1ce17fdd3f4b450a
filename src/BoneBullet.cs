/*
 * Launches a projectile diagonally, then removes it when it lands or touches the player collider.
 * Removal spawns particles, hides the sprite, turns off collision, plays the sound and destroys
 * the object once the clip ends. Separately, the object is always destroyed four seconds after
 * being enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BoneBullet : MonoBehaviour {
	PlayerControl PlayerControl;
	Rigidbody2D RB;
	bool VelocitySet;
	AudioSource AudioSource;
	SpriteRenderer SpriteRenderer;
	Collider2D Collider2D;
	public GameObject ParticlesEffect;

	public void OnEnable () {
		PlayerControl = GameObject.Find("Player").GetComponent<PlayerControl>();

		AudioSource = GetComponent<AudioSource>();
		SpriteRenderer = GetComponent<SpriteRenderer>();
		Collider2D = GetComponent<Collider2D>();

		RB = GetComponent<Rigidbody2D>();
		// This four-second timer runs whether or not Remove is ever started.
		Destroy(gameObject, 4);
	}
	public void BulletBehaviour (float ScaleX) {
		// Zero counts as leftward, so ScaleX 1 gives force (250,250) and ScaleX 0 gives
		// (-250,250).
		if (ScaleX <= 0) {
			RB.AddForce(new Vector2(-250,250));
		} else {
			RB.AddForce(new Vector2(250,250));
		}
	}
	public IEnumerator Remove () {
		int a = 0;

		// Color is a struct, so it is copied, set to alpha 0 and assigned back to hide the sprite
		// while the sound plays.
		Color x = SpriteRenderer.color;
		x.a = a;
		SpriteRenderer.color = x;

		Collider2D.enabled = false;
		AudioSource.Play();
		yield return new WaitForSeconds(AudioSource.clip.length);
		Destroy(gameObject);
	}
	public void Update () {
		if (RB.velocity.y > 0 && !VelocitySet) {
			VelocitySet = true;
		}
		// Landing is detected when vertical speed reads exactly zero after having been upward;
		// the flag is cleared on landing so Remove is started only once.
		if (RB.velocity.y == 0 && VelocitySet) {
			VelocitySet = false;
			Instantiate(ParticlesEffect, gameObject.transform.position, Quaternion.identity);
			StartCoroutine(Remove());
		}
	}
	public void OnTriggerEnter2D (Collider2D coll) {
		// A player hit is ignored while the player's evade flag is true.
		if (coll.gameObject.tag == "PlayerCollider" && !PlayerControl.ImmortalFrameEvade) {
			Instantiate(ParticlesEffect, gameObject.transform.position, Quaternion.identity);
			StartCoroutine(Remove());
		}
	}
}
