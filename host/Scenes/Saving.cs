// Scene data for saving: the demo's end screen, the pause menu's save-and-exit screen and the
// save slot page.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The demo's end: the thanks and the hint over a dark cover that fades away.</summary>
		[Scene("End")]
		static void End()
		{
			Build.Global();
			Build.MainCamera();
			GameObject sound = Build.MenuSound();
			GameObject end = Build.Obj("End");
			end.AddComponent<AudioSource>().clip = new AudioClip("EndMusic");
			Build.Label("Thanks", end.transform, "", 0, 1);
			GameObject texts = Build.Obj("Texts", end.transform);
			Build.Obj("Text", texts.transform, 0, -1).AddComponent<UnityEngine.UI.Text>();
			Build.Picture("Dark", end.transform, 1).color = new Color(0, 0, 0, 1);
			global::End script = end.AddComponent<global::End>();
			script.SceneName = "MainMenu";
			script.MenuSoundEffect = sound;
		}

		/// <summary>
		/// The pause menu's save-and-exit entry: a dark cover, shown when GameMenu opens it as one
		/// of its MenuWindows; it fades in, saves and goes back to the main menu.
		/// </summary>
		public static GameObject SaveAndExitScreen(LevelScene level, Transform parent)
		{
			GameObject screen = Build.Inactive("SaveAndExit", parent != null ? parent : level.Camera);
			SpriteRenderer dark = screen.AddComponent<SpriteRenderer>();
			dark.sprite = new Sprite("Dark");
			dark.color = new Color(0, 0, 0, 0);
			screen.AddComponent<SaveAndExit>();
			return screen;
		}

		/// <summary>The save slot page: four slots, the cursor on the first.</summary>
		public static GameObject DataSlotsWindow(Transform parent, GameObject sound)
		{
			GameObject window = Build.Inactive("DataSlots", parent);
			GameObject[] slots = new GameObject[4];
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i] = Build.Obj("Slot" + (i + 1), window.transform, 0, 1.5f - i);
				slots[i].AddComponent<DataSlot>();
			}
			DataSlots script = window.AddComponent<DataSlots>();
			script.Slots = slots;
			script.IDCount = 1;
			script.MenuSoundEffect = sound;
			return window;
		}
	}
}
