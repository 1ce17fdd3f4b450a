/*
 * A lock-picking minigame. A pick slides back and forth between the Min and Max children, while a
 * keyhole sits at a random x between them. Pressing confirm while the pick overlaps the KeyHole
 * layer counts a success and moves the keyhole; after BurgleCount successes, Unlock is set, the
 * player is released and the object disables itself. The Other key or Y also sets Unlock at once,
 * while Back or B closes the game without setting it. OnEnable re-randomizes everything each time
 * the object is enabled.
 */
using UnityEngine;

public class BurgleMiniGames : MonoBehaviour
{
	GlobalVar Global;

	PlayerControl PlayerControl;

	Transform Min;
	Transform Max;
	Transform Picklock;
	Transform KeyHole;

	int   Direction = 0;
	float KeyHolePos;
	bool  PicklockSensor = false;
	int   UnlockCount = 0;

	public float SPD;
	public bool Unlock = false;
	public int  BurgleCount;

	public GameObject MenuSoundEffect;

	public virtual  void OnEnable ()
	{
		Global   = GameObject.Find ("GlobalVar").GetComponent<GlobalVar>();

		PlayerControl = GameObject.Find ("Player").GetComponent<PlayerControl>();

		Min         = transform.Find ("Min");
		Max         = transform.Find ("Max");
		Picklock    = transform.Find ("Picklock");
		KeyHole     = transform.Find ("KeyHole");
		// Random.Range(0, 2) gives 0 or 1, so Direction becomes -1 or 1. The pick then starts at
		// Min when moving toward Max, and at Max otherwise.
		Direction   = Random.Range (0, 2) * 2 - 1;
		KeyHolePos  = Random.Range (Min.localPosition.x, Max.localPosition.x);
		KeyHole.localPosition = new Vector3 (KeyHolePos, KeyHole.localPosition.y, KeyHole.localPosition.z);
		if (Direction == 1) {
			Picklock.transform.localPosition = new Vector3 (Min.localPosition.x, Picklock.transform.localPosition.y, Picklock.transform.localPosition.z);
		} else {
			Picklock.transform.localPosition = new Vector3 (Max.localPosition.x, Picklock.transform.localPosition.y, Picklock.transform.localPosition.z);
		}
		// Resets progress so that enabling the object again starts a fresh attempt with Unlock
		// false.
		UnlockCount = 0;
		Unlock      = false;
	}

	public virtual  void Update ()
	{
		// A zero-length linecast acts as a point test against the KeyHole layer at the pick's
		// position.
		PicklockSensor = Physics2D.Linecast (Picklock.position, Picklock.position, 1 << LayerMask.NameToLayer ("KeyHole"));

		// The end is detected by exact equality, which MoveTowards reaches. After a flip to -1,
		// the second block runs in the same frame and starts the move back.
		if (Direction == 1) {
			Picklock.localPosition = Vector3.MoveTowards (Picklock.localPosition, new Vector3 (Max.localPosition.x, Picklock.localPosition.y, 0.1f), SPD * Time.deltaTime);
			if (Picklock.localPosition.x == Max.localPosition.x) {
				Direction = -1;
			}
		}
		if (Direction == -1) {
			Picklock.localPosition = Vector3.MoveTowards (Picklock.localPosition, new Vector3 (Min.localPosition.x, Picklock.localPosition.y, 0.1f), SPD * Time.deltaTime);
			if (Picklock.localPosition.x == Min.localPosition.x) {
				Direction = 1;
			}
		}
		if (PicklockSensor && ((Input.GetKeyDown (Global.GameControl.Confirm) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonA))) {
			UnlockCount++;
			KeyHolePos = Random.Range (Min.localPosition.x, Max.localPosition.x);
			KeyHole.localPosition = new Vector3 (KeyHolePos, KeyHole.localPosition.y, KeyHole.localPosition.z);
			// Example: with BurgleCount 3, the third hit unlocks. With BurgleCount 0 or less, the
			// first hit does.
			if (UnlockCount >= BurgleCount) {
				Unlock = true;
				PlayerControl.Stop = false;
				gameObject.SetActive (false);
			}
		}
		if ((Input.GetKeyDown (Global.GameControl.Other) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonY)) {
			Unlock = true;
			PlayerControl.Stop = false;
			gameObject.SetActive (false);
		}
		// Unlock stays false on this path.
		if ((Input.GetKeyDown (Global.GameControl.Back) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonB)) {			
			MenuSoundEffect.SendMessage("PlayAudio", (object) 6);
			PlayerControl.Stop = false;
			gameObject.SetActive (false);
		}
	}

}
