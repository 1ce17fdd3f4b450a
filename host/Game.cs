// The host: plays the engine's part. It registers the scene builders, loads the first scene, runs
// frames at 60 a second on the typed commands of the README and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Host
{
	public class Game
	{
		public const string FirstScene = "DemoWarning";
		readonly TextWriter output;

		public Game(string dataPath, TextWriter output)
		{
			this.output = output;
			Engine.Reset();
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = Path.GetFullPath(dataPath);
			Display.Reset();
			Scenes.RegisterAll();
			Engine.SceneLoaded = name => output.WriteLine("scene: " + name);
			Engine.LoadNow(FirstScene);
			// The first frame runs before anything is on the screen.
			Engine.Frame();
		}

		public bool Quit { get { return Application.isQuitting; } }

		/// <summary>Runs whole frames for so many seconds, stopping if the game quits.</summary>
		public void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.FrameLength);
			for (int i = 0; i < frames && !Quit; i++) Engine.Frame();
		}

		/// <summary>Holds a key or button down for one frame and lets it go for the next.</summary>
		public void Press(string key)
		{
			KeyCode k = ParseKey(key);
			Input.SetKey(k, true);
			Engine.Frame();
			Input.SetKey(k, false);
			Engine.Frame();
		}

		public void Hold(string key, float seconds)
		{
			KeyCode k = ParseKey(key);
			Input.SetKey(k, true);
			Wait(seconds);
			Input.SetKey(k, false);
		}

		public static KeyCode ParseKey(string key)
		{
			KeyCode button = Input.ButtonKey(key);
			if (button != KeyCode.None) return button;
			if (Enum.TryParse(key, true, out KeyCode k) && !int.TryParse(key, out _)) return k;
			throw new ArgumentException("unknown key: " + key);
		}

		/// <summary>Runs one typed command; false once the game has quit.</summary>
		public bool Run(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return !Quit;
			string rest = string.Join(" ", words, 1, words.Length - 1);
			switch (words[0])
			{
				case "press": Press(rest); break;
				case "hold": Hold(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1])); break;
				case "axis": Input.SetAxis(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1])); break;
				case "wait": Wait(Number(rest)); break;
				case "joystick": Input.SetJoystick(rest); Engine.Frame(); break;
				case "show": output.Write(Show()); break;
				default: throw new ArgumentException("unknown command: " + words[0]);
			}
			return !Quit;
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>The active scene and its active objects as an indented tree, with their texts.</summary>
		public string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene " + Engine.SceneName);
			foreach (GameObject root in Engine.Roots())
				if (root.activeInHierarchy) Describe(root.transform, 1, sb);
			return sb.ToString();
		}

		static void Describe(Transform t, int depth, StringBuilder sb)
		{
			sb.Append(' ', depth * 2).Append(t.name);
			TextMesh mesh = t.GetComponent<TextMesh>();
			if (mesh != null && mesh.text != "") sb.Append(": \"").Append(mesh.text).Append('"');
			UnityEngine.UI.Text text = t.GetComponent<UnityEngine.UI.Text>();
			if (text != null && text.text != "") sb.Append(": \"").Append(text.text).Append('"');
			foreach (Func<Transform, string> describe in Scenes.Describers)
			{
				string extra = describe(t);
				if (extra != null) sb.Append(' ').Append(extra);
			}
			sb.AppendLine();
			for (int i = 0; i < t.childCount; i++)
				if (t.GetChild(i).gameObject.activeSelf) Describe(t.GetChild(i), depth + 1, sb);
		}
	}

	/// <summary>The display that the Screen and QualitySettings stand-ins report.</summary>
	public static class Display
	{
		public static void Reset()
		{
			Resolution[] all = {
				new Resolution { width = 1280, height = 720, refreshRate = 60 },
				new Resolution { width = 1600, height = 900, refreshRate = 60 },
				new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
			Screen.Start(all, all[2], true);
			// The two levels that the options toggle by name: Low at 0, High at 1.
			QualitySettings.names = new[] { "Low", "High" };
			QualitySettings.SetQualityLevel(1);
		}
	}
}
