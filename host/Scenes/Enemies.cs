// Scene data: the enemies, their sensors, hit boxes, HP bars and controllers, and the
// prefabs they spawn (damage numbers, souls, spirits, blood, hit effects, drops). One builder serves
// every kind.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The Zombie's place in the first level (the enemies' zone runs from -20 to -45).</summary>
		public const float ZombieX = -30;

		/// <summary>The lancer that stands alone in area 1, where no incubator hatches skeletons.</summary>
		public const float LoneLancerX = -28;

		/// <summary>Each kind's area and place (x) in areas 1 and 2, left to right as a player who enters
		/// at the left end (-195) meets them, one or two at a time. The fighters keep out of -74..-53,
		/// where the first area's Boneworm and pit lie; the wisp, which only floats, keeps apart from
		/// them, so that a player it sets alight can pick up the balm it drops.</summary>
		public static readonly Dictionary<string, (int Area, float X)> EnemyPlaces = new Dictionary<string, (int Area, float X)>
		{
			{ "BawigCocoon", (1, -99) }, { "Bats", (1, -96) }, { "DeformedZombie", (1, -48) }, { "PaleBawig", (1, -38) },
			{ "Crow", (1, -19) }, { "ZombieTrap", (1, -16) }, { "Fly", (1, -6) },
			{ "CarrionFeeder", (1, 4) }, { "IronHead", (1, 15) }, { "MadSack", (1, 27) },
			{ "Slime", (2, -80) }, { "WillOWisp", (2, -66) }, { "ShinyMiniGolem", (2, -47) }, { "SkeletonLancer", (2, -35) },
			{ "SkeletonSoldier", (2, -27) }, { "WickedIncubator", (2, -18) },
		};
		static float X(string kind) { return EnemyPlaces[kind].X; }

		static partial void LevelEnemies(LevelScene level)
		{
			if (level.Area == 0)
			{
				Zombie(null, ZombieX, 1);
				level.Territories.Add(new Vector2(ZombieX - 15, ZombieX + 15));
			}
			// Each kind that walks the ground keeps to its own stretch of it, centred on its place.
			foreach (string kind in new[] { "DeformedZombie", "PaleBawig", "ZombieTrap", "CarrionFeeder", "IronHead", "MadSack", "Slime", "ShinyMiniGolem", "SkeletonLancer", "SkeletonSoldier", "WickedIncubator" })
				if (EnemyPlaces[kind].Area == level.Area) level.Territories.Add(new Vector2(X(kind) - 4, X(kind) + 4));
			// Their drops: material 1 and 2 (the store's two currencies), the illusions' feed (materials
			// 3, 19, 32), the seeds (33-37), a bonus item (46, Strength Oil; 41, Lucky Clover), and the
			// balm (10) for the burn of the wisp that drops it.
			if (level.Area == 1)
			{
				Drops(BawigCocoon(null, X("BawigCocoon")), Material(33, 100), Material(3, 50));
				Bats(null, X("Bats"), GroundTop + 3, 3);
				Drops(DeformedZombie(null, X("DeformedZombie"), 101), Material(2, 100), Material(1, 50));
				Drops(PaleBawig(null, X("PaleBawig"), 102), Material(19, 100), Material(1, 50));
				// A LittleSkeleton comes only from its WickedIncubator: a lancer stands alone here.
				level.Territories.Add(new Vector2(LoneLancerX - 4, LoneLancerX + 4));
				Drops(SkeletonLancer(null, LoneLancerX, 108), Material(3, 100), Material(1, 50));
				Crow(null, X("Crow"), GroundTop);
				Drops(ZombieTrap(null, X("ZombieTrap"), 103).Zombie.GetComponent<Zombie>(), Material(34, 100), Item(1, 30));
				Drops(Fly(null, X("Fly"), 104), Material(2, 100));
				Drops(CarrionFeeder(null, X("CarrionFeeder"), 105), Material(32, 100), Material(2, 50));
				Drops(IronHead(null, X("IronHead"), 106), Item(46, 100), Material(1, 50));
				Drops(MadSack(null, X("MadSack"), 107), Material(35, 100), Material(2, 50));
			}
			if (level.Area == 2)
			{
				// The slime crawls and the golem runs to and fro, each between two low walls that the
				// player jumps.
				Pen("Slime", X("Slime"), 4);
				Drops(Slime(null, X("Slime"), 201), Material(2, 100), Material(36, 50));
				Drops(WillOWisp(null, X("WillOWisp"), 202), Material(32, 100), Item(10, 100));
				Pen("ShinyMiniGolem", X("ShinyMiniGolem"), 5);
				Drops(ShinyMiniGolem(null, X("ShinyMiniGolem")), Material(37, 100), Item(41, 100));
				Drops(SkeletonLancer(null, X("SkeletonLancer"), 203), Material(3, 100), Material(2, 50));
				Drops(SkeletonSoldier(null, X("SkeletonSoldier"), 204), Material(2, 100), Item(46, 50));
				WickedIncubator incubator = WickedIncubator(null, X("WickedIncubator"), 205);
				Drops(incubator, Material(19, 100), Material(36, 100));
				Drops(incubator.LittleSkeleton.GetComponent<LittleSkeleton>(), Material(3, 100), Material(1, 50));
			}
		}

		/// <summary>Two walls a unit high and wide, that far either side of the kind's place x.</summary>
		static void Pen(string kind, float x, float half)
		{
			Ground(kind + "WallLeft", null, x - half - 1, x - half, GroundTop, GroundTop + 1);
			Ground(kind + "WallRight", null, x + half, x + half + 1, GroundTop, GroundTop + 1);
		}

		/// <summary>A material or a consumable that a dead enemy drops, with its chance in percent.</summary>
		static (GameObject, int) Material(int id, int chance) { return (DropPrefab("DropMaterial" + id, id, true), chance); }
		static (GameObject, int) Item(int id, int chance) { return (DropPrefab("DropItem" + id, id, false), chance); }

		/// <summary>The enemy's own drops (its Items and ItemsDropPerc) in place of the shared ones.</summary>
		static void Drops(Component enemy, params (GameObject Drop, int Chance)[] drops)
		{
			Set(enemy, "Items", Array.ConvertAll(drops, d => d.Drop));
			Set(enemy, "ItemsDropPerc", new List<int>(Array.ConvertAll(drops, d => d.Chance)));
		}

		// ---- Prefabs (public: the bosses reuse them) ----

		/// <summary>The soul that flies to the player and adds its value to his souls.</summary>
		public static GameObject SoulPrefab()
		{
			GameObject go = Build.Prefab("Soul");
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("Soul");
			CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
			circle.isTrigger = true;
			circle.radius = 0.2f;
			go.AddComponent<AudioSource>().clip = new AudioClip("SoulTaken");
			go.AddComponent<Soul>();
			return go;
		}

		/// <summary>The enemy's spirit that rises and fades when it dies.</summary>
		public static GameObject SpiritPrefab()
		{
			GameObject go = Build.Prefab("EnemySpirit");
			go.AddComponent<SpriteRenderer>().sprite = new Sprite("EnemySpirit");
			go.AddComponent<EnemySpirit>();
			return go;
		}

		/// <summary>The blood spray that its hit sets going away from the attacker.</summary>
		public static GameObject BloodPrefab()
		{
			GameObject go = Build.Prefab("Blood");
			go.AddComponent<ParticleSystem>().startLifetime = 0.5f;
			go.AddComponent<Blood>();
			return go;
		}

		/// <summary>A burst of particles that removes itself after one particle lifetime.</summary>
		public static GameObject ParticlesPrefab(string name)
		{
			GameObject go = Build.Prefab(name);
			go.AddComponent<ParticleSystem>().startLifetime = 0.5f;
			go.AddComponent<Particles>();
			return go;
		}

		/// <summary>An item that jumps out of a dead enemy and is picked up when the player stands on it.
		/// It lies on the Items layer, which (the project's layer matrix) passes through the player's
		/// and the enemies' bodies, so that a drop flying to the player does not shove him.</summary>
		public static GameObject DropPrefab(string name, int itemID, bool material)
		{
			int items = LayerMask.NameToLayer("Items");
			Physics2D.IgnoreLayerCollision(items, 0);
			Physics2D.IgnoreLayerCollision(items, LayerMask.NameToLayer("Enemy"));
			GameObject go = Build.Prefab(name);
			go.layer = items;
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<Rigidbody2D>().gravityScale = 2;
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
			Build.Picture("Light", go.transform).gameObject.SetActive(false);
			ItemsDrop drop = go.AddComponent<ItemsDrop>();
			drop.ConsumableItem = !material;
			drop.MaterialItem = material;
			drop.ItemID = itemID;
			drop.TextColor = new Color32(255, 255, 255, 255);
			return go;
		}

		/// <summary>A thrown or spat attack: a body that flies, a box that hurts on the EnemyAttack tag.</summary>
		static GameObject Missile(string name, bool solid)
		{
			GameObject go = Build.Prefab(name);
			go.tag = "EnemyAttack";
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<Rigidbody2D>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.3f, 0.3f);
			box.isTrigger = !solid;
			go.AddComponent<EnemyDMG>();
			return go;
		}

		/// <summary>The prefabs every enemy of a level shares, made once per level.</summary>
		class EnemyKit
		{
			public GameObject DMGBanner, Soul, EnemySpirit, HitEffect, Blood, Flesh, Fire, Bones, Rock, Smoke, Defend;
			public GameObject[] Items;
		}
		static EnemyKit kit;

		static EnemyKit Kit()
		{
			if (kit != null && kit.Soul != null) return kit;
			kit = new EnemyKit
			{
				DMGBanner = DamageBanner(),
				Soul = SoulPrefab(),
				EnemySpirit = SpiritPrefab(),
				HitEffect = Effect("EnemyHitEffect"),
				Blood = BloodPrefab(),
				Flesh = ParticlesPrefab("Flesh"),
				Fire = ParticlesPrefab("FireHit"),
				Bones = ParticlesPrefab("Bones"),
				Rock = ParticlesPrefab("Rock"),
				Smoke = Effect("EnemySmoke"),
				Defend = Effect("EnemyDefendParticles"),
				Items = new[] { DropPrefab("DropItem1", 1, false), DropPrefab("DropMaterial1", 1, true) },
			};
			return kit;
		}

		/// <summary>One enemy as the scenes hold them: a body standing at its feet (scale x 1 faces
		/// left), its sensors (Ground and Wall ahead, BGround and BWall behind), Foot and Center, the
		/// Warning flash, the EnemyAttack box (off until its clip swings it, with a body of its own),
		/// poison and burn effects, the HP bar (HUD/BarBG/HPBar), and the Inspector fields the script
		/// has, set by name.</summary>
		public static T Enemy<T>(string name, int id, Transform parent, float x, float y, float width, float height, bool flying = false, bool prefab = false, int hp = 600) where T : MonoBehaviour
		{
			EnemyKit k = Kit();
			GameObject go = parent == null && prefab ? Build.Prefab(name) : Build.Obj(name, parent, x, y);
			go.tag = "Enemy";
			go.layer = LayerMask.NameToLayer("Enemy");
			Transform t = go.transform;
			go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<Animator>().Play(name + "Idle");
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.gravityScale = flying ? 0 : 3;
			body.freezeRotation = true;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.offset = new Vector2(0, flying ? 0 : height / 2);
			go.AddComponent<AudioSource>();
			go.AddComponent<AudioDistance>().EveryFrame = false;

			float mid = flying ? 0 : height / 2;
			Build.Obj("Ground", t, -width / 2 - 0.1f, -0.05f);
			Build.Obj("BGround", t, width / 2 + 0.1f, -0.05f);
			Build.Obj("Wall", t, -width / 2 - 0.15f, mid);
			Build.Obj("BWall", t, width / 2 + 0.15f, mid);
			Build.Obj("Foot", t, 0, flying ? -height / 2 : 0);
			Build.Obj("Center", t, 0, mid);
			Build.Picture("Warning", t, 1, 0, height + 0.3f).gameObject.SetActive(false);
			GameObject attack = Build.Obj("EnemyAttack", t);
			attack.tag = "EnemyAttack";
			attack.AddComponent<AudioSource>();
			attack.AddComponent<EnemyDMG>();
			HitBox(attack, new Vector2(-width / 2 - 0.5f, mid), new Vector2(1.2f, height), false);
			OwnBody(attack);
			Build.Picture("PoisonEffect", t, 1, 0, mid).gameObject.SetActive(false);
			Build.Picture("BurnEffect", t, 1, 0, mid).gameObject.SetActive(false);
			GameObject hud = Build.Obj("HUD", t, 0, (flying ? height / 2 : height) + 0.4f);
			GameObject bar = Build.Picture("BarBG", hud.transform).gameObject;
			Build.Picture("HPBar", bar.transform);
			bar.AddComponent<EnemyHUD>();

			T enemy = go.AddComponent<T>();
			Set(enemy, "ID", id);
			Set(enemy, "HP", hp);
			Set(enemy, "DMGBanner", k.DMGBanner);
			Set(enemy, "Soul", k.Soul);
			Set(enemy, "EnemySpirit", k.EnemySpirit);
			Set(enemy, "HitEffect", k.HitEffect);
			Set(enemy, "Blood", k.Blood);
			Set(enemy, "Flesh", k.Flesh);
			Set(enemy, "Fire", k.Fire);
			Set(enemy, "Bones", k.Bones);
			Set(enemy, "Rock", k.Rock);
			Set(enemy, "JumpSmoke", k.Smoke);
			Set(enemy, "RunningSmoke", k.Smoke);
			Set(enemy, "DefendParticleEffect", k.Defend);
			Set(enemy, "Items", k.Items);
			Set(enemy, "ItemsDropPerc", new List<int> { 30, 50 });
			Set(enemy, "Sounds", Build.Clips(name + "Sound", 10));
			Set(enemy, "Spirits", 100);
			return enemy;
		}

		/// <summary>A kinematic body of its own, so that a sensing trigger or the attack box under an
		/// enemy tells only its own script what enters it, not the enemy's (which would take the
		/// player's hit twice).</summary>
		static void OwnBody(GameObject go)
		{
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0;
		}

		/// <summary>Sets the Inspector field of that name, when the script has one.</summary>
		static void Set(object script, string field, object value)
		{
			FieldInfo f = script.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) f.SetValue(script, value);
		}

		/// <summary>The enemy's ID in GameData.Enemys (1-based, one per enemy of the game).</summary>
		public static int EnemyID(MonoBehaviour enemy)
		{
			return (int)enemy.GetType().GetField("ID").GetValue(enemy);
		}

		// ---- The kinds' controllers ----

		/// <summary>The controller's part that the fighting kinds share, under the kind's own state
		/// names: {kind}Idle (the entry), {kind}Move on the Move bool when the kind walks, {kind}Stun when
		/// its code plays one (the clip ends the stun and goes back to idle), and {kind}Death with the
		/// death clip's events (the first at its start, the last at its end: long enough for the body
		/// that its death push throws to come to rest), left for idle when a respawn clears the Death
		/// bool.</summary>
		static RuntimeAnimatorController Clips(Component enemy, bool walks, bool stuns, params string[] death)
		{
			string kind = enemy.GetType().Name;
			RuntimeAnimatorController c = new RuntimeAnimatorController();
			c.State(kind + "Idle", 1, true);
			if (walks)
			{
				c[kind + "Idle"].When("Move", true, kind + "Move");
				c.State(kind + "Move", 0.6f, true).When("Move", false, kind + "Idle");
			}
			if (stuns) c.State(kind + "Stun", 0.5f).Event(0.5f, "EndStun").Then(kind + "Idle");
			AnimatorState dying = c.State(kind + "Death", 1.5f).When("Death", false, kind + "Idle");
			for (int i = 0; i < death.Length; i++)
				dying.Event(death.Length == 1 ? 0.05f : 0.05f + 1.45f * i / (death.Length - 1), death[i]);
			enemy.GetComponent<Animator>().runtimeAnimatorController = c;
			return c;
		}

		/// <summary>A state that the bool leads to from idle and walking.</summary>
		static AnimatorState From(RuntimeAnimatorController c, string kind, string parameter, AnimatorState state)
		{
			c[kind + "Idle"].When(parameter, true, state.name);
			if (c[kind + "Move"] != null) c[kind + "Move"].When(parameter, true, state.name);
			return state;
		}

		/// <summary>An attack that its bool starts: the clip ends with EndAttack, which clears the bool
		/// and so leads back to idle.</summary>
		static AnimatorState Attack(RuntimeAnimatorController c, string kind, string parameter, string name, float length)
		{
			return From(c, kind, parameter, c.State(name, length).Event(length, "EndAttack").When(parameter, false, kind + "Idle"));
		}

		/// <summary>The jump that the code plays: the clip rises into the fall, which lasts while the
		/// Fall bool holds, and the landing ends the jump.</summary>
		static void Jumps(RuntimeAnimatorController c, string kind)
		{
			c.State(kind + "Jump", 0.3f).Then(kind + "Fall");
			c.State(kind + "Fall", 0.3f, true).When("Fall", false, kind + "Land");
			c.State(kind + "Land", 0.2f).Event(0.1f, "EndJump").Then(kind + "Idle");
		}

		/// <summary>A bird that sits until the Fly bool sends it off.</summary>
		static RuntimeAnimatorController Perch(string kind)
		{
			RuntimeAnimatorController c = new RuntimeAnimatorController();
			c.State(kind + "Idle", 1, true).When("Fly", true, kind + "Fly");
			c.State(kind + "Fly", 0.4f, true);
			return c;
		}

		// ---- The kinds ----

		public static Zombie Zombie(Transform parent, float x, int id)
		{
			Zombie z = Enemy<Zombie>("Zombie", id, parent, x, GroundTop, 0.8f, 1.6f);
			Build.Obj("Puke", z.transform, -0.5f, 1.3f);
			GameObject puke = Missile("ZombiePuke", true);
			ZombiePuke p = puke.AddComponent<ZombiePuke>();
			p.ParticlesEffect = ParticlesPrefab("PukeParticles");
			GameObject remain = Build.Prefab("ZombiePukeRemain");
			BoxCollider2D box = remain.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1, 0.2f);
			remain.AddComponent<ZombiePukeRemain>();
			p.PukeRemains = remain;
			z.Puke = puke;
			z.Spirits = 120;
			RuntimeAnimatorController c = Clips(z, true, true, "ApplyDeathForce", "SpawnSpiritAndSoul", "Death");
			c.State("ZombieHang", 1, true);
			Attack(c, "Zombie", "Attack", "ZombieAttack", 0.8f).Box("EnemyAttack", 0.3f, 0.5f);
			Attack(c, "Zombie", "Attack2", "ZombieAttack2", 0.8f).Event(0.1f, "StopVelocityX").Event(0.4f, "PukeSpawn");
			return z;
		}

		public static GameObject BoneBulletPrefab()
		{
			GameObject go = Missile("BoneBullet", true);
			go.AddComponent<AudioSource>().clip = new AudioClip("BoneBreak");
			go.AddComponent<BoneBullet>().ParticlesEffect = ParticlesPrefab("BoneParticles");
			return go;
		}

		public static DeformedZombie DeformedZombie(Transform parent, float x, int id)
		{
			DeformedZombie dz = Enemy<DeformedZombie>("DeformedZombie", id, parent, x, GroundTop, 1, 2);
			dz.transform.Find("Foot").gameObject.AddComponent<AudioSource>();
			RuntimeAnimatorController c = Clips(dz, true, true, "ApplyDeathForce", "SpawnSpiritAndSoul", "Death");
			// Each swing but the last of a burst starts the clip again (ContinueAttack).
			Attack(c, "DeformedZombie", "Attack1", "DeformedZombieAttack", 0.6f).Event(0.05f, "PlayEnemyAudio", 5).Event(0.1f, "StartSpeedAttack", 1)
				.Event(0.1f, "StartJump", 200).Event(0.15f, "PlayAttackAudio", 4).Box("EnemyAttack", 0.15f, 0.35f).Event(0.35f, "StopSpeedAttack").Event(0.55f, "ContinueAttack");
			return dz;
		}

		public static CarrionFeeder CarrionFeeder(Transform parent, float x, int id)
		{
			CarrionFeeder feeder = Enemy<CarrionFeeder>("CarrionFeeder", id, parent, x, GroundTop, 1.4f, 1);
			RuntimeAnimatorController c = Clips(feeder, true, false, "ApplyDeathForce", "SpawnSpiritAndSoul", "Death");
			// A lunge into a wall stuns it for four rounds of its stun clip.
			c.State("CarrionFeederStun", 0.4f, true).Event(0.4f, "CountStunCycle");
			Attack(c, "CarrionFeeder", "Attack1", "CarrionFeederAttack1", 0.6f).Event(0.15f, "StartSpeedAttack", 1f).Event(0.2f, "PlayAttackAudio", 4)
				.Box("EnemyAttack", 0.2f, 0.4f).Event(0.35f, "StopSpeedAttack");
			Attack(c, "CarrionFeeder", "Attack2", "CarrionFeederAttack2", 0.8f).Event(0.1f, "StartJump", 200).Event(0.1f, "StartSpeedAttack", 2f)
				.Event(0.1f, "PlayAttackAudio", 4).Box("EnemyAttack", 0.1f, 0.6f).Event(0.6f, "StopSpeedAttack");
			return feeder;
		}

		public static IronHead IronHead(Transform parent, float x, int id)
		{
			IronHead head = Enemy<IronHead>("IronHead", id, parent, x, GroundTop, 1, 1.8f);
			// It comes down on the player's place: its box strikes there, under it.
			head.transform.Find("EnemyAttack").GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.9f);
			RuntimeAnimatorController c = Clips(head, false, true, "SpawnSpiritAndSoul", "Death");
			// It leaps at the player and strikes where it lands (the Ground bool).
			c["IronHeadIdle"].When("Attack1", true, "IronHeadAttack");
			c.State("IronHeadAttack", 0.5f).Event(0, "FlipX").Event(0.05f, "PlayAttackAudio", 4).Event(0.05f, "StartSpeedAttack", 1)
				.Event(0.05f, "StartJump", 600).Event(0.05f, "SpawnJumpSmoke").Event(0.3f, "StopSpeedAttack").When("Ground", true, "IronHeadLand");
			c.State("IronHeadLand", 0.5f).Event(0, "StopSpeedAttack").Box("EnemyAttack", 0, 0.2f).Event(0.5f, "EndAttack").When("Attack1", false, "IronHeadIdle");
			return head;
		}

		public static LittleSkeleton LittleSkeleton(Transform parent, float x, bool prefab = false)
		{
			LittleSkeleton skeleton = Enemy<LittleSkeleton>("LittleSkeleton", 0, parent, x, GroundTop, 0.6f, 1, false, prefab, 300);
			RuntimeAnimatorController c = Clips(skeleton, true, true, "SpawnSpiritAndSoul", "Death");
			Attack(c, "LittleSkeleton", "Attack", "LittleSkeletonAttack", 0.6f).Event(0.15f, "PlayAttackAudio", 4).Event(0.15f, "StartSpeedAttack", 1)
				.Box("EnemyAttack", 0.2f, 0.4f).Event(0.4f, "StopSpeedAttack");
			return skeleton;
		}

		public static PaleBawig PaleBawig(Transform parent, float x, int id)
		{
			PaleBawig bawig = Enemy<PaleBawig>("PaleBawig", id, parent, x, GroundTop + 1.5f, 1, 1, true);
			Build.Obj("PukePoint", bawig.transform, 0.3f, -0.3f);
			GameObject puke = Missile("PaleBawigPuke", true);
			puke.AddComponent<PaleBawigPuke>().ParticlesEffect = ParticlesPrefab("BawigPukeParticles");
			// Its spit blinds: each hit builds up blindness toward the hero's resistance (1000).
			puke.GetComponent<EnemyDMG>().BlindDMG = 350;
			bawig.BawigPuke = puke;
			bawig.transform.Find("Foot").gameObject.AddComponent<AudioSource>();
			RuntimeAnimatorController c = Clips(bawig, false, true, "ApplyDeathForce");
			Attack(c, "PaleBawig", "Attack1", "PaleBawigAttack", 0.8f).Event(0.1f, "PlayAttackAudio", 4).Event(0.3f, "SpawnPuke")
				.Event(0.3f, "StartSpeedAttack", 1).Event(0.4f, "StopSpeedAttack");
			// It falls dead and gives up its soul on the ground.
			c["PaleBawigDeath"].When("Ground", true, "PaleBawigDeathGround");
			c.State("PaleBawigDeathGround", 0.6f).Event(0.3f, "SpawnSpiritAndSoul").Event(0.6f, "Death").When("Death", false, "PaleBawigIdle");
			return bawig;
		}

		public static ShinyMiniGolem ShinyMiniGolem(Transform parent, float x)
		{
			ShinyMiniGolem golem = Enemy<ShinyMiniGolem>("ShinyMiniGolem", 0, parent, x, GroundTop, 0.8f, 0.8f, false, false, 40);
			Clips(golem, true, false, "SpawnSpiritAndSoul", "Death")["ShinyMiniGolemMove"].Event(0.15f, "SpawnRunningSmoke").Event(0.45f, "SpawnRunningSmoke");
			return golem;
		}

		public static SkeletonLancer SkeletonLancer(Transform parent, float x, int id)
		{
			SkeletonLancer lancer = Enemy<SkeletonLancer>("SkeletonLancer", id, parent, x, GroundTop, 0.8f, 1.8f);
			Build.Obj("Evade", lancer.transform, 1.5f, -0.05f);
			RuntimeAnimatorController c = Clips(lancer, true, true, "ApplyDeathForce", "SpawnSpiritAndSoul", "Death");
			Attack(c, "SkeletonLancer", "Attack1", "SkeletonLancerAttack", 0.8f).Event(0.2f, "PlayAttackAudio", 4).Event(0.2f, "StartSpeedAttack", 1)
				.Box("EnemyAttack", 0.25f, 0.5f).Event(0.5f, "StopSpeedAttack");
			// It hops back from the fourth blow.
			Attack(c, "SkeletonLancer", "Evade", "SkeletonLancerEvade", 0.5f).Event(0.05f, "StartSpeedAttack", -2).Event(0.05f, "StartJump", 300).Event(0.4f, "StopSpeedAttack");
			Jumps(c, "SkeletonLancer");
			return lancer;
		}

		public static SkeletonSoldier SkeletonSoldier(Transform parent, float x, int id)
		{
			SkeletonSoldier soldier = Enemy<SkeletonSoldier>("SkeletonSoldier", id, parent, x, GroundTop, 0.8f, 1.8f);
			RuntimeAnimatorController c = Clips(soldier, true, true, "ApplyDeathForce", "SpawnSpiritAndSoul", "Death");
			for (int i = 1; i <= 2; i++)
				Attack(c, "SkeletonSoldier", "Attack" + i, "SkeletonSoldierAttack" + i, 0.7f).Event(0.15f, "PlayAttackAudio", 4).Event(0.2f, "StartSpeedAttack", i)
					.Box("EnemyAttack", 0.25f, 0.45f).Event(0.45f, "StopSpeedAttack");
			Jumps(c, "SkeletonSoldier");
			// Its shield holds while the Defend bool does; a blow on it plays DefendHit.
			From(c, "SkeletonSoldier", "Defend", c.State("SkeletonSoldierDefend", 0.5f, true))
				.When("DefendHit", true, "SkeletonSoldierDefendHit").When("Defend", false, "SkeletonSoldierIdle");
			c.State("SkeletonSoldierDefendHit", 0.4f).Event(0, "Immortal").Event(0.05f, "SpawnDefendParticles").Event(0.4f, "ResetDefendHit")
				.When("DefendHit", false, "SkeletonSoldierDefend");
			return soldier;
		}

		public static Slime Slime(Transform parent, float x, int id)
		{
			Slime slime = Enemy<Slime>("Slime", id, parent, x, GroundTop, 0.8f, 0.6f);
			Build.Picture("Body", slime.transform, 1, 0, 0.3f);
			// Its blows poison: each builds up poison toward the hero's resistance (1000).
			slime.transform.Find("EnemyAttack").GetComponent<EnemyDMG>().PoisonDMG = 250;
			RuntimeAnimatorController c = Clips(slime, false, true, "SpawnSpiritAndSoul", "Death");
			c.State("SlimeAttack", 0.8f).Event(0.1f, "StopVelocityX").Event(0.2f, "PlayAttackAudio", 4).Event(0.3f, "HideWarning")
				.Box("EnemyAttack", 0.3f, 0.5f).Event(0.8f, "EndAttack").Then("SlimeIdle");
			return slime;
		}

		public static WickedIncubator WickedIncubator(Transform parent, float x, int id)
		{
			WickedIncubator incubator = Enemy<WickedIncubator>("WickedIncubator", id, parent, x, GroundTop, 1.5f, 2);
			GameObject area = Build.Obj("ActiveArea", incubator.transform, 0, 1);
			area.AddComponent<AudioSource>();
			HitBox(area, Vector2.zero, new Vector2(12, 4), true);
			OwnBody(area);
			area.AddComponent<WIActiveArea>();
			Build.Obj("SpawnPos", incubator.transform, -1, 0.5f);
			incubator.LittleSkeleton = LittleSkeleton(null, 0, true).gameObject;
			RuntimeAnimatorController c = Clips(incubator, false, false, "SpawnSpiritAndSoul", "Death");
			Attack(c, "WickedIncubator", "Attack", "WickedIncubatorAttack", 0.8f).Event(0.1f, "FlipX").Event(0.3f, "PlayAttackAudio", 4).Event(0.4f, "SpawnLittleSkeleton");
			return incubator;
		}

		public static WillOWisp WillOWisp(Transform parent, float x, int id)
		{
			WillOWisp wisp = Enemy<WillOWisp>("WillOWisp", id, parent, x, GroundTop + 1.5f, 0.8f, 0.8f, true, false, 200);
			// The wisp burns on touch: its fire box is always on, and one touch sets the hero alight.
			AlwaysOnAttack(wisp, 0.8f);
			wisp.transform.Find("EnemyAttack").GetComponent<EnemyDMG>().BurnDMG = 1000;
			Build.Picture("Eye", wisp.transform);
			// The touch that bursts it reaches as far as its fire, so that it bursts as it burns.
			GameObject touch = Build.Obj("CollisionDeath", wisp.transform);
			HitBox(touch, Vector2.zero, new Vector2(0.9f, 0.9f), true);
			touch.AddComponent<EnemyCollisionDeath>();
			OwnBody(touch);
			Clips(wisp, false, false, "SpawnSpiritAndSoul", "Death");
			return wisp;
		}

		public static Fly Fly(Transform parent, float x, int id)
		{
			Fly fly = Enemy<Fly>("Fly", id, parent, x, GroundTop + 1.5f, 0.5f, 0.5f, true, false, 400);
			// It stings with its whole body, on while it flies.
			AlwaysOnAttack(fly, 0.5f);
			// Its flying clip flickers its body and sting (AttackActive); the Stun and Death bools lead
			// to their clips.
			RuntimeAnimatorController c = Clips(fly, false, true, "SpawnSpiritAndSoul", "SpawnDrops");
			c["FlyIdle"].Event(0.25f, "AttackActive").Event(0.5f, "AttackActive").Event(0.75f, "AttackActive").Event(1, "AttackActive")
				.When("Death", true, "FlyDeath").When("Stun", true, "FlyStun");
			return fly;
		}

		/// <summary>An attack box the size of the body that is always on.</summary>
		static void AlwaysOnAttack(Component enemy, float size)
		{
			BoxCollider2D box = enemy.transform.Find("EnemyAttack").GetComponent<BoxCollider2D>();
			box.offset = Vector2.zero;
			box.size = new Vector2(size, size);
			box.enabled = true;
		}

		public static MadSack MadSack(Transform parent, float x, int id)
		{
			MadSack sack = Enemy<MadSack>("MadSack", id, parent, x, GroundTop, 1, 1.4f);
			RuntimeAnimatorController c = Clips(sack, true, true, "ApplyDeathForce", "SpawnSpiritAndSoul", "Death");
			for (int i = 1; i <= 2; i++)
				Attack(c, "MadSack", "Attack" + i, "MadSackAttack" + i, 0.6f + 0.2f * i).Event(0.15f, "PlayAttackAudio", 4).Event(0.2f, "StartSpeedAttack", i)
					.Box("EnemyAttack", 0.25f, 0.45f).Event(0.45f, "StopSpeedAttack");
			// Low on HP it laughs, then bursts (Explosion) with its attack box on.
			From(c, "MadSack", "Laugh", c.State("MadSackLaugh", 1)).Then("MadSackAttack3");
			// The burst plays no death clip (Remove), so it gives up the sack's soul and drops itself.
			c.State("MadSackAttack3", 0.8f).Box("EnemyAttack", 0.4f, 0.6f).Event(0.45f, "Explosion").Event(0.6f, "SpawnSpiritAndSoul");
			return sack;
		}

		/// <summary>A hanging Zombie that the trap's trigger wakes.</summary>
		public static ZombieTrap ZombieTrap(Transform parent, float x, int id)
		{
			GameObject hook = Build.Obj("ZombieHook", parent, x, GroundTop + 4);
			Zombie z = Zombie(hook.transform, 0, id);
			z.ZombieTrap = true;
			z.transform.localPosition = Vector3.zero;
			GameObject trigger = Build.Obj("ZombieTrap", parent, x + 3, GroundTop + 1.5f);
			HitBox(trigger, Vector2.zero, new Vector2(1, 3), true);
			ZombieTrap trap = trigger.AddComponent<ZombieTrap>();
			trap.Zombie = z.gameObject;
			return trap;
		}

		/// <summary>The camera's view edges that birds fly out of (BG/Min and BG/Max).</summary>
		static void ViewEdges()
		{
			Transform cam = Camera.main.transform;
			if (cam.Find("BG") != null) return;
			GameObject bg = Build.Obj("BG", cam);
			Build.Obj("Min", bg.transform, -9, 0);
			Build.Obj("Max", bg.transform, 9, 0);
		}

		public static Bats Bats(Transform parent, float x, float y, int count)
		{
			ViewEdges();
			GameObject go = Build.Obj("Bats", parent, x, y);
			go.AddComponent<AudioSource>();
			Transform[] bats = new Transform[count];
			for (int i = 0; i < count; i++)
			{
				bats[i] = Build.Picture("Bat" + i, go.transform, 1, i * 0.4f, (i % 2) * 0.3f).transform;
				bats[i].gameObject.AddComponent<Animator>().runtimeAnimatorController = Perch("Bat");
			}
			Bats b = go.AddComponent<Bats>();
			b.ka = bats;
			return b;
		}

		public static Crow Crow(Transform parent, float x, float y)
		{
			ViewEdges();
			GameObject go = Build.Picture("Crow", parent, 1, x, y).gameObject;
			go.AddComponent<AudioSource>();
			go.AddComponent<Animator>().runtimeAnimatorController = Perch("Crow");
			return go.AddComponent<Crow>();
		}

		public static BawigCocoonLoot BawigCocoon(Transform parent, float x)
		{
			EnemyKit k = Kit();
			GameObject go = Build.Obj("BawigCocoon", parent, x, GroundTop);
			Build.Picture("Cocoon", go.transform, 1, 0, 1.2f);
			HitBox(go, new Vector2(0, 1.2f), new Vector2(0.8f, 1.2f), true);
			go.AddComponent<AudioSource>();
			BawigCocoonLoot loot = go.AddComponent<BawigCocoonLoot>();
			loot.Items = k.Items;
			loot.ItemsDropPerc = new List<int> { 30, 50 };
			loot.Explosion = Effect("CocoonExplosion");
			loot.Flesh = k.Flesh;
			loot.Sounds = Build.Clips("CocoonHit", 2);
			return loot;
		}
	}
}
