/*
 * Plays the end screen. It fills its two texts from GameSystem.DemoEnd, records SceneName as the
 * next scene to load, and fades a Dark overlay out before accepting input. On Confirm it fades the
 * overlay back in while lowering the music, then switches to the Loading scene, which loads the
 * stored scene name.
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
public class End : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	public string SceneName = string.Empty;
	public GameObject MenuSoundEffect;

	private bool CanPress;
	private TextMesh Thanks;
	private Text Text;
	private AudioSource AudioSource;
	private bool FadeAudio;


	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = (GameSystem)Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem));

		Thanks = (TextMesh)transform.Find("Thanks").GetComponent(typeof(TextMesh));
		Text = (Text)transform.Find("Texts").Find("Text").GetComponent(typeof(Text));

		AudioSource = (AudioSource)GetComponent(typeof(AudioSource));

		Thanks.text = GameSystem.DemoEnd[0];
		Text.text = GameSystem.DemoEnd[1];

		// Loading reads GameData.SceneName, so this decides where Confirm leads.
		Global.GameData.SceneName = SceneName;

		LeanTween.alpha(transform.Find("Dark").gameObject, 0, 1).setOnComplete(Show);
	}


	public virtual void Show()
	{
		CanPress = true;
	}

	public virtual void ChangeScene()
	{
		ApplicationX.LoadLevel("Loading");
	}

	public virtual void Update()
	{
		if (CanPress)
		{
			if (Input.GetKeyDown(Global.GameControl.Confirm) && !InputX.JoystickConnected || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
			{
				MenuSoundEffect.SendMessage("PlayAudio", 1);
				LeanTween.alpha(transform.Find("Dark").gameObject, 1, 1).setOnComplete(ChangeScene);
				FadeAudio = true;
				CanPress = false;
			}
		}

		// Volume drops by 1 per second, so full volume reaches zero in the same 1 s the overlay
		// takes to fade in.
		if (FadeAudio)
			AudioSource.volume = AudioSource.volume - Time.deltaTime;
	}

	public virtual void Main()
	{

	}
}
