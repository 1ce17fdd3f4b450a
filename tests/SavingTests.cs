/*
 * Checks the main menu's flows against the save file. Each Session writes to its own temporary
 * folder, and Restart starts the game again on that same folder, so a test can save in one start
 * and read the save back in the next.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SavingTests
	{
		static string SaveFile(Session s) { return Path.Combine(s.Data, "SaveDemo1.GameData"); }

		/// <summary>
		/// The name of the clip the menu's sound source played last, which tells the error sound
		/// apart from the others.
		/// </summary>
		static string LastSound() { return Session.Find<AudioSource>("MenuSoundEffect").LastPlayed.name; }

		/// <summary>From the start to the main menu after its fade, so it takes input.</summary>
		static Session Menu(Session s) { return s.ToMainMenu().Do("wait 2"); }

		[Fact]
		public void NewGameSavesEntersTheLevelAndSaveAndExitAndContinueComeBack()
		{
			Session s = Menu(new Session());
			Assert.False(File.Exists(SaveFile(s)));
			// With no save, A picks New Game. A second later the menu is still up, and two seconds
			// more reach the level through Loading with the save already written.
			s.Do("press A", "wait 1");
			Assert.Equal("MainMenu", Engine.SceneName);
			s.Do("wait 2");
			Assert.EndsWith("scene: MainMenu\nscene: Loading\nscene: TheForgottenCrypt_AncientTomb\n", s.Output.ToString().Replace("\r", ""));
			Assert.True(File.Exists(SaveFile(s)));

			// He walks on, and the pause menu's top entry saves and goes back to the main menu.
			s.Do("hold RightArrow 1", "wait 0.5");
			float x = GameObject.Find("Player").transform.position.x;
			Assert.InRange(x, 22, 25);
			// Space opens the pause menu, UpArrow reaches its top entry and A confirms it; the
			// player's collision is switched off at once.
			s.Do("press Space", "wait 0.3", "press UpArrow", "wait 0.2", "press A");
			Assert.False(GameObject.Find("Player").transform.Find("Collision").GetComponent<Collider2D>().enabled);
			s.Do("wait 2");
			Assert.Equal("MainMenu", Engine.SceneName);

			// A second start: the cursor is on Continue, which loads the save, marks it updated and puts
			// him back where he stood.
			s = Menu(s.Restart());
			s.Do("press A", "wait 3");
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			// The restored x need only match within 1 unit.
			Assert.Equal(x, GameObject.Find("Player").transform.position.x, 1);
			Assert.Contains("\"Patch1\":true", File.ReadAllText(SaveFile(s)));
			s.NoErrors();
		}

		[Fact]
		public void ContinueWithoutASavePlaysTheErrorSoundAndStays()
		{
			Session s = Menu(new Session());
			// DownArrow moves from New Game to Continue, and without a save this plays MenuSound0,
			// stays on the menu and writes no file.
			s.Do("press DownArrow", "press A", "wait 2");
			Assert.Equal("MainMenu", Engine.SceneName);
			Assert.Equal("MenuSound0", LastSound());
			Assert.False(File.Exists(SaveFile(s)));
			s.NoErrors();
		}

		[Fact]
		public void NewGameOverASaveAsksFirstNoKeepsItYesStartsAfresh()
		{
			Session s = Menu(new Session()).Do("press A", "wait 3");
			Session.Global.GameData.CurrSoulCount = 55;
			Session.Global.SaveAllData();

			// After the restart the cursor is on Continue, so UpArrow goes to New Game, and A
			// brings up the question about the existing save.
			s = Menu(s.Restart()).Do("press UpArrow", "press A", "wait 0.2");
			Assert.Contains("Question: \"A saved game exists.", s.Show());
			// It opens on No, each time.
			s.Do("press A", "wait 0.2");
			Assert.DoesNotContain("ConfirmWindow", s.Show());
			s.Do("wait 2");
			Assert.Equal("MainMenu", Engine.SceneName);
			Assert.Contains("\"CurrSoulCount\":55", File.ReadAllText(SaveFile(s)));

			s.Do("press A", "wait 0.2");
			Assert.Contains("ConfirmWindow", s.Show());
			// Asked again, UpArrow moves to Yes, which resets CurrSoulCount to 0 both in memory
			// and in the saved file.
			s.Do("press UpArrow", "press A", "wait 3");
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			Assert.Equal(0, Session.Global.GameData.CurrSoulCount);
			Assert.Contains("\"CurrSoulCount\":0", File.ReadAllText(SaveFile(s)));
			s.NoErrors();
		}

		[Fact]
		public void CreditsShowTheirTextsAndBackGivesTheMenuItsInputAgain()
		{
			Session s = Menu(new Session()).Do("press UpArrow", "press UpArrow", "press A", "wait 0.2");
			Assert.Contains("Text4: \"Thank you for playing\"", s.Show());
			// D closes the credits with MenuSound6, and the next UpArrow must set the menu's
			// IDCount to 3, which shows the menu takes input again.
			s.Do("press D", "wait 0.2");
			Assert.DoesNotContain("Credits\n", s.Show().Replace("\r", ""));
			Assert.Equal("MenuSound6", LastSound());
			s.Do("press UpArrow");
			Assert.Equal(3, Session.Find<MainMenu>("MainMenu").IDCount);
			s.NoErrors();
		}

		[Fact]
		public void TheEndShowsItsTextsAndConfirmGoesThroughLoadingToItsScene()
		{
			// The last area's exit leads there.
			Session s = new Session().ToLevel();
			// Setting SceneName and loading Loading sends the game to that area; its exit to the
			// right of x 44 opens the End scene.
			Session.Global.GameData.SceneName = "Alusia'sOldGraveyard_GardenOfSkulls";
			ApplicationX.LoadLevel("Loading");
			s.Do("wait 1");
			GameObject.Find("Player").transform.position = new Vector3(44, Scenes.GroundTop, 0);
			s.Do("hold RightArrow 2", "wait 3", "press A");
			Assert.Equal("End", Engine.SceneName);
			string screen = s.Show();
			Assert.Contains("Thanks: \"Thank you for playing the demo!\"", screen);
			Assert.Contains("Text: \"Press confirm to go on.\"", screen);
			s.Do("wait 0.6", "press A", "wait 1.5");
			Assert.Equal("MainMenu", Engine.SceneName);
			Assert.Contains("scene: End\nscene: Loading\nscene: MainMenu", s.Output.ToString().Replace("\r", ""));
			s.NoErrors();
		}

		[Fact]
		public void TheSlotPageMovesOverFourSlotsAndOpensOrLoadsSlotOne()
		{
			Session s = Menu(new Session());
			GameObject window = Scenes.DataSlotsWindow(GameObject.Find("MainMenu").transform, GameObject.Find("MenuSoundEffect"));
			Session.Find<MainMenu>("MainMenu").rg = false;
			window.SetActive(true);
			DataSlots slots = window.GetComponent<DataSlots>();
			// UpArrow gives 4 and DownArrow then gives 1, so the cursor wraps over the four slots;
			// S on the main page leaves it there.
			s.Do("press UpArrow");
			Assert.Equal(4, slots.IDCount);
			s.Do("press DownArrow", "press S");
			Assert.Equal(1, slots.IDCount);
			Assert.True(slots.MainPage);

			// An empty slot one opens the next page.
			s.Do("press A");
			Assert.False(slots.MainPage);

			// With the save of slot one, confirm loads it and Other leaves the page.
			Session.Global.GameData.CurrSoulCount = 9;
			Session.Global.SaveAllData();
			Session.Global.GameData.CurrSoulCount = 1;
			slots.MainPage = true;
			s.Do("press A");
			Assert.True(slots.MainPage);
			Assert.Equal(9, Session.Global.GameData.CurrSoulCount);
			s.Do("press S");
			Assert.False(slots.MainPage);
			s.NoErrors();
		}
	}
}
