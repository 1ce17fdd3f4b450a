using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TrapTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }
		static float Top(Component c) { return c.GetComponent<Collider2D>().bounds.max.y; }

		static void Place(float x, float y)
		{
			Player.transform.position = new Vector3(x, y, 0);
			Player.Rigidbody2D.velocity = Vector2.zero;
		}

		static void WaitFor(Session s, Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !done(); t += 0.05f) s.Do("wait 0.05");
			Assert.True(done());
		}

		[Fact]
		public void RaisedSpikesHurtThePlayerAndLoweredOnesDoNot()
		{
			Session s = new Session().ToLevel();
			Collider2D spikes = Session.Find<Collider2D>("SpikeTrap");
			Place(Scenes.SpikeTrapX, Scenes.GroundTop);
			WaitFor(s, () => Data.PlayerCurrHP < 500, 3);		// they rise on their own
			Assert.Contains("SpikeTrap spikes up", s.Show());
			Assert.Equal(450, Data.PlayerCurrHP);		// DMG 10: a tenth of 500
			Assert.True(Player.Stun);
			Assert.True(Player.transform.position.x > Scenes.SpikeTrapX);	// pushed away from the centre

			// Lowered, they let him walk onto them; on their cycle they rise under him again.
			WaitFor(s, () => !spikes.enabled, 3);
			Place(Scenes.SpikeTrapX + 2, Scenes.GroundTop);
			s.Do("hold LeftArrow 0.3", "wait 1");
			Assert.InRange(Player.transform.position.x, Scenes.SpikeTrapX - 1, Scenes.SpikeTrapX + 1);
			Assert.Contains("SpikeTrap spikes down", s.Show());
			Assert.Equal(450, Data.PlayerCurrHP);
			WaitFor(s, () => Data.PlayerCurrHP < 450, 2);
			Assert.Equal(400, Data.PlayerCurrHP);
			s.NoErrors();
		}

		[Fact]
		public void TheMovingPlatformCarriesThePlayerBetweenItsEnds()
		{
			Session s = new Session().ToLevel();
			Transform platform = GameObject.Find("MovingPlatform").transform.Find("Platform");
			WaitFor(s, () => Math.Abs(platform.position.x - Scenes.PlatformEndX) < 0.05f, 8);
			Place(Scenes.PlatformEndX + 0.5f, Scenes.PlatformY + 1);
			s.Do("wait 0.5");
			Assert.Equal(platform.gameObject, Player.MovingPlatform);
			Assert.True(Player.Grounded);

			WaitFor(s, () => Math.Abs(platform.position.x - Scenes.PlatformStartX) < 0.05f, 7);
			Assert.InRange(Player.transform.position.x, Scenes.PlatformStartX + 0.4f, Scenes.PlatformStartX + 0.6f);
			Assert.Equal(Top(platform), Player.transform.position.y, 2);
			WaitFor(s, () => Math.Abs(platform.position.x - Scenes.PlatformEndX) < 0.05f, 7);
			Assert.InRange(Player.transform.position.x, Scenes.PlatformEndX + 0.4f, Scenes.PlatformEndX + 0.6f);
			Assert.Matches(@"Platform at \(-1(79\.9|80\.0)\d, 1\.55\)", s.Show());

			Place(Scenes.PlatformEndX + 4, Scenes.GroundTop);	// off the platform: it goes on alone
			s.Do("wait 0.5");
			Assert.Null(Player.MovingPlatform);
			float x = Player.transform.position.x;
			s.Do("wait 3");
			Assert.Equal(x, Player.transform.position.x, 3);
			s.NoErrors();
		}

		[Fact]
		public void TheAntechamberIsCrossedUnderTheAxeOverTheBladeUpTheLiftAlongThePlatformsAndByTheRope()
		{
			Session s = Session.ContinueAt(1, Scenes.ArriveFromLeftX);
			s.Do("hold RightArrow 1.7", "wait 1");
			Assert.Equal(450, Data.PlayerCurrHP);				// the axe's blade swept through him
			Assert.True(Player.transform.position.x < Scenes.AxeX);		// and threw him back

			// A running jump clears the spinning blade, another lands in the cage; its switch lifts it.
			s.Do("hold RightArrow 0.9", "axis Horizontal 1", "wait 0.2", "press UpArrow", "wait 0.8", "press UpArrow", "wait 0.5",
				"axis Horizontal 0", "press RightArrow", "wait 0.3");
			Transform cage = GameObject.Find("CagePlatform").transform.Find("Platform");
			Assert.Equal(cage.gameObject, Player.MovingPlatform);
			Assert.Equal(450, Data.PlayerCurrHP);
			s.Do("press DownArrow", "wait 5.3");	// and waits there for the turning platform to lie flat again
			Assert.Equal(Scenes.GroundTop + Scenes.LiftRise + 0.1f, Top(cage), 1);
			Assert.Equal(Top(cage), Player.transform.position.y, 2);

			// From the top he jumps along the vanishing and the turning platform onto the floating stone.
			VanishPlatform vanish = Session.Find<VanishPlatform>("VanishPlatform");
			s.Do("axis Horizontal 1", "press UpArrow", "wait 0.6");
			Assert.Equal(Top(vanish), Player.transform.position.y, 2);
			s.Do("press UpArrow", "wait 0.6");
			Assert.Equal(Top(Session.Find<RotatingPlatform>("RotatingPlatform")), Player.transform.position.y, 2);
			Assert.True(vanish.transform.Find("Container/Piece0").GetComponent<SpriteRenderer>().color.a < 1);	// fading behind him
			FloatingStone stone = Session.Find<FloatingStone>("FloatingStone");
			s.Do("press UpArrow", "wait 0.65");
			Assert.Equal(stone.gameObject, Player.MovingPlatform);
			Assert.Equal(Top(stone), Player.transform.position.y, 2);

			// He runs off it to the spring; a hop onto it throws him up to the rope.
			JumpPlatform spring = Session.Find<JumpPlatform>("JumpPlatform");
			s.Do("wait 1.25", "axis Horizontal 0", "press RightArrow", "press UpArrow", "wait 0.15", "hold RightArrow 0.15", "wait 1");
			Assert.Equal(1, spring.GetComponent<AudioSource>().PlayCount);
			Assert.False(spring.GetComponent<Animator>().GetBool("Action"));	// its clip sprang back
			Assert.True(Player.RopeHang);
			Assert.Equal(Scenes.GroundTop + Scenes.RopeY - 1.55f, Player.transform.position.y, 2);

			// Along the rope the lizard runs into him and knocks him down; he walks on.
			s.Do("hold RightArrow 1");
			WaitFor(s, () => Data.PlayerCurrHP < 450, 6);
			Assert.Equal(425, Data.PlayerCurrHP);
			Assert.False(Player.RopeHang);
			s.Do("wait 1.5", "hold RightArrow 1");
			Assert.True(Player.transform.position.x > Scenes.RopeX + 2);
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);
			s.NoErrors();
		}

		[Fact]
		public void TheLiftGoesBackDownOnlyWithThePlayerOnIt()
		{
			Session s = Session.ContinueAt(1, Scenes.ArriveFromLeftX);
			CagePlatform lift = Session.Find<CagePlatform>("CagePlatform");
			Transform cage = lift.transform.Find("Platform");
			Place(Scenes.LiftX, 0.5f);
			s.Do("wait 1");
			Assert.Equal(cage.position.y, lift.transform.position.y, 3);	// it waits for the switch
			Assert.True(cage.Find("Chains/Chain1").gameObject.activeSelf);
			s.Do("press DownArrow");
			WaitFor(s, () => !lift.CanMove, 3);
			Assert.False(cage.Find("Chains/Chain1").gameObject.activeSelf);		// wound up past the gear
			Assert.NotEqual(0, lift.transform.Find("Gear/Image").eulerAngles.z);
			Place(Scenes.LiftX, Scenes.GroundTop);							// under it, at the switch
			s.Do("wait 0.3", "press DownArrow", "wait 1");
			Assert.True(lift.CanMove);
			Assert.Equal(Scenes.GroundTop + Scenes.LiftRise, cage.position.y, 1);		// empty, it does not go down
			Place(Scenes.LiftX, Top(cage) + 0.5f);
			WaitFor(s, () => !lift.CanMove, 10);							// with the player it does
			Assert.InRange(cage.position.y, Scenes.GroundTop - 0.05f, Scenes.GroundTop + 0.05f);
			Assert.Equal(Top(cage), Player.transform.position.y, 1);
			s.NoErrors();
		}

		[Fact]
		public void VanishingPlatformsFadeUnderThePlayerAndComeBackUnlessOnlyOnce()
		{
			Session s = Session.ContinueAt(1, Scenes.ArriveFromLeftX);
			VanishPlatform again = Session.Find<VanishPlatform>("VanishPlatform");
			VanishPlatform once = Scenes.VanishPlatform(null, Scenes.SpringX - 3, 2);
			once.OnyOneTime = true;
			Place(Scenes.VanishX, Top(again) + 0.5f);
			s.Do("wait 0.5");
			Assert.Equal(Top(again), Player.transform.position.y, 2);
			s.Do("wait 1.2");
			Assert.False(again.GetComponent<Collider2D>().enabled);
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);		// fell through
			s.Do("wait 3.1");
			Assert.True(again.GetComponent<Collider2D>().enabled);
			Assert.True(again.transform.Find("Container/Piece0").GetComponent<SpriteRenderer>().color.a >= 1);
			Place(Scenes.SpringX - 3, 2.5f);
			s.Do("wait 5");
			Assert.False(once.GetComponent<Collider2D>().enabled);				// gone for good
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);
			s.NoErrors();
		}

		[Fact]
		public void TrapsSwingSpinAndRunAndThePlatformTurns()
		{
			Session s = Session.ContinueAt(1, Scenes.ArriveFromLeftX);
			SwingingAxe axe = Session.Find<SwingingAxe>("SwingingAxe");
			RotatingBlade blade = Session.Find<RotatingBlade>("RotatingBlade");
			LizardRopeTrap lizard = Session.Find<LizardRopeTrap>("LizardRopeTrap");
			Transform turning = GameObject.Find("RotatingPlatform").transform;
			Assert.Null(lizard.transform.Find("Min"));
			WaitFor(s, () => lizard.transform.localScale.x == 1, 3);
			WaitFor(s, () => lizard.transform.localScale.x == -1, 6);	// at Min it turns toward Max
			Assert.InRange(lizard.transform.position.x, Scenes.RopeX - 2.5f, Scenes.RopeX - 2.4f);
			WaitFor(s, () => axe.StartPos == -1, 3);
			float z = axe.transform.eulerAngles.z;
			Assert.InRange(z, 60, 76);						// a little past the right end, coming back
			s.Do("wait 0.3");
			Assert.True(axe.transform.eulerAngles.z < z - 1);
			z = blade.transform.eulerAngles.z;
			s.Do("wait 0.5");
			Assert.Equal(90, (z - blade.transform.eulerAngles.z + 360) % 360, 0);	// 180 degrees a second
			Func<float> quarter = () => (turning.eulerAngles.z + 45) % 90 - 45;		// off the nearest quarter
			WaitFor(s, () => Math.Abs(quarter()) > 1, 3);
			WaitFor(s, () => Math.Abs(quarter()) < 0.1f, 2);
			z = turning.eulerAngles.z;
			s.Do("wait 1.5");											// a quarter every 2 s, turned in 1
			Assert.InRange((turning.eulerAngles.z - z + 360) % 360, 40, 50);

			// Its box turns with it: standing on it as it lies flat, he is tipped off as it stands upright.
			Func<bool> flat = () => Top(turning) < turning.position.y + 0.2f;
			WaitFor(s, () => !flat(), 4);
			WaitFor(s, flat, 4);
			Place(Scenes.TurningX - 1, Top(turning));
			s.Do("wait 0.3");
			Assert.Equal(Top(turning), Player.transform.position.y, 2);
			s.Do("wait 3");
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);
			s.NoErrors();
		}

		[Fact]
		public void TheRopeHoldsTheFallingPlayerUntilHeLetsGo()
		{
			Session s = Session.ContinueAt(1, Scenes.ArriveFromLeftX);
			float rope = Scenes.GroundTop + Scenes.RopeY;
			Place(Scenes.RopeX + 2, rope - 1.3f);
			s.Do("wait 0.5");
			Assert.True(Player.RopeHang);
			Assert.Equal(rope - 1.55f, Player.transform.position.y, 2);
			s.Do("axis Vertical -1", "wait 0.1", "axis Vertical 0", "wait 1");
			Assert.False(Player.RopeHang);
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);
			Assert.Equal(500, Data.PlayerCurrHP);
			s.NoErrors();
		}

		[Fact]
		public void TheSceneryDriftsAroundItsPlace()
		{
			Session s = Session.ContinueAt(3, Scenes.ArriveFromLeftX);
			Transform far = GameObject.Find("Background").transform.Find("Far"), near = GameObject.Find("Background").transform.Find("Near");
			s.Do("hold RightArrow 5");
			Assert.Equal(-2, far.localPosition.x, 1);		// the layers slid against the steps until the first was 2 off
			Assert.Equal(-4, near.localPosition.x, 1);
			Transform cloud = GameObject.Find("Clouds").transform.Find("Cloud");
			Assert.InRange(Math.Abs(cloud.localPosition.x), 0.02f, 5);
			Assert.Equal(0.4f, cloud.localPosition.z);
			Assert.InRange(Math.Abs(GameObject.Find("Fog").transform.position.x - Scenes.FogX), 0.4f, 1.5f);
			Transform luminion = GameObject.Find("Luminion").transform;
			Vector3 l = luminion.position;
			Assert.InRange(l.x, Scenes.LuminionX - 0.5f, Scenes.LuminionX + 0.5f);
			Assert.InRange(l.y, Scenes.GroundTop + 1, Scenes.GroundTop + 2);
			Assert.NotEqual(new Vector3(Scenes.LuminionX, Scenes.GroundTop + 1.5f, 0), l);
			Assert.InRange(Math.Abs(luminion.localScale.x), 0.8f, 1);
			Transform stone = GameObject.Find("FloatingStone").transform;
			Assert.InRange(Math.Abs(stone.position.y - Scenes.GroundTop - 3), 0.1f, 1.3f);
			Assert.Equal(Scenes.StoneSceneryX, stone.position.x);
			s.NoErrors();
		}

		[Fact]
		public void StormsDripsEyesAndSoundsKeepTheirTimes()
		{
			Session s = Session.ContinueAt(3, Scenes.ArriveFromLeftX);
			Thunder storm = Session.Find<Thunder>("Thunder");
			GameObject bolt = null;
			WaitFor(s, () => (bolt = Array.Find(storm.Thunders, b => b.activeSelf)) != null, 7);
			Assert.True(storm.Flash.activeSelf);
			Assert.Equal("Thunder", bolt.GetComponent<Animator>().CurrentState);
			Assert.InRange(bolt.transform.localPosition.x, -9, 5);
			s.Do("wait 0.3");
			Assert.False(storm.Flash.activeSelf);
			s.Do("wait 1");
			Assert.False(bolt.activeSelf);

			// He walks to the eye in its hole and strikes the web: it tears and drops a seed.
			CryptHoleEye eye = Session.Find<CryptHoleEye>("CryptHoleEye");
			s.Do("hold RightArrow 3.95", "wait 0.3");
			AudioDistance sound = Scenes.AudioDistance(null, Player.transform.position.x + 10, Scenes.GroundTop);
			s.Do("wait 0.1");
			Assert.Equal(2 / 3f, sound.GetComponent<AudioSource>().volume, 2);	// 10 units of 30 away
			SpriteRenderer look = eye.GetComponent<SpriteRenderer>();
			WaitFor(s, () => look.color.a == 0, 6);			// it blinks
			s.Do("wait 0.25");
			Assert.Equal(1, look.color.a);
			s.Do("press A", "wait 0.2");
			Assert.False(eye.Web.activeSelf);
			Assert.Equal(1, eye.GetComponent<AudioSource>().PlayCount);
			s.Do("wait 1.5");
			Assert.Equal(1, Data.MaterialQuantity[33 - 1]);		// picked up where it fell

			Animator drip = Session.Find<Animator>("WaterDrop");
			int splashes = drip.GetComponent<AudioSource>().PlayCount;
			WaitFor(s, () => drip.GetBool("Drop"), 12);
			WaitFor(s, () => UnityEngine.Object.FindObjectOfType<RemoveDrop>() != null, 1);	// the drip clip lets it go
			s.Do("wait 1.5");
			Assert.Null(UnityEngine.Object.FindObjectOfType<RemoveDrop>());		// it fell and splashed
			Assert.Equal(splashes + 1, drip.GetComponent<AudioSource>().PlayCount);
			Assert.False(drip.GetBool("Drop"));
			s.NoErrors();
		}
	}
}
