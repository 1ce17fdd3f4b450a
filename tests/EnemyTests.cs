using System;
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

		static void Reach(Session s, Component enemy)
		{
			float dx = 9;
			for (int i = 0; i < 100 && Math.Abs(dx) > 1.1f; i++)
			{
				dx = enemy.transform.position.x - Player.transform.position.x;
				s.Do((dx < 0 ? "hold LeftArrow" : "hold RightArrow") + " 0.03");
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

		/// <summary>Each kind built as a scene holds it, 4 units left of the player: it senses him in its
		/// own way (turns to him, comes near, flees, opens its spawning area, attacks, or shows its HP
		/// bar when he is close), takes the damage the code works out from his ATK and its absorb, and
		/// dies with its death marked in GameData. The wisp is in EnemyRuleTests.</summary>
		[Theory]
		[InlineData("DeformedZombie", "faces")]
		[InlineData("CarrionFeeder", "faces")]
		[InlineData("IronHead", "bar")]
		[InlineData("LittleSkeleton", "faces")]
		[InlineData("PaleBawig", "nears")]
		[InlineData("ShinyMiniGolem", "flees")]
		[InlineData("SkeletonLancer", "faces")]
		[InlineData("SkeletonSoldier", "faces")]
		[InlineData("Slime", "attacks")]
		[InlineData("WickedIncubator", "area")]
		[InlineData("Fly", "nears")]
		[InlineData("MadSack", "faces")]
		public void EachKindSensesTheHeroTakesHisBlowAndDies(string kind, string sense)
		{
			Session s = new Session().ToLevel();
			Player.transform.position = new Vector3(-35, Scenes.GroundTop, -1);
			s.Do("wait 0.2");
			MethodInfo build = typeof(Scenes).GetMethod(kind);
			float x = kind == "Fly" ? -42 : -39;
			UnityEngine.Random.InitState(2);	// the golem shows itself on 40 starts in 100
			if (kind == "ShinyMiniGolem")
			{
				Scenes.Ground("WallL", null, -46, -45, Scenes.GroundTop, 2);	// where it turns back
				Scenes.Ground("WallR", null, -30, -29, Scenes.GroundTop, 2);
			}
			object[] args = build.GetParameters().Length == 3 ? new object[] { null, x, false } : new object[] { null, x };
			MonoBehaviour e = (MonoBehaviour)build.Invoke(null, args);
			s.Do("wait 1");
			if (sense == "faces") Assert.Equal(-1, e.transform.localScale.x);
			if (sense == "nears") Assert.True(e.transform.position.x > x + 1);
			if (sense == "flees") Assert.True(e.transform.position.x < -41);
			if (sense == "area") Assert.True(e.GetComponentInChildren<WIActiveArea>().Active);
			if (sense == "attacks")
			{
				Reach(s, e);
				Assert.Equal(kind + "Attack", e.GetComponent<Animator>().CurrentState);
			}
			if (sense == "bar") Assert.True(e.transform.Find("HUD/BarBG").gameObject.activeSelf);

			Data.PlayerCriticChance = 0;
			Data.EquipStunChance = 0;
			Data.PlayerMaxHP = Data.PlayerCurrHP = 100000;	// the hero outlasts the fight
			int hp = Field<int>(e, "HP");
			for (int i = 0; i < 10 && Field<int>(e, "HP") == hp; i++) Swing(s, e);	// he may be stunned as he strikes
			int hit = (int)(120 - 120 * Field<float>(e, "DMGAbsorb") / 100);
			// One blow; the fly may burst first on touching the hero.
			if (kind != "Fly")
			{
				Assert.Contains(hit, Banners());
				Assert.Equal(hp - hit, Field<int>(e, "HP"));
			}
			for (int i = 0; i < 30 && Field<int>(e, "HP") > 0; i++) Swing(s, e);
			s.Do("wait 0.1");
			Assert.True(e.GetComponent<Animator>().GetBool("Death"));
			if (e.GetType().GetField("ID") != null) Assert.True(Data.Enemys[Scenes.EnemyID(e) - 1]);
			else Assert.Equal(1, Field<int>(Data, kind + "DeathCount"));
			s.NoErrors();
		}
	}
}
