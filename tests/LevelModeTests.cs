/*
 * Checks a level's info panel, its pre-run items and its pause panel through P6Play taps.
 * OpenLevel reproduces the level button's steps without tapping the map. Each test boots, goes
 * home and stops in finally.
 */
using UnityEngine;
using Xunit;

// Level mode around the run: the level's info panel (goals, star boxes, suit prize), its three pre-items (bought with gems or a
// video), and the level's pause panel.
public class LevelModeTests
{
	// What a level button on the level map does (LevelButton.enterLevel).
	static void OpenLevel(int levelId)
	{
		// Running data, road config and the finish judge are all set to the level, as a map tap
		// would set them.
		GameRunningData.m_pIns.InitLevelInfo(levelId);
		UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
		// Pushing the map under the info panel gives the Return tap a panel to go back to.
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
		Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(levelId);
		Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
		Program.Wait(0.1f);
		// The level id labels any errors logged while opening.
		P6Play.NoErrors("level " + levelId);
	}

	[Fact]
	public void TheInfoPanelShowsTheLevelsGoalsAndAnItemFromTheVideoIsSpentWhenTheLevelStarts()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			// Seven gems are granted, and the final check shows the item taps spent none of them.
			GameRunningData.m_pIns.AcceptReward(ChipType.Gem, 7);
			OpenLevel(5);
			string screen = P6Play.Screen();
			Assert.Contains("levelName: 和妈妈赛跑", screen);
			Assert.Contains("firstGoalDesc: 比图图妈妈先到750米终点", screen);
			Assert.Contains("secondGoalDesc: 收集50个金币", screen);
			Assert.Contains("suitName: 巫师装", screen);
			Assert.Contains("EX_HP/currencyValue: x5", screen);
			P6Play.Tap("UI Root/LevelInfoPanel/Invoke_Return");
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);

			OpenLevel(1);
			Assert.Contains("firstGoalDesc: 跑到600米终点", P6Play.Screen());

			// none owned: the video (watched) gives one and puts it on; a second tap takes it off again
			P6Play.Tap("UI Root/LevelInfoPanel/EX_HP/Invoke_ClickThisItem");
			Program.Wait(0.1f);
			Assert.Equal(1, Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_HP));
			Assert.Contains("EX_HP/itemDesc: 开局额外增加1点血量", P6Play.Screen());
			// A first tap on the score item gives one and puts it on; the second takes it off. The
			// item is kept, so one is still held after the start.
			P6Play.Tap("UI Root/LevelInfoPanel/EX_SCORE/Invoke_ClickThisItem");
			Program.Wait(0.1f);
			P6Play.Tap("UI Root/LevelInfoPanel/EX_SCORE/Invoke_ClickThisItem");
			Assert.False(LevelBeginItem.instance_score.UseThisItem);
			Assert.Equal(7, P6Play.Gems);

			// Starting spends only the items that are on: the extra HP is used and its count drops
			// to 0, while the score item stays at 1.
			P6Play.Tap("UI Root/LevelInfoPanel/Invoke_StartGame");
			Assert.True(LevelStatistic.m_pIns.UseExHP);
			Assert.False(LevelStatistic.m_pIns.UseExScore);
			Assert.Equal(1, Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_SCORE));
			Assert.Equal(0, Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_HP));
			Assert.Equal(GAME_MODE.LEVEL_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void PausingALevelShowsItsGoalsAndLeavingItGoesBackToTheLevelMap()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			OpenLevel(1);
			P6Play.Tap("UI Root/LevelInfoPanel/Invoke_StartGame");
			// Polls up to 100 times at 0.1 s, about 10 s, for the game to be unpaused and truly
			// started.
			for (int i = 0; i < 100 && (GameUIController.m_pIns.m_PauseGame || !CameraFocus.GameStartTruly); i++) Program.Wait(0.1f);
			Assert.False(GameUIController.m_pIns.m_PauseGame);

			// Bringing the last panel back opens the level's pause panel and pauses the game.
			UILogic.m_pIns.BringLastPanelIn();
			P6Play.NoErrors("pause");
			Assert.Equal(PANEL_NAME.LEVELPAUSE_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(GameUIController.m_pIns.m_PauseGame);
			string screen = P6Play.Screen();
			Assert.Contains("levelName: 初出茅庐", screen);
			Assert.Contains("firstGoalDesc: 跑到600米终点", screen);

			// Leaving the level returns to the map and hides the pause panel.
			P6Play.Tap("UI Root/LevelPausePanel/Invoke_ExitLevelGame");
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.False(LevelPausePanelLogic.m_pIns.gameObject.activeSelf);
		}
		finally
		{
			P6Play.Stop();
		}
	}
}
