// Test helper: one start of the host on a fresh save folder, driven by typed commands.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Session
	{
		public readonly string Data;
		public readonly StringWriter Output = new StringWriter();
		public Game Game;

		public Session(string data = null)
		{
			Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Debug.Exceptions.Clear();
			// The same chances on every run; a test that rests on one seeds its own.
			UnityEngine.Random.InitState(1);
			Game = new Game(Data, Output);
		}

		/// <summary>A second start of the game on the same save folder.</summary>
		public Session Restart() { return new Session(Data); }

		public Session Do(params string[] commands)
		{
			foreach (string c in commands) Game.Run(c);
			return this;
		}

		public string Show() { return Game.Show(); }

		public static T Find<T>(string name) where T : Component
		{
			GameObject go = GameObject.Find(name);
			Assert.NotNull(go);
			return go.GetComponent<T>();
		}

		public static GlobalVar Global { get { return Find<GlobalVar>("GlobalVar"); } }

		/// <summary>From the start to the main menu, ready for input.</summary>
		public Session ToMainMenu() { return Do("press A", "wait 7"); }

		/// <summary>From the start through the main menu's New Game and Loading into the first level, the player standing.</summary>
		public Session ToLevel() { return ToMainMenu().Do("press A", "wait 3"); }

		/// <summary>A save that puts the player in that area (its place in Scenes.LevelChain) at x, then
		/// Continue from the main menu, whose cursor starts on Continue when a save is there.</summary>
		public static Session ContinueAt(int area, float x, Action<GameData> with = null)
		{
			Session s = new Session();
			GameData data = new GameData { SceneName = Scenes.LevelChain[area], PlayerPosX = x };
			with?.Invoke(data);
			File.WriteAllText(Path.Combine(s.Data, "SaveDemo1.GameData"), JsonUtility.ToJson(data));
			return s.ToLevel();
		}

		/// <summary>No script threw while the session ran.</summary>
		public void NoErrors() { Assert.Empty(Debug.Exceptions); }
	}
}
