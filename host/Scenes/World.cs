// Scene data: the world objects of the level (a tutorial block, a treasure, a breakable
// loot object, a switch with its gear block, a pair of doors), the pickup and info logs under the
// HUD, the tutorial window, the seeds window and the lock-picking game under the camera, and the
// builders of the other kinds of world object.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The places of the level's world objects (their zone runs from -110 to -150).</summary>
		public const float TutorialX = -112, TreasureX = -116, LootX = -120, BlockSwitchX = -124, DoorX = -130, ExitDoorX = -140, GearBlockX = -146;
		/// <summary>Area 0's two chests on the way from the start: the weapon and the first recipe left of the
		/// bonfire, the illusion stone and both currencies right of it.</summary>
		public const float StartChestX = 21, SupplyChestX = 38;
		/// <summary>Area 2's world objects (zone -190 .. -90), in the order met from its left entry.</summary>
		public const float A2ChestX = -188, A2OrbX = -185, CandleX = -181, SpiritGateX = -177, FakeWallX = -173, CureChestX = -172,
			BramblesX = -168, SkullBoxX = -164, AlchemyCrystalX = -160, CrystalLedgeX = -154.5f, CrystalLedgeTop = 4, TombX = -150,
			A2SwitchX = -146, A2CageX = -143, A2CageRise = 3, YellowCrystalX = -136, RedCrystalX = -133, BlueCrystalX = -130,
			A2UrnX = -122, TombBackX = -118, GateSlimeX = -112, GateSkeletonX = -108, EnemyGateX = -100, A2SupplyChestX = -95;
		/// <summary>Area 3's world objects (zone -115 .. -40): Vlad (Npcs.cs) stands between the lock-pick
		/// chest and the chest that his key opens.</summary>
		public const float A3UrnX = -112, VaseX = -109, LockChestX = -104, BuildingX = -99, KeyChestX = -84;

		static partial void LevelWorld(LevelScene level)
		{
			Transform cam = level.Camera;
			GameSystem system = cam.Find("GameSystem").GetComponent<GameSystem>();
			// The icons the world objects show (the pause menu sets them when it is built first).
			if (system.KeyIcon == null) system.KeyIcon = Build.Sprites("KeyIcon", 40);
			if (system.MaterialIcon == null) system.MaterialIcon = Build.Sprites("MaterialIcon", 40);
			if (system.ItemIcon == null) system.ItemIcon = Build.Sprites("ItemIcon", 40);
			DialogBars(level);

			Transform hud = cam.Find("HUD");
			ItemsLog(hud);
			InfoLog(hud);
			Build.Obj("EnigmaComplete", cam).AddComponent<AudioSource>();
			TutorialWindow(cam, level.MenuSound);
			SeedsWindow(cam, level.MenuSound);
			LockPicking(cam.Find("BurgleMiniGame").gameObject, level.MenuSound);

			Transform world = Build.Obj("World").transform;
			if (level.Area == 0) AncientTombWorld(world);
			if (level.Area == 2)
			{
				LowerDepthsWorld(world);
				// The gate's two enemies keep to the stretch before it.
				level.Territories.Add(new Vector2(GateSlimeX - 4, GateSkeletonX + 4));
			}
			if (level.Area == 3) GardenWorld(world, level.MenuSound);
		}

		/// <summary>n copies of a pickup, for a chest's or an orb's list.</summary>
		static GameObject[] Many(GameObject pickup, int n)
		{
			GameObject[] items = new GameObject[n];
			for (int i = 0; i < n; i++) items[i] = pickup;
			return items;
		}

		static GameObject[] Join(params GameObject[][] lists)
		{
			System.Collections.Generic.List<GameObject> all = new System.Collections.Generic.List<GameObject>();
			foreach (GameObject[] list in lists) all.AddRange(list);
			return all.ToArray();
		}

		/// <summary>Area 0: the chests near the start, and the tutorial, chest, urn, lever, doors and gear block.</summary>
		static void AncientTombWorld(Transform world)
		{
			// The Short Sword (a sword, ID 1) and the Healing Recipe (key 16) with the Clean Water it asks for.
			Treasure(world, StartChestX, 2, new[] { Pickup("CleanWater", 24, true) }, KeyDrop("HealingRecipe", 16)).EquipItem = SwordDrop("ShortSword", 1);
			// The Illusion Stone (key 23) with Bone Dust to feed the illusion, and the store's two
			// currencies: ten Solid Miasma (material 1) and two Candles (material 2).
			Treasure(world, SupplyChestX, 3, Join(Many(Pickup("BoneDust", 3, true), 2), Many(Pickup("SolidMiasma", 1, true), 10),
				Many(Pickup("Candle", 2, true), 2)), KeyDrop("IllusionStone", 23));

			TutorialBlock(world, TutorialX, 1);
			// The drops: a consumable and a material of ID 1.
			GameObject potion = Pickup("WorldPotion", 1, false), bone = Pickup("WorldBone", 1, true);
			Treasure(world, TreasureX, 1, new[] { potion, potion, bone }, KeyDrop("Key1", 1));
			ItemsLoot loot = LootObject("Urn", world, LootX, 1, new[] { potion, bone }, new[] { 50, 30 });
			loot.Medium = true;
			GearBlock block = GearBlock(world, GearBlockX, 1);
			BlockSwitch(world, BlockSwitchX, 1, block.gameObject);
			Door exit = Door(world, ExitDoorX, 2, null);
			Door door = Door(world, DoorX, 1, exit.gameObject);
			door.NormalDoor = false;
			door.RequiredKey = true;
			door.KeyItemID = 1;
			exit.ExitDoor = door.gameObject;
			// The wall that the key door leads through, just behind it: the only way on is the door.
			Ground("DoorWall", world, DoorX - 1.3f, DoorX - 0.8f, GroundTop, GroundTop + 20);
		}

		/// <summary>Area 2: the fire that lights the candles of a spirit gate and burns brambles, the
		/// crystals and their platforms, a lift, two tombs, and a gate of two enemies.</summary>
		static void LowerDepthsWorld(Transform world)
		{
			GameObject herb = Pickup("HealingHerb", 1, false), miasma = Pickup("SolidMiasma", 1, true), candle = Pickup("Candle", 2, true);
			// Ember Oil (item 43, the attack-to-fire bonus) for the candles and the brambles; the
			// Crystal Shard (key 32) that the alchemy crystal asks for; Grave Dust to feed an illusion.
			Treasure(world, A2ChestX, 21, Join(Many(Pickup("EmberOil", 43, false), 2), new[] { Pickup("GraveDust", 19, true) }), KeyDrop("CrystalShard", 32));
			LifeBallLoot(world, A2OrbX, GroundTop + 1.4f, new[] { LifeBall(), herb }, new[] { 100, 50 });

			// The gate opens when the first candle burns and the second does not.
			EnigmaCandle lit = Candle(world, CandleX), dark = Candle(world, CandleX + 2);
			SpiritBlock(world, SpiritGateX, 21, new[] { lit.gameObject, dark.gameObject }, new[] { true, false });

			// A wall of the cave's look hides the Cure Recipe (key 17) with its three ingredients.
			Treasure(world, CureChestX, 22, new[] { Pickup("Antidote", 8, false), Pickup("EyeDrops", 9, false), Pickup("BurnBalm", 10, false) }, KeyDrop("CureRecipe", 17));
			InvisibleWall(world, FakeWallX, 21);
			PlantBlock(world, BramblesX, 21, new[] { Pickup("ThornSeed", 34, true), Pickup("AshSeed", 35, true), Pickup("StrangeSeed", 37, true) }, new[] { 100, 100, 50 });
			SkullBox(world, SkullBoxX);

			// The alchemy crystal lights a step up to a ledge where the Bomb Recipe (key 18) waits.
			AlchemyCrystal crystal = AlchemyCrystal(world, AlchemyCrystalX, 32, 8);
			CrystalPlatform(crystal.transform.Find("Platforms"), 2.5f, 2);
			Ground("CrystalLedge", world, CrystalLedgeX - 1.5f, CrystalLedgeX + 1.5f, GroundTop + CrystalLedgeTop - 0.2f, GroundTop + CrystalLedgeTop);
			Treasure bombs = Treasure(world, CrystalLedgeX, 23, Join(Many(Pickup("Sulfur", 12, true), 2), new[] { Pickup("Coal", 15, true), Pickup("GlassVial", 26, true) }), KeyDrop("BombRecipe", 18));
			bombs.transform.position = new Vector3(CrystalLedgeX, GroundTop + CrystalLedgeTop, 0);

			// Two tombs, each the other's target.
			TombTeleport tomb = TombTeleport(world, TombX, null);
			tomb.Target = TombTeleport(world, TombBackX, tomb.transform).transform;

			// The lever sends its cage up to an orb of Spirit Dust; the cage sits level with the ground.
			CagePlatform cage = CagePlatform(world, A2CageX, A2CageRise);
			cage.transform.position = new Vector3(A2CageX, GroundTop - 0.1f, 0);
			Switch(world, A2SwitchX, 21, new[] { cage.transform }, true);
			LifeBallLoot(world, A2CageX, GroundTop + A2CageRise + 1.3f, new[] { Pickup("SpiritDust", 32, true), Pickup("SpiritDust", 32, true), LifeBall() }, new[] { 100, 100, 100 });

			// Three crystals: touching one shows its colour's platforms and brings the others back.
			PrismaCrystals(world, new[] { YellowCrystalX, RedCrystalX, BlueCrystalX });
			LifeBallLoot(world, BlueCrystalX + 2, GroundTop + 4.8f, new[] { candle, miasma, miasma }, new[] { 100, 100, 100 });

			ItemsLoot urn = LootObject("Urn", world, A2UrnX, 251, new[] { miasma, candle }, new[] { 100, 100 });
			urn.Medium = true;

			// The gate stays until both of its enemies are dead; its slime crawls between low walls.
			Pen("GateSlime", GateSlimeX, 2);
			MonoBehaviour slime = Slime(world, GateSlimeX, 251), skeleton = SkeletonLancer(world, GateSkeletonX, 252);
			EnemyBlock(world, EnemyGateX, 23, new[] { slime.gameObject, skeleton.gameObject });
			Treasure(world, A2SupplyChestX, 24, Join(Many(candle, 2), Many(miasma, 5), new[] { Pickup("EmberOil", 43, false), Pickup("MoonSeed", 36, true) }));
		}

		/// <summary>Area 3: a seed by a vase, the lock-pick chest, a building spot and the chest that
		/// Vlad's key opens.</summary>
		static void GardenWorld(Transform world, GameObject menuSound)
		{
			ItemsLoot urn = LootObject("Urn", world, A3UrnX, 351, new[] { Pickup("HerbSeed", 33, true), Pickup("HealingHerb", 1, false) }, new[] { 100, 50 });
			urn.Medium = true;
			Vase(world, VaseX);
			// Picked open: twenty Bat Wings (material 6, what Vlad trades for) and two Rags for the bridge.
			Treasure chest = Treasure(world, LockChestX, 31, Join(Many(Pickup("BatWing", 6, true), 20), Many(Pickup("Rag", 4, true), 2)));
			chest.None = false;
			chest.MiniGame = true;
			Building(world, BuildingX, 31, 4, 2, 0, 0, menuSound);
			// Vlad's Gold Key (key 7) opens it: the Long Sword and a Lucky Clover (item 41, a bonus).
			Treasure locked = Treasure(world, KeyChestX, 32, new[] { Pickup("LuckyClover", 41, false), Pickup("SoulFragment", 17, false) });
			locked.None = false;
			locked.RequiredKey = true;
			locked.KeyItemID = 7;
			locked.EquipItem = SwordDrop("LongSword", 2);
		}

		// ---- Under the camera ----

		/// <summary>The pickup log at the left of the HUD and its notice prefab.</summary>
		static void ItemsLog(Transform hud)
		{
			GameObject log = Build.Prefab("ItemLog");
			Build.Picture("Image", log.transform, 1, -0.5f, 0);
			Build.Label("Text", log.transform);
			log.AddComponent<AudioSource>().clip = new AudioClip("ItemLog");
			log.AddComponent<ItemLog>();
			Build.Obj("ItemsLogSystem", hud, 0, 1).AddComponent<ItemsLogSystem>().ItemLog = log;
		}

		/// <summary>The two "required" panels at the right of the HUD, parked off screen.</summary>
		static void InfoLog(Transform hud)
		{
			GameObject info = Build.Obj("InfoLogSystem", hud, 0, 2);
			for (int i = 1; i <= 2; i++)
			{
				Transform log = Build.Obj("Log" + i, info.transform, 5.5f, -0.6f * i).transform;
				Build.Picture("Image", log, 1, -1.5f, 0);
				Build.Label("Text", log, "", -1, 0);
				if (i == 1) Build.Label("Title", log, "", -1, 0.4f);
			}
			info.AddComponent<InfoLogSystem>().Speed = 20;
		}

		/// <summary>The tutorial window: panel 1 has a title and a text for the two Tutorial1Text entries.</summary>
		static void TutorialWindow(Transform cam, GameObject menuSound)
		{
			GameObject window = Build.Inactive("Tutorial", cam);
			GameObject panel = Build.Inactive("Tutorial1", window.transform);
			Build.Label("Title", panel.transform, "", 0, 2);
			Build.Label("Text", panel.transform);
			Build.Picture("BG", panel.transform);
			Tutorial tutorial = window.AddComponent<Tutorial>();
			tutorial.Tutorials = new[] { panel };
			tutorial.MenuSoundEffect = menuSound;
		}

		/// <summary>The seeds a vase takes (material IDs 33 to 37; the last grows one of five plants).</summary>
		public static readonly int[] SeedIDs = { 33, 34, 35, 36, 37 };

		/// <summary>The window of seeds that a vase opens: the name, the cursor and one button a seed.</summary>
		static void SeedsWindow(Transform cam, GameObject menuSound)
		{
			GameObject window = Build.Inactive("SeedsWindow", cam);
			Build.Label("Name", window.transform, "", 0, 1);
			Transform container = Build.Obj("Container", window.transform).transform;
			Transform cursor = Build.Picture("Cursor", container, 1, -3, 0).transform;
			GameObject[] plants = new GameObject[5];
			for (int i = 0; i < plants.Length; i++)
			{
				ItemsLoot plant = LootObject("Plant" + (i + 1), null, 0, 0, new[] { Pickup("Seed" + SeedIDs[i], SeedIDs[i], true) }, new[] { 50 });
				plants[i] = plant.gameObject;
			}
			for (int i = 0; i < SeedIDs.Length; i++)
			{
				GameObject button = Build.Obj("Seed" + (i + 1), container, -2.4f + 1.2f * i, 0);
				Build.Picture("Icon", button.transform);
				Build.Label("Quantity", button.transform, "", 0.3f, -0.3f);
				Build.Picture("Light", button.transform).gameObject.SetActive(false);
				SeedButton seed = button.AddComponent<SeedButton>();
				seed.ID = i + 1;
				seed.SeedID = SeedIDs[i];
				seed.Cursor = cursor;
				seed.LootPlants = SeedIDs[i] == 37 ? plants : new[] { plants[i] };
			}
			SeedsWindow seeds = window.AddComponent<SeedsWindow>();
			seeds.IDCount = 1;
			seeds.MenuSoundEffect = menuSound;
		}

		/// <summary>Fills the level's hidden "BurgleMiniGame": the pick sweeps from Min to Max over a keyhole
		/// box on the KeyHole layer.</summary>
		static void LockPicking(GameObject game, GameObject menuSound)
		{
			Transform t = game.transform;
			Build.Picture("BG", t);
			Build.Obj("Min", t, -2, -1);
			Build.Obj("Max", t, 2, -1);
			Build.Picture("Picklock", t, 1, 2, -1);
			GameObject hole = Build.Picture("KeyHole", t, 1, 0, -1).gameObject;
			hole.layer = LayerMask.NameToLayer("KeyHole");
			BoxCollider2D box = hole.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(0.3f, 0.5f);
			BurgleMiniGames burgle = game.AddComponent<BurgleMiniGames>();
			burgle.SPD = 4;
			burgle.BurgleCount = 3;
			burgle.MenuSoundEffect = menuSound;
		}

		// ---- Prefabs ----

		/// <summary>An enemy's drop on the Items layer, which (the project's layer matrix) passes through bodies
		/// on the Default layer, the player's: a pickup flying to him does not shove him.</summary>
		public static GameObject Pickup(string name, int id, bool material)
		{
			int items = LayerMask.NameToLayer("Items");
			Physics2D.IgnoreLayerCollision(items, 0);
			GameObject go = DropPrefab(name, id, material);
			go.layer = items;
			return go;
		}

		/// <summary>A key (or, with a weapon flag set by the caller, an equipment) taken at once.</summary>
		public static GameObject KeyDrop(string name, int id)
		{
			GameObject go = Build.Prefab(name);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			Equip_KeyDrop drop = go.AddComponent<Equip_KeyDrop>();
			drop.ID = id;
			drop.Key = true;
			drop.KeyIcon = new Sprite(name);
			drop.EquipIcon = new Sprite(name);
			drop.TextColor = new Color32(208, 255, 120, 255);
			drop.Lights = new[] { Build.Picture("Light", go.transform).transform };
			drop.LightSpeed = new float[] { 90 };
			return go;
		}

		/// <summary>A sword that a chest gives (Equip_KeyDrop as an equipment, not a key), by its ID.</summary>
		static GameObject SwordDrop(string name, int id)
		{
			GameObject sword = KeyDrop(name, id);
			Equip_KeyDrop weapon = sword.GetComponent<Equip_KeyDrop>();
			weapon.Key = false;
			weapon.Equip = weapon.Sword = true;
			return sword;
		}

		/// <summary>A burst of particles (as the enemies' builder makes them), made once a level.</summary>
		static GameObject WorldEffect(string name)
		{
			foreach (GameObject root in Engine.Roots())
				if (root.name == "Prefabs" && !root.activeSelf && root.transform.Find(name) != null)
					return root.transform.Find(name).gameObject;
			return ParticlesPrefab(name);
		}

		// ---- World objects ----

		/// <summary>An object standing on the ground with a sprite, a sound, a trigger box and a hidden key tip.</summary>
		public static GameObject Interactive(string name, Transform parent, float x, float width = 1.2f, float height = 1.6f, float y = GroundTop)
		{
			GameObject go = Build.Obj(name, parent, x, y);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<AudioSource>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(width, height);
			box.offset = new Vector2(0, height / 2);
			Build.Picture("Tip", go.transform, 1, 0, height + 0.4f).gameObject.SetActive(false);
			return go;
		}

		public static TutoralBlock TutorialBlock(Transform parent, float x, int index)
		{
			TutoralBlock block = Interactive("TutorialBlock", parent, x).AddComponent<TutoralBlock>();
			block.TutorialIndex = index;
			return block;
		}

		/// <summary>A chest (named Treasure, or Treasure and its ID beside the first level's first chest).</summary>
		public static Treasure Treasure(Transform parent, float x, int id, GameObject[] items, GameObject key = null)
		{
			GameObject go = Interactive(id == 1 ? "Treasure" : "Treasure" + id, parent, x, 1.4f, 1);
			Build.Picture("Effect", go.transform, 1, 0, 0.5f).gameObject.SetActive(false);
			Build.Picture("Keyhole", go.transform, 1, 0, 0.4f);
			Treasure chest = go.AddComponent<Treasure>();
			chest.ID = id;
			chest.None = true;
			chest.OtherItem = items;
			chest.KeyItem = key;
			chest.TresureOpen = new Sprite("TreasureOpen");
			chest.FleshKeyhole = Build.Sprites("FleshKeyhole", 2);
			chest.Audios = Build.Clips("Treasure", 2);
			return chest;
		}

		/// <summary>A breakable loot object: at the ground in the level, or a prefab (a vase's plant) with no parent.</summary>
		public static ItemsLoot LootObject(string name, Transform parent, float x, int id, GameObject[] items, int[] percents)
		{
			// The pivot is at the middle, where its drops start out.
			GameObject go = parent == null ? Build.Prefab(name) : Build.Obj(name, parent, x, GroundTop + 0.6f);
			// A blow shakes it; the shake clears its flag at the end.
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("LootIdle", 1, true).When("Hit", true, "LootHit");
			clips.State("LootHit", 0.3f).Event(0.3f, "ResetAnimation").When("Hit", false, "LootIdle");
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			go.AddComponent<AudioSource>().clip = new AudioClip(name);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1, 1.2f);
			Build.Picture("Image", go.transform);
			Build.Picture("Tip", go.transform, 1, 0, 1).gameObject.SetActive(false);
			go.tag = "Loot";	// the bonfire's rest finds it by its tag and respawns it
			ItemsLoot loot = go.AddComponent<ItemsLoot>();
			loot.ID = id;
			loot.Items = items;
			loot.ItemsDropPerc.AddRange(percents);
			loot.Explosion = WorldEffect("LootExplosion");
			loot.ParticleEffect = WorldEffect("LootParticles");
			loot.Sounds = Build.Clips(name + "Hit", 3);
			return loot;
		}

		/// <summary>A gate of two halves with three gears and chains, solid until it opens.</summary>
		public static GearBlock GearBlock(Transform parent, float x, int id)
		{
			GameObject go = Build.Obj("GearBlock", parent, x, GroundTop);
			go.AddComponent<AudioSource>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1, 4);
			box.offset = new Vector2(0, 2);
			Build.Picture("BlockUp", go.transform, 1, 0, 0);
			Build.Picture("BlockDown", go.transform, 1, 0, 0);
			for (int i = 1; i <= 3; i++) Build.Picture("Gear" + i, go.transform, 1, 0.8f, 0.5f * i);
			Build.Picture("Chains", go.transform, 1, 0, 3);
			GearBlock block = go.AddComponent<GearBlock>();
			block.ID = id;
			block.OpenDistance = 1.2f;
			return block;
		}

		public static BlockSwitch BlockSwitch(Transform parent, float x, int id, GameObject gearBlock)
		{
			GameObject go = Interactive("BlockSwitch", parent, x, 1, 1.4f);
			BlockSwitch lever = go.AddComponent<BlockSwitch>();
			lever.ID = id;
			lever.Image = new Sprite("BlockSwitchDown");
			lever.GearBlock = gearBlock;
			return lever;
		}

		/// <summary>A door with its light and the point where the player arrives through it.</summary>
		public static Door Door(Transform parent, float x, int id, GameObject exit)
		{
			GameObject go = Interactive("Door" + id, parent, x, 1.4f, 2.4f);
			Build.Picture("Light", go.transform, 1, 0, 1.2f).gameObject.SetActive(false);
			Build.Obj("Point", go.transform, 0, 0);
			Door door = go.AddComponent<Door>();
			door.DoorID = id;
			door.ExitDoor = exit;
			door.VideoTime = 1;
			door.DoorOpen = new Sprite("DoorOpen");
			door.Audios = Build.Clips("Door", 2);
			return door;
		}
		// ---- The other kinds ----

		/// <summary>The spirit that rises from a spirit gate and fades.</summary>
		static GameObject SpiritWisp()
		{
			foreach (GameObject root in Engine.Roots())
				if (root.name == "Prefabs" && !root.activeSelf && root.transform.Find("GateSpirit") != null)
					return root.transform.Find("GateSpirit").gameObject;
			GameObject go = Build.Prefab("GateSpirit");
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("GateSpirit");
			go.AddComponent<SpiritEffect>().SPD = 1;
			return go;
		}

		/// <summary>A solid gate of fog, with the point its spirits rise from.</summary>
		static GameObject Gate(string name, Transform parent, float x, int fogs)
		{
			GameObject go = Build.Obj(name, parent, x, GroundTop);
			go.AddComponent<AudioSource>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1, 4);
			box.offset = new Vector2(0, 2);
			Build.Obj("SpawnPoint", go.transform);
			return go;
		}

		/// <summary>A spirit gate that the candles' right flames open.</summary>
		public static SpiritBlock SpiritBlock(Transform parent, float x, int id, GameObject[] candles, bool[] solution)
		{
			GameObject go = Gate("SpiritBlock", parent, x, 1);
			SpiritBlock block = go.AddComponent<SpiritBlock>();
			block.ID = id;
			block.Spirit = SpiritWisp();
			block.SpiritAlphaValue = 2;
			block.CandleEnigma = true;
			block.Candle = candles;
			block.CandleSolution = solution;
			block.Fog = new[] { Build.Picture("Fog", go.transform, 1, 0, 2).gameObject };
			return block;
		}

		/// <summary>A spirit gate that stays while any of its enemies lives.</summary>
		public static EnemyBlock EnemyBlock(Transform parent, float x, int id, GameObject[] enemies)
		{
			GameObject go = Gate("EnemyBlock", parent, x, 1);
			EnemyBlock block = go.AddComponent<EnemyBlock>();
			block.ID = id;
			block.Enemys = enemies;
			block.Spirit = SpiritWisp();
			block.SpiritAlphaValue = 2;
			block.Fog = new[] { Build.Picture("Fog", go.transform, 1, 0, 2).gameObject };
			return block;
		}

		/// <summary>A candle that a fire attack lights and any other attack puts out.</summary>
		public static EnigmaCandle Candle(Transform parent, float x)
		{
			GameObject go = Build.Obj("Candle", parent, x, GroundTop + 0.5f);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(0.4f, 1);
			Build.Picture("Flame", go.transform, 1, 0, 0.6f).gameObject.AddComponent<AudioSource>();
			go.transform.Find("Flame").gameObject.SetActive(false);
			Build.Picture("Smoke", go.transform, 1, 0, 0.8f).gameObject.SetActive(false);
			return go.AddComponent<EnigmaCandle>();
		}

		/// <summary>A wall that looks like the cave's and breaks at the first blow, of its sprites.</summary>
		public static InvisibleWall InvisibleWall(Transform parent, float x, int id)
		{
			GameObject go = Build.Obj("InvisibleWall", parent, x, GroundTop);
			go.AddComponent<AudioSource>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1, 3);
			box.offset = new Vector2(0, 1.5f);
			for (int i = 0; i < 2; i++) Build.Picture("Rock" + i, go.transform, 1, 0, 1 + i);
			InvisibleWall wall = go.AddComponent<InvisibleWall>();
			wall.ID = id;
			return wall;
		}

		/// <summary>Brambles that only fire burns, dropping their items once they have faded.</summary>
		public static PlantBlock PlantBlock(Transform parent, float x, int id, GameObject[] items, int[] percents)
		{
			GameObject go = Build.Obj("PlantBlock", parent, x, GroundTop + 1);
			go.AddComponent<AudioSource>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1.5f, 2);
			Build.Obj("Smoke", go.transform).AddComponent<ParticleSystem>();
			go.transform.Find("Smoke").gameObject.SetActive(false);
			PlantBlock block = go.AddComponent<PlantBlock>();
			block.ID = id;
			block.Plants = new[] { Build.Picture("Plant1", go.transform).gameObject, Build.Picture("Plant2", go.transform, 1, 0.5f, 0).gameObject };
			block.PlantsSprite = new SpriteRenderer[2];
			block.Items = items;
			block.ItemsDropPerc.AddRange(percents);
			block.Explosion = WorldEffect("LootExplosion");
			block.ParticleEffect = WorldEffect("LootParticles");
			block.Sounds = Build.Clips("PlantHit", 3);
			return block;
		}

		/// <summary>A glowing orb that one blow breaks, dropping its items by chance.</summary>
		public static LifeBallLoot LifeBallLoot(Transform parent, float x, float y, GameObject[] items, int[] percents)
		{
			GameObject go = Build.Obj("LifeBallLoot", parent, x, y);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("LifeBallLoot");
			go.AddComponent<AudioSource>();
			go.AddComponent<CircleCollider2D>().isTrigger = true;
			LifeBallLoot loot = go.AddComponent<LifeBallLoot>();
			loot.Items = items;
			loot.ItemsDropPerc.AddRange(percents);
			loot.Explosion = WorldEffect("LootExplosion");
			loot.ParticleEffect = WorldEffect("LootParticles");
			loot.Sounds = Build.Clips("LifeBallHit", 3);
			return loot;
		}

		/// <summary>The stone of life that an orb drops: it flies to the player and heals him.</summary>
		public static GameObject LifeBall()
		{
			GameObject go = Build.Prefab("LifeBall");
			go.layer = LayerMask.NameToLayer("Items");
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("LifeBall");
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<CircleCollider2D>().radius = 0.15f;
			go.AddComponent<LifeBall>().HPBanner = GameObject.Find("Player").GetComponent<PlayerControl>().DMGBanner;
			return go;
		}

		/// <summary>A vase where a seed from the seeds window grows into a plant at its Point.</summary>
		public static Vases Vase(Transform parent, float x)
		{
			GameObject go = Interactive("Vase", parent, x, 1, 1);
			Build.Obj("Point", go.transform, 0, 1.2f);
			Vases vase = go.AddComponent<Vases>();
			vase.SpawnEffect = WorldEffect("PlantSpawn");
			return vase;
		}

		/// <summary>A spot where the player builds Build (a bridge here) from one or two materials.</summary>
		public static Building Building(Transform parent, float x, int id, int material1, int quantity1, int material2, int quantity2, GameObject menuSound)
		{
			GameObject go = Interactive("Building", parent, x, 1.2f, 1.6f);
			Build.Obj("Point", go.transform, -1, 0);
			GameObject bridge = Build.Picture("Bridge", go.transform).gameObject;
			bridge.AddComponent<AudioSource>();
			Build.Picture("Effect", bridge.transform).gameObject.SetActive(false);
			BoxCollider2D box = bridge.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(3, 0.3f);
			bridge.AddComponent<BuildBox>();
			bridge.SetActive(false);
			Building spot = go.AddComponent<Building>();
			spot.ID = id;
			spot.Material1ID = material1;
			spot.Request1Quantity = quantity1;
			spot.Material2ID = material2;
			spot.Request2Quantity = quantity2;
			spot.Build = bridge;
			spot.MenuSoundEffect = menuSound;
			return spot;
		}

		/// <summary>The lever of cage lifts (platforms true) or of elevators: each platform has a "Gear" with a sound.</summary>
		public static Switch Switch(Transform parent, float x, int id, Transform[] platforms, bool platformsSwitch)
		{
			GameObject go = Interactive("Switch", parent, x, 1, 1.4f);
			Switch lever = go.AddComponent<Switch>();
			lever.ID = id;
			lever.Platforms = platforms;
			lever.PlatformsSwitch = platformsSwitch;
			lever.ElevatorSwitch = !platformsSwitch;
			lever.Images = Build.Sprites("Switch", 2);
			lever.Audios = Build.Clips("Switch", 2);
			return lever;
		}

		/// <summary>A box of bones that the player (his body) opens once with the interact key.</summary>
		public static SkullBox SkullBox(Transform parent, float x)
		{
			return Interactive("SkullBox", parent, x, 1, 1).AddComponent<SkullBox>();
		}

		/// <summary>A tomb that sends the player to its target tomb.</summary>
		public static TombTeleport TombTeleport(Transform parent, float x, Transform target)
		{
			GameObject go = Interactive("TombTeleport", parent, x, 1.2f, 1.6f);
			// The target tomb's appear clip hands the player back at its end.
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("TombTeleportIdle", 1, true);
			clips.State("TombTeleportDisappear", 0.5f);
			clips.State("TombTeleportInvisible", 0.5f);
			clips.State("TombTeleportAppear", 0.5f).Event(0.5f, "PlayerUnlock");
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			Build.Picture("Effect", go.transform).gameObject.SetActive(false);
			TombTeleport tomb = go.AddComponent<TombTeleport>();
			tomb.Target = target;
			tomb.VideoTime = 1;
			return tomb;
		}

		/// <summary>Three crystals, yellow, red and blue, each with its colour's platforms (hidden until
		/// its crystal is touched): touching one plays its disappear clip, which ends with CrystalActivation.</summary>
		public static PrismaCrystal[] PrismaCrystals(Transform parent, float[] xs)
		{
			string[] colours = { "Yellow", "Red", "Blue" };
			GameObject[] holders = new GameObject[3], platforms = new GameObject[3];
			PrismaCrystal[] crystals = new PrismaCrystal[3];
			for (int i = 0; i < 3; i++)
			{
				holders[i] = Build.Obj(colours[i] + "Crystals", parent, xs[i], GroundTop);
				GameObject go = Build.Picture("Crystal", holders[i].transform, 1, 0, 1).gameObject;
				go.AddComponent<BoxCollider2D>().isTrigger = true;
				RuntimeAnimatorController clips = new RuntimeAnimatorController();
				clips.State("CrystalIdle", 1, true);
				clips.State("CrystalDisappear", 0.5f).Event(0.5f, "CrystalActivation");
				go.AddComponent<Animator>().runtimeAnimatorController = clips;
				crystals[i] = go.AddComponent<PrismaCrystal>();
				crystals[i].Yellow = i == 0;
				crystals[i].Red = i == 1;
				crystals[i].Blue = i == 2;
				// Each colour's step above its crystal.
				platforms[i] = Build.Obj(colours[i] + "Platforms", parent);
				Ground("Platform", platforms[i].transform, xs[i] + 0.5f, xs[i] + 2.5f, GroundTop + 2.2f, GroundTop + 2.4f);
				platforms[i].SetActive(false);
			}
			foreach (PrismaCrystal crystal in crystals)
			{
				crystal.YellowCrystals = holders[0];
				crystal.RedCrystals = holders[1];
				crystal.BlueCrystals = holders[2];
				crystal.YellowPlatforms = platforms[0];
				crystal.RedPlatforms = platforms[1];
				crystal.BluePlatforms = platforms[2];
			}
			return crystals;
		}

		/// <summary>A dark platform that an alchemy crystal lights and makes solid for a while.</summary>
		public static CrystalPlatform CrystalPlatform(Transform parent, float x, float y)
		{
			GameObject go = Build.Picture("CrystalPlatform", parent, 1, x, y).gameObject;
			Ground("Platform", go.transform, -1, 1, -0.2f, 0).SetActive(false);
			go.transform.Find("Platform").localPosition = Vector3.zero;
			CrystalPlatform platform = go.AddComponent<CrystalPlatform>();
			platform.Sprites = Build.Sprites("CrystalPlatform", 2);
			return platform;
		}

		public static AlchemyCrystal AlchemyCrystal(Transform parent, float x, int keyItemID, float duration)
		{
			GameObject go = Interactive("AlchemyCrystal", parent, x, 1.2f, 1.6f);
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("CrystalIdle", 1, true);
			clips.State("CrystalActive", 1, true);
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			Build.Obj("Crystal", go.transform).AddComponent<AudioSource>();
			Build.Obj("Platforms", go.transform);
			AlchemyCrystal crystal = go.AddComponent<AlchemyCrystal>();
			crystal.KeyItemID = keyItemID;
			crystal.Duration = duration;
			crystal.Audios = Build.Clips("CrystalClock", 4);
			return crystal;
		}
	}
}
