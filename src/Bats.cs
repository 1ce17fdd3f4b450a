/*
 * Animates a flock of bats that takes off when the player comes within 4 units. Until then
 * FixedUpdate only tests that distance. On takeoff it plays the sound, sets each bat's Fly
 * animation and sends every bat toward the side the player is on, after which each step moves
 * every remaining bat by its own speeds. Bats more than 2 units beyond the camera's BG Max or Min
 * markers are destroyed, and the flock object goes with the last one.
 */
using UnityEngine;
using System;

[Serializable]
public class Bats : MonoBehaviour{
	private GameObject Player;
	private Transform Max;
	private Transform Min;
	
	private bool StartFly;
	
	public Transform[] ka;
	private float[] XSpeedList;
	private float[] YSpeedList;
	
	private int CountGone;
	
	public virtual void Start () {
		this.Player = GameObject.Find("Player");
		this.Max = Camera.main.transform.Find("BG").Find("Max");
		this.Min = Camera.main.transform.Find("BG").Find("Min");
		
		this.XSpeedList = new float[this.ka.Length];
		this.YSpeedList = new float[this.ka.Length];
		
		
		for (var i = 0; i < this.ka.Length; i++) {
			this.XSpeedList[i] = UnityEngine.Random.Range(4.5f, 5.5f);
			// Each bat gets its own random sideways speed between 4.5 and 5.5 and a negative
			// vertical one, so the flock spreads out as it drifts down.
			this.YSpeedList[i] = UnityEngine.Random.Range(-1f, -2f);
		}
	}
	 
	public virtual void FixedUpdate () {
		if (!this.StartFly) {
			if (Vector2.Distance(this.Player.transform.position, this.transform.position) <= 4) {
				GetComponent<AudioSource>().Play();
				for (var i = 0; i < this.ka.Length; i++) {
					this.ka[i].GetComponent<Animator>().SetBool("Fly", true);
					
					if (this.Player.transform.position.x > this.transform.position.x) {
						var p = this.ka[i].localScale;
						p.x = 1;
						this.ka[i].localScale = p;
					}
					else {
						var p2 = this.ka[i].localScale;
						p2.x = -1;
						this.ka[i].localScale = p2;
						
						// A bat flipped to face left also gets its x speed negated, so it flies
						// the way it faces.
						this.XSpeedList[i] = this.XSpeedList[i] * -1;
					};
				};
				
				this.StartFly = true;
			};
		}
		else {
			this.CountGone = 0;
			for (var i2 = 0; i2 < this.ka.Length; i2++) {
				if (this.ka[i2] != null) {
					var x = this.ka[i2].position.x + this.XSpeedList[i2] * Time.deltaTime;
					var p3 = this.ka[i2].position;
					p3.x = x;
					this.ka[i2].position = p3;
					
					var y = this.ka[i2].transform.position.y + this.YSpeedList[i2] * Time.deltaTime;
					var p4 = this.ka[i2].transform.position;
					p4.y = y;
					this.ka[i2].transform.position = p4;
					
					if (this.ka[i2].position.x > this.Max.position.x + 2 || this.ka[i2].position.x < this.Min.position.x - 2) Destroy(this.ka[i2].gameObject);
					
				}
				else {
					// CountGone is reset every step, so it reaches ka.Length only when all bats
					// are gone.
					this.CountGone += 1;
					
					if (this.CountGone == this.ka.Length) Destroy(this.gameObject);
				};
			};
		};
	}
}
