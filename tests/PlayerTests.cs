/*
 * Drives the player through the first level end to end. Each test starts a fresh Session, goes
 * through the main menu into the level and feeds it typed commands such as "hold", "press" and
 * "wait". It then checks the player's transform, animator state, the shared GameData and the text
 * Show returns. The static properties look their objects up again on every access, so they still
 * work after a scene load replaces them, and each test ends with NoErrors so that any script
 * exception fails it.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static Transform Camera { get { return UnityEngine.Camera.main.transform; } }
		static GameData Data { get { return Session.Global.GameData; } }
		static string State { get { return Player.Animator.CurrentState; } }

		[Fact]
		public void NewGameLevelRunsJumpsFightsLooksAroundAndLeavesByTheExit()
		{
			Session s = new Session().ToLevel();
			Assert.Equal("TheForgottenCrypt_AncientTomb", Engine.SceneName);
			Assert.Contains("Name: \"The Forgotten Crypt\"", s.Show());
			Assert.Contains("SubName: \"Ancient Tomb\"", s.Show());
			s.Do("wait 1");
			Assert.Contains("Player at (17.50, -0.17) HP 500/500 SP 70/70 EN 100/100", s.Show());
			Assert.True(Player.Grounded);

			// The evade test puts the run speed at 6, since its push of 15 is 2.5 times it. One
			// second of holding therefore takes him from 17.5 to about 23.5, and the camera must
			// stay within 0.2 of him.
			s.Do("hold RightArrow 1", "wait 1");
			float x = Player.transform.position.x;
			Assert.InRange(x, 23, 24);
			Assert.InRange(Camera.position.x, x - 0.2f, x + 0.2f);
			s.Do("press UpArrow", "wait 0.1");
			Assert.True(Player.transform.position.y > 0.5f);
			Assert.False(Player.Grounded);
			// A jump costs 5 energy, taking 100 to 95, and after landing in Idle the energy has
			// refilled to 100.
			Assert.Equal(95, Data.PlayerCurrEnergy);
			s.Do("wait 1");
			Assert.Equal(-0.17f, Player.transform.position.y, 2);
			Assert.True(Player.Grounded);
			Assert.Equal("Idle", State);		// the Jump clip ends in Fall, which lands in Idle
			Assert.Equal(100, Data.PlayerCurrEnergy);

			// The fist costs 15, which the HUD shows as 85/100 a tenth of a second in; once the
			// attack is back in Idle, the energy is full again.
			s.Do("press A");
			Assert.Equal("AttackFist1", State);
			s.Do("wait 0.1");
			Assert.Contains("ENText: \"85/100\"", s.Show());
			s.Do("wait 0.8");
			Assert.Equal("Idle", State);
			Assert.Equal(100, Data.PlayerCurrEnergy);
			s.Do("press S");
			Assert.True(Player.Evade);
			Assert.Equal("EvadeJump", State);
			s.Do("wait 0.5");
			Assert.False(Player.Evade);
			// The hold goes straight to Game instead of through Do. Defend is set right after it,
			// and a tenth of a second later it is cleared with the state back in Idle.
			s.Game.Hold("D", 0.3f);
			Assert.True(Player.Defend);
			Assert.Equal("DefendFist", State);
			s.Do("wait 0.1");
			Assert.False(Player.Defend);
			Assert.Equal("Idle", State);

			x = Player.transform.position.x;
			// X toggles Stop: the player stays put while the arrow moves the camera 5 to 7 units
			// on, and the HUD leaves the screen. A second X brings the camera back onto him within
			// 2 seconds and shows the HUD again.
			s.Do("press X");
			Assert.True(Player.Stop);
			s.Do("wait 0.4", "hold RightArrow 1");
			Assert.InRange(Camera.position.x, x + 5, x + 7);
			Assert.Equal(x, Player.transform.position.x, 2);
			Assert.DoesNotContain("HPText", s.Show());
			s.Do("press X", "wait 2");
			Assert.False(Player.Stop);
			Assert.InRange(Camera.position.x, x - 0.2f, x + 0.2f);
			Assert.Contains("HPText", s.Show());

			// Running right reaches the exit, and the Output log must show Loading before the next
			// area, where the player arrives at x -195.
			s.Do("hold RightArrow 5.5", "wait 3");
			Assert.Equal("TheForgottenCrypt_Antechamber", Engine.SceneName);
			Assert.Contains("scene: Loading\nscene: TheForgottenCrypt_Antechamber", s.Output.ToString().Replace("\r", ""));
			Assert.Contains("Player at (-195.00, -0.17)", s.Show());
			Assert.Contains("SubName: \"Antechamber\"", s.Show());
			s.NoErrors();
		}

		[Fact]
		public void TheFeetLineGroundsTheHeroButOnlyBothFeetSaveTheRespawnSpot()
		{
			// A ledge is added at run time and the player is set at its edge. He lands at y 2, but
			// PlayerPosX keeps the start's 17.5; only after 0.3 s of walking left, to about 34.1 -
			// 1.8 = 32.3, is a spot on the ledge saved.
			Session s = new Session().ToLevel();
			Scenes.Ground("Ledge", null, 30, 34, 1.5f, 2);
			Player.transform.position = new Vector3(34.1f, 3, -1);	// facing right: GS1 is past the edge
			s.Do("wait 0.1");
			Assert.False(Player.Grounded);
			Assert.True(Player.Animator.GetBool("Fall"));
			s.Do("wait 1");
			Assert.True(Player.Grounded);
			Assert.False(Player.Animator.GetBool("Fall"));
			Assert.Equal(2, Player.transform.position.y, 2);
			Assert.Equal(17.5f, Data.PlayerPosX);
			s.Do("hold LeftArrow 0.3", "wait 0.1");
			Assert.InRange(Data.PlayerPosX, 31.5f, 33.5f);
			Assert.Equal(2, Data.PlayerPosY, 2);
			s.NoErrors();
		}

		[Fact]
		public void EnergyPaysForJumpsAndAttacksAndRefillsOnlyInCalmStatesTwiceAsFastWhenWeak()
		{
			Session s = new Session().ToLevel();
			s.Do("press UpArrow");
			Data.PlayerCurrEnergy = 40;
			s.Do("wait 0.2");
			Assert.Equal(40, Data.PlayerCurrEnergy);	// no refill in Jump
			s.Do("wait 0.5");
			// The 20 to 24 units gained from 40, at 50 a second, mean the refill ran for 0.4 to
			// 0.48 s of the 0.7 s waited.
			Assert.InRange(Data.PlayerCurrEnergy, 60, 64);	// half the maximum a second once the clip ends
			s.Do("wait 1");

			Data.PlayerCurrEnergy = 10;
			s.Do("press A");	// the fist's 15 leaves -5, which the HUD clamps to 0
			Assert.Equal(0, Data.PlayerCurrEnergy);
			s.Do("wait 0.1");
			Assert.False(Player.Weak);
			s.Do("press A");	// the combo's next press with nothing left
			Assert.True(Player.Weak);
			Assert.True(Player.Animator.GetBool("Weak"));
			float weak = Data.PlayerCurrEnergy;
			s.Do("wait 0.3");
			Assert.InRange(Data.PlayerCurrEnergy - weak, 29, 31);	// the whole maximum a second while weak
			s.Do("wait 1.5");
			Assert.False(Player.Weak);	// the Weak clip ends it
			Assert.Equal("Idle", State);
			Data.PlayerCurrEnergy = 50;
			s.Do("wait 0.2");
			Assert.InRange(Data.PlayerCurrEnergy, 59, 61);	// half the maximum a second again
			s.NoErrors();
		}

		[Fact]
		public void TheHeroFacesTheWayHeMovesAndEvadesTowardTheHeldDirection()
		{
			Session s = new Session().ToLevel();
			Assert.Equal(-1, Player.transform.localScale.x);	// the new game's facing: right
			s.Do("hold LeftArrow 0.3", "wait 0.1");
			Assert.Equal(1, Player.transform.localScale.x);
			Assert.True(Player.transform.position.x < 17);
			Assert.Equal(1, Data.PlayerScaleX);
			float x = Player.transform.position.x;
			// The key is set directly around the press, so RightArrow counts as held only for the
			// evade, which turns him right (scale -1) and pushes him that way.
			Input.SetKey(KeyCode.RightArrow, true);
			s.Do("press S");
			Input.SetKey(KeyCode.RightArrow, false);
			Assert.Equal(-1, Player.transform.localScale.x);
			Assert.Equal("Evade", State);
			Assert.Equal(15, Player.Rigidbody2D.velocity.x, 2);	// the Evade clip's push: 2.5 times the run speed, ahead
			s.Do("wait 0.6");
			float evade = Player.transform.position.x - x;
			x = Player.transform.position.x;
			s.Do("press S");	// with no direction: the hop back, as far
			Assert.Equal("EvadeJump", State);
			s.Do("wait 0.6");
			// The hop back must cover the evade's distance within 20 percent, in the opposite
			// direction.
			Assert.InRange(x - Player.transform.position.x, evade * 0.8f, evade * 1.2f);
			s.NoErrors();
		}

		[Fact]
		public void TheHudClampsHpSpAndEnergyAndPicksTheFaceByHp()
		{
			Session s = new Session().ToLevel();
			HPSPEnergyHUD hud = UnityEngine.Object.FindObjectOfType<HPSPEnergyHUD>();
			// Out-of-range values go straight into GameData, and a single frame lets the HUD clamp
			// them to 500, 0 and 0 and set the bars to 1 and 0.
			Data.PlayerCurrHP = 900;
			Data.PlayerCurrSP = -5;
			Data.PlayerCurrEnergy = -30;
			Engine.Frame();
			Assert.Equal(500, Data.PlayerCurrHP);
			Assert.Equal(0, Data.PlayerCurrSP);
			Assert.Equal(0, Data.PlayerCurrEnergy);
			string screen = s.Show();
			Assert.Contains("HPText: \"500/500\"", screen);
			Assert.Contains("SPText: \"0/70\"", screen);
			Assert.Contains("ENText: \"0/100\"", screen);
			Assert.Equal(1, hud.transform.Find("HP/HPBar").localScale.x);
			Assert.Equal(0, hud.transform.Find("SP/SPBar").localScale.x);
			Assert.Equal("PercivalFace0", Face(hud));
			// 250 of 500 HP gives PercivalFace1 and a half-length bar; 100 of 500 gives
			// PercivalFace2.
			Data.PlayerCurrHP = 250;
			Engine.Frame();
			Assert.Equal("PercivalFace1", Face(hud));
			Assert.Equal(0.5f, hud.transform.Find("HP/HPBar").localScale.x);
			Data.PlayerCurrHP = 100;
			Engine.Frame();
			Assert.Equal("PercivalFace2", Face(hud));
			s.NoErrors();
		}

		[Fact]
		public void ADamageNumberShowsItsDigitsRisesAndFadesAway()
		{
			Session s = new Session().ToLevel();
			// With DMG 1234, one frame lays out the thousands to units digits as the sprites
			// Number1 to Number4.
			Damage banner = ((GameObject)UnityEngine.Object.Instantiate(Player.DMGBanner, new Vector3(3, 1, 0), Quaternion.identity)).GetComponent<Damage>();
			banner.DMG = 1234;
			Engine.Frame();
			foreach ((string digit, string sprite) in new[] { ("Mil", "Number1"), ("Cen", "Number2"), ("Dec", "Number3"), ("Unit", "Number4") })
				Assert.Equal(sprite, banner.transform.Find(digit).GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(banner.transform.position.y > 1);
			s.Do("wait 0.5");
			Assert.InRange(banner.transform.Find("Unit").GetComponent<SpriteRenderer>().color.a, 0.3f, 0.5f);
			s.Do("wait 0.5");
			// A destroyed Unity object compares equal to null, so this checks that the banner
			// removed itself within a second.
			Assert.True(banner == null);
			s.NoErrors();
		}

		static string Face(HPSPEnergyHUD hud)
		{
			return hud.transform.Find("PercivalFaceBG/PercivalFace").GetComponent<SpriteRenderer>().sprite.name;
		}
	}
}
