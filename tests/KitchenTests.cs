/*
 * Drives the kitchen panels by tapping UI paths for a returning player at home. InKitchen boots
 * the game, grants the rewards each test passes, opens the kitchen and runs the body. It fails the
 * test if any exception is logged and always stops the program afterwards. Every tap waits 0.2 s
 * so the panel switch is finished before the next assertion. Assertions read the cook data
 * singleton, stove 1, currencies and label texts. The shared meat-ball set gives one menu, three
 * meat, three vegetables and 100 gems, which is enough for one dish with materials to spare.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The kitchen (WKitchen, WCreateFood, WCookFinished, WFoodShop, WKitchenUpgrade): cooking a menu from its materials, speeding it up,
// finishing it with gems, opening the lid, selling the dish, the food shop that takes the food coins, and the pan upgrade.
public class KitchenTests
{
	/// <summary>
	/// The 0.2 s wait lets the tapped panel come in before the test reads UILogic's current panel
	/// or a label.
	/// </summary>
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.2f); }

	// A returning player at home, holding the given rewards, with the kitchen open; the body runs there and must log no exception.
	static void InKitchen(Action body, params KeyValuePair<ChipType, int>[] rewards)
	{
		var exceptions = new List<string>();
		// Only exceptions are collected; other log types are ignored.
		Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) exceptions.Add(message); };
		SettingsTests.ReturningPlayer();
		// The listener is attached before booting, so exceptions during boot also fail the test.
		Engine.LogReceived += onLog;
		try
		{
			HomeTests.BootToHome();
			// Rewards are granted only after boot, into the live game data.
			Array.ForEach(rewards, GameRunningData.m_pIns.AcceptReward);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/InitPanel/GoKitchen")));
			Program.Wait(0.2f);
			Assert.Equal(PANEL_NAME.PAN_KITCHEN, UILogic.m_pIns.CurPanelName);
			body();
			// The joined messages become the failure text, so a failing test names every logged
			// exception.
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally
		{
			// Detaching the listener and stopping the program in finally keeps a failed test from
			// leaking its handler or game into the next one.
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	static KeyValuePair<ChipType, int> R(ChipType _type, int _count) { return new KeyValuePair<ChipType, int>(_type, _count); }
	static CookRunDataManager Cook { get { return Singleton<CookRunDataManager>.Instance; } }
	/// <summary>
	/// Stove key 1 is the first pan; every test here cooks on it.
	/// </summary>
	static NCookStove Stove1 { get { return Singleton<NStoveMgr>.Instance.dic_Stoves[1]; } }
	/// <summary>
	/// Food coins live in the persistent collection map under DelicacyCoin, not among the
	/// currencies.
	/// </summary>
	static int FoodCoins { get { return GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount; } }
	/// <summary>
	/// A wrong or inactive path makes GameObject.Find return null, so the call throws instead of
	/// giving an empty text.
	/// </summary>
	static string Label(string _path) { return GameObject.Find(_path).GetComponent<UILabel>().text; }

	// 五彩肉丸：两份肉、一份蔬菜（CSV/Cook_Book），五分钟
	static readonly KeyValuePair<ChipType, int>[] meatBallAndMaterials = { R(ChipType.MeatBall, 1), R(ChipType.Meat, 3), R(ChipType.Veget, 3), R(ChipType.Gem, 100) };

	[Fact]
	public void CookingAnOwnedMenuTakesItsMaterialsAndTheStoveCountsDown()
	{
		InKitchen(() =>
		{
			Tap("UI Root/panKitchen/_btnCookNew");
			Assert.Equal(PANEL_NAME.PANCREATEFOOD, UILogic.m_pIns.CurPanelName);
			Assert.Equal("五彩肉丸", Label("UI Root/panCreateFood/_conMenu/_lblMenuName"));
			Tap("UI Root/panCreateFood/_conMenu/_btnCreateFood");

			Assert.Equal(PANEL_NAME.PAN_KITCHEN, UILogic.m_pIns.CurPanelName);
			Assert.True(Stove1.Creating);
			// The menu takes two meat and one vegetable, so three of each become 1 and 2.
			Assert.Equal(1, Cook.GetMaterialNum(CK_Material.Meat));
			Assert.Equal(2, Cook.GetMaterialNum(CK_Material.Veget));
			Assert.Equal("五彩肉丸", Label("UI Root/panKitchen/_conCreating/_lblCreatingType"));
			// The timer shows under five minutes left as soon as cooking starts.
			Assert.StartsWith("00:04:", Label("UI Root/panKitchen/_conCreating/_lblTime"));
		}, meatBallAndMaterials);
	}

	[Fact]
	public void WithoutMaterialsCookingTopsThemUpForGemsFirst()
	{
		InKitchen(() =>
		{
			Tap("UI Root/panKitchen/_btnCookNew");
			// With no materials, the first tap only buys the missing ones: exactly two meat and
			// one vegetable, paid in gems, so fewer than 100 gems remain. The stove stays idle and
			// the create panel stays open.
			Tap("UI Root/panCreateFood/_conMenu/_btnCreateFood");
			Assert.Equal(PANEL_NAME.PANCREATEFOOD, UILogic.m_pIns.CurPanelName);
			Assert.False(Stove1.Creating);
			Assert.Equal(2, Cook.GetMaterialNum(CK_Material.Meat));
			Assert.Equal(1, Cook.GetMaterialNum(CK_Material.Veget));
			Assert.True(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue < 100);
			// The second tap finds the materials and cooks.
			Tap("UI Root/panCreateFood/_conMenu/_btnCreateFood");
			Assert.True(Stove1.Creating);
		}, R(ChipType.MeatBall, 1), R(ChipType.Gem, 100));
	}

	[Fact]
	public void TapsSpeedTheDishUpGemsFinishItAndTheLidServesItForExperience()
	{
		InKitchen(() =>
		{
			Tap("UI Root/panKitchen/_btnCookNew");
			Tap("UI Root/panCreateFood/_conMenu/_btnCreateFood");
			DateTime finish = Cook.GetCreateFoodInfo(Stove1).GetFinishTime();
			// Each speed-up tap moves the finish time one second earlier: the first gives finish
			// minus 1 s and shows "-1S", the second gives finish minus 2 s.
			Tap("UI Root/panKitchen/_btnAddSpeed");
			Assert.Equal(finish.AddSeconds(-1), Cook.GetCreateFoodInfo(Stove1).GetFinishTime());
			Assert.Equal("-1S", Label("UI Root/panKitchen/_conAddSpeedEff/_addSpeedEff"));
			Tap("UI Root/panKitchen/_btnAddSpeed");
			Assert.Equal(finish.AddSeconds(-2), Cook.GetCreateFoodInfo(Stove1).GetFinishTime());

			int gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			Tap("UI Root/panKitchen/_conCreating/_btnNowFinish");
			// Finishing at once costs 5 gems.
			Assert.Equal(gems - 5, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
			Assert.Equal("已完成", Label("UI Root/panKitchen/_lblAuto"));
			// GameObject.Find skips inactive objects, so null here means the finish-now button is
			// hidden once nothing is cooking.
			Assert.Null(GameObject.Find("UI Root/panKitchen/_conCreating/_btnNowFinish")); // nothing cooks: nothing to finish now

			int exp = Cook.CookExp;
			Tap("UI Root/panKitchen/_btnCover");
			// The 1 s wait lets the lid animation end before the finished-dish panel is current.
			// Serving adds 20 cooking experience.
			Program.Wait(1f);
			Assert.Equal(PANEL_NAME.PANCOOKFINISHED, UILogic.m_pIns.CurPanelName);
			Assert.Equal("美味的五彩肉丸", Label("UI Root/panCookFinished/_lblCookName"));
			Assert.Equal(exp + 20, Cook.CookExp);
		}, meatBallAndMaterials);
	}

	// The first dish cooked, finished at once with gems and its cover lifted.
	static void CookADishAndFinishItWithGems()
	{
		// Needs the gems and materials of the meat-ball set. It leaves the player on the
		// finished-dish panel with the first dish served.
		Tap("UI Root/panKitchen/_btnCookNew");
		Tap("UI Root/panCreateFood/_conMenu/_btnCreateFood");
		Tap("UI Root/panKitchen/_conCreating/_btnNowFinish");
		Tap("UI Root/panKitchen/_btnCover");
		Program.Wait(1f);
	}

	[Fact]
	public void AfterADishIsFinishedWithGemsAndSoldTheNextOneCooksAtOnce()
	{
		InKitchen(() =>
		{
			CookADishAndFinishItWithGems();
			// Meat 4 leaves exactly two meat for the second dish. Vegetables go 3 to 2 to 1 over
			// the two dishes.
			Tap("UI Root/panCookFinished/_conDispose/_btnSell");
			Tap("UI Root/panKitchen/_btnCookNew");
			Tap("UI Root/panCreateFood/_conMenu/_btnCreateFood");
			// Cooking again right after selling must not show the busy message, and the stove must
			// start.
			Assert.DoesNotContain("当前正在进行其他动作!", HomeTests.Screen());
			Assert.Equal(PANEL_NAME.PAN_KITCHEN, UILogic.m_pIns.CurPanelName);
			Assert.True(Stove1.Creating);
			Assert.Equal(1, Cook.GetMaterialNum(CK_Material.Veget));
		}, R(ChipType.MeatBall, 1), R(ChipType.Meat, 4), R(ChipType.Veget, 3), R(ChipType.Gem, 100));
	}

	[Fact]
	public void AMaterialSellsForFoodCoinsAndIsBoughtForGems()
	{
		InKitchen(() =>
		{
			Tap("UI Root/panKitchen/_btnCookNew");
			Tap("UI Root/panCreateFood/_btnBag");
			//蔬菜：卖出得 2 美食币，1 宝石买一份
			Assert.Equal("拥有数量:3", Label("UI Root/panCreateFood/_conMatrial/_lblPlus"));
			// Selling one vegetable takes the count from 3 to 2 and gives 2 food coins. Buying one
			// then costs 1 gem and brings the count back to 3.
			Tap("UI Root/panCreateFood/_conMatrial/_btnSell");
			Assert.Equal(2, Cook.GetMaterialNum(CK_Material.Veget));
			Assert.Equal(2, FoodCoins);
			int gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			Tap("UI Root/panCreateFood/_conMatrial/_btnBuy");
			Assert.Equal(3, Cook.GetMaterialNum(CK_Material.Veget));
			Assert.Equal(gems - 1, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		}, meatBallAndMaterials);
	}

	[Fact]
	public void TheMenuPageShowsNoMaterialBuyWhichThrewWithNoMaterialChosen()
	{
		InKitchen(() =>
		{
			Tap("UI Root/panKitchen/_btnCookNew");
			// The buy button is absent on the menu page both before and after visiting the bag
			// page, and no vegetable is bought on the way.
			Assert.DoesNotContain("_btnBuy", HomeTests.Screen());
			Tap("UI Root/panCreateFood/_btnBag");
			Tap("UI Root/panCreateFood/_btnMenu");
			Assert.DoesNotContain("_btnBuy", HomeTests.Screen());
			Assert.Equal(3, Cook.GetMaterialNum(CK_Material.Veget));
		}, meatBallAndMaterials);
	}

	[Fact]
	public void EatingTheDishGivesTheChosenRoleItsLastingBuff()
	{
		InKitchen(() =>
		{
			CookADishAndFinishItWithGems();
			// The finished panel shows the dish's attack effect before the player chooses to eat
			// it.
			Assert.Equal("永久增加3点攻击力", Label("UI Root/panCookFinished/_lblEffect"));
			Tap("UI Root/panCookFinished/_conDispose/_btnEat");
			Tap("UI Root/panCookFinished/_conEat/_btnConfirm");
			// Eating for role 1 takes the shown attack from 5 to 8 and stores a lasting attack
			// bonus of 3 for that role.
			Assert.Equal("攻击力: 5", Label("UI Root/panCookFinished/_conEatFinish/_conShowEffRoot/_lblShowEff"));
			Assert.Equal("8", Label("UI Root/panCookFinished/_conEatFinish/_conShowEffRoot/_lblShowEffAfter"));
			Assert.Equal(3, Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(1).AttackAdd);
		}, meatBallAndMaterials);
	}

	[Fact]
	public void TheKitchenUpgradePaysForTheNextPanWhichTheKitchenShowsAndRefusesWhenShort()
	{
		InKitchen(() =>
		{
			Tap("UI Root/panKitchen/_btnUpKitchen");
			Assert.Equal("不粘铁锅", Label("UI Root/panKitchenUpgrade/_lblPanName"));
			Assert.Equal("2000金币", Label("UI Root/panKitchenUpgrade/_lblPrice"));
			// 3000 gold pays the 2000 upgrade, leaving 1000. The kitchen's first pan then shows
			// the new pan's name.
			Tap("UI Root/panKitchenUpgrade/_btnUpgrade");
			Assert.Equal(PANEL_NAME.PAN_KITCHEN, UILogic.m_pIns.CurPanelName);
			Assert.Equal(1000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal("不粘铁锅", Label("UI Root/panKitchen/Pans/Pan1/_icoPan/_lblPanDes"));

			//精钢炒锅要 5000 金币：不够
			Tap("UI Root/panKitchen/_btnUpKitchen");
			// The next upgrade is refused with the shortage tip; kitchenware stays at level 2 and
			// gold at 1000.
			Tap("UI Root/panKitchenUpgrade/_btnUpgrade");
			Assert.Contains("金币不够了……", HomeTests.Screen());
			Assert.Equal(2, Cook.CurKitchenwareLevel);
			Assert.Equal(1000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		}, R(ChipType.Coin, 3000));
	}

	// The shop rows in order; a row's button, as the player taps it.
	static List<Transform> ShopRows()
	{
		var rows = new List<Transform>();
		// Only active children count, in transform order, so a row hidden after a one-time sale
		// shifts later rows' indexes.
		foreach (Transform t in GameObject.Find("UI Root/panFoodShop/_griItems").transform) if (t.gameObject.activeSelf) rows.Add(t);
		return rows;
	}

	[Fact]
	public void ASoldDishPaysFoodCoinsThatTheShopTakesAndABuyOnceSuitIsNotOfferedAgain()
	{
		InKitchen(() =>
		{
			CookADishAndFinishItWithGems();
			Tap("UI Root/panCookFinished/_conDispose/_btnSell");
			Assert.Equal(PANEL_NAME.PAN_KITCHEN, UILogic.m_pIns.CurPanelName);
			// Selling the dish pays 10 food coins and frees the stove.
			Assert.Equal(10, FoodCoins);
			Assert.True(Stove1.Idle);

			// Adding 940 brings food coins to 950: 150 for the gift pack and 800 for the suit.
			GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.DelicacyCoin, 940);
			int gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			Tap("UI Root/panKitchen/_btnFoodShop");
			Assert.Equal(PANEL_NAME.PANFOODSHOP, UILogic.m_pIns.CurPanelName);
			Assert.Equal(4, ShopRows().Count);
			//宝石金币礼包：150 美食币换 20 宝石、2000 金币
			Assert.True(UICamera.Click(ShopRows()[2].Find("_btnChooseItem").gameObject));
			Assert.Equal(800, FoodCoins);
			Assert.Equal(gems + 20, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
			Assert.Equal(2000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			//博士装只卖一次
			Assert.True(UICamera.Click(ShopRows()[3].Find("_btnChooseItem").gameObject));
			Assert.Equal(0, FoodCoins);
			Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.SonCloth_B));
			Assert.Equal(3, ShopRows().Count);

			//下次建起商店（如再次启动）时不再有它
			UILogic.m_pIns.UnRegistPanel(PANEL_NAME.PANFOODSHOP);
			UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOP);
			Program.Wait(0.2f);
			Assert.Equal(3, ShopRows().Count);
			Assert.DoesNotContain("图图的博士装", HomeTests.Screen());
		}, meatBallAndMaterials);
	}
}
