// Scene data: the death pit, the defeat screen, the player's tomb, the boss trigger with
// the Boneworm behind it, the boss bar and the defeat banner, the Iron Maiden lift (area 0); the
// Twisted Abomination's lair (area 2); the boss's will-o'-wisps (area 3).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The places of the bosses and the death pit (their zone runs from -55 to -100): the pit between two raised banks,
		/// the Boneworm, its trigger and the ground it holds.</summary>
		public const float PitBankRightX = -55, PitRightX = -57, PitLeftX = -59, PitBankLeftX = -60, BankHeight = 0.5f;
		public const float BonewormX = -64, BossTriggerX = -74, BossGroundX0 = -62, BossGroundX1 = -80;
		public const float IronMaidenX = -90, IronMaidenRise = 3;

		/// <summary>Area 2's lair (its zone runs from -10 to 40): the trigger that the player walks
		/// into from the left, the Twisted Abomination ahead of him, and the ground it holds between
		/// its gates.</summary>
		public const float TwistedTriggerX = 0, TwistedAbominationX = 18, TwistedGroundX0 = -8, TwistedGroundX1 = 38;
		/// <summary>Area 3's will-o'-wisps (its zone runs from -30 to 40): where each floats, x and
		/// height above the ground, some low enough to bar the walk.</summary>
		public static readonly Vector2[] WispPlaces = { new Vector2(-22, 1), new Vector2(-8, 2.6f), new Vector2(6, 0.9f), new Vector2(20, 3), new Vector2(32, 1.2f) };

		static partial void LevelBosses(LevelScene level)
		{
			if (!Describers.Contains(DescribeBoss)) Describers.Add(DescribeBoss);
			Transform cam = level.Camera;
			Transform hud = cam.Find("HUD");
			DialogBars(level);
			BossBar(hud);
			DefeatBanner(hud);
			DefeatScreen(cam.Find("PlayerDefeated").gameObject);

			Transform world = Build.Obj("Bosses").transform;
			// In every area, the tomb of his last death where he last stood safe.
			GameObject tombs = Build.Obj("PlayerTombSystem", world);
			tombs.AddComponent<PlayerTombSystem>().PlayerSoul = TombPrefab();
			if (level.Area == 2) TwistedAbominationLair(world);
			if (level.Area == 3) WillOWisps(world);
			if (level.Area != 0) return;

			// The pit, a hole between two raised banks: the player who walks off a bank falls in, or
			// jumps it.
			Ground("PitBankRight", world, PitRightX, PitBankRightX, GroundTop, GroundTop + BankHeight);
			Ground("PitBankLeft", world, PitBankLeftX, PitLeftX, GroundTop, GroundTop + BankHeight);
			DeathTerrain(world, PitLeftX, PitRightX, GroundTop + 0.2f);

			// The Boneworm waits behind the player's back: it wakes when he reaches the trigger.
			BossTrigger trigger = Trigger(world, BossTriggerX);
			BonewormBoss worm = Boneworm(world, BonewormX, trigger.gameObject);
			trigger.Boss = worm.gameObject;
			BossGround(world, BossGroundX1, BossGroundX0, worm.gameObject);
			// The lair's gates, which the trigger shuts behind him and the Boneworm's death opens; on
			// the Ground layer, so that it turns at them as at a wall.
			trigger.EnemyBlock = new[] { LairGate(world, BossGroundX1 - 1, 5, worm.gameObject), LairGate(world, BossGroundX0 + 1, 6, worm.gameObject) };

			// Past the Boneworm's lair, a lift up from the floor.
			IronMaiden(world, IronMaidenX, IronMaidenRise);
		}

		/// <summary>Area 2's boss: the Twisted Abomination wakes when the player, come from the left,
		/// reaches its trigger; the gates shut him in with it until it dies (their IDs, 28 and 29, in
		/// area 2's SpiritBlocks).</summary>
		static void TwistedAbominationLair(Transform world)
		{
			BossTrigger trigger = Trigger(world, TwistedTriggerX);
			TwistedAbomination boss = TwistedAbomination(world, TwistedAbominationX, trigger.gameObject);
			trigger.Boss = boss.gameObject;
			BossGround(world, TwistedGroundX0, TwistedGroundX1, boss.gameObject);
			trigger.EnemyBlock = new[] { LairGate(world, TwistedGroundX0 - 1, 28, boss.gameObject), LairGate(world, TwistedGroundX1 + 1, 29, boss.gameObject) };
		}

		/// <summary>Area 3's will-o'-wisps, the boss's kind, floating over the way. With no boss of
		/// theirs here, each wisp's own Animator stands in as its BossAnimator (its Death bool is down
		/// while it lives), so only a blow puts it out.</summary>
		static void WillOWisps(Transform world)
		{
			GameObject prefab = WillOWispPrefab();
			foreach (Vector2 place in WispPlaces)
			{
				GameObject go = Object.Instantiate(prefab, new Vector3(place.x, GroundTop + place.y, 0.9f), Quaternion.identity);
				go.transform.SetParent(world);
				go.GetComponent<WillOWispBoss>().BossAnimator = go.GetComponent<Animator>();
			}
		}

		// ---- Under the camera ----

		/// <summary>The boss bar: the name, the bar that shrinks with the boss's HP, its hit flash and
		/// the attack-buff mark; it hides itself on waking (BossHUD.Awake).</summary>
		static void BossBar(Transform hud)
		{
			GameObject bar = Build.Obj("BossHUD", hud, 0, -3.6f);
			Transform container = Build.Obj("Container", bar.transform).transform;
			Build.Picture("Bar", Build.Picture("BarContainer", container).transform, 1, -3, 0);
			Build.Picture("Effect", bar.transform).gameObject.SetActive(false);
			Build.Label("Name", bar.transform, "", 0, 0.4f);
			Build.Picture("ATKBuff", bar.transform, 1, 3.5f, 0.4f).gameObject.SetActive(false);
			bar.AddComponent<BossHUD>();
		}

		/// <summary>The banner a boss's death shows: its text and background fade in and out.</summary>
		static void DefeatBanner(Transform hud)
		{
			TextMesh text = Build.Label("BossDefeated", hud, "", 0, 1);
			text.color = new Color(1, 1, 1, 0);
			Build.Picture("BG", text.transform, 0);
			text.gameObject.AddComponent<BossDefeated>().TextID = 1;
			text.gameObject.SetActive(false);
		}

		/// <summary>The defeat screen in the level's placeholder: the text, its background and the black
		/// screen that closes before Loading.</summary>
		static void DefeatScreen(GameObject screen)
		{
			Build.Label("Text", screen.transform).color = new Color(1, 1, 1, 0);
			Build.Picture("BG", screen.transform, 0);
			Build.Picture("BS", screen.transform, 0).color = new Color(0, 0, 0, 0);
			screen.AddComponent<PlayerDefeated>();
		}

		// ---- In the level ----

		/// <summary>A trigger that starts the pit fall (PlayerControl.FallInDeathTerrian) and kills the
		/// enemies that fall in (the tag).</summary>
		public static DeathTerrian DeathTerrain(Transform parent, float x0, float x1, float top)
		{
			GameObject go = Build.Obj("DeathTerrian", parent, (x0 + x1) / 2, GroundTop);
			go.tag = "DeathTerrian";
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(x1 - x0, top - GroundTop);
			box.offset = new Vector2(0, (top - GroundTop) / 2);
			return go.AddComponent<DeathTerrian>();
		}

		/// <summary>The tomb that holds the souls of the last death.</summary>
		static GameObject TombPrefab()
		{
			GameObject go = Build.Prefab("PlayerTomb");
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("PlayerTomb");
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(0.8f, 1.2f);
			box.offset = new Vector2(0, 0.6f);
			go.AddComponent<PlayerTomb>().SoulImage = new Sprite("SoulIcon");
			return go;
		}

		/// <summary>The trigger of a boss fight; its box is switched on by BossTrigger.Start.</summary>
		public static BossTrigger Trigger(Transform parent, float x)
		{
			GameObject go = Build.Obj("BossTrigger", parent, x, GroundTop);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1, 4);
			box.offset = new Vector2(0, 2);
			box.enabled = false;
			BossTrigger trigger = go.AddComponent<BossTrigger>();
			trigger.EnemyBlock = new GameObject[0];
			trigger.VideoDuration = 3;
			trigger.BossMusic = new AudioClip("BossMusic");
			trigger.AreaMusic = new AudioClip("AreaMusic");
			return trigger;
		}

		/// <summary>A spirit gate of a boss's lair (an EnemyBlock, as the world objects' gates), shut until its trigger opens the fight.</summary>
		static GameObject LairGate(Transform parent, float x, int id, GameObject boss)
		{
			GameObject gate = EnemyBlock(parent, x, id, new[] { boss }).gameObject;
			gate.layer = LayerMask.NameToLayer("Ground");
			gate.SetActive(false);
			return gate;
		}

		/// <summary>The ground of the boss's lair, gone once the boss dies.</summary>
		public static BossGround BossGround(Transform parent, float x0, float x1, GameObject boss)
		{
			GameObject go = Ground("BossGround", parent, x0, x1, GroundTop - 0.5f, GroundTop);
			BossGround ground = go.AddComponent<BossGround>();
			ground.Boss = boss;
			return ground;
		}

		/// <summary>The Iron Maiden, a lift from its "ST" on the floor to "ET" above: its platform sits
		/// flush with the floor, with the chains over it that hide as they pass the gear (LimitY). The
		/// body on the root hands the platform's contacts to the script. Its Speed is moved each physics
		/// step as Speed * Time.deltaTime, so it is in units a second.</summary>
		public static IronMaiden IronMaiden(Transform parent, float x, float rise)
		{
			GameObject go = Build.Obj("IronMaiden", parent, x, GroundTop);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			Build.Obj("ST", go.transform);
			Build.Obj("ET", go.transform, 0, rise);
			GameObject platform = Build.Obj("Platform", go.transform);
			platform.layer = LayerMask.NameToLayer("Ground");
			platform.tag = "Ground";
			BoxCollider2D box = platform.AddComponent<BoxCollider2D>();
			box.size = new Vector2(2, 0.3f);
			box.offset = new Vector2(0, -0.15f);
			Sprite[] images = Build.Sprites("IronMaiden", 2);
			platform.AddComponent<SpriteRenderer>().sprite = images[0];
			platform.AddComponent<AudioSource>();
			Build.Picture("Effect", platform.transform).gameObject.SetActive(false);
			Build.Picture("Tip", platform.transform, 1, 0, 2.3f).gameObject.SetActive(false);
			Transform chains = LiftChains(platform.transform);
			GameObject gear = LiftGear(go.transform, rise);
			IronMaiden lift = go.AddComponent<IronMaiden>();
			lift.Speed = 2;
			lift.StartTarget = go.transform.Find("ET");
			lift.LimitY = gear.transform;
			lift.Chains = chains;
			lift.Images = images;
			return lift;
		}

		/// <summary>A boss as the enemies are built (Enemy) but tagged Boss, without the small enemy bar, with
		/// its Evade sensor, its smoke and its drool.</summary>
		static T Boss<T>(string name, int id, Transform parent, float x, float width, float height, GameObject trigger) where T : MonoBehaviour
		{
			T boss = Enemy<T>(name, id, parent, x, GroundTop, width, height);
			Transform t = boss.transform;
			boss.gameObject.tag = "Boss";
			Object.DestroyImmediate(t.Find("HUD").gameObject);
			Build.Obj("Evade", t, width / 2 + 0.5f, -0.05f);
			Build.Obj("Smoke", t, 0, 0.2f).AddComponent<ParticleSystem>();
			Build.Obj("Droll", t, -width / 2, height * 0.6f).AddComponent<ParticleSystem>().gameObject.AddComponent<BossDroll>();
			t.Find("Foot").gameObject.AddComponent<AudioSource>();
			Set(boss, "BossTrigger", trigger);
			Set(boss, "Stone", ParticlesPrefab("Stone"));
			Set(boss, "Smoke", Effect("BossSmoke"));
			Set(boss, "Spirits", 3000);
			return boss;
		}

		/// <summary>The Boneworm (boss 1): it crawls, lunges and spits bones both ways.</summary>
		public static BonewormBoss Boneworm(Transform parent, float x, GameObject trigger)
		{
			BonewormBoss worm = Boss<BonewormBoss>("Boneworm", 1, parent, x, 2.4f, 1.4f, trigger);
			worm.GetComponent<Animator>().runtimeAnimatorController = BonewormClips();
			worm.HP = 2000;
			worm.Bone = ParticlesPrefab("BoneBits");
			// Its bones are solid, so that those that miss land and burst.
			worm.BoneBullet = BoneBulletPrefab();
			return worm;
		}

		/// <summary>The Boneworm's clips: it crawls; its lunge (Attack1) swings the EnemyAttack box and
		/// its spit (Attack2) throws the bones, each replayed by its Cycle event until the attack's count
		/// is done, then EndAttack clears the bool; its death ends with Death, which shows the banner.</summary>
		static RuntimeAnimatorController BonewormClips()
		{
			RuntimeAnimatorController c = new RuntimeAnimatorController();
			c.State("BoneWormIdle", 1, true).When("Attack1", true, "BoneWormAttack1").When("Attack2", true, "BoneWormAttack2");
			c.State("BoneWormEntry", 1).Then("BoneWormIdle");
			c.State("BoneWormAttack1", 0.8f).Event(0.2f, "StartSpeedAttack", 1).Event(0.2f, "PlayAttackAudio", 4)
				.Box("EnemyAttack", 0.2f, 0.45f).Event(0.45f, "StopSpeedAttack").Event(0.5f, "SpawnStoneEffect")
				.Event(0.7f, "Attack1Cycle").Event(0.75f, "EndAttack").When("Attack1", false, "BoneWormIdle");
			c.State("BoneWormAttack2", 0.8f).Event(0.3f, "SpawnBoneBullet").Event(0.3f, "SpawnBoneEffect")
				.Event(0.7f, "Attack2Cycle").Event(0.75f, "EndAttack").When("Attack2", false, "BoneWormIdle");
			c.State("BoneWormDeath", 1.5f).Event(0.1f, "ApplyDeathForce").Event(0.6f, "SpawnSpiritAndSoul").Event(1.45f, "Death");
			return c;
		}

		/// <summary>The Twisted Abomination (boss 2): it walks between its MinX and MaxX, charges, grows
		/// stronger below 30% HP and calls up to a dozen will-o'-wisps.</summary>
		public static TwistedAbomination TwistedAbomination(Transform parent, float x, GameObject trigger)
		{
			TwistedAbomination boss = Boss<TwistedAbomination>("TwistedAbomination", 2, parent, x, 2, 2.4f, trigger);
			boss.GetComponent<Animator>().runtimeAnimatorController = TwistedAbominationClips();
			Transform t = boss.transform;
			Build.Obj("MaxX", t, 6, 0);
			Build.Obj("MinX", t, -6, 0);
			Build.Obj("SS", t, -1.5f, 0.2f);
			boss.HP = 3000;
			boss.WillOWisp = WillOWispPrefab();
			boss.WillOWispArray = new List<GameObject>(new GameObject[12]);
			return boss;
		}

		/// <summary>The Twisted Abomination's clips: it stands or walks (Move); its dashes (Attack1,
		/// Attack2, Attack4) swing the EnemyAttack box, Attack3 calls or sends the wisps, Buff roars;
		/// each ends with EndAttack, which clears the bools; its death ends with Death.</summary>
		static RuntimeAnimatorController TwistedAbominationClips()
		{
			RuntimeAnimatorController c = new RuntimeAnimatorController();
			string[] attacks = { "Attack1", "Attack2", "Attack3", "Attack4", "Buff" };
			AnimatorState idle = c.State("TwistedAbominationIdle", 1, true).When("Move", true, "TwistedAbominationMove");
			AnimatorState move = c.State("TwistedAbominationMove", 1, true);
			foreach (string a in attacks)
			{
				idle.When(a, true, "TwistedAbomination" + a);
				move.When(a, true, "TwistedAbomination" + a);
			}
			move.When("Move", false, "TwistedAbominationIdle");
			c.State("TwistedAbominationGrowl", 1).Then("TwistedAbominationIdle");
			c.State("TwistedAbominationAttack1", 0.7f).Event(0.2f, "StartSpeedAttack", 1).Event(0.2f, "PlayAttackAudio", 4)
				.Box("EnemyAttack", 0.2f, 0.45f).Event(0.45f, "StopSpeedAttack").Event(0.65f, "EndAttack");
			c.State("TwistedAbominationAttack2", 0.8f).Event(0.3f, "StartSpeedAttack", 2).Event(0.3f, "PlayAttackAudio", 5)
				.Box("EnemyAttack", 0.3f, 0.5f).Event(0.5f, "StopSpeedAttack").Event(0.5f, "SpawnStoneEffect").Event(0.75f, "EndAttack");
			c.State("TwistedAbominationAttack3", 0.8f).Event(0.4f, "SpawnWillOWisp").Event(0.75f, "EndAttack");
			c.State("TwistedAbominationAttack4", 0.8f).Event(0.2f, "StartSpeedAttack", 3).Event(0.2f, "PlayAttackAudio", 6)
				.Box("EnemyAttack", 0.2f, 0.5f).Event(0.5f, "StopSpeedAttack").Event(0.5f, "SpawnStoneEffectGround").Event(0.75f, "EndAttack");
			c.State("TwistedAbominationBuff", 1).Event(0.95f, "EndAttack");
			foreach (string a in attacks) c["TwistedAbomination" + a].When(a, false, "TwistedAbominationIdle");
			c.State("TwistedAbominationDeath", 1.5f).Event(0.1f, "ApplyDeathForce").Event(0.6f, "SpawnSpiritAndSoul").Event(1.45f, "Death");
			return c;
		}

		/// <summary>The boss's will-o'-wisp: it floats, blinks, and flies at the player when sent.</summary>
		static GameObject WillOWispPrefab()
		{
			GameObject go = Build.Prefab("WillOWispBoss");
			go.tag = "Enemy";
			go.layer = LayerMask.NameToLayer("Enemy");
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("WillOWispBoss");
			RuntimeAnimatorController clips = new RuntimeAnimatorController();
			clips.State("WillOWispIdle", 1, true);
			// Its death clip ends with Death, which destroys it; Respawn (the bonfire) calls it back.
			clips.State("WillOWispDeath", 0.5f).Event(0.45f, "Death").When("Death", false, "WillOWispIdle");
			go.AddComponent<Animator>().runtimeAnimatorController = clips;
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			go.AddComponent<CircleCollider2D>().radius = 0.3f;
			go.AddComponent<AudioSource>();
			go.AddComponent<AudioDistance>().EveryFrame = false;
			Build.Picture("Eye", go.transform);
			Build.Obj("Foot", go.transform, 0, -0.3f);
			GameObject attack = Build.Obj("EnemyAttack", go.transform);
			attack.tag = "EnemyAttack";
			attack.AddComponent<EnemyDMG>();
			HitBox(attack, Vector2.zero, new Vector2(0.5f, 0.5f), true);
			WillOWispBoss wisp = go.AddComponent<WillOWispBoss>();
			wisp.DMGBanner = DamageBanner();
			wisp.HitEffect = Effect("WispHitEffect");
			wisp.Fire = ParticlesPrefab("WispFire");
			wisp.Sounds = Build.Clips("WillOWispSound", 4);
			wisp.HP = 100;
			wisp.SPD = 6;
			return go;
		}

		/// <summary>For `show`: a boss's HP.</summary>
		static string DescribeBoss(Transform t)
		{
			BonewormBoss worm = t.GetComponent<BonewormBoss>();
			if (worm != null) return "HP " + worm.HP.ToString(CultureInfo.InvariantCulture);
			TwistedAbomination twisted = t.GetComponent<TwistedAbomination>();
			if (twisted != null) return "HP " + twisted.HP.ToString(CultureInfo.InvariantCulture);
			return null;
		}
	}
}
