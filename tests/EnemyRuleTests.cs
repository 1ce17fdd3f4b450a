using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the fights rest on, on the first area's Zombie and the kinds the next areas hold.</summary>
	public class EnemyRuleTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }
		static Collider2D Attack { get { return Player.transform.Find("Attack").GetComponent<Collider2D>(); } }
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(o);
		}
		static void Put(Component c, float x, float y = Scenes.GroundTop) { c.transform.position = new Vector3(x, y, c.transform.position.z); }

		[Fact]
		public void CriticalAndPierceChancesComeFromTheStatsWithASeededRandom()
		{
			new Session().ToLevel();
			Zombie z = Session.Find<Zombie>("Zombie");
			z.HP = 1000000;
			Data.EquipStunChance = 0;
			Data.PlayerCriticChance = 25;
			Data.EquipPierceChance = 50;
			UnityEngine.Random.InitState(5);
			Dictionary<int, int> hits = new Dictionary<int, int> { { 84, 0 }, { 105, 0 }, { 120, 0 }, { 150, 0 } };
			for (int i = 0; i < 400; i++)
			{
				int before = z.HP;
				z.OnTriggerEnter2D(Attack);	// the engine's message as the attack box touches it
				hits[before - z.HP]++;	// 120 less absorb 30 = 84, critical +25% = 150 (105 absorbed), pierce skips absorb
			}
			Assert.InRange(hits[105] + hits[150], 70, 130);
			Assert.InRange(hits[120] + hits[150], 160, 240);
			Assert.True(hits[84] > 0 && hits[150] > 0);
		}

		[Fact]
		public void PoisonAndBurnTickOnTheEnemyAndBuildUpOnTheHero()
		{
			Session s = new Session().ToLevel();
			Zombie z = Session.Find<Zombie>("Zombie");
			z.HP = 100000;
			Data.EquipStunChance = 0;
			Data.EffectPoisonAttack = true;
			UnityEngine.Random.InitState(2);
			for (int i = 0; i < 40 && !Field<bool>(z, "Poison"); i++) z.OnTriggerEnter2D(Attack);
			Assert.True(Field<bool>(z, "Poison"));	// one hit in five poisons
			int hp = z.HP;
			s.Do("wait 3.05");
			Assert.Equal(hp - 60, z.HP);	// 20 a second
			Assert.True(z.transform.Find("PoisonEffect").gameObject.activeSelf);

			Data.EffectPoisonAttack = false;
			Data.EffectAttackToFire = true;	// all of ATK as fire, less the fire absorb 20: 96
			for (int i = 0; i < 40 && !Field<bool>(z, "Burn"); i++)
			{
				hp = z.HP;
				z.OnTriggerEnter2D(Attack);
				Assert.Equal(hp - 96, z.HP);
			}
			Assert.True(Field<bool>(z, "Burn"));
			hp = z.HP;
			s.Do("wait 2.1");
			Assert.Equal(hp - 2 * 50 - 2 * 20, z.HP);	// burn 50 a second beside the poison

			// The Zombie's puke lands and leaves a puddle that builds up poison on the hero.
			GameObject puke = (GameObject)Object.Instantiate(z.Puke, z.transform.Find("Puke").position, Quaternion.identity);
			puke.GetComponent<ZombiePuke>().PukeBehaviour(-1);	// as the Zombie spits it, facing right
			s.Do("wait 1.5");
			ZombiePukeRemain puddle = Object.FindObjectOfType<ZombiePukeRemain>();
			Assert.True(puddle.transform.position.x > z.transform.position.x + 2);
			Put(Player, puddle.transform.position.x);
			s.Do("wait 0.1");
			Assert.InRange(Data.PoisonValue, 240, 250);	// 250, fading as time goes
			s.NoErrors();
		}

		/// <summary>Attack-to-fire turns the whole blow into fire on the incubator and the skeletons it
		/// hatches too: 120 less their fire absorb 20 is 96.</summary>
		[Fact]
		public void AttackToFireBurnsTheIncubatorAndItsSkeletonsWithTheWholeBlow()
		{
			Session s = EnemyTests.Near("WickedIncubator", -3);
			for (int i = 0; i < 20 && GameObject.Find("LittleSkeleton(Clone)") == null; i++) s.Do("wait 0.5");
			s.Do("wait 1");	// the hatched skeleton has landed
			Data.PlayerCriticChance = 0;
			Data.EquipStunChance = 0;
			Data.EffectAttackToFire = true;
			foreach (string kind in new[] { "WickedIncubator", "LittleSkeleton" })
			{
				Component e = GameObject.Find(kind == "LittleSkeleton" ? kind + "(Clone)" : kind).GetComponent(kind);
				int hp = Field<int>(e, "HP");
				e.SendMessage("OnTriggerEnter2D", Attack);	// the engine's message as the attack box touches it
				Assert.Equal(hp - 96, Field<int>(e, "HP"));
			}
			s.NoErrors();
		}

		[Fact]
		public void AHitStunsByTheEquipmentChanceTwiceAsOftenWhenStrongAndKnocksTheEnemyBack()
		{
			Session s = new Session().ToLevel();
			Zombie z = Session.Find<Zombie>("Zombie");
			Put(Player, -25);
			Data.EquipStunChance = 0;
			z.OnTriggerEnter2D(Attack);
			Assert.False(Field<bool>(z, "Stun"));
			Data.EquipStunChance = 50;
			Session.Global.PlayerStrongAttack = true;	// 50 doubled: every hit stuns
			z.OnTriggerEnter2D(Attack);
			Assert.True(Field<bool>(z, "Stun"));
			Assert.Equal("ZombieStun", z.GetComponent<Animator>().CurrentState);
			Assert.True(z.GetComponent<Rigidbody2D>().velocity.x < 0);	// pushed away from the hero on its right
			float x = z.transform.position.x;
			s.Do("wait 0.3");
			Assert.True(z.transform.position.x < x - 1);
			s.Do("wait 0.3");	// the stun clip has ended
			Assert.False(Field<bool>(z, "Stun"));
			x = z.transform.position.x;
			s.Do("wait 1");
			Assert.True(z.transform.position.x > x);	// back on the chase
			s.NoErrors();
		}

		[Fact]
		public void DropsFollowTheChanceAndTheDiscoveryAndThePlayerPicksThemUp()
		{
			Session s = new Session().ToLevel();
			Zombie z = Session.Find<Zombie>("Zombie");
			UnityEngine.Random.InitState(3);
			Data.PlayerItemDiscovery = 0;	// 30% and 50% scaled to nothing
			z.HP = 0;
			s.Do("wait 1.2");	// its death clip gives up its soul and rolls the drops
			Assert.Empty(Object.FindObjectsOfType<ItemsDrop>());
			z.Respawn();	// as the bonfire brings it back
			s.Do("wait 0.1");
			Data.EffectItemDiscovery = 100;	// the flat bonus makes every roll
			z.HP = 0;
			s.Do("wait 1.2");
			Assert.Equal(2, Object.FindObjectsOfType<ItemsDrop>().Length);
			int potions = Data.ItemQuantity[0], materials = Data.MaterialQuantity[0];
			Put(Player, z.transform.position.x);
			s.Do("wait 3");
			Assert.Empty(Object.FindObjectsOfType<ItemsDrop>());
			Assert.Equal(potions + 1, Data.ItemQuantity[0]);
			Assert.Equal(materials + 1, Data.MaterialQuantity[0]);
			s.NoErrors();
		}

		[Fact]
		public void TrapsBirdsCocoonsAndBonesReactToTheHero()
		{
			Session s = EnemyTests.Near("BawigCocoon", -2);	// the antechamber: the cocoon and the bats just right of him
			BawigCocoonLoot cocoon = Session.Find<BawigCocoonLoot>("BawigCocoon");
			Bats bats = Session.Find<Bats>("Bats");
			s.Do("wait 0.5");
			Assert.False(bats.ka[0].GetComponent<Animator>().GetBool("Fly"));
			Data.EffectItemDiscovery = 100;
			EnemyTests.Reach(s, cocoon);
			s.Do("press A", "wait 0.5");	// his swing breaks the cocoon
			Assert.False(cocoon.transform.Find("Cocoon").gameObject.activeSelf);
			Assert.Equal("1 1", Data.MaterialQuantity[32] + " " + Data.MaterialQuantity[2]);	// its seed and Bone Dust land on the floor by him
			Assert.True(bats.ka[0].GetComponent<Animator>().GetBool("Fly"));	// within 4 of the hero
			Assert.True(bats.ka[0].position.x < Scenes.EnemyPlaces["Bats"].X);	// to his side, over him
			s.Do("wait 3");
			Assert.True(bats == null);	// gone past the view's edge

			s = EnemyTests.Near("Crow", -5);
			Crow crow = Session.Find<Crow>("Crow");
			Zombie hanging = Session.Find<ZombieTrap>("ZombieTrap").Zombie.GetComponent<Zombie>();
			Data.PlayerMaxHP = Data.PlayerCurrHP = 100000;
			s.Do("wait 0.5");
			Assert.False(hanging.GetComponent<Collider2D>().enabled);
			Assert.False(crow.GetComponent<Animator>().GetBool("Fly"));
			for (int i = 0; i < 20 && !hanging.GetComponent<Collider2D>().enabled; i++) s.Do("hold RightArrow 0.2");
			Assert.True(hanging.GetComponent<Collider2D>().enabled);	// the trap woke it
			Assert.True(crow.GetComponent<Animator>().GetBool("Fly"));	// within 4 of the hero
			Assert.True(crow.transform.position.x > Scenes.EnemyPlaces["Crow"].X);	// away from him
			s.Do("wait 1");
			Assert.Null(hanging.transform.parent);
			Assert.Equal(Scenes.GroundTop, hanging.transform.position.y, 1);

			GameObject bone = (GameObject)Object.Instantiate(Scenes.BoneBulletPrefab(), new Vector3(30, 0.5f, 0), Quaternion.identity);
			bone.GetComponent<BoneBullet>().BulletBehaviour(1);	// as the Boneworm throws it
			s.Do("wait 0.1");
			Assert.True(bone.transform.position.x > 30);
			s.Do("wait 2.5");
			Assert.True(bone == null);	// landed, burst and gone
			s.NoErrors();
		}

		/// <summary>The bawig, with the hero on its left, faces him and lunges at him as it spits.</summary>
		[Fact]
		public void ThePaleBawigLungesTowardTheHeroAsItSpits()
		{
			Session s = EnemyTests.Near("PaleBawig", -3);
			GameObject bawig = GameObject.Find("PaleBawig");
			float lunge = 0;
			for (int i = 0; i < 300 && lunge == 0; i++)
			{
				s.Do("wait 0.02");
				if (bawig.GetComponent<Animator>().GetBool("Attack1")) lunge = bawig.GetComponent<Rigidbody2D>().velocity.x;
			}
			Assert.Equal(-1, bawig.transform.localScale.x);
			Assert.True(lunge < 0);
			s.NoErrors();
		}

		/// <summary>The slime's blows poison, the bawig's spit blinds and the wisp's touch burns: met
		/// where they stand, a blow builds up the hero's status; the wisp's touch sets him alight at
		/// once, and bursts it.</summary>
		[Theory]
		[InlineData("Slime", "Poison")]
		[InlineData("PaleBawig", "Blind")]
		[InlineData("WillOWisp", "Burn")]
		public void TheirBlowsPoisonBlindAndBurnTheHero(string kind, string status)
		{
			Session s = EnemyTests.Near(kind, kind == "Slime" ? -3 : 4);
			Component e = GameObject.Find(kind).GetComponent(kind);
			string walk = kind == "PaleBawig" ? "wait 0.2" : kind == "Slime" ? "hold RightArrow 0.2" : "hold LeftArrow 0.2";	// up to it, or through the wisp
			for (int i = 0; i < 20 && Field<float>(Data, status + "Value") == 0; i++) s.Do(walk);
			Assert.True(Field<float>(Data, status + "Value") > 0);
			Assert.True(Data.PlayerCurrHP < 500);
			if (kind == "WillOWisp")
			{
				Assert.True(Data.Burn);
				s.Do("wait 0.1");
				Assert.True(e.GetComponent<Animator>().GetBool("Death"));
			}
			s.NoErrors();
		}
	}
}
