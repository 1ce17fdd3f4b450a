/*
 * Shows one main menu entry. It labels itself from GameSystem.MainMenuButton by its 1-based ID
 * and, while the game is not paused, lights up and moves the shared Cursor beside itself whenever
 * the parent MainMenu's IDCount equals its ID.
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
public class MainMenuButton : MonoBehaviour
{
	private GlobalVar Global;
	private MainMenu Menu;
	private GameObject Container;
	public int ID;
	public Transform Cursor;
	private GameSystem GameSystem;
	private TextMesh Name;


	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		GameSystem = (GameSystem)Camera.main.transform.Find("GameSystem").GetComponent(typeof(GameSystem));

		Menu = (MainMenu)transform.parent.GetComponent(typeof(MainMenu));
		Container = transform.Find("Light").gameObject;

		Name = (TextMesh)transform.Find("Name").GetComponent(typeof(TextMesh));
		Name.text = GameSystem.MainMenuButton[ID - 1];
	}

	public virtual void Update()
	{
		if (!Global.Pause)
		{
			if (ID == Menu.IDCount)
			{
				Container.SetActive(true);
				Vector3 cursorPosition = Cursor.localPosition;
				// The cursor keeps its x and takes this button's y plus 0.1; only the selected
				// button sets it, so the buttons sharing it never fight over it.
				cursorPosition.y = transform.localPosition.y + 0.1f;
				Cursor.localPosition = cursorPosition;
			}
			else
			{
				Container.SetActive(false);
			}
		}
	}

	public virtual void Main()
	{

	}
}
