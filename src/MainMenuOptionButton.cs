/*
 * Shows one entry of the options list on the parent MainMenuOptions, labelled from OptionsButton
 * by its 1-based ID. It lights up and takes the shared Cursor when selected. It also rewrites its
 * text every frame, so audio and quality changes made by MainMenuOptions show at once.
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
public class MainMenuOptionButton : MonoBehaviour
{
	private GlobalVar Global;
	private MainMenuOptions Options;
	private GameObject ButtonLight;
	public int ID;
	public Transform Cursor;
	public bool AudioButton;
	public bool QualityButton;

	private TextMesh Text;


	public virtual void OnEnable()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Options = (MainMenuOptions)transform.parent.GetComponent(typeof(MainMenuOptions));
		ButtonLight = transform.Find("Light").gameObject;
		Text = (TextMesh)transform.Find("Text").GetComponent(typeof(TextMesh));
		Text.text = Options.GameSystem.OptionsButton[ID - 1];
		CheckAudio();
		ChangeQuality();
	}

	public virtual void CheckAudio()
	{
		if (AudioButton)
		{
			if (Global.GameSettings.Audio)
				Text.text = Options.GameSystem.OptionsButton[ID - 1] + ": ON";
			else
				Text.text = Options.GameSystem.OptionsButton[ID - 1] + ": OFF";
		}
	}

	public virtual void ChangeQuality()
	{
		if (QualityButton)
			Text.text = Options.GameSystem.OptionsButton[4] + ": " + Options.GameSystem.Quality[Global.GameSettings.QualityIndex];
	}

	public virtual void Update()
	{
		if (!Global.Pause)
		{
			if (ID == Options.IDCount)
			{
				ButtonLight.SetActive(true);
				Vector3 cursorPosition = Cursor.localPosition;
				// Unlike the main menu buttons, no 0.1 offset is added here.
				cursorPosition.y = transform.localPosition.y;
				Cursor.localPosition = cursorPosition;
			}
			else
			{
				ButtonLight.SetActive(false);
			}

			CheckAudio();
			ChangeQuality();
		}
	}

	public virtual void Main()
	{

	}
}
