using System;
using UnityEngine;
using Xunit;

// Daily sign-in: the sign-in panel pops up once the server's date is in, and the day's award is paid once.
public class DailySignInTests
{
	// A returning player (tutorial done) whose server date is the coming Monday (or another day).
	static void BootOnMonday(DayOfWeek _day = DayOfWeek.Monday)
	{
		// The offset is (target − today + 7) % 7 days. Today Friday (5) and Monday (1) gives (1 −
		// 5 + 7) % 7 = 3, and Monday itself gives 0.
		GameServer.Server.TimeOffset = TimeSpan.FromDays(((int)_day - (int)DateTime.Now.DayOfWeek + 7) % 7);
		P6Play.Boot();
		// This waits at most 10 × 0.5 s = 5 s for the panel.
		for (int i = 0; i < 10 && UILogic.m_pIns.CurPanelName != PANEL_NAME.DAILYLOG_PANEL; i++) Program.Wait(0.5f);
		Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
	}

	[Fact]
	public void MondaysAwardIsPaidOnceAndMarksTheDay()
	{
		try
		{
			BootOnMonday();
			Assert.Contains("arr_AlreadyGet2: 未获得", P6Play.Screen()); // [0] is Sunday
			P6Play.Tap("UI Root/DailyLogPanel/Invoke_GetTodayAward");

			Assert.Equal(5000, P6Play.Gold);
			string screen = P6Play.Screen();
			Assert.Contains("AwardNumber: 金币X5000", screen);
			Assert.Contains("arr_AlreadyGet2: 已获得", screen);
			Assert.Contains("btnText: 关闭", screen);
			// Each paid sign-in adds one to the week's count.
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0));

			// a second tap pays nothing and goes home
			P6Play.Tap("UI Root/DailyLogPanel/Invoke_GetTodayAward");
			Assert.Equal(5000, P6Play.Gold);
			Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
		}
		finally
		{
			// The offset is reset even on failure, so later tests see the real date.
			GameServer.Server.TimeOffset = TimeSpan.Zero;
			P6Play.Stop();
		}
	}

	[Fact]
	public void WatchingTheVideoDoublesOnlyTodaysAward()
	{
		try
		{
			BootOnMonday();
			P6Play.Tap("UI Root/DailyLogPanel/Invoke_GetTodayAwardAdv");
			Program.Wait(0.5f);
			// The video doubles Monday's 5000 gold to 10000.
			Assert.Equal(10000, P6Play.Gold);
			Assert.Contains("AwardNumber: 金币X10000", P6Play.Screen());

			// back home; the game comes back to the front on Wednesday: Wednesday's 100 gems, not doubled
			P6Play.Tap("UI Root/DailyLogPanel/LogAward/Invoke_LogAwardOK");
			UILogic.m_pIns.BringPanelIn(PANEL_NAME.INIT_PANEL);
			// Monday plus 2 days is Wednesday.
			GameServer.Server.TimeOffset += TimeSpan.FromDays(2);
			// The broadcast stands for the game coming back to the front, which checks the sign-in
			// again.
			Engine.BroadcastAll("OnApplicationFocus", true);
			for (int i = 0; i < 10 && UILogic.m_pIns.CurPanelName != PANEL_NAME.DAILYLOG_PANEL; i++) Program.Wait(0.5f);
			P6Play.Tap("UI Root/DailyLogPanel/Invoke_GetTodayAward");
			// 100 gems, not 200: the doubling applied only to the day the video was watched.
			Assert.Equal(100, P6Play.Gems);
			Assert.Equal(2, LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0));
		}
		finally
		{
			GameServer.Server.TimeOffset = TimeSpan.Zero;
			P6Play.Stop();
		}
	}

	[Fact]
	public void TuesdaysHeroChipsGoToAPlayerWithoutTheHeroAndItsOwnerIsShownTheOtherAward()
	{
		try
		{
			BootOnMonday(DayOfWeek.Tuesday);
			// A player without the hero is not shown the X2 award.
			Assert.DoesNotContain("text_DailyNumber1: X2", P6Play.Screen());
			P6Play.Tap("UI Root/DailyLogPanel/Invoke_GetTodayAward");
			Assert.Contains("AwardNumber: 图图爸爸碎片X10", P6Play.Screen());
			Assert.Equal(10, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.FatherChip].ItemCount);

			// The hero becomes owned; ShowDailyLog then redraws the day's award.
			GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTFather].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
			// 拥有图图爸爸：当天显示的是梦想起航 X2
			DailyLogPanel.m_pIns.ShowDailyLog();
			Assert.Contains("text_DailyNumber1: X2", P6Play.Screen());
			P6Play.NoErrors();
		}
		finally
		{
			GameServer.Server.TimeOffset = TimeSpan.Zero;
			P6Play.Stop();
		}
	}
}
