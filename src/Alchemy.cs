/*
 * Runs a submenu under a BonfireMenu parent: on each enable it looks up GlobalVar and GameSystem,
 * anchors its icons to the left edge and sets its title, then listens for Back to return to the
 * parent.
 */
using UnityEngine;
using System;
using System.Reflection.Emit;
using UnityEngine.Networking;
using UnityEngine.Networking;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class Alchemy : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	private BonfireMenu BonfireMenu;

	public GameObject MenuSoundEffect;
	public GameObject AlchemyItemShow;
	public GameObject Title;


	public virtual void OnEnable()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = (GameSystem)Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem));

		BonfireMenu = (BonfireMenu)transform.parent.GetComponent(typeof(BonfireMenu));

		ScreenAdapter.LeftAnchor(transform.Find("Icons"), 1.42f);

		Title.GetComponent<TextMesh>().text = GameSystem.Alchemy;
	}

	public virtual void Update()
	{
		// The keyboard Back key counts only while no joystick is connected, since && binds tighter
		// than ||; joystick button B always counts.
		if (Input.GetKeyDown(Global.GameControl.Back) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonB))
		{
			// Back does nothing while AlchemyItemShow is active.
			if (!AlchemyItemShow.activeSelf)
			{
				BonfireMenu.MainMenu = true;
				gameObject.SetActive(false);
				MenuSoundEffect.SendMessage("PlayAudio", 6);	
			}
		}
	}

	public virtual void Main()
	{

	}
}
