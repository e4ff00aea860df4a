/*
 * Reads the shipped config tables through their managers and checks fixed rows. Most tests need no
 * running game. The cooking test resets the game and initialises CookConfigDataManager first, and
 * it reaches the private curCookConfigData by reflection to get the offline-cooking list. Lookups
 * are also checked for their misses: a non-suit, a suit not sold, level 0, an unknown boss AI id
 * and an offline level with no foods.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using Xunit;

// Config tables and the lookups the game makes on them: suit pendants and stars, lantern shop gifts, levels and their goals,
// level bosses and their AI, cooking.
public class ConfigTableTests
{
	[Fact]
	public void ASuitHangsOnlyTheListedPendantsAndItsStarRaisesTheLevelCap()
	{
		ClothPendentInfoManager pendants = Singleton<ClothPendentInfoManager>.Instance;
		// A suit is looked up by hero and suit index here, and by chip type on the next lines.
		Assert.Equal(new[] { "SonCloth_S_P1", "SonCloth_S_P2", "SonCloth_S_P3" }, pendants.GetClothPendentSprList(HeroType.TuTu, CLOTH_INDEX_TYPE.FOURTH));
		Assert.Equal(2, pendants.GetClothPendentSprList(ChipType.MotherCloth_B).Count);
		// Coin is not a suit, and the lookup throws instead of returning an empty list.
		Assert.Throws<Exception>(() => pendants.GetClothPendentSprList(ChipType.Coin));
		Assert.Equal(1, Singleton<ClothStarLevelInfo>.Instance.getUpdateLevel(CLOTH_INDEX_TYPE.SECOND));
		// The star level grows with the suit index: 1 for SECOND, 2 for FOURTH.
		Assert.Equal(2, Singleton<ClothStarLevelInfo>.Instance.getUpdateLevel(CLOTH_INDEX_TYPE.FOURTH));
	}

	[Fact]
	public void ALanternGiftHoldsItsFilledContentsAndASuitCostsItsRowsLanterns()
	{
		LanternShopInfo shop = Singleton<LanternShopInfo>.Instance;
		// xUnit compares the dictionaries entry by entry, so each gift must hold exactly these
		// items.
		Assert.Equal(new Dictionary<ChipType, int> { { ChipType.Gem, 50 }, { ChipType.Coin, 2000 } }, shop.GetGiftMap(1));
		Assert.Equal(new Dictionary<ChipType, int> { { ChipType.BHFatherCloth_A, 1 } }, shop.GetGiftMap(6));
		Assert.Equal(300, shop.GetSuitNeedLantern(ChipType.SuagrCloth_A));
		// -1 marks a suit that is not on sale for lanterns.
		Assert.Equal(-1, shop.GetSuitNeedLantern(ChipType.SonCloth_S));
		Assert.Equal(2, shop.GetLanternShopClothLst().Count);
		Assert.True(shop.GetLanternShopInfo(5).BuyOnce);
	}

	[Fact]
	public void ALevelRowGivesItsGoalsAndBossAndTheGoalTableDescribesThem()
	{
		BoxContentManager levels = Singleton<BoxContentManager>.Instance;
		LevelConfig boss = levels.GetLevelInfo(6);
		Assert.True(boss.MajorGoal.IsBoss());
		// Boss healths stay the raw ';'-separated row text.
		Assert.Equal("400;400", boss.LevelBossHealths);
		Assert.Equal(100, boss.LevelBossAppearDis);
		Assert.False(levels.GetLevelInfo(1).MajorGoal.IsBoss());
		Assert.Equal(ChipType.SonCloth_B, levels.GetLevelInfo(1).ClothID);
		// Levels are numbered from 1, so 0 has no row and gives null.
		Assert.Null(levels.GetLevelInfo(0));
		Assert.Equal("得分达到X", levels.GetLevelGoalConfig(LEVEL_GOAL_TYPE.REACH_DEST_SCORE).GoalDesc);
		Assert.Equal(20, new LevelIBItemInfo().GetLevelInfo(LEVEL_IB_ITEM.EX_COIN).ItemValue);
	}

	[Fact]
	public void ABossAiIsTheSetOfTriggersWithItsIdEachNamingItsBossAndSkill()
	{
		List<LevelBossAIConfig> wolf = DataManager.GetLevelBossAIList(1);
		Assert.Equal(3, wolf.Count);
		// Each returned trigger carries the requested id, and its ids lead into the boss and skill
		// tables below.
		Assert.All(wolf, _ai => Assert.Equal(1, _ai.LevelBossId));
		Assert.Equal("LevelBoss_Wolf", DataManager.LevelBossDatas[wolf[0].LevelBossId].ModelName);
		Assert.Equal("召唤炸弹", DataManager.LevelBossSkillDatas[wolf[2].SkillId].SkillName);
		// An id without triggers gives an empty list, not null.
		Assert.Empty(DataManager.GetLevelBossAIList(9));
	}

	[Fact]
	public void CookingRowsGiveFinishCostsChefSkillsAndLeaveOneShotDishesOutOfOfflineCooking()
	{
		TestSupport.FreshGame();
		CookConfigDataManager cook = Singleton<CookConfigDataManager>.Instance;
		// Init with a new CookConfigData fills the maps that the assertions below read.
		cook.Init(new CookConfigData());
		Assert.Equal(10, cook.CookExpediteDataMap[CK_BookLevel.B].CookFinshCost);
		Assert.Equal(CK_ChefEffect.ReduceTime, cook.CookChefDataMap[CK_ChefType.TuTuDad].SkillType);
		// Comparing arrays also checks order: MeatBall must come before SweetSpareRibs.
		Assert.Equal(new[] { CK_MenuType.MeatBall, CK_MenuType.SweetSpareRibs }, cook.GetLsByFoodType(CK_FoodType.Meat).ConvertAll(_book => _book.Menu).ToArray());

		// The offline list can only be reached through the private curCookConfigData field.
		List<CookBook> offline = ((CookConfigData)typeof(CookConfigDataManager).GetField("curCookConfigData",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cook)).GetAddtionFoodLs_ByLevel(CK_BookLevel.A);
		Assert.Contains(offline, _book => _book.Menu == CK_MenuType.EggTomatoes);
		Assert.DoesNotContain(offline, _book => _book.Menu == CK_MenuType.PumpkinMilk || _book.Menu == CK_MenuType.WineSweetRice);
		// Level 10 has no offline foods and gives null.
		Assert.Null(cook.GetOutlineFoods(10));
	}
}
