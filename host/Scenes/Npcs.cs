// Scene data: the dialog bars under the camera, the NPCs Edgar and the Glutton near x = 8
// in the first area, Vlad in the garden (area 3), and the Glutton's store (the Emporium) with its two
// pages of goods.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public const float EdgarX = 5, GluttonX = 10, VladX = -92;

		/// <summary>A row of the store: what it sells (1-based ItemID) and its price.</summary>
		public struct Goods
		{
			public int ItemID, Price;
			public Goods(int itemID, int price) { ItemID = itemID; Price = price; }
		}

		/// <summary>The Emporium's goods: consumables priced in material 1 (the code's solid miasma), materials
		/// in material 2 (its candle).</summary>
		public static readonly Goods[] ConsumableGoods = { new Goods(1, 30), new Goods(3, 10) };
		public static readonly Goods[] MaterialGoods = { new Goods(3, 2) };

		static partial void LevelNpcs(LevelScene level)
		{
			DialogBars(level);
			GameObject store = Emporium(level);
			Transform world = Build.Obj("Npcs").transform;
			if (level.Area == 0)
			{
				Npc edgar = NpcAt(level, "Edgar", world, EdgarX, null);
				edgar.Edgar = true;
				edgar.Graveyard = true;
				NpcAt(level, "Glutton", world, GluttonX, store).Glutton = true;
			}
			// Vlad trades a key for twenty Bat Wings (material 6), which the lock-pick chest beside him holds.
			if (level.Area == 3)
			{
				Npc vlad = NpcAt(level, "Vlad", world, VladX, null);
				vlad.Vlad = true;
				vlad.Graveyard = true;
			}
		}

		/// <summary>An NPC standing on the ground at x, with the place the player walks to (Point), the
		/// interact tip and a trigger that the player's Collision box touches; `store` is the Glutton's
		/// Emporium, null for an NPC who sells nothing.</summary>
		public static Npc NpcAt(LevelScene level, string name, Transform parent, float x, GameObject store)
		{
			GameObject go = Build.Obj(name, parent, x, GroundTop);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<AudioSource>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.offset = new Vector2(0, 1);
			box.size = new Vector2(2, 2);
			// At scale x 1 the NPC faces left; it turns to the player, so Point is on his side.
			Build.Obj("Point", go.transform, -1.2f, 0);
			Build.Picture("Tip", go.transform, 1, 0, 2.3f).gameObject.SetActive(false);
			Npc npc = go.AddComponent<Npc>();
			npc.MenuSoundEffect = level.MenuSound;
			npc.GluttonEmporium = store;
			npc.NpcAudios = Build.Clips(name + "Audio", 1);
			return npc;
		}

		/// <summary>A TextMesh drawn in the given sorting order.</summary>
		static TextMesh Ordered(TextMesh mesh, int order)
		{
			mesh.gameObject.AddComponent<MeshRenderer>();
			mesh.gameObject.AddComponent<TextOrder>().SortingOrder = order;
			return mesh;
		}

		/// <summary>The black bars that close in for a talk, with the speaker's name, the line and the
		/// YES / NO question; other scripts (doors, bosses) use the same bars.</summary>
		public static DialogUI DialogBars(LevelScene level)
		{
			Transform found = level.Camera.Find("DialogUI");
			if (found != null) return found.GetComponent<DialogUI>();
			GameObject go = Build.Obj("DialogUI", level.Camera);
			GameObject bar1 = Build.Inactive("Bar1", go.transform, 0, -7);
			Build.Picture("BG", bar1.transform);
			GameObject text = Build.Obj("Text", Build.Obj("Dialogue", bar1.transform, 0, 0.2f).transform);
			text.AddComponent<UnityEngine.UI.Text>();
			text.AddComponent<AudioSource>().clip = new AudioClip("Letter");
			Ordered(Build.Label("Name", bar1.transform, "", -15, 1.2f), 10);
			Build.Label("ControlTip", bar1.transform, "[A]", 7, -0.6f).gameObject.SetActive(false);
			GameObject bar2 = Build.Inactive("Bar2", go.transform, 0, 7);
			Build.Picture("BG", bar2.transform);

			GameObject confirm = ConfirmBox(go.transform, level.MenuSound, 6, -2.5f);
			confirm.SetActive(false);

			DialogUI bars = go.AddComponent<DialogUI>();
			bars.Bar1 = bar1;
			bars.Bar2 = bar2;
			bars.Confirm = confirm;
			return bars;
		}

		/// <summary>The Glutton's store under the camera, closed: a page of consumables and one of
		/// materials, each a scroll view of rows and the description of the selected row.</summary>
		public static GameObject Emporium(LevelScene level)
		{
			// The icons that the descriptions show; the pause menu may have set them already.
			GameSystem system = level.Camera.Find("GameSystem").GetComponent<GameSystem>();
			int count = new GameData().ItemQuantity.Length;
			if (system.ItemIconDesc == null) system.ItemIconDesc = Build.Sprites("ItemIconDesc", count);
			if (system.MaterialIcon == null) system.MaterialIcon = Build.Sprites("MaterialIcon", count);
			if (system.MaterialIconDesc == null) system.MaterialIconDesc = Build.Sprites("MaterialIconDesc", count);

			GameObject go = Build.Inactive("GluttonEmporium", level.Camera);
			Build.Picture("BG", go.transform);
			Ordered(Build.Label("Title", go.transform, "", 0, 4.3f), 10);
			TextMesh pageName = Ordered(Build.Label("PageName", go.transform, "", 0, 3.6f), 10);
			GameObject icons = Build.Obj("Icons", go.transform, 0, 3.6f);
			Build.Picture("LeftArrow", icons.transform, 1, -0.6f, 0);
			Build.Picture("RightArrow", icons.transform, 1, 0.6f, 0);
			Store store = go.AddComponent<Store>();
			store.MenuSoundEffect = level.MenuSound;
			store.PageName = pageName.gameObject;
			store.Title = store.transform.Find("Title").gameObject;
			store.StorePageIcon = new[] { Build.Picture("ConsumableIcon", icons.transform).gameObject, Build.Picture("MaterialIcon", icons.transform).gameObject };
			store.StorePage = new[] {
				StorePage(level, "Consumables", go.transform, ConsumableGoods, true),
				StorePage(level, "Materials", go.transform, MaterialGoods, false) };
			return go;
		}

		/// <summary>A store page, closed until the store shows it: the rows sell consumables for solid
		/// miasma or materials for candles.</summary>
		static GameObject StorePage(LevelScene level, string name, Transform parent, Goods[] goods, bool consumables)
		{
			GameObject page = Build.Inactive(name, parent);
			const float top = 2;
			GameObject view = Build.Obj("ScrollView", page.transform, -4, 0);
			Transform up = Build.Obj("UpLimit", view.transform, 0, top).transform;
			Transform down = Build.Obj("DownLimit", view.transform, 0, top - 6 * 1.2f).transform;
			Build.Picture("SelectLight", view.transform, 1, 0, top).gameObject.SetActive(false);
			Build.Label("ButtonCount", view.transform, "", 0, top + 0.8f);
			Build.Picture("ArrowUp", view.transform, 1, 0, top + 0.6f);
			Build.Picture("ArrowDown", view.transform, 1, 0, down.localPosition.y - 0.6f);
			StoreScrollView scroll = view.AddComponent<StoreScrollView>();
			scroll.MenuSoundEffect = level.MenuSound;
			scroll.StartPosY = top;
			for (int i = 0; i < goods.Length; i++)
			{
				GameObject row = Build.Obj("Button" + (i + 1), view.transform, 0, top - 1.2f * i);
				GameObject container = Build.Obj("Container", row.transform);
				Build.Label("Name", container.transform);
				// The row's price as the scene shows it beside the name.
				Build.Label("NumItems", container.transform, goods[i].Price.ToString(), 3, 0);
				StoreItemsButton button = row.AddComponent<StoreItemsButton>();
				button.Parent = view;
				button.ID = i + 1;
				button.ItemID = goods[i].ItemID;
				button.CurrencyRequired = goods[i].Price;
				button.ConsumableItem = consumables;
				button.MaterialItem = !consumables;
				button.UseSolidMiasma = consumables;
				button.UseCandle = !consumables;
				button.UpLimit = up;
				button.DownLimit = down;
			}

			GameObject desc = Build.Obj("Description", page.transform, 4, 0);
			Build.Picture("ItemImage", desc.transform, 1, 0, 3);
			Build.Label("Name", desc.transform, "", 0, 2);
			Build.Obj("Text", Build.Obj("Description", desc.transform, 0, 1).transform).AddComponent<UnityEngine.UI.Text>();
			StoreItemsDescription description = desc.AddComponent<StoreItemsDescription>();
			description.NumHeldText = Build.Label("NumHeld", desc.transform, "", -1, 0).gameObject;
			Build.Label("Quantity", desc.transform, "", 1, 0);
			description.TypeText = Build.Label("TypeLabel", desc.transform, "", -1, -0.5f).gameObject;
			Build.Label("Type", desc.transform, "", 1, -0.5f);
			description.EffectText = Build.Label("EffectLabel", desc.transform, "", -1, -1).gameObject;
			Build.Label("Effect", desc.transform, "", 1, -1);
			GameObject required = Build.Obj("Required", desc.transform, 0, -2);
			Build.Picture("Image", required.transform, 1, -1.5f, 0);
			Build.Label("Desc", required.transform, "", -1, 0);
			Build.Label("Quantity", required.transform, "", 1.5f, 0);
			Build.Label("HeldRequired", required.transform, "", 1.5f, 0.5f);
			description.Required = required;
			description.ConsumableItem = consumables;
			description.MaterialItem = !consumables;
			description.UseSolidMiasma = consumables;
			description.UseCandle = !consumables;
			scroll.StoreItemsDescription = desc;
			return page;
		}
	}
}
