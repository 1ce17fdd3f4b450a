using UnityEngine;
using Xunit;

namespace Tests
{
	public class PauseMenuTests
	{
		static PlayerControl Player { get { return Session.Find<PlayerControl>("Player"); } }
		static GameData Data { get { return Session.Global.GameData; } }
		static GameObject Menu { get { return Camera.main.transform.Find("Menu").gameObject; } }
		static GameObject Page(string name) { return Menu.transform.Find(name).gameObject; }

		[Fact]
		public void MenuUsesAnItemFromTheListAndBySlotKeyEquipsAWeaponAndShowsTheStatus()
		{
			Session s = new Session().ToLevel();
			// A rest at the bonfire gives three Healing Herbs (half of max HP each, in slot 1 by default); then the
			// sword from the chest left of it; the Zombie's blows, then the pit for half his HP.
			s.Do("hold RightArrow 1.4", "wait 0.5", "press DownArrow", "wait 2.5", "press D", "wait 0.3");
			s.Do("hold LeftArrow 0.8", "wait 0.3", "press DownArrow", "wait 1", "hold LeftArrow 12", "press UpArrow", "hold LeftArrow 5", "wait 1");
			s.Do("press UpArrow", "hold LeftArrow 0.5", "wait 1.5");
			Assert.Contains("HPText: \"50/500\"", s.Show());

			s.Do("press Space", "wait 0.3");
			Assert.True(Menu.activeSelf);
			Assert.True(Player.Stop);
			Assert.Contains("Name: \"Items\"", s.Show());
			s.Do("press D", "wait 0.3");
			Assert.False(Menu.activeSelf);
			Assert.False(Player.Stop);

			s.Do("press Space", "wait 0.3", "press A", "wait 0.3");
			string shown = s.Show();
			Assert.Contains("Name: \"Healing Herb\"", shown);
			// Cancel closes the question, and its A does not open it again.
			s.Do("press A", "wait 0.2", "press DownArrow", "press A", "wait 0.2");
			Assert.DoesNotContain("Text: \"Use\"", s.Show());
			s.Do("press A", "wait 0.2");
			Assert.Contains("Text: \"Use\"", s.Show());
			s.Do("press A", "wait 0.2");
			Assert.False(Menu.activeSelf);
			Assert.Equal(2, Data.ItemQuantity[0]);
			s.Do("wait 1");		// the use clip brings the item out
			Assert.Contains("HPText: \"300/500\"", s.Show());

			s.Do("press Q", "wait 0.2");
			Assert.Equal(1, Data.ItemQuantity[0]);
			s.Do("wait 1");
			Assert.Contains("HPText: \"500/500\"", s.Show());	// up to his max
			s.Do("press Q", "wait 1.2");
			Assert.Equal(0, Data.ItemQuantity[0]);
			s.Do("press Space", "wait 0.3", "press A", "wait 0.3");
			Assert.Contains("ButtonCount: \"1/1\"", s.Show());		// the herbs are gone from the list; the rest's bell is left
			Assert.False(Page("Inventory").transform.Find("Consumables/ScrollView/Item1/Container").gameObject.activeSelf);

			s.Do("press D", "wait 0.2", "press DownArrow", "wait 0.2", "press A", "wait 0.3");
			Assert.Contains("Name: \"Short Sword\"", s.Show());
			s.Do("press A", "wait 0.2");
			Assert.True(Data.Sword);
			Assert.Equal(1, Data.EquipID);
			Assert.Equal(1, Data.WeaponNumberID);
			Assert.True(Player.transform.Find("PlayerWeapons/Sword").gameObject.activeSelf);	// in his hand at once
			// Its ATK 30 and its ranks: strength C (5 * 0.7) and dexterity E (5 * 0.5).
			Assert.Equal(30 + 3 + 2, Data.EquipAttackBonus);
			s.Do("press D", "wait 0.2", "press DownArrow", "wait 0.2", "press A", "wait 0.3");
			string status = s.Show();
			Assert.Contains("ATK: \"120 + 35\"", status);
			// Its tips name the keys it takes: D (B) for Back, X for Help.
			Assert.Contains("Key1: \"[D]\"", status);
			Assert.Contains("Key2: \"[X]\"", status);
			s.Do("joystick Pad");
			Assert.Contains("Button2: \"(X)\"", s.Show());
			s.Do("joystick");
			s.Do("press D", "wait 0.2", "press D", "wait 0.3");
			Assert.False(Menu.activeSelf);
			s.NoErrors();
		}

		[Fact]
		public void WithAPadAtTheLevelsLoadTheShortcutBarShowsThePadRowWithoutErrors()
		{
			Session s = new Session().ToMainMenu().Do("joystick Pad", "press Joystick Button 0", "wait 3");
			string shown = s.Show();
			Assert.Contains("ShortcutContainer1Joystick", shown);
			Assert.DoesNotContain("ShortcutContainer1Keyboard", shown);
			s.NoErrors();
		}

		[Fact]
		public void PagesWrapAroundAndTheMenuGoesToSaveAndExitFromTheTop()
		{
			Session s = new Session().ToLevel();
			s.Do("press Space", "wait 0.3", "press A", "wait 0.3", "press LeftArrow", "wait 0.3");
			Assert.Contains("PageName: \"Key Items\"", s.Show());
			s.Do("press RightArrow", "wait 0.3");
			Assert.Contains("PageName: \"Consumables\"", s.Show());
			s.Do("press D", "wait 0.2", "press DownArrow", "wait 0.2", "press A", "wait 0.3", "press LeftArrow", "wait 0.3");
			Assert.Contains("PageName: \"Thermo Gauntlets\"", s.Show());
			s.Do("press D", "wait 0.2", "press UpArrow", "press UpArrow", "press UpArrow", "press UpArrow", "wait 0.2");
			Assert.Equal(4, Menu.GetComponent<GameMenu>().IDCount);
			s.Do("press A", "wait 0.2");		// the fourth entry opens nothing
			Assert.True(Menu.GetComponent<GameMenu>().MainMenu);
			s.Do("press DownArrow", "press DownArrow", "wait 0.1", "press A", "wait 2");
			Assert.Equal("MainMenu", UnityEngine.Engine.SceneName);
			s.NoErrors();
		}

		[Fact]
		public void AnItemCannotBeUsedUnderTheMalusOrWhenNoneIsLeft()
		{
			Session s = new Session().ToLevel();
			Data.ItemQuantity[0] = 1;
			Data.EffectMalusStopItem = true;
			s.Do("press Q", "wait 0.2");
			Assert.Equal(1, Data.ItemQuantity[0]);
			Assert.False(Player.UseItem);
			s.Do("press Space", "wait 0.3", "press A", "wait 0.3", "press A", "wait 0.2");
			Assert.False(Page("Inventory").transform.Find("ConfirmUse") != null && Page("Inventory").transform.Find("ConfirmUse").gameObject.activeSelf);
			Assert.DoesNotContain("Text: \"Use\"", s.Show());
			s.Do("press D", "wait 0.2", "press D", "wait 0.3");

			Data.EffectMalusStopItem = false;
			Data.ItemQuantity[0] = 0;
			s.Do("press Q", "wait 0.2");
			Assert.Equal(0, Data.ItemQuantity[0]);
			Assert.False(Player.UseItem);
			s.NoErrors();
		}

		[Fact]
		public void EquippingOverAnotherWeaponReplacesItAndConfirmingTheEquippedOneTakesItOff()
		{
			Session s = new Session().ToLevel();
			Data.SwordList[0] = Data.SwordList[1] = true;
			s.Do("press Space", "wait 0.3", "press DownArrow", "wait 0.2", "press A", "wait 0.3", "press A", "wait 0.2");
			Assert.Equal(1, Data.EquipID);
			s.Do("press DownArrow", "wait 0.2", "press A", "wait 0.2");
			Assert.True(Data.Sword);
			Assert.Equal(2, Data.EquipID);
			// The Long Sword alone: ATK 45, strength B (5 * 0.8) and dexterity D (5 * 0.6), not added to the first.
			Assert.Equal(45 + 4 + 3, Data.EquipAttackBonus);
			s.Do("press A", "wait 0.2");
			Assert.False(Data.Sword);
			Assert.Equal(0, Data.EquipID);
			Assert.Equal(0, Data.EquipAttackBonus);
			s.NoErrors();
		}
	}
}
