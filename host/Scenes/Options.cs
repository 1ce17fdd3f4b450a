// Scene data for the options and the controls: the options window of the main menu,
// the options page of the pause menu, the screen resolution page, the keyboard and gamepad mapping
// pages and the help screen.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The options list and the pages that its entries open, under one window.</summary>
		class OptionPagesData
		{
			public GameObject List;
			public GameObject Title;
			public Transform Cursor;
			public GameObject[] Entries = new GameObject[5];
			// The list's OptionWindows: the entries 2 (audio) and 5 (quality) are their own buttons.
			public GameObject[] Windows = new GameObject[5];
		}

		/// <summary>Builds "OptionMenu" (active) with five entries, and beside it the resolution, keyboard
		/// and gamepad pages (inactive), which go back to "OptionMenu" by name.</summary>
		static OptionPagesData OptionPages(GameObject window, GameObject sound)
		{
			OptionPagesData d = new OptionPagesData();
			d.List = Build.Obj("OptionMenu", window.transform);
			Transform list = d.List.transform;
			d.Title = Build.Label("Title", list, "", 0, 3.3f).gameObject;
			d.Cursor = Build.Picture("Cursor", list, 1, -2.5f, 2.5f).transform;
			Build.Picture("ArrowUp", list, 1, 0, 3);
			Build.Picture("ArrowDown", list, 1, 0, -1);
			Build.Picture("Effect1", list);
			Build.Picture("Effect2", list);
			for (int i = 0; i < 5; i++)
			{
				d.Entries[i] = Build.Obj("Button" + (i + 1), list, 0, 2.5f - i * 0.8f);
				Build.Inactive("Light", d.Entries[i].transform);
				Build.Label("Text", d.Entries[i].transform);
			}
			ControlsTip(list, new[] { 0, 1 }).SetActive(true);
			d.Windows[0] = ResolutionPage(window, sound);
			d.Windows[1] = d.Entries[1];
			d.Windows[2] = KeyboardMappingPage(window, sound);
			d.Windows[3] = JoystickMappingPage(window, sound);
			d.Windows[4] = d.Entries[4];
			return d;
		}

		/// <summary>The options window of the main menu.</summary>
		static GameObject MainMenuOptionsWindow(GameObject menu, GameObject sound)
		{
			GameObject window = Build.Inactive("Options", menu.transform);
			OptionPagesData d = OptionPages(window, sound);
			MainMenuOptions options = d.List.AddComponent<MainMenuOptions>();
			options.GameMenu = menu;
			options.Title = d.Title;
			options.OptionWindows = d.Windows;
			for (int i = 0; i < 5; i++)
			{
				MainMenuOptionButton button = d.Entries[i].AddComponent<MainMenuOptionButton>();
				button.ID = i + 1;
				button.Cursor = d.Cursor;
				button.AudioButton = i == 1;
				button.QualityButton = i == 4;
			}
			return window;
		}

		/// <summary>The options page of the pause menu (GameMenu on `menu`), for its MenuWindows.</summary>
		public static GameObject PauseOptionsPage(LevelScene level, Transform parent, GameObject menu)
		{
			GameObject window = Build.Inactive("Options", parent);
			OptionPagesData d = OptionPages(window, level.MenuSound);
			Options options = d.List.AddComponent<Options>();
			options.GameMenu = menu;
			options.Title = d.Title;
			options.OptionWindows = d.Windows;
			for (int i = 0; i < 5; i++)
			{
				OptionButton button = d.Entries[i].AddComponent<OptionButton>();
				button.ID = i + 1;
				button.Cursor = d.Cursor;
				button.AudioButton = i == 1;
				button.QualityButton = i == 4;
			}
			return window;
		}

		/// <summary>The full screen toggle and one button for each resolution (up to seven).</summary>
		static GameObject ResolutionPage(GameObject window, GameObject sound)
		{
			GameObject page = Build.Inactive("ScreenResolution", window.transform);
			Transform bg = Build.Obj("BG", page.transform).transform;
			Build.Label("Title", bg, "", 0, 3.5f);
			Build.Picture("Effect1", bg);
			Build.Picture("Effect2", bg);
			Build.Picture("ArrowUp", page.transform, 1, 0, 3.2f);
			Build.Picture("ArrowDown", page.transform, 1, 0, -2);
			Build.Picture("Cursor", page.transform, 1, -2.5f, 2.83f);
			GameObject[] buttons = new GameObject[8];
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i] = Build.Inactive("Button" + (i + 1), page.transform, 0, 2.83f - i * 0.6f);
				Build.Inactive("Light", buttons[i].transform);
				Build.Label("Text", buttons[i].transform);
				buttons[i].AddComponent<ResolutionButton>().FullScreen = i == 0;
			}
			ControlsTip(page.transform, new[] { 0, 1 }).SetActive(true);
			ScreenResolution script = page.AddComponent<ScreenResolution>();
			script.ButtonArray = buttons;
			script.MenuSoundEffect = sound;
			return page;
		}

		/// <summary>The keyboard mapping page: a scroll view of the 23 bindings, eight rows in sight.</summary>
		static GameObject KeyboardMappingPage(GameObject window, GameObject sound)
		{
			const float top = 2, step = 0.5f;
			const int visible = 8;
			GameObject page = Build.Inactive("KeyboardMapping", window.transform);
			Build.Picture("Effect1", page.transform);
			Build.Picture("Effect2", page.transform);
			ControlsTip(page.transform, new[] { 0, 1 }).SetActive(true);
			Transform view = Build.Obj("ScrollView", page.transform).transform;
			GameObject title = Build.Label("Title", view, "", 0, 3).gameObject;
			Build.Picture("SelectLight", view, 1, 0, top);
			Build.Picture("Cursor", view, 1, -2.5f, top);
			Build.Picture("ArrowUp", view, 1, 0, top + 0.6f);
			Build.Picture("ArrowDown", view, 1, 0, top - visible * step);
			Build.Label("ButtonCount", view, "", 3, top + 0.6f);
			Transform up = Build.Obj("UpLimit", view, 0, top).transform;
			Transform down = Build.Obj("DownLimit", view, 0, top - (visible - 1) * step).transform;
			GameControl d = new GameControl();
			KeyCode[] defaults = { d.RightKey, d.LeftKey, d.JumpKey, d.AttackKey, d.EvadeKey, d.DefendKey, d.SkillKey, d.InteractKey, d.MenuKey, d.TelescopeKey, d.ChangeShortcut, d.Slot1, d.Slot2, d.Slot3, d.Slot4, d.Right, d.Left, d.Up, d.Down, d.Confirm, d.Other, d.Back, d.Help };
			List<GameObject> rows = new List<GameObject>();
			for (int i = 0; i < defaults.Length; i++)
			{
				GameObject row = Build.Picture("Button" + (i + 1), view, 1, 0, top - i * step).gameObject;
				Build.Label("Text", row.transform);
				KeyboardMappingButton button = row.AddComponent<KeyboardMappingButton>();
				button.ID = i + 1;
				button.UpLimit = up;
				button.DownLimit = down;
				button.StartPosY = top - i * step;
				// The rows after the fifteenth are the menu's keys.
				button.MenuButton = i >= 15;
				rows.Add(row);
			}
			KeyboardMappingScrollView script = view.gameObject.AddComponent<KeyboardMappingScrollView>();
			script.Buttons = rows;
			script.MenuSoundEffect = sound;
			script.DistanceY = step;
			script.VisibleButton = visible;
			script.Title = title;
			script.DefaultKey = defaults;
			return page;
		}

		/// <summary>The gamepad mapping page: 16 rows, ten in sight; rows 7, 9 and 10 take an axis.</summary>
		static GameObject JoystickMappingPage(GameObject window, GameObject sound)
		{
			const float top = 2, step = 0.5f;
			const int visible = 10, count = 16;
			GameObject page = Build.Inactive("JoystickMapping", window.transform);
			Transform bg = Build.Obj("BG", page.transform).transform;
			Build.Label("Title", bg, "", 0, 3);
			Build.Picture("Effect1", bg);
			Build.Picture("Effect2", bg);
			ControlsTip(page.transform, new[] { 0, 1 }).SetActive(true);
			Build.Picture("SelectLight", page.transform, 1, 0, top);
			Build.Picture("Cursor", page.transform, 1, -2.5f, top);
			Build.Picture("ArrowUp", page.transform, 1, 0, top + 0.6f);
			Build.Picture("ArrowDown", page.transform, 1, 0, top - visible * step);
			Build.Label("ButtonCount", page.transform, "", 3, top + 0.6f);
			Transform up = Build.Obj("UpLimit", page.transform, 0, top).transform;
			Transform down = Build.Obj("DownLimit", page.transform, 0, top - (visible - 1) * step).transform;
			List<GameObject> rows = new List<GameObject>();
			for (int i = 0; i < count; i++)
			{
				GameObject row = Build.Picture("Button" + (i + 1), page.transform, 1, 0, top - i * step).gameObject;
				Build.Label("Text", row.transform);
				Build.Picture("Icon", row.transform, 1, -1.5f, 0);
				JoystickButton button = row.AddComponent<JoystickButton>();
				button.ID = i + 1;
				button.IsAxis = i + 1 == 7 || i + 1 == 9 || i + 1 == 10;
				button.UpLimit = up;
				button.DownLimit = down;
				button.StartPosY = top - i * step;
				rows.Add(row);
			}
			JoystickMappingScrollView script = page.AddComponent<JoystickMappingScrollView>();
			script.Buttons = rows;
			script.MenuSoundEffect = sound;
			script.DistanceY = step;
			script.VisibleButton = visible;
			return page;
		}

		/// <summary>A help screen (inactive) of `rows` name and description rows, from the weapon (equip),
		/// status or illusion texts. While it is open its own tips stand for `pageTip`.</summary>
		public static GameObject HelpWindow(Transform parent, GameObject sound, GameObject pageTip, int rows, bool equip, bool status, bool illusion)
		{
			GameObject window = Build.Inactive("Help", parent);
			Transform names = Build.Obj("Names", window.transform).transform;
			Transform descriptions = Build.Obj("Descriptions", window.transform).transform;
			for (int i = 0; i < rows; i++)
			{
				Build.Label("Name" + (i + 1), names, "", -3, 2.5f - i * 0.5f);
				Build.Label("Description" + (i + 1), descriptions, "", 0, 2.5f - i * 0.5f);
			}
			GameObject tip = ControlsTip(window.transform, new[] { 1 });
			// The one hint is Back: its key and button pictures.
			tip.transform.Find("Keyboard/Key1").GetComponent<TextMesh>().text = "[D]";
			tip.transform.Find("Joypad/Button1").GetComponent<TextMesh>().text = "(B)";
			Help help = window.AddComponent<Help>();
			help.TipControls = new[] { pageTip, tip };
			help.MenuSoundEffect = sound;
			help.Equip = equip;
			help.Status = status;
			help.Illusion = illusion;
			return window;
		}
	}
}
