// Scene data: the bonfire at x = 26 and, under the camera, its smoke and menu (level up,
// alchemy, illusions), the illusion spawner with its illusion and the illusion's HUD.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The bonfire's x in world units; the bonfire object stands here on the ground top, and
		/// its trigger box spans one unit to each side, from 25 to 27.
		/// </summary>
		public const float BonfireX = 26;
		/// <summary>The illusion that the bonfire's illusion page lists: its key and equip IDs.</summary>
		public const int IllusionKey = 23, IllusionEquip = 1;

		/// <summary>A recipe of the alchemy page: the key that teaches it, the item it makes and its
		/// ingredients (ID, quantity, material or consumable).</summary>
		class Recipe
		{
			/// <summary>
			/// Key is the archive ID that the alchemy button reads as AlchemyArchiveID, and Craft
			/// is the ID of the item made.
			/// </summary>
			public int Key, Craft;
			/// <summary>
			/// Parallel arrays with Material: entry i of each describes one ingredient.
			/// AlchemyWindow reads entries 0 and 1 unconditionally, so every recipe needs at least
			/// two ingredients; a third is read only when present.
			/// </summary>
			public int[] Ids, Counts;
			public bool[] Material;
		}

		/// <summary>
		/// Each recipe becomes one alchemy list entry, in this order, with button IDs 1, 2 and 3.
		/// </summary>
		static readonly Recipe[] Recipes = {
			// Healing Potion from two Healing Herbs and Clean Water.
			new Recipe { Key = 16, Craft = 6, Ids = new[] { 1, 24 }, Counts = new[] { 2, 1 }, Material = new[] { false, true } },
			// Panacea from an Antidote, Eye Drops and a Burn Balm.
			new Recipe { Key = 17, Craft = 11, Ids = new[] { 8, 9, 10 }, Counts = new[] { 1, 1, 1 }, Material = new[] { false, false, false } },
			// Fire Bomb from two Sulfur, Coal and a Glass Vial.
			new Recipe { Key = 18, Craft = 14, Ids = new[] { 12, 15, 26 }, Counts = new[] { 2, 1, 1 }, Material = new[] { true, true, true } },
		};

		/// <summary>The materials that feed an illusion and the experience each gives.</summary>
		static readonly int[] FeedMaterials = { 3, 19, 32 }, FeedValues = { 20, 40, 60 };

		/// <summary>
		/// Builds the bonfire in the level and, under the camera, its smoke, menu, illusion spawner
		/// and illusion HUD. IllusionHud looks up the camera's "HUD" child, so that child must
		/// already exist when this runs.
		/// </summary>
		static partial void LevelBonfire(LevelScene level)
		{
			// The alchemy page reads GameSystem's item, material and key icons (the pause menu's scene data fills them).
			GameSystemItems(level);
			Transform cam = level.Camera;
			GameObject sound = level.MenuSound;

			// The sprite, fire sound, hidden Elements picture and hidden Tip all hang off this one
			// object, so they move and toggle with it.
			GameObject fire = Build.Obj("Bonfire", null, BonfireX, GroundTop);
			fire.AddComponent<SpriteRenderer>().sprite = new Sprite("Bonfire");
			fire.AddComponent<AudioSource>().clip = new AudioClip("BonfireFire");
			Build.Picture("Elements", fire.transform, 1, 0, 0.5f).gameObject.SetActive(false);
			GameObject tip = Build.Inactive("Tip", fire.transform, 0, 2);
			Build.Label("Key", tip.transform, "[Down]");
			// A 2 by 2 trigger lifted by one unit covers from the ground top up to two units above
			// it, reaching the Tip's height.
			BoxCollider2D box = fire.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(2, 2);
			box.offset = new Vector2(0, 1);
			// Each area's bonfire has its own ID.
			fire.AddComponent<Bonfire>().ID = level.Area + 1;

			// Parented to the camera rather than the bonfire, so the smoke picture stays on screen
			// wherever the bonfire is.
			Build.Picture("BonfireSmoke", cam, 1, 0, 0).gameObject.SetActive(false);
			BonfireMenuWindow(level);
			IllusionSpawner(level);
			IllusionHud(level);
		}

		/// <summary>
		/// Builds the inactive bonfire menu: six stacked buttons and the three page windows it
		/// opens.
		/// </summary>
		static void BonfireMenuWindow(LevelScene level)
		{
			GameObject sound = level.MenuSound;
			GameObject menu = Build.Inactive("BonfireMenu", level.Camera);
			Transform container = Build.Obj("Container", menu.transform, -5, 0).transform;
			Build.Label("AreaName", container, "", 0, 3.2f);
			Build.Picture("Cursor", container, 1, -1, 2.36f);
			for (int i = 0; i < 6; i++)
			{
				// Rows step 0.6 down from 2.36: Button1 at 2.36, level with the Cursor, and
				// Button6 at -0.64.
				GameObject button = Build.Obj("Button" + (i + 1), container, 0, 2.36f - i * 0.6f);
				Build.Inactive("Light", button.transform);
				Build.Label("Name", button.transform);
				// IDs run 1 to 6, one per row.
				button.AddComponent<BonfireButton>().ID = i + 1;
			}
			BonfireMenu script = menu.AddComponent<BonfireMenu>();
			script.MenuSoundEffect = sound;
			script.AllButtons = 6;
			// The entries 4 and 5 are refused and 6 closes the menu: only the first three open a page.
			script.MenuWindows = new[] { LevelUpWindow(level, menu), AlchemyWindow(level, menu), IllusionWindow(level, menu) };
		}

		/// <summary>An object with a TextMesh "Curr" and "Next", as the level-up page reads its values.</summary>
		static GameObject CurrNext(string name, Transform parent, float y)
		{
			// The value labels sit to the right of the caption: Curr at x 2.5 and Next at x 3.5
			// relative to it.
			GameObject label = Build.Label(name, parent, "", 0, y).gameObject;
			Build.Label("Curr", label.transform, "", 2.5f, 0);
			Build.Label("Next", label.transform, "", 3.5f, 0);
			return label;
		}

		/// <summary>Three spinning lights, as the popups turn them.</summary>
		static Transform[] PopupLights(Transform parent)
		{
			// Always three lights, named Light1 to Light3.
			Transform[] lights = new Transform[3];
			for (int i = 0; i < 3; i++) lights[i] = Build.Picture("Light" + (i + 1), parent).transform;
			return lights;
		}

		static readonly string[] Attributes = { "Life", "Stamina", "Resistence", "Strength", "Dexterity", "Alchemy" };
		// In the order of LevelUpPage's StatusLight indices (0 HP ... 13 alchemy proficiency).
		static readonly string[] Stats = { "HP", "SP", "EN", "ItemDiscovery", "AttackPower", "CriticalChance", "CriticalBonusDamage",
			"NeutralDamageAbsorption", "FireDamageAbsorption", "PoisonResistence", "BurnResistence", "BlindResistence", "DoomResistence", "AlchemyProficency" };

		/// <summary>
		/// Builds the level-up page. Its LevelUpLabels are collected in build order: LV, souls and
		/// required souls, then the 6 attributes, then the 14 stats, 23 labels in all.
		/// </summary>
		static GameObject LevelUpWindow(LevelScene level, GameObject menu)
		{
			GameObject page = Build.Inactive("LevelUp", menu.transform);
			Transform w = page.transform;
			LevelUpPage script = page.AddComponent<LevelUpPage>();
			script.MenuSoundEffect = level.MenuSound;
			script.Title = Build.Label("Title", Build.Obj("Name", w, -6, 4).transform).gameObject;
			System.Collections.Generic.List<GameObject> labels = new System.Collections.Generic.List<GameObject>();

			script.LVSection = Build.Obj("LVSection", w, -6, 3);
			labels.Add(CurrNext("LblLV", script.LVSection.transform, 0));
			// The held souls and the required souls each get a single "Souls" value instead of a
			// Curr/Next pair.
			GameObject souls = Build.Label("LblSoul", script.LVSection.transform, "", 0, -0.5f).gameObject;
			Build.Label("Souls", souls.transform, "", 2.5f, 0);
			GameObject required = Build.Label("LblRequiredSouls", script.LVSection.transform, "", 0, -1).gameObject;
			Build.Label("Souls", required.transform, "", 2.5f, 0);
			labels.Add(souls);
			labels.Add(required);

			script.AttributeSection = Build.Obj("AttributeSection", w, -6, 1);
			for (int i = 0; i < Attributes.Length; i++)
			{
				// Attribute rows step 0.5 down from the section top, so the sixth, Alchemy, sits
				// at -2.5.
				GameObject attribute = CurrNext("Lbl" + Attributes[i], script.AttributeSection.transform, -0.5f * i);
				labels.Add(attribute);
				GameObject button = Build.Obj("Button", attribute.transform);
				Build.Inactive("Light", button.transform);
				// Button IDs follow the Attributes order: 1 for Life through 6 for Alchemy.
				button.AddComponent<LevelUpButton>().ID = i + 1;
			}

			script.StatusSection = Build.Obj("StatusSection", w, 2, 3);
			script.StatusLight = new GameObject[Stats.Length];
			for (int i = 0; i < Stats.Length; i++)
			{
				// Stat rows step 0.45 down, so the fourteenth, alchemy proficiency, sits at -5.85
				// below the section top.
				GameObject stat = CurrNext("Lbl" + Stats[i], script.StatusSection.transform, -0.45f * i);
				labels.Add(stat);
				// One light per stat, stored by the same index as Stats.
				script.StatusLight[i] = Build.Inactive("Light", stat.transform);
			}
			script.LevelUpLabels = labels.ToArray();
			Build.Label("Desc", Build.Picture("DescriptionBG", w, 1, 0, -3.5f).transform);

			// Confirming re-equips the weapon in hand through the pause menu's equipment page buttons.
			Transform pause = level.Camera.Find("Menu");
			// Starts as an empty array, so EquipButtons is never null when the camera has no
			// "Menu" child. That happens when the pause menu has not been built before this page.
			script.EquipButtons = new GameObject[0];
			if (pause != null)
				script.EquipButtons = System.Array.ConvertAll(pause.GetComponentsInChildren<EquipWeaponButton>(true), b => b.gameObject);

			GameObject show = Build.Inactive("LevelUpShow", w);
			Build.Label("Desc", show.transform);
			LevelUpShow popup = show.AddComponent<LevelUpShow>();
			popup.Lights = PopupLights(show.transform);
			popup.MenuSoundEffect = level.MenuSound;
			script.LevelUpShow = show;

			GameObject pageTip = ControlsTip(w, new[] { 0, 1, 2 });
			pageTip.SetActive(true);
			script.Help = HelpWindow(w, level.MenuSound, pageTip, 14, false, true, false);
			return page;
		}

		/// <summary>A list's select light, arrows, counter and the limits of its visible rows.</summary>
		static void BonfireListFrame(Transform view, float top, int visible)
		{
			// Worked through for top 2.4 and 7 visible rows: ArrowUp at 3.2, ArrowDown at -6.0,
			// UpLimit at 2.4 and DownLimit at -4.8. Rows step 1.2, so the seventh row, at -4.8,
			// lands on DownLimit.
			Build.Picture("SelectLight", view, 1, 0, top).gameObject.SetActive(false);
			Build.Picture("ArrowUp", view, 1, 0, top + 0.8f);
			Build.Picture("ArrowDown", view, 1, 0, top - visible * 1.2f);
			Build.Label("ButtonCount", view, "", 2.5f, top + 0.8f);
			Build.Obj("UpLimit", view, 0, top);
			Build.Obj("DownLimit", view, 0, top - (visible - 1) * 1.2f);
		}

		/// <summary>The panel part that names the key a locked entry needs.</summary>
		static void BonfireLockedItem(Transform parent)
		{
			// Starts hidden and holds a single Name label for the key's name.
			GameObject locked = Build.Inactive("LockedItem", parent);
			Build.Label("Name", locked.transform);
			locked.AddComponent<LockedItem>();
		}

		/// <summary>
		/// Builds the alchemy page: a list of recipe buttons on the left and, on the right, a
		/// description panel that the list fills; the crafted-item popup is shared by the page and
		/// the list.
		/// </summary>
		static GameObject AlchemyWindow(LevelScene level, GameObject menu)
		{
			GameObject page = Build.Inactive("Alchemy", menu.transform);
			Transform w = page.transform;
			Build.Picture("Icon", Build.Obj("Icons", w, -7, 3.3f).transform);
			Alchemy alchemy = page.AddComponent<Alchemy>();
			alchemy.MenuSoundEffect = level.MenuSound;
			alchemy.Title = Build.Label("Title", w, "", 0, 4).gameObject;

			GameObject show = Build.Inactive("AlchemyItemShow", w);
			Build.Label("Name", show.transform);
			Build.Picture("ItemIcon", show.transform, 1, 0, 1);
			AlchemyItemsShow popup = show.AddComponent<AlchemyItemsShow>();
			popup.Lights = PopupLights(show.transform);
			popup.MenuSoundEffect = level.MenuSound;
			alchemy.AlchemyItemShow = show;

			GameObject description = Build.Obj("AlchemyDescription", w, 4, 0);
			Transform d = description.transform;
			Build.Picture("ItemImage", d, 1, 0, 2.5f);
			Build.Label("Name", d, "", 0, 1.5f);
			Build.Obj("Text", Build.Obj("Description", d, 0, 1).transform).AddComponent<Text>();
			Build.Label("Quantity", d, "", 2, 0.5f);
			Build.Label("Type", d, "", 2, 0);
			Build.Label("Effect", d, "", 2, -0.5f);
			BonfireLockedItem(d);
			AlchemyDescription panel = description.AddComponent<AlchemyDescription>();
			// Three ingredient slots step 0.6 down from -1.5, matching a recipe's maximum of three
			// ingredients.
			panel.CraftItemSlot = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject slot = Build.Obj("CraftItem" + (i + 1), d, 0, -1.5f - 0.6f * i);
				Build.Picture("Icon", slot.transform);
				Build.Label("Name", slot.transform, "", 0.5f, 0);
				Build.Label("Quantity", slot.transform, "", 3, 0);
				panel.CraftItemSlot[i] = slot;
			}
			// Caption labels run from y 0.5 down in 0.5 steps at x 0. The Quantity, Type and
			// Effect values at x 2 line up with the first three captions.
			string[] descLabels = { "LblHeld", "LblType", "LblEffect", "LblIngredients", "LblHeldRequired" };
			panel.DescLabels = new GameObject[descLabels.Length];
			for (int i = 0; i < descLabels.Length; i++)
				panel.DescLabels[i] = Build.Label(descLabels[i], d, "", 0, 0.5f - 0.5f * i).gameObject;

			const float top = 2.4f;
			GameObject view = Build.Obj("ScrollView", w, -3.5f, 0);
			BonfireListFrame(view.transform, top, 7);
			AlchemyScrollView list = view.AddComponent<AlchemyScrollView>();
			list.MenuSoundEffect = level.MenuSound;
			list.AlchemyDescription = description;
			list.AlchemyItemShow = show;
			list.StartPosY = top;
			for (int i = 0; i < Recipes.Length; i++)
			{
				Recipe r = Recipes[i];
				// Entry i sits at top - 1.2 i, on the same grid as BonfireListFrame's limits.
				GameObject entry = Build.Obj("AlchemyButton" + (i + 1), view.transform, 0, top - 1.2f * i);
				Transform c = Build.Obj("Container", entry.transform).transform;
				Build.Label("Name", c, "", 0.5f, 0);
				Build.Picture("Icon", c);
				Build.Label("Quantity", c, "", 3, 0);
				Build.Picture("Arrow1", c, 1, 2.5f, 0).transform.localScale = new Vector3(0.6f, 0.6f, 1);
				Build.Picture("Arrow2", c, 1, 3.5f, 0).transform.localScale = new Vector3(0.6f, 0.6f, 1);
				AlchemyButton button = entry.AddComponent<AlchemyButton>();
				button.Parent = view;
				button.ID = i + 1;
				// For the first recipe: ID 1, archive key 16, crafting item 6 from item 1 ×2
				// (consumable) and item 24 ×1 (material).
				button.AlchemyArchiveID = r.Key;
				button.IDCraftItem = r.Craft;
				button.UpLimit = view.transform.Find("UpLimit");
				button.DownLimit = view.transform.Find("DownLimit");
				button.IDItem1 = r.Ids[0];
				button.Item1CraftQuantity = r.Counts[0];
				// Material and consumable are always opposites here, taken from the single
				// Material flag.
				button.IsItem1Material = r.Material[0];
				button.IsItem1Consumable = !r.Material[0];
				button.IDItem2 = r.Ids[1];
				button.Item2CraftQuantity = r.Counts[1];
				button.IsItem2Material = r.Material[1];
				button.IsItem2Consumable = !r.Material[1];
				// With only two ingredients, the third item's fields stay at the component's
				// defaults.
				if (r.Ids.Length > 2)
				{
					button.IDItem3 = r.Ids[2];
					button.Item3CraftQuantity = r.Counts[2];
					button.IsItem3Material = r.Material[2];
					button.IsItem3Consumable = !r.Material[2];
				}
			}
			ControlsTip(w, new[] { 0, 1 }).SetActive(true);
			return page;
		}

		/// <summary>
		/// Builds the illusion page. Two lists share one spot and one description panel: the
		/// illusion list, and a hidden feed list of materials. The level-up popup is shared by the
		/// page's description and the feed list.
		/// </summary>
		static GameObject IllusionWindow(LevelScene level, GameObject menu)
		{
			GameObject page = Build.Inactive("IllusionMenu", menu.transform);
			Transform w = page.transform;
			Build.Picture("Icon", Build.Obj("Icons", w, -7, 3.3f).transform);
			IllusionMenu script = page.AddComponent<IllusionMenu>();
			script.MenuSoundEffect = level.MenuSound;

			GameObject levelUp = Build.Inactive("IllusionLevelUp", w);
			Build.Label("Desc", levelUp.transform);
			Build.Picture("Icon", levelUp.transform, 1, 0, 1);
			IllusionLevelUp popup = levelUp.AddComponent<IllusionLevelUp>();
			popup.Lights = PopupLights(levelUp.transform);
			popup.IllisionSprite = Build.Sprites("IllusionPicture", 1);
			popup.MenuSoundEffect = level.MenuSound;
			script.IllusionLevelUp = levelUp;

			GameObject description = Build.Obj("IllusionDescription", w, 4, 0);
			Transform d = description.transform;
			Build.Picture("Image", d, 1, 0, 2.5f).gameObject.AddComponent<Animator>();
			Build.Label("Name", d, "", 0, 1.6f);
			string[] rows = { "LblLV/LV", "LblHP/HP", "LblTimeDmg/DMG", "LblLinkDmg/DMG", "LblGrowthType/Growth" };
			IllusionMenuDescription panel = description.AddComponent<IllusionMenuDescription>();
			// Eight label slots: 0 to 4 are the captioned rows below, and 5 to 7 are EXP, NextEXP
			// and the skills caption.
			panel.IllusionLabels = new GameObject[8];
			for (int i = 0; i < rows.Length; i++)
			{
				string[] parts = rows[i].Split('/');
				// Each "Caption/Value" entry is split on '/': the caption is placed at x 0,
				// stepping 0.45 down from y 1, with its value label at x 2.5.
				GameObject row = Build.Label(parts[0], d, "", 0, 1 - 0.45f * i).gameObject;
				Build.Label(parts[1], row.transform, "", 2.5f, 0);
				panel.IllusionLabels[i] = row;
			}
			Build.Picture("Bar", Build.Obj("ExpBar", d, 0, -1.4f).transform);
			panel.IllusionLabels[5] = Build.Label("EXP", d, "", 0, -1.8f).gameObject;
			panel.IllusionLabels[6] = Build.Label("NextEXP", d, "", 2.5f, -1.8f).gameObject;
			panel.IllusionLabels[7] = Build.Label("LblSkills", d, "", 0, -2.2f).gameObject;
			for (int i = 1; i <= 5; i++)
			{
				GameObject skill = Build.Obj("IllusionSkill" + i, d, 0, -2.6f - 0.5f * (i - 1));
				Build.Label("Name", skill.transform);
				Build.Label("Description", skill.transform, "", 2.5f, 0);
				// Only skills 2 to 5 get a Lock picture; the first skill has none.
				if (i > 1) Build.Picture("Lock", skill.transform);
			}
			BonfireLockedItem(d);
			panel.IllusionLevelUpPage = levelUp;

			const float top = 2.4f;
			GameObject view = Build.Obj("IllusionScrollView", w, -3.5f, 0);
			BonfireListFrame(view.transform, top, 7);
			IllusionScrollView list = view.AddComponent<IllusionScrollView>();
			list.MenuSoundEffect = level.MenuSound;
			list.IllusionDescription = description;
			list.StartPosY = top;
			list.Title = Build.Label("Title", w, "", 0, 4).gameObject;

			// Created at the same position as the illusion list but inactive, so only one of the
			// two lists shows at a time.
			GameObject feed = Build.Inactive("FeedScrollView", w, -3.5f, 0);
			BonfireListFrame(feed.transform, top, 7);
			IllusionFeedScrollView feedList = feed.AddComponent<IllusionFeedScrollView>();
			feedList.MenuSoundEffect = level.MenuSound;
			feedList.IllusionDescription = description;
			feedList.IllusionLevelUp = levelUp;
			feedList.StartPosY = top;
			for (int i = 0; i < FeedMaterials.Length; i++)
			{
				GameObject entry = Build.Obj("FeedButton" + (i + 1), feed.transform, 0, top - 1.2f * i);
				Transform c = Build.Obj("Container", entry.transform).transform;
				Build.Label("Name", c, "", 0.5f, 0);
				Build.Picture("Icon", c);
				Build.Label("NumItems", c, "", 3, 0);
				Build.Label("FeedValue", c, "", 4, 0);
				IllusionFeedButton button = entry.AddComponent<IllusionFeedButton>();
				button.Parent = feed;
				button.ScrollViewIllusion = view;
				// Entry i pairs FeedMaterials[i] with FeedValues[i]; for example, the second
				// button feeds item 19 for 40 experience.
				button.ItemID = FeedMaterials[i];
				button.FeedEXPValue = FeedValues[i];
				button.UpLimit = feed.transform.Find("UpLimit");
				button.DownLimit = feed.transform.Find("DownLimit");
			}

			// The page's only illusion entry, on the first row at the list's top.
			GameObject illusion = Build.Obj("IllusionButton1", view.transform, 0, top);
			Transform ic = Build.Obj("Container", illusion.transform).transform;
			Build.Picture("Icon", ic);
			Build.Label("Name", ic, "", 0.5f, 0);
			Build.Inactive("E", ic, -0.5f, 0);
			IllusionButton entryScript = illusion.AddComponent<IllusionButton>();
			entryScript.Parent = view;
			entryScript.FeedScrollView = feed;
			entryScript.IllusionKeyID = IllusionKey;
			entryScript.EquipID = IllusionEquip;
			entryScript.ID = 1;
			entryScript.UpLimit = view.transform.Find("UpLimit");
			entryScript.DownLimit = view.transform.Find("DownLimit");
			// The illusion's picture on the description panel, which SetDescription gives its Image.
			entryScript.Animation = new RuntimeAnimatorController();
			// The state name is built from the equip ID, giving "Illusion1Picture".
			entryScript.Animation.State("Illusion" + IllusionEquip + "Picture", 1, true);
			entryScript.DMGSecond = 5;
			entryScript.DMGLink = 20;

			GameObject pageTip = ControlsTip(w, new[] { 0, 1, 2 });
			pageTip.SetActive(true);
			GameObject help = HelpWindow(w, level.MenuSound, pageTip, 4, false, false, true);
			script.Help = help;
			list.Help = help;
			script.FeedScrollView = feed;
			script.IllusionScrollView = view;
			return page;
		}

		/// <summary>The spawner that the consumables call to summon the equipped illusion, and the
		/// illusion's prefab.</summary>
		static void IllusionSpawner(LevelScene level)
		{
			// The spawner hangs under the camera, so it is present wherever the player goes in the
			// level.
			GameObject spawner = Build.Obj("IllusionSpawner", level.Camera);
			spawner.AddComponent<SummonSystem>();
			// The prefab goes under the inactive Prefabs holder, and its name "Illusion1" comes
			// from IllusionEquip.
			GameObject prefab = Build.Prefab("Illusion" + IllusionEquip);
			prefab.AddComponent<SpriteRenderer>().sprite = new Sprite("Illusion");
			// It floats; on the Attack bool its clip swings the IllusionAttack box with its sound, and
			// EndAttack clears the bool.
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			// Idle loops until the Attack bool rises. In the 0.6 second attack clip the sound
			// plays at 0.2, the box is live from 0.2 to 0.4 and EndAttack fires at 0.55; the
			// bool's fall returns it to idle.
			clips.State("IllusionIdle", 1, true).When("Attack", true, "IllusionAttack");
			clips.State("IllusionAttack", 0.6f).Event(0.2f, "PlayAudio").Box("IllusionAttack", 0.2f, 0.4f)
				.Event(0.55f, "EndAttack").When("Attack", false, "IllusionIdle");
			prefab.AddComponent<Animator>().runtimeAnimatorController = clips;
			Build.Obj("Point", prefab.transform, 0, 0.5f);
			GameObject attack = Build.Obj("IllusionAttack", prefab.transform);
			attack.tag = "IllusionAttack";
			attack.AddComponent<AudioSource>().clip = new AudioClip("IllusionAttack");
			// In front of it: it faces right at scale 1 (Illusion.FlipX).
			HitBox(attack, new Vector2(0.5f, 0.5f), new Vector2(1, 1), false);
			attack.AddComponent<IllusionAttack>();
			Illusion script = prefab.AddComponent<Illusion>();
			script.PoofEffect = Effect("IllusionPoof");
			script.MinDistance = 1;
			script.AttackTime = 3;
			script.Y = 0.5f;
			// The spawner's list holds only this one prefab.
			spawner.AddComponent<IllusionSpawner>().Illusions = new[] { prefab };
		}

		static void IllusionHud(LevelScene level)
		{
			// Placed at the same offset, -7 and 3.3, that the bonfire pages use for their Icons,
			// but under the HUD so it shows during play.
			GameObject hud = Build.Obj("IllusionHUD", level.Camera.Find("HUD"), -7, 3.3f);
			Build.Picture("Icon", hud.transform);
			GameObject bg = Build.Picture("BarBG", hud.transform, 1, 0.8f, 0).gameObject;
			Transform bar = Build.Obj("BarContainer", bg.transform).transform;
			Build.Picture("Bar", bar);
			Build.Label("HPText", bar, "", 1, 0);
			// The bar background, with the bar and HP text under it, starts hidden; only the icon
			// shows at first.
			bg.SetActive(false);
			// Build.Sprites with count 1 yields a single sprite named "IllusionFace0".
			hud.AddComponent<IllusionHUD>().IllusionFaces = Build.Sprites("IllusionFace", 1);
		}
	}
}
