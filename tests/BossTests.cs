using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BossTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }
		static Transform Camera { get { return UnityEngine.Camera.main.transform; } }

		static void Put(float x, float y = Scenes.GroundTop)
		{
			Player.transform.position = new Vector3(x, y, Player.transform.position.z);
		}

		[Fact]
		public void FallingIntoThePitShowsTheDefeatScreenAndTheTombGivesTheSoulsBack()
		{
			Session s = new Session().ToLevel();
			Data.CurrSoulCount = 500;
			Put(-55.2f, Scenes.GroundTop + Scenes.BankHeight);	// from the bank's end, walking on over the pit
			s.Do("wait 0.5", "hold LeftArrow 0.4", "wait 1");
			Assert.Equal(250, Data.PlayerCurrHP);	// half his HP, and back on the bank
			Assert.Equal("Reborn", Player.Animator.CurrentState);
			Assert.InRange(Player.transform.position.x, -57, -56);
			Player.ActiveAfterReborn();		// the Reborn clip's event
			s.Do("hold LeftArrow 0.4", "wait 0.5");
			Assert.True(Session.Global.PlayerDeath);
			Assert.Contains("PlayerDefeated\n      Text: \"You Have Fallen\"", s.Show().Replace("\r", ""));
			Assert.DoesNotContain("HPText", s.Show());
			s.Do("wait 5");
			Assert.Contains("scene: Loading\nscene: TheForgottenCrypt_AncientTomb\nscene: Loading\nscene: TheForgottenCrypt_AncientTomb", s.Output.ToString().Replace("\r", ""));
			s.Do("wait 0.5");
			string show = s.Show();
			Assert.Contains("Player at (17.50, -0.17) HP 500/500", show);
			Assert.DoesNotContain("PlayerDefeated", show);
			Assert.Contains("SoulText: \"0\"", show);
			// The tomb stands where he last stood safe, on the bank by the pit, and holds the 500 souls.
			GameObject tomb = GameObject.Find("PlayerTomb(Clone)");
			Assert.InRange(tomb.transform.position.x, -57, -56);
			Assert.Equal(Scenes.GroundTop + Scenes.BankHeight + 0.1f, tomb.transform.position.y, 1);
			Assert.Equal(500, Data.PlayerSoulCount);

			Put(-55.5f, Scenes.GroundTop + Scenes.BankHeight);
			s.Do("hold LeftArrow 0.2", "wait 0.5");
			Assert.Equal(500, Data.CurrSoulCount);
			Assert.False(Data.PlayerSoul);
			Assert.Null(GameObject.Find("PlayerTomb(Clone)"));
			show = s.Show();
			Assert.Contains("SoulText: \"500\"", show);
			Assert.Contains("Spirits recovered (+500)", show);
			s.NoErrors();
		}

		/// <summary>Swings the player's attack box as the attack clip switches it on and off.</summary>
		static void Swing(Session s)
		{
			BoxCollider2D attack = Player.transform.Find("Attack").GetComponent<BoxCollider2D>();
			attack.enabled = true;
			s.Do("wait 0.05");
			attack.enabled = false;
			s.Do("wait 0.05");
		}

		[Fact]
		public void TheTriggerWakesTheBonewormWhoseDefeatIsKeptAndAnnounced()
		{
			Session s = new Session().ToLevel();
			UnityEngine.Random.InitState(3);
			BossTrigger trigger = Session.Find<BossTrigger>("BossTrigger");
			BonewormBoss worm = trigger.Boss.GetComponent<BonewormBoss>();
			Assert.False(worm.gameObject.activeSelf);
			Put(-70);
			s.Do("hold LeftArrow 1");
			Assert.True(worm.gameObject.activeSelf);
			Assert.True(trigger.StartVideo);
			Assert.True(Player.Stop);
			s.Do("wait 3.5");
			Assert.False(Player.Stop);
			Assert.Equal("BossMusic", Camera.GetComponent<AudioSource>().clip.name);
			Assert.Contains("Name: \"Boneworm\"", s.Show());
			Assert.InRange(worm.transform.position.x - Player.transform.position.x, 0, 5);	// it crawled up behind him

			s.Do("hold RightArrow 0.6");
			Swing(s);
			Assert.InRange(worm.HP, 1, 1999);
			Assert.Equal(2000 - worm.HP, Object.FindObjectsOfType<Damage>().Last().DMG);
			worm.HP = 1;
			Swing(s);
			Assert.True(Data.Bosses[0]);
			Assert.True(worm.GetComponent<Animator>().GetBool("Death"));
			Assert.DoesNotContain("BossHUD", s.Show());
			worm.SpawnSpiritAndSoul();	// the death clip's events
			worm.Death();
			s.Do("wait 2");
			Assert.Contains("BossDefeated: \"Foe Vanquished\"", s.Show());
			Assert.Equal(3000, Data.CurrSoulCount);
			Assert.Null(GameObject.Find("BossGround"));
			Assert.Equal("AreaMusic", Camera.GetComponent<AudioSource>().clip.name);
			s.Do("wait 5");
			Assert.DoesNotContain("BossDefeated", s.Show());
			s.NoErrors();
		}

		[Fact]
		public void TheTwistedAbominationWakesCallsItsWispsTakesHitsAndFallsWithThem()
		{
			Session s = new Session().ToLevel();
			UnityEngine.Random.InitState(5);
			Put(-85);
			BossTrigger trigger = Scenes.Trigger(null, -88);
			TwistedAbomination boss = Scenes.TwistedAbomination(null, -95, trigger.gameObject);
			trigger.Boss = boss.gameObject;
			s.Do("wait 0.1");
			Assert.False(boss.gameObject.activeSelf);
			s.Do("hold LeftArrow 0.6");
			Assert.True(boss.gameObject.activeSelf);
			s.Do("wait 0.5");
			Assert.Equal("TwistedAbominationGrowl", boss.GetComponent<Animator>().CurrentState);
			s.Do("wait 3");
			Assert.Contains("Name: \"Twisted Abomination\"", s.Show());

			boss.SpawnWillOWisp();	// the summoning clip's event
			WillOWispBoss[] wisps = Object.FindObjectsOfType<WillOWispBoss>();
			Assert.InRange(wisps.Length, 10, 11);
			Vector3 p = Player.transform.position;
			wisps[0].transform.position = new Vector3(p.x - 0.7f, p.y + 0.8f, p.z);
			Swing(s);
			Assert.True(wisps[0].HP < 100);
			s.Do("wait 0.05");
			Assert.True(wisps[0].GetComponent<Animator>().GetBool("Death"));	// one blow puts it out
			boss.SpawnWillOWisp();	// the next summoning sends them at the player, one by one
			s.Do("wait 5");
			Assert.True(Data.PlayerCurrHP < 500);	// their fire reached him
			Assert.All(wisps, w => Assert.True(w.GetComponent<Animator>().GetBool("Death")));	// spent on reaching him
			foreach (WillOWispBoss w in wisps) w.Death();	// the wisps' death clip
			s.Do("wait 0.1");
			boss.SpawnWillOWisp();	// with the last ones gone, a new summoning calls new ones
			wisps = Object.FindObjectsOfType<WillOWispBoss>();
			Assert.InRange(wisps.Length, 10, 11);

			Player.EndStun();	// the Stun clip's end, after the wisps' blows threw him back
			Put(boss.transform.position.x + 2);
			s.Do("press LeftArrow");
			Swing(s);
			Assert.InRange(boss.HP, 1, 2999);
			boss.HP = 1;
			Swing(s);
			s.Do("wait 0.1");
			Assert.True(Data.Bosses[1]);
			Assert.All(wisps, w => Assert.True(w.GetComponent<Animator>().GetBool("Death")));	// they fall with it
			foreach (WillOWispBoss w in wisps) w.Death();
			boss.Death();
			s.Do("wait 2");
			Assert.Empty(Object.FindObjectsOfType<WillOWispBoss>());
			Assert.Contains("BossDefeated: \"Foe Vanquished\"", s.Show());
			s.NoErrors();
		}

		[Fact]
		public void TheIronMaidenCarriesThePlayerUpAndLetsHimGoAtTheTop()
		{
			Session s = new Session().ToLevel();
			IronMaiden lift = Session.Find<IronMaiden>("IronMaiden");
			Transform platform = lift.transform.Find("Platform");
			Put(Scenes.IronMaidenX + 0.3f, Scenes.GroundTop + 0.3f);
			s.Do("wait 0.5");
			Assert.True(platform.Find("Tip").gameObject.activeSelf);	// he stands on it
			s.Do("press DownArrow");
			Assert.True(lift.CanMove);
			Assert.True(Player.Stop);
			Assert.Equal(Scenes.IronMaidenX, Player.transform.position.x, 2);	// in the middle, hidden, riding
			Assert.Equal(0, Player.GetComponent<SpriteRenderer>().color.a);
			s.Do("wait 1.6");
			Assert.False(lift.CanMove);
			Assert.Equal(Scenes.GroundTop + Scenes.IronMaidenRise, platform.position.y, 1);
			Assert.Equal(platform.position.y, Player.transform.position.y, 1);
			s.Do("wait 0.4");
			Assert.False(Player.Stop);
			Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
			Assert.Equal(1, Player.GetComponent<SpriteRenderer>().color.a);
			s.NoErrors();
		}

		/// <summary>Death at 0 HP, then the defeat screen's time and Loading's back to the bonfire.</summary>
		static void Die(Session s)
		{
			Data.PlayerCurrHP = 0;
			s.Do("wait 6");
		}

		[Fact]
		public void TheSoulsWaitOnlyInTheirOwnSceneAndOnlyUntilTheNextDeathAndABeatenBossStaysGone()
		{
			Session s = new Session().ToLevel();
			Data.CurrSoulCount = 500;
			Data.Bosses[0] = true;
			Put(10);
			s.Do("wait 0.5");
			Die(s);
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			Assert.Equal(10, GameObject.Find("PlayerTomb(Clone)").transform.position.x, 1);
			Assert.Null(Object.FindObjectOfType<BonewormBoss>());	// the beaten Boneworm is not set up again
			Assert.Null(GameObject.Find("BossGround"));
			Assert.Null(GameObject.Find("BossTrigger"));	// its trigger sees it gone and stays quiet

			s.Do("hold RightArrow 6", "wait 3");
			Assert.Equal("TheForgottenCrypt_Antechamber", Engine.SceneName);
			Assert.Null(GameObject.Find("PlayerTomb(Clone)"));	// the tomb waits in its own scene
			Assert.True(Data.PlayerSoul);
			s.Do("wait 0.5");
			Die(s);		// a second death, with no souls
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			Assert.Null(GameObject.Find("PlayerTomb(Clone)"));
			Assert.Equal("TheForgottenCrypt_Antechamber", Data.SoulSceneName);
			Assert.Equal(0, Data.PlayerSoulCount);	// the 500 are lost for good
			s.NoErrors();
		}
	}
}
