// Stand-in for the Unity engine's services: Input fed by the host, Time, Application, Screen,
// QualitySettings, Cursor, AudioListener and Debug. Screen keeps the chosen resolution and full
// screen in the file Screen.txt in persistentDataPath, as the engine keeps them for the next start.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> before = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];

		internal static void Reset() { held.Clear(); before.Clear(); axes.Clear(); joysticks = new string[0]; }

		/// <summary>The host holds a key down or lets it go, for the frames that follow.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		/// <summary>The host sets an axis; it keeps its value until set again.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>The host connects a joystick by name, or removes it with null.</summary>
		public static void SetJoystick(string name) { joysticks = string.IsNullOrEmpty(name) ? new string[0] : new[] { name }; }
		internal static void EndFrame() { before.Clear(); before.UnionWith(held); }

		/// <summary>"Joystick Button 3" names KeyCode.JoystickButton3; any other name, no key.</summary>
		public static KeyCode ButtonKey(string name)
		{
			const string prefix = "joystick button ";
			if (name != null && name.ToLowerInvariant().StartsWith(prefix) && int.TryParse(name.Substring(prefix.Length), out int n) && n >= 0 && n < 20)
				return KeyCode.JoystickButton0 + n;
			return KeyCode.None;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetButton(string name) { KeyCode k = ButtonKey(name); return k != KeyCode.None && GetKey(k); }
		public static bool GetButtonDown(string name) { KeyCode k = ButtonKey(name); return k != KeyCode.None && GetKeyDown(k); }
		public static bool GetButtonUp(string name) { KeyCode k = ButtonKey(name); return k != KeyCode.None && GetKeyUp(k); }
		public static float GetAxis(string name) { return name != null && axes.TryGetValue(name, out float v) ? v : 0; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool anyKeyDown { get { foreach (KeyCode k in held) if (!before.Contains(k)) return true; return false; } }
		public static bool anyKey { get { return held.Count > 0; } }
		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
	}

	public static class Time
	{
		/// <summary>The host's frame length: 60 frames a second.</summary>
		public const float FrameLength = 1f / 60f;
		internal static bool inFixed;
		static float frameDelta;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime * timeScale : frameDelta; } }
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float fixedTime { get { return time; } }
		internal static void Reset() { time = 0; unscaledTime = 0; frameCount = 0; timeScale = 1; frameDelta = 0; inFixed = false; }
		internal static void BeginFrame()
		{
			frameDelta = FrameLength * timeScale;
			time += frameDelta;
			unscaledTime += FrameLength;
			frameCount++;
		}
	}

	public enum SystemLanguage { English = 10, Italian = 21, Unknown = 42 }
	public enum RuntimePlatform { LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The save folder; the host sets it from its setting.</summary>
		public static string persistentDataPath { get; set; } = System.IO.Path.GetTempPath();
		public static bool isQuitting { get; private set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate = 60;
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG");
				if (string.IsNullOrEmpty(lang)) lang = CultureInfo.CurrentCulture.Name;
				return lang.StartsWith("it", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Italian : lang.StartsWith("en", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
		public static void Quit() { isQuitting = true; }
		public static void ResetQuit() { isQuitting = false; }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

	/// <summary>Holds the display's values and nothing more: no window is opened. The engine keeps the
	/// chosen resolution and full screen for the next start by itself; here they are kept in the small
	/// file Screen.txt in persistentDataPath.</summary>
	public static class Screen
	{
		static Resolution[] list = new Resolution[0];
		static bool full = true;
		/// <summary>A new array on each read, in ascending order, as the engine gives it.</summary>
		public static Resolution[] resolutions { get { return (Resolution[])list.Clone(); } }
		public static Resolution currentResolution;
		public static bool fullScreen { get { return full; } set { full = value; Keep(); } }
		public static int width { get { return currentResolution.width; } }
		public static int height { get { return currentResolution.height; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			currentResolution = new Resolution { width = width, height = height, refreshRate = currentResolution.refreshRate };
			full = fullscreen;
			Keep();
		}

		static string KeptFile { get { return System.IO.Path.Combine(Application.persistentDataPath, "Screen.txt"); } }
		static void Keep() { System.IO.File.WriteAllText(KeptFile, width + " " + height + " " + (full ? 1 : 0)); }

		/// <summary>The host: the display's resolutions and the mode at start, or the choice kept by an
		/// earlier start.</summary>
		public static void Start(Resolution[] all, Resolution current, bool fullscreen)
		{
			list = all;
			currentResolution = current;
			full = fullscreen;
			if (!System.IO.File.Exists(KeptFile)) return;
			string[] kept = System.IO.File.ReadAllText(KeptFile).Split(' ');
			currentResolution.width = int.Parse(kept[0]);
			currentResolution.height = int.Parse(kept[1]);
			full = kept[2] == "1";
		}
	}

	/// <summary>Holds the quality names and the chosen level and nothing more.</summary>
	public static class QualitySettings
	{
		public static string[] names = new string[0];
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the host sends it to standard error.</summary>
		public static System.IO.TextWriter Output = Console.Error;
		/// <summary>Each exception that a script threw, for the tests to see.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static void Log(object message) { Output.WriteLine(message); }
		public static void LogWarning(object message) { Output.WriteLine("warning: " + message); }
		public static void LogError(object message) { Output.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Exceptions.Add(e); Output.WriteLine("exception: " + e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}
}
