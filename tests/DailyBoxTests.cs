using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The free boxes on the level map: the one that fills every few hours and the one a rewarded video opens.
public class DailyBoxTests
{
	static readonly List<string> exceptions = new List<string>();
	/// <summary>
	/// The static constructor subscribes once for the class. Only exceptions mentioning DailyBox
	/// are kept, in a list shared by all tests.
	/// </summary>
	static DailyBoxTests() { Engine.LogReceived += (type, message) => { if (type == LogType.Exception && message.Contains("DailyBox")) exceptions.Add(message); }; }

	// A returning player (the tutorial and its first level done, the last ad box long past) on the level map, once the server clock is in.
	static void OpenLevelMap(int _levelProgress = 1)
	{
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		LocalInfoLogic.m_pIns.SetInt("LevelProgress", _levelProgress);
		// Five minutes in the past means the ad box's wait is already over.
		LocalInfoLogic.m_pIns.SetString("Box_EndTime", DateTime.Now.AddMinutes(-5).ToString());
		Program.Boot();
		// This waits at most 50 × 0.1 s = 5 s for the server clock.
		for (int i = 0; i < 50 && !Singleton<ServerTimeManager>.Instance.TickEnable; i++) Program.Wait(0.1f);
		// Exceptions logged during boot are dropped, so only the test's own count.
		exceptions.Clear();
		UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
		Program.Wait(0.2f);
	}

	static string Screen() { var o = new System.IO.StringWriter(); Program.Show(o); return o.ToString(); }

	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.1f); }

	[Fact]
	public void TheFreeBoxIsReadyAtTheFirstVisitOpensOnceAndThenTellsHowOftenItComes()
	{
		OpenLevelMap();
		try
		{
			DailyBoxFree box = Singleton<DailyBoxData>.Instance.CurDailyBoxFree;
			Assert.Equal(DAILY_BOX_STATE.COLLECT_ACCEPT1, box.CurBoxState);
			Tap("UI Root/LevelChoicePanel/DailyBoxFree/Invoke_ClickBox");
			Assert.Equal(PANEL_NAME.OPENBOX_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(DAILY_BOX_STATE.TIMING, box.CurBoxState);
			DateTime opened = DateTime.Parse(LocalInfoLogic.m_pIns.GetString("FreeBox_LastTime", ""));
			// The saved time comes from the server clock, within 5 seconds of the opening.
			Assert.InRange((Singleton<ServerTimeManager>.Instance.CurTime - opened).TotalSeconds, 0, 5);
			Assert.StartsWith("PUSH11;239;大耳朵图图美食酷跑;免费宝箱正在等着您！", Singleton<BoxPush>.Instance.CollectPushStr()[0]);

			UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
			Program.Wait(0.1f);
			// Seconds have already passed in the 4-hour wait, so the display shows 3 hours 59
			// minutes.
			Assert.Contains("lastTime: 3小时59分钟", Screen());
			Tap("UI Root/LevelChoicePanel/DailyBoxFree/Invoke_ClickBox");
			// A box that is still timing does not open; it only tells the interval.
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("您每隔4小时0分钟可以领取一次免费宝箱", Screen());
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheAdBoxOpensAfterAWatchedVideoThenWaitsTwoMinutesAndStopsAfterTenADay()
	{
		OpenLevelMap();
		try
		{
			Tap("UI Root/LevelChoicePanel/DailyBoxAdv/OpenBox");
			Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.OPENBOX_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(1, GamePlayerPrefsData.Instance.BaoxiangTodayTimes);

			UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
			Program.Wait(0.1f);
			// A second tap within the 2-minute wait is refused.
			Tap("UI Root/LevelChoicePanel/DailyBoxAdv/OpenBox");
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("您每隔2分钟可以领取一次免费宝箱", Screen());

			// 10 is the daily cap, so the next tap is refused.
			GamePlayerPrefsData.Instance.BaoxiangTodayTimes = 10;
			Tap("UI Root/LevelChoicePanel/DailyBoxAdv/OpenBox");
			Assert.Contains("您每天最多可以领取10次宝箱", Screen());
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	// The tutorial switched off in Options before level 1 is won: the box takes the first chapter's contents, as the pay boxes do.
	[Fact]
	public void AtLevelProgressZeroTheFreeBoxOpensWithTheFirstChaptersContents()
	{
		// Level progress 0 is passed through to the boot.
		OpenLevelMap(0);
		try
		{
			Tap("UI Root/LevelChoicePanel/DailyBoxFree/Invoke_ClickBox");
			Assert.Equal(PANEL_NAME.OPENBOX_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}
}
