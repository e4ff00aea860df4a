/*
 * Plays the shop screens through P6Play taps and reads the results from the screen text and the
 * currency counts. The upgrade test follows the gold price level by level up to the cap, both
 * without a suit and with one tried on. The lantern test buys a suit and a one-time gift, then
 * fails a gift it cannot afford. The float gift test draws gifts while some are marked bought.
 */
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// Shop panels off the role screen (the hero upgrade panel, the lantern shop) and the floating gift on the level map.
public class ShopPanelTests
{
	[Fact]
	public void UpgradingTheHeroPaysTheLevelsGoldAndShowsTheNextLevelAndPrice()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			// 1200 gold pays the 500 for level 2 and leaves 700, which is below the 1000 for level
			// 3.
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 1200);
			P6Play.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			CharacterPanelLogic.m_pIns.SelectSon();
			P6Play.Tap("UI Root/CharacterPanel/Invoke_Upgrade");
			string screen = P6Play.Screen();
			Assert.Contains("CurLevelTxt: Lv.1", screen);
			Assert.Contains("CurrencyTxt1: 500", screen);
			Assert.Contains("skillItems2/lockDesc: Lv3解锁", screen);

			P6Play.Tap("UI Root/UpgradePanel/Invoke_UpgradeNormal");
			// Waits for the upgrade to finish before reading gold and the HP level.
			Program.Wait(2.5f);
			P6Play.NoErrors();
			Assert.Equal(700, P6Play.Gold);
			Assert.Equal(2, GameRunningData.m_pIns.LoadedHeroInfoMap[GameRunningData.m_pIns.CurHeroType].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP));
			screen = P6Play.Screen();
			Assert.Contains("CurLevelTxt: Lv.2", screen);
			Assert.Contains("CurrencyTxt1: 1000", screen);

			// 1000 is more than the 700 left: nothing changes
			P6Play.Tap("UI Root/UpgradePanel/Invoke_UpgradeNormal");
			Assert.Equal(700, P6Play.Gold);
			Assert.Contains("CurLevelTxt: Lv.2", P6Play.Screen());

			// Lv5 is the top without suits: no upgrade or price, also with a suit tried on that lifts the level cap
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 20000);
			// After 20000 more gold (20700 in all), three taps take the hero from Lv.2 to Lv.5; at
			// Lv.5 the upgrade button and the price are gone.
			for (int i = 0; i < 3; i++) P6Play.Tap("UI Root/UpgradePanel/Invoke_UpgradeNormal");
			screen = P6Play.Screen();
			Assert.Contains("CurLevelTxt: Lv.5", screen);
			Assert.DoesNotContain("Invoke_UpgradeNormal", screen);
			Assert.DoesNotContain("CurrencyTxt1", screen);
			P6Play.Tap("UI Root/UpgradePanel/Invoke_Return");
			// Trying on the first suit raises the shown cap to 6, but no upgrade button comes
			// back.
			P6Play.Tap("UI Root/CharacterPanel/SuitPreviewLogic/SuitButton1/Invoke_ClickSuitBtn");
			P6Play.Tap("UI Root/CharacterPanel/Invoke_Upgrade");
			screen = P6Play.Screen();
			Assert.Contains("MaxLevelTxt: /6", screen);
			Assert.DoesNotContain("Invoke_UpgradeNormal", screen);
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void LanternsBuyAGiftOrASuitAndTheOneTimeGiftLeavesTheShop()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			// 450 lanterns: after the suit and Gift5 are exchanged, 50 remain, which is the count
			// asserted below.
			GameRunningData.m_pIns.AcceptReward(ChipType.Lantern, 450);
			P6Play.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			P6Play.Tap("UI Root/CharacterPanel/Invoke_EnterLanternShop");
			Program.Wait(0.5f);
			string screen = P6Play.Screen();
			Assert.Contains("lanternNumText: 450", screen);
			Assert.Contains("Suit6/GiftNameTxt: 超人装", screen);

			P6Play.Tap("UI Root/LanternShopPanel/OptionItems1/Suit6/Invoke_ClothesExchange");
			Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.BHFatherCloth_A));
			// An exchanged suit's option is hidden in the shop.
			Assert.False(Object.FindObjectOfType<LanternShopPanelLogic>().transform.Find("OptionItems1/Suit6").gameObject.activeSelf);

			P6Play.Tap("UI Root/LanternShopPanel/Invoke_SpringFestivalGift");
			Assert.Contains("OptionItems2/Gift5/giftName: 新春礼包", P6Play.Screen());
			P6Play.Tap("UI Root/LanternShopPanel/OptionItems2/Gift5/Invoke_GiftExchange");
			Assert.Equal(50, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
			Assert.Equal(100, P6Play.Gems);
			Assert.Equal(5000, P6Play.Gold);
			Assert.Equal(3, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane));
			// Gifts5 = 1 in the saves marks the one-time gift as bought, so its entry leaves the
			// screen.
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("Gifts5", 0));
			Assert.DoesNotContain("Gift5/giftName", P6Play.Screen());

			// 50 lanterns do not buy the 60-lantern gem gift: the failure tip, nothing paid
			P6Play.Tap("UI Root/LanternShopPanel/OptionItems2/Gift1/Invoke_GiftExchange");
			Assert.Equal(100, P6Play.Gems);
			Assert.True(Object.FindObjectOfType<ExchangeAwardFailTip>().gameObject.activeInHierarchy);
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void TheFloatingGiftOffersOnlyUnboughtGiftsAndOpensTheOneItDraws()
	{
		try
		{
			P6Play.Boot();
			GameRunningInfo info = Singleton<GameRunningInfo>.Instance;
			// With three gifts marked bought, forty draws may only return VIP or MARS, and both
			// are expected to appear.
			info.IsPlayboyHasBuy = info.IsClownHasBuy = info.IsMagicGiftHasBuy = true;
			FloatGiftLogic gifts = new FloatGiftLogic();
			var drawn = new System.Collections.Generic.HashSet<FLOAT_GIFT_TYPE>();
			for (int i = 0; i < 40; i++) drawn.Add(gifts.RefreshFloatGift());
			Assert.True(drawn.SetEquals(new[] { FLOAT_GIFT_TYPE.VIP, FLOAT_GIFT_TYPE.MARS }), string.Join(",", drawn));

			// Opening MARS shows its tip; once MARS is marked bought, only VIP remains to draw.
			gifts.Invoke_FloatGift(FLOAT_GIFT_TYPE.MARS, null);
			Assert.True(Object.FindObjectOfType<MarsTip>().gameObject.activeSelf);
			info.IsMarsGiftHasBuy = true;
			Assert.Equal(FLOAT_GIFT_TYPE.VIP, gifts.RefreshFloatGift());
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}
}
