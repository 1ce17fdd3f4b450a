/*
 * Handles doors that come in pairs. Pressing interact at an unlocked door on its open side unlocks
 * its ExitDoor, records it in GameData.Doors and plays VideoStart. VideoStart hides and freezes
 * the player, waits for the camera, moves the player to the exit's Point and lets the camera tween
 * there before giving back control. A locked door opens on interact when NormalDoor is set, or
 * when the key named by KeyItemID is held. A key door without its key, or any locked door
 * approached from its closed side, plays Audios[1] instead. Trigger enter and exit set CanPress,
 * the tip and the key log.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Door : MonoBehaviour
{
	private GlobalVar Global;
    private GameObject Player;
    private PlayerControl PlayerControl;
    private MainCamera MainCamera;
    private DialogUI DialogUI;
    private GameSystem GameSystem;
    private InfoLogSystem InfoLogSystem;
    private GameObject Light;
    private bool CanPress;
	public int DoorID;
	public int KeyItemID;
	public GameObject ExitDoor;
	public bool ClosedSide;
	public bool Lock;
	public bool NormalDoor;
	public bool RequiredKey;
	public bool MiniGameDoor;
	public float VideoTime;
	public Sprite DoorOpen;
	public AudioClip[] Audios;

	public Door ()
	{
		Lock = true;
		NormalDoor = true;
	}

	public virtual void Start ()
	{
		Global = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent (typeof(GlobalVar));
        Player = GameObject.Find ("Player");
        this.PlayerControl = Player.GetComponent<PlayerControl> ();
        Light = transform.Find ("Light").gameObject;
        this.MainCamera = Camera.main.transform.GetComponent<MainCamera> ();
        this.DialogUI = Camera.main.transform.Find ("DialogUI").GetComponent<DialogUI> ();
        this.GameSystem = Camera.main.transform.Find ("GameSystem").GetComponent<GameSystem> ();
        this.InfoLogSystem = Camera.main.transform.Find ("HUD").Find ("InfoLogSystem").GetComponent<InfoLogSystem> ();
		
		// DoorID and KeyItemID are 1-based indexes into the GameData arrays; a door saved as open
		// starts unlocked, with its open sprite and light.
		if (Global.GameData.Doors [DoorID - 1]) {
			GetComponent<SpriteRenderer> ().sprite = DoorOpen;
            Light.SetActive (true);
			ClosedSide = false;
			Lock = false;
		}
	}

	public virtual IEnumerator VideoStart ()
	{
	    Player.GetComponent<SpriteRenderer> ().color = new Color (Player.GetComponent<SpriteRenderer> ().color.r, Player.GetComponent<SpriteRenderer> ().color.g, Player.GetComponent<SpriteRenderer> ().color.b, 0);
        Player.transform.Find ("PlayerWeapons").gameObject.SetActive (false);
        this.PlayerControl.Stop = true;
        this.PlayerControl.CollisionBox.SetActive (false);
        this.PlayerControl.Rigidbody2D.velocity = Vector2.zero;
        this.PlayerControl.Animator.SetBool ("Move", false);
        this.PlayerControl.Animator.Play ("Idle", -1, 0);
        this.DialogUI.ShowBars (0.3f, false);
        Global.DialogActive = true;
        Camera.main.transform.Find ("HUD").gameObject.SetActive (false);
        transform.Find ("Tip").gameObject.SetActive (false);

	    // Waits frame by frame until MainCamera reports idle before moving the player.
	    while (!this.MainCamera.IsCameraIdle) {
		    yield return null;
	    }
	    
	    Player.transform.position = new Vector3 (ExitDoor.transform.Find ("Point").position.x, ExitDoor.transform.Find ("Point").position.y, Player.transform.position.z);
        Player.transform.Find ("PlayerWeapons").gameObject.SetActive (true);
        Player.GetComponent<SpriteRenderer> ().color = new Color (Player.GetComponent<SpriteRenderer> ().color.r, Player.GetComponent<SpriteRenderer> ().color.g, Player.GetComponent<SpriteRenderer> ().color.b, 1);
        // The camera tweens back over VideoTime while it is not following the player. The
        // coroutine waits the same VideoTime, then 0.3 seconds for the bars, before it restores
        // the HUD, camera following, control and the collision box.
        this.MainCamera.TweenTime = VideoTime;
        this.MainCamera.DelayTime = 0;
        this.MainCamera.IsFollowPlayer = false;
        this.MainCamera.ReturnCamera ();
	    yield return new WaitForSeconds (VideoTime);
        this.DialogUI.HideBars (0.3f);
		yield return new WaitForSeconds (0.3f);
        Camera.main.transform.Find ("HUD").gameObject.SetActive (true);
        this.MainCamera.IsFollowPlayer = true;
        this.PlayerControl.Stop = false;
        this.PlayerControl.CollisionBox.SetActive (true);
        Global.DialogActive = false;
    }

	public virtual void PlayAudio (int Index)
	{
		GetComponent<AudioSource> ().clip = Audios [Index];
		GetComponent<AudioSource> ().Play ();
	}

	public virtual void OpenDoor ()
	{
		Light.SetActive (true);
		GetComponent<SpriteRenderer> ().sprite = DoorOpen;
		Global.GameData.Doors [DoorID - 1] = true;
		
		if (RequiredKey) {
			this.InfoLogSystem.HideLog1 ();
		}
	}

	public virtual void Update ()
	{
		var True = true;

		// The two blocks are checked in order on each frame. The first walks through an unlocked
		// door and clears CanPress, so the second cannot also run. A locked door opened by the
		// second block is walked through only on a later press.
		if (this.PlayerControl.PlayerCanInteract () == True) {
			if (CanPress && ClosedSide == false && Lock == false)
				if (Input.GetKeyDown (Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonRB)) {
					ExitDoor.GetComponent<Door> ().ClosedSide = false;
					ExitDoor.GetComponent<Door> ().Lock = false;
					ExitDoor.GetComponent<SpriteRenderer> ().sprite = DoorOpen;
					ExitDoor.transform.Find ("Light").gameObject.SetActive (true);
					Global.GameData.Doors [ExitDoor.GetComponent<Door> ().DoorID - 1] = true;
					StartCoroutine(VideoStart ());
					CanPress = false;
				}
			
			if (CanPress && Lock == true)
				if (Input.GetKeyDown (Global.GameControl.InteractKey) && !InputX.JoystickConnected || Input.GetButtonDown (Global.GameControl.JoystickButtonRB))
					if (ClosedSide == false) {
						if (NormalDoor) {
							Lock = false;
							OpenDoor ();
							PlayAudio (0);
						}
                        
						// A key door opens when KeyQuantity for its key is above zero, and
						// otherwise plays Audios[1].
						if (RequiredKey && Global.GameData.KeyQuantity [KeyItemID - 1] > 0) {
							Lock = false;
							OpenDoor ();
							PlayAudio (0);
						} else if (RequiredKey) {
							PlayAudio (1);
						}
					} else {
						// A locked door approached from its closed side does not open from here
						// and plays Audios[1].
						PlayAudio (1);
					}
		}
	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			transform.Find ("Tip").gameObject.SetActive (true);
			CanPress = true;
			
			if (!Global.GameData.Doors [DoorID - 1] && RequiredKey) {
				// For a key door that is not yet open, shows the key's icon and name with the held
				// count over 1 in a green tint.
				this.InfoLogSystem.ShowLog1 (this.GameSystem.KeyIcon [KeyItemID - 1], this.GameSystem.KeyNames [KeyItemID - 1] + " " + Global.GameData.KeyQuantity [KeyItemID - 1] + "/1", new Color32 ((byte)(208), (byte)(255), (byte)(120), (byte)(255)));
			}
		}
	}

	public virtual void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			transform.Find ("Tip").gameObject.SetActive (false);
			CanPress = false;
			
			if (RequiredKey) {
				this.InfoLogSystem.HideLog1 ();
			}
		}
	}

	public virtual void Main ()
	{
	}
}
