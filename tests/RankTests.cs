/*
 * Drives rank mode through P6Play. Each test boots a game, taps the home screen's rank entry,
 * polls until a condition holds, then reads the flattened screen text. Each test stops the game in
 * a finally block. The online tests register against GameServer first, because a player with no
 * account lands on the registration panel instead of the list. The last test needs no server: it
 * sets a run's score and calls RankLogic directly.
 */
using UnityEngine;
using Xunit;

// Ranks: the online grand-prix list from the server (and its failure tip), and the offline robot ladder that a run's score climbs.
public class RankTests
{
	[Fact]
	public void ARegisteredPlayerSeesTheServersListAndAFailedRequestShowsTheNetworkTip()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			// Entering without an account opens the registration panel rather than the rank list.
			Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
			// Polls at most 50 times at 0.1 s, about five seconds, and stops as soon as the
			// server's name shows.
			for (int i = 0; i < 50 && !P6Play.Screen().Contains("userNameTxt: "); i++) Program.Wait(0.1f); // the server's random name
			P6Play.Tap("UI Root/RegistPanel/Invoke_Regist");
			for (int i = 0; i < 50 && !UserAccount.Instance.IsRegisted; i++) Program.Wait(0.1f);
			Assert.True(UserAccount.Instance.IsRegisted);

			// With registration done, the same entry now reaches the rank list panel.
			P6Play.Home();
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			Program.Wait(1f);
			P6Play.NoErrors();
			string screen = P6Play.Screen();
			Assert.Equal(PANEL_NAME.RANKLST_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("themeName: 大奖赛第1期", screen);
			Assert.Contains("ownRankInfoObj/unameTxt: " + UserAccount.Instance.UName, screen);

			P6Play.Home();
			// With the test server stopped, the next rank request fails and the screen shows the
			// network failure tip.
			GameServer.Server.Stop();
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			Program.Wait(1f);
			Assert.Contains("网络请求失败，请稍后重试！", P6Play.Screen());
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void ARunThatPassesAnotherPlayerOpensTheRankUpPanelWithTheNewPlacesAward()
	{
		try
		{
			P6Play.Boot();
			// Pre-registering another player makes the tested player join second, which is why the
			// expected rank is 2.
			GameServer.Server.Answer("/Regist?name=%E5%BF%AB%E4%B9%90%E5%B0%8F%E7%86%8A10&icon=Head_Dad"); // 快乐小熊10 joined first
			P6Play.Home();
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			for (int i = 0; i < 50 && !P6Play.Screen().Contains("userNameTxt: "); i++) Program.Wait(0.1f);
			P6Play.Tap("UI Root/RegistPanel/Invoke_Regist");
			for (int i = 0; i < 50 && UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKLST_PANEL; i++) Program.Wait(0.1f);
			ClientRankLogic rank = Singleton<ClientRankLogic>.Instance;
			Assert.Equal(2, rank.OwnCurRankInfo.CurRank);

			P6Play.Home();
			// A score of 500 moves this player past the earlier one. The next rank entry then
			// opens the rank-up panel, whose award reads x500 and which names the passed player.
			rank.UpdateServerRankInfo(500, GameRunningData.m_pIns.CurHeroType, 1, "1"); // a run's score, sent at its end
			Program.Wait(0.5f);
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			for (int i = 0; i < 50 && UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKUP_PANEL; i++) Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.RANKUP_PANEL, UILogic.m_pIns.CurPanelName);
			Program.Wait(1f);
			string screen = P6Play.Screen();
			Assert.Contains("curRankViewItem/unameTxt: " + UserAccount.Instance.UName, screen);
			Assert.Contains("curRankViewItem/awardCount: x500", screen);
			Assert.Contains("lastRankViewItem/unameTxt: 快乐小熊10", screen);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void PlayersStartedOneAfterTheOtherOnTheServerOfGameServerUrlMeetInItsList()
	{
		// Points the game at a freshly started test server; the finally block clears the variable
		// and stops the server so later tests are not affected.
		System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start(0));
		try
		{
			string earlier = null;
			for (int start = 0; start < 2; start++)
			{
				P6Play.Boot(); // a new save folder: another player
				P6Play.Home();
				P6Play.Tap("UI Root/InitPanel/Invoke_EnterRankModel");
				for (int i = 0; i < 50 && !P6Play.Screen().Contains("userNameTxt: "); i++) Program.Wait(0.1f);
				P6Play.Tap("UI Root/RegistPanel/Invoke_Regist");
				for (int i = 0; i < 50 && UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKLST_PANEL; i++) Program.Wait(0.1f);
				// From the second pass on, the list must show the player registered in the
				// previous pass, so both saves reached the same server.
				if (earlier != null) Assert.Contains("uiGridObj/viewItemPrefab/unameTxt: " + earlier, P6Play.Screen());
				earlier = UserAccount.Instance.UName;
				// Stopping inside the loop lets the next Boot start a separate game; the Stop in
				// the finally block also covers a failure partway through the loop.
				P6Play.Stop();
			}
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			P6Play.Stop();
			GameServer.Server.Stop();
		}
	}

	[Fact]
	public void ARunsScoreClimbsPastTheRobotsItBeatsAndPaysEachOnesAward()
	{
		try
		{
			P6Play.Boot();
			// A fresh save starts at robot place 6.
			Assert.Equal(6, RankLogic.m_pIns.BestRank);
			RoleRunLogic.m_pIns.CurStatisticsInfo.Score = 60000;
			RankLogic.m_pIns.WhetherRankingRise();
			// past 图图妈妈 (10000) and 刷子 (50000), not 小美 (200000)
			Assert.Equal(4, RankLogic.m_pIns.BestRank);
			Assert.Equal(6, RankLogic.m_pIns.LastRank);
			Assert.Equal(4, LocalInfoLogic.m_pIns.GetInt("BestRank", 0));

			RankLogic.m_pIns.AcceptRankRiseAward();
			// Gold is the sum of the two passed places' awards, 1000 and 3000; the chips asserted
			// next come from the same places.
			Assert.Equal(1000 + 3000, P6Play.Gold);
			Assert.Equal(20, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.MotherChip].ItemCount);
			Assert.Equal(40, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.XiaoMingChip].ItemCount);

			// a best score that beats everyone stops at first place
			RankLogic.m_pIns.LastRank = RankLogic.m_pIns.BestRank;
			// With LastRank reset, 2000000 beats every robot, and BestRank stops at 1 rather than
			// going below it.
			RoleRunLogic.m_pIns.CurStatisticsInfo.Score = 2000000;
			RankLogic.m_pIns.WhetherRankingRise();
			Assert.Equal(1, RankLogic.m_pIns.BestRank);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}
}
