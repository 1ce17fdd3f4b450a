/*
 * Shows the demo warning texts from GameSystem.DemoWarning and hides the cursor, then on the first
 * Confirm plays a sound and fades the Dark child in over one second before loading the Intro
 * scene.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DemoWarning : MonoBehaviour
{
	GlobalVar Global;
	GameSystem GameSystem;
	
	TextMesh Warning;
	UnityEngine.UI.Text Text;
	
	public GameObject MenuSoundEffect;
	
	/// <summary>
	/// Cleared on the first Confirm so later presses cannot restart the fade or queue another scene
	/// load.
	/// </summary>
	bool CanPress = true;
	
	public virtual void Start () 
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		// GameSystem is looked up as a child of the main camera, not by a global object name.
		GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();
		
		Warning = transform.Find("Warning").GetComponent<TextMesh>();
		Text = transform.Find("Canvas").Find("Text").GetComponent<UnityEngine.UI.Text>();
		
		Warning.text = GameSystem.DemoWarning[0];
		// GameSystem.DemoWarning needs at least two entries.
		Text.text = GameSystem.DemoWarning[1];
		
		Cursor.visible = false;
	}
	
	public virtual void ChangeScene()
	{
		ApplicationX.LoadLevel("Intro");
	}

	public virtual void Update () 
	{
		if(CanPress == true)
		{
			if (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
			{
				MenuSoundEffect.SendMessage("PlayAudio", 1);
				// LeanTween calls ChangeScene only when the alpha reaches 1, so the scene loads
				// after the screen is dark.
				LeanTween.alpha(transform.Find("Dark").gameObject, 1, 1).setOnComplete(ChangeScene);
				CanPress = false;
			}
		}
	}
}
