/*
 * Checks how switch values served at boot reach ServerInfo and then RoleGiftManager's flags, the
 * new-version prompt and the saved AllowPlayGame gate. It also checks that an answer which is not
 * switch info turns the gift flags off. Each test starts from a returning player's saves and
 * boots. It then polls until the server reply has landed before it reads the singletons and the
 * rendered screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Server switches (ServerControl → ServerInfo → GameUIController → RoleGiftManager), fetched at the start from the server stand-in.
public class ServerSwitchTests
{
	/// <summary>
	/// Renders the current screen to text so that tests can search it for labels.
	/// </summary>
	static string Screen() { var o = new StringWriter(); Program.Show(o); return o.ToString(); }

	[Fact]
	public void SwitchesFromTheServerSetTheOpsFlagsThePopStrategyAndTheForcedUpdate()
	{
		SettingsTests.ReturningPlayer();
		DateTime now = GameServer.Server.Now;
		// The asserts read these values back: VERSION_CODE becomes versionCode, the three zero
		// switches become false gift flags, and ENABLE_UPDATE goes with the new-version prompt.
		GameServer.Server.Switches["ENABLE_UPDATE"] = "1";
		GameServer.Server.Switches["VERSION_CODE"] = 99999;
		GameServer.Server.Switches["ENABLE_PKLOTTERY"] = 0;
		GameServer.Server.Switches["BILLING_VIEW"] = 0;
		GameServer.Server.Switches["VIP_FINGER_PRO"] = 0;
		// One pop window runs from an hour before the server's clock to an hour after it, so it is
		// current at boot; its billing type becomes CurPopBillingType.
		GameServer.Server.Switches["PopStrategy"] = new[] { new Dictionary<string, string>
		{
			{ "StartTime", now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") }, { "FinishTime", now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") },
			{ "BillingType", ((int)BILLING_TYPE.SMALL_BILLING).ToString() },
		} };
		try
		{
			Program.Boot();
			//服务器的回复走真实的 HTTP：首次启动（冷的进程）可能晚于开机的两秒
			for (int i = 0; i < 50 && !ActivityLogic.m_pIns.TickEnable; i++) Program.Wait(0.1f);
			Program.Wait(0.1f);
			ServerInfo info = ServerControl.m_pIns.m_ServerInfo;
			Assert.Equal(99999, info.versionCode);
			Assert.Single(info.PopStrategyLst);
			RoleGiftManager gifts = Singleton<RoleGiftManager>.Instance;
			Assert.False(gifts.AllowShowPKLottery);
			Assert.False(gifts.EnableBillingView);
			Assert.True(gifts.EnableGiftPop);
			Assert.False(gifts.EnableVIPFingerGuid);
			Assert.Equal(BILLING_TYPE.SMALL_BILLING, gifts.CurPopBillingType);
			Assert.Contains("游戏有新版本", Screen());
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("AllowPlayGame", 1));

			// The next start, where the server no longer asks for the update, opens the gate again in the saves (an offline start reads them).
			GameServer.Server.Switches.Clear();
			Program.Stop();
			Program.Boot();
			// This boot has no switches, so the test polls for ServerInfo rather than TickEnable;
			// the saved gate then reads 1 and the prompt is gone.
			for (int i = 0; i < 50 && ServerControl.m_pIns.m_ServerInfo == null; i++) Program.Wait(0.1f);
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("AllowPlayGame", 0));
			Assert.DoesNotContain("游戏有新版本", Screen());
		}
		finally
		{
			GameServer.Server.Switches.Clear();
			Program.Stop();
		}
	}

	[Fact]
	public void AnAnswerThatIsNotSwitchInfoTurnsTheGiftsOff()
	{
		SettingsTests.ReturningPlayer();
		try
		{
			Program.Boot();
			for (int i = 0; i < 50 && ServerControl.m_pIns.m_ServerInfo == null; i++) Program.Wait(0.1f);
			RoleGiftManager gifts = Singleton<RoleGiftManager>.Instance;
			Assert.True(gifts.AllowShowPKLottery);
			Assert.True(gifts.EnableBillingView);
			// This address cannot return switch info; one second later the gift flags read false
			// and VipFingerPro holds 100.
			ServerControl.m_pIns.StartCoroutine(ServerControl.m_pIns.RequestServer("http://example.invalid/NoSuchPage?channel=x"));
			Program.Wait(1f);
			Assert.False(gifts.AllowShowPKLottery);
			Assert.False(gifts.EnableBillingView);
			Assert.False(gifts.EnableGiftPop);
			Assert.Equal(100, gifts.VipFingerPro);
			Assert.DoesNotContain("游戏有新版本", Screen());
		}
		finally
		{
			Program.Stop();
		}
	}
}
