// Scene data: the pause menu under the camera ("Menu", GameMenu) with its pages (items,
// equipment, status, the options page and the save-and-exit screen), the
// quick-use slots of the HUD, and GameSystem's item prefabs and icons.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Consumable, material and key IDs that the pages list (the Language lists' lengths).</summary>
		public const int ItemCount = 51, MaterialCount = 37, KeyCount = 33, WeaponsPerType = 2;

		/// <summary>The thrown consumables (bombs, knives, flasks); the others are used on the player.</summary>
		static readonly int[] ThrownItems = { 14, 15, 28, 29, 32, 33, 34, 35, 36, 39, 40, 47, 48, 49, 50 };

		/// <summary>
		/// Builds the pause menu on the camera's existing "Menu" object. It fills GameSystem's item
		/// prefabs and icons, adds GameMenu with six buttons, and links each button to one window.
		/// It then adds the HUD's quick-use slots. MenuWindows is indexed by a button's ID minus
		/// one, so the list order has to match the button order.
		/// </summary>
		static partial void LevelPauseMenu(LevelScene level)
		{
			// Returns at once when GameSystem already holds item prefabs, so a second call neither
			// rebuilds nor duplicates them.
			GameSystemItems(level);
			GameObject sound = level.MenuSound;
			GameObject menu = level.Camera.Find("Menu").gameObject;
			GameMenu game = menu.AddComponent<GameMenu>();
			// This count controls both the button loop below and the six entries of MenuWindows;
			// changing one without the other puts buttons and windows out of step.
			game.AllButtons = 6;
			game.MenuSoundEffect = sound;

			Transform buttons = Build.Obj("Buttons", menu.transform, -6, 2).transform;
			Transform cursor = Build.Picture("Cursor", buttons, 1, -1.2f, 0).transform;
			for (int i = 0; i < game.AllButtons; i++)
			{
				// Buttons are stacked 0.8 apart going down from the container's origin: Button1 at
				// y 0, Button6 at y -4.0. All of them share the single cursor.
				GameObject button = Build.Obj("Button" + (i + 1), buttons, 0, -0.8f * i);
				Build.Label("Name", Build.Obj("Container", button.transform).transform);
				MenuButton b = button.AddComponent<MenuButton>();
				b.ID = i + 1;
				b.Cursor = cursor;
			}
			// The fourth entry opens nothing (GameMenu plays the refusal sound).
			game.MenuWindows = new GameObject[] {
				InventoryWindow(level, menu),
				EquipmentWindow(level, menu),
				StatusWindow(level, menu),
				null,
				PauseOptionsPage(level, menu.transform, menu),
				SaveAndExitScreen(level, menu.transform) };

			// Runs after the windows are built; it only touches the HUD's ItemsShortcut
			// containers, not the pause menu.
			ShortcutSlots(level);
		}

		/// <summary>GameSystem's Items (the prefab each consumable spawns when used) and the item,
		/// material and key icons. The store, alchemy and treasures read them.</summary>
		public static void GameSystemItems(LevelScene level)
		{
			// Reads the GameSystem object under the camera. It must exist, because the lookup
			// result is dereferenced without a check.
			GameSystem system = level.Camera.Find("GameSystem").GetComponent<GameSystem>();
			// Only a non-empty Items array counts as already built. A null or zero-length array
			// leads to a full rebuild, icons included.
			if (system.Items != null && system.Items.Length > 0) return;
			// Every item uses one shared damage banner: the player's DMGBanner when a player is in
			// the scene, otherwise a new one from DamageBanner().
			GameObject banner = level.Player != null ? level.Player.GetComponent<PlayerControl>().DMGBanner : DamageBanner();
			// One explosion prefab and one particle prefab are made here and shared by every
			// thrown item.
			GameObject explosion = Build.Prefab("ItemExplosion");
			explosion.AddComponent<SpriteRenderer>().sprite = new Sprite("ItemExplosion");
			explosion.AddComponent<RemoveEndAnim>();
			GameObject particles = Build.Prefab("ItemParticles");
			particles.AddComponent<ParticleSystem>();
			system.Items = new GameObject[ItemCount];
			// IDs run from 1 to ItemCount and are stored at id - 1, so Items[0] is "Item1" and
			// Items[50] is "Item51".
			for (int id = 1; id <= ItemCount; id++)
			{
				GameObject item = Build.Prefab("Item" + id);
				item.AddComponent<SpriteRenderer>().sprite = new Sprite("Item" + id);
				item.AddComponent<Rigidbody2D>();
				BoxCollider2D box = item.AddComponent<BoxCollider2D>();
				box.size = new Vector2(0.3f, 0.3f);
				box.isTrigger = true;
				item.AddComponent<AudioSource>().clip = new AudioClip("ItemHit");
				ConsumableItems script = item.AddComponent<ConsumableItems>();
				script.ItemID = id;
				script.ValueBanner = banner;
				// Linear search of the thrown list. For example, id 14 is in the list and becomes
				// a thrown item with damage 100, while id 1 is not and keeps the component's
				// defaults.
				if (System.Array.IndexOf(ThrownItems, id) >= 0)
				{
					item.tag = "Item";
					script.ItemThrow = true;
					script.Explosion = explosion;
					script.ParticlesEffect = particles;
					script.DMG = 100;
				}
				system.Items[id - 1] = item;
			}
			// These icon arrays are assigned every time the prefabs are built, so they replace any
			// arrays set earlier. The consumable, material and key arrays use their own counts of
			// 51, 37 and 33.
			system.ItemIcon = Build.Sprites("ItemIcon", ItemCount);
			system.ItemIconDesc = Build.Sprites("ItemIconDesc", ItemCount);
			system.MaterialIcon = Build.Sprites("MaterialIcon", MaterialCount);
			system.MaterialIconDesc = Build.Sprites("MaterialIconDesc", MaterialCount);
			system.KeyIcon = Build.Sprites("KeyIcon", KeyCount);
			system.KeyIconDesc = Build.Sprites("KeyIconDesc", KeyCount);
		}

		/// <summary>Left and right arrows under "Icons", as the paging pages look them up.</summary>
		static Transform PageIcons(Transform page)
		{
			// The icons group sits at (-7, 3.3), the same spot the inventory and equipment pages
			// use for PageName, with one arrow 0.8 to each side.
			Transform icons = Build.Obj("Icons", page, -7, 3.3f).transform;
			Build.Picture("LeftArrow", icons, 1, -0.8f, 0);
			Build.Picture("RightArrow", icons, 1, 0.8f, 0);
			return icons;
		}

		/// <summary>A list's light, arrows, counter and limits (VisibleButton rows of `step`).</summary>
		static void ListFrame(Transform view, float top, float step, int visible)
		{
			// Frame for a list of visible rows spaced step apart. With top 2.4, step 1.2 and 7
			// visible, ArrowDown lands at 2.4 - 8.4 = -6.0 and DownLimit at 2.4 - 7.2 = -4.8,
			// which is the seventh row's y. Callers look up UpLimit and DownLimit by name
			// afterwards.
			Build.Picture("SelectLight", view, 1, 0, top).gameObject.SetActive(false);
			Build.Picture("ArrowUp", view, 1, 0, top + 0.8f);
			Build.Picture("ArrowDown", view, 1, 0, top - visible * step);
			Build.Label("ButtonCount", view, "", 2.5f, top + 0.8f);
			Build.Obj("UpLimit", view, 0, top);
			Build.Obj("DownLimit", view, 0, top - (visible - 1) * step);
		}

		/// <summary>
		/// Builds the inventory window: three pages (consumables, materials, keys), each with its
		/// own page icon, plus one Use / Cancel question that all pages share.
		/// </summary>
		static GameObject InventoryWindow(LevelScene level, GameObject menu)
		{
			GameObject window = Build.Inactive("Inventory", menu.transform);
			Transform w = window.transform;
			Inventory inventory = window.AddComponent<Inventory>();
			inventory.GameMenu = menu;
			inventory.Title = Build.Label("Title", w, "", 0, 4).gameObject;
			inventory.PageName = Build.Label("PageName", w, "", -7, 3.3f).gameObject;
			Transform icons = PageIcons(w);
			string[] pages = { "Consumables", "Materials", "Keys" };
			int[] counts = { ItemCount, MaterialCount, KeyCount };
			GameObject confirm = ConfirmUseWindow(w);
			for (int p = 0; p < 3; p++)
			{
				GameObject icon = Build.Picture("Icon" + (p + 1), icons, 1, 0, 0).gameObject;
				icon.SetActive(p == 0);
				// Writes into the component's page-icon and page arrays by index without creating
				// them, so Inventory must supply both arrays with at least three slots.
				inventory.InvenctaryPageIcon[p] = icon;
				// Only the first page starts shown: Inventory.Start hides the others.
				GameObject page = Build.Obj(pages[p], w);
				page.SetActive(p == 0);
				inventory.InvenctaryPage[p] = page;
				// Page index p doubles as the kind code (0, 1, 2) and chooses the matching ID
				// count from counts.
				ItemsPage(level, page, p, counts[p], confirm);
			}
			return window;
		}

		/// <summary>
		/// Fills one inventory page with a scroll list that has a button for every ID of its kind,
		/// plus a description panel. The consumables page alone also gets the eight quick-use slots
		/// and is handed to the player.
		/// </summary>
		static void ItemsPage(LevelScene level, GameObject page, int kind, int count, GameObject confirm)
		{
			const float top = 2.4f, step = 1.2f;
			Transform view = Build.Obj("ScrollView", page.transform, -3.5f, 0).transform;
			ListFrame(view, top, step, 7);
			ItemsScrollView list = view.gameObject.AddComponent<ItemsScrollView>();
			list.MenuSoundEffect = level.MenuSound;
			list.StartPosY = top;
			list.VisibleButton = 7;
			list.ItemsDescription = ItemsDescriptionPanel(page.transform, kind);
			// These lookups only succeed because ListFrame has just created both limit objects
			// under the view.
			Transform up = view.Find("UpLimit"), down = view.Find("DownLimit");
			for (int id = 1; id <= count; id++)
			{
				// Rows continue well below the frame: with step 1.2, Item51 sits at 2.4 - 60 =
				// -57.6. ItemsScrollView shows 7 of them at a time.
				GameObject button = Build.Obj("Item" + id, view, 0, top - (id - 1) * step);
				Transform container = Build.Obj("Container", button.transform).transform;
				Build.Label("Name", container);
				Build.Label("NumItems", container, "", 2.5f, 0);
				Build.Label("New", container, "", 1.8f, 0.3f);
				ItemsButton b = button.AddComponent<ItemsButton>();
				b.ConsumableItem = kind == 0;
				b.MaterialItem = kind == 1;
				b.KeyItem = kind == 2;
				b.ItemID = id;
				b.Parent = view.gameObject;
				b.ConfirmUse = confirm;
				b.UpLimit = up;
				b.DownLimit = down;
			}
			// Two tips are created from the same hints and only the first is switched on here. The
			// list holds both in ControlTips.
			GameObject tip = ControlsTip(page.transform, new[] { 0, 1 });
			tip.SetActive(true);
			GameObject slotTip = ControlsTip(page.transform, new[] { 0, 1 });
			list.ControlTips = new[] { tip, slotTip };
			// Materials and keys keep an empty Slots array, because the return below skips the
			// slot and player setup for any kind other than 0.
			list.Slots = new GameObject[0];
			if (kind != 0) return;
			// The eight quick-use slots (two rows of four) that the consumables are set in.
			Transform slots = Build.Obj("Slots", page.transform, 3, -3).transform;
			slots.gameObject.AddComponent<ItemsSelection>();
			list.Slots = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				// Slot grid positions: x is (i % 4) * 1.2 and y is 0 for the first four, -1.2 for
				// the rest. For example, Slot6 (i = 5) is at (1.2, -1.2).
				GameObject slot = Build.Obj("Slot" + (i + 1), slots, (i % 4) * 1.2f, i < 4 ? 0 : -1.2f);
				Build.Picture("Icon", slot.transform);
				Build.Label("Quantity", slot.transform, "", 0.3f, -0.3f);
				Build.Inactive("Light", slot.transform);
				slot.AddComponent<ItemsSelectButton>();
				ItemSelectSlot s = slot.AddComponent<ItemSelectSlot>();
				s.SlotID = i + 1;
				s.Parent = view.gameObject;
				// A slot's place in Slots is its SlotID minus one, so Slots[0] is slot 1.
				list.Slots[i] = slot;
			}
			// PlayerControl.EndUseItem (the end of the use clip) spawns the item through this list.
			level.Player.GetComponent<PlayerControl>().ConsumableItem = view.gameObject;
		}

		/// <summary>The panel that shows the selected entry of one page (0 consumables, 1 materials, 2 keys).</summary>
		static GameObject ItemsDescriptionPanel(Transform page, int kind)
		{
			// The kind code switches on exactly one of the three flags below, which tell the panel
			// what sort of entry it is showing.
			GameObject panel = Build.Obj("ItemsDescription", page, 4, 0);
			Transform p = panel.transform;
			Build.Picture("ItemImage", p, 1, 0, 2.5f);
			Build.Label("Name", p, "", 0, 1.5f);
			// The description text is a UI Text on a child named "Text" under "Description", not a
			// TextMesh like the other labels.
			Build.Obj("Text", Build.Obj("Description", p, 0, -2).transform).AddComponent<UnityEngine.UI.Text>();
			ItemsDescription script = panel.AddComponent<ItemsDescription>();
			script.NumHeldText = Build.Label("NumHeldText", p, "", -1.5f, 1).gameObject;
			Build.Label("Quantity", p, "", 1, 1);
			script.TypeText = Build.Label("TypeText", p, "", -1.5f, 0.5f).gameObject;
			Build.Label("Type", p, "", 1, 0.5f);
			script.EffectText = Build.Label("EffectText", p, "", -1.5f, 0).gameObject;
			Build.Label("Effect", p, "", 1, 0);
			script.ConsumableItem = kind == 0;
			script.MaterialItem = kind == 1;
			script.KeyItem = kind == 2;
			return panel;
		}

		/// <summary>The Use / Cancel question that a consumable's entry opens beside itself.</summary>
		static GameObject ConfirmUseWindow(Transform parent)
		{
			// The question starts hidden. Its two buttons sit at y 0.45 and -0.45, and the cursor
			// starts beside the first.
			GameObject window = Build.Inactive("ConfirmUse", parent);
			Build.Picture("Cursor", window.transform, 1, -0.8f, 0.45f);
			for (int i = 0; i < 2; i++)
			{
				GameObject button = Build.Obj("Button" + (i + 1), window.transform, 0, 0.45f - 0.9f * i);
				Build.Inactive("Light", button.transform);
				Build.Label("Text", button.transform);
				button.AddComponent<ConfirmUseButton>().ID = i + 1;
			}
			window.AddComponent<ItemConfirmUse>();
			return window;
		}

		/// <summary>Four quick-use slots in each of the HUD's shortcut containers (slots 1-4 and 5-8).</summary>
		static void ShortcutSlots(LevelScene level)
		{
			// The HUD must already contain ItemsShortcut and all four named containers, because
			// each lookup result is used without a null check.
			Transform shortcut = level.Camera.Find("HUD/ItemsShortcut");
			string[] containers = { "ShortcutContainer1Keyboard", "ShortcutContainer2Keyboard", "ShortcutContainer1Joystick", "ShortcutContainer2Joystick" };
			for (int c = 0; c < containers.Length; c++)
			{
				Transform container = shortcut.Find(containers[c]);
				// Every row starts hidden and ItemsShortcut shows the one of the device in use: a row
				// hidden after it was shown but before its slots started would find them not ready.
				container.gameObject.SetActive(false);
				for (int i = 0; i < 4; i++)
				{
					GameObject slot = Build.Obj("Slot" + (i + 1), container, i * 1.1f, 0);
					Build.Picture("Icon", slot.transform);
					Build.Label("Quantity", slot.transform, "", 0.3f, -0.3f);
					Build.Inactive("Light", slot.transform);
					// Maps each container to its slot range. The first keyboard and gamepad
					// containers (c = 0, 2) get slots 1-4, the second ones (c = 1, 3) get slots
					// 5-8; for example c = 3, i = 0 gives SlotID 5.
					slot.AddComponent<ItemsShotcutSlot>().SlotID = (c % 2) * 4 + i + 1;
				}
			}
		}

		/// <summary>
		/// Fourteen weapon stat rows. This length sets both the weapon help screen's row count and
		/// the size of the description panel's StatusLabel array.
		/// </summary>
		static readonly string[] WeaponStatusRows = { "Attack", "EnergyUsage", "ParryAbsorption", "CriticalChance", "CriticalBonusDamage", "StunChance", "HPDrainChance", "SPDrainChance", "EnergyDrainChance", "SpiritsDrainChance", "PierceChance", "ATKStability", "SpecialSkill", "SPUsage" };
		static readonly string[] RankRows = { "Life", "Stamina", "Resistence", "Strenght", "Dexterity", "Alchemy" };

		static GameObject EquipmentWindow(LevelScene level, GameObject menu)
		{
			GameObject window = Build.Inactive("Equipments", menu.transform);
			Transform w = window.transform;
			window.AddComponent<EquipSystem>();
			EquipmentsWeapons script = window.AddComponent<EquipmentsWeapons>();
			script.GameMenu = menu;
			script.Title = Build.Label("Title", w, "", 0, 4).gameObject;
			script.PageName = Build.Label("PageName", w, "", -7, 3.3f).gameObject;
			Transform icons = PageIcons(w);
			// The hint tip shown on the equipment page is also passed to the help window, which
			// swaps it out while help is open.
			GameObject tip = ControlsTip(w, new[] { 0, 1, 2 });
			tip.SetActive(true);
			script.Help = HelpWindow(w, level.MenuSound, tip, WeaponStatusRows.Length, true, false, false);
			// A single description panel and a single help window are shared by all ten weapon
			// lists.
			GameObject description = WeaponDescriptionPanel(w);
			script.WeaponsScrollView = new GameObject[10];
			script.WeaponsPageIcon = new GameObject[10];
			script.WeaponsPageEquipped = new GameObject[10];
			// Weapon type numbers 1 to 10 match the flags set on each button in WeaponList (Sword
			// is 1, TermoGuntlets is 10) and index the three arrays at type - 1.
			for (int type = 1; type <= 10; type++)
			{
				GameObject icon = Build.Picture("Icon" + type, icons, 1, 0, 0).gameObject;
				script.WeaponsPageIcon[type - 1] = icon;
				GameObject equipped = Build.Picture("Equipped", icon.transform, 1, 0.3f, 0.3f).gameObject;
				equipped.SetActive(false);
				script.WeaponsPageEquipped[type - 1] = equipped;
				script.WeaponsScrollView[type - 1] = WeaponList(level, menu, w, type, description, script.Help);
				// All pages start hidden: EquipmentsWeapons.Start shows the first one.
				icon.SetActive(false);
				script.WeaponsScrollView[type - 1].SetActive(false);
			}
			return window;
		}

		/// <summary>
		/// Builds one weapon type's list with WeaponsPerType buttons. Each button's stats are
		/// derived from its type and its ID within the type.
		/// </summary>
		static GameObject WeaponList(LevelScene level, GameObject menu, Transform window, int type, GameObject description, GameObject help)
		{
			const float top = 2.4f, step = 1.2f;
			GameObject view = Build.Obj("ScrollView" + type, window, -3.5f, 0);
			ListFrame(view.transform, top, step, 5);
			EquipScrollView list = view.AddComponent<EquipScrollView>();
			list.MenuSoundEffect = level.MenuSound;
			list.EquipsDescription = description;
			list.Menu = menu;
			list.Help = help;
			list.VisibleButton = 5;
			list.StartPosY = top;
			Transform up = view.transform.Find("UpLimit"), down = view.transform.Find("DownLimit");
			string[] ranks = { "", "E", "D", "C", "B", "A", "S" };
			for (int id = 1; id <= WeaponsPerType; id++)
			{
				GameObject button = Build.Obj(WeaponNames[type - 1] + id, view.transform, 0, top - (id - 1) * step);
				Transform container = Build.Obj("Container", button.transform).transform;
				Build.Label("Name", container);
				Build.Label("New", container, "", 1.8f, 0.3f);
				Build.Label("E", container, "E", -1.5f, 0);
				EquipWeaponButton b = button.AddComponent<EquipWeaponButton>();
				b.Parent = view;
				b.EquipID = id;
				b.UpLimit = up;
				b.DownLimit = down;
				b.Sword = type == 1; b.TwinAxe = type == 2; b.Hammer = type == 3; b.Spear = type == 4; b.Rapier = type == 5;
				b.Katana = type == 6; b.TwinBlade = type == 7; b.ScepterMace = type == 8; b.ArcaneBook = type == 9; b.TermoGuntlets = type == 10;
				// The weapon's stats (Inspector values): the second of each kind is the stronger.
				b.ATK = 20 + 10 * type + 15 * (id - 1);
				b.EnergyUsage = 10 + type;
				b.ParryAbsorption = 10 + 5 * (id - 1);
				b.CriticChance = 5;
				b.CriticBonusDamage = 25;
				b.StunChance = 20 + 2 * type;
				b.ATKStability = 30 + 5 * (id - 1);
				b.SPUsage = 20;
				// Ranks are picked by id. Id 1 gets Strenght "D" and Dexterity "E", id 2 gets "C"
				// and "D". With WeaponsPerType at 2, index 0 ("") is never reached here.
				b.Strenght = ranks[2 + id];
				b.Dexterity = ranks[id];
			}
			return view;
		}

		/// <summary>The weapon panel beside the lists: name, description, the stats and the attribute ranks.</summary>
		static GameObject WeaponDescriptionPanel(Transform window)
		{
			GameObject panel = Build.Obj("EquipDescription", window, 4, 0);
			Transform p = panel.transform;
			Build.Label("Name", p, "", 0, 3);
			Build.Obj("Text", Build.Obj("Description", p, 0, 2.3f).transform).AddComponent<UnityEngine.UI.Text>();
			Build.Label("Equipped", p, "E", -2, 3).gameObject.SetActive(false);
			Build.Label("Attributes", p, "", 0, -2.2f);
			EquipWeaponDescription script = panel.AddComponent<EquipWeaponDescription>();
			// Seven rank sprites, the same count as the rank strings in WeaponList.
			script.Ranks = Build.Sprites("Rank", 7);
			Transform status = Build.Obj("WeaponStatus", p, -1, 1.5f).transform;
			script.StatusLabel = new GameObject[WeaponStatusRows.Length];
			for (int i = 0; i < WeaponStatusRows.Length; i++)
			{
				TextMesh row = Build.Label(WeaponStatusRows[i], status, "", 0, -0.25f * i);
				Build.Label("Value", row.transform, "", 2.5f, 0);
				script.StatusLabel[i] = row.gameObject;
			}
			Transform rank = Build.Obj("EquipmentsRank", p, -1, -2.6f).transform;
			script.AttributeLabel = new GameObject[RankRows.Length];
			for (int i = 0; i < RankRows.Length; i++)
			{
				// The six rank rows form a grid of three columns and two rows. Integer division
				// picks the row, so i = 4 lands at (1.5, -0.4).
				TextMesh row = Build.Label(RankRows[i], rank, "", (i % 3) * 1.5f, -(i / 3) * 0.4f);
				Build.Picture("Rank", row.transform, 1, 1, 0);
				script.AttributeLabel[i] = row.gameObject;
			}
			// Starts hidden; the panel's component decides when to show it.
			script.Unlock = Build.Label("Unlock", p, "-", 0, 0).gameObject;
			script.Unlock.SetActive(false);
			return panel;
		}

		/// <summary>The status page: three columns of labels and values, in GameSystem.StatusLabels' order.</summary>
		static GameObject StatusWindow(LevelScene level, GameObject menu)
		{
			// Builds the status page: every label is placed in one of three columns and recorded
			// in StatusLabels in table order.
			GameObject window = Build.Inactive("Status", menu.transform);
			Transform w = window.transform;
			PageIcons(w);
			Status script = window.AddComponent<Status>();
			script.GameMenu = menu;
			script.MenuSoundEffect = level.MenuSound;
			script.Title = Build.Label("Title", w, "", 0, 4).gameObject;
			// Label, value name, column: StatusLabels 0-8 and the headings 9-11, then 12-25 (the
			// rows that the help screen explains).
			string[,] rows = {
				{ "LblLevel", "CurrLevel", "1" }, { "LblCurrSouls", "CurrSouls", "1" }, { "LblRequiredSouls", "RequiredSouls", "1" },
				{ "LblLife", "Life", "1" }, { "LblStamina", "Stamina", "1" }, { "LblResistence", "Resistence", "1" },
				{ "LblStrength", "Strength", "1" }, { "LblDexterity", "Dexterity", "1" }, { "LblAlchemy", "Alchemy", "1" },
				{ "Heading1", null, "1" }, { "Heading2", null, "2" }, { "Heading3", null, "3" },
				{ "LblHP", "HP", "2" }, { "LblSP", "SP", "2" }, { "LblEN", "EN", "2" }, { "LblAttack", "ATK", "2" },
				{ "LblCriticalChance", "CriticalChance", "2" }, { "LblCriticalBonusDamage", "CriticalBonusDamage", "2" },
				{ "LblNeutralDamageAbsorption", "NeutralDamageAbsorption", "2" }, { "LblFireDamageAbsorption", "FireDamageAbsorption", "2" },
				{ "LblPoisonResistence", "PoisonResistence", "3" }, { "LblBurnResistence", "BurnResistence", "3" },
				{ "LblBlindResistence", "BlindResistence", "3" }, { "LblDoomResistence", "DoomResistence", "3" },
				{ "LblItemDiscovery", "ItemDiscovery", "2" }, { "LblAlchemyProficency", "AlchemyProficency", "2" } };
			Transform[] columns = new Transform[3];
			int[] filled = new int[3];
			// Column containers sit at x -5, 0 and 5, all at y 3.
			for (int c = 0; c < 3; c++) columns[c] = Build.Obj("StatusContainer" + (c + 1), w, -5 + 5 * c, 3).transform;
			script.StatusLabels = new GameObject[rows.GetLength(0)];
			for (int i = 0; i < rows.GetLength(0); i++)
			{
				// The column digit is parsed to a 0-based index, and each column's own counter
				// sets the next label's y. Heading1 is the tenth entry in column 1, so it lands at
				// -0.45 × 9 = -4.05, while Heading2 and Heading3 are first in their columns and
				// sit at y 0.
				int c = int.Parse(rows[i, 2]) - 1;
				TextMesh label = Build.Label(rows[i, 0], columns[c], "", 0, -0.45f * filled[c]++);
				// Headings have no value name, so they get no value label.
				if (rows[i, 1] != null) Build.Label(rows[i, 1], label.transform, "", 3, 0);
				script.StatusLabels[i] = label.gameObject;
			}
			GameObject tip = ControlsTip(w, new[] { 1, 2 });
			tip.SetActive(true);
			// Fourteen rows, the same count as the entries after the headings (indices 12 to 25),
			// with the status flag set.
			script.Help = HelpWindow(w, level.MenuSound, tip, 14, false, true, false);
			return window;
		}
	}
}
