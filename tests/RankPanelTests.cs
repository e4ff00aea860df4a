/*
 * Feeds a 60000-point run into the saved best and the rank logic, then shows the rank panel twice:
 * once for this run and once for the best.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rank result screen after a run (RankPanelLogic.EnterRankPanel): this run's or the best score, the climb past the robots and its award.
public class RankPanelTests
{
	static string Label(UILabel _label) { return _label.text; }

	[Fact]
	public void ARunThatClimbsShowsItsScorePaysTheClimbOnceAndTheHeroPanelShowsTheBest()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			RoleRunLogic.m_pIns.CurStatisticsInfo.Score = 60000;
			GameRunningData.m_pIns.UpdateSingleStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
			// WhetherRankingRise runs before the panel opens. Entering the panel with false then
			// shows this run, pays 4000 and leaves LastRank at 4, and the 3.2 s wait shows that
			// nothing more is paid.
			RankLogic.m_pIns.WhetherRankingRise();
			int gold = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
			UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
			RankPanelLogic rank = RankPanelLogic.m_pIns;
			rank.EnterRankPanel(FinishPanelLogic.m_pIns, false);
			Assert.Equal("本次成绩", rank.ScorePic.text);
			Assert.Equal("60000", rank.ScoreTxt.text);
			Assert.True(rank.StartAgainBtn.activeSelf);
			//越过图图妈妈与刷子：金币 1000 + 3000，只发一次
			Assert.Equal(gold + 4000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal(4, RankLogic.m_pIns.LastRank);
			Program.Wait(3.2f);
			Assert.Equal(gold + 4000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);

			// With true, the panel shows the best score, the same 60000, and hides the restart
			// button.
			rank.EnterRankPanel(FinishPanelLogic.m_pIns, true);
			Assert.Equal("历史最高", rank.ScorePic.text);
			Assert.Equal("60000", rank.ScoreTxt.text);
			Assert.False(rank.StartAgainBtn.activeSelf);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
