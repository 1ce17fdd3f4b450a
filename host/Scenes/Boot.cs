// Scene data for the boot: the demo notice, the intro, the main menu and the loading screen.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// As Game.FirstScene, this scene builds the GlobalVar through Build.Global; Intro and
		/// MainMenu never call it, so they rely on the one made here, which Build.Global finds by
		/// name.
		/// </summary>
		[Scene("DemoWarning")]
		static void DemoWarning()
		{
			Build.Global();
			Build.MainCamera();
			GameObject sound = Build.MenuSound();
			GameObject notice = Build.Obj("DemoWarning");
			Build.Label("Warning", notice.transform, "", 0, 1);
			GameObject canvas = Build.Obj("Canvas", notice.transform);
			Build.Obj("Text", canvas.transform).AddComponent<UnityEngine.UI.Text>();
			// Alpha 0 makes the dark cover start fully transparent.
			Build.Picture("Dark", notice.transform, 0);
			// The notice gets the same sound object that Build.MenuSound made above, not a new
			// one.
			notice.AddComponent<global::DemoWarning>().MenuSoundEffect = sound;
		}

		[Scene("Intro")]
		static void Intro()
		{
			Build.MainCamera();
			GameObject intro = Build.Obj("Intro");
			// The logo also starts at alpha 0.
			intro.AddComponent<global::Intro>().IntroLogo = Build.Picture("Logo", intro.transform, 0).gameObject;
		}

		[Scene("MainMenu")]
		static void MainMenu()
		{
			Build.MainCamera();
			GameObject sound = Build.MenuSound();
			GameObject menu = Build.Obj("MainMenu");
			// One cursor, placed left of the buttons at x -2, is shared by all five buttons.
			Transform cursor = Build.Picture("Cursor", menu.transform, 1, -2, 0).transform;
			GameObject[] buttons = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				// Buttons step down by 0.5 from y 1: Button1 at 1, Button3 at 0, Button5 at -1.
				buttons[i] = Build.Obj("Button" + (i + 1), menu.transform, 0, 1 - i * 0.5f);
				Build.Inactive("Light", buttons[i].transform);
				Build.Label("Name", buttons[i].transform);
				MainMenuButton button = buttons[i].AddComponent<MainMenuButton>();
				// IDs run from 1 to 5, matching the names.
				button.ID = i + 1;
				button.Cursor = cursor;
			}
			// Labels 0 and 1 are Confirm and Back in ControlsTip's table.
			ControlsTip(menu.transform, new[] { 0, 1 });
			MainMenu script = menu.AddComponent<global::MainMenu>();
			script.MenuSoundEffect = sound;
			// As in ConfirmBox, IDCount marks the chosen button, so the menu opens on Button1.
			script.IDCount = 1;
			// A null parent puts ExitBG at the root, outside the menu object.
			script.ExitBG = Build.Picture("ExitBG", null, 1).gameObject;
			// Window indexes: 0 is the confirm box, 1 is Button2 itself, 2 is the options window
			// and 3 is the credits page.
			script.Windows = new[] { ConfirmWindow(menu.transform, sound), buttons[1], OptionsWindow(menu, sound), CreditsWindow(menu.transform) };
		}

		/// <summary>The keyboard and gamepad hints with their labels, shown by the device in use.</summary>
		static GameObject ControlsTip(Transform parent, int[] labels)
		{
			GameObject tip = Build.Inactive("ControlsTip", parent, 0, -3);
			GameObject keyboard = Build.Obj("Keyboard", tip.transform);
			GameObject joypad = Build.Obj("Joypad", tip.transform);
			// By label (Confirm, Back, Help): the keys and buttons that the menus take for them.
			string[] keys = { "A", "D", "X" }, pads = { "(A)", "(B)", "(X)" };
			// Keyboard labels fill the first half and joypad labels the second, so two labels give
			// four slots.
			GameObject[] texts = new GameObject[labels.Length * 2];
			for (int i = 0; i < labels.Length; i++)
			{
				// Each hint takes two units: with labels {0, 1}, "[A]" sits at x 0 with its label
				// at 0.6, and "[D]" at 2 with its label at 2.6.
				Build.Label("Key" + (i + 1), keyboard.transform, "[" + keys[labels[i]] + "]", i * 2, 0);
				texts[i] = Build.Label("Label" + (i + 1), keyboard.transform, "", i * 2 + 0.6f, 0).gameObject;
				Build.Label("Button" + (i + 1), joypad.transform, pads[labels[i]], i * 2, 0);
				texts[labels.Length + i] = Build.Label("Label" + (i + 1), joypad.transform, "", i * 2 + 0.6f, 0).gameObject;
			}
			tip.AddComponent<global::ControlsTip>();
			MenuControlsTip menuTip = tip.AddComponent<MenuControlsTip>();
			menuTip.LabelsID = new int[labels.Length * 2];
			// i % labels.Length repeats the IDs for the joypad half, so {0, 1} becomes {0, 1, 0,
			// 1}, lined up with texts.
			for (int i = 0; i < menuTip.LabelsID.Length; i++) menuTip.LabelsID[i] = labels[i % labels.Length];
			menuTip.Labels = texts;
			return tip;
		}

		/// <summary>The YES / NO box: its cursor and two buttons that light when chosen.</summary>
		public static GameObject ConfirmBox(Transform parent, GameObject sound, float x = 0, float y = 0)
		{
			GameObject confirm = Build.Obj("Confirm", parent, x, y);
			// The cursor's y of -0.36 matches Button2, the NO button.
			Build.Picture("Cursor", confirm.transform, 1, -1, -0.36f);
			for (int i = 1; i <= 2; i++)
			{
				GameObject button = Build.Obj("Button" + i, confirm.transform, 0, i == 1 ? 0 : -0.36f);
				Build.Inactive("Light", button.transform);
				Build.Label("Text", button.transform);
				button.AddComponent<DialogConfirmButton>().ID = i;
			}
			DialogConfirm dialog = confirm.AddComponent<DialogConfirm>();
			dialog.MenuSoundEffect = sound;
			// It opens on NO, where its cursor stands.
			dialog.IDCount = 2;
			return confirm;
		}

		/// <summary>The YES / NO question before a new game overwrites the save.</summary>
		static GameObject ConfirmWindow(Transform parent, GameObject sound)
		{
			GameObject window = Build.Inactive("ConfirmWindow", parent);
			GameObject confirm = ConfirmBox(window.transform, sound);
			Build.Label("Question", confirm.transform, "", 0, 1).gameObject.AddComponent<TextMeshText>();
			return window;
		}

		/// <summary>The credits page: its texts come from the language data.</summary>
		static GameObject CreditsWindow(Transform parent)
		{
			GameObject window = Build.Inactive("Credits", parent);
			GameObject[] texts = new GameObject[4];
			// The four texts step down one unit from y 1.5 to -1.5.
			for (int i = 0; i < texts.Length; i++) texts[i] = Build.Label("Text" + (i + 1), window.transform, "", 0, 1.5f - i).gameObject;
			window.AddComponent<global::Credits>().Texts = texts;
			return window;
		}

		/// <summary>The options window of the main menu.</summary>
		static GameObject OptionsWindow(GameObject menu, GameObject sound)
		{
			return MainMenuOptionsWindow(menu, sound);
		}

		[Scene("Loading")]
		static void Loading()
		{
			Build.MainCamera();
			Build.Label("Loading", Build.Obj("LoadingScreen").transform, "...");
			// Find returns the active LoadingScreen made on the line above.
			GameObject.Find("LoadingScreen").AddComponent<global::Loading>();
		}
	}
}
