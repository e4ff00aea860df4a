/*
 * Calls SuitPreviewLogic and SuitCharacterPanel directly on the character panel and checks the
 * saves, SuitManager and the panel labels. Each test calls OpenCharacterPanel, which seeds a
 * returning player, boots, clears the shared exception list and brings the panel in. The list is
 * filled by a log handler that the static constructor hooks once for the class. Suits are kept as
 * CLOTH_INDEX_TYPE flags under keys such as 1CurSuit and 1AllSuit.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// Suits on the character panel: preview, the way to get a suit, buying a suit or a hero, the ad reward suit.
public class SuitTests
{
	/// <summary>
	/// This list is shared by every test in the class and is never unhooked.
	/// </summary>
	static readonly List<string> exceptions = new List<string>();
	static SuitTests() { Engine.LogReceived += (type, message) => { if (type == LogType.Exception) exceptions.Add(message); }; }

	// A returning player (tutorial done, sound on) on the character panel; the exceptions the game logs from here on are collected.
	static List<string> OpenCharacterPanel()
	{
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		LocalInfoLogic.m_pIns.SetInt("SoundState", 1);
		Program.Boot();
		// Cleared after Program.Boot, so only exceptions from opening the panel onward are
		// counted.
		exceptions.Clear();
		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		Program.Wait(0.1f);
		return exceptions;
	}

	static float Gems { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }

	[Fact]
	public void PreviewingALockedSuitSavesThePreviewAndShowsHowToGetItAndItsPrice()
	{
		var exceptions = OpenCharacterPanel();
		try
		{
			SuitPreviewLogic preview = SuitPreviewLogic.m_pIns;
			preview.DressThisSuit(HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD);
			// Previewing THIRD saves FIRST|THIRD under 1CurSuit, while the suit actually worn
			// stays FIRST.
			Assert.Equal((int)(CLOTH_INDEX_TYPE.FIRST | CLOTH_INDEX_TYPE.THIRD), LocalInfoLogic.m_pIns.GetInt("1CurSuit", 0));
			Assert.Equal(CLOTH_INDEX_TYPE.THIRD, Singleton<SuitManager>.Instance.PreviewSuit(HeroType.TuTu));
			Assert.Equal(CLOTH_INDEX_TYPE.FIRST, Singleton<SuitManager>.Instance.NowDressSuit(HeroType.TuTu));
			Assert.True(preview.SuitAccessConditionObj.activeSelf);
			Assert.Equal("PK转盘抽取", preview.SuitAccessConditionTxt.text);
			Assert.Equal("Store_Gem", preview.CurrencyIcon.spriteName);

			// The player's own default suit: nothing to get.
			preview.DressThisSuit(HeroType.TuTu, CLOTH_INDEX_TYPE.FIRST);
			Assert.False(preview.SuitAccessConditionObj.activeSelf);
			// Previewing the owned default drops the saved value back to 1.
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("1CurSuit", 0));
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void AFourthSuitCountsWatchedVideosAndTheFullCountUnlocksIt()
	{
		var exceptions = OpenCharacterPanel();
		try
		{
			SuitPreviewLogic preview = SuitPreviewLogic.m_pIns;
			// At 40 of 50 watched videos, the counter reads 40 / 50 and the bar is 80 wide; the
			// claim button stays hidden and cannot be clicked.
			LocalInfoLogic.m_pIns.SetInt("AllVideoAdvSuccessTime", 40);
			preview.DressThisSuit(HeroType.TTFather, CLOTH_INDEX_TYPE.FOURTH);
			Assert.True(preview.AdvUnlockObj.activeSelf);
			Assert.False(preview.SuitAccessConditionObj.activeSelf);
			Assert.Equal("40 / 50", preview.AdvTimesAndMax.text);
			Assert.Equal(80, preview.AdvProgressBar.width);
			Assert.False(preview.AdvUnlockAchieveBtn.activeSelf);
			Assert.False(UICamera.Click(GameObject.Find("UI Root/CharacterPanel/SuitPreviewLogic/AdvUnlockObj/Invoke_AdvUnlockAchieve")));
			Assert.False(Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.BHFatherCloth_S));

			// At 50, previewing again refreshes the panel; the claim button shows, and clicking it
			// unlocks the suit and hides the video block.
			LocalInfoLogic.m_pIns.SetInt("AllVideoAdvSuccessTime", 50);
			preview.DressThisSuit(HeroType.TTFather, CLOTH_INDEX_TYPE.FOURTH);
			Assert.True(preview.AdvUnlockAchieveBtn.activeSelf);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/CharacterPanel/SuitPreviewLogic/AdvUnlockObj/Invoke_AdvUnlockAchieve")));
			Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.BHFatherCloth_S));
			Assert.False(preview.AdvUnlockObj.activeSelf);
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void GoingToGetASuitAsksToJoinThePKForAWheelSuitAndOpensTheVipPanelForAVipSuit()
	{
		var exceptions = OpenCharacterPanel();
		try
		{
			// Polls for up to 50 waits of 0.1 s until the PK activity is active.
			for (int i = 0; i < 50 && !PKActivityManager.Instance.IsActive(); i++) Program.Wait(0.1f);
			SuitPreviewLogic.m_pIns.DressThisSuit(HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD);
			// While PK is active, the way to get the wheel suit leads to the signup panel with its
			// join prompt.
			SuitPreviewLogic.m_pIns.Invoke_GoToGetCloth();
			Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
			var screen = new System.IO.StringWriter();
			Program.Show(screen);
			Assert.Contains("加入PK赛", screen.ToString());

			// A VIP reward suit: the VIP panel.
			UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
			// ShuaZi's second suit is a VIP reward, so the same call opens the VIP panel.
			SuitPreviewLogic.m_pIns.DressThisSuit(HeroType.ShuaZi, CLOTH_INDEX_TYPE.SECOND);
			SuitPreviewLogic.m_pIns.Invoke_GoToGetCloth();
			Assert.Equal(PANEL_NAME.VIPSYSTEM_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void BuyingASuitSpendsGemsUnlocksAndDressesItAndWithoutGemsBillingAnswersUnpaid()
	{
		var exceptions = OpenCharacterPanel();
		try
		{
			SuitCharacterPanel panel = SuitCharacterPanel.m_pInstance;
			// With no gems, the buy tap leaves the suit locked; after 1000 gems are granted, the
			// same tap pays 680.
			panel.ShowBuyNewSuitPop(HeroType.TuTu, CLOTH_INDEX_TYPE.FOURTH);
			TestSupport.Tap("UI Root/PopPackage/BuyNewSuitTip(Clone)/Invoke_BuyNewSuit");
			Program.Wait(0.2f);
			Assert.False(Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.TuTu, CLOTH_INDEX_TYPE.FOURTH));

			GameRunningData.m_pIns.AcceptReward(ChipType.Gem, 1000);
			panel.ShowBuyNewSuitPop(HeroType.TuTu, CLOTH_INDEX_TYPE.FOURTH);
			TestSupport.Tap("UI Root/PopPackage/BuyNewSuitTip(Clone)/Invoke_BuyNewSuit");
			Assert.Equal(1000 - 680, (int)Gems);
			// TuTu's owned suits are saved as FIRST|FOURTH, and FOURTH is put on at once.
			Assert.Equal((int)(CLOTH_INDEX_TYPE.FIRST | CLOTH_INDEX_TYPE.FOURTH), LocalInfoLogic.m_pIns.GetInt("1AllSuit", 0));
			Assert.Equal(CLOTH_INDEX_TYPE.FOURTH, Singleton<SuitManager>.Instance.NowDressSuit(HeroType.TuTu));
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ASuitGotByAConditionIsOfferedForItsGemPriceAndNotGivenAwayWithoutGems()
	{
		var exceptions = OpenCharacterPanel();
		try
		{
			// 博士装（通关第1关获得）：预览后点购买
			CharacterPanelLogic.m_pIns.SelectSon();
			SuitPreviewLogic.m_pIns.DressThisSuit(HeroType.TuTu, CLOTH_INDEX_TYPE.SECOND);
			TestSupport.Tap("UI Root/CharacterPanel/SuitPreviewLogic/SuitAccessConditionObj/suitBtn");
			Program.Wait(0.1f);
			string screen = HomeTests.Screen();
			Assert.Contains("SuitNameTxt: 图图·博士装", screen);
			Assert.Contains("PriceTxt: x150", screen);
			Assert.Contains("NotEnoughTxt: 宝石不足，是否花费￥20 购买150宝石", screen);
			TestSupport.Tap("UI Root/PopPackage/BuyNewSuitTip(Clone)/Invoke_BuyNewSuit");
			Program.Wait(0.2f);
			// The player has no gems, so tapping buy leaves the suit locked instead of granting
			// it.
			Assert.False(Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.TuTu, CLOTH_INDEX_TYPE.SECOND));
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void BuyingAHeroWithEnoughGemsSelectsItAndWithoutGemsOffersAGemPack()
	{
		var exceptions = OpenCharacterPanel();
		try
		{
			SuitCharacterPanel panel = SuitCharacterPanel.m_pInstance;
			panel.SwitchRole(HeroType.ZhuangZhuang);
			// The first entry of ComputeUnlockNeed is the price used both for the not-enough text
			// and for the balance check after buying.
			CurrencyTypeValuePair price = GameRunningData.m_pIns.ComputeUnlockNeed(HeroType.ZhuangZhuang)[0];
			Assert.Equal("宝石不足，是否花费￥30 购买;250", panel.GetCurrencyNotEnoughtStr(price.CurrencyType, (int)price.CurrencyValue, true));
			// Without gems, the not-enough path leaves ZhuangZhuang at UNLOCK; once gems are
			// granted, the enough path equips the hero and takes its price.
			panel.Invoke_BuyNewRoleNotEnough();
			Program.Wait(0.2f);
			Assert.Equal(HERO_STATE.UNLOCK, GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState);

			GameRunningData.m_pIns.AcceptReward(ChipType.Gem, 1000);
			panel.Invoke_BuyNewRoleEnough();
			Assert.Equal(HERO_STATE.EQUIP, GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState);
			Assert.Equal(1000 - (int)price.CurrencyValue, (int)Gems);
			Assert.Empty(exceptions);
		}
		finally { Program.Stop(); }
	}
}
