/*
 * A build site that the player can finish once they hold enough materials. Entering its trigger
 * shows each required material as "held/required". Pressing interact with enough stock freezes the
 * player, HUD and dialog state. FixedUpdate then walks the player to the Point child, plays the
 * build animation and starts RemoveAndSpawn, which spends the materials, reveals Build, records
 * the building in GameData and destroys the site. The Touched, StartBulding and PlayerStopMoving
 * flags hand control from the trigger to Update, FixedUpdate and the coroutine, in that order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Building : MonoBehaviour
{
	GlobalVar Global;
	GameSystem GameSystem;
	InfoLogSystem InfoLogSystem;

	GameObject Player;
	PlayerControl PlayerControl;
	DialogUI DialogUI;

	GameObject Tip;
	Transform  Point;

	/// <summary>
	/// 1-based index into GameData.Building, so ID 1 reads Building[0].
	/// </summary>
	public int ID;

	/// <summary>
	/// 1-based indexes into GameData.MaterialQuantity and GameSystem's MaterialIcon and
	/// MaterialNames arrays.
	/// </summary>
	public int Material1ID;
	public int Material2ID;

	/// <summary>
	/// A Request2Quantity of 0 means only the first material is needed, and every read of
	/// Material2ID is skipped.
	/// </summary>
	public int Request1Quantity;
	public int Request2Quantity;

	public GameObject Build;
	public GameObject MenuSoundEffect;

	bool Touched = false;
	int  MoveH;
	bool PlayerStopMoving;
	bool StartBulding;

	public virtual void Start ()
	{
		Global   = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent (typeof(GlobalVar));
		GameSystem  = Camera.main.transform.Find ("GameSystem").GetComponent<GameSystem> ();
		InfoLogSystem = Camera.main.transform.Find ("HUD").Find ("InfoLogSystem").GetComponent<InfoLogSystem> ();

		Player       = GameObject.Find ("Player");
		PlayerControl = Player.GetComponent<PlayerControl> ();
		DialogUI     = Camera.main.transform.Find ("DialogUI").GetComponent<DialogUI> ();

		Tip   = transform.Find ("Tip").gameObject;
		Point = transform.Find ("Point");

		// Already built in saved data: show the finished structure and unparent it before Destroy,
		// so it is not destroyed along with this site.
		if (Global.GameData.Building [ID - 1]) {
			Build.SetActive (true);
			Build.transform.parent = null;
			Destroy (gameObject);
		}		
	}

	/// <summary>
	/// Both branches set the player's x scale to -1 when the target is to their right and to 1 when
	/// it is to their left. Center picks the target: Point while walking, or this object's centre
	/// once the player has arrived. On a tie, the Point branch gives 1 and the centre branch gives
	/// -1.
	/// </summary>
	public virtual void FlipPlayerX (bool Center)
	{
		if (!Center) {
			if (Point.position.x <= Player.transform.position.x) {
				Player.transform.localScale = Player.transform.localScale = new Vector3 (1f, Player.transform.localScale.y, Player.transform.localScale.z);  
			} else {
				Player.transform.localScale = Player.transform.localScale = new Vector3 (-1f, Player.transform.localScale.y, Player.transform.localScale.z);  
			}
		} else {
			if (Player.transform.position.x <= transform.position.x) {
				Player.transform.localScale = Player.transform.localScale = new Vector3 (-1f, Player.transform.localScale.y, Player.transform.localScale.z);  
			} else {
				Player.transform.localScale = Player.transform.localScale = new Vector3 (1f, Player.transform.localScale.y, Player.transform.localScale.z);  
			}
		}
	}

	/// <summary>
	/// Called with T = 1.7 once the build animation starts, so the structure appears after that
	/// delay.
	/// </summary>
	public virtual IEnumerator RemoveAndSpawn(float T)
	{
		InfoLogSystem.ResetPos ();
		yield return new WaitForSeconds (T);
		DialogUI.HideBars (0.3f);
		Build.SetActive (true);
		Build.GetComponent<AudioSource> ().Play ();
		Build.transform.Find("Effect").gameObject.SetActive (true);
		Build.transform.parent = null;
		// Spends the materials: holding 5 with Request1Quantity 3 leaves 2.
		Global.GameData.MaterialQuantity [Material1ID - 1] = Global.GameData.MaterialQuantity [Material1ID - 1] - Request1Quantity;
		if (Request2Quantity > 0) {
			Global.GameData.MaterialQuantity [Material2ID - 1] = Global.GameData.MaterialQuantity [Material2ID - 1] - Request2Quantity;
		}
		// Makes the site's sprite fully transparent so only the revealed Build remains visible.
		Color SpriteColor = GetComponent<SpriteRenderer> ().color;
		SpriteColor.a = 0;
		GetComponent<SpriteRenderer> ().color = SpriteColor;
		// With this flag set, a later Start on this site destroys it at once.
		Global.GameData.Building [ID - 1] = true;
		// Waits 0.3 s more before giving control back to the player.
		yield return new WaitForSeconds (0.3f);
		Global.DialogActive          = false;
		PlayerControl.Stop           = false;
		PlayerControl.CollisionBox.SetActive (true);
		Camera.main.transform.Find("HUD").gameObject.SetActive (true);
		// Destroying the object also ends this coroutine, so it is the last step.
		Destroy (gameObject);
	}
		
	public virtual void Update ()
	{
		if (Touched && (PlayerControl.PlayerCanInteract () == true)) {
			// The keyboard key counts only when no joystick is connected, while the RB button
			// counts either way.
			if ((Input.GetKeyDown(Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonRB) )) {
				// Example: with Request1Quantity 3 and Request2Quantity 0, holding 3 passes. With
				// Request2Quantity 2 and only 1 of the second material, the check fails and menu
				// sound 0 plays.
				if ( (Global.GameData.MaterialQuantity [Material1ID - 1] >= Request1Quantity && Request2Quantity == 0) || 
					(Request2Quantity > 0 && Global.GameData.MaterialQuantity [Material1ID - 1] >= Request1Quantity && Global.GameData.MaterialQuantity [Material2ID - 1] >= Request2Quantity) ) {
					Global.DialogActive          = true;
					PlayerControl.Stop           = true;
					// Only horizontal velocity is cleared, so a player in mid-air keeps falling.
					PlayerControl.Rigidbody2D.velocity = new Vector2 (0, PlayerControl.Rigidbody2D.velocity.y);
					PlayerControl.CollisionBox.SetActive (false);
					Camera.main.transform.Find("HUD").gameObject.SetActive (false);
					Tip.SetActive (false);
					DialogUI.ShowBars (0.3f, false);	
					StartBulding = true;	
				}
					else {
					MenuSoundEffect.SendMessage ("PlayAudio", 0);
				}
			}
		}
	}

	public virtual void FixedUpdate ()
	{
		// Each fixed step moves the player at most PlayerSPD / 50 * fixedDeltaTime toward Point's
		// x, keeping the current y and forcing z to -1.
		if (Global.DialogActive) {
			if (StartBulding) {
				if (!PlayerStopMoving) {
					PlayerControl.Animator.SetBool ("Move", true);
					FlipPlayerX (false);			
					Player.transform.position = Vector3.MoveTowards (Player.transform.position, new Vector3 (transform.Find ("Point").transform.position.x, Player.transform.position.y, -1), Global.PlayerSPD / 50 * Time.fixedDeltaTime);
				}

				// The exact equality can hold because MoveTowards lands exactly on its target when
				// the remaining distance is within one step. PlayerStopMoving makes sure the
				// coroutine starts only once.
				if (Player.transform.position == new Vector3 (transform.Find ("Point").transform.position.x, Player.transform.position.y, -1)) {
					if (!PlayerStopMoving) {
						FlipPlayerX (true);
						PlayerControl.Animator.SetBool ("Move", false);
						PlayerControl.Animator.Play ("Build",-1,0);
						StartCoroutine(RemoveAndSpawn (1.7f));
						PlayerStopMoving = true;
					}
				}

			}
		}
	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerCollider") {
			Touched = true;
			Tip.SetActive (true);
			// Shows a line such as "name  2/3", and adds a second line only when a second material
			// is required.
			InfoLogSystem.ShowLog1 (GameSystem.MaterialIcon [Material1ID - 1], GameSystem.MaterialNames [Material1ID - 1] + "  " + Global.GameData.MaterialQuantity [Material1ID - 1].ToString () + "/" + Request1Quantity.ToString (), new Color32 (255, 255, 255, 255));
			if (Request2Quantity > 0) {
				InfoLogSystem.ShowLog2 (GameSystem.MaterialIcon [Material2ID - 1], GameSystem.MaterialNames [Material2ID - 1] + "  " + Global.GameData.MaterialQuantity [Material2ID - 1].ToString () + "/" + Request2Quantity.ToString (), new Color32 (255, 255, 255, 255));
			}
		}
	}

	public virtual void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "PlayerCollider") {
			Touched = false;
			Tip.SetActive (false);
			// Both logs are hidden even when only the first was shown.
			InfoLogSystem.HideLog1 ();
			InfoLogSystem.HideLog2 ();
		}
	}

}
