/*
 * Gives background layers a parallax shift that follows the player's horizontal movement. Update
 * compares the player's x with the previous frame's. A move right calls MoveElements(1), which
 * slides every element left at its own VelocityX per second, and a move left slides them right, up
 * to MaxDistanceX from the starting position.
 */
using UnityEngine;
using System;

[Serializable]
public class Background : MonoBehaviour{
	private GameObject Player;
	private Rigidbody2D PlayerRigidbody;
	
	public Transform[] Elements;
	
	public float MaxDistanceX;
	public float[] VelocityX;
	
	/// <summary>
	/// Filled in Start from each element's local x; it must already have at least Elements.Length
	/// entries, as Start does not allocate it.
	/// </summary>
	public float[] StartXPos;
	
	
	private float PlayerLastPosX;
	
	
	
	public virtual void Start () {
		this.Player = GameObject.Find("Player");
		this.PlayerRigidbody = this.Player.GetComponent<Rigidbody2D>();
		for (var i = 0; i < this.Elements.Length; i++) {
			this.StartXPos[i] = this.Elements[i].transform.localPosition.x;
		}
	}
	 
	public virtual void MoveElements (int Index) {
		if (Index == 1) {
			for (var i = 0; i < this.Elements.Length; i++) {
				// Only element 0's offset is tested, so all elements stop together: with
				// StartXPos[0] 0 and MaxDistanceX 5, movement stops once element 0 is at -5.
				if (this.Elements[0].transform.localPosition.x > this.StartXPos[0] - this.MaxDistanceX) {
					var x = this.Elements[i].transform.localPosition.x - this.VelocityX[i] * Time.deltaTime;
					var p1 = this.Elements[i].transform.localPosition;
					p1.x = x;
					this.Elements[i].transform.localPosition = p1;
				};
			};
		};
		
		if (Index == -1) {
			for (var i2 = 0; i2 < this.Elements.Length; i2++) {
				if (this.Elements[0].transform.localPosition.x < this.StartXPos[0] + this.MaxDistanceX) {
					var x2 = this.Elements[i2].transform.localPosition.x + this.VelocityX[i2] * Time.deltaTime;
					var p2 = this.Elements[i2].transform.localPosition;
					p2.x = x2;
					this.Elements[i2].transform.localPosition = p2;
				};
			};
		};
	}
	
	public virtual void Update () {
		if (this.Player.transform.position.x != this.PlayerLastPosX) if (this.Player.transform.position.x > this.PlayerLastPosX) this.MoveElements(1);
		if (this.Player.transform.position.x != this.PlayerLastPosX) if (this.Player.transform.position.x < this.PlayerLastPosX) this.MoveElements(-1);
		
		
		this.PlayerLastPosX = this.Player.transform.position.x;
	}
}
