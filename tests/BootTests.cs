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
			Assert.Contains("Button1\n      Light", screen.Replace("\r", ""));
			s.NoErrors();
		}
	}
}
