/*
 * Checks of the PK end-of-round tip and the rival's HP badge in a game booted through P6Play.
 * EndRound sets the theme and installs a Role3 rival as the current NPC. It then writes the
 * player's and the rival's counts into the statistic that theme compares, ends the round through
 * EnterDeath, and returns the tip's description. Both tests stop the game in a finally.
 */
using UnityEngine;
using Xunit;

// The PK rival on screen and at the end of a round: its HP badge, and the end tip of the themes that count something besides the finish,
// which compares the player's count with the rival's.
public class PKResultTests
{
	static string EndRound(int theme, PKEND_TYPE end, int playerCount, int rivalCount)
	{
		PKRunningLogic.m_pIns.ThemeID = theme;
		PKCurNPC rival = new PKCurNPC(PKNPCType.Role3, new GameObject("Rival"), 1);
		PKLogic.m_pIns.CurNPCMap[PKNPCType.Role3] = rival;
		PKLogic.m_pIns.NPCType = PKNPCType.Role3;
		// Theme 2 compares coins picked up; the other theme used here compares animals hit.
		if (theme == 2)
		{
			Singleton<GameRunningInfo>.Instance.TotalCoin = playerCount;
			rival.CurStatisticsInfo.Gold = rivalCount;
		}
		else
		{
			Singleton<GameRunningInfo>.Instance.TotalMonster = playerCount;
			rival.CurStatisticsInfo.MonsterKill = rivalCount;
		}
		// Ending the round must pause the game and spawn a PKEndTip. Its text and playerWin flag
		// are read by the callers.
		GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK, end);
		Program.Wait(0.1f);
		P6Play.NoErrors();
		Assert.True(GameUIController.m_pIns.m_PauseGame);
		return Object.FindObjectOfType<PKEndTip>().transform.Find("gameOverDesc").GetComponent<UILabel>().text;
	}

	[Fact]
	public void ReachingTheLineFirstLosesWithFewerCoinsAndTheRivalsLineWinsWithMoreAnimalsHit()
	{
		try
		{
			P6Play.Boot();
			Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.PK_MODE;
			Assert.Equal("你已经到达终点了！\n但是你拾取的金币比对手少！", EndRound(2, PKEND_TYPE.PlayerReachEnd, 20, 30));
			Assert.False(Object.FindObjectOfType<PKEndTip>().transform.Find("playerWin").gameObject.activeSelf);

			// The rival reaches the line first, but the player hit more animals (9 against 4), so
			// the player wins.
			Assert.Equal("对手已经到达终点了！\n但是对手击飞的动物比你少！", EndRound(5, PKEND_TYPE.NPCReachEnd, 9, 4));
			Assert.True(Object.FindObjectOfType<PKEndTip>().transform.Find("playerWin").gameObject.activeSelf);

			// With equal coins, whoever reached the line first wins, here the rival.
			Assert.Equal("虽然你拾取的金币和对手一样，\n但是对手先到达终点，所以你输了！", EndRound(2, PKEND_TYPE.NPCReachEnd, 5, 5));
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void TheRivalsHpBadgeShrinksWithMoreHpWithinItsLimitsAndHidesBelowZero()
	{
		try
		{
			P6Play.Boot();
			Transform badge = MainPanelLogic.m_pIns.HPSprite.transform.parent;
			NPCViewLogic.m_pIns.ShowHPObj();
			Assert.True(badge.gameObject.activeSelf);
			// A larger HP gives a smaller badge: 20 gives 0.5, 4 gives the upper limit 1, 100
			// gives the lower limit 0.2, and a negative HP hides the badge.
			NPCViewLogic.m_pIns.UpdateNPCHP(20, Vector3.zero);
			Assert.Equal(0.5f, badge.localScale.x, 3);
			NPCViewLogic.m_pIns.UpdateNPCHP(4, Vector3.zero);
			Assert.Equal(1f, badge.localScale.x, 3);
			NPCViewLogic.m_pIns.UpdateNPCHP(100, Vector3.zero);
			Assert.Equal(0.2f, badge.localScale.x, 3);
			NPCViewLogic.m_pIns.UpdateNPCHP(-1, Vector3.zero);
			Assert.False(badge.gameObject.activeSelf);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}
}
