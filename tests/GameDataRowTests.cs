/*
 * Exercises cooking config rows and small helpers without a boot. Shop item descriptions are built
 * from chip descriptions, a dish has an effect text and a save string, and a food record
 * round-trips through its '|'-separated ToString. A shuffle bag is then drawn over three rounds,
 * followed by a bag manager keyed by name, an object pool and two static helper classes.
 */
using System;
using UnityEngine;
using Xunit;

// Cooking and config rows with rules of their own (CookShopItem, CKCommon's saved food strings and effect texts) and the game's small helpers
// (ShuffleBag, GameObjectPool, StudyItemTool, PathsTool).
public class GameDataRowTests
{
	[Fact]
	public void ShopItemsDescribeTheirContentsAndASavedDishComesBackFromItsString()
	{
		TestSupport.FreshGame();
		CookConfigDataManager cook = Singleton<CookConfigDataManager>.Instance;
		// Init fills CookShopItemMap and CookDeliciousDataMap from a fresh CookConfigData, so the
		// map lookups below need it first.
		cook.Init(new CookConfigData());
		// The expected text is built from EnumTool.GetDesc, so the test follows the chip
		// description table. Item 1 carries a one-time-purchase suffix, and item 2 joins three
		// entries with commas.
		Assert.Equal(EnumTool.GetDesc(ChipType.ChocolateTruffle) + "*1(只能购买一次)", cook.CookShopItemMap[1].GetShopItemDesc());
		Assert.Equal(EnumTool.GetDesc(ChipType.Beef) + "*3," + EnumTool.GetDesc(ChipType.Lobster) + "*3," + EnumTool.GetDesc(ChipType.Turkey) + "*3", cook.CookShopItemMap[2].GetShopItemDesc());

		CookDelicious ribs = cook.CookDeliciousDataMap[CK_MenuType.SweetSpareRibs][0];
		Assert.Equal("永久增加5点攻击力\n下一局跑酷结算时分数增加10%", ribs.GetEffectDes());
		Assert.Equal("SweetSpareRibs,Perfect,AddAtk,5,ExScore,10,80,20", ribs.ExchangeSaveInfo());

		NFoodInfo food = new NFoodInfo(2, CK_MenuType.MeatBall, CK_ChefType.TuTuDad, new DateTime(2024, 5, 6, 7, 8, 9));
		// The saved form is split on '|' and passed back to the array constructor. Create time,
		// menu, stove and chef must all come through unchanged.
		NFoodInfo back = new NFoodInfo(food.ToString().Split('|'));
		Assert.Equal(food.CreateTime, back.CreateTime);
		Assert.Equal(CK_MenuType.MeatBall, back.Menu.Menu);
		Assert.Equal(2, back.Stove);
		Assert.Equal(CK_ChefType.TuTuDad, back.ChefType);
	}

	[Fact]
	public void AShuffleBagGivesEveryItemOnceARoundAndAPoolLendsItsObjectsAgain()
	{
		TestSupport.FreshGame();
		var bag = new ShuffleBag<int>(1, 2, 3, 4, 5);
		for (int round = 0; round < 3; round++)
		{
			var drawn = new System.Collections.Generic.List<int>();
			// Each round draws exactly the bag's five items. Sorting before comparing ignores the
			// draw order and checks that no item repeats within a round.
			for (int i = 0; i < 5; i++) drawn.Add(bag.GetShuffleItem());
			drawn.Sort();
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, drawn);
		}
		var bags = new ShuffleBagManager<string>();
		Assert.True(bags.CreateShuffleBag("fruit", "apple"));
		// A second bag under an existing name is refused and the first bag keeps its item. An
		// unknown name gives null.
		Assert.False(bags.CreateShuffleBag("fruit", "pear"));
		Assert.Equal("apple", bags.GetShuffle("fruit"));
		Assert.Null(bags.GetShuffle("none"));

		var pool = new GameObjectPool(new GameObject("Coin"));
		GameObject a = pool.Borrow(), b = pool.Borrow();
		Assert.NotSame(a, b);
		pool.Return(a);
		Assert.False(a.activeSelf);
		Assert.Same(a, pool.Borrow());
		// With false the pool does not make a new object when none is free. After a and b are both
		// out it returns null, and BorrowedCount stays at 2.
		Assert.Null(pool.Borrow(false));
		Assert.Equal(2, pool.BorrowedCount);

		Assert.True(StudyItemTool.IsFoodMenu(ChipType.MeatBall));
		Assert.False(StudyItemTool.IsFoodMenu(ChipType.Egg));
		Assert.True(StudyItemTool.IsFoodMat(ChipType.Egg));
		// The mixed slashes and the leading slash of the second part collapse into a single '/'
		// join.
		Assert.Equal("Android/Effect/fire", PathsTool.AssetPath2FullPath("Android/", "/Effect\\fire"));
	}
}
