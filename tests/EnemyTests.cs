using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EnemyTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}
		static int[] Banners() { return UnityEngine.Object.FindObjectsOfType<Damage>().Select(d => d.DMG).ToArray(); }

		internal static void Reach(Session s, Component enemy)
		{
			float dx = 9;
			for (int i = 0; i < 100 && Math.Abs(dx) > 1.1f; i++)
			{
				dx = enemy.transform.position.x - Player.transform.position.x;
				// A flyer right over him: he steps off first, as his blow reaches ahead of him.
				if (Math.Abs(dx) >= 0.3f) s.Do((dx < 0 ? "hold LeftArrow" : "hold RightArrow") + " 0.03");
				else { s.Do((dx < 0 ? "hold RightArrow" : "hold LeftArrow") + " 0.1"); dx = 9; }
			}
		}

		/// <summary>The player walks up to the enemy, turns to it and strikes (A); his attack clip
		/// swings his attack box.</summary>
		static void Swing(Session s, Component enemy)
		{
			Reach(s, enemy);
			s.Do("press A", "wait 0.5");
		}

		[Fact]
		public void TheZombieComesForTheHeroHitsHimAndFallsToHisBlowsLeavingItsSoul()
		{
			Session s = new Session().ToLevel();
			Zombie z = Session.Find<Zombie>("Zombie");
			Assert.Equal(Scenes.ZombieX, z.transform.position.x, 2);
			s.Do("hold LeftArrow 6.5");
			Assert.True(z.transform.position.x > Scenes.ZombieX);	// it comes for the player
			Assert.Equal(-1, z.transform.localScale.x);	// facing right, toward him
			s.Do("hold RightArrow 2.5", "wait 3");	// out of its range: back to its place
			Assert.InRange(z.transform.position.x, Scenes.ZombieX - 1.5f, Scenes.ZombieX + 1.5f);
			s.Do("hold LeftArrow 2.5");
			Reach(s, z);
			s.Do("wait 3");
			Assert.True(Data.PlayerCurrHP < 500);	// its blows or its puke
			Assert.Contains("HPText: \"" + Data.PlayerCurrHP + "/500\"", s.Show());

			int souls = Data.CurrSoulCount, deaths = Data.ZombieDeathCount, hits = 0;
			for (int i = 0; i < 40 && z.HP > 0; i++)
			{
				int hp = z.HP;
				Swing(s, z);
				if (z.HP == hp) continue;
				Assert.Contains(hp - z.HP, Banners());	// the damage numbers of the blow
				hits++;
			}
			Assert.True(hits > 3 && z.HP <= 0);
			Assert.True(z.GetComponent<Animator>().GetBool("Death"));
			Assert.True(Data.Enemys[0]);
			Assert.Equal(deaths + 1, Data.ZombieDeathCount);
			s.Do("wait 2");	// the death clip gives up its soul, which flies to the player
			Assert.Equal(0, z.GetComponent<Rigidbody2D>().velocity.x);	// its death push came to rest on the ground
			Assert.Equal(souls + 120, Data.CurrSoulCount);
			Assert.Contains("SoulText: \"" + (souls + 120) + "\"", s.Show());
			s.NoErrors();
		}


		/// <summary>A save (as GlobalVar writes it) that stands the player in the kind's area, dx from
		/// it, then Continue from the main menu; the seed is set before the level loads.</summary>
		internal static Session Near(string kind, float dx, int seed = 1)
		{
			Session s = new Session();
			(int area, float x) = Scenes.EnemyPlaces[kind];
			Directory.CreateDirectory(s.Data);
			File.WriteAllText(Path.Combine(s.Data, "SaveDemo1.GameData"), JsonUtility.ToJson(new GameData { SceneName = Scenes.LevelChain[area], PlayerPosX = x + dx }));
			s.ToMainMenu();
			UnityEngine.Random.InitState(seed);
			s.Do("press A");
			for (int i = 0; i < 40 && Engine.SceneName != Scenes.LevelChain[area]; i++) s.Do("wait 0.1");
			return s.Do("wait 0.1");
		}

		/// <summary>Each kind that areas 1 and 2 hold, met where it stands with the player 3 units to
		/// its left (a LittleSkeleton as its incubator hatches it): it fights him (a blow reaches him
		/// when he walks up to it), or flees (the golem) or opens its spawning area (the incubator); it
		/// takes the damage the code works out from his ATK and its absorb, dies with its death marked in GameData, and drops its loot. The wisp is
		/// in EnemyRuleTests.</summary>
		[Theory]
		[InlineData("DeformedZombie")]
		[InlineData("CarrionFeeder")]
		[InlineData("IronHead")]
		[InlineData("LittleSkeleton")]
		[InlineData("PaleBawig")]
		[InlineData("ShinyMiniGolem")]
		[InlineData("SkeletonLancer")]
		[InlineData("SkeletonSoldier")]
		[InlineData("Slime")]
		[InlineData("WickedIncubator")]
		[InlineData("Fly")]
		[InlineData("MadSack")]
		public void EachKindInItsAreaFightsTheHeroTakesHisBlowDiesAndDrops(string kind)
		{
			string at = kind == "LittleSkeleton" ? "WickedIncubator" : kind, name = at == kind ? kind : kind + "(Clone)";
			Session s = Near(at, kind == "Fly" ? -5 : -3);
			for (int seed = 2; seed < 10 && GameObject.Find(at) == null; seed++) s = Near(at, -3, seed);	// the golem shows itself on 40 starts in 100
			for (int i = 0; i < 20 && GameObject.Find(name) == null; i++) s.Do("wait 0.5");
			MonoBehaviour e = (MonoBehaviour)GameObject.Find(name).GetComponent(kind);
			float x = e.transform.position.x;
			int held = Data.ItemQuantity.Sum() + Data.MaterialQuantity.Sum();
			s.Do("wait 1");
			if (kind == "ShinyMiniGolem") Assert.True(e.transform.position.x > x + 2);
			else if (kind == "WickedIncubator") Assert.True(e.GetComponentInChildren<WIActiveArea>().Active);
			else
			{
				for (int i = 0; i < 20 && Data.PlayerCurrHP == 500; i++) { Reach(s, e); s.Do("wait 0.2"); }
				Assert.True(Data.PlayerCurrHP < 500);
			}

			Data.PlayerCriticChance = 0;
			Data.EquipStunChance = 0;
			Data.PlayerMaxHP = Data.PlayerCurrHP = 100000;	// the hero outlasts the fight
			int hp = Field<int>(e, "HP");
			for (int i = 0; i < 10 && hp > 0 && Field<int>(e, "HP") == hp; i++) Swing(s, e);	// he may be stunned as he strikes
			int hit = (int)(120 - 120 * Field<float>(e, "DMGAbsorb") / 100);
			// One blow; the fly may burst first on touching the hero.
			if (kind != "Fly")
			{
				Assert.Contains(hit, Banners());
				Assert.Equal(0, (hp - Field<int>(e, "HP")) % hit);	// a blow or two
			}
			for (int i = 0; i < 30 && Field<int>(e, "HP") > 0; i++) Swing(s, e);
			s.Do("wait 0.1");
			Assert.True(e.GetComponent<Animator>().GetBool("Death"));
			if (e.GetType().GetField("ID") != null) Assert.True(Data.Enemys[Scenes.EnemyID(e) - 1]);
			else Assert.Equal(1, Field<int>(Data, kind + "DeathCount"));
			s.Do("wait 2");
			// Its sure drop lies there or is in his bag already.
			Assert.True(UnityEngine.Object.FindObjectsOfType<ItemsDrop>().Length + Data.ItemQuantity.Sum() + Data.MaterialQuantity.Sum() > held);
			s.NoErrors();
		}
	}
}
