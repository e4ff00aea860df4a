/*
 * Drives the in-run rules by calling the game's singletons and run objects directly, then
 * asserting on their state, HUD labels and run statistics. Most tests run inside an endless run or
 * a booted game through RunTests.InEndlessRun and MoneyTests.InGame. The item-count and cooldown
 * tests start from TestSupport.FreshGame and build their objects themselves. Time-dependent steps
 * only advance through Program.Wait, Engine.Step or Engine.RunUntil, so frames must pass before
 * timers, triggers or HUD updates show in the asserted state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// In-run rules (survey part 2, jobs J25-J32), driven directly: score multiplier, power-up stacking, owned consumables, countdown, HP pop-ups.
public class InRunTests
{
	[Fact]
	public void KillsRaiseTheScoreMultiplierByTheLadderAndTheHudShowsTheRatioThatIsApplied()
	{
		RunTests.InEndlessRun(() =>
		{
			MultipleSystem multiple = Singleton<MultipleSystem>.Instance;
			GameObject hud = GameObject.Find("UI Root/MainPanel/MultipleView"); // on the run screen
			// Init(1, 0) resets the multiplier to level 1 before any check, so state left by the
			// running game does not leak in; at this level 100 points score exactly 100.
			multiple.Init(1, 0);
			Assert.Equal(100, multiple.ComputeMultipleScore(100));
			// Being hit clears the kill count, so the three kills below start counting from zero.
			multiple.BeAttacked();
			Assert.Equal(0, multiple.CurMonsterCount);
			// From level 1, three kills climb one rung to level 2, where 100 points become 120, a
			// ratio of 1.2.
			for (int i = 0; i < 3; i++) multiple.AttackOne();
			Assert.Equal(2, multiple.MultipleLevel);
			Assert.Equal(120, multiple.ComputeMultipleScore(100));
			// The HUD label lags the multiplier, so the test waits 1.5 s before reading the "X1.2"
			// ratio the score actually uses.
			Program.Wait(1.5f);
			Assert.Equal("X1.2", hud.transform.Find("multipleNumberTxt").GetComponent<UILabel>().text);

			multiple.Init(7, 0);
			for (int i = 0; i < 8; i++) multiple.AttackOne();
			// Whatever the eight kills did, one kill after the death leaves the level at 7. It
			// then takes eight more kills to reach 8, where 100 points score 240, a ratio of 2.4.
			multiple.WhenDead();
			multiple.AttackOne();
			Assert.Equal(7, multiple.MultipleLevel);
			for (int i = 0; i < 8; i++) multiple.AttackOne();
			Assert.Equal(8, multiple.MultipleLevel);
			Assert.Equal(240, multiple.ComputeMultipleScore(100));
			// Level 29 with a second argument of 5 is the top of the ladder: IsMaxLevel holds and
			// 100 points score 680.
			multiple.Init(29, 5);
			Assert.True(multiple.IsMaxLevel);
			Assert.Equal(680, multiple.ComputeMultipleScore(100));
		});
	}
	[Fact]
	public void AMagnetTakenAgainReplacesTheFirstAndEachPowerUpHasOneHudBarUntilTheRunEnds()
	{
		MoneyTests.InGame(() =>
		{
			RoleRunLogic role = RoleRunLogic.m_pIns;
			role.AddItem(GameLogicNew.ItemLogic.ItemType.ICPMagnet);
			// Picking up a magnet turns on coin attraction and adds exactly one entry to the HUD
			// list.
			Assert.True(role.InSorbCoin);
			Assert.Single(ProgressManager.m_pIns.AttachedItemLst);
			// A second magnet replaces the first rather than adding a bar, so only the jump adds
			// one, giving two entries.
			role.AddItem(GameLogicNew.ItemLogic.ItemType.ICPMagnet);
			role.AddItem(GameLogicNew.ItemLogic.ItemType.ICPJump);
			Assert.Equal(2, ProgressManager.m_pIns.AttachedItemLst.Count);
			// Resetting the item manager, as at the run's end, switches the magnet off and empties
			// the HUD list.
			role.ResetItemManager();
			Assert.False(role.InSorbCoin);
			Assert.Empty(ProgressManager.m_pIns.AttachedItemLst);
		});
	}
	[Fact]
	public void OwnedItemsStopAtNinetyNineAndACappedRewardIsKeptByTheNextStart()
	{
		TestSupport.FreshGame();
		int dash = GameLogicNew.ItemLogic.ItemType.IBDash;
		var items = new ItemRunning();
		// A fresh ItemRunning reports level 1 for the dash.
		Assert.Equal(1, (int)items.ItemTypeLevelMap[dash]);
		Assert.True(items.GetItem(dash, 98));
		// 98 plus 5 would pass 99, so the take is refused and the count stays at 98.
		Assert.False(items.GetItem(dash, 5));
		Assert.Equal(98, items.GetItemSurplusNumber(dash));
		// With the third argument true the reward is still taken but clamped, giving 99. A new
		// ItemRunning then reads 99, so the clamped count was saved.
		Assert.True(items.GetItem(dash, 5, true));
		Assert.Equal(99, items.GetItemSurplusNumber(dash));
		Assert.Equal(99, new ItemRunning().GetItemSurplusNumber(dash));
	}
	[Fact]
	public void AnItemsCooldownFiresOnceWhenItEndsAndStandsStillWhileTheGameIsPaused()
	{
		TestSupport.FreshGame();
		int fired = 0;
		// A one-shot 0.5 s timer whose callback counts how many times it fires.
		var cd = new ProgressTimer(DRIVE_TYPE.ONCE, 0.5f, () => fired++);
		cd.StartCount();
		//主界面道具按钮每帧按游戏是否暂停设置冷却（ItemInMainPanelShop.CallUpdate）
		for (int i = 0; i < 10; i++) { cd.PauseCount(false); Engine.Step(); }
		// Fifty paused frames add nothing: after them the timer has not fired and its progress is
		// still under the 0.5 s length.
		for (int i = 0; i < 50; i++) { cd.PauseCount(true); Engine.Step(); }
		Assert.Equal(0, fired);
		Assert.True(cd.Progress < 0.5f);
		// Sixty unpaused frames carry it past its end; it fires exactly once and reports finished.
		for (int i = 0; i < 60; i++) { cd.PauseCount(false); Engine.Step(); }
		Assert.Equal(1, fired);
		Assert.True(cd.IsFinish);
	}
	[Fact]
	public void ASpeedPadSetsTheRunSpeedForItsDistanceThenGivesTheOldSpeedBack()
	{
		RunTests.InEndlessRun(() =>
		{
			// The hero must be truly running, or the speed read below would not be the run speed.
			RunTests.WaitForTheStart();
			RoleControl hero = RoleControl.m_pIns;
			float speed = hero.m_runSpeed;
			int pads = GameRunningData.m_pIns.CurAchieveStatis.TriggerAccelerate;
			// A real pad object is built from the prefab and set up with the Accelerate3 config
			// row.
			AccelerateTrick pad = (AccelerateTrick)UnityEngine.Object.Instantiate(PrefabInterface.m_pIns.AccelerateTrickPrefab);
			pad.Init(TrickConfig.Instance.AccelerateTrickInfoMap[AccelerateType.Accelerate3]);
			// The pad's collider is sent straight to the hero's trigger handler, so the pickup
			// happens without waiting for physics to bring them together.
			hero.gameObject.SendMessage("OnTriggerEnter", pad.GetComponent<Collider>());
			// The pad sets the speed outright to 5, turns on the boost state and adds one to the
			// run's speed-pad statistic.
			Assert.Equal(5f, hero.m_runSpeed);
			Assert.True(AccelerateTrickLogic.m_pIns.BInAccelerateState);
			Assert.Equal(pads + 1, GameRunningData.m_pIns.CurAchieveStatis.TriggerAccelerate);
			float from = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
			// The boost must end within 1.8 s, by which time the run has covered at least 6 more
			// units. The saved speed is then back.
			Assert.True(Engine.RunUntil(() => !AccelerateTrickLogic.m_pIns.BInAccelerateState, 1.8f));
			Assert.True(RoleRunLogic.m_pIns.CurStatisticsInfo.Length >= from + 6f);
			Assert.Equal(speed, hero.m_runSpeed);
		});
	}
	[Fact]
	public void AStarOnTheHerosWayIsTakenOnceAddsItsScoreAndIsCounted()
	{
		RunTests.InEndlessRun(() =>
		{
			RunTests.WaitForTheStart();
			// The star count before pickup, read as 0 when the run has no entry for yellow stars
			// yet.
			int stars = (int)GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.GetValueByKey(StudyItemType.YellowStar, (Int)0);
			int score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
			GameObject star = UnityEngine.Object.Instantiate(PrefabInterface.m_pIns.GetStudyItem(SceneBuilder.GetStudyItemIndex(StudyItemType.YellowStar)));
			// The star is placed on the hero's centre so a single frame is enough for the pickup
			// to happen.
			star.transform.position = RoleControl.m_pIns.CenterPostion;
			Engine.Step();
			Assert.False(star.activeSelf);
			Assert.Equal(stars + 1, (int)GameRunningData.m_pIns.CollectionManager.RunningCollectionMap[StudyItemType.YellowStar]);
			// The check is at least 20 rather than exactly 20 because other scoring may happen in
			// the same frame.
			Assert.True(RoleRunLogic.m_pIns.CurStatisticsInfo.Score >= score + 20);
		});
	}
}
