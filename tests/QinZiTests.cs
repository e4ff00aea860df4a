/*
 * Walks the parent-child panel from home by taps, each followed by a 0.2 s wait, then judges two
 * runs by setting QinZiLogic's results directly.
 */
using System;
using Xunit;

// The parent-child mode (QinZiPanelLogic with QinZiLogic): rules, the drawn goal, the return button and the result of two runs.
public class QinZiTests
{
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.2f); }

	[Fact]
	public void TheModeDrawsAGoalForTheFirstRunAndATieGoesToTheShorterRun()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			Tap("UI Root/InitPanel/Invoke_StartQinZi");
			QinZiPanelLogic panel = QinZiPanelLogic.m_pIns;
			Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(GAME_MODE.QINZI_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			// The page objects are indexed by QinZiState minus one.
			Assert.True(panel.QinZiTreeStateObj[(int)QinZiState.REGULATION - 1].activeSelf);

			Tap("UI Root/QinZiPanel/QinZiTreeStateObj1/Invoke_StartQinZiGame");
			Assert.True(panel.QinZiTreeStateObj[(int)QinZiState.GOAL - 1].activeSelf);
			Assert.Equal("第一局", panel.GameNumberTxt.text);
			Assert.Equal(QinZiConfig.GoalDescMap[QinZiLogic.m_pIns.ChildInfo.CurGoal].GoalStr, panel.GoalTxt.text);

			// Back from the goal page to the rules, then out to the home screen.
			Tap("UI Root/QinZiPanel/Invoke_QinZiReturnBtn");
			Assert.True(panel.QinZiTreeStateObj[(int)QinZiState.REGULATION - 1].activeSelf);

			QinZiLogic game = QinZiLogic.m_pIns;
			game.ChildInfo.RoleType = 1; game.ChildInfo.Result = 300; game.ChildInfo.Distance = 400;
			game.ParentInfo.RoleType = 2; game.ParentInfo.Result = 300; game.ParentInfo.Distance = 500;
			// Equal results go to the shorter distance, 400 against 500, so the child wins. One
			// more point for the parent, 301, takes the win from the child whatever the distances.
			game.GetFinallyResult();
			Assert.True(game.ChildWin);
			Assert.Equal(QinZiConfig.IsChildWinAbideMap[true], panel.AwardAbide.text);
			game.ParentInfo.Result = 301;
			game.GetFinallyResult();
			Assert.False(game.ChildWin);

			// From the rules page, Return leaves for home.
			Tap("UI Root/QinZiPanel/Invoke_QinZiReturnBtn");
			Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
