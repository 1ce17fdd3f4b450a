/*
 * Hides the mouse cursor, fades the intro logo in over 1.5 s, then fades it out and loads
 * MainMenu.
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
public class Intro : MonoBehaviour
{
	public GameObject IntroLogo;


	public virtual void Awake()
	{
		Cursor.visible = false;
	}

	public virtual void Start()
	{
		LeanTween.alpha(IntroLogo, 1, 1.5f);

		// The 3 s delay keeps the logo fully visible from 1.5 s to 3 s, and the scene changes at
		// 4.5 s.
		LeanTween.alpha(IntroLogo, 0, 1.5f).setDelay(3).setOnComplete(ChangeScene);
	}

	// Call other Scene
	public virtual void ChangeScene()
	{
		ApplicationX.LoadLevel("MainMenu");
	}

	public virtual void Update()
	{

	}

	public virtual void Main()
	{

	}
}
