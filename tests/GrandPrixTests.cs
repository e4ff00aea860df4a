/*
 * Plays the rank feature end to end against GameServer.Server. A returning player joins from the
 * home panel, score updates are sent, and the list and detail panel show them; a shortened season
 * then rolls over to the next one. Every joining test shortens the season and restores seven days
 * in finally, because the setting is shared by later tests. The last test checks the rank run's
 * mode switch, revive limit and road difficulty table without booting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The main rank ("大奖赛") against the server stand-in: joining, best scores, the season switch; the rank run's rules.
public class GrandPrixTests
{
	static void Tap(string path)
	{
		TestSupport.Tap(path);
		// 0.3 s lets the panel change started by the tap settle before the caller asserts on it.
		Program.Wait(0.3f);
	}

	// A returning player (tutorial done) who joins the rank from the home panel's rank button.
	static ClientRankLogic JoinRank()
	{
		TestSupport.FreshGame();
		// The first season of the server stand-in ends a minute after this start.
		GameServer.Server.SeasonLength = DateTime.Now - DateTime.Today + TimeSpan.FromMinutes(1);
		// These two saved keys mark the tutorial as finished before the boot.
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		Program.Boot();
		// Polls for up to 5 s (50 × 0.1 s) until the client is in the season, ending early once
		// BInActivity is true.
		for (int i = 0; i < 50 && !Singleton<ClientRankLogic>.Instance.BInActivity; i++) Program.Wait(0.1f);
		// The daily log pops up over the home panel; the player closes it.
		UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
		Program.Wait(0.2f);
		Tap("UI Root/InitPanel/Invoke_EnterRankModel");
		// An unregistered player is sent to the register panel first instead of the rank list.
		Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
		Program.Wait(0.5f);
		Tap("UI Root/RegistPanel/Invoke_Regist");
		// Registration finishes asynchronously, so the test polls for up to 3 s before the assert.
		for (int i = 0; i < 30 && !UserAccount.Instance.IsRegisted; i++) Program.Wait(0.1f);
		Assert.True(UserAccount.Instance.IsRegisted);
		return Singleton<ClientRankLogic>.Instance;
	}

	[Fact]
	public void AJoinedPlayersBestScoreGoesToTheServerTheListPutsHimFirstAndHisDetailShowsIt()
	{
		ClientRankLogic rank = JoinRank();
		try
		{
			Assert.True(rank.BInActivity);
			Assert.Equal(1, rank.CurRankSeasonInfo.SeasonID);
			Assert.Equal(ChipType.Gem, rank.CurRankAwardManager.GetAwardByRank(1).AwardType);
			Assert.Equal(500, rank.CurRankAwardManager.GetAwardByRank(1).AwardCount);
			Assert.Equal(UserAccount.Instance.UID, rank.OwnCurRankInfo.UID);

			rank.UpdateServerRankInfo(3000, 1, 5, "1");
			// A lower second score must not replace the best one: after 3000 and then 1000, the
			// stored score stays 3000.
			rank.UpdateServerRankInfo(1000, 1, 5, "1");
			Program.Wait(0.3f);
			Assert.Equal(3000, rank.OwnCurRankInfo.CurScore);
			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			// Now that the player is registered, the same button opens the rank list directly.
			Assert.Equal(PANEL_NAME.RANKLST_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(1, rank.OwnCurRankInfo.CurRank);
			Assert.Equal(3000, rank.CurRankManager.ItemLst[0].CurScore);
			Assert.Equal(UserAccount.Instance.UID, rank.CurRankManager.ItemLst[0].UID);

			// His row's detail: place, best score, no past season, hero and suit, the first place's prize.
			RankViewItem row = Array.Find(UILogic.m_pIns.GetPanel(PANEL_NAME.RANKLST_PANEL).GetComponentsInChildren<RankViewItem>(), _row => _row.gameObject.activeInHierarchy);
			row.Invoke_Detail();
			for (int i = 0; i < 30 && UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKDETAIL_PANEL; i++) Program.Wait(0.1f);
			var screen = new StringWriter();
			Program.Show(screen);
			// The screen dump is searched for label names paired with their texts, in the form the
			// asserts below use.
			string detail = screen.ToString();
			Assert.Contains("userNameTxt: " + UserAccount.Instance.UName, detail);
			Assert.Contains("highestScoreTxt: 3000", detail);
			// There is no previous season yet, so the last-rank label shows its empty text.
			Assert.Contains("lastRankTxt: 暂无", detail);
			Assert.Contains("roleLevelTxt: LV.5", detail);
			Assert.Contains("roleClothTxt: 普通装", detail);
			Assert.Contains("awardDescTxt: x500", detail);
		}
		finally
		{
			GameServer.Server.SeasonLength = TimeSpan.FromDays(7);
			Program.Stop();
		}
	}

	[Fact]
	public void WhenTheSeasonEndsTheClientFetchesTheNextOneAndKeepsThePastSeasonsPlace()
	{
		ClientRankLogic rank = JoinRank();
		try
		{
			rank.UpdateServerRankInfo(3000, 1, 5, "1");
			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.3f);
			// The season ID is also saved locally; the end of the test checks that it moves to 2.
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("LocalCurRankSeasonID", 0));

			// The game keeps running past the season's end.
			Engine.Run(60f);
			for (int i = 0; i < 50 && rank.CurRankSeasonInfo.SeasonID == 1; i++) Program.Wait(0.1f);

			Assert.Equal(2, rank.CurRankSeasonInfo.SeasonID);
			Assert.True(rank.BInActivity);
			Assert.Equal(1, rank.LastRankSeasonInfo.SeasonID);
			// The past season keeps the player's place 1 and score 3000, while the current score
			// starts again at 0.
			Assert.Equal(1, rank.OwnLastRankInfo.CurRank);
			Assert.Equal(3000, rank.OwnLastRankInfo.CurScore);
			Assert.Equal(0, rank.OwnCurRankInfo.CurScore);
			Assert.True(rank.CanNewRankStartTipShow());
			// The new-season tip is offered only once, so the second call returns false.
			Assert.False(rank.CanNewRankStartTipShow());
			Assert.Equal(2, LocalInfoLogic.m_pIns.GetInt("LocalCurRankSeasonID", 0));
		}
		finally
		{
			GameServer.Server.SeasonLength = TimeSpan.FromDays(7);
			Program.Stop();
		}
	}

	[Fact]
	public void TheFunnyRankCountsOnlyTheSeasonsThemeInItsGameModeAndSendsTheSumAfterTheRun()
	{
		JoinRank();
		try
		{
			FunnyRankLogic funny = Singleton<FunnyRankLogic>.Instance;
			FunnyRankData counter = Singleton<FunnyRankData>.Instance;
			Assert.Equal(FUNNY_RANK_THEME.COLLECT_NUM, funny.CurRankSeasonInfo.FunnyRankTheme);
			Assert.Equal(GAME_MODE_TYPE.RANK_MODE, funny.CurRankSeasonInfo.DestGameMode);

			Singleton<PrixLogic>.Instance.SwitchEndless();
			counter.InitGame();
			counter.CollectStudyItem(StudyItemType.THREE);
			// In endless mode nothing is counted, so the sum stays 0 even after a collected item.
			Assert.Equal(0, (int)counter.RunningSumCount);

			Singleton<PrixLogic>.Instance.GameStart_Rank();
			counter.InitGame();
			counter.CollectStudyItem(StudyItemType.THREE);
			counter.CollectStudyItem(StudyItemType.SEVEN);
			counter.CollectStudyItem(StudyItemType.APPLE_RED);
			counter.CollectCoin(5);
			// Of the three items and five coins collected in rank mode, only two count toward the
			// season's theme, giving a sum of 2.
			Assert.Equal(2, (int)counter.RunningSumCount);

			// Passing true saves the sum under CurSumCount and submits it. IsSumbitSuccess turns
			// to 1 once the submission is accepted, and the loop polls for up to 3 s.
			counter.UpdateFunnyRankInfo(true);
			Assert.Equal(2, LocalInfoLogic.m_pIns.GetInt("CurSumCount", 0));
			for (int i = 0; i < 30 && LocalInfoLogic.m_pIns.GetInt("IsSumbitSuccess", 0) == 0; i++) Program.Wait(0.1f);
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("IsSumbitSuccess", 0));
			Assert.Equal(2, funny.OwnCurRankInfo.CurScore);
			Assert.Equal(2, counter.RunningSumCount4FinishPanel);
		}
		finally
		{
			GameServer.Server.SeasonLength = TimeSpan.FromDays(7);
			Program.Stop();
		}
	}

	[Fact]
	public void ARankRunChangesTerrainEveryFewRoadsGetsHarderWithDistanceAndAllowsThreeRevives()
	{
		TestSupport.FreshGame();
		PrixLogic prix = Singleton<PrixLogic>.Instance;
		RankConfigManager config = Singleton<RankConfigManager>.Instance;
		// The road count is kept first so the test can check that GameFinish_Rank restores it.
		int before = SceneBuilder.RoadNumberToChange;
		prix.GameStart_Rank();
		Assert.Equal(GAME_MODE.RANK_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
		// A rank run changes terrain every 7 roads.
		Assert.Equal(7, SceneBuilder.RoadNumberToChange);
		for (int i = 0; i < 3; i++)
		{
			Assert.True(prix.CanRevive_Rank);
			prix.Revive();
		}
		// Three revives are allowed, so the check before a fourth one fails.
		Assert.False(prix.CanRevive_Rank);
		prix.GameFinish_Rank();
		Assert.Equal(before, SceneBuilder.RoadNumberToChange);
		prix.SwitchEndless();
		Assert.Equal(GAME_MODE.ENDLESS_MODE, Singleton<GameModeControl>.Instance.CurGameMode);

		// Difficulty steps with the given value: 9 is simple, 10 is normal and 30 is very hard.
		Assert.Equal(RoadHardLevel.ROAD_SIMPLE, config.GetRoadHardLevel(9));
		Assert.Equal(RoadHardLevel.ROAD_NORMAL, config.GetRoadHardLevel(10));
		Assert.Equal(RoadHardLevel.ROAD_VERYHARD, config.GetRoadHardLevel(30));
		Assert.Equal((RoadID)23, config.RndRoadID(25, RoadShapeType.ROAD_HIGH_TO_LOW));
	}
}
