// Scene data: the traps that hurt, the platforms that move, turn, vanish or carry, the
// ropes, and the moving scenery. Area 0 holds a spike trap and a moving platform, area 1 the other
// traps and platforms and the rope, area 3 the scenery.
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The places of the traps and platforms in area 0 (zone -160 .. -195).</summary>
		public const float SpikeTrapX = -165, PlatformStartX = -190, PlatformEndX = -180, PlatformY = 1.55f;
		/// <summary>Area 1 (zone -190 .. -110), in the order met from its left entry: the axe swinging over
		/// the way, the blade on the ground, the cage lift with its switch, and at the top of its run the
		/// vanishing and the turning platform and the floating stone; then the spring under the rope that
		/// the lizard runs along.</summary>
		public const float AxeX = -185, BladeX = -178, LiftX = -172, LiftRise = 4, VanishX = -168, TurningX = -164, StoneX = -159.5f,
			SpringX = -153, RopeX = -150, RopeY = 4;
		/// <summary>Area 3's scenery (zone -190 .. -120), the clouds and the storm in its sky.</summary>
		public const float FogX = -186, LuminionX = -181, DripX = -176, EyeX = -170, StoneSceneryX = -162, BackgroundX = -150,
			CloudX = -130, ThunderX = -140;

		static partial void LevelTraps(LevelScene level)
		{
			if (!Describers.Contains(DescribeTrap)) Describers.Add(DescribeTrap);
			Transform zone = Build.Obj("Traps").transform;
			if (level.Area == 0)
			{
				SpikeTrap(zone, SpikeTrapX);
				MovingPlatform(zone, PlatformStartX, PlatformY, PlatformEndX, PlatformY, true);
				Build.Picture("GraveDigger", zone, 1, -194, GroundTop).gameObject.AddComponent<GraveDigger>();
			}
			if (level.Area == 1)
			{
				SwingingAxe(zone, AxeX, GroundTop + 4.5f, 4);
				RotatingBlade(zone, BladeX, GroundTop + 0.5f);
				CagePlatform lift = CagePlatform(zone, LiftX, LiftRise);
				Switch(zone, LiftX, 11, new[] { lift.transform }, true);
				float top = GroundTop + LiftRise + 0.1f;	// the cage's top at the top of its run
				VanishPlatform(zone, VanishX, top);
				RotatingPlatform(zone, TurningX, top);
				FloatingStone(zone, StoneX, top - 0.1f, true);
				JumpPlatform(zone, SpringX);
				Rope(zone, RopeX, GroundTop + RopeY, 6);
				LizardRopeTrap(zone, RopeX, GroundTop + RopeY, RopeX - 2.5f, RopeX + 2.5f);
			}
			if (level.Area == 3)
			{
				Fog(zone, FogX, GroundTop + 0.5f);
				Luminion(zone, LuminionX, GroundTop + 1.5f);
				WaterDrop(zone, DripX, GroundTop + 5);
				// A hit on the web drops a seed for the vases and, at times, grave dust to feed an illusion.
				CryptHoleEye(zone, EyeX, GroundTop + 0.8f, new[] { DropPrefab("HerbSeed", 33, true), DropPrefab("GraveDust", 19, true) }, new[] { 100, 50 });
				FloatingStone(zone, StoneSceneryX, GroundTop + 3, false);
				Background(zone, BackgroundX, GroundTop + 5);
				Cloud(zone, CloudX, GroundTop + 9);
				Thunder(zone, ThunderX, GroundTop + 10);
			}
		}

		/// <summary>A part that hurts: a trigger box on the Trap layer, tagged Trap, with its damage (a
		/// percentage of the player's max HP) and the "Center" that the hit pushes the player away from.</summary>
		public static GameObject TrapPart(string name, Transform parent, float x, float y, float w, float h, int dmg)
		{
			GameObject go = Build.Picture(name, parent, 1, x, y).gameObject;
			go.tag = "Trap";
			go.layer = LayerMask.NameToLayer("Trap");
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(w, h);
			go.AddComponent<TrapDamage>().DMG = dmg;
			Build.Obj("Center", go.transform);
			return go;
		}

		/// <summary>Spikes on the ground; they start down, and their clips switch the box on and off.</summary>
		public static SpikeTrap SpikeTrap(Transform parent, float x)
		{
			GameObject go = TrapPart("SpikeTrap", parent, x, GroundTop, 2, 0.6f, 10);
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			box.offset = new Vector2(0, 0.3f);
			box.enabled = false;
			// Each clip lets the trap count again at its end; the rising one switches the box on at 0.2 s
			// and holds it on its last frame, until the spikes go down.
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("SpikeTrapDeActive", 0.5f).Event(0.5f, "ResetCount");
			clips.State("SpikeTrapActive", 0.5f).Box("", 0.2f, 0.5f).Event(0.5f, "ResetCount");
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			SpikeTrap trap = go.AddComponent<SpikeTrap>();
			trap.ActiveTime = 2;
			trap.DeactiveTime = 2;
			return trap;
		}

		/// <summary>An axe swinging from a pivot, its hurting blade hanging below it.</summary>
		public static SwingingAxe SwingingAxe(Transform parent, float x, float y, float length)
		{
			GameObject pivot = Build.Picture("SwingingAxe", parent, 1, x, y).gameObject;
			TrapPart("Blade", pivot.transform, 0, -length, 0.6f, 0.6f, 10);
			SwingingAxe axe = pivot.AddComponent<SwingingAxe>();
			axe.StartPos = 1;
			axe.RotationSPD = 90;
			axe.MaxDegreesLeft = 300;
			axe.MaxDegreesRight = 60;
			return axe;
		}

		/// <summary>A spinning blade that hurts.</summary>
		public static RotatingBlade RotatingBlade(Transform parent, float x, float y)
		{
			RotatingBlade blade = TrapPart("RotatingBlade", parent, x, y, 1, 1, 10).AddComponent<RotatingBlade>();
			blade.RotationSPD = -180;
			return blade;
		}

		/// <summary>A lizard that runs along a rope between its "Min" and "Max" markers and hurts.</summary>
		public static LizardRopeTrap LizardRopeTrap(Transform parent, float x, float y, float minX, float maxX)
		{
			GameObject go = TrapPart("LizardRopeTrap", parent, x, y, 0.8f, 0.4f, 5);
			Build.Obj("Min", go.transform, minX - x);
			Build.Obj("Max", go.transform, maxX - x);
			LizardRopeTrap lizard = go.AddComponent<LizardRopeTrap>();
			lizard.SPD = 2;
			lizard.Left = true;
			return lizard;
		}

		/// <summary>A solid box on the Ground layer that the player stands on (bottom centre at x, top).</summary>
		static GameObject PlatformBox(string name, Transform parent, float x, float top, float w, float h)
		{
			GameObject go = Ground(name, parent, x - w / 2, x + w / 2, top - h, top);
			go.transform.localPosition = new Vector3(x, top - h / 2, 0);
			return go;
		}

		/// <summary>A platform moved by a kinematic body, with the sensor of the player standing on it.</summary>
		public static GameObject CarryingPlatform(string name, Transform parent, float x, float y, float w)
		{
			GameObject go = PlatformBox(name, parent, x, y + 0.1f, w, 0.2f);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			go.AddComponent<MovingPlatformCollision>();
			return go;
		}

		/// <summary>A platform that shuttles between its "ST" and "ET" points, starting at ST.</summary>
		public static MovingPlatform MovingPlatform(Transform parent, float x, float y, float x1, float y1, bool horizontal)
		{
			GameObject go = Build.Obj("MovingPlatform", parent, x, y);
			Build.Obj("ST", go.transform);
			Build.Obj("ET", go.transform, x1 - x, y1 - y);
			CarryingPlatform("Platform", go.transform, 0, 0, 3);
			MovingPlatform platform = go.AddComponent<MovingPlatform>();
			platform.Speed = 100;
			platform.TimeToWait = 1;
			platform.Horizontal = horizontal;
			platform.Vertical = !horizontal;
			return platform;
		}

		/// <summary>A lift's eight chain links over its platform.</summary>
		public static Transform LiftChains(Transform platform)
		{
			Transform chains = Build.Obj("Chains", platform).transform;
			for (int i = 0; i < 8; i++) Build.Picture("Chain" + i, chains, 1, 0, 2.5f + 0.5f * i);
			return chains;
		}

		/// <summary>The gear with its sound at the top of a lift's run.</summary>
		public static GameObject LiftGear(Transform lift, float rise)
		{
			GameObject gear = Build.Obj("Gear", lift, 0, rise + 2.5f);
			gear.AddComponent<AudioSource>();
			Build.Picture("Image", gear.transform);
			return gear;
		}

		/// <summary>A cage lift from its "ST" on the ground up to "ET", with the gear above it and the
		/// chain links over the cage that hide as they pass the gear.</summary>
		public static CagePlatform CagePlatform(Transform parent, float x, float rise)
		{
			GameObject go = Build.Obj("CagePlatform", parent, x, GroundTop);
			Transform start = Build.Obj("ST", go.transform).transform;
			Transform end = Build.Obj("ET", go.transform, 0, rise).transform;
			GameObject cage = CarryingPlatform("Platform", go.transform, 0, 0, 2);
			Transform chains = LiftChains(cage.transform);
			GameObject gear = LiftGear(go.transform, rise);
			CagePlatform lift = go.AddComponent<CagePlatform>();
			lift.Speed = 100;
			lift.StartTarget = end;
			lift.ChainMaxY = gear.transform;
			lift.Chains = chains;
			return lift;
		}

		/// <summary>A platform of three pieces that fades away under the player and comes back.</summary>
		public static VanishPlatform VanishPlatform(Transform parent, float x, float top)
		{
			GameObject go = PlatformBox("VanishPlatform", parent, x, top, 2, 0.3f);
			Transform container = Build.Obj("Container", go.transform).transform;
			for (int i = 0; i < 3; i++) Build.Picture("Piece" + i, container, 1, -0.7f + 0.7f * i, 0);
			go.AddComponent<VanishPlatform>().TimeToFade = 1;
			return go.GetComponent<VanishPlatform>();
		}

		/// <summary>A platform that turns a quarter every few seconds.</summary>
		public static RotatingPlatform RotatingPlatform(Transform parent, float x, float top)
		{
			RotatingPlatform platform = PlatformBox("RotatingPlatform", parent, x, top, 3, 0.3f).AddComponent<RotatingPlatform>();
			platform.RotStartTime = 2;
			platform.RotSpeed = 90;
			return platform;
		}

		/// <summary>A floating stone: scenery that bobs, or a platform (kinematic) that carries the player.</summary>
		public static FloatingStone FloatingStone(Transform parent, float x, float y, bool isPlatform)
		{
			GameObject go = isPlatform ? CarryingPlatform("FloatingStone", parent, x, y, 2) : Build.Picture("FloatingStone", parent, 1, x, y).gameObject;
			FloatingStone stone = go.AddComponent<FloatingStone>();
			stone.IsPlatform = isPlatform;
			return stone;
		}

		/// <summary>A springboard on the "Other" layer, which the player's feet sense.</summary>
		public static JumpPlatform JumpPlatform(Transform parent, float x)
		{
			GameObject go = PlatformBox("JumpPlatform", parent, x, GroundTop + 0.3f, 1.5f, 0.3f);
			go.layer = LayerMask.NameToLayer("Other");
			go.tag = "Untagged";
			// Pressed down by the player, the spring springs back and clears its flag.
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("JumpPlatformIdle", 1, true).When("Action", true, "JumpPlatformAction");
			clips.State("JumpPlatformAction", 0.5f).Event(0.5f, "ResetAniamtion").When("Action", false, "JumpPlatformIdle");
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			go.AddComponent<AudioSource>().clip = new AudioClip("Spring");
			Build.Picture("Effect", go.transform).gameObject.SetActive(false);
			JumpPlatform spring = go.AddComponent<JumpPlatform>();
			spring.JumpForce = 1500;
			return spring;
		}

		/// <summary>A rope on the "RopeHang" layer that the player's upper hand (WH1) grabs while falling;
		/// hanging, his lower hand (WH2) is on it too, so that he moves along it.</summary>
		public static Rope Rope(Transform parent, float x, float y, float w)
		{
			GameObject go = Build.Picture("Rope", parent, 1, x, y).gameObject;
			go.layer = LayerMask.NameToLayer("RopeHang");
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(w, 0.5f);
			box.offset = new Vector2(0, -0.15f);
			return go.AddComponent<Rope>();
		}

		/// <summary>A holder with "Min" and "Max" markers, for scenery that drifts between them.</summary>
		static Transform Stretch(string name, Transform parent, float x, float y, float minX, float maxX)
		{
			Transform holder = Build.Obj(name, parent, x, y).transform;
			Build.Obj("Min", holder, minX);
			Build.Obj("Max", holder, maxX);
			return holder;
		}

		public static Clound Cloud(Transform parent, float x, float y)
		{
			GameObject cloud = Build.Picture("Cloud", Stretch("Clouds", parent, x, y, -5, 5), 1, 0, 0).gameObject;
			cloud.transform.localPosition = new Vector3(0, 0, 0.4f);
			return cloud.AddComponent<Clound>();
		}

		public static Fog Fog(Transform parent, float x, float y)
		{
			return Build.Picture("Fog", parent, 0.5f, x, y).gameObject.AddComponent<Fog>();
		}

		public static Luminion Luminion(Transform parent, float x, float y)
		{
			return Build.Picture("Luminion", parent, 1, x, y).gameObject.AddComponent<Luminion>();
		}

		/// <summary>Parallax layers that slide against the player's steps, the nearer the faster.</summary>
		public static Background Background(Transform parent, float x, float y)
		{
			GameObject go = Build.Obj("Background", parent, x, y);
			Background background = go.AddComponent<Background>();
			background.Elements = new[] { Build.Picture("Far", go.transform).transform, Build.Picture("Near", go.transform).transform };
			background.VelocityX = new[] { 0.5f, 1f };
			background.StartXPos = new float[2];
			background.MaxDistanceX = 2;
			return background;
		}

		/// <summary>A storm over a stretch of sky: three hidden bolts with their thunder, and the flash.</summary>
		public static Thunder Thunder(Transform parent, float x, float y)
		{
			Transform sky = Stretch("Sky", parent, x, y, -10, 10);
			GameObject go = Build.Obj("Thunder", sky);
			Thunder storm = go.AddComponent<Thunder>();
			storm.Thunders = new GameObject[3];
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("Thunder", 1);
			for (int i = 0; i < 3; i++)
			{
				GameObject bolt = Build.Picture("Bolt" + i, go.transform).gameObject;
				bolt.AddComponent<Animator>().runtimeAnimatorController = clips;
				bolt.AddComponent<AudioSource>().clip = new AudioClip("Thunder" + i);
				bolt.SetActive(false);
				storm.Thunders[i] = bolt;
			}
			storm.Flash = Build.Picture("Flash", go.transform).gameObject;
			storm.Flash.SetActive(false);
			return storm;
		}

		/// <summary>A dripping crack in the ceiling; its drop falls and splashes on the ground.</summary>
		public static WaterDrop WaterDrop(Transform parent, float x, float y)
		{
			GameObject go = Build.Picture("WaterDrop", parent, 1, x, y).gameObject;
			// The drip clip lets the drop go, then clears its flag.
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("WaterDropIdle", 1, true).When("Drop", true, "WaterDrop");
			clips.State("WaterDrop", 0.8f).Event(0.5f, "SpawnDrop").Event(0.8f, "EndDropAniamtion").When("Drop", false, "WaterDropIdle");
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			go.AddComponent<AudioSource>().clip = new AudioClip("Splash");
			Build.Obj("DropPoint", go.transform, 0, -0.2f);
			GameObject drop = Build.Prefab("Drop");
			drop.AddComponent<SpriteRenderer>().sprite = new Sprite("Drop");
			drop.AddComponent<Rigidbody2D>();
			BoxCollider2D box = drop.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(0.1f, 0.1f);
			drop.AddComponent<RemoveDrop>();
			WaterDrop dripping = go.AddComponent<WaterDrop>();
			dripping.Drop = drop;
			return dripping;
		}

		/// <summary>An eye in a hole behind a web; a hit tears the web and may drop the items.</summary>
		public static CryptHoleEye CryptHoleEye(Transform parent, float x, float y, GameObject[] items, int[] chances)
		{
			GameObject go = Build.Picture("CryptHoleEye", parent, 1, x, y).gameObject;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			go.AddComponent<AudioSource>().clip = new AudioClip("Web");
			CryptHoleEye eye = go.AddComponent<CryptHoleEye>();
			eye.Web = Build.Picture("Web", go.transform).gameObject;
			eye.Items = items;
			eye.ItemsDropPerc = chances;
			return eye;
		}

		/// <summary>A sound whose volume falls with the player's distance.</summary>
		public static AudioDistance AudioDistance(Transform parent, float x, float y)
		{
			GameObject go = Build.Obj("AudioDistance", parent, x, y);
			go.AddComponent<AudioSource>();
			return go.AddComponent<AudioDistance>();
		}

		/// <summary>For `show`: whether the spikes are up, where a moving platform is.</summary>
		static string DescribeTrap(Transform t)
		{
			if (t.GetComponent<SpikeTrap>() != null)
				return t.GetComponent<Collider2D>().enabled ? "spikes up" : "spikes down";
			if (t.name == "Platform" && t.GetComponent<MovingPlatformCollision>() != null)
				return string.Format(CultureInfo.InvariantCulture, "at ({0:F2}, {1:F2})", t.position.x, t.position.y);
			return null;
		}
	}
}
