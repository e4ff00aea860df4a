/*
 * Checks three game data classes directly, without booting the game: cloth table lookups by hero
 * and suit index or by cloth chip, the gold purse's spend rule, and VIP data that must come back
 * after a save reload. The last two tests start from TestSupport.FreshGame so saves from earlier
 * tests don't carry over.
 */
using System.IO;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// First-commit classes that only now compile.
public class FirstCommitClassTests
{
	[Fact]
	public void ClothTableFindsAHerosSuitByItsIndexAndHasNoRowForTheDefaultSuit()
	{
		ClothInfo clothes = Singleton<ClothInfo>.Instance;
		Cloth suit = clothes.GetClothInfo(HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.FOURTH);
		Assert.Equal(ChipType.SuagrCloth_S, suit.ClothType);
		Assert.Equal(CURRENCY_TYPE.GOLD, suit.PriceType);
		Assert.Equal(88000, suit.PriceValue);
		// The first suit index has no table row, so the lookup returns null rather than a default
		// entry.
		Assert.Null(clothes.GetClothInfo(HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.FIRST));
		Assert.Equal(2, clothes.GetClothInfo(ChipType.MotherCloth_A).TicketType);
	}

	[Fact]
	public void SpendingMoreGoldThanThePurseHoldsFailsAndLeavesTheBalance()
	{
		TestSupport.FreshGame();
		GameRunningData data = new GameObject("GameRunningData").AddComponent<GameRunningData>();
		data.AcceptReward(ChipType.Coin, 100);
		CurrencyTypeValuePair gold = data.CurrencyInfoMap[CURRENCY_TYPE.GOLD];
		// 101 is more than the 100 gold just granted. The failed spend must leave the value at
		// 100, while spending exactly 100 succeeds and leaves 0.
		Assert.False(gold.UseCurrency(101));
		Assert.Equal(100, (int)gold.CurrencyValue);
		Assert.True(gold.UseCurrency(100));
		Assert.Equal(0, (int)gold.CurrencyValue);
	}

	[Fact]
	public void VipLevelAndFreeEntriesComeBackFromTheEncryptedSaveAfterARestart()
	{
		TestSupport.FreshGame();
		VipRunningData vip = TestSupport.NextStart<VipRunningData>();
		vip.AcceptVipAward(ChipType.VIP_3);
		Assert.True(vip.CanEnterPKRoomFree(2));
		// Reload rereads the prefs file, so the second NextStart instance sees only what the first
		// one saved. The last assert checks that the key name does not appear as plain text in
		// that file.
		PlayerPrefs.Reload();
		VipRunningData next = TestSupport.NextStart<VipRunningData>();
		Assert.Equal(3, next.CurVipLevel);
		// With the restored level 3, room 1 reports 3 free entries and room 2 reports 2.
		Assert.Equal(3, next.GetcurRoomCount(1));
		Assert.Equal(2, next.GetcurRoomCount(2));
		Assert.DoesNotContain("CurVipLevel", File.ReadAllText(PlayerPrefs.FilePath));
	}
}
