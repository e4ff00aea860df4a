/*
 * Checks level-mode records: the map's ornaments and their free boxes, saved stars, best scores
 * and progress, the live star rules of level 1, and the star box. Map and record tests run inside
 * MoneyTests.InGame, several with PassedTwoLevels as their setup. The ornament row and star box
 * tests call config singletons and new objects directly. Persistence is checked by reading a
 * second instance through TestSupport.NextStart or a new constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Level mode (survey part 2, jobs J17-J23): the map's ornaments and free boxes, level records, stars and goals, the star box.
public class LevelRecordTests
{
	static int Gold { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue; } }

	// A player who has passed levels 1 (three stars) and 2 (one star).
	static void PassedTwoLevels()
	{
		// Handed to MoneyTests.InGame as its setup, so the saved progress and stars are in place
		// for the map.
		LocalInfoLogic.m_pIns.SetInt("LevelProgress", 2);
		LocalInfoLogic.m_pIns.SetInt("Lv_1_LevelStar", (int)STAR_TYPE.STAR_3);
		LocalInfoLogic.m_pIns.SetInt("Lv_2_LevelStar", (int)STAR_TYPE.STAR_1);
	}

	// The level map opened; the ornament that level <id> carries.
	static LevelOrnamentAnim OpenMapOrnament(int id)
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
		// The 0.5 s wait lets the map build its ornaments before they are searched.
		Program.Wait(0.5f);
		// Ornaments without level info are skipped, so only a row for level id matches.
		LevelOrnamentAnim found = Array.Find(UnityEngine.Object.FindObjectsOfType<LevelOrnamentAnim>(), o => o.LevelInfo != null && o.LevelInfo.LevelID == id);
		Assert.NotNull(found);
		return found;
	}

	[Fact]
	public void TheBearBoxOnTheMapPaysItsCoinsOnceThenOffersAHerosGift()
	{
		MoneyTests.InGame(() =>
		{
			LevelOrnamentAnim bear = OpenMapOrnament(3);
			Assert.Equal(LEVEL_AWARD_TYPE.BearBox, bear.LevelInfo.Type);
			int gold = Gold;
			// The first click pays 500 gold and marks the box as taken under the BearBox2 key.
			Assert.True(UICamera.Click(bear.transform.Find("Invoke_BoxClick").gameObject));
			Assert.Equal(gold + 500, Gold);
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("BearBox2", 0));
			Program.Wait(2f);
			Assert.True(UnityEngine.Object.FindObjectOfType<MarsTip>().gameObject.activeSelf);
			// After the 2 s wait the hero tip shows; a second click pays nothing more.
			Assert.True(UICamera.Click(bear.transform.Find("Invoke_BoxClick").gameObject));
			Assert.Equal(gold + 500, Gold);
		}, PassedTwoLevels);
	}

	[Fact]
	public void ThePkOrnamentShowsTheDuelIconAndLeadsAnUnregisteredPlayerToRegisterForPk()
	{
		MoneyTests.InGame(() =>
		{
			LevelOrnamentAnim pk = OpenMapOrnament(2);
			Assert.Equal("Icon_Duizhan", pk.GetComponentInChildren<UISprite>().spriteName);
			// Tapping the PK ornament opens the register panel for a player who has not
			// registered.
			Assert.True(UICamera.Click(pk.transform.Find("Invoke_Click").gameObject));
			Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
		}, PassedTwoLevels);
	}

	[Fact]
	public void AnOrnamentRowIsFoundByItsLevelAndALevelWithoutOneHasNone()
	{
		LevelOrnament second = Singleton<LevelOrnamentInfo>.Instance.GetOrnamentInfo(2);
		Assert.Equal(LEVEL_AWARD_TYPE.PK, second.Type);
		Assert.Equal("PKEntrance", second.PrefabName);
		Assert.Equal(3, Singleton<LevelOrnamentInfo>.Instance.GetOrnamentInfo(6).BoxIndex);
		// Level 5 has no ornament row, so the lookup returns null.
		Assert.Null(Singleton<LevelOrnamentInfo>.Instance.GetOrnamentInfo(5));
	}

	[Fact]
	public void PassingALevelKeepsItsBestStarsAndScoreAndTheNextStartReadsThemBack()
	{
		MoneyTests.InGame(() =>
		{
			LevelRunningInfoManager levels = Singleton<LevelRunningInfoManager>.Instance;
			var run = new CurrentLevelRunningInfo(1);
			run.UpdateRunningStar(STAR_TYPE.STAR_1 | STAR_TYPE.STAR_2);
			run.BestScore = (Int)500;
			// Passing level 1 with stars 1 and 2 and score 500 raises progress to 1.
			levels.PassLevel(run);
			Assert.Equal(1, (int)levels.LevelProgress);

			var worse = new CurrentLevelRunningInfo(1);
			worse.UpdateRunningStar(STAR_TYPE.STAR_1);
			worse.BestScore = (Int)300;
			// A worse pass of level 1 keeps the better stars and score. Level 2 adds one star, so
			// the total is 2 plus 1, which is 3.
			levels.PassLevel(worse);
			var second = new CurrentLevelRunningInfo(2);
			second.UpdateRunningStar(STAR_TYPE.STAR_1);
			levels.PassLevel(second);
			Assert.Equal(3, levels.LocalLevelStars);

			// A fresh manager reads progress 2, level 1's two stars with score 500, and three
			// stars in total.
			LevelRunningInfoManager next = TestSupport.NextStart<LevelRunningInfoManager>();
			Assert.Equal(2, (int)next.LevelProgress);
			Assert.Equal(STAR_TYPE.STAR_1 | STAR_TYPE.STAR_2, next.LevelInfoMap[1].LevelStar);
			Assert.Equal(500, (int)next.LevelInfoMap[1].BestScore);
			Assert.Equal(3, next.LocalLevelStars);

			// Setting progress back to 1 drops level 2's record and its saved star key, and a new
			// start reads progress 1.
			next.SetLevelProgress(1);
			Assert.False(next.LevelInfoMap.ContainsKey(2));
			Assert.Equal(1, (int)TestSupport.NextStart<LevelRunningInfoManager>().LevelProgress);
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("Lv_2_LevelStar", 0));
		});
	}

	[Fact]
	public void RunningTheFirstLevelToItsEndWithCoinsLightsItsThreeStarsInTurn()
	{
		MoneyTests.InGame(() =>
		{
			Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.LEVEL_MODE;
			CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
			// Level 1's stars are judged live from the run's statistics: no star at first.
			LevelStatistic.m_pIns.InitLevelInfo(1, run);
			Assert.Equal((STAR_TYPE)0, LevelStatistic.m_pIns.CurLevelStarStatus);
			// 30 gold lights STAR_2, length 600 adds STAR_1, and 60 gold adds STAR_3. The level's
			// running info carries the same flags.
			run.Gold = 30;
			Assert.Equal(STAR_TYPE.STAR_2, LevelStatistic.m_pIns.CurLevelStarStatus);
			run.Length = 600;
			Assert.Equal(STAR_TYPE.STAR_1 | STAR_TYPE.STAR_2, LevelStatistic.m_pIns.CurLevelStarStatus);
			run.Gold = 60;
			Assert.Equal(STAR_TYPE.STAR_1 | STAR_TYPE.STAR_2 | STAR_TYPE.STAR_3, LevelStatistic.m_pIns.CurLevelStarStatus);
			Assert.Equal(LevelStatistic.m_pIns.CurLevelStarStatus, LevelStatistic.m_pIns.CurLevelRunningInfo.LevelStar);
		});
	}

	[Fact]
	public void StarsFromLevelsFillTheStarBoxWhichOpensAtItsCostAndStartsAgain()
	{
		TestSupport.FreshGame();
		// A star box that needs 10 stars; each change of the count is recorded through the event.
		var box = new PlayerLevelInfo(10);
		var shown = new List<string>();
		box.OnStarCountChangeEvent += shown.Add;
		box.GetStar(3);
		// 3 and 9 make 12 in total, yet the last shown text is "10/10" and the box is ready to
		// open.
		box.GetStar(9);
		Assert.True(box.StarState);
		Assert.Equal("10/10", shown[shown.Count - 1]);
		Assert.Equal(12, (int)box.SumStar);
		// Opening the box once empties it. A new instance then reads 0 current stars, one box
		// opened and 12 stars in total.
		box.AcceptOnce();
		Assert.False(box.StarState);
		var next = new PlayerLevelInfo(10);
		Assert.Equal(0, (int)next.CurStar);
		Assert.Equal(1, (int)next.StarBoxNum);
		Assert.Equal(12, (int)next.SumStar);
	}
}
