using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static P3Play;

// Server time, the activity centre's banners and its web pages' deep links, the limited-time countdowns, the gift award list of a redeemed code.
public class ActivityTests
{
	[Fact]
	public void BannersInTheirTimeOpenTheirWebPageAndThePagesDeepLinkOpensTheVipPanel()
	{
		var opened = new List<string>();
		// Called is static, so the handler is removed in finally; otherwise later tests would keep
		// collecting into this list.
		Action<string, object[]> onCall = (method, args) => { if (method == "OpenURL") opened.Add(Convert.ToString(args[0])); };
		AndroidJavaObject.Called += onCall;
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_EnterActivityCenter");
			Assert.Equal(PANEL_NAME.ACTIVITYCENTER_PANEL, UILogic.m_pIns.CurPanelName);
			ActivityViewItem[] banners = ActivityViewManager.m_pIns.GetComponentsInChildren<ActivityViewItem>();
			Func<ActivityViewItem, string> pic = b => b.transform.Find("bgSprite").GetComponent<UISprite>().spriteName;
			Assert.Equal(new[] { "AD_Grand Prix", "AD_Qinzi", "AD_Lantern" }, banners.Select(pic).ToArray());

			Assert.True(UICamera.Click(banners.First(b => pic(b) == "AD_Lantern").transform.Find("Invoke_Click").gameObject));
			ProjectDataManager project = Singleton<ProjectDataManager>.Instance;
			// The page URL carries the channel id and IDG as query parameters.
			Assert.Equal(new[] { "http://plugin.gameserver.example/activity/3.html?ch=" + project.ChannelID + "&idg=" + project.IDG }, opened);

			// The page answers through the web view's callback: activity 12 is the VIP offer.
			GameObject.Find("ActivityCenter").SendMessage("pluginCallBack", "x|{\"code\":0,\"id\":12}");
			Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.VIPSYSTEM_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally
		{
			AndroidJavaObject.Called -= onCall;
			Program.Stop();
		}
	}

	[Fact]
	public void TheHomeCountsDownToTheWeekendOfferAndTheCharacterPanelCountsTheMinuteOffer()
	{
		// A Saturday at 09:00 by the server's clock: the weekend offer runs 10:00–22:00.
		DateTime saturday = DateTime.Today.AddDays(((int)DayOfWeek.Saturday - (int)DateTime.Today.DayOfWeek + 7) % 7).AddHours(9);
		// Shifts the server clock for this test only; finally sets it back to zero so other tests
		// see real time.
		GameServer.Server.TimeOffset = saturday - DateTime.Now;
		try
		{
			Start();
			Assert.True(TimeLimitView.instance.AllowEnter);
			// At 09:00 the 10:00 offer is just under an hour away. The seconds vary with the time
			// spent starting up.
			Assert.Matches(new Regex(@"^\[FFE954\]00:59:[0-9]{2}后开启\[-\]$"), TimeLimitView.instance.LimitPreActivity_lab.text);

			Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
			Program.Wait(2.5f);
			// After the 2.5 s wait, 57 or 58 seconds may remain, depending on frame timing.
			Assert.Matches(new Regex(@"^00:\[ed3504\]5[78]\[-\]$"), TimeLimitView.instance.OneMinCountDown_lab.text);
		}
		finally
		{
			GameServer.Server.TimeOffset = TimeSpan.Zero;
			Program.Stop();
		}
	}

	[Fact]
	public void ARedeemedCodeListsItsAwardsAndTheServersFailureClearsTheClock()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_OptionsPanel");
			Tap("UI Root/OptionsPanel/Invoke_OpenRedeemPanel");
			GameObject.Find("UI Root/PopPackage/RedeemGiftTip(Clone)").GetComponent<RedeemGiftTip>().CDK.value = "TUTU2016";
			Tap("UI Root/PopPackage/RedeemGiftTip(Clone)/Invoke_Submit");
			Program.Wait(0.5f);
			string screen = Screen();
			Assert.Contains("descTxt: 兑换成功！已领取到：", screen);
			Assert.Contains(ChipType.Coin.GetDesc() + "X5000", screen);
			Assert.Contains(ChipType.Gem.GetDesc() + "X50", screen);

			// The server goes away; when the game comes back to the front its time request fails and timed features stop.
			GameServer.Server.Stop();
			// Coming back to the front is what sends the time request, which now fails.
			Engine.BroadcastAll("OnApplicationFocus", true);
			Program.Wait(1f);
			Assert.False(Singleton<ServerTimeManager>.Instance.TickEnable);
		}
		finally { Program.Stop(); }
	}
}
