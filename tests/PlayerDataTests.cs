/*
 * Checks GameRunningData as the single entry point for the player's money, rewards, heroes, items
 * and run results. It reads each result back from the store that was fed and from LocalInfoLogic's
 * saved keys. All tests share one booted game through the Booted fixture, so they run on the same
 * data one after another, and most compare against values read at their own start. Each test ends
 * with NoException, which fails on any exception logged since its constructor cleared the list.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// The player data hub (GameRunningData): currencies, rewards by chip type, heroes and their upgrades, items, run results.
public class PlayerDataTests : IClassFixture<PlayerDataTests.Booted>
{
	// One start for the class: a returning player, booted through the player's code path; no exception may be logged.
	public class Booted : IDisposable
	{
		/// <summary>
		/// Holds the message of every exception logged. onLog fills it, and each test's constructor
		/// empties it.
		/// </summary>
		public readonly List<string> Exceptions = new List<string>();
		/// <summary>
		/// The handler is kept in a field so that Dispose can remove the same delegate from
		/// Engine.LogReceived.
		/// </summary>
		readonly Action<LogType, string> onLog;
		public Booted()
		{
			// The saved state is set up, and the handler attached, before Boot, so the game boots
			// as a returning player's and boot exceptions are caught.
			SettingsTests.ReturningPlayer();
			onLog = (type, message) => { if (type == LogType.Exception) Exceptions.Add(message); };
			Engine.LogReceived += onLog;
			Program.Boot();
		}
		public void Dispose()
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	readonly Booted game;
	/// <summary>
	/// xUnit builds a new class instance for each test but passes in the one shared fixture.
	/// Clearing the list here means only this test's exceptions count.
	/// </summary>
	public PlayerDataTests(Booted _game) { game = _game; game.Exceptions.Clear(); }

	static GameRunningData Data { get { return GameRunningData.m_pIns; } }
	/// <summary>
	/// Read from the map on each use, so the value seen after a change is the current one.
	/// </summary>
	static int Gold { get { return Data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue; } }
	static int Gems { get { return Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }
	static HERO_STATE State(int _hero) { return Data.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState; }
	/// <summary>
	/// A hero's level is taken as the current level of its HP property.
	/// </summary>
	static int Level(int _hero) { return Data.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP); }
	void NoException() { Assert.True(game.Exceptions.Count == 0, string.Join("\n", game.Exceptions)); }

	[Fact]
	public void CurrenciesAreSavedUnderTheirNamesAndShownOnTheHud()
	{
		int gems = Gems;
		// UpdateGem adds 40, saves the total under GEM and refreshes the HUD label. Spending one
		// more than is held fails and changes nothing, and spending the 40 brings both the saved
		// value and the label back to the start.
		Data.UpdateGem(40);
		Assert.Equal(gems + 40, LocalInfoLogic.m_pIns.GetInt("GEM", -1));
		Assert.Equal((gems + 40).ToString(), MainPanelLogic.m_pIns.GemTxt.text);
		Assert.False(Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(gems + 41));
		Assert.True(Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(40));
		Assert.Equal(gems, LocalInfoLogic.m_pIns.GetInt("GEM", -1));
		Assert.Equal(gems.ToString(), MainPanelLogic.m_pIns.GemTxt.text);
	}

	[Fact]
	public void EachRewardTypeGoesToItsOwnStore()
	{
		// Counts are taken first because the shared game keeps the rewards of earlier tests.
		var collection = Data.CollectionManager.PersistantCollectionMap;
		int lanterns = collection[StudyItemType.LANTERN].ItemCount;
		int tickets = Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(TICKET_TYPE.Ag);
		int dashes = ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPDash);
		int eggs = Singleton<CookRunDataManager>.Instance.GetMaterialNum(CKCommon.ChipTypeExchangeToMat(ChipType.Egg));
		int exCoins = Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_COIN);

		Data.AcceptReward(ChipType.Lantern, 3);
		Data.AcceptReward(new KeyValuePair<ChipType, int>(ChipType.Ag, 2));
		Data.AcceptReward(ChipType.IPDash, 2);
		Data.AcceptReward(ChipType.Egg, 4);
		Data.AcceptReward(ChipType.IBExCoin, 1);
		// The cloth and recipe rewards are checked as unlocks rather than counts.
		Data.AcceptReward(ChipType.SonCloth_B, 1);
		Data.AcceptReward(ChipType.MeatBall, 1);

		Assert.Equal(lanterns + 3, (int)collection[StudyItemType.LANTERN].ItemCount);
		Assert.Equal(tickets + 2, Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(TICKET_TYPE.Ag));
		Assert.Equal(dashes + 2, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPDash));
		Assert.Equal(eggs + 4, Singleton<CookRunDataManager>.Instance.GetMaterialNum(CKCommon.ChipTypeExchangeToMat(ChipType.Egg)));
		Assert.Equal(exCoins + 1, Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(LEVEL_IB_ITEM.EX_COIN));
		Assert.True(Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.SonCloth_B));
		Assert.True(Singleton<CookRunDataManager>.Instance.HasMenu(CKCommon.ChipTypeExchangeToMenu(ChipType.MeatBall)));

		//角色碎片攒够即自动解锁，碎片用掉
		Assert.Equal(HERO_STATE.UNLOCK, State(HeroType.TTMother));
		// HERO_STATE.UNLOCK is the state the hero holds before it has enough chips. 29 chips leave
		// it unchanged, while the 30th moves it off and uses up the chips, leaving 0 in the
		// collection.
		Data.AcceptReward(ChipType.MotherChip, 29);
		Assert.Equal(HERO_STATE.UNLOCK, State(HeroType.TTMother));
		Data.AcceptReward(ChipType.MotherChip, 1);
		Assert.NotEqual(HERO_STATE.UNLOCK, State(HeroType.TTMother));
		Assert.Equal(0, (int)collection[StudyItemType.MotherChip].ItemCount);
		NoException();
	}

	[Fact]
	public void AHeroIsBoughtWithGemsForTheMissingChipsThenEquippedAndSaved()
	{
		int hero = HeroType.XiaoMei;
		// CanUnlockHero gives 0 for ZhuangZhuang at the start. With all gems spent it gives -1 for
		// XiaoMei, and 0 again once 10 chips and 250 gems are held.
		Assert.Equal(0, Data.CanUnlockHero(HeroType.ZhuangZhuang));
		Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(Gems);
		Assert.Equal(-1, Data.CanUnlockHero(hero));
		Data.AcceptReward(ChipType.MeiXianChip, 10);
		Data.UpdateGem(250);
		Assert.Equal(0, Data.CanUnlockHero(hero));

		//缺 40 片，每片 8 宝石
		Data.UpdateGem(320 - 250);
		Data.UnlockHero(hero);
		Assert.Equal(0, Gems);
		Assert.Equal(HERO_STATE.EQUIP, State(hero));
		Assert.Equal(hero, Data.CurHeroType);
		Assert.Equal(hero, LocalInfoLogic.m_pIns.GetInt("CurActiveHeroType", -1));

		// Activating TuTu moves the equip to him and leaves XiaoMei ACTIVE, and the saved key
		// follows.
		Data.ActiveHero(HeroType.TuTu);
		Assert.Equal(HERO_STATE.ACTIVE, State(hero));
		Assert.Equal(HERO_STATE.EQUIP, State(HeroType.TuTu));
		Assert.Equal(HeroType.TuTu, LocalInfoLogic.m_pIns.GetInt("CurActiveHeroType", -1));
		NoException();
	}

	[Fact]
	public void SkillUpgradesPayTheTablePricePerLevelUpToTheSuitCap()
	{
		int hero = HeroType.TuTu;
		int level = Level(hero);
		Assert.Equal(1, level);
		// With no gold the upgrade fails. With 1500 gold, two levels are affordable; one upgrade
		// costs 500, leaving 1000 gold and level 2.
		Data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].UseCurrency(Gold);
		Assert.False(Data.UpgradeHeroSkill(hero, RolePropertyType.HP));
		Data.UpdateGold(1500);
		Assert.Equal(2, Data.GetCanUpgradeHeroSkillNum(hero, RolePropertyType.HP));
		Assert.True(Data.UpgradeHeroSkill(hero, RolePropertyType.HP));
		Assert.Equal(1000, Gold);
		Assert.Equal(2, Level(hero));

		int cap = RolePropertyManager.m_pIns.GetCurMaxRoleLevel(hero);
		// UpgradeHeroSkillToFull stops at GetCurMaxRoleLevel, after which a single upgrade fails
		// even with gold left over.
		Data.UpdateGold(100000);
		Assert.True(Data.UpgradeHeroSkillToFull(hero, RolePropertyType.HP));
		Assert.Equal(cap, Level(hero));
		Assert.False(Data.UpgradeHeroSkill(hero, RolePropertyType.HP));
		NoException();
	}

	[Fact]
	public void OneClickMaxLevelIsRememberedPerHeroAndUnlockAllIsSaved()
	{
		//在角色界面付费"一键满级"，手机回报付款成功
		Data.AcceptReward(ChipType.FatherChip, 30);
		// The 30 chips unlock TTFather so he can be activated on the character panel before the
		// one-click payment. Its success reply raises him to GetTrueMaxRoleLevel and saves 1 under
		// his number followed by BuyMaxLevel.
		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		Program.Wait(0.1f);
		Data.ActiveHero(HeroType.TTFather);
		PayManager.m_pIns.Invoke_UpgradeAllByOneClick();
		PGIAPManager.sharedInstance.SMSPurchaseResult("SUCCESS;4;4;ORDER1");
		Program.Wait(0.1f);
		Assert.Equal(RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(HeroType.TTFather), Level(HeroType.TTFather));
		Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt(HeroType.TTFather + "BuyMaxLevel", 0));

		// UnlockAllHero is saved as the string true under SuperRoleFlag.
		Data.UnlockAllHero();
		Assert.True(Data.IsAllHeroUnlcok());
		Assert.Equal("true", LocalInfoLogic.m_pIns.GetString("SuperRoleFlag", ""));
		NoException();
	}

	[Fact]
	public void ItemsAreUpgradedAndBoughtAtTheItemTablePrice()
	{
		int magnet = ItemType.ICPMagnet;
		int level = ItemClassManager.m_pIns.GetCurLevel(magnet);
		// The upgrade price is the first currency pair from the item table. At 0 gold the upgrade
		// does nothing; with exactly the price it raises the level by one and leaves 0.
		int price = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(magnet)[0].CurrencyValue;
		Data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].UseCurrency(Gold);
		Data.UpgradeHeroItem(magnet);
		Assert.Equal(level, ItemClassManager.m_pIns.GetCurLevel(magnet));
		Data.UpdateGold(price);
		Data.UpgradeHeroItem(magnet);
		Assert.Equal(level + 1, ItemClassManager.m_pIns.GetCurLevel(magnet));
		Assert.Equal(0, Gold);

		int dash = ItemType.IPDash;
		int count = ItemClassManager.m_pIns.GetItemSurplusNumber(dash);
		CurrencyTypeValuePair cost = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(dash)[0];
		// The purchase is funded by adding exactly its cost, so a balance of 0 after buying shows
		// the full cost was taken.
		Data.UpdateCurrencyInfo(new CurrencyTypeValuePair(cost.CurrencyType, cost.CurrencyValue));
		Data.PurchaseHeroItem(dash);
		Assert.Equal(count + 1, ItemClassManager.m_pIns.GetItemSurplusNumber(dash));
		Assert.Equal(0, (int)Data.CurrencyInfoMap[cost.CurrencyType].CurrencyValue);
		// At the cap of 99 the buy gives nothing and takes nothing.
		ItemClassManager.m_pIns.GetItem(dash, ItemRunning.MaxItemCount, true);
		Data.UpdateCurrencyInfo(new CurrencyTypeValuePair(cost.CurrencyType, cost.CurrencyValue));
		Data.PurchaseHeroItem(dash);
		Assert.Equal((int)cost.CurrencyValue, (int)Data.CurrencyInfoMap[cost.CurrencyType].CurrencyValue);
		NoException();
	}

	[Fact]
	public void ARunAddsToTheTotalsKeepsTheBestAndPaysThePurse()
	{
		int plays = Data.TotalStatisticsInfo.GamePlayCount, gold = Gold;
		// As the assertions below read them, this run carries gold 120, score 900 and length 400;
		// the worse run has score 100 and length 50.
		CurStatistics run = new CurStatistics(120, 3, 900, 5, 400f, 0, 3, 3, 2);
		Data.UpdateTotalStatisticsInfo(run);
		Data.UpdateSingleStatisticsInfo(run);
		// Only the first run's purse is paid, so gold rises by 120. Both runs count toward plays
		// and the total score (900 + 100 = 1000), while the single best stays at 900 and 400.
		Data.UpdateCurrencyInfo(run);
		CurStatistics worse = new CurStatistics(10, 0, 100, 0, 50f, 0, 3, 3, 0);
		Data.UpdateTotalStatisticsInfo(worse);
		Data.UpdateSingleStatisticsInfo(worse);

		Assert.Equal(plays + 2, LocalInfoLogic.m_pIns.GetInt("Total_GamePlayCount", -1));
		Assert.Equal(1000, Data.TotalStatisticsInfo.Score);
		Assert.Equal(900, LocalInfoLogic.m_pIns.GetInt("Single_Score", -1));
		Assert.Equal(400, Data.SingleStatisticsInfo.Length);
		Assert.Equal(gold + 120, Gold);
		NoException();
	}
}
