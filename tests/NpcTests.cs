/*
 * Drives a fresh game session through its NPC talks and the Glutton's store using scripted key
 * presses and waits passed to Session.Do, then checks the results in GameData, in the dialog text
 * under the camera's DialogUI, and in the scene dump from Show(). The static helpers look up the
 * player, the camera, the dialog line and the store each time they are read, so they still point
 * at live objects after a Restart loads the level again. Talk puts the player beside an NPC and
 * confirms through a whole conversation. Edgar's phases are set directly in GameData so the tests
 * can skip the earlier talks.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class NpcTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }
		static Transform Camera { get { return UnityEngine.Camera.main.transform; } }
		/// <summary>
		/// The text of the first dialog bar; tests compare it to whole lines, so any change to the
		/// wording breaks them.
		/// </summary>
		static string Line { get { return Camera.Find("DialogUI/Bar1/Dialogue/Text").GetComponent<UnityEngine.UI.Text>().text; } }
		static GameObject Store { get { return Camera.Find("GluttonEmporium").gameObject; } }

		/// <summary>Stands the player beside the NPC, talks and presses confirm until the talk ends.</summary>
		static void Talk(Session s, string npc, float side = 1)
		{
			// Places him one unit to the NPC's right by default, on the ground, at z -1, rather
			// than walking him there.
			Player.transform.position = new Vector3(GameObject.Find(npc).transform.position.x + side, Scenes.GroundTop, -1);
			s.Do("wait 0.2", "press DownArrow", "wait 1.5");
			// Stops as soon as DialogActive clears; after twelve presses it returns even if the
			// talk is still open.
			for (int i = 0; i < 12 && Session.Global.DialogActive; i++) s.Do("press A", "wait 0.3");
		}

		[Fact]
		public void NewGamePlayerTalksWithEdgarAndBuysFromTheGluttonsStore()
		{
			Session s = new Session().ToLevel();
			// The store's two currencies from the chest right of the bonfire, then back to the Glutton.
			s.Do("hold RightArrow 3.4", "wait 0.2", "press DownArrow", "wait 1", "hold LeftArrow 0.2", "hold RightArrow 0.4", "wait 1", "hold LeftArrow 4.7", "wait 0.3");
			// He has to be back beside the Glutton before DownArrow, or the talk does not start.
			Assert.InRange(Player.transform.position.x, 9.5f, 11.5f);
			s.Do("press DownArrow", "wait 0.4");
			Assert.True(Player.Stop);
			Assert.Equal(-4.8f, Camera.Find("DialogUI/Bar1").localPosition.y, 2);
			Assert.Equal(4.8f, Camera.Find("DialogUI/Bar2").localPosition.y, 2);
			// The HP text is hidden while the talk is on; the check after it closes shows it has
			// come back.
			Assert.DoesNotContain("HPText", s.Show());
			s.Do("wait 2.5");
			Assert.Equal(11.2f, Player.transform.position.x, 2);	// at the Glutton's Point, on the player's side
			Assert.Contains("Name: \"Glutton\"", s.Show());
			Assert.Equal("Hungry? Not for food, for wares! Welcome, welcome.", Line);
			s.Do("hold LeftArrow 0.5");
			// Holding left does not move him, because Stop keeps him in place during the talk.
			Assert.Equal(11.2f, Player.transform.position.x, 2);
			s.Do("press A", "wait 1.5");
			Assert.Equal("Have a look at what I sell.", Line);
			Assert.False(Store.activeSelf);
			s.Do("press A", "wait 0.2");
			Assert.True(Store.activeSelf);
			string screen = s.Show();
			// Carriage returns are removed so the expected text, joined with plain newlines,
			// matches the indented dump on any line ending.
			Assert.Contains("Name: \"Healing Herb\"\n              NumItems: \"30\"", screen.Replace("\r", ""));
			Assert.Contains("Name: \"Small Remedy\"\n              NumItems: \"10\"", screen.Replace("\r", ""));
			Assert.Contains("Quantity: \"10 / 30\"", screen);

			s.Do("press A");	// too little to pay for a herb
			Assert.Equal(0, Data.ItemQuantity[0]);
			// DownArrow moves to the second row, and buying there raises ItemQuantity[2] to 1.
			s.Do("press DownArrow", "wait 0.1", "press A");
			Assert.Equal(1, Data.ItemQuantity[2]);
			Assert.Contains("Quantity: \"1 /99\"", s.Show());
			s.Do("press RightArrow", "wait 0.1", "press A");
			// RightArrow turns to the Materials page; all three material counts are checked in one
			// string so a failure shows them together.
			Assert.Equal("0 0 3", Data.MaterialQuantity[0] + " " + Data.MaterialQuantity[1] + " " + Data.MaterialQuantity[2]);
			Assert.Contains("Quantity: \"3 /999\"", s.Show());

			s.Do("press D", "wait 1");
			Assert.False(Store.activeSelf);
			Assert.Equal("Come back when your pockets are fuller.", Line);
			s.Do("press A", "wait 0.5");
			Assert.False(Session.Global.DialogActive);
			Assert.False(Player.Stop);
			// The first full talk moves the Glutton's phase from 0 to 1.
			Assert.Equal(1, Data.GluttonDialogPhase);
			Assert.Contains("HPText", s.Show());

			s.Do("hold LeftArrow 0.9", "wait 0.3");
			// He should stand in front of Edgar before DownArrow starts that talk.
			Assert.InRange(Player.transform.position.x, 4, 6.5f);
			s.Do("press DownArrow", "wait 3.5");
			Assert.Contains("Name: \"Edgar\"", s.Show());
			Assert.Equal("Another soul wakes in this crypt. I am Edgar, the gravekeeper.", Line);
			Assert.Equal(1, Data.EdgarDialogPhase);
			s.Do("press A", "wait 2", "press A", "wait 0.5");
			Assert.Equal(2, Data.EdgarDialogPhase);
			Assert.False(Player.Stop);
			Assert.False(Camera.Find("DialogUI/Bar1").gameObject.activeSelf);
			s.NoErrors();
		}

		[Fact]
		public void EdgarsPhasesMoveOnOnlyWhenHisEventsAreMet()
		{
			Session s = new Session().ToLevel();
			// Starting at phase 3 skips the earlier talks; this talk gives the first hammer and
			// moves the phase to 4.
			Data.EdgarDialogPhase = 3;
			Talk(s, "Edgar");
			Assert.True(Data.HammerList[0]);
			Assert.Equal(4, Data.EdgarDialogPhase);
			Data.EdgarDialogPhase = 5;
			Data.SkeletonSoldierDeathCount = 14;	// counted twice: 28 of 30
			Talk(s, "Edgar");
			// The phase and the soul count stay as they were, so this talk gives nothing.
			Assert.Equal(5, Data.EdgarDialogPhase);
			Assert.Equal(0, Data.CurrSoulCount);
			Data.ZombieDeathCount = 2;
			// ZombieDeathCount is the only thing changed since the last talk, so it alone moves
			// the phase to 6 and pays the 20000 souls.
			Talk(s, "Edgar");
			Assert.Equal(6, Data.EdgarDialogPhase);
			Assert.Equal(20000, Data.CurrSoulCount);

			s.NoErrors();
		}

		[Fact]
		public void VladInTheGardenTradesHisKeyForTwentyBatWingsOnlyWhenTheyAreHeldAndThenLeaves()
		{
			Session s = new Session();
			// The save is written into the session's data folder before ToLevel, so Continue
			// starts the garden three units left of Vlad.
			File.WriteAllText(Path.Combine(s.Data, "SaveDemo1.GameData"), JsonUtility.ToJson(new GameData { SceneName = "Alusia'sOldGraveyard_GardenOfSkulls", PlayerPosX = Scenes.VladX - 3 }));
			s.ToLevel();
			s.Do("hold RightArrow 0.4", "wait 0.2", "press DownArrow", "wait 3.5");
			Assert.Contains("Name: \"Vlad\"", s.Show());
			Assert.Equal("A visitor. I am Vlad, I trade in what others leave behind.", Line);
			for (int i = 0; i < 12 && Session.Global.DialogActive; i++) s.Do("press A", "wait 0.3");
			Assert.Equal(2, Data.VladDialogPhase);
			Talk(s, "Vlad");	// too few wings: one line, no question
			Assert.Equal(2, Data.VladDialogPhase);
			// The twenty wings are in the lock-picked chest back along the way.
			s.Do("hold LeftArrow 2.2", "wait 0.2");
			WorldTests.PickTheLock(s);
			// The picked chest gives exactly the twenty wings kept in MaterialQuantity[5].
			Assert.Equal(20, Data.MaterialQuantity[5]);
			s.Do("hold RightArrow 1.9", "wait 0.2", "press DownArrow", "wait 4");
			GameObject confirm = Camera.Find("DialogUI/Confirm").gameObject;
			Assert.True(confirm.activeSelf);
			Assert.Equal("You have twenty bat wings. Trade them for the key?", Line);
			s.Do("press A", "wait 2.5");	// NO, where it opens
			Assert.False(confirm.activeSelf);
			s.Do("press A", "wait 0.5");
			// Refusing leaves both the phase and the wings as they were, so the question comes up
			// again on the next talk.
			Assert.Equal(2, Data.VladDialogPhase);
			Assert.Equal(20, Data.MaterialQuantity[5]);
			s.Do("wait 0.2", "press DownArrow", "wait 4", "press UpArrow", "press A", "wait 2");	// YES
			Assert.Equal("A fair deal. Here is your key.", Line);
			s.Do("press A", "wait 0.5");
			Assert.Equal(3, Data.VladDialogPhase);
			Assert.Equal(0, Data.MaterialQuantity[5]);
			// The trade sets the phase to 3, takes every wing, and gives KeyQuantity[6].
			Assert.Equal(1, Data.KeyQuantity[6]);

			// His key opens the chest beyond him: the Long Sword.
			s.Do("hold RightArrow 1.2", "wait 0.2");
			Assert.InRange(Player.transform.position.x, Scenes.KeyChestX - 0.7f, Scenes.KeyChestX + 0.7f);
			s.Do("press DownArrow", "wait 1");
			Assert.True(Data.SwordList[1]);

			// His talk done, the graveyard's Vlad is gone on the next Continue.
			Session.Global.SaveAllData();
			// SaveAllData has already written phase 3, and the restarted session's Continue reads
			// it back, so Vlad is not placed.
			s = s.Restart().ToLevel();
			Assert.Null(GameObject.Find("Vlad"));
			s.NoErrors();
		}

		[Fact]
		public void TheStoreWrapsItsPagesAndRowsAndPricesMaterialsInCandlesUpToTheCap()
		{
			Session s = new Session().ToLevel();
			Player.Stop = true;	// as the Glutton's talk leaves him
			// The store is opened directly, without the talk that normally opens it.
			Store.SetActive(true);
			s.Do("wait 0.1");
			Transform pageName = Store.transform.Find("PageName");
			Assert.Equal("Consumables", pageName.GetComponent<TextMesh>().text);
			s.Do("press LeftArrow");	// from the first page back round to the last
			Assert.Equal("Materials", pageName.GetComponent<TextMesh>().text);
			s.Do("press RightArrow");
			Assert.Equal("Consumables", pageName.GetComponent<TextMesh>().text);
			Assert.False(Store.transform.Find("Materials").gameObject.activeSelf);

			StoreScrollView rows = Store.transform.Find("Consumables/ScrollView").GetComponent<StoreScrollView>();
			s.Do("press UpArrow", "wait 0.1");	// above the first row: the last
			// The cursor wrapped to row 2, matching the "2/2" counter, so this page has two rows.
			Assert.Equal(2, rows.IDCount);
			Assert.Contains("ButtonCount: \"2/2\"", s.Show());
			s.Do("press DownArrow", "wait 0.1");	// past the last row: the first
			Assert.Equal(1, rows.IDCount);
			Data.ItemQuantity[0] = 99;
			Data.MaterialQuantity[0] = 100;
			s.Do("press A");
			Assert.Equal(99, Data.ItemQuantity[0]);
			// Herbs are already at 99, so pressing A leaves both the herb count and the currency
			// count as they were.
			Assert.Equal(100, Data.MaterialQuantity[0]);

			s.Do("press RightArrow", "wait 0.1");
			Assert.Contains("Name: \"Bone Dust\"", s.Show());
			Assert.Contains("Desc: \"Candle\"", s.Show());	// the currency the code names
			Data.MaterialQuantity[1] = 1;	// one Candle of the two it costs: the Miasma does not pay
			s.Do("press A");
			Assert.Equal(0, Data.MaterialQuantity[2]);
			TextMesh held = Store.transform.Find("Materials/Description/Required/Quantity").GetComponent<TextMesh>();
			Assert.Equal("1 / 2", held.text);
			// Falling short of the cost turns the held count red.
			Assert.Equal(new Color32(255, 0, 0, 255), (Color32)held.color);
			s.Do("press D");
			Assert.False(Store.activeSelf);
			s.NoErrors();
		}
	}
}
