/*
 * A scene exit trigger. When the player's collider enters, it takes control away from the player
 * and stores NextSceneName and the spawn position in GameData. It also hides the HUD and menu,
 * stops the camera following and starts a one-second fade. While the fade runs, FixedUpdate walks
 * the player in MoveH's direction and Update lowers the camera audio, until the fade's completion
 * callback loads the "Loading" scene.
 */
using UnityEngine;

public class Changescene : MonoBehaviour
{
	GlobalVar Global;
	GameObject Player;
	PlayerControl PlayerControl;

	GameObject FadeEffect;

	public string NextSceneName;

	public float NextSceneX;
	public float NextSceneY;

	public int   MoveH;

	bool MovePlayer = false;

	AudioSource Audio;
	bool FadeAudio = false;

	public virtual  void Start ()
	{
		Global    = GameObject.Find ("GlobalVar").GetComponent<GlobalVar>();

		Player   = GameObject.Find ("Player");
		PlayerControl = Player.GetComponent<PlayerControl>();

		Audio     = Camera.main.transform.GetComponent<AudioSource> ();
		FadeEffect = Camera.main.transform.Find ("ChangeSceneEffect").gameObject;
	}

	public virtual  void FadeScreen ()
	{
		FadeEffect.SetActive (true);
	    // Fades the effect's alpha to 1 over one second, then calls ChangeScene.
	    LeanTween.alpha (FadeEffect, 1, 1).setOnComplete(ChangeScene);
	}

	public virtual  void ChangeScene ()
	{
		// The destination is not passed here; it is only stored in GameData.SceneName.
		ApplicationX.LoadLevel("Loading");
	}

	public virtual  void FixedUpdate ()
	{
		if (MovePlayer) {
			PlayerControl.Animator.SetBool ("Move", true);
			// A MoveH of 0 gives no horizontal motion and no flip. Moving right sets the x scale
			// to -1 and moving left sets it to 1.
			PlayerControl.Rigidbody2D.velocity = new Vector2 (MoveH * Global.PlayerSPD * Time.fixedDeltaTime, PlayerControl.Rigidbody2D.velocity.y);
			if (MoveH > 0) {
				Player.transform.localScale = Player.transform.localScale = new Vector3 (-1f, Player.transform.localScale.y, Player.transform.localScale.z);  
			}
			if (MoveH < 0) {
				Player.transform.localScale = Player.transform.localScale = new Vector3 (1f, Player.transform.localScale.y, Player.transform.localScale.z);  
			}
			if (PlayerControl.Rigidbody2D.velocity.y == 0) {
				PlayerControl.Animator.SetBool ("Fall",false);
			}
		}
	}

	public virtual  void Update ()
	{
		if (FadeAudio) {
			// Volume drops by about 1 per second.
			Audio.volume = Audio.volume - Time.deltaTime;
		}
	}

	public virtual  void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerCollider") {
			// The Move animation is restarted from its first frame only if it is not already
			// playing.
			if (!PlayerControl.Animator.GetBool("Move")) {
				PlayerControl.Animator.Play ("Move",-1,0);
			}
			PlayerControl.CollisionBox.SetActive (false);
			MovePlayer         = true;
			PlayerControl.Stop = true;

			Global.ChangeScene = true;
			Camera.main.transform.GetComponent<MainCamera> ().IsFollowPlayer = false;
			Camera.main.transform.Find("HUD").gameObject.SetActive (false);
			Camera.main.transform.Find("Menu").gameObject.SetActive (false);
			Global.GameData.PlayerPosX = NextSceneX;
			Global.GameData.PlayerPosY = NextSceneY;
			Global.GameData.SceneName  = NextSceneName;
			FadeAudio = true;

			FadeScreen ();
		}
	}

}
