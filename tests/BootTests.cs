/*
 * Two tests drive a fresh session with scripted presses and waits, then check scene names and
 * screen text: one follows the demo notice through the intro to the main menu, the other starts
 * under an Italian locale, checks the translated labels and exits.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BootTests
	{
		[Fact]
		public void ConfirmGoesFromTheNoticeThroughTheIntroToTheMainMenu()
		{
			Session s = new Session();
			Assert.Contains("Warning: \"DEMO VERSION\"", s.Show());
			s.Do("wait 2");
			Assert.Equal("DemoWarning", Engine.SceneName);
			s.Do("press A", "wait 1.2");
			Assert.Equal("Intro", Engine.SceneName);
			s.Do("wait 5");
			Assert.Equal("MainMenu", Engine.SceneName);
			string screen = s.Show();
			foreach (string label in new[] { "New Game", "Continue", "Options", "Credits", "Exit" })
				Assert.Contains("Name: \"" + label + "\"", screen);
			// Expects a Light line nested directly under Button1; carriage returns are removed so
			// either line ending matches.
			Assert.Contains("Button1\n      Light", screen.Replace("\r", ""));
			s.NoErrors();
		}

		[Fact]
		public void AnItalianSystemGetsTheItalianTextsAndExitEndsTheGame()
		{
			string before = Environment.GetEnvironmentVariable("LC_ALL");
			// Set before the session starts; the finally block restores the earlier value, so
			// later tests see the original locale.
			Environment.SetEnvironmentVariable("LC_ALL", "it_IT.UTF-8");
			try
			{
				Session s = new Session().ToMainMenu().Do("wait 2");
				string screen = s.Show();
				foreach (string label in new[] { "Nuova Partita", "Continua", "Opzioni", "Riconoscimenti", "Esci" })
					Assert.Contains("Name: \"" + label + "\"", screen);
				// Exit, the last entry, is one up from the first.
				s.Do("press UpArrow", "wait 0.2", "press A", "wait 1");
				// Quit stays false one second after choosing Exit and turns true a second later.
				Assert.False(s.Game.Quit);
				s.Do("wait 1");
				Assert.True(s.Game.Quit);
				s.NoErrors();
			}
			finally { Environment.SetEnvironmentVariable("LC_ALL", before); }
		}
	}
}
