/*
 * Runs a vertical equipment list that scrolls by keyboard or joystick, with a highlight bar
 * marking the selected entry. Other code fills ActiveButtonArray; on enable, Inizialize waits one
 * frame, counts the entries, then sorts them, lays them out and updates the "selected/total"
 * counter. Each frame, Update reads input through Controls, which starts MoveAllButton for single
 * steps and MoveEndTop for wrap-around jumps. IDCount, DistanceY and the button positions are
 * shared state across these coroutines, and OnDisable resets them so the next enable starts again
 * from the top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EquipScrollView : MonoBehaviour
{
	GlobalVar Global;
	Transform SelectLight;
	GameObject Player;
	Animator PlayerAnimator;
	PlayerControl PlayerControl;
	public List < GameObject > ActiveButtonArray = new List < GameObject >();
	public GameObject MenuSoundEffect;
	public GameObject EquipsDescription;
	public GameObject Menu;
	GameMenu MenuScript;
	/// <summary>
	/// Set from ActiveButtonArray.Count in Inizialize; zero means the list is empty and all
	/// movement is ignored.
	/// </summary>
	public int AllButtons;
	public int VisibleButton = 5;
	/// <summary>
	/// Selected position, counted from 1, and shown as the left side of the counter.
	/// </summary>
	public int IDCount = 1;
	public GameObject Help;
	/// <summary>
	/// Vertical input this frame: 1 for up, -1 for down, 0 for none.
	/// </summary>
	int MoveV;
	/// <summary>
	/// Pressed and Count form a repeat timer, so a held input moves again only after 0.18 seconds.
	/// </summary>
	bool Pressed;
	float Count;
	public float StartPosY;
	/// <summary>
	/// Holds the running offset while FillScrollView lays out the buttons, then the 1.2 step used
	/// for every later move.
	/// </summary>
	public float DistanceY;
	Transform UpArrow;
	Transform DownArrow;
	TextMesh ButtonCount;

	public virtual void Start () 
	{
		Global = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent(typeof(GlobalVar));
		SelectLight = this.transform.Find ("SelectLight");
		MenuScript = Menu.GetComponent < GameMenu >();
		Player = GameObject.Find ("Player");
		PlayerAnimator = Player.GetComponent < Animator >();
		PlayerControl = Player.GetComponent < PlayerControl >();
		UpArrow = this.transform.Find ("ArrowUp");
		DownArrow = this.transform.Find ("ArrowDown");
		ButtonCount = this.transform.Find ("ButtonCount").GetComponent < TextMesh >();
	}

	public virtual void OnEnable () 
	{
		StartCoroutine (Inizialize ());
	}

	/// <summary>
	/// With 8 buttons, 5 visible and a step of 1.2, each button moves down by 1.2 * 3 = 3.6, the
	/// same offset that MoveEndTop adds when jumping to the end.
	/// </summary>
	public virtual void OnDisable () 
	{
		if(AllButtons > VisibleButton)
		{
			for(int i = 0; i < ActiveButtonArray.Count; i++)
			{
				float tmp = ActiveButtonArray[i].transform.localPosition.y - DistanceY*(AllButtons - VisibleButton);
				Vector3 v = ActiveButtonArray[i].transform.localPosition;
				ActiveButtonArray[i].transform.localPosition = v = new Vector3( v.x, tmp, v.z);
			}
		}
		// Zero is needed so the next FillScrollView places the first button exactly at StartPosY.
		DistanceY = 0;
		ActiveButtonArray.Clear (); 
		AllButtons = 0;
		IDCount = 1;
		float tmp2 = StartPosY;
		Vector3 v2 = SelectLight.localPosition;
		SelectLight.localPosition = v2 = new Vector3( v2.x, tmp2, v2.z);
		SelectLight.gameObject.SetActive (false);
	}
	
	public virtual IEnumerator Inizialize()
	{
		ScreenAdapter.LeftAnchor (this.transform, 3.5f);
		// Waiting one frame lets buttons added to ActiveButtonArray during this frame be included
		// in the count.
		yield return new WaitForEndOfFrame ();
		AllButtons = ActiveButtonArray.Count;
		if(AllButtons > 0)
		{
			SelectLight.gameObject.SetActive (true);
			FillScrollView ();
			ButtonCount.text = IDCount.ToString() + "/" + AllButtons.ToString ();
			EquipsDescription.GetComponent < EquipWeaponDescription >().Unlock.SetActive (false);
		}
		else
		{
			SelectLight.gameObject.SetActive (false);
			ButtonCount.text = 0.ToString() + "/" + AllButtons.ToString ();
			EquipsDescription.GetComponent < EquipWeaponDescription >().Unlock.SetActive (true);
		}
	}
	
	/// <summary>
	/// The list is sorted by EquipID, the equipped item is moved to the front, and IDs 1..n are
	/// assigned. With StartPosY 2, three buttons land at y 2, 0.8 and -0.4.
	/// </summary>
	public virtual void FillScrollView()
	{
		ActiveButtonArray.Sort (SortMethod);
		FindEquipped ();
		for(int i = 0; i < ActiveButtonArray.Count; i++)
		{
			ActiveButtonArray[i].GetComponent < EquipWeaponButton >().ID = i+1;
			float tmp = StartPosY - DistanceY;
			Vector3 v = ActiveButtonArray[i].transform.localPosition;
			ActiveButtonArray[i].transform.localPosition = v = new Vector3( v.x, tmp, v.z);
			DistanceY += 1.2f;
		}
		// After layout, DistanceY stops being an accumulator and becomes the one-row step size.
		DistanceY = 1.2f;
	}

	public virtual int SortMethod (GameObject A, GameObject B)
	{
		return A.GetComponent < EquipWeaponButton >().EquipID.CompareTo (B.GetComponent < EquipWeaponButton >().EquipID);
	}

	/// <summary>
	/// This is a swap, not an insert: the button that was first takes the equipped button's old
	/// slot, so the rest of the list is no longer fully sorted.
	/// </summary>
	public virtual void FindEquipped ()
	{
		for(int i = 0; i < ActiveButtonArray.Count; i++)
		if(ActiveButtonArray[i].GetComponent < EquipWeaponButton >().EquipID == Global.GameData.EquipID)
		{
			GameObject tmp = ActiveButtonArray[0];
			GameObject tmp2 = ActiveButtonArray[i];
			ActiveButtonArray[0] = tmp2;
			ActiveButtonArray[i] = tmp;
		}
	}
	
	/// <summary>
	/// Index 1 moves the selection down and -1 moves it up. The highlight moves until it reaches
	/// the DownLimit or UpLimit marker; after that, the whole list shifts one row the other way, so
	/// the highlight stays in place and the list scrolls under it.
	/// </summary>
	public virtual IEnumerator MoveAllButton( int Index)
	{
		yield return new WaitForEndOfFrame ();
		if(Index == 1)
		if(!(SelectLight.localPosition.y <= this.transform.Find ("DownLimit").localPosition.y))
		{
			float tmp = SelectLight.localPosition.y- DistanceY;
			Vector3 v = SelectLight.localPosition;
			SelectLight.localPosition = v = new Vector3( v.x, tmp, v.z);
		}
		else
		for(int i = 0; i < ActiveButtonArray.Count; i++)
		{
			if(Index == 1)
			{
				float tmp = ActiveButtonArray[i].transform.localPosition.y+DistanceY;
				Vector3 v = ActiveButtonArray[i].transform.localPosition;
				ActiveButtonArray[i].transform.localPosition = v = new Vector3( v.x, tmp, v.z);
			}
		}
		if(Index == -1)
		if(!(SelectLight.localPosition.y >= this.transform.Find ("UpLimit").localPosition.y))
		{
			float tmp = SelectLight.localPosition.y+DistanceY;
			Vector3 v = SelectLight.localPosition;
			SelectLight.localPosition = v = new Vector3( v.x, tmp, v.z);
		}
		else
		for(int i = 0; i < ActiveButtonArray.Count; i++)
		{
			float tmp = ActiveButtonArray[i].transform.localPosition.y-DistanceY;
			Vector3 v = ActiveButtonArray[i].transform.localPosition;
			ActiveButtonArray[i].transform.localPosition = v = new Vector3( v.x, tmp, v.z);
		}
		ButtonCount.text = IDCount.ToString() + "/" + AllButtons.ToString ();
	}
	
	/// <summary>
	/// Index 1 jumps to the last entry and -1 jumps to the first. When the list is longer than
	/// VisibleButton, the buttons shift by the full overflow and the highlight goes to a limit
	/// marker. A short list does not move, and the highlight goes straight to the last button's y.
	/// </summary>
	public virtual IEnumerator MoveEndTop( int Index)
	{
		yield return new WaitForEndOfFrame ();
		if(Index == 1)
		if(AllButtons > VisibleButton)
		{
			IDCount = AllButtons;
			float tmp = this.transform.Find ("DownLimit").localPosition.y;
			Vector3 v = SelectLight.localPosition;
			SelectLight.localPosition = v = new Vector3( v.x, tmp, v.z);
			for(int i = 0; i < ActiveButtonArray.Count; i++)
			{
				float tmp2 = ActiveButtonArray[i].transform.localPosition.y+DistanceY*(AllButtons - VisibleButton);
				Vector3 v2 = ActiveButtonArray[i].transform.localPosition;
				ActiveButtonArray[i].transform.localPosition = v2 = new Vector3( v2.x, tmp2, v2.z);
			}
		}
		else
		if(ActiveButtonArray.Count > 0)
		{
			float tmp = ActiveButtonArray[AllButtons-1].transform.localPosition.y;
			Vector3 v = SelectLight.localPosition;
			SelectLight.localPosition = v = new Vector3( v.x, tmp, v.z);
			IDCount = AllButtons;
		}
		if(Index == -1)
		{
			float tmp = this.transform.Find ("UpLimit").localPosition.y;
			Vector3 v = SelectLight.localPosition;
			SelectLight.localPosition = v = new Vector3( v.x, tmp, v.z);
			IDCount = 1;
			if(AllButtons > VisibleButton)
			{
				for(int i = 0; i < ActiveButtonArray.Count; i++)
				{
					float tmp2 = ActiveButtonArray[i].transform.localPosition.y-DistanceY*(AllButtons - VisibleButton);
					Vector3 v2 = ActiveButtonArray[i].transform.localPosition;
					ActiveButtonArray[i].transform.localPosition = v2 = new Vector3( v2.x, tmp2, v2.z);
				}
			}
		}
		ButtonCount.text = IDCount.ToString() + "/" + AllButtons.ToString ();
	}

	/// <summary>
	/// Pulses the arrow for the chosen direction to 1.1 scale for 0.15 seconds as visual feedback.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour( int Index)
	{
		if(Index == 1)
		{
			UpArrow.localScale = new Vector2 (1.1f, 1.1f);
			yield return new WaitForSeconds (0.15f);
			UpArrow.localScale = new Vector2 (1, 1);
		}
		if(Index == -1)
		{
			DownArrow.localScale = new Vector2 (1.1f, 1.1f);
			yield return new WaitForSeconds (0.15f);
			DownArrow.localScale = new Vector2 (1, 1);
		}
	}
	
	public virtual void Controls ()
	{
		// Keyboard keys count only while no joystick is connected; axes and D-pad always count.
		// Down is checked second, so it wins if both are held.
		if(Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
		MoveV = 1;
		if(Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
		MoveV = -1;
		if(!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
		MoveV = 0;
		if(InputX.JoystickConnected && Input.GetAxisRaw("Vertical") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadY) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
		MoveV = 0;
		if(MoveV < 0)
		{
			// At the last entry, moving down wraps to the top instead of stepping.
			if(!Pressed && AllButtons > 0)
			{
				if(IDCount < AllButtons)
				{
					IDCount = IDCount+1;
					StartCoroutine (MoveAllButton (1));
					StartCoroutine (ArrowsBehaviour (-1));
				}
				else
				StartCoroutine (MoveEndTop (-1));
				// A sound plays on every step or wrap, including when held input repeats.
				MenuSoundEffect.SendMessage ("PlayAudio", 2);
				Pressed = true;
			}
			Count = Count + Time.deltaTime;
			if(Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}
		if(MoveV > 0 && AllButtons > 0)
		{
			if(!Pressed)
			{
				// At the first entry, moving up wraps to the end of the list.
				if(IDCount > 1)
				{
					IDCount = IDCount-1;
					StartCoroutine (MoveAllButton (-1));
					StartCoroutine (ArrowsBehaviour (1));
				}
				else
				StartCoroutine (MoveEndTop (1));
				MenuSoundEffect.SendMessage ("PlayAudio", 2);
				Pressed = true;
			}
			Count = Count + Time.deltaTime;
			if(Count >= 0.18f)
			{
				Pressed = false;
				Count = 0;
			}
		}
		if(MoveV == 0)
		{
			Pressed = false;
			Count = 0;
		}
	}
	
	public virtual void Update () 
	{
		// Navigation is paused while the Help object is shown.
		if(!Help.activeSelf)
		Controls ();
	}
}
