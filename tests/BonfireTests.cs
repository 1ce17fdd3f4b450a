using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BonfireTests
	{
		static GameData Data { get { return Session.Global.GameData; } }
		static Transform Menu { get { return UnityEngine.Camera.main.transform.Find("BonfireMenu"); } }
		static bool Open(string page) { return Menu.Find(page).gameObject.activeSelf; }

		[Fact]
		public void RestAlchemyAndIllusionsAtTheBonfireWithWhatTheFirstChestsGive()
		{
			Session s = new Session().ToLevel();
			PlayerControl player = Session.Find<PlayerControl>("Player");
			// The sword, the Healing Recipe and Clean Water left of the bonfire; the sword equipped.
			s.Do("hold RightArrow 0.6", "wait 0.3", "press DownArrow", "wait 1", "hold LeftArrow 0.2", "wait 0.5");
			s.Do("press Space", "wait 0.3", "press DownArrow", "wait 0.2", "press A", "wait 0.3", "press A", "wait 0.2", "press D", "wait 0.2", "press D", "wait 0.3");
			// The Illusion Stone and Bone Dust right of it.
			s.Do("hold RightArrow 3", "wait 0.2");
			Assert.InRange(player.transform.position.x, Scenes.SupplyChestX - 1, Scenes.SupplyChestX + 1);
			s.Do("press DownArrow", "wait 1", "hold LeftArrow 0.2", "hold RightArrow 0.4", "wait 1");

			// The sword's skill spends SP; back at the bonfire, resting gives it back with the herbs and the bell.
			s.Do("press C", "wait 1");
			Assert.True(Data.PlayerCurrSP < 70);
			s.Do("hold LeftArrow 2.5", "wait 0.5");
			Assert.True(GameObject.Find("Bonfire").transform.Find("Tip").gameObject.activeSelf);
			s.Do("press DownArrow");
			Assert.True(player.Stop);
			Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);
			Assert.Equal("70 3 1", Data.PlayerCurrSP + " " + Data.ItemQuantity[0] + " " + Data.ItemQuantity[1]);
			Assert.Equal(player.transform.position.x, Data.BonFirePosX, 2);
			Assert.True(Data.BonFires[0]);
			s.Do("wait 2.5");
			Assert.True(Menu.gameObject.activeSelf);
			Assert.Contains("Name: \"Level Up\"", s.Show());
			Assert.DoesNotContain("HPText", s.Show());

			// Alchemy: the Healing Potion from two of the herbs and the Clean Water.
			s.Do("press DownArrow", "press A", "wait 0.2");
			Assert.Contains("Name: \"Healing Potion\"", s.Show());
			s.Do("press A", "wait 0.1");
			Assert.Equal("1 1 0", Data.ItemQuantity[5] + " " + Data.ItemQuantity[0] + " " + Data.MaterialQuantity[23]);
			Assert.Contains("Name: \"Healing Potion (+1)\"", s.Show());
			s.Do("press D", "wait 0.1", "press D", "wait 0.2");
			Assert.False(Open("Alchemy"));

			// Illusions: equip the Shade the stone gives, feed it both Bone Dust (20 experience each).
			s.Do("press DownArrow", "press A", "wait 0.2", "press A", "wait 0.1");
			Assert.Equal(1, Data.IllusionEquipID);
			Assert.Contains("Name: \"Shade\"", s.Show());
			s.Do("press S", "wait 0.2", "press A", "wait 0.1", "press A", "wait 0.1");
			Assert.Equal("40 1 0", Data.IllusionExp[0] + " " + Data.IllusionLV[0] + " " + Data.MaterialQuantity[2]);
			s.Do("press D", "wait 0.1", "press D", "wait 0.1", "press D", "wait 0.2");
			Assert.False(Open("IllusionMenu"));

			// Leave: control comes back.
			s.Do("press D", "wait 0.3");
			Assert.False(Menu.gameObject.activeSelf);
			Assert.False(player.Stop);
			Assert.False(Session.Global.BonFireActive);
			Assert.Contains("HPText", s.Show());

			// Ring the Illusion Bell from the pause menu: the Shade appears by the player with its HUD.
			s.Do("press Space", "wait 0.3", "press UpArrow", "wait 0.2", "press A", "wait 0.3", "press DownArrow", "wait 0.2", "press A", "wait 0.2", "press A", "wait 1");
			Assert.Equal(0, Data.ItemQuantity[1]);
			Assert.True(Data.IllusionIsSummoned);
			Assert.NotNull(GameObject.Find("Illusion1(Clone)"));
			Assert.Contains("HPText: \"100\"", s.Show());
			// By the Zombie it flies at it and strikes with its clip's box: 100, less the Zombie's 30%.
			s.Do("hold LeftArrow 9", "wait 1");
			Assert.Equal(530, Session.Find<Zombie>("Zombie").HP);
			s.NoErrors();
		}

		[Fact]
		public void ARestInTheLowerDepthsRaisesItsEnemiesWithoutErrors()
		{
			Session s = Session.ContinueAt(2, Scenes.BonfireX - 1);
			s.Do("press DownArrow", "wait 2.5");
			Assert.True(Menu.gameObject.activeSelf);
			s.NoErrors();
		}

		/// <summary>From the start into the level and the bonfire's menu, with these souls and the Zombie lying dead.</summary>
		static Session AtBonfire(int souls)
		{
			Session s = new Session().ToLevel();
			Data.CurrSoulCount = souls;
			Data.Enemys[0] = true;
			Session.Find<Zombie>("Zombie").gameObject.SetActive(false);
			return s.Do("hold RightArrow 1.4", "wait 0.5", "press DownArrow", "wait 2.5");
		}

		static string Text(string path) { return Menu.Find(path).GetComponent<TextMesh>().text; }

		[Fact]
		public void LevelUpCostsRiseByAThousandUndoRefundsAndOnlyConfirmSpends()
		{
			Session s = AtBonfire(3000);
			Assert.False(Data.Enemys[0]);		// the rest raised the dead Zombie
			Assert.True(Session.Find<Zombie>("Zombie").gameObject.activeSelf);
			s.Do("press A", "wait 0.2", "press RightArrow", "wait 0.1", "press RightArrow", "wait 0.1");
			Assert.Equal("0 3000 7", Text("LevelUp/LVSection/LblSoul/Souls") + " " + Text("LevelUp/LVSection/LblRequiredSouls/Souls") + " " + Text("LevelUp/AttributeSection/LblLife/Next"));
			s.Do("press LeftArrow", "wait 0.1");
			Assert.Equal("2000 2000 6", Text("LevelUp/LVSection/LblSoul/Souls") + " " + Text("LevelUp/LVSection/LblRequiredSouls/Souls") + " " + Text("LevelUp/AttributeSection/LblLife/Next"));
			s.Do("press A", "wait 0.1");
			Assert.Equal("2 6 530 2000 2000", Data.PlayerLV + " " + Data.Life + " " + Data.PlayerMaxHP + " " + Data.CurrSoulCount + " " + Data.RequiredSouls);
			Assert.Contains("Desc: \"Percival LV 2\"", s.Show());

			// Too few souls for a second point; leaving without confirming spends nothing.
			s.Do("press RightArrow", "wait 0.1", "press RightArrow", "wait 0.1");
			Assert.Equal("0 3000 7", Text("LevelUp/LVSection/LblSoul/Souls") + " " + Text("LevelUp/LVSection/LblRequiredSouls/Souls") + " " + Text("LevelUp/AttributeSection/LblLife/Next"));
			s.Do("press D", "wait 0.2");
			Assert.Equal("2000 2000 6 2", Data.CurrSoulCount + " " + Data.RequiredSouls + " " + Data.Life + " " + Data.PlayerLV);

			// An attribute stops at 99: nothing is spent.
			Data.Life = 99;
			s.Do("press A", "wait 0.2", "press RightArrow", "wait 0.1", "press A", "wait 0.1");
			Assert.Equal("2000 ", Text("LevelUp/LVSection/LblSoul/Souls") + " " + Text("LevelUp/AttributeSection/LblLife/Next"));
			Assert.Equal("2000 99 2", Data.CurrSoulCount + " " + Data.Life + " " + Data.PlayerLV);

			// Left on Stamina and opened again, the page shows Life, where its selection starts.
			s.Do("press DownArrow", "wait 0.1", "press D", "wait 0.2", "press A", "wait 0.2");
			Assert.Equal("Life raises your health and the damage you absorb.", Text("LevelUp/DescriptionBG/Desc"));
			s.NoErrors();
		}

		[Fact]
		public void AlchemyRefusesLockedRecipesShortIngredientsAndFullStacksAndCraftsBatches()
		{
			Session s = AtBonfire(0);
			Data.KeyQuantity[17] = 1; Data.MaterialQuantity[11] = 4; Data.MaterialQuantity[14] = 2; Data.MaterialQuantity[25] = 2;
			s.Do("press DownArrow", "press A", "wait 0.2");
			Assert.Equal(" ? ? ?", Text("Alchemy/ScrollView/AlchemyButton1/Container/Name"));
			Assert.Equal("Required: Healing Recipe", Text("Alchemy/AlchemyDescription/LockedItem/Name"));
			s.Do("press A", "wait 0.1");
			Assert.Equal(0, Data.ItemQuantity[5]);

			// The Fire Bomb: two Sulfur, Coal and a Glass Vial each; the batch stops at what they allow.
			s.Do("press DownArrow", "wait 0.1", "press DownArrow", "wait 0.1", "press RightArrow", "wait 0.1", "press RightArrow", "wait 0.1");
			Assert.Equal("2", Text("Alchemy/ScrollView/AlchemyButton3/Container/Quantity"));
			s.Do("press A", "wait 0.1");
			Assert.Equal("2 0 0 0", Data.ItemQuantity[13] + " " + Data.MaterialQuantity[11] + " " + Data.MaterialQuantity[14] + " " + Data.MaterialQuantity[25]);
			s.Do("press D", "wait 0.1", "press A", "wait 0.1");
			Assert.Equal(2, Data.ItemQuantity[13]);

			// A full stack of 99 takes no more.
			Data.ItemQuantity[13] = 99; Data.MaterialQuantity[11] = 2; Data.MaterialQuantity[14] = 1; Data.MaterialQuantity[25] = 1;
			s.Do("press A", "wait 0.1");
			Assert.Equal("99 2", Data.ItemQuantity[13] + " " + Data.MaterialQuantity[11]);
			// Nor does that refused craft's check count later: with the Sulfur gone, nothing is made.
			Data.ItemQuantity[13] = 0; Data.MaterialQuantity[11] = 0;
			s.Do("press A", "wait 0.1");
			Assert.Equal("0 0", Data.ItemQuantity[13] + " " + Data.MaterialQuantity[11]);
			s.NoErrors();
		}

		[Fact]
		public void IllusionLevelsOnceAThresholdIsPassedGainsHealthAtThreeAndStopsAtTen()
		{
			Session s = AtBonfire(0);
			Data.KeyQuantity[Scenes.IllusionKey - 1] = 1; Data.MaterialQuantity[31] = 5;
			Data.IllusionLV[0] = 2; Data.IllusionNextExp[0] = 200; Data.IllusionMaxHP[0] = 110;
			// Fed unequipped: its threshold still grows as it levels.
			s.Do("press DownArrow", "press DownArrow", "press A", "wait 0.2", "press S", "wait 0.2");
			Assert.Equal(0, Data.IllusionEquipID);
			Assert.Contains("FeedValue: \"EXP + 60\"", s.Show());
			s.Do("press A", "wait 0.1", "press A", "wait 0.1", "press A", "wait 0.1");
			Assert.Equal("180 2", Data.IllusionExp[0] + " " + Data.IllusionLV[0]);
			s.Do("press A", "wait 0.1");
			Assert.Equal("40 3 300 170", Data.IllusionExp[0] + " " + Data.IllusionLV[0] + " " + Data.IllusionNextExp[0] + " " + Data.IllusionMaxHP[0]);
			s.Do("press D", "wait 0.1");
			Data.IllusionLV[0] = 10;
			s.Do("press A", "wait 0.1");
			Assert.Equal("40 10 1", Data.IllusionExp[0] + " " + Data.IllusionLV[0] + " " + Data.MaterialQuantity[31]);
			s.NoErrors();
		}
	}
}
