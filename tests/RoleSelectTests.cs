/*
 * Tests the role screen, hero stat tables, saved hero levels and the upgrade badge against one
 * booted game that the whole class shares through the Booted fixture. Each test's constructor
 * clears the recorded exceptions, and each test ends with HomeTests.NoException, so an exception
 * is charged to the test that logged it. Panel tests go through OpenRoleScreen, which returns to
 * home first, so a panel left open by an earlier test does not matter. Rewards granted in one test
 * stay in the shared game.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// The role screen (CharacterPanelLogic), hero stats by level (RolePropertyManager), saved hero levels (RoleRunningInfoNew)
// and the item upgrade badge (PowerupLogic): one returning player booted through the player's code path for the class.
public class RoleSelectTests : IClassFixture<RoleSelectTests.Booted>
{
	/// <summary>
	/// xUnit builds this once for the class and disposes it after the last test, which stops the
	/// game.
	/// </summary>
	public class Booted : IDisposable
	{
		public Booted() { SettingsTests.ReturningPlayer(); HomeTests.BootToHome(); }
		public void Dispose() { Program.Stop(); }
	}

	/// <summary>
	/// The fixture parameter only ties the class to the shared game; clearing exceptions here gives
	/// each test its own record.
	/// </summary>
	public RoleSelectTests(Booted _game) { HomeTests.ForgetExceptions(); }

	static GameRunningData Data { get { return GameRunningData.m_pIns; } }
	static CharacterPanelLogic Panel { get { return CharacterPanelLogic.m_pIns; } }

	/// <summary>
	/// Waits 0.1 s after each tap so panel changes settle before the next assertion.
	/// </summary>
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.1f); }

	// From the home screen into the endless mode's role screen, showing TuTu.
	static void OpenRoleScreen()
	{
		// Bringing in the init panel first makes the path start from home, whatever panel the
		// previous test left open.
		UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
		Program.Wait(0.1f);
		Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
		Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
		// SelectSon resets the shown hero to TuTu, the first hero, where the previous-hero button
		// is hidden.
		Panel.SelectSon();
	}

	[Fact]
	public void BrowsingShowsEachLockedHerosChipsAndGemPriceAndStopsAtTheLast()
	{
		OpenRoleScreen();
		Assert.False(Panel.LastRoleBtn.activeSelf);
		Tap("UI Root/CharacterPanel/Invoke_NextPresentShowRole");
		Assert.Equal(HeroType.TTFather, Panel.PreSeeRoleType);
		// TTFather is locked with no chips: 30 chips at 5 gems each gives a price of 150.
		Assert.Equal("150", Panel.text_PanelUnlockCost.text);
		Assert.Equal("/30", Panel.text_CurRoleNeedChipNum.text);
		Assert.Equal("每日登陆获得角色碎片", Panel.text_PanelNeedRoleNum.text);

		// 30 chips at 5 gems: each chip owned takes 5 off the price.
		Data.AcceptReward(ChipType.FatherChip, 10);
		Panel.ShowUnlockPanel(HeroType.TTFather);
		// Ten chips take 50 off the price: 150 - 10 × 5 = 100.
		Assert.Equal("100", Panel.text_PanelUnlockCost.text);
		Assert.Equal("10", Panel.text_CurRoleChipNum.text);

		// Four more steps from TTFather reach XiaoMei, the last hero, where the next-hero button
		// hides.
		for (int i = 0; i < 4; i++) Tap("UI Root/CharacterPanel/Invoke_NextPresentShowRole");
		Assert.Equal(HeroType.XiaoMei, Panel.PreSeeRoleType);
		Assert.False(Panel.NextRoleBtn.activeSelf);
		Assert.Equal("400", Panel.text_PanelUnlockCost.text);
		HomeTests.NoException();
	}

	[Fact]
	public void StartingWithALockedHeroOffersItFirstAndWithTuTuOpensTheBeginItems()
	{
		OpenRoleScreen();
		Panel.ShowAssignRole(HeroType.ZhuangZhuang);
		Tap("UI Root/CharacterPanel/Invoke_StartGame");
		// A locked hero blocks the start: the screen sets the unlock prompt flag and stays on the
		// role panel.
		Assert.True(Panel.ShowNeedUnlockBeforeStartGame);
		Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);

		OpenRoleScreen();
		// Clears the flag left by the first attempt before starting again with TuTu.
		Panel.ShowNeedUnlockBeforeStartGame = false;
		Tap("UI Root/CharacterPanel/Invoke_StartGame");
		Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);
		Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.LastPanelName);
		HomeTests.NoException();
	}

	[Fact]
	public void ShortcutsOpenTheShopUpgradeAndLanternPanelsAndReturnComesBack()
	{
		foreach (var shortcut in new Dictionary<string, PANEL_NAME>
		{
			{ "Invoke_AddCoin", PANEL_NAME.POWERUPS_PANEL }, { "Invoke_Upgrade", PANEL_NAME.UPGRADE_PANEL },
			{ "Invoke_EnterLanternShop", PANEL_NAME.LANTERNSHOPPANEL },
		})
		{
			// Reopened for each shortcut because every shortcut leaves the role screen.
			OpenRoleScreen();
			Tap("UI Root/CharacterPanel/" + shortcut.Key);
			Assert.Equal(shortcut.Value, UILogic.m_pIns.CurPanelName);
		}
		OpenRoleScreen();
		Tap("UI Root/CharacterPanel/Invoke_Return");
		Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
		HomeTests.NoException();
	}

	[Fact]
	public void HeroStatsComeFromTheLevelsRowAndUnownedSuitsLowerTheLevelCap()
	{
		NewRoleProperty third = RolePropertyManager.m_pIns.GetRoleProperty(HeroType.TuTu, 3);
		Assert.Equal(3, third.Hp);
		Assert.Equal(7, third.Attack);
		Assert.Equal(10f, third.CoinBuff);
		// Level 11 is past the ten levels in the table, so no property comes back.
		Assert.Null(RolePropertyManager.m_pIns.GetRoleProperty(HeroType.TuTu, 11));
		Assert.Equal(10, RolePropertyManager.m_pIns.GetMaxRoleLevel(HeroType.TuTu));
		Assert.Equal("小美", RolePropertyManager.m_pIns.GetRoleName(HeroType.XiaoMei));

		// While TuTu's suits are unowned, the true cap sits below the table's 10; granting one
		// suit raises it.
		int cap = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(HeroType.TuTu);
		Assert.True(cap < 10);
		Data.AcceptReward(ChipType.SonCloth_B, 1);
		Assert.True(RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(HeroType.TuTu) > cap);
		HomeTests.NoException();
	}

	[Fact]
	public void AHerosLevelsAndStateAreReadBackByTheNextStart()
	{
		// Each RoleRunningInfoNew reads the saved levels and state when it is built, so a second
		// instance acts as the next start.
		RoleRunningInfoBase father = new RoleRunningInfoNew(HeroType.TTFather);
		Assert.Equal(HERO_STATE.UNLOCK, father.HeroState);
		int level = father.GetPropertyCurLevel(RolePropertyType.HP);
		// One upgrade raises the HP level by one and saves it.
		father.UpdateAndSaveProperty(RolePropertyType.HP);
		father.ChangeState(HERO_STATE.ACTIVE);

		RoleRunningInfoBase next = new RoleRunningInfoNew(HeroType.TTFather);
		Assert.Equal(level + 1, next.GetPropertyCurLevel(RolePropertyType.HP));
		Assert.Equal(HERO_STATE.ACTIVE, next.HeroState);
		// ShuaZi is untouched here, so its HP reads the starting level 1.
		Assert.Equal(1, new RoleRunningInfoNew(HeroType.ShuaZi).GetPropertyCurLevel(RolePropertyType.HP));
		HomeTests.NoException();
	}

	[Fact]
	public void TheUpgradeBadgeCountsTheItemsThePurseCanUpgrade()
	{
		OpenRoleScreen();
		// Spends all gold and gems, so no item can be upgraded and the badge reads 0.
		Data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].UseCurrency(Data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		Assert.Equal(0, Singleton<PowerupLogic>.Instance.GetCouldUpgradeItemNumber());
		int price = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(ItemType.ICPMagnet)[0].CurrencyValue;
		// Adds exactly the magnet's first upgrade price, so some items become affordable but not
		// all of them.
		Data.UpdateGold(price);
		int could = Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers;
		Assert.True(could > 0 && could < 9);
		Assert.True(Singleton<PowerupLogic>.Instance.CouldUpgradeItem(ItemType.ICPMagnet));
		// After the check the gold reads 0, and the same check for the magnet then fails.
		Assert.Equal(0, (int)Data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		Assert.False(Singleton<PowerupLogic>.Instance.CouldUpgradeItem(ItemType.ICPMagnet));
		HomeTests.NoException();
	}
}
