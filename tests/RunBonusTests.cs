/*
 * Tests food buffs and daily counters on a shared booted game built through
 * RoleSelectTests.Booted. Saved state is checked in two ways: by reading LocalInfoLogic keys, and
 * by building a second instance with TestSupport.NextStart, which reads back what the first
 * instance wrote.
 */
using System;
using GameLogicNew.RoleLogicNew;
using Xunit;

// What a run draws on besides the hero: food buffs (NFoodEffect, NRoleFoodEffMgr) and the daily counters (GamePlayerPrefsData).
public class RunBonusTests : IClassFixture<RoleSelectTests.Booted>
{
	public RunBonusTests(RoleSelectTests.Booted _game) { HomeTests.ForgetExceptions(); }

	static CookDelicious Dish(CK_MenuType _menu, CK_FoodQuality _quality)
	{
		// Takes the first dish of the given quality from the menu's list in the cook config.
		return Singleton<CookConfigDataManager>.Instance.CookDeliciousDataMap[_menu].Find(d => d.Quality == _quality);
	}

	[Fact]
	public void LastingBuffsStopAtTheirCapAndASingleUseDishWaitsForTheNextRunUntilBothEffectsAreUsed()
	{
		NFoodEffect son = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(HeroType.TuTu);
		CookDelicious meatBall = Dish(CK_MenuType.MeatBall, CK_FoodQuality.Perfect);
		int eaten = 0;
		while (!son.EatFood(meatBall).Key) eaten++;
		Assert.Equal(16, eaten);
		Assert.Equal(50, son.AttackAdd);
		// Lasting buffs are saved per hero as four pipe-separated values, with attack first.
		Assert.Equal("50|0|0|0", LocalInfoLogic.m_pIns.GetString("RoleFoodEffect" + HeroType.TuTu, ""));
		Assert.Equal(50, new NFoodEffect(HeroType.TuTu).AttackAdd);
		// Lasting dishes leave the single-use slot empty.
		Assert.Equal(string.Empty, LocalInfoLogic.m_pIns.GetString("SingleAddtionEff", string.Empty));

		// Sweet spare ribs: +5 attack for good, +10% score at the next run's end.
		son.EatFood(Dish(CK_MenuType.SweetSpareRibs, CK_FoodQuality.Perfect));
		// The single-use effect is saved as one comma-separated line that starts with the dish and
		// its quality.
		Assert.Equal("SweetSpareRibs,Perfect,AddAtk,5,ExScore,10,80,20", LocalInfoLogic.m_pIns.GetString("SingleAddtionEff", ""));
		NRoleFoodEffMgr next = TestSupport.NextStart<NRoleFoodEffMgr>();
		// The next start reloads the saved single-use effect, which makes the score bonus of 10
		// available.
		next.CheckOffLineFoodEffect();
		Assert.Equal(10, next.GetCurrentEffectAndNumber(CK_Effect.ExScore).V);

		// Using only the coin effect keeps the dish pending; using the score effect as well clears
		// the dish and its save.
		Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExCoin);
		Assert.NotNull(Singleton<NRoleFoodEffMgr>.Instance.CurFoodEffect);
		Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExScore);
		Assert.Null(Singleton<NRoleFoodEffMgr>.Instance.CurFoodEffect);
		Assert.Equal(string.Empty, LocalInfoLogic.m_pIns.GetString("SingleAddtionEff", "x"));

		// Cleared at a run's end, the effect stays readable for the result screen.
		son.EatFood(Dish(CK_MenuType.SweetSpareRibs, CK_FoodQuality.Good));
		Singleton<NRoleFoodEffMgr>.Instance.ClearFoodEffect();
		// A Good dish gives 8 where a Perfect one gives 10, and the value stays readable after
		// clearing while the current effect reads None.
		Assert.Equal(8, Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExScore).V);
		Assert.Equal(CK_Effect.None, Singleton<NRoleFoodEffMgr>.Instance.GetCurrentEffectAndNumber(CK_Effect.ExScore).K);
		HomeTests.NoException();
	}

	[Fact]
	public void ANewDayRefillsTheDailyCountersAndTheNextStartReadsThemBack()
	{
		GamePlayerPrefsData daily = GamePlayerPrefsData.Instance;
		// Zeroes the counters and sets the chests opened to 4, so the refresh visibly resets each
		// one.
		daily.SetPreWarAnswerChanceValue(0);
		daily.SetTodayFirstEntryPKRoom1Value(0);
		daily.BaoxiangTodayTimes = 4;
		daily.RefreshGameData();
		Assert.Equal(3, daily.PreWarAnswerChance);
		Assert.Equal(1, daily.ReviveAnswerChance);
		Assert.Equal(1, daily.TodayFirstEntryPKRoom1);
		Assert.Equal(10, daily.VideoReviveTimes);
		Assert.Equal(0, daily.BaoxiangTodayTimes);
		int answers = daily.TodayAnswerChance;
		// The daily answer count is only checked to be at least 10 here; after the restart it must
		// match exactly.
		Assert.True(answers >= 10);

		daily.SetPreWarAnswerChanceValue(2);
		// A value changed after the refresh must carry into the next start rather than being
		// refilled.
		GamePlayerPrefsData next = TestSupport.NextStart<GamePlayerPrefsData>();
		Assert.Equal(2, next.PreWarAnswerChance);
		Assert.Equal(answers, next.TodayAnswerChance);
		Assert.Equal(1, next.TodayFirstEntryPKRoom1);
		HomeTests.NoException();
	}
}
