/*
 * Drives a vertical list of illusion buttons with a highlight bar, scrolling the whole list once
 * the highlight reaches its limits. The public ActiveButtonArray is not filled in this class. On
 * enable, the Inizialize coroutine waits a frame, counts the buttons, sorts them by EquipID and
 * lays them out; on disable, everything is shifted back and reset. Update polls Controls unless
 * Help is shown. Controls moves IDCount and starts coroutines that step the highlight or every
 * button by DistanceY, wrapping from either end to the other, while ButtonCount shows
 * IDCount/AllButtons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class IllusionScrollView : MonoBehaviour
{
	private GlobalVar Global;

	public GameSystem GameSystem;

	private Transform SelectLight;

	public GameObject MenuSoundEffect;

	public GameObject IllusionDescription;

	public List<GameObject> ActiveButtonArray = new List<GameObject>();

	public int AllButtons;

	/// <summary>
	/// How many rows fit; buttons beyond this count are the overflow that MoveEndTop and OnDisable
	/// shift by.
	/// </summary>
	public int VisibleButton = 7;

	/// <summary>
	/// 1-based position of the highlight in the sorted list.
	/// </summary>
	public int IDCount = 1;

	private int MoveV;

	/// <summary>
	/// Pressed and Count give hold-to-repeat: one step per press, then another each time 0.18
	/// seconds of holding pass.
	/// </summary>
	private bool Pressed;

	private float Count;

	public float StartPosY;

	/// <summary>
	/// Serves as the running layout offset in FillScrollView and afterwards as the one-row step of
	/// every move.
	/// </summary>
	public float DistanceY;

	private Transform UpArrow;

	private Transform DownArrow;

	private TextMesh ButtonCount;

	public GameObject Title;

	public GameObject Help;

	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		SelectLight = transform.Find("SelectLight");
		UpArrow = transform.Find("ArrowUp");
		DownArrow = transform.Find("ArrowDown");
		ButtonCount = transform.Find("ButtonCount").GetComponent<TextMesh>();
		Title.GetComponent<TextMesh>().text = GameSystem.Illusions;
	}

	public virtual void OnEnable()
	{
		// A coroutine is needed because Inizialize yields to the end of the frame before counting.
		StartCoroutine(Inizialize());
	}

	public virtual void OnDisable()
	{
		// Moves every button down by the overflow distance, e.g. 10 buttons, 7 visible and a 1.2
		// step give 3.6; the list and counters are then reset so the next enable starts at the
		// first entry.
		if (AllButtons > VisibleButton)
		{
			for (int i = 0; i < ActiveButtonArray.Count; i++)
			{
				Vector3 localPosition = ActiveButtonArray[i].transform.localPosition;
				localPosition.y = localPosition.y - DistanceY * (float)(AllButtons - VisibleButton);
				ActiveButtonArray[i].transform.localPosition = localPosition;
			}
		}
		// Reset to 0 because FillScrollView uses it as the offset of the first button.
		DistanceY = 0f;
		ActiveButtonArray.Clear();
		AllButtons = 0;
		IDCount = 1;
		Vector3 lightPosition = SelectLight.localPosition;
		lightPosition.y = StartPosY;
		SelectLight.localPosition = lightPosition;
		SelectLight.gameObject.SetActive(false);
	}

	public virtual IEnumerator Inizialize()
	{
		ScreenAdapter.LeftAnchor(transform, 3.5f);
		// Counting after this wait includes entries added to the list earlier in the same frame.
		yield return new WaitForEndOfFrame();
		AllButtons = ActiveButtonArray.Count;
		if (AllButtons > 0)
		{
			SelectLight.gameObject.SetActive(true);
			FillScrollView();
		}
		else
		{
			SelectLight.gameObject.SetActive(false);
		}
		if (AllButtons > 0)
		{
			ButtonCount.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(IDCount.ToString(), "/"), AllButtons.ToString());
		}
		else
		{
			// An empty list shows 0/0 and keeps the highlight hidden.
			ButtonCount.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("0", "/"), AllButtons.ToString());
		}
	}

	public virtual void FillScrollView()
	{
		// Sorting by EquipID and then numbering from 1 makes each button's ID match its place in
		// the list, which IDCount follows.
		ActiveButtonArray.Sort(SortMethod);
		for (int i = 0; i < ActiveButtonArray.Count; i++)
		{
			ActiveButtonArray[i].GetComponent<IllusionButton>().ID = i + 1;
			Vector3 localPosition = ActiveButtonArray[i].transform.localPosition;
			// Buttons are stacked 1.2 apart, e.g. with StartPosY 2, three buttons land at 2, 0.8
			// and -0.4.
			localPosition.y = StartPosY - DistanceY;
			ActiveButtonArray[i].transform.localPosition = localPosition;
			DistanceY += 1.2f;
		}
		// After layout this becomes the one-row step used by the move coroutines and OnDisable.
		DistanceY = 1.2f;
	}

	/// <summary>
	/// Ascending EquipID order for List.Sort; buttons with equal EquipIDs get no guaranteed order.
	/// </summary>
	public virtual int SortMethod(GameObject A, GameObject B)
	{
		return A.GetComponent<IllusionButton>().EquipID.CompareTo(B.GetComponent<IllusionButton>().EquipID);
	}

	public virtual IEnumerator MoveAllButton(int Index)
	{
		yield return new WaitForEndOfFrame();
		// Index 1 moves the selection down: the highlight drops one step until it reaches
		// DownLimit, and from then on the buttons rise one step instead so the highlight stays at
		// the limit.
		if (Index == 1)
		{
			if (SelectLight.localPosition.y > transform.Find("DownLimit").localPosition.y)
			{
				Vector3 lightPosition = SelectLight.localPosition;
				lightPosition.y = SelectLight.localPosition.y - DistanceY;
				SelectLight.localPosition = lightPosition;
			}
			else
			{
				for (int i = 0; i < ActiveButtonArray.Count; i++)
				{
					if (Index == 1)
					{
						Vector3 localPosition = ActiveButtonArray[i].transform.localPosition;
						localPosition.y = localPosition.y + DistanceY;
						ActiveButtonArray[i].transform.localPosition = localPosition;
					}
				}
			}
		}
		// Index -1 mirrors this upward against UpLimit.
		if (Index == -1)
		{
			if (SelectLight.localPosition.y < transform.Find("UpLimit").localPosition.y)
			{
				Vector3 lightPosition = SelectLight.localPosition;
				lightPosition.y = SelectLight.localPosition.y + DistanceY;
				SelectLight.localPosition = lightPosition;
			}
			else
			{
				for (int i = 0; i < ActiveButtonArray.Count; i++)
				{
					Vector3 localPosition = ActiveButtonArray[i].transform.localPosition;
					localPosition.y = localPosition.y - DistanceY;
					ActiveButtonArray[i].transform.localPosition = localPosition;
				}
			}
		}
		ButtonCount.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(IDCount.ToString(), "/"), AllButtons.ToString());
	}

	/// <summary>
	/// Jumps to an end of the list: Index 1 goes to the last entry, Index -1 to the first.
	/// </summary>
	public virtual IEnumerator MoveEndTop(int Index)
	{
		yield return new WaitForEndOfFrame();
		if (Index == 1)
		{
			// With overflow, the highlight sits at DownLimit and the buttons rise by the whole
			// overflow distance; otherwise the highlight moves onto the last button's own y.
			if (AllButtons > VisibleButton)
			{
				Vector3 lightPosition = SelectLight.localPosition;
				lightPosition.y = transform.Find("DownLimit").localPosition.y;
				SelectLight.localPosition = lightPosition;
				for (int i = 0; i < ActiveButtonArray.Count; i++)
				{
					Vector3 localPosition = ActiveButtonArray[i].transform.localPosition;
					localPosition.y = localPosition.y + DistanceY * (float)(AllButtons - VisibleButton);
					ActiveButtonArray[i].transform.localPosition = localPosition;
				}
				IDCount = AllButtons;
			}
			else if (ActiveButtonArray.Count > 0)
			{
				Vector3 lightPosition = SelectLight.localPosition;
				lightPosition.y = ActiveButtonArray[AllButtons - 1].transform.localPosition.y;
				SelectLight.localPosition = lightPosition;
				IDCount = AllButtons;
			}
		}
		if (Index == -1)
		{
			Vector3 lightPosition = SelectLight.localPosition;
			lightPosition.y = transform.Find("UpLimit").localPosition.y;
			SelectLight.localPosition = lightPosition;
			IDCount = 1;
			// Returning to the first entry lowers every button by the same overflow distance.
			if (AllButtons > VisibleButton)
			{
				for (int i = 0; i < ActiveButtonArray.Count; i++)
				{
					Vector3 localPosition = ActiveButtonArray[i].transform.localPosition;
					localPosition.y = localPosition.y - DistanceY * (float)(AllButtons - VisibleButton);
					ActiveButtonArray[i].transform.localPosition = localPosition;
				}
			}
		}
		ButtonCount.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(IDCount.ToString(), "/"), AllButtons.ToString());
	}

	public virtual IEnumerator ArrowsBehaviour(int Index)
	{
		// Index 1 pulses the up arrow and -1 the down arrow to 1.1 scale for 0.15 seconds.
		if (Index == 1)
		{
			UpArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			UpArrow.localScale = new Vector2(1f, 1f);
		}
		if (Index == -1)
		{
			DownArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			DownArrow.localScale = new Vector2(1f, 1f);
		}
	}

	public virtual void Controls()
	{
		// Keyboard keys count only without a joystick, while the Vertical axis and the D-pad are
		// always read; the Down test runs second, so it wins if both match.
		if ((Input.GetKey(Global.GameControl.Up) && !InputX.JoystickConnected) || Input.GetAxis("Vertical") > 0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) > 0.5f || Input.GetButton(Global.GameControl.JoystickDPadUp))
		{
			MoveV = 1;
		}
		if ((Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected) || Input.GetAxis("Vertical") < -0.5f || Input.GetAxis(Global.GameControl.JoystickDPadY) < -0.5f || Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = -1;
		}
		// Without a joystick, MoveV is cleared whenever neither key is held, even if the Vertical
		// axis passed 0.5 above.
		if (!Input.GetKey(Global.GameControl.Up) && !Input.GetKey(Global.GameControl.Down) && !InputX.JoystickConnected)
		{
			MoveV = 0;
		}
		// With a joystick, MoveV is cleared only when the raw axis, the D-pad axis and both D-pad
		// buttons are all idle.
		if (InputX.JoystickConnected && !(Input.GetAxisRaw("Vertical") != 0f) && !(Input.GetAxis(Global.GameControl.JoystickDPadY) != 0f) && !Input.GetButton(Global.GameControl.JoystickDPadUp) && !Input.GetButton(Global.GameControl.JoystickDPadDown))
		{
			MoveV = 0;
		}
		// Down steps IDCount forward and scrolls with MoveAllButton(1); on the last entry it wraps
		// to the first through MoveEndTop(-1).
		if (MoveV < 0)
		{
			if (!Pressed && AllButtons > 0)
			{
				if (IDCount < AllButtons)
				{
					IDCount++;
					StartCoroutine(MoveAllButton(1));
					StartCoroutine(ArrowsBehaviour(-1));
				}
				else
				{
					StartCoroutine(MoveEndTop(-1));
				}
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			// While the input is held, Count grows by frame time and clears Pressed once it
			// reaches 0.18, so a step repeats about every 0.18 seconds.
			Count += Time.deltaTime;
			if (!(Count < 0.18f))
			{
				Pressed = false;
				Count = 0f;
			}
		}
		// Up mirrors this: IDCount goes back, and on the first entry it wraps to the last through
		// MoveEndTop(1).
		if (MoveV > 0 && AllButtons > 0)
		{
			if (!Pressed)
			{
				if (IDCount > 1)
				{
					IDCount--;
					StartCoroutine(MoveAllButton(-1));
					StartCoroutine(ArrowsBehaviour(1));
				}
				else
				{
					StartCoroutine(MoveEndTop(1));
				}
				MenuSoundEffect.SendMessage("PlayAudio", 2);
				Pressed = true;
			}
			Count += Time.deltaTime;
			if (!(Count < 0.18f))
			{
				Pressed = false;
				Count = 0f;
			}
		}
		// Releasing resets the repeat state so the next press moves at once.
		if (MoveV == 0)
		{
			Pressed = false;
			Count = 0f;
		}
	}

	public virtual void Update()
	{
		// Input is ignored while the Help object is active.
		if (!Help.activeSelf)
		{
			Controls();
		}
	}
}
