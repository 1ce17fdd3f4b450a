using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class WorldTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }


		[Fact]
		public void ANewGameFindsASwordAndItsFirstRecipeBesideTheStartEquipsItAndUsesItsSkill()
		{
			Session s = new Session().ToLevel();
			s.Do("hold RightArrow 0.6", "wait 0.3", "press DownArrow", "wait 1", "hold LeftArrow 0.2", "wait 0.5");
			Assert.True(Data.SwordList[0]);
			Assert.Equal(1, Data.KeyQuantity[15]);		// the Healing Recipe
			Assert.Equal(1, Data.MaterialQuantity[23]);	// and its Clean Water
			s.Do("press Space", "wait 0.3", "press DownArrow", "wait 0.2", "press A", "wait 0.3", "press A", "wait 0.2");
			Assert.Equal(1, Data.EquipID);
			s.Do("press D", "wait 0.2", "press D", "wait 0.3");
			int sp = Data.PlayerCurrSP;
			s.Do("press C", "wait 0.1");
			Assert.Equal("SpecialSkillSword" + Data.EquipSkillID, Player.Animator.CurrentState);
			Assert.Equal(sp - Data.EquipSPUsage, Data.PlayerCurrSP);
			s.Do("wait 1");
			Assert.False(Player.SpecialSkill);

			// Right of the bonfire: the Illusion Stone, Bone Dust to feed it, and both of the store's currencies.
			s.Do("hold RightArrow 3.4", "wait 0.2");
			Assert.InRange(Player.transform.position.x, Scenes.SupplyChestX - 1, Scenes.SupplyChestX + 1);
			s.Do("press DownArrow", "wait 1", "hold LeftArrow 0.2", "hold RightArrow 0.4", "wait 1");
			Assert.Equal(1, Data.KeyQuantity[Scenes.IllusionKey - 1]);
			Assert.Equal("10 2 2", Data.MaterialQuantity[0] + " " + Data.MaterialQuantity[1] + " " + Data.MaterialQuantity[2]);
			s.NoErrors();
		}

		/// <summary>Puts the player on the ground at x, facing left, and lets him settle.</summary>
		static void Put(Session s, float x)
		{
			Player.transform.position = new Vector3(x, Scenes.GroundTop, Player.transform.position.z);
			s.Do("wait 0.3");
		}

		[Fact]
		public void TheTreasureGivesItsLootToTheLogAndStaysOpenAfterSaveAndContinue()
		{
			Session s = new Session().ToLevel();
			Random.InitState(3);
			Put(s, Scenes.TreasureX + 0.5f);
			Assert.True(Find("Treasure").Find("Tip").gameObject.activeSelf);
			s.Do("press DownArrow", "wait 1.5");
			Assert.True(Data.Treasures[0]);
			Assert.Equal(1, Data.KeyQuantity[0]);
			Assert.Equal("TreasureOpen", Find("Treasure").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Contains("Text: \"+Crypt Key\"", s.Show());
			s.Do("hold LeftArrow 0.2", "wait 0.5");
			Assert.Equal(2, Data.ItemQuantity[0]);
			Assert.Equal(1, Data.MaterialQuantity[0]);
			Assert.Contains("Text: \"+Healing Herb (2)\"", s.Show());
			s.Do("wait 4");
			Assert.Equal(0, Find("Main Camera").Find("HUD/ItemsLogSystem").childCount);

			Session.Global.SaveAllData();
			s = s.Restart().ToMainMenu().Do("wait 2", "press A", "wait 3");
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			Assert.Null(Find("Treasure").GetComponent<Treasure>());
			Assert.Equal("TreasureOpen", Find("Treasure").GetComponent<SpriteRenderer>().sprite.name);
			Put(s, Scenes.TreasureX + 0.5f);
			s.Do("press DownArrow", "wait 1");
			Assert.Equal(1, Data.KeyQuantity[0]);
			Assert.Equal(2, Data.ItemQuantity[0]);
			s.NoErrors();
		}

		[Fact]
		public void TheTutorialSwitchDoorAndUrnOfTheLevelWork()
		{
			Session s = new Session().ToLevel();
			Put(s, Scenes.TutorialX);
			s.Do("press DownArrow", "wait 0.2");
			string screen = s.Show();
			Assert.Contains("Title: \"Chests, Doors and Levers\"", screen);
			Assert.Contains("Text: \"Stand next to one and press the interact key to use it.\"", screen);
			Assert.DoesNotContain("HPText", screen);
			Assert.True(Player.Stop);
			s.Do("press D", "wait 0.3");
			Assert.DoesNotContain("Tutorial1", s.Show());
			Assert.Contains("HPText", s.Show());
			Assert.False(Player.Stop);

			Put(s, Scenes.BlockSwitchX);
			s.Do("press DownArrow", "wait 2.5");
			Assert.True(Data.Switch[0]);
			Assert.True(Data.Blocks[0]);
			Assert.False(Find("GearBlock").GetComponent<Collider2D>().enabled);
			Assert.Equal(1.2f, Find("GearBlock").Find("BlockUp").localPosition.y, 3);

			// The door needs the crypt key: refused without it, then open, then through to its exit.
			Put(s, Scenes.DoorX);
			s.Do("press DownArrow", "wait 0.1");
			Assert.False(Data.Doors[0]);
			Data.KeyQuantity[0] = 1;
			s.Do("press DownArrow", "wait 0.1", "press DownArrow", "wait 3");
			Assert.True(Data.Doors[0]);
			Assert.True(Data.Doors[1]);
			Assert.Equal(Scenes.ExitDoorX, Player.transform.position.x, 2);
			s.Do("hold RightArrow 3");
			Assert.InRange(Player.transform.position.x, Scenes.DoorX - 2, Scenes.DoorX - 1);	// the wall the door leads through
			Assert.False(Player.Stop);
			Assert.Contains("HPText", s.Show());

			// The urn breaks on the second or third hit and drops by chance.
			Random.InitState(5);
			Put(s, Scenes.LootX - 1.6f);
			Assert.Equal(-1, Player.transform.localScale.x);	// facing right; each blow steps him on
			for (int hit = 0; hit < 3 && !Data.Loots[0]; hit++) s.Do("press A", "wait 0.3");
			Assert.True(Data.Loots[0]);
			Assert.False(Find("Urn").GetComponent<Collider2D>().enabled);
			int dropped = Object.FindObjectsOfType<ItemsDrop>().Length;
			Assert.InRange(dropped, 0, 2);
			s.Do("wait 1.5");
			s.Do("hold RightArrow 0.6", "wait 0.5");
			Assert.Equal(dropped, Data.ItemQuantity[0] + Data.MaterialQuantity[0]);

			// Its timer (240 s, medium) clears the mark; the next rest at the bonfire brings it back.
			Data.LootsTimeCount[0] = 239.8f;
			s.Do("wait 0.3");
			Assert.False(Data.Loots[0]);
			Assert.False(Find("Urn").GetComponent<Collider2D>().enabled);
			Put(s, Scenes.BonfireX);
			s.Do("press DownArrow", "wait 1");
			Assert.True(Find("Urn").GetComponent<Collider2D>().enabled);
			Assert.Equal(0, Data.LootsTimeCount[0]);
			s.NoErrors();
		}

		/// <summary>One blow of the player's attack, its clip played to the end.</summary>
		static void Hit(Session s) { s.Do("press A", "wait 0.6"); }

		[Fact]
		public void TheLowerDepthsGiveTheFireThatOpensTheCandleGateAndBurnsTheBramblesAndWhatOpensStaysOpen()
		{
			Session s = Session.ContinueAt(2, Scenes.ArriveFromLeftX);
			s.Do("hold RightArrow 1.1", "wait 0.2", "press DownArrow", "wait 2", "hold LeftArrow 0.3", "hold RightArrow 0.6", "wait 1");
			Assert.Equal(2, Data.ItemQuantity[42]);		// Ember Oil
			Assert.Equal(1, Data.KeyQuantity[31]);		// the Crystal Shard
			// The oil from the menu sets the player's attacks on fire.
			s.Do("press Space", "wait 0.3", "press A", "wait 0.3", "press A", "wait 0.2", "press A", "wait 1");
			Assert.True(Data.EffectAttackToFire);

			// The orb over the way breaks at a blow; its stone of life heals.
			Data.PlayerCurrHP = 400;
			Put(s, Scenes.A2OrbX - 1);
			Hit(s);
			s.Do("wait 2");
			Assert.InRange(Data.PlayerCurrHP, 408, 412);

			// The gate's answer: the first candle lit, the second dark.
			Put(s, Scenes.CandleX - 0.8f);
			Hit(s);
			Assert.True(Data.SpiritBlocks[20]);
			s.Do("wait 2.2");
			Assert.Null(GameObject.Find("SpiritBlock"));

			Put(s, Scenes.FakeWallX - 0.8f);
			Hit(s);
			Assert.True(Data.InvisibleWalls[20]);
			Put(s, Scenes.BramblesX - 0.8f);
			Hit(s);
			Assert.True(Data.Blocks[20]);

			// What the save marks by ID is gone on the next Continue.
			Session.Global.SaveAllData();
			s = s.Restart().ToLevel();
			Assert.Equal(Scenes.LevelChain[2], Engine.SceneName);
			Assert.Null(GameObject.Find("SpiritBlock"));
			Assert.Null(GameObject.Find("InvisibleWall"));
			Assert.Null(GameObject.Find("PlantBlock"));
			Assert.Null(Find("Treasure21").GetComponent<Treasure>());
			s.NoErrors();
		}

		[Fact]
		public void TheLockPickCountsOnlyPressesOverTheKeyholeAndOpensItsChestBackLeavesItLocked()
		{
			Session s = Session.ContinueAt(3, Scenes.LockChestX - 3);
			GameObject game = UnityEngine.Camera.main.transform.Find("BurgleMiniGame").gameObject;
			Transform pick = game.transform.Find("Picklock"), hole = game.transform.Find("KeyHole");
			Treasure chest = Session.Find<Treasure>("Treasure31");
			s.Do("hold RightArrow 0.5", "wait 0.2", "press DownArrow");
			Assert.True(game.activeSelf);
			Assert.True(Player.Stop);
			s.Do("press D");
			Assert.False(game.activeSelf);
			Assert.False(Player.Stop);
			Assert.False(Data.Treasures[30]);
			for (int i = 0; i < 6; i++)	// each opening sets the pick going, one way or the other
			{
				s.Do("press DownArrow");
				float x = pick.localPosition.x;
				s.Do("wait 0.1");
				Assert.NotEqual(x, pick.localPosition.x);
				s.Do("press D");
			}

			s.Do("press DownArrow");
			for (int success = 0; success < 3; success++)
			{
				for (int i = 0; i < 300 && Mathf.Abs(pick.localPosition.x - hole.localPosition.x) < 0.5f; i++) Engine.Frame();
				s.Do("press A");	// away from the keyhole: no count
				for (int i = 0; i < 300 && Mathf.Abs(pick.localPosition.x - hole.localPosition.x) > 0.05f; i++) Engine.Frame();
				Assert.True(game.activeSelf);
				s.Do("press A");
			}
			Assert.False(game.activeSelf);
			Assert.False(Player.Stop);
			Assert.True(Data.Treasures[30]);
			Assert.Equal("TreasureOpen", chest.GetComponent<SpriteRenderer>().sprite.name);
			s.Do("wait 1", "hold LeftArrow 0.2", "hold RightArrow 0.4", "wait 1");
			Assert.Equal(20, Data.MaterialQuantity[5]);	// the Bat Wings that Vlad asks for
			s.NoErrors();
		}

		/// <summary>Opens the lock-picked chest the player stands at, each press with the pick over the
		/// keyhole, and picks up what it drops.</summary>
		internal static void PickTheLock(Session s)
		{
			Transform pick = UnityEngine.Camera.main.transform.Find("BurgleMiniGame/Picklock"), hole = pick.parent.Find("KeyHole");
			s.Do("press DownArrow");
			for (int i = 0; i < 3; i++)
			{
				for (int f = 0; f < 300 && Mathf.Abs(pick.localPosition.x - hole.localPosition.x) > 0.05f; f++) Engine.Frame();
				s.Do("press A");
			}
			s.Do("wait 1", "hold LeftArrow 0.2", "hold RightArrow 0.4", "wait 1");
		}

		[Fact]
		public void AVaseTakesOneSeedOnlyWhenHeldAndABuildingSpendsItsMaterials()
		{
			Session s = Session.ContinueAt(3, Scenes.VaseX - 3);
			GameObject window = UnityEngine.Camera.main.transform.Find("SeedsWindow").gameObject;
			Vases vase = Session.Find<Vases>("Vase");
			s.Do("hold RightArrow 0.5", "wait 0.2");
			s.Do("press DownArrow", "wait 0.1");
			Assert.True(window.activeSelf);
			Assert.Contains("Name: \"Herb Seed\"", s.Show());
			s.Do("press A", "wait 0.2");
			Assert.Null(vase.SpawnedPlant);
			s.Do("press D", "wait 0.2");
			Assert.False(window.activeSelf);
			Assert.False(Player.Stop);
			// The urn behind him drops its seed; he walks back over it to the vase.
			s.Do("hold LeftArrow 0.85", "hold RightArrow 0.05");
			for (int hit = 0; hit < 3 && !Data.Loots[350]; hit++) s.Do("press A", "wait 0.3");
			s.Do("wait 1.5", "hold LeftArrow 0.3", "wait 0.3", "hold RightArrow 0.85", "wait 0.2");
			Assert.Equal(1, Data.MaterialQuantity[32]);
			s.Do("press DownArrow", "wait 0.1", "press A", "wait 0.3");
			Assert.Equal(0, Data.MaterialQuantity[32]);
			Assert.True(vase.SpawnedPlant.GetComponent<ItemsLoot>().IsSpawned);
			Assert.False(window.activeSelf);
			Assert.False(Player.Stop);

			s.Do("hold RightArrow 1.6", "wait 0.2");
			Assert.Contains("Text: \"Rag  0/2\"", s.Show());
			s.Do("press DownArrow", "wait 0.2");
			Assert.False(Player.Stop);
			// The two Rags are in the lock-picked chest on the way back.
			s.Do("hold LeftArrow 0.85", "wait 0.2");
			PickTheLock(s);
			Assert.Equal(2, Data.MaterialQuantity[3]);
			s.Do("hold RightArrow 0.7", "wait 0.2", "press DownArrow", "wait 3");
			Assert.True(Data.Building[30]);
			Assert.Equal(0, Data.MaterialQuantity[3]);
			Assert.True(GameObject.Find("Bridge").activeSelf);
			Assert.False(Player.Stop);
			s.NoErrors();
		}

		[Fact]
		public void TheLowerDepthsCrystalsLeverTombsAndEnemyGateDoTheirPart()
		{
			// The alchemy crystal lights its step for its time while the Crystal Shard is held.
			Session s = Session.ContinueAt(2, Scenes.AlchemyCrystalX, d => d.KeyQuantity[31] = 1);
			Transform step = GameObject.Find("CrystalPlatform").transform.Find("Platform");
			s.Do("press DownArrow", "wait 0.1");
			Assert.True(step.gameObject.activeSelf);
			s.Do("wait 8");
			Assert.False(step.gameObject.activeSelf);

			// Two tombs, each the other's target: one sends the player to the other, whose appear clip hands control back.
			Put(s, Scenes.TombX);
			s.Do("press DownArrow", "wait 3");
			Assert.Equal(Scenes.TombBackX, Player.transform.position.x, 2);
			// Interacting away from the crystal doesn't sound its failure.
			AlchemyCrystal crystal = Session.Find<AlchemyCrystal>("AlchemyCrystal");
			Assert.NotSame(crystal.Audios[3], crystal.GetComponent<AudioSource>().LastPlayed);
			Assert.True(Player.Stop);
			s.Do("wait 1.5");
			Assert.False(Player.Stop);

			// The lever sends its cage up, and springs back when it stops.
			CagePlatform lift = Session.Find<CagePlatform>("CagePlatform");
			Put(s, Scenes.A2SwitchX);
			s.Do("press DownArrow", "wait 0.1");
			Assert.True(lift.CanMove);
			s.Do("wait 2");
			Assert.False(lift.CanMove);
			Assert.Equal(Scenes.GroundTop + Scenes.A2CageRise, lift.transform.Find("Platform").position.y, 0);

			// Walking through the three crystals: each touched one goes, at the end of its clip, and
			// shows its colour's step; the last touched, blue, leaves only its own step.
			Put(s, Scenes.YellowCrystalX - 1);
			s.Do("hold RightArrow 0.3", "wait 0.6");
			Assert.False(GameObject.Find("World").transform.Find("YellowCrystals").gameObject.activeSelf);
			Assert.NotNull(GameObject.Find("YellowPlatforms"));
			s.Do("hold RightArrow 1", "wait 0.6", "hold RightArrow 0.6", "wait 0.6");
			Assert.NotNull(GameObject.Find("YellowCrystals"));
			Assert.NotNull(GameObject.Find("RedCrystals"));
			Assert.Null(GameObject.Find("BlueCrystals"));
			Assert.NotNull(GameObject.Find("BluePlatforms"));
			Assert.Null(GameObject.Find("YellowPlatforms"));

			// The enemy gate opens once both of its enemies are dead.
			EnemyBlock gate = System.Array.Find(Object.FindObjectsOfType<EnemyBlock>(), g => g.ID == 23);
			Slime slime = gate.Enemys[0].GetComponent<Slime>();
			SkeletonLancer skeleton = gate.Enemys[1].GetComponent<SkeletonLancer>();
			Assert.InRange(slime.transform.position.x, Scenes.GateSlimeX - 2, Scenes.GateSlimeX + 2);	// held at its post by its walls
			slime.HP = skeleton.HP = 1;
			Put(s, slime.transform.position.x - 1);
			Hit(s);
			Assert.False(Data.SpiritBlocks[22]);
			Put(s, skeleton.transform.position.x - 1);
			Hit(s);
			s.Do("wait 2.5");
			Assert.True(Data.SpiritBlocks[22]);

			// Key 29 raises the maximum HP and fills it.
			GameObject key = (GameObject)Object.Instantiate(Scenes.KeyDrop("Key29", 29));
			key.GetComponent<Equip_KeyDrop>().Obtain();
			Assert.Equal((550, 550), (Data.PlayerMaxHP, Data.PlayerCurrHP));
			s.NoErrors();
		}

		static Transform Find(string name) { return GameObject.Find(name).transform; }
	}
}
