// Scene data: the level's ground, walls and exits; the player with his sensors, hit boxes,
// weapons and effects; the camera's HUD, telescope, area title and play time.
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The levels in the order their exits join them: each leads left to the one before
		/// it and right to the one after it.</summary>
		public static readonly string[] LevelChain = {
			"TheForgottenCrypt_AncientTomb", "TheForgottenCrypt_Antechamber",
			"Alusia'sOldGraveyard_TheLowerDepths", "Alusia'sOldGraveyard_GardenOfSkulls" };

		/// <summary>The ground's top (GameData's first player position stands on it), its ends, and the
		/// exits' places with the arrival points they save: an area is crossed from its left end to
		/// the right exit.</summary>
		public const float GroundTop = -0.17f, GroundLeft = -200, GroundRight = 70;
		public const float LeftExitX = GroundLeft + 1, RightExitX = 49, ArriveFromLeftX = GroundLeft + 5, ArriveFromRightX = 45;

		/// <summary>A solid box on the Ground layer, tagged Ground, from x0 to x1 and bottom to top.</summary>
		public static GameObject Ground(string name, Transform parent, float x0, float x1, float bottom, float top)
		{
			GameObject go = Build.Obj(name, parent, (x0 + x1) / 2, (bottom + top) / 2);
			go.layer = LayerMask.NameToLayer("Ground");
			go.tag = "Ground";
			go.AddComponent<BoxCollider2D>().size = new Vector2(x1 - x0, top - bottom);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			return go;
		}

		/// <summary>An exit trigger that walks the player out and loads the next scene through Loading.</summary>
		public static Changescene Exit(string name, Transform parent, float x, string next, float nextX, int moveH)
		{
			GameObject go = Build.Obj(name, parent, x, GroundTop + 1.5f);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1, 3);
			box.isTrigger = true;
			Changescene exit = go.AddComponent<Changescene>();
			exit.NextSceneName = next;
			exit.NextSceneX = nextX;
			exit.NextSceneY = GroundTop;
			exit.MoveH = moveH;
			return exit;
		}

		static partial void LevelGround(LevelScene level)
		{
			Transform world = Build.Obj("Level").transform;
			Ground("WallLeft", world, GroundLeft - 1, GroundLeft, GroundTop, GroundTop + 20);
			Ground("WallRight", world, GroundRight, GroundRight + 1, GroundTop, GroundTop + 20);
			int i = level.Area;
			if (i > 0) Exit("ExitLeft", world, LeftExitX, LevelChain[i - 1], ArriveFromRightX, -1);
			if (i >= 0 && i < LevelChain.Length - 1) Exit("ExitRight", world, RightExitX, LevelChain[i + 1], ArriveFromLeftX, 1);
			// The last area of the demo leads to its end screen.
			if (i == LevelChain.Length - 1) Exit("ExitRight", world, RightExitX, "End", ArriveFromLeftX, 1);
		}

		/// <summary>The ground in stretches: each enemy's territory, centred on its place, and plain
		/// ground between them.</summary>
		static void GroundStretches(LevelScene level)
		{
			Transform world = GameObject.Find("Level").transform;
			level.Territories.Sort((a, b) => a.x.CompareTo(b.x));
			float x = GroundLeft;
			foreach (Vector2 t in level.Territories)
			{
				if (t.x > x) Ground("Ground", world, x, t.x, GroundTop - 2, GroundTop);
				Ground("EnemyGround", world, Math.Max(t.x, x), t.y, GroundTop - 2, GroundTop);
				x = t.y;
			}
			Ground("Ground", world, x, GroundRight, GroundTop - 2, GroundTop);
		}

		/// <summary>A blank effect that its clip's end removes (RemoveEndAnim.Remove).</summary>
		static GameObject Effect(string name)
		{
			GameObject go = Build.Prefab(name);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<RemoveEndAnim>();
			RuntimeAnimatorController clip = new RuntimeAnimatorController();
			clip.State(name, 0.5f).Event(0.5f, "Remove");
			go.AddComponent<Animator>().runtimeAnimatorController = clip;
			return go;
		}

		/// <summary>The player's controller: the states that PlayerControl and the menus play, the
		/// events of their clips and the hit boxes that the attack and skill clips switch on.</summary>
		static RuntimeAnimatorController PlayerClips()
		{
			RuntimeAnimatorController c = new RuntimeAnimatorController();
			// Idle clears what is left of a combo that another state cut short (ResetAttack).
			c.State("Idle", 1, true).Event(0, "ResetAttack").When("Move", true, "Move").When("Fall", true, "Fall").When("Menu", true, "Menu").When("Telescope", true, "Telescope");
			c.State("Move", 0.6f, true).Event(0.15f, "SpawnRunningSmoke").When("Move", false, "Idle").When("Fall", true, "Fall");
			c.State("Fall", 0.5f, true).When("Fall", false, "Idle").When("WallSlide", true, "WallSlide");
			c.State("WallSlide", 0.3f, true).Event(0, "SpawnWallSlideSmoke", 0f).When("WallSlide", false, "Fall").When("Fall", false, "Idle");
			c.State("Jump", 0.3f).Event(0.3f, "EndJumpAction");
			c.State("AirJump", 0.3f).Event(0.3f, "EndJumpAction");
			c.State("HeadHit", 0.3f).Event(0.3f, "EndStun");
			c.State("Stun", 0.4f).Event(0.4f, "EndStun");
			c.Any("Weak", true, "Weak");
			c.State("Weak", 1.5f).Event(1.5f, "ResetMove").Event(1.5f, "EndWeak").When("Weak", false, "Idle");
			c.State("Evade", 0.35f).Event(0, "ImmortalEvadeActive").Event(0.02f, "StartEvade").Event(0.3f, "ImmortalEvadeDeactive").Event(0.35f, "ResetMove").Event(0.35f, "ReturnIdle");
			c.State("EvadeJump", 0.4f).Event(0, "ImmortalEvadeActive").Event(0.02f, "StartEvadeJump").Event(0.3f, "ImmortalEvadeDeactive").Event(0.4f, "ResetMove").Event(0.4f, "ReturnIdle");
			c.State("Telescope", 0.3f).Event(0.3f, "ShowTelescopeHUD").When("Telescope", false, "Idle");
			c.State("Menu", 1, true).When("Menu", false, "Idle");
			foreach (string use in new[] { "UseItem", "ThrowItem" })
				c.State(use, 0.6f).Event(0.3f, "EndUseItem", 1).Event(0.6f, "EndUseItem", 0).Event(0.6f, "ResetMove").Event(0.6f, "ReturnIdle");
			c.State("Reborn", 0.6f).Event(0.6f, "ActiveAfterReborn").Then("Idle");
			c.State("Build", 1.7f).Then("Idle");
			c.State("SitDown", 1, true);
			c.State("Death", 1);
			c.State("WallHang", 1, true);
			c.State("RopeHang", 1, true).When("Move", true, "RopeHangMove");
			c.State("RopeHangMove", 0.6f, true).When("Move", false, "RopeHang");
			// Each step of a combo opens the next press (CanAttack), hits, and goes on to the next
			// step when it was pressed (the concat), else ends; the last step leads back to the first.
			AttackClip(c, "AttackFist1", 0).Event(0.3f, "AttackFistConcat", 2);
			AttackClip(c, "AttackFist2", 1).Event(0.3f, "AttackFistConcat", 1);
			JumpAttackClip(c, "JumpAttackFist");
			DefendClips(c, "Fist");
			foreach (string weapon in WeaponNames)
			{
				for (int step = 1; step <= 3; step++)
					AttackClip(c, "Attack" + weapon + step, step - 1).Event(0.35f, "AttackConcat", step % 3 + 1);
				JumpAttackClip(c, "JumpAttack" + weapon);
				DefendClips(c, weapon);
				for (int skill = 1; skill <= 2; skill++)
					c.State("SpecialSkill" + weapon + skill, 0.7f).Event(0, "SetSkillsPower").Event(0.1f, "StartSkillSpeedAttack", 1f).Box("SkillAttack", 0.15f, 0.5f)
						.Event(0.5f, "StopSpeedAttack").Event(0.7f, "ResetMove").Event(0.7f, "ReturnIdle");
			}
			// The spear and the hammer drop straight down and strike on landing.
			foreach (string weapon in new[] { "Spear", "Hammer" })
			{
				c["JumpAttack" + weapon].When("Grounded", true, "JumpAttack" + weapon + "End");
				c.State("JumpAttack" + weapon + "End", 0.3f).Box("Attack", 0, 0.15f).Event(0.3f, "ResetMove").Event(0.3f, "ReturnIdle");
			}
			return c;
		}

		static AnimatorState AttackClip(RuntimeAnimatorController c, string name, int sound)
		{
			return c.State(name, 0.45f).Event(0, "CanAttack", 0).Event(0.05f, "StartSpeedAttack").Event(0.1f, "PlayActionSound", sound).Box("Attack", 0.1f, 0.25f)
				.Event(0.2f, "StopSpeedAttack").Event(0.45f, "ResetMove").Event(0.45f, "ReturnIdle");
		}

		static void JumpAttackClip(RuntimeAnimatorController c, string name)
		{
			c.State(name, 0.45f).Event(0.05f, "PlayActionSound", 3).Box("Attack", 0.05f, 0.35f).Event(0.45f, "ResetMove").Event(0.45f, "EndJumpAttack");
		}

		static void DefendClips(RuntimeAnimatorController c, string weapon)
		{
			c.State("Defend" + weapon, 1, true);
			c.State("DefendHit" + weapon, 0.3f).Event(0, "SpawnDefendParticles").Then("Defend" + weapon);
		}

		/// <summary>A falling part with a body and a box, so that it lands on the ground.</summary>
		static GameObject FallingPart(string name, Transform parent)
		{
			GameObject go = parent == null ? Build.Prefab(name) : Build.Obj(name, parent);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<Rigidbody2D>().gravityScale = 3;
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
			return go;
		}

		/// <summary>The damage number that rises and fades: four digit sprites, the digits 0-9 and "miss".</summary>
		public static GameObject DamageBanner()
		{
			GameObject go = Build.Prefab("DMGBanner");
			foreach (string digit in new[] { "Mil", "Cen", "Dec", "Unit" })
				Build.Picture(digit, go.transform);
			go.AddComponent<Damage>().NumSprite = Build.Sprites("Number", 11);
			return go;
		}

		static readonly string[] WeaponNames = { "Sword", "TwinAxe", "Hammer", "Spear", "Rapier", "Katana", "TwinBlade", "ScepterMace", "ArcaneBook", "TermoGuntlets" };

		static partial void LevelPlayer(LevelScene level)
		{
			if (!Describers.Contains(DescribePlayer)) Describers.Add(DescribePlayer);
			// The camera stands at the origin of the scene: PlayerControl.Start adds its place to the
			// player's, and MainCamera then eases it so the player sits at 35% of the view's height.
			level.Camera.position = new Vector3(0, 0, -10);
			level.Camera.gameObject.AddComponent<MainCamera>().DampMove = true;

			GlobalVar global = Build.Global();
			GameObject player = Build.Obj("Player", null, global.GameData.PlayerPosX, global.GameData.PlayerPosY);
			level.Player = player;
			Transform p = player.transform;
			player.tag = "Player";
			player.AddComponent<SpriteRenderer>().sprite = new Sprite("Percival");
			player.AddComponent<Animator>().runtimeAnimatorController = PlayerClips();
			Rigidbody2D body = player.AddComponent<Rigidbody2D>();
			body.gravityScale = 5;
			body.mass = 2;
			body.freezeRotation = true;
			BoxCollider2D box = player.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.6f, 1.6f);
			box.offset = new Vector2(0, 0.8f);
			// No friction: his code sets his speed for a lunge or an evade and stops it itself.
			box.sharedMaterial = new PhysicsMaterial2D { friction = 0 };

			// Sensors; the sprite faces left at scale x 1, so "ahead" is at negative local x.
			Build.Obj("GS1", p, -0.25f, -0.05f);
			Build.Obj("GS2", p, 0.25f, -0.05f);
			Build.Obj("EG", p, -0.6f, -0.05f);
			// The standing evade's sensor sits deeper than its hop rises (0.21), so that the hop keeps its speed over ground.
			Build.Obj("JEG", p, 0.6f, -0.3f);
			Build.Obj("WH1", p, -0.45f, 1.6f);
			Build.Obj("WH2", p, -0.45f, 1.3f);
			Build.Obj("ES", p, -0.5f, 0.5f);
			Build.Obj("HS", p, 0, 1.65f);
			Build.Obj("WSS", p, -0.4f, 0.8f);
			Build.Obj("Foot", p);
			Build.Obj("RSPos", p, 0.3f, 0);
			Build.Obj("ItemSpawn1", p, 0, 0.8f);
			Build.Obj("ItemSpawn2", p, -0.5f, 1);
			Build.Obj("IllusionPoint", p, 1, 1.5f);

			// Hit boxes: the attacks' boxes are switched on by their clips.
			GameObject attack = Build.Obj("Attack", p);
			attack.tag = "PlayerAttack";
			attack.AddComponent<AudioSource>();
			HitBox(attack, new Vector2(-0.7f, 0.8f), new Vector2(1, 1), false);
			GameObject skill = Build.Obj("SkillAttack", p);
			skill.tag = "PlayerSkillAttack";
			skill.AddComponent<PlayerSkillAttack>();
			HitBox(skill, new Vector2(-0.8f, 0.8f), new Vector2(1.4f, 1.2f), false);
			GameObject collision = Build.Obj("Collision", p);
			collision.tag = "PlayerCollider";
			collision.layer = LayerMask.NameToLayer("PlayerCollider");
			collision.AddComponent<AudioSource>();
			HitBox(collision, new Vector2(0, 0.8f), new Vector2(0.5f, 1.4f), true);
			collision.AddComponent<PlayerCollision>();

			// PlayerWeapons sits on the player (it reads his Animator); its sprites under the child that Door switches.
			GameObject weapons = Build.Obj("PlayerWeapons", p, 0, 0.8f);
			GameObject[] held = new GameObject[WeaponNames.Length];
			for (int i = 0; i < held.Length; i++)
			{
				held[i] = Build.Picture(WeaponNames[i], weapons.transform).gameObject;
				held[i].SetActive(false);
			}
			player.AddComponent<PlayerWeapons>().Weapons = held;

			// Status effects shown on the player.
			StatusEffect(p, "PoisonEffect").Poison = true;
			StatusEffect burn = StatusEffect(p, "BurnEffect");
			burn.Burn = true;
			// The burn's clip ends it.
			RuntimeAnimatorController flames = new RuntimeAnimatorController();
			flames.State("Burn", 1).Event(1, "ResetBurn");
			burn.gameObject.AddComponent<Animator>().runtimeAnimatorController = flames;
			StatusEffect(p, "BlindEffect");
			StatusEffect(p, "LifeEffect").Life = true;
			StatusEffect(p, "SPEffect").Life = true;
			StatusEffect(p, "SpiritEffect").Life = true;

			PlayerControl control = player.AddComponent<PlayerControl>();
			control.ActionSounds = Build.Clips("PlayerAction", 8);
			control.HitSounds = Build.Clips("PlayerHit", 3);
			control.HitEffect = Effect("HitEffect");
			control.DefendParticleEffect = Effect("DefendParticles");
			control.RunningSmoke = Effect("RunningSmoke");
			control.JumpSmoke = Effect("JumpSmoke");
			control.SlideSmoke = Effect("SlideSmoke");
			control.DMGBanner = DamageBanner();
			GameObject piece = Build.Prefab("Piece");
			for (int i = 0; i < 3; i++) FallingPart("Piece" + (i + 1), piece.transform);
			piece.AddComponent<PlayerPieceForce>();
			control.Piece = piece;
			control.WeaponsFall = new GameObject[WeaponNames.Length];
			for (int i = 0; i < WeaponNames.Length; i++)
			{
				// The twin weapons (IDs 2, 7 and 10) fall as two parts.
				bool twin = i == 1 || i == 6 || i == 9;
				GameObject fall = twin ? Build.Prefab(WeaponNames[i] + "Fall") : FallingPart(WeaponNames[i] + "Fall", null);
				if (twin)
					for (int j = 1; j <= 2; j++) FallingPart("Part" + j, fall.transform).AddComponent<PlayerWeponsFall>();
				else
					fall.AddComponent<PlayerWeponsFall>();
				control.WeaponsFall[i] = fall;
			}
		}

		static void HitBox(GameObject go, Vector2 offset, Vector2 size, bool enabled)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.offset = offset;
			box.size = size;
			box.enabled = enabled;
		}

		static StatusEffect StatusEffect(Transform player, string name)
		{
			GameObject go = Build.Picture(name, player, 1, 0, 0.8f).gameObject;
			go.SetActive(false);
			StatusEffect effect = go.AddComponent<StatusEffect>();
			effect.TimeToLive = 1;
			return effect;
		}

		static partial void LevelHud(LevelScene level)
		{
			Transform cam = level.Camera;
			GameObject hud = Build.Obj("HUD", cam, 0, 0);

			GameObject bars = Build.Obj("HPSPEnergyHUD", hud.transform, 0, 4.3f);
			string[] names = { "HP", "SP", "EN" };
			for (int i = 0; i < names.Length; i++)
			{
				GameObject group = Build.Obj(names[i], bars.transform, 0.6f, -0.3f * i);
				Build.Picture(names[i] + "Bar", group.transform).gameObject.AddComponent<Animator>();
				Build.Label(names[i] + "Text", group.transform, "", 2.2f, 0);
			}
			Build.Picture("PercivalFace", Build.Picture("PercivalFaceBG", bars.transform).transform);
			bars.AddComponent<HPSPEnergyHUD>().FaceImages = Build.Sprites("PercivalFace", 3);

			// The player's tomb plays its sound when the souls come back (PlayerTomb).
			GameObject souls = Build.Obj("SoulsCountHUD", hud.transform, 0, 4.3f);
			souls.AddComponent<AudioSource>().clip = new AudioClip("SoulsBack");
			Build.Picture("Light", Build.Picture("BG", souls.transform).transform, 0);
			Build.Label("NewSoul", souls.transform, "", -1, -0.4f);
			Build.Label("SoulText", souls.transform, "", -1, 0);
			souls.AddComponent<SoulHUD>();

			GameObject status = Build.Obj("Status", hud.transform, 0, 3.4f);
			string[] effects = { "Poison", "Burn", "Blind", "Doom" };
			GameObject[] slots = new GameObject[effects.Length];
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i] = Build.Picture(effects[i], status.transform, 1, 0.62f, -0.4f * i).gameObject;
				Build.Picture("Bar", Build.Picture("BarBG", slots[i].transform).transform);
			}
			StatusHUD statusHud = status.AddComponent<StatusHUD>();
			statusHud.StatusSlots = slots;
			statusHud.BarSprite = Build.Sprites("StatusBar", 2);

			// The consumables and illusions switch the icons on by these names (BonusIcon's IDs 1-17).
			GameObject bonus = Build.Obj("BonusHUD", hud.transform, 0, 3.5f);
			BonusIconsHUD bonusHud = bonus.AddComponent<BonusIconsHUD>();
			string[] bonusNames = { "ENRegen", "PBBImmunity", "DoomImmunity", "DmgAbsorb", "FireAbsorb", "Attack", "FireAttack", "DrainAttack", "PoisonAttack", "CorrosiveAttack", "AttackToFire", "ItemDiscovery", "MalusHP", "MalusStopItem", "MalusSlow", "MalusDMG", "MalusAttack" };
			for (int id = 1; id <= 17; id++)
			{
				GameObject icon = Build.Picture("Bonus" + bonusNames[id - 1], bonus.transform, 1, 1.652f, 0).gameObject;
				Build.Picture("Bar", Build.Picture("BarBG", icon.transform, 1, 0, -0.3f).transform);
				icon.SetActive(false);
				BonusIcon b = icon.AddComponent<BonusIcon>();
				b.ID = id;
				b.Duration = 120;
				b.DistanceX = 0.45f;
			}

			GameObject shortcut = Build.Obj("ItemsShortcut", hud.transform, 0, -4.2f);
			foreach (string container in new[] { "ShortcutContainer1Keyboard", "ShortcutContainer2Keyboard", "ShortcutContainer1Joystick", "ShortcutContainer2Joystick" })
				Build.Obj(container, shortcut.transform, 1.5f, 0);
			shortcut.AddComponent<AudioSource>();
			// ItemsShortcut plays 0 (change row), 1 (use) and 2 (refused).
			shortcut.AddComponent<ItemsShortcut>().Audios = Build.Clips("Shortcut", 3);
			level.Player.GetComponent<PlayerControl>().ShortcutItems = shortcut;

			GameObject tip = Build.Obj("TelescopeTip", hud.transform, 7, -4.2f);
			Build.Picture("Key", Build.Obj("Container", tip.transform).transform);
			tip.AddComponent<TelescopeButtonTip>().KeysImages = Build.Sprites("TelescopeKey", 2);
			Anchor(tip, 1.2f, true);

			GameObject telescope = Build.Inactive("TelescopeHUD", cam);
			Transform[] arrows = new Transform[4];
			string[] sides = { "Left", "Right", "Up", "Down" };
			for (int i = 0; i < arrows.Length; i++)
				arrows[i] = Build.Picture("Arrow" + sides[i], telescope.transform, 1, i == 0 ? -8 : i == 1 ? 8 : 0, i == 2 ? 4 : i == 3 ? -4 : 0).transform;
			Anchor(arrows[0].gameObject, 0.5f, false);
			Anchor(arrows[1].gameObject, 0.5f, true);
			TelescopeHUD scope = telescope.AddComponent<TelescopeHUD>();
			scope.SPD = 6;
			scope.MaxDistanceX = 10;
			scope.MaxDistanceY = 5;
			scope.Arrows = arrows;
			scope.MenuSoundEffect = level.MenuSound;

			GameObject title = Build.Obj("SceneName", cam, 0, 2);
			Build.Label("Name", title.transform).color = new Color(1, 1, 1, 0);
			Build.Label("SubName", title.transform, "", 0, -0.6f).color = new Color(1, 1, 1, 0);
			Build.Picture("BG", title.transform, 0);
			title.AddComponent<SceneName>();

			Build.Picture("ChangeSceneEffect", cam, 0).gameObject.SetActive(false);
			Build.Obj("PlayTime", cam).AddComponent<PlayTime>();
			// Filled by the pause menu, the lock-picking game and the defeat screen: the player's code switches them by these names.
			Build.Inactive("Menu", cam);
			Build.Inactive("BurgleMiniGame", cam);
			Build.Inactive("PlayerDefeated", cam);
		}

		/// <summary>Keeps a HUD part that many units in from the view's right or left edge.</summary>
		static void Anchor(GameObject go, float x, bool right)
		{
			ScreenAdapt adapt = go.AddComponent<ScreenAdapt>();
			adapt.X = x;
			adapt.Right = right;
			adapt.Left = !right;
			adapt.EveryFrame = true;
		}

		/// <summary>For `show`: the player's place and the HP, SP and energy that the HUD shows.</summary>
		static string DescribePlayer(Transform t)
		{
			if (t.name != "Player" || t.GetComponent<PlayerControl>() == null) return null;
			GameObject found = GameObject.Find("GlobalVar");
			if (found == null) return null;
			GameData d = found.GetComponent<GlobalVar>().GameData;
			return string.Format(CultureInfo.InvariantCulture, "at ({0:F2}, {1:F2}) HP {2}/{3} SP {4}/{5} EN {6:F0}/{7}",
				t.position.x, t.position.y, d.PlayerCurrHP, d.PlayerMaxHP, d.PlayerCurrSP, d.PlayerMaxSP, d.PlayerCurrEnergy, d.PlayerMaxEnergy);
		}
	}
}
