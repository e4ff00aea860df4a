using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static P3Play;

// VIP levels and their daily refill, the SMS pay channel's Java bridge, the build/channel config and the iOS movie callback.
public class VipPayTests
{
	[Fact]
	public void VipTableGivesEachLevelItsBuffsAndItsDailyItems()
	{
		TestSupport.FreshGame();
		VipManager vips = TestSupport.NextStart<VipManager>();
		Assert.Equal(3, vips.GetMaxVipLevel());
		Vip gold = vips.GetVipByLevel(1);
		Assert.Equal("黄金VIP", gold.VipName);
		Assert.Equal(1, gold.PKFreeCount);
		IDictionary<ChipType, int> items = vips.GetVipAward(gold);
		//VIP 0 的界面预告黄金VIP每天 1/1/1（VipSystemPanelLogic.OnEnter）
		Assert.Equal(new Dictionary<ChipType, int> { { ChipType.IBPlane, 1 }, { ChipType.IBMoreHP, 1 }, { ChipType.IBDash, 1 } }, items);
		// VIP 0 gets no daily items.
		Assert.Empty(vips.GetVipAward(vips.GetVipByLevel(0)));
	}

	// The day of the last start is kept in the saves: a VIP starting on a new day gets the daily VIP items, a second start that day does not.
	[Fact]
	public void AVipsFirstStartOfANewDayBringsTheDailyVipItemsAndTheNextStartThatDayNone()
	{
		SettingsTests.ReturningPlayer();
		LocalInfoLogic.m_pIns.SetInt("CurVipLevel", 1);
		// The last start is set to yesterday, so this boot counts as the first of a new day.
		LocalInfoLogic.m_pIns.SetString("LastServerDate", GameServer.Server.Now.Date.AddDays(-1).ToString());
		try
		{
			HomeTests.BootToHome();
			// Carriage returns are dropped, so the expected line breaks match on every platform.
			Assert.Contains("VipDailyGetAwardTip(Clone)\n  DailyGetAwardNums_Text1: 1\n", Screen().Replace("\r", ""));
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("IBPlaneCount", 0));
			Program.Stop();

			HomeTests.BootToHome();
			Assert.DoesNotContain("VipDailyGetAwardTip", Screen());
			// A second boot that day leaves the count at 1 instead of adding another item.
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("IBPlaneCount", 0));
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void BuyingVipAsksTheSmsChannelOnlyItsPaidAnswerRaisesTheLevelAndANewDayRefillsFreeEntries()
	{
		var asked = new List<string>();
		// Only Billing calls are kept, together with their first argument.
		Action<string, object[]> onCall = (method, args) => { if (method == "Billing") asked.Add(Convert.ToString(args[0])); };
		// The event is static, so it is unhooked in the finally block; otherwise it would record
		// calls from later tests.
		AndroidJavaObject.Called += onCall;
		Start();
		try
		{
			VipRunningData vip = Singleton<VipRunningData>.Instance;
			Tap("UI Root/InitPanel/Invoke_EnterVipSystemPanel");
			Tap("UI Root/VIPInfoPannel/Invoke_Buy");
			Assert.Equal(new[] { "14" }, asked);
			Assert.Equal(0, vip.CurVipLevel);

			// Again, and this time the SMS SDK answers paid for charge point 14 (before the stand-in's unpaid answer).
			Assert.True(UICamera.Click(GameObject.Find("UI Root/VIPInfoPannel/Invoke_Buy")));
			GameObject.Find("PGIAPManager").SendMessage("SMSPurchaseResult", "SUCCESS;14;14");
			Program.Wait(0.2f);
			Assert.Equal(1, vip.CurVipLevel);
			Assert.Contains("恭喜成功获得黄金VIP", Screen());
			Assert.True(vip.CanEnterPKRoomFree(1));
			Assert.Equal(0, vip.GetcurRoomCount(1));

			// The next day (the app comes back to the front and asks the server time again): one free entry per room again.
			GameServer.Server.TimeOffset = DateTime.Today.AddDays(1).AddMinutes(1) - DateTime.Now;
			Engine.BroadcastAll("OnApplicationFocus", true);
			// This polls for up to 5 s until the refill shows.
			for (int i = 0; i < 50 && vip.GetcurRoomCount(1) == 0; i++) Program.Wait(0.1f);
			Assert.Equal(1, vip.GetcurRoomCount(1));
		}
		finally
		{
			GameServer.Server.TimeOffset = TimeSpan.Zero;
			AndroidJavaObject.Called -= onCall;
			Program.Stop();
		}
	}

	[Fact]
	public void TheDesktopBuildAnswersItsOwnDefaultsAndThePhoneBuildAsksJava()
	{
		TestSupport.FreshGame();
		var asked = new List<string>();
		Action<string, object[]> onCall = (method, args) => asked.Add(method);
		AndroidJavaObject.Called += onCall;
		try
		{
			// True makes the wrapper answer with its own defaults and make no Java calls. False
			// passes the call on to the Android config.
			var desktop = new ProjectConfig4Editor(true, new ProjectConfig4Android(new ProjectConfigBase()));
			Assert.Equal("2.1", desktop.GetVersionName("2.1"));
			Assert.Equal("DEV", desktop.GetDBType(DB_ENV.DEV));
			Assert.Empty(asked);
			var phone = new ProjectConfig4Editor(false, new ProjectConfig4Android(new ProjectConfigBase()));
			phone.GetChannelID("1001");
			Assert.Equal(new[] { "GetChannelID" }, asked);
		}
		finally { AndroidJavaObject.Called -= onCall; }
	}

	[Fact]
	public void TheIosMovieMessagesMarkTheMoviePlayingAndStopped()
	{
		TestSupport.FreshGame();
		var ios = new GameObject("PGIOSManager").AddComponent<PGIOSManager>();
		int started = 0, ended = 0;
		// Counting both events checks that each one fires exactly once.
		EventResultNoParam onStart = () => started++, onEnd = () => ended++;
		PGIOSManager.OnMoviePlayStart += onStart;
		PGIOSManager.OnMoviePlayEnd += onEnd;
		try
		{
			ios.SendMessage("onXcodePlayMovie2Unity", "START_PLAY");
			Assert.True(ios.isMoviePlaying);
			ios.SendMessage("onXcodePlayMovie2Unity", "FINISH");
			Assert.False(ios.isMoviePlaying);
			Assert.Equal(1, started);
			Assert.Equal(1, ended);
		}
		finally
		{
			// These events are static, so the handlers are removed, or they would outlive this
			// test.
			PGIOSManager.OnMoviePlayStart -= onStart;
			PGIOSManager.OnMoviePlayEnd -= onEnd;
		}
	}
}
