/*
 * xUnit checks of gem purchases, rewarded videos, VIP and gem-for-coin swaps, each run inside
 * InGame. InGame seeds a returning player, boots, waits for the server clock, runs the body and
 * fails on any logged exception. Purchases start from pay entry points or tip-button clicks, and
 * then PGIAPManager.SMSPurchaseResult receives a result string as the phone reports it. Outgoing
 * billing requests are recorded through AndroidJavaObject.Called. A new server day is made by
 * shifting GameServer.Server.TimeOffset by a day and broadcasting OnApplicationFocus, and each
 * test resets the offset to zero in a finally so later tests see real time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Money, IAP and ads (survey part 2, jobs J1-J11): purchases through the phone's billing, rewarded videos, the currency rules.
public class MoneyTests
{
	// A returning player (tutorial done, and the saves that <saves> writes) starts the game through the player's code path
	// and has the server time; the body runs in the booted game, which must log no exception.
	internal static void InGame(Action body, Action saves = null)
	{
		// Exception messages logged while the game runs; the final assertion joins them so a
		// failure shows every one.
		var exceptions = new List<string>();
		Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) exceptions.Add(message); };
		TestSupport.FreshGame();
		// These two keys send the boot down the returning-player path: first start done and
		// tutorial at FINISH. The assertion after boot checks that the tutorial is indeed off.
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		// Extra saves are written after the base keys and before boot, so they can override those
		// keys and are read at start-up.
		if (saves != null) saves();
		// The hook is attached before boot so exceptions thrown during start-up are counted too.
		// It is removed in the finally so it never carries into another test.
		Engine.LogReceived += onLog;
		try
		{
			Program.Boot();
			// Polls at most 100 times at 0.1 s, about ten seconds, for the server time. If the
			// clock never ticks, the loop just ends and the body runs anyway.
			for (int i = 0; i < 100 && !Singleton<ServerTimeManager>.Instance.TickEnable; i++) Program.Wait(0.1f);
			Assert.False(Singleton<TutorialControl>.Instance.IsTutorialEnable);
			body();
			// Reached only when body returns normally. An assertion inside body throws past this
			// line, but the finally still unhooks the log and stops the game.
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	/// <summary>
	/// Read live from the running data on each access, so before/after comparisons see every change
	/// the game makes.
	/// </summary>
	static int Gold { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue; } }
	static int Gems { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }

	[Fact]
	public void BuyingGemsIsRefusedWhileBillingAnswersUnpaidAndCreditedWhenThePhoneReportsSuccess()
	{
		InGame(() =>
		{
			// The steps below depend on the billing backend being PayThreeNet, which takes results
			// through SMSPurchaseResult.
			Assert.IsType<PayThreeNet>(PGIAPManager.sharedInstance.payInfo);
			int before = Gems;
			// First try: no result string is fed in, so after 0.2 s the balance must be unchanged.
			// Nothing is credited until the phone reports.
			PayManager.m_pIns.Invoke_BuyCandy1();
			Program.Wait(0.2f);
			Assert.Equal(before, Gems);

			PayManager.m_pIns.Invoke_BuyCandy1();
			// The result is semicolon-separated, starting with SUCCESS. Its numeric fields carry
			// the pay index, as the Billing argument does in other tests (8 for the 150-gem pack,
			// 14 for VIP).
			PGIAPManager.sharedInstance.SMSPurchaseResult("SUCCESS;6;6;ORDER1");
			Program.Wait(0.2f);
			//首次购买宝石双倍
			Assert.Equal(before + 40, Gems);
			// The success tip shows the doubled amount, and the first-buy flag is used up, so a
			// later gem purchase is not doubled again.
			Assert.Equal("宝石X40", UnityEngine.Object.FindObjectOfType<SuccessPayTip>().SuccessIntroduce.text);
			Assert.False(Singleton<PowerupLogic>.Instance.IsFirstBuyGem);
		});
	}

	[Fact]
	public void AVideoWatchedFromTheShortOfCoinsTipGives1000GoldThenTheButtonWaitsTwoMinutes()
	{
		InGame(() =>
		{
			int before = Gold;
			// Asking for the balance plus 90000 guarantees the player is short, so the
			// short-of-coins tip opens with its video offer.
			PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, before + 90000);
			NeedMoreCoinCandyTip tip = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
			Program.Wait(0.1f);
			// The daily video count is shown as remaining / max: 10 / 10 before any watch.
			Assert.Equal("10 / 10", tip.AdvTimes1.text);

			Assert.True(UICamera.Click(tip.transform.Find("Invoke_GetMoreCoinCandyAdv").gameObject));
			Program.Wait(0.2f);
			// One click pays 1000 gold at once. No video result string is fed in for this reward.
			Assert.Equal(before + 1000, Gold);
			Assert.Equal("金币X1000", UnityEngine.Object.FindObjectOfType<SuccessPayTip>().SuccessIntroduce.text);

			// Reopening the tip after a watch shows the cooldown timer. A second click during the
			// wait pays nothing, and the saved watch count stays at 1.
			PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, before + 90000);
			Program.Wait(0.1f);
			Assert.True(tip.Time1.gameObject.activeSelf);
			Assert.Equal("1", tip.first1.text);
			Assert.True(UICamera.Click(tip.transform.Find("Invoke_GetMoreCoinCandyAdv").gameObject));
			Program.Wait(0.2f);
			Assert.Equal(before + 1000, Gold);
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", 0));
		});
	}

	[Fact]
	public void ANewServerDayGivesBackTheTenDailyVideos()
	{
		InGame(() =>
		{
			// Marks all ten daily videos as watched; a further request must then leave the counter
			// at 10.
			LocalInfoLogic.m_pIns.SetInt("Gem5AdvTime", 10);
			PGIAPManager.sharedInstance.InVideoAdvForGem5();
			Program.Wait(0.2f);
			Assert.Equal(10, LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", 0));
			try
			{
				// A one-day offset plus a focus event makes the game read server time again and
				// treat it as a new day.
				GameServer.Server.TimeOffset = TimeSpan.FromDays(1);
				Engine.BroadcastAll("OnApplicationFocus", true);
				Program.Wait(1f);
			}
			finally
			{
				GameServer.Server.TimeOffset = TimeSpan.Zero;
			}
			// The -1 default tells a real reset to 0 apart from a missing key.
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", -1));
			Assert.Equal("10 / 10", PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGem5));
		});
	}
	[Fact]
	public void ShortOfGemsTheTipOffersTheSmallestPackThatCoversTheCostAndItsBuyButtonBillsThatPack()
	{
		InGame(() =>
		{
			var billed = new List<string>();
			// Records the first argument of every Billing call made on the Java side. That
			// argument is the pay index.
			Action<string, object[]> onCall = (method, args) => { if (method == "Billing") billed.Add(Convert.ToString(args[0])); };
			AndroidJavaObject.Called += onCall;
			try
			{
				// Needing 120 gems, the smallest pack that covers it is 150 gems at 20.00, billed
				// as index 8. The buy button sends the billing call and hides the tip.
				PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GEM, 120);
				NeedMoreCoinCandyTip tip = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
				Assert.Equal("X150", tip.NeedNumber.text);
				Assert.Equal("￥20.00", tip.text_Money.text);
				Assert.True(tip.PigADObj.activeSelf);
				Assert.True(UICamera.Click(tip.transform.Find("Invoke_GetMoreCoinCandyYES").gameObject));
				Program.Wait(0.2f);
				Assert.Equal(new[] { "8" }, billed);
				Assert.False(tip.gameObject.activeSelf);
			}
			finally
			{
				AndroidJavaObject.Called -= onCall;
			}
		});
	}

	[Fact]
	public void ShortOfCoinsWithGemsEnoughTheTipSwapsTheSmallestTierThatCoversTheCost()
	{
		InGame(() =>
		{
			// With 100 gems added, the player can afford a swap. For 20000 coins the smallest
			// covering tier costs 60 gems and gives 25000 coins.
			GameRunningData.m_pIns.UpdateGem(100);
			int gems = Gems, gold = Gold;
			PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, 20000);
			NeedMoreCoinCandyTip tip = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
			Assert.Equal("X60", tip.GemNum_Text.text);
			Assert.Equal("X25000", tip.CoinNum_Text.text);
			Assert.True(tip.GemExCoinBtn.activeSelf);
			Assert.True(UICamera.Click(tip.transform.Find("Invoke_GemExCoin").gameObject));
			Assert.Equal(gems - 60, Gems);
			Assert.Equal(gold + 25000, Gold);
			// The swap saves the new gold under the GOLD key at once, not only in memory.
			Assert.Equal(gold + 25000, LocalInfoLogic.m_pIns.GetInt("GOLD", 0));
			// NeedExchangeCoin is left cleared because the swap was done directly, with no
			// purchase pending.
			Assert.False(PopPackageLogic.m_pIns.NeedExchangeCoin);
		});
	}
	[Fact]
	public void EachExchangeButtonOfTheShopsGoldPageSwapsItsOwnTierAndATierTooDearForThePurseSwapsNothing()
	{
		InGame(() =>
		{
			GameRunningData.m_pIns.UpdateGem(100);
			int gems = Gems, gold = Gold;
			UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
			Program.Wait(0.1f);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/PowerupsPanel/Invoke_CoinCard")));
			// ExchangeBtns2 is the 60-gem tier. ExchangeBtns3 costs more than the purse holds
			// after that swap, so both balances stay where the first swap left them.
			Assert.True(UICamera.Click(GameObject.Find("UI Root/PowerupsPanel/OptionItems2/ExchangeBtns2")));
			Assert.Equal(gems - 60, Gems);
			Assert.Equal(gold + 25000, Gold);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/PowerupsPanel/OptionItems2/ExchangeBtns3")));
			Assert.Equal(gems - 60, Gems);
			Assert.Equal(gold + 25000, Gold);
		});
	}
	[Fact]
	public void TheKeNanGiftShowsWhileZhuangZhuangIsLockedAndBuyingItGivesHimWithHisSuit()
	{
		InGame(() =>
		{
			// Holds the hero's running info before the purchase so the state change is seen on the
			// same object.
			var zhuang = GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang].RoleRunningInfoObj;
			// Returns true and shows the tip while the gift can still be offered.
			Assert.True(PopPackageLogic.m_pIns.ShowKeNanPackage());
			KeNanPackageTip tip = PopPackageLogic.m_pIns.KeNanPackageTipObj;
			Assert.True(tip.gameObject.activeSelf);
			int gems = Gems;
			Assert.True(UICamera.Click(tip.transform.Find("Invoke_BuyKeNan").gameObject));
			// Pay index 10: the hero leaves the UNLOCK state, gets the third suit and 20 gems. The
			// bought flag then stops the gift from being offered again.
			PGIAPManager.sharedInstance.SMSPurchaseResult("SUCCESS;10;10;ORDER2");
			Program.Wait(0.2f);
			Assert.False(tip.gameObject.activeSelf);
			Assert.NotEqual(HERO_STATE.UNLOCK, zhuang.HeroState);
			Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.THIRD));
			Assert.Equal(gems + 20, Gems);
			Assert.True(Singleton<GameRunningInfo>.Instance.IsKeNanPackageHasBuy);
			Assert.False(PopPackageLogic.m_pIns.ShowKeNanPackage());
		});
	}
	[Fact]
	public void BuyingVipRaisesTheLevelPaysTheVipAwardAndPaysItAgainOnTheNextServerDay()
	{
		InGame(() =>
		{
			var billed = new List<string>();
			Action<string, object[]> onCall = (method, args) => { if (method == "Billing") billed.Add(Convert.ToString(args[0])); };
			AndroidJavaObject.Called += onCall;
			try
			{
				// The VIP buy button bills pay index 14 before any result arrives.
				PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy();
				Assert.Equal(new[] { "14" }, billed);
				PGIAPManager.sharedInstance.SMSPurchaseResult("SUCCESS;14;14;ORDER3");
				Program.Wait(0.2f);
			}
			finally
			{
				AndroidJavaObject.Called -= onCall;
			}
			Assert.Equal(1, Singleton<VipRunningData>.Instance.CurVipLevel);
			Func<int> dashes = () => ItemClassManager.m_pIns.ItemRunningObj.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBDash);
			int count = dashes();
			// Closing the VIP success panel pays the daily VIP award (one dash item and the suit).
			// A second close on the same day pays nothing more.
			PopPackageLogic.m_pIns.Invoke_CloseVipUpVipLevelSuccessPanel();
			Assert.Equal(count + 1, dashes());
			Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.XiaoMei, Singleton<SuitManager>.Instance.GetClothIndexType(ChipType.MeiXianCloth_A)));
			PopPackageLogic.m_pIns.Invoke_CloseVipUpVipLevelSuccessPanel();
			Assert.Equal(count + 1, dashes());
			try
			{
				// On the next server day, the focus event pays the award again without the panel.
				GameServer.Server.TimeOffset = TimeSpan.FromDays(1);
				Engine.BroadcastAll("OnApplicationFocus", true);
				Program.Wait(1f);
			}
			finally
			{
				GameServer.Server.TimeOffset = TimeSpan.Zero;
			}
			Assert.Equal(count + 2, dashes());
		});
	}
	[Fact]
	public void ShortOfCoinsAndGemsBuyingTheOfferedPackFinishesTheSwapForCoins()
	{
		InGame(() =>
		{
			int gold = Gold;
			// With no extra gems, being short of 20000 coins leads to an offer of the 100-gem pack
			// at 15.00, paid as index 7. Once it is credited, the pending 60-gem swap runs without
			// another click.
			PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, 20000);
			NeedMoreCoinCandyTip tip = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
			Assert.Equal("宝石不足，是否购买100宝石？", tip.BuyGemNum_Text.text);
			Assert.Equal("仅需￥15.00", tip.BuyGemPrice_Text.text);
			Assert.True(UICamera.Click(tip.transform.Find("Invoke_GetMoreCoinCandyYES").gameObject));
			PGIAPManager.sharedInstance.SMSPurchaseResult("SUCCESS;7;7;ORDER4");
			Program.Wait(0.2f);
			//首充双倍 200 宝石，换 25000 金币用去 60
			Assert.Equal(140, Gems);
			Assert.Equal(gold + 25000, Gold);
			Assert.False(PopPackageLogic.m_pIns.NeedExchangeCoin);
			SuccessPayTip paid = UnityEngine.Object.FindObjectOfType<SuccessPayTip>();
			Assert.Equal("宝石X200", paid.SuccessIntroduce.text);
			// The close button on the success tip hides it.
			Assert.True(UICamera.Click(paid.transform.Find("Invoke_CloseSuccessBuy").gameObject));
			Assert.False(paid.gameObject.activeSelf);
		});
	}
	[Fact]
	public void AGemBoxTooDearForThePurseIsBoughtByItselfOnceTheOfferedGemPackIsPaid()
	{
		InGame(() =>
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
			Program.Wait(0.1f);
			// The gem box in the shop's third page costs 120 gems, more than the purse holds.
			Transform box = UILogic.m_pIns.GetPanel(PANEL_NAME.POWERUPS_PANEL).transform.Find("OptionItems3/gemPayBoxView");
			Assert.Equal("钻石宝箱", box.Find("BoxNameTxt").GetComponent<UILabel>().text);
			Assert.Equal("x120购买", box.Find("BoxCostTxt").GetComponent<UILabel>().text);
			Assert.True(UICamera.Click(box.Find("Invoke_CheckPayBox").gameObject));
			CheckPayBoxTip check = UnityEngine.Object.FindObjectOfType<CheckPayBoxTip>();
			Assert.True(UICamera.Click(check.transform.Find("Invoke_PurchasePayBox").gameObject));

			// Trying to buy the box opens the gem offer with the 150-gem pack, the smallest that
			// covers 120.
			NeedMoreCoinCandyTip offer = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
			Assert.Equal("X150", offer.NeedNumber.text);
			Assert.True(UICamera.Click(offer.transform.Find("Invoke_GetMoreCoinCandyYES").gameObject));
			PGIAPManager.sharedInstance.SMSPurchaseResult("SUCCESS;8;8;ORDER5");
			Program.Wait(0.2f);
			// The balance is 300 after the doubled first purchase.
			Assert.Equal(300, Gems);
			var spent = new List<int>();
			// Spending is hooked only now, after the pack is credited, so the list holds just what
			// closing the success tip spends.
			GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyExpendEvent += spent.Add;
			SuccessPayTip paid = UnityEngine.Object.FindObjectOfType<SuccessPayTip>();
			Assert.True(UICamera.Click(paid.transform.Find("Invoke_CloseSuccessBuy").gameObject));
			// Closing the tip buys the pending box: one 120-gem expense, the box-opening panel,
			// and ToBuyPayBox cleared.
			Assert.Equal(new[] { 120 }, spent);
			Assert.Equal(PANEL_NAME.OPENBOX_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.False(PopPackageLogic.m_pIns.ToBuyPayBox);
		});
	}
	[Fact]
	public void ShortOfMoreGemsThanTheBiggestPackHoldsTheTipOffersTheBiggestPack()
	{
		InGame(() =>
		{
			// Unlocking this hero costs more gems than the largest pack holds, so the tip opens
			// offering that pack: Item9, 250 gems, 30.00.
			GameRunningData.m_pIns.UnlockHero(GameLogicNew.RoleLogicNew.HeroType.XiaoMei);
			NeedMoreCoinCandyTip tip = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
			Assert.True(tip.gameObject.activeSelf);
			Assert.Equal("X250", tip.NeedNumber.text);
			Assert.Equal("￥30.00", tip.text_Money.text);
			Assert.Equal(PayType.Item9, PopPackageLogic.m_pIns.curBuyIndex);
		});
	}
}
