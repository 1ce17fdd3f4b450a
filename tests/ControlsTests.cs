using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ControlsTests
	{
		/// <summary>From the start to the main menu's options window, on the keyboard.</summary>
		static Session Options(Session s) { return s.ToMainMenu().Do("wait 2", "press DownArrow", "press DownArrow", "press A", "wait 0.2"); }

		/// <summary>The gamepad's D-pad pushed down (or up) so many times.</summary>
		static string[] Pad(int times, int way = -1)
		{
			List<string> c = new List<string>();
			for (int i = 0; i < times; i++) c.AddRange(new[] { "axis Joystick Axis 7 " + way, "wait 0.05", "axis Joystick Axis 7 0", "wait 0.05" });
			return c.ToArray();
		}

		/// <summary>With the gamepad, from the main menu to the gamepad mapping page.</summary>
		static Session GamepadPage(Session s)
		{
			s.ToMainMenu().Do("wait 2", "joystick Pad").Do(Pad(2)).Do("press Joystick Button 0", "wait 0.1");
			return s.Do(Pad(3)).Do("press Joystick Button 0", "wait 0.1");
		}

		static string Row(int id) { return GameObject.Find("JoystickMapping").transform.Find("Button" + id + "/Text").GetComponent<TextMesh>().text; }

		[Fact]
		public void KeyboardMappingTakesTheKeyPressedAndKeepsItForTheNextStart()
		{
			Session s = Options(new Session());
			// The tips follow the device in use.
			Assert.Contains("Keyboard\n            Key1: \"[A]\"", s.Show().Replace("\r", ""));
			s.Do("joystick Pad");
			Assert.Contains("Joypad\n            Button1: \"(A)\"", s.Show().Replace("\r", ""));
			s.Do("joystick");

			s.Do("press DownArrow", "press DownArrow", "press A", "wait 0.2", "press DownArrow", "press DownArrow", "press A");
			Assert.Contains("Text: \"Press a key...\"", s.Show());
			s.Do("press Z", "wait 0.2");
			Assert.Contains("Text: \"Jump:  Z\"", s.Show());
			Assert.Equal(KeyCode.UpArrow, Session.Global.GameControl.JumpKey);
			s.Do("press D", "wait 0.1");
			Assert.Equal(KeyCode.Z, Session.Global.GameControl.JumpKey);
			Assert.Contains("OptionMenu", s.Show());
			s.NoErrors();

			s = s.Restart();
			Assert.Equal(KeyCode.Z, Session.Global.GameControl.JumpKey);
		}

		[Fact]
		public void GamepadMappingTakesAButtonOrOnlyAnAxisAndKeepsThem()
		{
			Session s = GamepadPage(new Session());
			Assert.Contains("Title: \"Gamepad Mapping: connected\"", s.Show());
			s.Do(Pad(1)).Do("press Joystick Button 0", "wait 0.1");
			Assert.Equal("Press a button...", Row(2));
			s.Do("press Joystick Button 9", "wait 0.2");
			Assert.Equal("Joystick Button 9", Row(2));

			// Row 7, the trigger, is an axis row: a button leaves it waiting, an axis is taken.
			s.Do(Pad(5)).Do("press Joystick Button 0", "wait 0.1", "press Joystick Button 8", "wait 0.2");
			Assert.Equal("Move an axis...", Row(7));
			s.Do("axis Joystick Axis 3 1", "wait 0.2", "axis Joystick Axis 3 0", "wait 0.1");
			Assert.Equal("Joystick Axis 3", Row(7));
			Assert.Equal("Joystick Button 2", Session.Global.GameControl.JoystickButtonX);
			s.Do("press Joystick Button 1", "wait 0.1");
			Assert.Equal("Joystick Button 9", Session.Global.GameControl.JoystickButtonX);
			Assert.Equal("Joystick Axis 3", Session.Global.GameControl.JoystickButtonRT);
			Assert.Contains("OptionMenu", s.Show());
			s.NoErrors();

			s = s.Restart();
			Assert.Equal("Joystick Button 9", Session.Global.GameControl.JoystickButtonX);
		}

		[Fact]
		public void AKeyBoundElsewhereIsTakenAsGivenAndEditsReachTheControlsOnlyOnBack()
		{
			Session s = Options(new Session());
			string[] keyboardPage = { "press DownArrow", "press DownArrow", "press A", "wait 0.2" };
			s.Do(keyboardPage).Do("press DownArrow", "press DownArrow", "press A", "press S", "wait 0.2", "press D");
			Assert.Equal(KeyCode.S, Session.Global.GameControl.JumpKey);
			Assert.Equal(KeyCode.S, Session.Global.GameControl.EvadeKey);
			// Other (S) puts back the defaults on the page; they are kept only when leaving with Back.
			s.Do(keyboardPage).Do("press S");
			Assert.Contains("Text: \"Jump:  UpArrow\"", s.Show());
			Assert.Equal(KeyCode.S, Session.Global.GameControl.JumpKey);
			s.Do("press D");
			Assert.Equal(KeyCode.UpArrow, Session.Global.GameControl.JumpKey);
			s.NoErrors();
		}

		[Fact]
		public void GamepadDPadAndTriggerRowsCancelTheirOtherKindAndEscapeLeavesARow()
		{
			Session s = GamepadPage(new Session());
			// Row 1: Escape ends the mapping with nothing changed.
			s.Do("press Joystick Button 0", "wait 0.1", "press Escape", "wait 0.2");
			Assert.Equal("Joystick Button 0", Row(1));
			Assert.False(Session.Find<JoystickMappingScrollView>("JoystickMapping").MapButton);
			// Row 8, the trigger as a button, drops the trigger's axis.
			s.Do(Pad(7)).Do("press Joystick Button 0", "wait 0.1", "press Joystick Button 12", "wait 0.2");
			Assert.Equal("Joystick Button 12", Row(8));
			Assert.Equal("None", Row(7));
			// Rows 11 and 12, the D-pad's right and left as buttons: once both are bound its X axis goes.
			s.Do(Pad(3)).Do("press Joystick Button 0", "wait 0.1", "press Joystick Button 13", "wait 0.2");
			Assert.Equal("Joystick Axis 6", Row(9));
			s.Do(Pad(1)).Do("press Joystick Button 0", "wait 0.1", "press Joystick Button 14", "wait 0.2");
			Assert.Equal("None", Row(9));
			s.Do("press Joystick Button 1", "wait 0.1");
			Assert.Equal("None", Session.Global.GameControl.JoystickDPadX);
			Assert.Equal("Joystick Button 13", Session.Global.GameControl.JoystickDPadRight);
			s.NoErrors();
		}

		[Fact]
		public void HelpFillsItsRowsSwapsTheTipsAndClosesWithBack()
		{
			// The pause menu's Equipment page opens its help with X.
			Session s = new Session().ToLevel().Do("press Space", "wait 0.3", "press DownArrow", "wait 0.1", "press A", "wait 0.3");
			GameObject help = Camera.main.transform.Find("Menu/Equipments").GetComponent<EquipmentsWeapons>().Help;
			s.Do("press X", "wait 0.1");
			Assert.True(help.activeSelf);
			string screen = s.Show();
			Assert.Contains("Name1: \"Attack\"", screen);
			Assert.Contains("Description5: \"The extra damage of a critical hit.\"", screen);
			s.Do("joystick Pad");
			Assert.Matches("Joypad\\s+Button1: \"\\(B\\)\"", s.Show());
			s.Do("press Joystick Button 1");
			Assert.False(help.activeSelf);
			s.NoErrors();
		}
	}
}
