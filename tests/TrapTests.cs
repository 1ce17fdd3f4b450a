using System;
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
		public void TheCageLiftAndTheFloatingStoneCarryThePlayer()
		{
			Session s = new Session().ToLevel();
			CagePlatform lift = Scenes.CagePlatform(null, -172, 3);
			Transform cage = lift.transform.Find("Platform");
			Place(-172, 0.5f);
			s.Do("wait 1");
			Assert.Equal(cage.position.y, lift.transform.position.y, 3);	// it waits for the switch
			Assert.True(cage.Find("Chains/Chain1").gameObject.activeSelf);
			lift.CanMove = true;			// as its Switch does
			WaitFor(s, () => !lift.CanMove, 3);
			Assert.Equal(Scenes.GroundTop + 3, cage.position.y, 1);
			Assert.Equal(Top(cage), Player.transform.position.y, 1);
			Assert.False(cage.Find("Chains/Chain1").gameObject.activeSelf);		// wound up past the gear
			Assert.NotEqual(0, lift.transform.Find("Gear/Image").eulerAngles.z);
			Place(-168, Scenes.GroundTop);
			lift.CanMove = true;
			s.Do("wait 1");
			Assert.Equal(Scenes.GroundTop + 3, cage.position.y, 1);		// empty, it does not go down
			Place(-172, Scenes.GroundTop + 3.5f);
			WaitFor(s, () => !lift.CanMove, 10);							// with the player it does
			Assert.InRange(cage.position.y, Scenes.GroundTop - 0.05f, Scenes.GroundTop + 0.05f);
			Assert.Equal(Top(cage), Player.transform.position.y, 1);

			UnityEngine.Random.InitState(1);
			FloatingStone stone = Scenes.FloatingStone(null, -176, 2, true);
			Place(-176, 3);
			s.Do("wait 0.5");
			float y = stone.transform.position.y;
			s.Do("wait 2");
			Assert.True(Math.Abs(stone.transform.position.y - y) > 0.15f);
			Assert.Equal(Top(stone), Player.transform.position.y, 2);
			s.NoErrors();
		}

		[Fact]
		public void VanishingPlatformsFadeUnderThePlayerAndTheSpringThrowsHimUp()
		{
			Session s = new Session().ToLevel();
			VanishPlatform once = Scenes.VanishPlatform(null, -176, 2);
			once.OnyOneTime = true;
			VanishPlatform again = Scenes.VanishPlatform(null, -172, 2);
			Place(-172, 2.5f);
			s.Do("wait 0.5");
			Assert.Equal(2, Player.transform.position.y, 2);
			s.Do("wait 1");
			Assert.False(again.GetComponent<Collider2D>().enabled);
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);		// fell through
			s.Do("wait 3.1");
			Assert.True(again.GetComponent<Collider2D>().enabled);
			Assert.True(again.transform.Find("Container/Piece0").GetComponent<SpriteRenderer>().color.a >= 1);
			Place(-176, 2.5f);
			s.Do("wait 5");
			Assert.False(once.GetComponent<Collider2D>().enabled);				// gone for good
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);

			JumpPlatform spring = Scenes.JumpPlatform(null, -168);
			Place(-168, 1);
			s.Do("wait 0.5");
			Assert.Equal(1, spring.GetComponent<AudioSource>().PlayCount);
			Assert.True(Player.transform.position.y > 1.5f);
			s.Do("wait 0.3");
			Assert.False(spring.GetComponent<Animator>().GetBool("Action"));	// its clip sprang back
			s.NoErrors();
		}

		[Fact]
		public void TrapsSwingSpinAndRunAndThePlatformTurns()
		{
			Session s = new Session().ToLevel();
			Place(-172, Scenes.GroundTop);
			s.Do("wait 0.2");
			SwingingAxe axe = Scenes.SwingingAxe(null, -172, 3.5f, 3);
			RotatingBlade blade = Scenes.RotatingBlade(null, -176, 3);
			LizardRopeTrap lizard = Scenes.LizardRopeTrap(null, -170, 4, -171, -169);
			RotatingPlatform turning = Scenes.RotatingPlatform(null, -168, 3);
			s.Do("wait 0.05");
			Assert.Equal(300, axe.transform.eulerAngles.z, 0);
			Assert.Null(lizard.transform.Find("Min"));
			WaitFor(s, () => lizard.transform.localScale.x == -1, 1);	// at Min it turns toward Max
			Assert.Equal(-171, lizard.transform.position.x, 1);
			WaitFor(s, () => Data.PlayerCurrHP < 500, 3);		// the blade sweeps through the player
			Assert.Equal(450, Data.PlayerCurrHP);
			WaitFor(s, () => axe.StartPos == -1, 3);
			float z = axe.transform.eulerAngles.z;
			Assert.InRange(z, 60, 76);						// a little past the right end, coming back
			WaitFor(s, () => Math.Abs(turning.transform.eulerAngles.z - 90) < 0.1f, 2);
			Assert.True(axe.transform.eulerAngles.z < z - 1);
			z = blade.transform.eulerAngles.z;
			s.Do("wait 0.5");
			Assert.Equal(90, (z - blade.transform.eulerAngles.z + 360) % 360, 0);	// 180 degrees a second
			Assert.Equal(90, turning.transform.eulerAngles.z, 1);
			s.NoErrors();
		}

		[Fact]
		public void TheRopeHoldsTheFallingPlayerUntilHeLetsGo()
		{
			Session s = new Session().ToLevel();
			Scenes.Rope(null, -172, 2.5f, 4);
			s.Do("wait 0.1");
			Place(-172, 2);
			s.Do("wait 1");
			Assert.True(Player.RopeHang);
			Assert.Equal(0.95f, Player.transform.position.y, 2);
			s.Do("axis Vertical -1", "wait 0.1", "axis Vertical 0", "wait 1");
			Assert.False(Player.RopeHang);
			Assert.Equal(Scenes.GroundTop, Player.transform.position.y, 2);
			s.NoErrors();
		}

		[Fact]
		public void TheSceneryDriftsAroundItsPlace()
		{
			Session s = new Session().ToLevel();
			UnityEngine.Random.InitState(3);
			Place(-168, Scenes.GroundTop);
			Clound cloud = Scenes.Cloud(null, -170, 6);
			Fog fog = Scenes.Fog(null, -172, 1);
			Luminion luminion = Scenes.Luminion(null, -174, 2);
			FloatingStone stone = Scenes.FloatingStone(null, -176, 3, false);
			Background background = Scenes.Background(null, -170, 5);
			s.Do("hold LeftArrow 5");
			Assert.True(Player.transform.position.x < -195);
			Transform far = background.Elements[0], near = background.Elements[1];
			Assert.Equal(2, far.localPosition.x, 1);		// the layers slid against the steps until the first was 2 off
			Assert.Equal(4, near.localPosition.x, 1);
			Assert.InRange(Math.Abs(cloud.transform.localPosition.x), 0.02f, 5);
			Assert.Equal(0.4f, cloud.transform.localPosition.z);
			Assert.InRange(Math.Abs(fog.transform.position.x + 172), 0.4f, 1.5f);
			Vector3 l = luminion.transform.position;
			Assert.InRange(l.x, -174.5f, -173.5f);
			Assert.InRange(l.y, 1.5f, 2.5f);
			Assert.NotEqual(new Vector3(-174, 2, 0), l);
			Assert.InRange(Math.Abs(luminion.transform.localScale.x), 0.8f, 1);
			Assert.InRange(Math.Abs(stone.transform.position.y - 3), 0.1f, 1.3f);
			Assert.Equal(-176, stone.transform.position.x);
			s.NoErrors();
		}

		[Fact]
		public void StormsDripsEyesAndSoundsKeepTheirTimes()
		{
			Session s = new Session().ToLevel();
			UnityEngine.Random.InitState(5);
			Place(-172, Scenes.GroundTop);
			s.Do("wait 0.2");
			Thunder storm = Scenes.Thunder(null, -172, 8);
			WaterDrop dripping = Scenes.WaterDrop(null, -175, 4);
			GameObject bone = Build.Prefab("Bone"), gem = Build.Prefab("Gem");
			BoxCollider2D attack = Player.transform.Find("Attack").GetComponent<BoxCollider2D>();
			CryptHoleEye eye = Scenes.CryptHoleEye(null, attack.bounds.center.x, attack.bounds.center.y, new[] { bone, gem }, new[] { 100, 0 });
			AudioDistance sound = Scenes.AudioDistance(null, -162, Scenes.GroundTop);
			s.Do("wait 0.1");
			Assert.Equal(0.7f, sound.GetComponent<AudioSource>().volume, 2);	// 10 units of 30 away

			SpriteRenderer look = eye.GetComponent<SpriteRenderer>();
			WaitFor(s, () => look.color.a == 0, 6);			// it blinks
			s.Do("wait 0.25");
			Assert.Equal(1, look.color.a);
			s.Do("press A", "wait 0.2");
			Assert.False(eye.Web.activeSelf);
			Assert.Equal(1, eye.GetComponent<AudioSource>().PlayCount);
			s.Do("wait 0.4");
			Assert.NotNull(GameObject.Find("Bone(Clone)"));
			Assert.Null(GameObject.Find("Gem(Clone)"));

			GameObject bolt = null;
			WaitFor(s, () => (bolt = Array.Find(storm.Thunders, b => b.activeSelf)) != null, 7);
			Assert.True(storm.Flash.activeSelf);
			Assert.Equal("Thunder", bolt.GetComponent<Animator>().CurrentState);
			Assert.InRange(bolt.transform.localPosition.x, -9, 5);
			s.Do("wait 0.3");
			Assert.False(storm.Flash.activeSelf);
			s.Do("wait 1");
			Assert.False(bolt.activeSelf);

			Animator drip = dripping.GetComponent<Animator>();
			WaitFor(s, () => drip.GetBool("Drop"), 12);
			WaitFor(s, () => UnityEngine.Object.FindObjectOfType<RemoveDrop>() != null, 1);	// the drip clip lets it go
			s.Do("wait 1.5");
			Assert.Null(UnityEngine.Object.FindObjectOfType<RemoveDrop>());		// it fell and splashed
			Assert.Equal(1, dripping.GetComponent<AudioSource>().PlayCount);
			Assert.False(drip.GetBool("Drop"));
			s.NoErrors();
		}
	}
}
