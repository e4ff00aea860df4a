/*
 * Exercises assorted game systems after MoneyTests.InGame has started a game: offline cooking, an
 * achievement, real prizes in the lantern shop, mail with server attachments and deletion, the
 * funny rank list, the magic box quiz price and upgrade, the weekly sign-in rollover and the
 * common confirm box. Tests that need an account register through the registration panel first.
 * Tests that move the test server's clock reset GameServer.Server.TimeOffset in finally, so later
 * tests see real time. Server replies are awaited with short Program.Wait calls or bounded polling
 * loops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Cooking tables, achievements, lantern prizes, mail, ranks, the magic box, new days, pop-ups and project flags (survey part 2, jobs J36-J45).
public class MiscTests
{
	[Fact]
	public void AwayForHoursTheAutoCookerLeavesOneDishOfEachRankOfItsTierAndUnderHalfAnHourNone()
	{
		MoneyTests.InGame(() =>
		{
			CookConfigDataManager cook = Singleton<CookConfigDataManager>.Instance;
			// Twenty minutes away, under half an hour, gives null rather than an empty list; 600
			// gives one dish for each rank A, B and C, in that order.
			Assert.Null(cook.GetOutlineFoods(20));
			List<CookDelicious> foods = cook.GetOutlineFoods(600);
			Assert.Equal(3, foods.Count);
			Assert.Equal(new[] { CK_BookLevel.A, CK_BookLevel.B, CK_BookLevel.C }, foods.ConvertAll(f => cook.CookBookDataMap[f.Menu].Rank).ToArray());
			CookDelicious ball = cook.CookDeliciousDataMap[CK_MenuType.MeatBall][0];
			// The expected text is the dish's first effect description with its X placeholder
			// replaced by 3, which is how GetFoodEffectStr fills it for the meatball book.
			Assert.Equal(ball.Type1.GetDesc().Replace("X", "3"), cook.GetFoodEffectStr(cook.CookBookDataMap[CK_MenuType.MeatBall], ball));
		});
	}

	[Fact]
	public void UsingThreeRocketsReachesTheRocketAchievementAndShowsItArrived()
	{
		MoneyTests.InGame(() =>
		{
			int dash = GameLogicNew.ItemLogic.ItemType.IPDash;
			// Three rockets are granted first, so each of the three UseItem calls succeeds and
			// moves the achievement counter.
			ItemClassManager.m_pIns.GetItem(dash, 3, false);
			for (int i = 0; i < 3; i++) Assert.True(ItemClassManager.m_pIns.ItemRunningObj.UseItem(dash));
			AchieveItem rockets = Singleton<AchieveManager>.Instance.GetItemByType(AchieveType.Achieve_Use_Prop_IPDash, 0);
			Assert.Equal(3, rockets.Current);
			Assert.True(rockets.Arrived);
			//到达窗口（只有图图时没有先到的"拥有2个角色"）
			Program.Wait(0.1f);
			// The wait lets the arrival pop-up render before its description label is read from
			// the screen.
			Assert.Contains("_lblDes: 累计使用3个火箭推进器道具", HomeTests.Screen());
		});
	}
	[Fact]
	public void ARealPrizeIsExchangedForLanternsOnceAndTheServersStockGoesDown()
	{
		MoneyTests.InGame(() =>
		{
			//实物兑换要账号：先注册
			UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
			Program.Wait(0.1f);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/RegistPanel/Invoke_Regist")));
			Program.Wait(0.5f);
			Assert.True(UserAccount.Instance.IsRegisted);
			// 150 lanterns are enough for the 100-lantern doll but not for the 200-lantern prize,
			// and they leave 50 after one exchange.
			GameRunningData.m_pIns.AcceptReward(ChipType.Lantern, 150);
			UILogic.m_pIns.BringIn(PANEL_NAME.LANTERNSHOPPANEL);
			LanternShopPanelLogic shop = UnityEngine.Object.FindObjectOfType<LanternShopPanelLogic>();
			// Shows the real-prize tab; the wait lets the stock counts arrive before the doll's
			// labels are read.
			shop.Invoke_ShowEntity();
			Program.Wait(0.5f);
			Transform doll = shop.OptionItems[2].transform.Find("Entity1");
			Assert.Equal("100兑换", doll.Find("priceText").GetComponent<UILabel>().text);
			Assert.Equal("剩余数量：[ffff00]10[-]/10", doll.Find("countText").GetComponent<UILabel>().text);

			//200 个的奖品灯笼不够：不问服务器
			Assert.True(UICamera.Click(shop.OptionItems[2].transform.Find("Entity2/Invoke_Exchange").gameObject));
			// The earlier click on the 200-lantern prize must spend nothing; only the doll's
			// exchange lowers lanterns to 50 and its stock from 10 to 9.
			Assert.True(UICamera.Click(doll.Find("Invoke_Exchange").gameObject));
			Program.Wait(0.5f);
			Assert.Equal(50, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
			Assert.Equal("剩余数量：[ffff00]9[-]/10", doll.Find("countText").GetComponent<UILabel>().text);
			// The exchange state is checked on the live manager and on the one built for the next
			// start, so the once-only rule holds across a restart; the doll's button is then
			// hidden.
			Assert.True(Singleton<EntityDetailInfoManager>.Instance.EntityExchangeStateArr[0]);
			Assert.True(TestSupport.NextStart<EntityDetailInfoManager>().EntityExchangeStateArr[0]);
			Assert.False(doll.Find("Invoke_Exchange").gameObject.activeSelf);
		});
	}
	//当天的签到在回到主界面时弹出：先让它弹过，再注册
	static void RegisterOnceTheDaysSignInHasShown()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
		Program.Wait(0.1f);
		UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
		Program.Wait(0.1f);
		Assert.True(UICamera.Click(GameObject.Find("UI Root/RegistPanel/Invoke_Regist")));
		// The half-second wait lets the registration reply arrive before callers use
		// UserAccount.Instance.UID.
		Program.Wait(0.5f);
	}
	[Fact]
	public void ANewMailIsCountedUntilItIsOpenedAndStaysReadWhenTheListComesAgain()
	{
		MoneyTests.InGame(() =>
		{
			RegisterOnceTheDaysSignInHasShown();
			//服务器为兑换到的实物发一封邮件
			Singleton<ServerLogic>.Instance.ExchangeEntity(UserAccount.Instance.UID, 1, (ChipType)10003, 100, _ok => { }, _fail => { });
			Program.Wait(0.5f);

			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.1f);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/InitPanel/Invoke_OpenMailPanel")));
			Program.Wait(0.5f);
			// One new mail before opening; opening the item clears the count and saves MailChecked
			// plus its id as 1, which the refresh below must respect.
			Assert.Equal(1, Singleton<MailManager>.Instance.MailNewCount);
			MailViewItem view = UnityEngine.Object.FindObjectOfType<MailViewItem>();
			Assert.Contains("titleTxt: 兑换成功", HomeTests.Screen());
			Assert.True(UICamera.Click(view.transform.Find("Invoke_Open").gameObject));
			Assert.Equal(0, Singleton<MailManager>.Instance.MailNewCount);
			Mail mail = Singleton<MailManager>.Instance.ItemLst[0];
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("MailChecked" + mail.EmailID, 0));
			// The refresh rebuilds the list from the server, and the item takes IsChecked from the
			// saved flag, so the new count stays 0.
			Singleton<MailRefreshLogic>.Instance.RefreshMail();
			Program.Wait(0.5f);
			Assert.True(Singleton<MailManager>.Instance.ItemLst[0].IsChecked);
			Assert.Equal(0, Singleton<MailManager>.Instance.MailNewCount);
		});
	}
	[Fact]
	public void ASeasonPrizesAttachmentIsTakenOnceThenTheReadMailIsDeletedOnTheServerAndReturnLeaves()
	{
		try
		{
			MoneyTests.InGame(() =>
			{
				RegisterOnceTheDaysSignInHasShown();
				//本期第一名；一期过去，服务器把第一名的奖励（500 宝石）寄来
				Singleton<ClientRankLogic>.Instance.UpdateServerRankInfo(3000, 1, 5, "1");
				Program.Wait(0.3f);
				// Advancing the server clock by SeasonLength ends the current season before the
				// mail list is fetched.
				GameServer.Server.TimeOffset = GameServer.Server.SeasonLength;
				UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
				Program.Wait(0.1f);
				Assert.True(UICamera.Click(GameObject.Find("UI Root/InitPanel/Invoke_OpenMailPanel")));
				Program.Wait(0.5f);
				Transform attach = UnityEngine.Object.FindObjectOfType<MailViewItem>().transform.Find("attachIconItems1");
				Assert.Equal("X500", attach.Find("AttachCountTxt").GetComponent<UILabel>().text);
				Assert.Equal("Gem", attach.Find("AttachIcon").GetComponent<UISprite>().spriteName);

				int gems = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
				// Accept-all adds the 500 gems and hides the attachment icon; its success pop-up
				// is closed before the next tap.
				Assert.True(UICamera.Click(GameObject.Find("UI Root/MailPanel/Invoke_AcceptAll")));
				Assert.Equal(gems + 500, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
				Assert.False(attach.gameObject.activeSelf);
				Assert.True(UICamera.Click(GameObject.Find("UI Root/MailPanel/MailPopTip/receiveAllAwardPop/Invoke_CloseAcceptAllSuccessPop")));
				//再领、邮件重新取回后再领：都不再给
				Singleton<MailRefreshLogic>.Instance.RefreshMail();
				Program.Wait(0.5f);
				// A second accept after the refresh leaves gems at plus 500 and creates no success
				// pop-up.
				Assert.True(UICamera.Click(GameObject.Find("UI Root/MailPanel/Invoke_AcceptAll")));
				Assert.Equal(gems + 500, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
				Assert.Null(GameObject.Find("UI Root/MailPanel/MailPopTip/receiveAllAwardPop"));

				//领过即已读：删除已读，服务器上也没有了；返回离开邮箱
				Assert.True(UICamera.Click(GameObject.Find("UI Root/MailPanel/Invoke_DeleteAllCheckedMail")));
				Assert.True(UICamera.Click(GameObject.Find("UI Root/MailPanel/MailPopTip/deleteAllReadPop/Invoke_ConfirmDeleteAllCheckedMail")));
				Program.Wait(0.5f);
				Assert.Null(GameObject.Find("UI Root/MailPanel/MailPopTip/deleteAllReadPop"));
				// The local list is empty right after deleting, and the refresh shows that the
				// server has none left either.
				Assert.Empty(Singleton<MailManager>.Instance.ItemLst);
				Singleton<MailRefreshLogic>.Instance.RefreshMail();
				Program.Wait(0.5f);
				Assert.Empty(Singleton<MailManager>.Instance.ItemLst);
				Assert.True(UICamera.Click(GameObject.Find("UI Root/MailPanel/Invoke_Return")));
				Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
			});
		}
		finally
		{
			// Reset even when the test fails, because the offset lives on the shared server
			// object.
			GameServer.Server.TimeOffset = TimeSpan.Zero;
		}
	}
	[Fact]
	public void AFunnyRankRowShowsTheRankIconAndPrizeAndItsDetailButtonOpensThePlayersDetail()
	{
		MoneyTests.InGame(() =>
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.2f);
			// The first entry into the funny rank opens the registration panel, whose register
			// button is clicked next.
			Assert.True(UICamera.Click(GameObject.Find("UI Root/InitPanel/Invoke_EnterFunnyRankModel")));
			Program.Wait(0.2f);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/RegistPanel/Invoke_Regist")));
			Program.Wait(0.5f);
			//一局按本期主题数到两个数字，提交
			FunnyRankData counter = Singleton<FunnyRankData>.Instance;
			Singleton<PrixLogic>.Instance.GameStart_Rank();
			counter.InitGame();
			counter.CollectStudyItem(StudyItemType.THREE);
			counter.CollectStudyItem(StudyItemType.SEVEN);
			// Submits the counted result; the loop polls up to 3 s for the saved IsSumbitSuccess
			// flag.
			counter.UpdateFunnyRankInfo(true);
			for (int i = 0; i < 30 && LocalInfoLogic.m_pIns.GetInt("IsSumbitSuccess", 0) == 0; i++) Program.Wait(0.1f);

			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.2f);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/InitPanel/Invoke_EnterFunnyRankModel")));
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.FUNNYRANKLST_PANEL, UILogic.m_pIns.CurPanelName);
			// Finds the player's row in the list by user name and excludes the ownFunnyRankInfoObj
			// row.
			FunnyRankViewItem row = Array.Find(UnityEngine.Object.FindObjectsOfType<FunnyRankViewItem>(), r => r.name != "ownFunnyRankInfoObj" && r.transform.Find("unameTxt").GetComponent<UILabel>().text == UserAccount.Instance.UName);
			Assert.Equal("Icon_Num1", row.transform.Find("uRankIcon").GetComponent<UISprite>().spriteName);
			// The prize label is compared with the award for rank 1, since the row's icon shows
			// first place.
			RankAwardItem prize = Singleton<FunnyRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(1);
			Assert.Equal("x" + prize.AwardCount, row.transform.Find("awardCount").GetComponent<UILabel>().text);
			Assert.True(UICamera.Click(row.transform.Find("detailObj/Invoke_Detail").gameObject));
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.FUNNYRANKDETAIL_PANEL, UILogic.m_pIns.CurPanelName);
		});
	}
	[Fact]
	public void WithoutQuizChancesTheMagicBoxQuizCostsItsPriceAndUpgradingPaysTheLevelsPrice()
	{
		MoneyTests.InGame(() =>
		{
			MagicBoxManager box = MagicBoxManager.m_pIns;
			PreWarAnswerPanelLogic quiz = PreWarAnswerPanelLogic.m_pInstance;
			// With zero quiz chances the first tap leaves the quiz panel closed; after
			// UpdateGold(2500) the second tap opens it and gold reads 2000.
			GamePlayerPrefsData.Instance.SetPreWarAnswerChanceValue(0);
			UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL); // the quiz is asked from the item panel before a run
			TestSupport.Tap("UI Root/ItemBeginPanel/Invoke_PrewarAnswer");
			Program.Wait(0.2f);
			Assert.False(quiz.PreWarAnsPanel.activeInHierarchy);

			GameRunningData.m_pIns.UpdateGold(2500);
			TestSupport.Tap("UI Root/ItemBeginPanel/Invoke_PrewarAnswer");
			Program.Wait(0.2f);
			Assert.True(quiz.PreWarAnsPanel.activeInHierarchy);
			CurrencyTypeValuePair gold = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD];
			Assert.Equal(2000, (int)gold.CurrencyValue);

			// The 2000 left pays the upgrade exactly: the saved level becomes 2 with a 15% coin
			// description, and a second upgrade with no gold fails.
			Assert.True(box.Upgrade(MagicBoxType.MBCoin));
			Assert.Equal(0, (int)gold.CurrencyValue);
			Assert.Equal(2, LocalInfoLogic.m_pIns.GetInt("CurActiveMBLevel", 1));
			Assert.Equal("本局金币增加15%", box.GetDesc(MagicBoxType.MBCoin));
			Assert.False(box.Upgrade(MagicBoxType.MBCoin));
		});
	}
	[Fact]
	public void SignInsOfTheWeekAreKeptUntilTheServersDatePassesItsSundayAndEachNewDayClearsTodaysScore()
	{
		// Days until the next Saturday, 0 if today is one; on a Wednesday (3) it is (6 - 3 + 7) %
		// 7 = 3.
		DateTime now = DateTime.Now;
		TimeSpan toSaturday = TimeSpan.FromDays(((int)DayOfWeek.Saturday - (int)now.DayOfWeek + 7) % 7);
		DateTime saturday = now + toSaturday;
		try
		{
			// The server clock starts on that Saturday, one day before the saved week's last day,
			// so the saved Monday-to-Friday sign-ins still belong to this week.
			GameServer.Server.TimeOffset = toSaturday;
			MoneyTests.InGame(() =>
			{
				// The five sign-ins survive the boot, while today's saved score of 500 reads as 0
				// because loginDays holds the day before.
				Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("LoginDayOfWeek5", 0));
				Assert.Equal(5, LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0));
				Assert.False(Singleton<DailyLogLogic>.Instance.HasAcceptAward);
				Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("TodayGameScore", 0));

				LocalInfoLogic.m_pIns.SetInt("TodayGameScore", 800);
				// Two days later is Monday, past the saved Sunday; the focus broadcast makes the
				// game look at the date again, and the loop waits up to 2 s for TodayGameScore to
				// be deleted.
				GameServer.Server.TimeOffset = toSaturday + TimeSpan.FromDays(2);
				Engine.BroadcastAll("OnApplicationFocus", true);
				for (int i = 0; i < 20 && LocalInfoLogic.m_pIns.HasKey("TodayGameScore"); i++) Program.Wait(0.1f);
				Assert.False(LocalInfoLogic.m_pIns.HasKey("TodayGameScore"));
				Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("LoginDayOfWeek5", 0));
				Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0));
				// The new week's last day is saved as the following Sunday, Saturday plus 8 days.
				Assert.Equal(saturday.Date.AddDays(8), DateTime.Parse(LocalInfoLogic.m_pIns.GetString("ThisWeekLastDay", "")).Date);
			}, () =>
			{
				//周一到周五都签到了；本周最后一天是周日
				for (int d = 1; d <= 5; d++) LocalInfoLogic.m_pIns.SetInt("LoginDayOfWeek" + d, 1);
				LocalInfoLogic.m_pIns.SetInt("ThisWeekSignNumber", 5);
				// Sunday, the day after the Saturday the server clock starts on.
				LocalInfoLogic.m_pIns.SetString("ThisWeekLastDay", saturday.Date.AddDays(1).ToString());
				// Stores the day of the month of the day before the server's date.
				LocalInfoLogic.m_pIns.SetInt("loginDays", saturday.AddDays(-1).Day);
				LocalInfoLogic.m_pIns.SetInt("TodayGameScore", 500);
			});
		}
		finally
		{
			GameServer.Server.TimeOffset = TimeSpan.Zero;
		}
	}
	[Fact]
	public void TheCommonBoxShowsItsTextsAndItsButtonsCallBackWhatTheCallerAsked()
	{
		MoneyTests.InGame(() =>
		{
			var answers = new List<string>();
			// The confirm action closes the box itself, while cancel only records, so the box
			// stays open after cancel and the answers come out as no, then yes.
			PopPackageLogic.m_pIns.OpenCommonBox(() => { answers.Add("yes"); PopPackageLogic.m_pIns.CloseCommonPupupBox(); }, () => answers.Add("no"), "确定要出售吗？", "出售");
			Assert.True(PopPackageLogic.m_pIns.IsCommonPopupShow());
			string screen = HomeTests.Screen();
			Assert.Contains("_lblDes: 确定要出售吗？", screen);
			Assert.Contains("_lblTitle: 出售", screen);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/PopPackage/panPopUpBox(Clone)/_btnCancle")));
			Assert.True(UICamera.Click(GameObject.Find("UI Root/PopPackage/panPopUpBox(Clone)/_btnConfirm")));
			Assert.Equal(new[] { "no", "yes" }, answers);
			Assert.False(PopPackageLogic.m_pIns.IsCommonPopupShow());

			// With a null cancel action and no title, the cancel button and the title label are
			// both hidden.
			PopPackageLogic.m_pIns.OpenCommonBox(() => answers.Add("ok"), null, "网络不好");
			Assert.False(GameObject.Find("UI Root/PopPackage/panPopUpBox(Clone)").transform.Find("_btnCancle").gameObject.activeSelf);
			Assert.False(GameObject.Find("UI Root/PopPackage/panPopUpBox(Clone)").transform.Find("_lblTitle").gameObject.activeSelf);
		});
	}
}
