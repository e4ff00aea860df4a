/*
 * Boots a returning player past the tutorial and opens the VIP panel from the init panel. It
 * checks the level-0 contents, that an unpaid buy changes nothing, that closing returns to the
 * init panel, and the price font size with and without the MM channel. Exceptions logged by the
 * engine are collected in a static list, so the test fails on any raised after boot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The VIP panel (VipSystemPanelLogic) and the price labels sized for the billing channel.
public class VipPanelTests
{
	static readonly List<string> exceptions = new List<string>();
	/// <summary>
	/// The static constructor subscribes once for the whole process, so the list is cleared just
	/// before the steps whose exceptions should count.
	/// </summary>
	static VipPanelTests() { Engine.LogReceived += (type, message) => { if (type == LogType.Exception) exceptions.Add(message); }; }

	[Fact]
	public void TheVipPanelShowsTheCurrentLevelsGiftsBuyingStaysUnpaidAndClosingGoesBack()
	{
		TestSupport.FreshGame();
		// Both saved values are set before Program.Boot, so the boot skips the first-start story
		// and reaches the init panel.
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		Program.Boot();
		try
		{
			// The daily log pops up once the server clock is in; the player closes it.
			for (int i = 0; i < 50 && !(Singleton<ServerTimeManager>.Instance.TickEnable && !Singleton<DailyLogLogic>.Instance.NeedPopup); i++) Program.Wait(0.1f);
			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.1f);
			exceptions.Clear();
			TestSupport.Tap("UI Root/InitPanel/Invoke_EnterVipSystemPanel");
			Assert.Equal(PANEL_NAME.VIPSYSTEM_PANEL, UILogic.m_pIns.CurPanelName);
			VipSystemPanelLogic vip = VipSystemPanelLogic.m_pIns;
			Assert.Equal(Singleton<GameRunningInfo>.Instance.ViplevelTagMap[0], vip.ViplevelLogoSprite.spriteName);
			// At level 0, the third daily item count is expected to read 1.
			Assert.Equal("1", vip.VipEverydayGetNums[2].text);
			Assert.True(vip.VIpEffect_Objs[0].activeSelf);
			Assert.False(vip.VIpEffect_Objs[1].activeSelf);
			Assert.Equal(20, PriceLabel(vip).fontSize);

			TestSupport.Tap("UI Root/VIPInfoPannel/Invoke_Buy");
			Program.Wait(0.2f);
			// Without a paid answer, the buy leaves the VIP level at 0.
			Assert.Equal(0, Singleton<VipRunningData>.Instance.CurVipLevel);

			TestSupport.Tap("UI Root/VIPInfoPannel/Invoke_CloseVipinfoPanel");
			Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.False(vip.m_bIsVipInfoPanel);

			// On the MM channel the price is printed larger.
			Singleton<GameRunningInfo>.Instance.EnableMM = true;
			UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
			Assert.Equal(30, PriceLabel(vip).fontSize);
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally { Program.Stop(); }
	}

	/// <summary>
	/// Reads, by reflection, the private instance field textDescRmbNumber of the
	/// VipInfoPanelShopItemStrategy component on the panel's object.
	/// </summary>
	static UILabel PriceLabel(VipSystemPanelLogic vip)
	{
		return (UILabel)typeof(VipInfoPanelShopItemStrategy).GetField("textDescRmbNumber", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.GetValue(vip.GetComponent<VipInfoPanelShopItemStrategy>());
	}
}
