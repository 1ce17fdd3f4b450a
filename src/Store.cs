/*
 * Runs a two-page store menu that switches pages with horizontal keyboard, axis or D-pad input and
 * closes on the back button. Each unpaused frame, Update calls Controls, which turns the held
 * direction into MoveH and steps IDCount between 1 and 2 with wraparound. ChangeStorePage then
 * shows the matching page and icon and sets the page title. ArrowsBehaviour briefly enlarges the
 * arrow on the side moved toward. Close resets the repeat state before deactivating the object, so
 * a held direction does not carry over to the next time it is shown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Store : MonoBehaviour
{
	private GlobalVar Global;

	private GameSystem GameSystem;

	/// <summary>
	/// Current page, always 1 or 2; it starts at 1 and wraps in both directions in Controls.
	/// </summary>
	private int IDCount;

	/// <summary>
	/// Direction held this frame: -1 left, 1 right, 0 none.
	/// </summary>
	private int MoveH;

	/// <summary>
	/// Auto-repeat latch: while set, no further page step happens until Count reaches 0.18 seconds
	/// of continuous hold.
	/// </summary>
	private bool Pressed;

	private float Count;

	public GameObject[] StorePage;

	public GameObject[] StorePageIcon;

	public GameObject PageName;

	private TextMesh PageNameText;

	private Transform LeftArrow;

	private Transform RightArrow;

	public GameObject Title;

	public GameObject MenuSoundEffect;

	public Store()
	{
		IDCount = 1;
	}

	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		PageNameText = PageName.GetComponent<TextMesh>();
		// Must run after PageNameText is cached on the line above, because ChangeStorePage writes
		// to it.
		ChangeStorePage(IDCount);
		LeftArrow = transform.Find("Icons").Find("LeftArrow");
		RightArrow = transform.Find("Icons").Find("RightArrow");
		Title.GetComponent<TextMesh>().text = GameSystem.Emporium;
	}

	public virtual void OnEnable()
	{
		ScreenAdapter.LeftAnchor(transform.Find("Icons"), 2f);
	}

	public virtual void Controls()
	{
		// Keyboard keys count only when no joystick is connected, while the axis and D-pad count
		// in either case. If right and left are both held, the left test runs second and wins.
		if ((Input.GetKey(Global.GameControl.Right) && !InputX.JoystickConnected) || (Input.GetAxis("Horizontal") == 1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == 1 || Input.GetButton(Global.GameControl.JoystickDPadRight)))
		{
			MoveH = 1;
		}
		if ((Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected) || (Input.GetAxis("Horizontal") == -1 || Input.GetAxis(Global.GameControl.JoystickDPadX) == -1 || Input.GetButton(Global.GameControl.JoystickDPadLeft)))
		{
			MoveH = -1;
		}
		// Each of these two tests clears the direction, one for keyboard-only play and one for
		// joystick play, once every input they watch is neutral.
		if (!Input.GetKey(Global.GameControl.Right) && !Input.GetKey(Global.GameControl.Left) && !InputX.JoystickConnected)
		{
			MoveH = 0;
		}
		if (InputX.JoystickConnected && Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxis(Global.GameControl.JoystickDPadX) == 0 && !Input.GetButton(Global.GameControl.JoystickDPadRight) && !Input.GetButton(Global.GameControl.JoystickDPadLeft))
		{
			MoveH = 0;
		}
		if (MoveH < 0)
		{
			if (!Pressed)
			{
				// Wraps around, so moving left from page 1 lands on page 2.
				if (IDCount > 1)
				{
					IDCount--;
				}
				else
				{
					IDCount = 2;
				}
				StartCoroutine(ArrowsBehaviour(-1));
				ChangeStorePage(IDCount);
				MenuSoundEffect.SendMessage("PlayAudio", 4);
				Pressed = true;
			}
			// Example: when left is held, the page steps on the first frame. Count then
			// accumulates frame time until it reaches 0.18, Pressed clears, and the next frame
			// steps again. This gives about one page change every 0.18 seconds.
			Count += Time.deltaTime;
			if (!(Count < 0.18f))
			{
				Pressed = false;
				Count = 0;
			}
		}
		if (MoveH > 0)
		{
			if (!Pressed)
			{
				if (IDCount < 2)
				{
					IDCount++;
				}
				else
				{
					IDCount = 1;
				}
				StartCoroutine(ArrowsBehaviour(1));
				ChangeStorePage(IDCount);
				MenuSoundEffect.SendMessage("PlayAudio", 4);
				Pressed = true;
			}
			Count += Time.deltaTime;
			if (!(Count < 0.18f))
			{
				Pressed = false;
				Count = 0;
			}
		}
		// Releasing the direction resets the latch, so the next press acts at once.
		if (MoveH == 0)
		{
			Pressed = false;
			Count = 0;
		}
	}

	/// <summary>
	/// Index 1 pops the right arrow and -1 the left arrow, each for 0.15 seconds. Any other value
	/// does nothing.
	/// </summary>
	public virtual IEnumerator ArrowsBehaviour(int Index)
	{
		if (Index == 1)
		{
			RightArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			RightArrow.localScale = new Vector2(1, 1);
		}
		if (Index == -1)
		{
			LeftArrow.localScale = new Vector2(1.1f, 1.1f);
			yield return new WaitForSeconds(0.15f);
			LeftArrow.localScale = new Vector2(1, 1);
		}
	}

	public virtual void Close()
	{
		MoveH = 0;
		Pressed = false;
		Count = 0;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Indexes other than 1 or 2 leave the display unchanged. Both arrays need at least two
	/// entries.
	/// </summary>
	public virtual void ChangeStorePage(int Index)
	{
		int num = Index;
		switch (num)
		{
			case 1:
				StorePage[0].SetActive(true);
				StorePage[1].SetActive(false);
				StorePageIcon[0].SetActive(true);
				StorePageIcon[1].SetActive(false);
				PageNameText.text = GameSystem.Consumable;
				break;
			case 2:
				StorePage[0].SetActive(false);
				StorePage[1].SetActive(true);
				StorePageIcon[0].SetActive(false);
				StorePageIcon[1].SetActive(true);
				PageNameText.text = GameSystem.Material;
				break;
		}
	}

	public virtual void Update()
	{
		// While paused, neither page navigation nor closing reacts.
		if (!Global.Pause)
		{
			Controls();
			if ((Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected) || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
			{
				MenuSoundEffect.SendMessage("PlayAudio", 6);
				Close();
			}
		}
	}

	public virtual void Main()
	{
	}
}
