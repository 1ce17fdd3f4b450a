using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class WorldTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }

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
		public void WhatTheSaveMarksByIdIsGoneOrBuiltAndAWallBreaksAtTheFirstBlow()
		{
			Session s = new Session().ToLevel();
			Data.InvisibleWalls[0] = Data.SpiritBlocks[0] = Data.Blocks[1] = Data.Building[0] = true;
			Object[] gone = { Scenes.InvisibleWall(null, -111, 1), Scenes.EnemyBlock(null, -114, 1, new GameObject[0]),
				Scenes.PlantBlock(null, -118, 2, new GameObject[0], new int[0]), Scenes.Building(null, -122, 1, 1, 1, 0, 0, null) };
			InvisibleWall wall = Scenes.InvisibleWall(null, -112, 2);
			s.Do("wait 0.1");
			Assert.All(gone, o => Assert.True(o == null));
			Assert.True(GameObject.Find("Bridge").activeSelf);

			Put(s, -112.8f);
			Hit(s);
			Assert.True(Data.InvisibleWalls[1]);
			s.Do("wait 2.1");
			Assert.True(wall == null);

			// Brambles shrug off a plain blow; a fiery one burns them, and once faded they drop their items.
			PlantBlock brambles = Scenes.PlantBlock(null, -126, 3, new[] { Scenes.Pickup("TestHerb", 1, false) }, new[] { 100 });
			Put(s, -126.8f);
			Hit(s);
			Assert.False(Data.Blocks[2]);
			Data.EffectAttackToFire = true;
			Hit(s);
			Assert.True(Data.Blocks[2]);
			s.Do("wait 9.2");
			Assert.True(brambles == null);
			Assert.False(GameObject.Find("PlantBlock").GetComponent<Collider2D>().enabled);
			Assert.Single(Object.FindObjectsOfType<ItemsDrop>());

			// A skull box opens once, only to the player standing at it.
			GameObject box = Scenes.SkullBox(null, -134).gameObject;
			s.Do("press DownArrow", "wait 0.1");
			Assert.NotNull(box.GetComponent<SkullBox>());
			Put(s, -134);
			Assert.True(box.transform.Find("Tip").gameObject.activeSelf);
			s.Do("press DownArrow", "wait 0.1");
			Assert.Null(box.GetComponent<SkullBox>());
			Assert.False(box.GetComponent<Collider2D>().enabled);
			s.NoErrors();
		}

		[Fact]
		public void OrbsDropByChanceAndDiscoveryAndTheLifeStoneHeals()
		{
			Session s = new Session().ToLevel();
			Random.InitState(1);
			GameObject potion = Scenes.Pickup("TestPotion", 1, false);
			Put(s, -106.4f);
			Scenes.LifeBallLoot(null, -105.4f, 0.6f, new[] { potion, potion, Scenes.LifeBall() }, new[] { 100, 0, 100 });
			Data.PlayerCurrHP = 400;
			s.Do("wait 0.1");
			Hit(s);
			Assert.Single(Object.FindObjectsOfType<ItemsDrop>());
			s.Do("wait 2");
			Assert.Equal(1, Data.ItemQuantity[0]);
			Assert.InRange(Data.PlayerCurrHP, 408, 412);

			// Discovery adds its points: the 0% entry drops too.
			Data.EffectItemDiscovery = 100;
			int before = Object.FindObjectsOfType<ItemsDrop>().Length;
			Scenes.LifeBallLoot(null, Player.transform.position.x + 1, 0.6f, new[] { potion, potion }, new[] { 100, 0 });
			s.Do("wait 0.1");
			Hit(s);
			Assert.Equal(before + 2, Object.FindObjectsOfType<ItemsDrop>().Length);
			s.NoErrors();
		}

		[Fact]
		public void TheLockPickCountsOnlyPressesOverTheKeyholeAndOpensItsChestBackLeavesItLocked()
		{
			Session s = new Session().ToLevel();
			GameObject game = UnityEngine.Camera.main.transform.Find("BurgleMiniGame").gameObject;
			Transform pick = game.transform.Find("Picklock"), hole = game.transform.Find("KeyHole");
			Treasure chest = Scenes.Treasure(null, -134, 2, new GameObject[0]);
			chest.None = false;	// opened by the game alone
			chest.MiniGame = true;
			Put(s, -134);
			s.Do("press DownArrow");
			Assert.True(game.activeSelf);
			Assert.True(Player.Stop);
			s.Do("press D");
			Assert.False(game.activeSelf);
			Assert.False(Player.Stop);
			Assert.False(Data.Treasures[1]);

			Random.InitState(1);	// a pick that moves, the keyhole where the presses below find it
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
			Assert.True(Data.Treasures[1]);
			Assert.Equal("TreasureOpen", chest.GetComponent<SpriteRenderer>().sprite.name);
			s.NoErrors();
		}

		[Fact]
		public void AVaseTakesOneSeedOnlyWhenHeldAndABuildingSpendsItsMaterials()
		{
			Session s = new Session().ToLevel();
			GameObject window = UnityEngine.Camera.main.transform.Find("SeedsWindow").gameObject;
			Vases vase = Scenes.Vase(null, -134);
			Put(s, -134);
			s.Do("press DownArrow", "wait 0.1");
			Assert.True(window.activeSelf);
			Assert.Contains("Name: \"Herb Seed\"", s.Show());
			s.Do("press A", "wait 0.2");
			Assert.Null(vase.SpawnedPlant);
			s.Do("press D", "wait 0.2");
			Assert.False(window.activeSelf);
			Assert.False(Player.Stop);
			Data.MaterialQuantity[32] = 2;
			s.Do("press DownArrow", "wait 0.1", "press A", "wait 0.3");
			Assert.Equal(1, Data.MaterialQuantity[32]);
			Assert.True(vase.SpawnedPlant.GetComponent<ItemsLoot>().IsSpawned);
			Assert.False(window.activeSelf);
			Assert.False(Player.Stop);

			Building spot = Scenes.Building(null, -142, 2, 1, 3, 2, 1, GameObject.Find("MenuSoundEffect"));
			Data.MaterialQuantity[0] = 2;
			Data.MaterialQuantity[1] = 1;
			Put(s, -142);
			Assert.Contains("Text: \"Solid Miasma  2/3\"", s.Show());
			s.Do("press DownArrow", "wait 0.2");
			Assert.False(Player.Stop);
			Data.MaterialQuantity[0] = 3;
			s.Do("press DownArrow", "wait 3");
			Assert.True(Data.Building[1]);
			Assert.Equal((0, 0), (Data.MaterialQuantity[0], Data.MaterialQuantity[1]));
			Assert.True(GameObject.Find("Bridge").activeSelf);
			Assert.False(Player.Stop);
			s.NoErrors();
		}

		[Fact]
		public void CandlesCrystalsTombsAndKeysDoTheirPart()
		{
			Session s = new Session().ToLevel();
			EnigmaCandle lit = Scenes.Candle(null, -112), dark = Scenes.Candle(null, -113);
			SpiritBlock gate = Scenes.SpiritBlock(null, -118, 3, new[] { lit.gameObject, dark.gameObject }, new[] { true, false });
			s.Do("wait 1.1");
			Assert.NotNull(gate.transform.Find("GateSpirit(Clone)"));
			Put(s, -112.8f);
			Data.EffectAttackToFire = true;
			Hit(s);
			Assert.True(lit.FlameActive);
			Assert.True(Data.SpiritBlocks[2]);
			s.Do("wait 2.2");
			Assert.True(gate == null);

			GameObject enemy = Build.Obj("Ghoul");
			enemy.AddComponent<Animator>();
			EnemyBlock block = Scenes.EnemyBlock(null, -125, 4, new[] { enemy });
			s.Do("wait 0.2");
			Assert.False(Data.SpiritBlocks[3]);
			enemy.GetComponent<Animator>().SetBool("Death", true);
			s.Do("wait 2.2");
			Assert.True(Data.SpiritBlocks[3]);
			Assert.False(block.GetComponent<Collider2D>().enabled);

			// The alchemy crystal lights its platforms for its time while the key is held.
			AlchemyCrystal crystal = Scenes.AlchemyCrystal(null, -130, 1, 2);
			CrystalPlatform platform = Scenes.CrystalPlatform(crystal.transform.Find("Platforms"), 2, 2);
			Data.KeyQuantity[0] = 1;
			Put(s, -130);
			s.Do("press DownArrow", "wait 0.1");
			Assert.True(platform.transform.Find("Platform").gameObject.activeSelf);
			s.Do("wait 2");
			Assert.False(platform.transform.Find("Platform").gameObject.activeSelf);

			// The lever refuses while inactive; active, it sends its cage up and springs back when it stops.
			CagePlatform lift = Scenes.CagePlatform(null, -138, 3);
			Switch lever = Scenes.Switch(null, -134, 1, new[] { lift.transform }, true);
			lever.IsActive = false;
			Put(s, -134);
			s.Do("press DownArrow", "wait 0.1");
			Assert.False(lift.CanMove);
			Assert.Equal("Switch1", lever.GetComponent<AudioSource>().clip.name);
			lever.IsActive = true;
			s.Do("press DownArrow", "wait 0.1");
			Assert.True(lift.CanMove);
			Assert.Equal("Switch1", lever.GetComponent<SpriteRenderer>().sprite.name);
			Assert.False(lever.transform.Find("Tip").gameObject.activeSelf);
			s.Do("wait 2");
			Assert.False(lift.CanMove);
			Assert.Equal(Scenes.GroundTop + 3, lift.transform.Find("Platform").position.y, 1);
			Assert.Equal("Switch0", lever.GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(lever.transform.Find("Tip").gameObject.activeSelf);

			// Two tombs, each the other's target: one sends the player to the other, whose appear clip hands control back.
			TombTeleport back = Scenes.TombTeleport(null, -145, null);
			back.Target = Scenes.TombTeleport(null, -136, back.transform).transform;
			Put(s, -136);
			s.Do("press DownArrow", "wait 3");
			Assert.Equal(-145, Player.transform.position.x, 2);
			Assert.True(Player.Stop);
			s.Do("wait 1.5");
			Assert.False(Player.Stop);

			// Key 29 raises the maximum HP and fills it.
			GameObject key = (GameObject)Object.Instantiate(Scenes.KeyDrop("Key29", 29));
			key.GetComponent<Equip_KeyDrop>().Obtain();
			Assert.Equal((550, 550), (Data.PlayerMaxHP, Data.PlayerCurrHP));
			s.NoErrors();
		}

		static Transform Find(string name) { return GameObject.Find(name).transform; }
	}
}
