/*
 * Checks level mode around the runs: opening levels on the map once its ornament is collected,
 * judging a level's end, keeping in-level item counts, and reading box contents from config. Map
 * tests boot a returning player with saved level progress and tap through to the map. The judge
 * and item tests drive singletons directly after TestSupport.FreshGame. The box test only reads
 * config rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Level mode around the runs: the level map (LevelChoicePanelLogic), the judge of a level's end (LevelFinishLogic), the in-level items (LevelIBItemManager) and box contents.
public class LevelMapTests
{
	/// <summary>
	/// Each tap waits 0.2 s so the next panel is current before the check.
	/// </summary>
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.2f); }

	[Fact]
	public void TheMapOpensTheLevelAfterTheLastStarredOneOnceTheNewOrnamentIsCollected()
	{
		SettingsTests.ReturningPlayer();
		// Progress and stars are saved before boot, so the game reads them when the map is built.
		LocalInfoLogic.m_pIns.SetInt("LevelProgress", 2);
		LocalInfoLogic.m_pIns.SetInt("Lv_1_LevelStar", (int)STAR_TYPE.STAR_3);
		LocalInfoLogic.m_pIns.SetInt("Lv_2_LevelStar", (int)STAR_TYPE.STAR_1);
		HomeTests.BootToHome();
		try
		{
			Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			// The son is chosen before starting, which takes the player to the level map rather
			// than a run.
			CharacterPanelLogic.m_pIns.SelectSon();
			Tap("UI Root/CharacterPanel/Invoke_StartGame");
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("LevelRoot3/LevelBtn(Clone)/levelIndex: 3", HomeTests.Screen());

			// A new ornament on the map is to be collected first.
			Assert.True(LevelChoicePanelLogic.m_pIns.OrnamentForceClick);
			// While an ornament must be collected, tapping the next level leaves the map open.
			Tap("UI Root/LevelChoicePanel/LevelRoot3/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
			Tap("UI Root/LevelChoicePanel/LittlePoint3/BearBox(Clone)/Invoke_Click");
			Assert.False(LevelChoicePanelLogic.m_pIns.OrnamentForceClick);

			// Level 4 lies past the saved progress of 2 plus one, so it stays locked. Level 3 then
			// opens its info panel and becomes the current level.
			Tap("UI Root/LevelChoicePanel/LevelRoot4/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
			Tap("UI Root/LevelChoicePanel/LevelRoot3/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			Assert.Equal(PANEL_NAME.LEVELINFO_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(3, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	// The tutorial switched off before level 1 is won (level progress 0): the first level's bear box is collected and level 1 answers.
	[Fact]
	public void AtLevelProgressZeroTheFirstLevelsBearBoxIsCollectedAndLevelOneOpens()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			CharacterPanelLogic.m_pIns.SelectSon();
			Tap("UI Root/CharacterPanel/Invoke_StartGame");
			Assert.True(LevelChoicePanelLogic.m_pIns.OrnamentForceClick);
			// With no progress saved, level 1's bear box sits under level 1's own button, not at a
			// separate map point.
			Tap("UI Root/LevelChoicePanel/LevelRoot1/LevelBtn(Clone)/littlePointSpr2/BearBox(Clone)/Invoke_Click");
			Assert.False(LevelChoicePanelLogic.m_pIns.OrnamentForceClick);
			Tap("UI Root/LevelChoicePanel/LevelRoot1/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			Assert.Equal(PANEL_NAME.LEVELINFO_PANEL, UILogic.m_pIns.CurPanelName);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheFirstToReachTheLineOrToFallDecidesTheLevelAndLaterEventsChangeNothing()
	{
		TestSupport.FreshGame();
		LevelFinishLogic judge = Singleton<LevelFinishLogic>.Instance;
		Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.LEVEL_MODE;
		// Level 3: beat Dad to the line.
		Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(3);
		// InitLevelInfo resets the verdict; it is called between cases so each one starts
		// undecided.
		judge.InitLevelInfo();
		judge.FinishTriggerLogic(true);
		// As the assertions show, true marks the hero reaching the line. The false that follows
		// leaves WIN in place.
		judge.FinishTriggerLogic(false);
		Assert.Equal(LEVEL_FINISH_STATE.WIN, judge.RoleWinFlag);
		// Level 6: the wolf boss. Whoever falls first loses.
		Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(6);
		judge.InitLevelInfo();
		judge.SetRoleBossDead(false);
		judge.SetRoleBossDead(true);
		Assert.Equal(LEVEL_FINISH_STATE.WIN, judge.RoleWinFlag);
		judge.InitLevelInfo();
		// True marks the hero falling first, which loses the level.
		judge.SetRoleBossDead(true);
		Assert.Equal(LEVEL_FINISH_STATE.DEAD, judge.RoleWinFlag);
		// A revive gives the level back: the boss's fall then wins it.
		judge.ResurrectReset();
		judge.SetRoleBossDead(false);
		Assert.Equal(LEVEL_FINISH_STATE.WIN, judge.RoleWinFlag);
		// Outside the level mode nothing is judged.
		Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.ENDLESS_MODE;
		judge.InitLevelInfo();
		judge.FinishTriggerLogic(true);
		// In endless mode the line event leaves the verdict at INIT.
		Assert.Equal(LEVEL_FINISH_STATE.INIT, judge.RoleWinFlag);
	}

	[Fact]
	public void LevelItemsStopAtNinetyNineAndEachUseIsSaved()
	{
		TestSupport.FreshGame();
		// A fresh manager that reads the saved counts, as a new start would.
		LevelIBItemManager items = TestSupport.NextStart<LevelIBItemManager>();
		// Nothing owned: using an item fails.
		Assert.False(items.UseItem(LEVEL_IB_ITEM.EX_COIN));
		// The ChipType and LEVEL_IB_ITEM forms add to the same count. 98 plus 2 would pass 99, so
		// the second take is refused.
		Assert.True(items.GetItem(ChipType.IBExCoin, 98));
		Assert.False(items.GetItem(LEVEL_IB_ITEM.EX_COIN, 2));
		Assert.Equal(98, items.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_COIN));
		// Forcing the take clamps the count to 99; the use after it brings it to 98.
		Assert.True(items.GetItem(LEVEL_IB_ITEM.EX_COIN, 2, true));
		Assert.Equal(99, items.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_COIN));
		Assert.True(items.UseItem(LEVEL_IB_ITEM.EX_COIN));

		LevelIBItemManager next = TestSupport.NextStart<LevelIBItemManager>();
		// The next start reads 98 back; the other two items were never given and read 0.
		Assert.Equal(98, next.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_COIN));
		Assert.Equal(0, next.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_SCORE));
		Assert.Equal(0, next.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_HP));
	}

	[Fact]
	public void AchievementAndBearBoxesHoldTheRewardsOfTheirRows()
	{
		IDictionary<ChipType, int> third = Singleton<AchievementBoxInfo>.Instance.GetAchievementBoxContent(3);
		// Row 3 holds four rewards, among them 2000 coins and 2 lobsters. Row 1 holds three.
		Assert.Equal(4, third.Count);
		Assert.Equal(2000, third[ChipType.Coin]);
		Assert.Equal(2, third[ChipType.Lobster]);
		Assert.Equal(3, Singleton<AchievementBoxInfo>.Instance.GetAchievementBoxContent(1).Count);

		// Bear box 1 gives 10 gems and box 2 gives gold.
		CurrencyTypeValuePair gems = Singleton<BearBoxConfigInfo>.Instance.GetBearBoxContent(1);
		Assert.Equal(CURRENCY_TYPE.GEM, gems.CurrencyType);
		Assert.Equal(10, (int)gems.CurrencyValue);
		Assert.Equal(CURRENCY_TYPE.GOLD, Singleton<BearBoxConfigInfo>.Instance.GetBearBoxContent(2).CurrencyType);
	}
}
