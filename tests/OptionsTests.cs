/*
 * Opens the options window from the main menu or from the pause menu with key presses, then checks
 * the shown text, AudioListener.volume, QualitySettings and the files written into the session's
 * data folder. The Options helper takes a session to the main menu and confirms its third entry.
 * On that window the second entry switches audio, the fifth switches quality, and the first opens
 * the resolution page. The first test restarts the session to show that the choices it made are
 * read back on the next start.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class OptionsTests
	{
		/// <summary>From the start to the main menu's options window.</summary>
		static Session Options(Session s) { return s.ToMainMenu().Do("wait 2", "press DownArrow", "press DownArrow", "press A", "wait 0.2"); }

		[Fact]
		public void MainMenuOptionsChangeAudioQualityAndResolutionAndKeepThemForTheNextStart()
		{
			Session s = Options(new Session());
			s.Do("press DownArrow", "press A");
			// Three downs from the audio entry reach quality, the fifth entry, and A sets it to
			// Low.
			s.Do("press DownArrow", "press DownArrow", "press DownArrow", "press A");
			// Down from the last entry wraps to the first: the resolution page.
			s.Do("press DownArrow", "press A", "wait 0.2", "press DownArrow", "press DownArrow", "press A");
			// The third row of the page is 1600 x 900; choosing it leaves full screen on.
			Assert.Contains("Title: \"Screen Resolution: 1600 x 900 - Full Screen\"", s.Show());
			s.Do("press D", "wait 0.2");
			string screen = s.Show();
			Assert.Contains("Text: \"Audio: OFF\"", screen);
			Assert.Contains("Text: \"Quality: Low\"", screen);
			Assert.Equal(0, AudioListener.volume);
			s.Do("press D", "wait 0.2");
			Assert.DoesNotContain("OptionMenu", s.Show());
			Assert.True(Session.Find<MainMenu>("MainMenu").rg);
			s.NoErrors();

			// After the restart, the audio and quality settings made earlier are back before
			// anything is pressed.
			s = Options(s.Restart());
			Assert.Equal(0, AudioListener.volume);
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			screen = s.Show();
			Assert.Contains("Text: \"Audio: OFF\"", screen);
			Assert.Contains("Text: \"Quality: Low\"", screen);
			s.Do("press A", "wait 0.2");
			Assert.Contains("Title: \"Screen Resolution: 1600 x 900 - Full Screen\"", s.Show());
			s.NoErrors();
		}

		[Fact]
		public void PauseMenuOptionsPageTogglesInTheLevelAndGoesBackToTheMenu()
		{
			Session s = new Session().ToLevel();
			// The pause menu's fifth entry, two up from the first.
			s.Do("press Space", "wait 0.3", "press UpArrow", "wait 0.1", "press UpArrow", "wait 0.1", "press A");
			GameObject page = Camera.main.transform.Find("Menu/Options").gameObject;
			Assert.True(page.activeSelf);
			s.Do("wait 0.1", "press UpArrow", "press A", "press UpArrow", "press UpArrow", "press UpArrow", "press A");
			string screen = s.Show();
			Assert.Contains("Title: \"Options\"", screen);
			Assert.Contains("Text: \"Audio: OFF\"", screen);
			Assert.Contains("Text: \"Quality: Low\"", screen);
			// The choice is written to Settings.GameSettings right away, without leaving the menu.
			Assert.Contains("\"Audio\":false", File.ReadAllText(Path.Combine(s.Data, "Settings.GameSettings")));
			s.Do("press D", "wait 0.1");
			Assert.False(page.activeSelf);
			Assert.True(Camera.main.transform.Find("Menu").GetComponent<GameMenu>().MainMenu);
			Assert.True(Camera.main.transform.Find("Menu/Buttons").gameObject.activeInHierarchy);
			s.NoErrors();
		}

		[Fact]
		public void ChoicesStartAtTheDefaultsAndWrapBothWays()
		{
			Session s = Options(new Session());
			Assert.Equal(1, AudioListener.volume);
			// A new session starts with volume 1 and quality level 1, High.
			Assert.Equal(1, QualitySettings.GetQualityLevel());
			Assert.Contains("Text: \"Quality: High\"", s.Show());
			MainMenuOptions options = Session.Find<MainMenuOptions>("OptionMenu");
			s.Do("press UpArrow");
			Assert.Equal(5, options.IDCount);
			// Quality flips Low and High by name.
			s.Do("press A", "press A");
			Assert.Equal(1, Session.Global.GameSettings.QualityIndex);
			Assert.Equal("High", Session.Global.GameSettings.QualityName);
			s.Do("press DownArrow");
			Assert.Equal(1, options.IDCount);

			// The resolution page: the full screen toggle, then the largest resolution first; up from the toggle wraps to the last.
			s.Do("press A", "wait 0.2");
			string screen = s.Show().Replace("\r", "");
			Assert.Contains("Text: \"Windowed\"\n        Button2\n          Text: \"1920 x 1080\"\n        Button3\n          Text: \"1600 x 900\"\n        Button4\n          Text: \"1280 x 720\"", screen);
			ScreenResolution page = Session.Find<ScreenResolution>("ScreenResolution");
			s.Do("press UpArrow");
			// The page has four rows: the full screen toggle and three resolutions.
			Assert.Equal(4, page.IDCount);
			s.Do("press DownArrow");
			Assert.Equal(1, page.IDCount);
			s.Do("press A");
			Assert.False(Screen.fullScreen);
			Assert.Contains("Text: \"Full Screen\"", s.Show());
			// Screen.txt now holds 1920 1080 followed by 0, matching full screen being off.
			Assert.Equal("1920 1080 0", File.ReadAllText(Path.Combine(s.Data, "Screen.txt")));
			s.NoErrors();
		}
	}
}
