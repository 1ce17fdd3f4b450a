/*
 * Launches the player upward when they stand on top of this platform. A collision from above marks
 * it touched, plays its sound and shows the Effect object for 0.3 s. Update then resets the
 * player's vertical speed and adds JumpForce once PlayerControl.JumpPlatformSensor is true.
 * Leaving from above clears the player's jump, attack and skill flags, so a fresh jump is
 * possible.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JumpPlatform : MonoBehaviour {
	
	GlobalVar Global;	
	
	GameObject Player;		
	PlayerControl PlayerControl;

	Animator Animator;
	GameObject Effect;		

	bool Touched;		
	bool Jump;			
	
	public float JumpForce;	
	
	public JumpPlatform () {
		JumpForce = 3000;
	}
	
	public void Start () {
		

		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));

		Player = GameObject.Find("Player");
		PlayerControl = Player.GetComponent<PlayerControl>();

		Animator = GetComponent<Animator>();
		Effect = transform.Find("Effect").gameObject;
	}
	
	public void Update () {
		
		//如果接觸到平台而且為跳躍狀態
		if (Touched && PlayerControl.JumpPlatformSensor) {

			PlayerControl.Animator.Play("Jump",-1,0.0f);
			// Zeroing vertical speed first makes the launch height the same whether the player was
			// falling or rising.
			PlayerControl.Rigidbody2D.velocity = new Vector2(PlayerControl.Rigidbody2D.velocity.x,0);
			PlayerControl.Rigidbody2D.AddForce(new Vector2(0,JumpForce));
			Touched = false;
		}
	}
	
	public IEnumerator EffectBehaviour() {
		Effect.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		Effect.SetActive(false);
	}
	
	public void ResetAniamtion() {
		Animator.SetBool("Action",false);
	}

	public void OnCollisionStay2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			// Only contact from above counts; a side hit with the foot below the collider's top
			// edge is ignored.
			if (Player.transform.Find("Foot").position.y >= GetComponent<Collider2D>().bounds.max.y) {
				if (!Touched) {
					GetComponent<AudioSource>().Play();
					StartCoroutine("EffectBehaviour");
				}
				Touched = true;
				Animator.SetBool("Action",true); 
			}
		}
	}

	public void OnCollisionExit2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			if (Player.transform.Find("Foot").position.y > GetComponent<Collider2D>().bounds.max.y) {
				PlayerControl.Jump = false;
				PlayerControl.DoubleJump = false;
				PlayerControl.Attack = false;
				PlayerControl.JumpAction = false;
				PlayerControl.SpecialSkill = false;
				PlayerControl.CanMove = true;
				Touched = false;
			}
		}
	}
}
