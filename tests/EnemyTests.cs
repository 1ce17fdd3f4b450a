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
		static BoxCollider2D Box(Component c, string child) { return c.transform.Find(child).GetComponent<BoxCollider2D>(); }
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

		/// <summary>The player walks up to the enemy and turns to it, then swings his attack box as the
		/// attack clip switches it on and off.</summary>
		static void Swing(Session s, Component enemy)
		{
			Reach(s, enemy);
			BoxCollider2D attack = Box(Player, "Attack");
			attack.enabled = true;
			s.Do("wait 0.05");
			attack.enabled = false;
			enemy.SendMessage("EndStun", SendMessageOptions.DontRequireReceiver);	// its stun clip ends
			s.Do("wait 0.05");
		}

		[Fact]
		public void TheZombieChasesHitsTheHeroTakesHisBlowsDiesAndLeavesASoul()
		{
			Session s = new Session().ToLevel();
			Zombie z = Session.Find<Zombie>("Zombie");
			Assert.Equal(Scenes.ZombieX, z.transform.position.x, 2);
			UnityEngine.Random.InitState(9);
			Player.transform.position = new Vector3(-20, Scenes.GroundTop, -1);
			s.Do("hold LeftArrow 0.05", "wait 0.5");
			Assert.True(z.transform.position.x > -30);	// it comes for the player
			Assert.True(z.GetComponent<Animator>().GetBool("Move"));
			Assert.Equal(-1, z.transform.localScale.x);	// facing right, toward him
			Player.transform.position = new Vector3(0, Scenes.GroundTop, -1);	// out of its range: back to its place
			s.Do("wait 3");
			Assert.InRange(z.transform.position.x, Scenes.ZombieX - 1.5f, Scenes.ZombieX + 1.5f);
			Player.transform.position = new Vector3(-25, Scenes.GroundTop, -1);
			s.Do("wait 5");
			Animator anim = z.GetComponent<Animator>();
			Assert.True(anim.GetBool("Attack") || anim.GetBool("Attack2"));
			Box(z, "EnemyAttack").enabled = true;	// the attack clip's swing
			s.Do("wait 0.1");
			Box(z, "EnemyAttack").enabled = false;
			z.EndAttack();
			Player.EndStun();	// the hero's Stun clip ends
			Assert.Equal(400, Data.PlayerCurrHP);	// DMG 100, no absorb in a new game
			Assert.Contains("HPText: \"400/500\"", s.Show());

			Data.PlayerCriticChance = 0;
			Data.EquipStunChance = 0;
			Swing(s, z);
			int hit = (int)(120 - 120 * 30f / 100);	// ATK 120, the Zombie's absorb 30
			Assert.Equal(600 - hit, z.HP);
			Assert.Contains(hit, Banners());
			int deaths = Data.ZombieDeathCount;
			for (int i = 0; i < 10 && z.HP > 0; i++) Swing(s, z);
			Assert.True(anim.GetBool("Death"));
			Assert.True(Data.Enemys[0]);
			Assert.Equal(deaths + 1, Data.ZombieDeathCount);

			int souls = Data.CurrSoulCount;
			z.Death();
			z.SpawnSpiritAndSoul();	// the death clip's events
			s.Do("wait 1.5");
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
			Data.PlayerCurrHP = 100000;	// the hero outlasts the fight
			int hp = Field<int>(e, "HP");
			Swing(s, e);
			int hit = (int)(120 - 120 * Field<float>(e, "DMGAbsorb") / 100);
			Assert.Contains(hit, Banners());
			// One blow each; the fly flickers its body box while it stings, so a swing may land twice
			// on it, and it bursts on touching the hero.
			if (kind != "Fly") Assert.Equal(hp - hit, Field<int>(e, "HP"));
			for (int i = 0; i < 30 && Field<int>(e, "HP") > 0; i++) Swing(s, e);
			s.Do("wait 0.1");
			Assert.True(e.GetComponent<Animator>().GetBool("Death"));
			if (e.GetType().GetField("ID") != null) Assert.True(Data.Enemys[Scenes.EnemyID(e) - 1]);
			else Assert.Equal(1, Field<int>(Data, kind + "DeathCount"));
			s.NoErrors();
		}
	}
}
