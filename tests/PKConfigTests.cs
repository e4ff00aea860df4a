/*
 * Checks of PK configuration and state outside a full tournament. They cover the NPC and room
 * table, saving and reloading PKHistory through LocalInfoLogic, the champion panel's payout, and
 * the lottery wheel's buy-with-gems branch. The first test needs no boot. The other two boot a
 * returning player through HomeTests and stop the game in a finally.
 */
using System;
using Xunit;

// PK: the tournament table (PKNPCConfigInfo, XML/PKSystem), the saved rounds (PKHistory), the champion's prize (PKChampingPanel)
// and the ticket wheel's buying branch (PKLotteryPanel; a spin with a ticket is in PKTests).
public class PKConfigTests
{
	[Fact]
	public void TheTournamentTableGivesRivalsByLevelAndRoomsWithFourRoundsFromLastSixteenToFinal()
	{
		TestSupport.FreshGame();
		PKNPCConfigInfo table = PKLogic.m_pIns.NPCConfigInfo;
		Assert.Equal(35, table.GetNPCPro(3, PKNPCType.Role1).NPCHP);
		Assert.Equal(5, table.GetNPCPro(9, PKNPCType.Role1).NPCLevel);
		Assert.Equal(4, table.GetTurnCount());
		PKModel kindergarten = table.ModelMap[1];
		// Room 1's entry fee is 500. Turns are keyed from 4 (last sixteen) down to 1 (final).
		Assert.Equal(500, (int)kindergarten.EntryFee.CurrencyValue);
		Assert.Equal("十六强", kindergarten.TurnInfoMap[4].Desc);
		Assert.Equal("决赛", kindergarten.TurnInfoMap[1].Desc);

		// Rounds are played from 4 down to 1: the next start reads them back from the first round on.
		PKHistory history = new PKHistory();
		// Items are semicolon strings. The first field is the turn key, and the third is the
		// rival's number (2 and 3 give Role2 and Role3 below).
		PKHistoryItem first = new PKHistoryItem("4;1;2;1;0;");
		history.StartPK(first);
		history.FinishPK(first, true);
		history.StartPK(new PKHistoryItem("3;1;3;2;0;"));
		// A fresh instance's Init reloads both rounds, so StartPK alone persists an item. The
		// unfinished turn 3 comes back too.
		PKHistory next = new PKHistory();
		next.Init();
		Assert.Equal(2, next.HistoryMap.Count);
		Assert.True(next.HistoryMap[4].Success);
		Assert.Equal(new[] { PKNPCType.Role2, PKNPCType.Role3 }, next.UsedNPCLst);
		// ClearHistoryRecord deletes the saved items, not only the map, so another fresh instance
		// loads none.
		next.ClearHistoryRecord();
		PKHistory cleared = new PKHistory();
		cleared.Init();
		Assert.Empty(cleared.HistoryMap);
	}

	[Fact]
	public void WinningTheFinalPaysTheChampionsPrizeAndClosesTheRoom()
	{
		SettingsTests.ReturningPlayer();
		LocalInfoLogic.m_pIns.SetInt("CurModelID", 1);
		LocalInfoLogic.m_pIns.SetInt("CurThemeID", 1);
		LocalInfoLogic.m_pIns.SetInt("CurTurnID", 1);
		// Seeds turns 4 to 1 in the saves, each with a distinct rival, so the boot loads a full
		// run that ends with the final.
		for (int turn = 4; turn >= 1; turn--) LocalInfoLogic.m_pIns.SetString("PKHistoryItem" + turn, turn + ";1;" + (turn + 1) + ";1;1;");
		HomeTests.BootToHome();
		try
		{
			Assert.Equal(4, PKLogic.m_pIns.PKHistoryInfo.HistoryMap.Count);
			// Read before the panel pays, since a running PK activity doubles the prize.
			bool activity = Singleton<PKActivityManager>.Instance.IsActive();
			UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
			PKChampingPanel.m_pIns.InitShow();
			Program.Wait(0.2f);

			// The final's prize: Coin:500;Cu:4 (twice that while the PK activity runs).
			int factor = activity ? 2 : 1;
			Assert.Equal(500 * factor, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal(4 * factor, Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(TICKET_TYPE.Cu));
			Assert.Contains("AwardTxt1: X" + 500 * factor, HomeTests.Screen());
			// Paying the prize clears the history in memory and in the saves, and marks the
			// progress finished.
			Assert.Empty(PKLogic.m_pIns.PKHistoryInfo.HistoryMap);
			Assert.Equal(string.Empty, LocalInfoLogic.m_pIns.GetString("PKHistoryItem1", string.Empty));
			Assert.True(PKLogic.m_pIns.PKProgressInfoObj.IsFinish);
			// The panel's only way out goes back to the rooms.
			Assert.True(UICamera.Click(UnityEngine.GameObject.Find("UI Root/PKChampionPanel/Restart")));
			Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void WithoutATicketTheWheelFirstSaysSoThenBuysOneWithGemsAndSpins()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			TestSupport.Tap("UI Root/InitPanel/Invoke_ShowPK");
			Program.Wait(0.3f);
			TestSupport.Tap("UI Root/RegistPanel/Invoke_Regist");
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
			TestSupport.Tap("UI Root/PKEntrancePanel/enterPKLotteryBtnObj/Invoke_EnterPKLottery");
			Program.Wait(0.2f);
			PKLotteryPanel wheel = PKLotteryPanel.m_pIns;
			CurrencyTypeValuePair gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM];
			// -1 from CanPKLotteryOnce means no Au ticket can be used yet.
			Assert.Equal(-1, Singleton<PKLotteryManager>.Instance.CanPKLotteryOnce(TICKET_TYPE.Au));

			TestSupport.Tap("UI Root/PKLotteryPanel/Invoke_Lottery");
			Program.Wait(0.2f);
			// Without a ticket or gems, the first tap only shows a shortage message, and the wheel
			// stays clickable.
			Assert.Contains("NeedDesc: 奖券不足", HomeTests.Screen());
			Assert.True(wheel.CanClick);

			// With 100 gems, the tap buys one Au ticket at its price and spins. The wheel locks
			// until the spin ends, so the loop waits up to ten seconds.
			GameRunningData.m_pIns.UpdateGem(100);
			TestSupport.Tap("UI Root/PKLotteryPanel/Invoke_Lottery");
			Program.Wait(0.2f);
			Assert.False(wheel.CanClick);
			Assert.Equal(100 - (int)TICKET_TYPE.Au.GetTicketPrice().CurrencyValue, (int)gems.CurrencyValue);
			for (int i = 0; i < 100 && !wheel.CanClick; i++) Program.Wait(0.1f);
			Assert.NotNull(UnityEngine.GameObject.Find("UI Root/PopPackage/WinAPriceTip(Clone)"));
			// The bought ticket is spent on the spin, so the count is back to 0.
			Assert.Equal(0, Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(TICKET_TYPE.Au));
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
