using System.IO;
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
			// The Zombie on the way gives its 120 souls to his blows.
			Zombie z = Session.Find<Zombie>("Zombie");
			s.Do("hold LeftArrow 6.5");
			for (int i = 0; i < 40 && z.HP > 0; i++)
			{
				EnemyTests.Reach(s, z);
				s.Do("press A", "wait 0.5");
			}
			s.Do("wait 2");
			int hp = Data.PlayerCurrHP;
			Put(-55.2f, Scenes.GroundTop + Scenes.BankHeight);	// from the bank's end, walking on over the pit
			s.Do("wait 0.5", "hold LeftArrow 0.4", "wait 1");
			Assert.Equal(hp - 250, Data.PlayerCurrHP);	// half his HP, and back on the bank
			Assert.Equal("Reborn", Player.Animator.CurrentState);
			Assert.InRange(Player.transform.position.x, -57, -56);
			s.Do("wait 0.7");
			Assert.False(Player.Stop);		// the Reborn clip gave him back his moves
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
			// The tomb stands where he last stood safe, on the bank by the pit, and holds the 120 souls.
			GameObject tomb = GameObject.Find("PlayerTomb(Clone)");
			Assert.InRange(tomb.transform.position.x, -57, -56);
			Assert.Equal(Scenes.GroundTop + Scenes.BankHeight + 0.1f, tomb.transform.position.y, 1);
			Assert.Equal(120, Data.PlayerSoulCount);

			Put(-55.5f, Scenes.GroundTop + Scenes.BankHeight);
			s.Do("hold LeftArrow 0.2", "wait 0.5");
			Assert.Equal(120, Data.CurrSoulCount);
			Assert.False(Data.PlayerSoul);
			Assert.Null(GameObject.Find("PlayerTomb(Clone)"));
			show = s.Show();
			Assert.Contains("SoulText: \"120\"", show);
			Assert.Contains("Spirits recovered (+120)", show);
			s.NoErrors();
		}

		[Fact]
		public void TheBonewormWokenByItsTriggerAttacksAgainAndAgainAndFallsToThePlayersBlows()
		{
			Session s = new Session().ToLevel();
			UnityEngine.Random.InitState(3);
			BossTrigger trigger = Session.Find<BossTrigger>("BossTrigger");
			BonewormBoss worm = trigger.Boss.GetComponent<BonewormBoss>();
			Animator clips = worm.GetComponent<Animator>();
			// Left, over the Zombie, onto the bank and over the pit, to the trigger: the Boneworm wakes
			// behind him and the lair's gates shut.
			s.Do("axis Horizontal -1", "wait 7", "press UpArrow", "wait 4.8", "press UpArrow", "wait 0.5", "press UpArrow", "wait 2.9", "axis Horizontal 0");
			Assert.True(worm.gameObject.activeSelf);
			Assert.True(trigger.StartVideo);
			Assert.True(Player.Stop);
			Assert.Equal(2, Object.FindObjectsOfType<EnemyBlock>().Length);
			s.Do("wait 3.5");
			Assert.False(Player.Stop);
			Assert.Equal("BossMusic", Camera.GetComponent<AudioSource>().clip.name);
			Assert.Contains("Name: \"Boneworm\"", s.Show());
			// It crawls up to him and lunges: its clip's box takes 200.
			s.Do("wait 1");
			Assert.Equal(300, Data.PlayerCurrHP);

			// The fight as a player fights it: he turns to it and strikes while it crawls, dashes
			// through it (an evade towards it) when it lunges at him, and away from its spit.
			int attacks = 0;
			bool attacking = true;
			float lowest = 9;	// of its bones
			for (int i = 0; i < 300 && worm; i++)
			{
				foreach (BoneBullet bone in Object.FindObjectsOfType<BoneBullet>())
					if (bone.GetComponent<Collider2D>().enabled) lowest = Mathf.Min(lowest, bone.transform.position.y);	// till it bursts
				float dx = worm.transform.position.x - Player.transform.position.x;
				string toward = dx > 0 ? "RightArrow" : "LeftArrow";
				bool now = clips.CurrentState.StartsWith("BoneWormAttack");
				if (now && !attacking) attacks++;
				attacking = now;
				// It faces left at scale 1.
				if (clips.CurrentState == "BoneWormAttack1" && (dx > 0) == (worm.transform.localScale.x > 0) && Mathf.Abs(dx) < 4)
					s.Do("axis Horizontal " + Mathf.Sign(dx), "press S", "wait 0.3", "axis Horizontal 0");
				else if (clips.CurrentState == "BoneWormAttack2" && Mathf.Abs(dx) < 6)
					s.Do("axis Horizontal " + -Mathf.Sign(dx), "press S", "wait 0.3", "axis Horizontal 0");
				else if (Mathf.Abs(dx) > 2.4f) s.Do("hold " + toward + " 0.15");
				else if ((dx > 0) != (Player.transform.localScale.x < 0)) s.Do("press " + toward);
				else s.Do(Data.PlayerCurrEnergy >= 20 ? "press A" : "wait 0.1");
				s.Do("wait 0.05");
			}
			Assert.InRange(attacks, 1, 10);		// its clips end each attack, and it attacks again
			Assert.InRange(lowest, Scenes.GroundTop - 0.2f, 8);	// its bones that miss land on the floor and burst there
			Assert.True(Data.Bosses[0]);
			Assert.False(Session.Global.PlayerDeath);
			Assert.True(clips.GetBool("Death"));
			Assert.DoesNotContain("BossHUD", s.Show());
			s.Do("wait 2");
			Assert.Contains("BossDefeated: \"Foe Vanquished\"", s.Show());
			Assert.Equal(3000, Data.CurrSoulCount);
			Assert.Null(GameObject.Find("BossGround"));
			Assert.All(Object.FindObjectsOfType<EnemyBlock>(), g => Assert.False(g.GetComponent<Collider2D>().enabled));	// the gates open
			Assert.Equal("AreaMusic", Camera.GetComponent<AudioSource>().clip.name);
			s.Do("wait 5");
			Assert.DoesNotContain("BossDefeated", s.Show());
			s.NoErrors();
		}

		[Fact]
		public void TheLowerDepthsTwistedAbominationCallsItsWispsOnItsClipAndFallsAndTheWayOnOpens()
		{
			Session s = Session.ContinueAt(2, Scenes.TwistedTriggerX - 3);
			UnityEngine.Random.InitState(6);
			BossTrigger trigger = Session.Find<BossTrigger>("BossTrigger");
			TwistedAbomination boss = trigger.Boss.GetComponent<TwistedAbomination>();
			Animator clips = boss.GetComponent<Animator>();
			Data.PlayerMaxHP = Data.PlayerCurrHP = 10000;	// he stands its blows; they are not this test's subject
			Assert.False(boss.gameObject.activeSelf);
			s.Do("hold RightArrow 0.6");
			Assert.True(boss.gameObject.activeSelf);
			Assert.All(trigger.EnemyBlock, gate => Assert.True(gate.activeSelf));	// the lair's gates shut
			s.Do("wait 0.5");
			Assert.Equal("TwistedAbominationGrowl", clips.CurrentState);
			s.Do("wait 3");
			Assert.Contains("Name: \"Twisted Abomination\"", s.Show());

			// Below three quarters of its HP its next attack is the summoning, whose clip calls the wisps.
			boss.HP = 2200;
			s.Do("wait 5");
			WillOWispBoss[] wisps = Object.FindObjectsOfType<WillOWispBoss>();
			Assert.InRange(wisps.Length, 10, 11);
			// Its next summonings, while wisps are left, send them at him one by one: each is spent on
			// reaching him. With the last ones gone, a summoning calls new ones.
			s.Do("wait 13");
			Assert.All(wisps, w => Assert.True(w == null));
			for (int i = 0; i < 30 && Object.FindObjectsOfType<WillOWispBoss>().Length == 0; i++) s.Do("wait 1");
			wisps = Object.FindObjectsOfType<WillOWispBoss>();
			Assert.InRange(wisps.Length, 10, 11);

			// His blows hurt it; at its last HP one more fells it, its death clip ends it, and the wisps
			// fall with it.
			Put(boss.transform.position.x + 2);
			s.Do("press LeftArrow", "press A", "wait 0.4");
			Assert.InRange(boss.HP, 1, 2199);
			boss.HP = 1;
			Put(boss.transform.position.x + 2);
			s.Do("press LeftArrow", "press A", "wait 0.4");
			Assert.True(Data.Bosses[1]);
			Assert.Equal("TwistedAbominationDeath", clips.CurrentState);
			s.Do("wait 2");
			Assert.Empty(Object.FindObjectsOfType<WillOWispBoss>());
			Assert.True(boss == null);		// the death clip's end leaves only its body
			Assert.Contains("BossDefeated: \"Foe Vanquished\"", s.Show());
			// The gates open, and the way on to the right exit leads to the next area.
			s.Do("hold RightArrow 9", "wait 3");
			Assert.Equal("Alusia'sOldGraveyard_GardenOfSkulls", Engine.SceneName);
			s.NoErrors();
		}

		[Fact]
		public void TheGardensWillOWispsBurnAtATouchAndGoOutAtABlow()
		{
			Vector2 low = Scenes.WispPlaces[2];
			Session s = Session.ContinueAt(3, low.x - 3);
			WillOWispBoss wisp = System.Array.Find(Object.FindObjectsOfType<WillOWispBoss>(), w => w.transform.position.x == low.x);
			Assert.NotNull(wisp);
			s.Do("hold RightArrow 0.5", "wait 0.3");
			Assert.Equal(400, Data.PlayerCurrHP);	// its fire, 100 through his fire absorption of 0
			// Thrown back, he steps up to it again and strikes.
			s.Do("wait 0.4", "hold RightArrow 0.1", "press A", "wait 0.6");
			Assert.True(wisp == null);		// its death clip's end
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
			Data.CurrSoulCount = 200;
			Die(s);		// a second death, with other souls
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			Assert.Null(GameObject.Find("PlayerTomb(Clone)"));
			Assert.Equal("TheForgottenCrypt_Antechamber", Data.SoulSceneName);
			Assert.Equal(200, Data.PlayerSoulCount);	// the 500 are lost for good
			Assert.Equal(0, Data.CurrSoulCount);
			// The tomb waits in the second area, where he died: he walks back into it.
			s.Do("hold RightArrow 6", "wait 3");
			Assert.Equal(200, Data.CurrSoulCount);
			Assert.False(Data.PlayerSoul);
			s.NoErrors();
		}
	}
}
