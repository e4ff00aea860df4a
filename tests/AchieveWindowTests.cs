/*
 * Drives the achievement window through its scene paths, as a returning player at the home screen.
 * The file's own Tap wraps TestSupport.Tap with a 0.1 s wait, so each tap's panel change has
 * happened before the next step. Gems reads the gem balance, so a claim's payout can be measured
 * as a difference. Both tests stop the game in finally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The achievement window (WAchieveWindow): nine targets a stage, a reached one claimed once, all nine raise the stage.
public class AchieveWindowTests
{
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.1f); }
	static int Gems { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }
	const string window = "UI Root/panAchieveWindow/";
	/// <summary>
	/// This uses Transform.Find under the window rather than GameObject.Find, because only
	/// Transform.Find reaches inactive children, and a hidden button is what these checks look for.
	/// </summary>
	static bool Shown(string _path) { return GameObject.Find("UI Root/panAchieveWindow").transform.Find(_path).gameObject.activeSelf; }

	// Claim target i (1..9) of the stage: select it, receive, confirm the reward pop-up.
	static void Claim(int _i)
	{
		Tap(window + "arr_ButtonsPos" + _i + "/_btnAch" + _i);
		Tap(window + "_conNormal/_btnReceive");
		Tap("UI Root/PopPackage/panReceiveReward(Clone)/_btnConfirm");
	}

	[Fact]
	public void AReachedTargetIsClaimedOnceAndAllNineRaiseTheStage()
	{
		SettingsTests.ReturningPlayer();
		try
		{
			HomeTests.BootToHome();
			//只有图图时没有可领的成就；解锁第二个角色后首页提示有成就可领
			Assert.False(WAchieveWindow.MonitorAnyArrived());
			GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
			Assert.True(WAchieveWindow.MonitorAnyArrived());
			Tap("UI Root/InitPanel/Invoke_GoAchieveSystem");
			Assert.Equal(PANEL_NAME.PANACHIEVEWINDOW, UILogic.m_pIns.CurPanelName);
			Assert.Contains("_lblAchTitle: 厨房小帮手", HomeTests.Screen());

			int gems = Gems;
			Claim(5);
			// Target 5 pays 10 gems; once claimed it reads 已完成, its receive button hides, and the
			// home screen no longer signals a claimable achievement.
			Assert.Equal(gems + 10, Gems);
			Assert.Contains("_btnAch5/lblType: 已完成", HomeTests.Screen());
			Assert.False(Shown("_conNormal/_btnReceive"));
			Assert.False(WAchieveWindow.MonitorAnyArrived());

			//其余八项达成后逐个领取，再升级到第二阶段
			var monitor = Singleton<AchieveCollectManager>.Instance;
			// Each call gives one of the other eight targets a value that the following claims
			// need to succeed.
			monitor.UpdateItem(AchieveType.Achieve_Cross_Level, 1);
			monitor.UpdateItem(AchieveType.Achieve_Rank_Distance, 1000);
			monitor.UpdateItem(AchieveType.Achieve_Anser_Correct, 5);
			monitor.UpdateItem(AchieveType.Achieve_Pk_Become_First, 1);
			monitor.UpdateItem(AchieveType.Achieve_Use_Prop_IPDash, 3);
			monitor.UpdateItem(AchieveType.Achieve_Open_Box_Wood, 2);
			monitor.UpdateItem(AchieveType.Achieve_Collect_Coin, 500);
			monitor.UpdateItem(AchieveType.Achieve_Create_MeatBall, 3);
			foreach (int i in new[] { 1, 2, 3, 4, 6, 7, 8, 9 }) Claim(i);
			// With all nine targets claimed, the normal view hides; upgrading then pays 20 gems
			// and moves to stage 2.
			Assert.False(Shown("_conNormal"));
			gems = Gems;
			Tap(window + "_conUpgrade/_btnUpgrade");
			Assert.Equal(gems + 20, Gems);
			Assert.Equal(2, Singleton<AchieveManager>.Instance.CurStage);
			Assert.Contains("_lblAchTitle: 美食小达人", HomeTests.Screen());
		}
		finally
		{
			Program.Stop();
		}
	}

	[Fact]
	public void TheRightArrowPagesThroughTheNineStagesAndStopsAtTheLast()
	{
		SettingsTests.ReturningPlayer();
		try
		{
			HomeTests.BootToHome();
			Tap("UI Root/InitPanel/Invoke_GoAchieveSystem");
			// Eight right-arrow taps take the window from stage 1 to stage 9, with a 0.8 s wait
			// before each tap.
			for (int stage = 2; stage <= 9; stage++)
			{
				Program.Wait(0.8f);
				Tap(window + "_btnRight");
			}
			Assert.Contains("_lblAchTitle: 厨神", HomeTests.Screen());
			Assert.Contains("_lblTarget: [b87859]任务: 通关总星达到18颗([00ae00]0[-]/18)[-]", HomeTests.Screen());
			// At stage 9 the right arrow hides, and paging only browses: the player's CurStage
			// stays 1.
			Assert.False(Shown("_btnRight"));
			Assert.Equal(1, Singleton<AchieveManager>.Instance.CurStage);
			HomeTests.NoException();
		}
		finally
		{
			Program.Stop();
		}
	}
}
