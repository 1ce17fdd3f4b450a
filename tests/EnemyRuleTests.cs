using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the fights rest on, on the level's Zombie and the kinds built as a scene would.</summary>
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
		public void TrapsBirdsCocoonsWispsAndBonesReactToTheHero()
		{
			Session s = new Session().ToLevel();
			Session.Find<Zombie>("Zombie").gameObject.SetActive(false);	// the level's Zombie keeps out of it
			Put(Player, -25);
			ZombieTrap trap = Scenes.ZombieTrap(null, -40);
			Bats bats = Scenes.Bats(null, -28, 1, 3);
			Crow crow = Scenes.Crow(null, -22, 0);
			BawigCocoonLoot cocoon = Scenes.BawigCocoon(null, -33);
			WillOWisp wisp = Scenes.WillOWisp(null, -44);
			s.Do("wait 0.5");
			Zombie hanging = trap.Zombie.GetComponent<Zombie>();
			Assert.False(hanging.GetComponent<Collider2D>().enabled);
			Assert.True(bats.ka[0].GetComponent<Animator>().GetBool("Fly"));	// within 4 of the hero
			Assert.True(crow.GetComponent<Animator>().GetBool("Fly"));
			Assert.True(bats.ka[0].position.x > -28 && crow.transform.position.x > -22);	// away from him
			s.Do("wait 3");
			Assert.True(bats == null && crow == null);	// gone past the view's edge

			UnityEngine.Random.InitState(1);
			Data.EffectItemDiscovery = 100;
			Put(Player, -32);
			s.Do("hold LeftArrow 0.03", "press A", "wait 0.5");	// his swing breaks the cocoon
			Assert.False(cocoon.transform.Find("Cocoon").gameObject.activeSelf);
			Assert.Equal(2, Object.FindObjectsOfType<ItemsDrop>().Length);

			Put(Player, -42.5f);
			Data.PlayerCriticChance = 0;
			Data.EquipStunChance = 0;
			s.Do("hold LeftArrow 0.03", "press A", "wait 0.5");	// his blow, then his lunge touches the wisp
			Assert.Contains(84, Object.FindObjectsOfType<Damage>().Select(d => d.DMG));
			Assert.True(wisp.GetComponent<Animator>().GetBool("Death"));	// the touch burst it and burned him
			Assert.True(Data.Enemys[Scenes.EnemyID(wisp) - 1]);
			Assert.True(Data.PlayerCurrHP < 500);

			Put(Player, -37);
			s.Do("hold LeftArrow 0.1", "wait 0.5");
			Assert.True(hanging.GetComponent<Collider2D>().enabled);	// the trap woke it
			Assert.Null(hanging.transform.parent);
			Assert.Equal(Scenes.GroundTop, hanging.transform.position.y, 1);

			GameObject bone = (GameObject)Object.Instantiate(Scenes.BoneBulletPrefab(), new Vector3(-60, 0.5f, 0), Quaternion.identity);
			bone.GetComponent<BoneBullet>().BulletBehaviour(1);	// as the Boneworm throws it
			s.Do("wait 0.1");
			Assert.True(bone.transform.position.x > -60);
			s.Do("wait 2.5");
			Assert.True(bone == null);	// landed, burst and gone
			s.NoErrors();
		}
	}
}
