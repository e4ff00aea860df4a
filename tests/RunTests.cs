using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The run itself: from the home screen through the role and pre-run item panels into the run (GameUIController._invoke_StartGame),
// the road laid out ahead (SceneBuilder), the hero moved frame by frame (GameStart.Update -> RoleControl.CallUpdate), the player's commands
// (RoleControl.DispatchCommand), coins, the death, the revive offer and the finish panel; then the same run as a PK race and as a rank run.
// The stand-in engine has no physics: nothing holds the hero up, so each run ends in a fall (RoleControl.UpdateIsDead) about two seconds in.
public class RunTests
{
	// A returning player at home (server time in); the body runs in the booted game, which must log no exception.
	internal static void AtHome(Action body)
	{
		// Exceptions are gathered from the log; the handler is removed in finally so later tests
		// do not add to this list.
		var exceptions = new List<string>();
		Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) exceptions.Add(message); };
		// The returning player's save is set before the boot reads it.
		SettingsTests.ReturningPlayer();
		Engine.LogReceived += onLog;
		try
		{
			HomeTests.BootToHome();
			body();
			// On failure the message lists every logged exception.
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	// ... taps 无尽模式, keeps 图图 and starts without pre-run items.
	internal static void InEndlessRun(Action body)
	{
		AtHome(() =>
		{
			Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
			StartWithTuTu();
			body();
		});
	}

	// The last steps into a run from the role panel: keep 图图, no pre-run items.
	static void StartWithTuTu()
	{
		CharacterPanelLogic.m_pIns.SelectSon();
		Tap("UI Root/CharacterPanel/Invoke_StartGame");
		Tap("UI Root/ItemBeginPanel/Invoke_StartGame");
	}

	/// <summary>
	/// The click must land on the object at that path; one step then lets its effect happen.
	/// </summary>
	internal static void Tap(string path) { Assert.True(UICamera.Click(GameObject.Find(path)), path); Engine.Step(); }

	// The registration panel shows a random name from the server.
	static void WaitForTheServersName() { for (int i = 0; i < 50 && !HomeTests.Screen().Contains("userNameTxt: "); i++) Program.Wait(0.1f); }

	// The camera's opening shot plays first; its end (an animation event) lets the hero go.
	internal static void WaitForTheStart() { Assert.True(Engine.RunUntil(() => !GameUIController.m_pIns.m_PauseGame, 3f)); }

	[Fact]
	public void TheEndlessRunLaysOutTheRoadAndRunsForwardOnceTheOpeningShotEnds()
	{
		InEndlessRun(() =>
		{
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(Singleton<GameModeControl>.Instance.IsInEndlessMode());
			// Two roads are laid ahead at the start.
			Assert.Equal(2, SceneBuilder.m_pIns.m_RoadNum);
			Assert.StartsWith("ROAD1____", SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name);
			Assert.NotEmpty(SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.GetComponentsInChildren<Coin>());
			// The run stays paused through the opening shot.
			Assert.True(GameUIController.m_pIns.m_PauseGame);

			WaitForTheStart();
			float z = RoleControl.m_pIns.transform.position.z;
			Engine.Run(0.5f);
			// Half a second covers 6.5 to 7.5 units, and the score counts 6 to 8 for it.
			Assert.InRange(RoleControl.m_pIns.transform.position.z - z, 6.5f, 7.5f);
			Assert.InRange(RoleRunLogic.m_pIns.CurStatisticsInfo.Score, 6, 8);
		});
	}

	[Fact]
	public void ASwipeChangesTheLaneAndATapThrowsTheHerosWeapon()
	{
		InEndlessRun(() =>
		{
			WaitForTheStart();
			Engine.Step(); // the run's first frame restarts the run animation, which drops a touch begun in it
			// A swipe sets the target lane at once; the hero reaches it within 0.8 s, at x near
			// −2.
			Program.Command("swipe left", Console.Out);
			Assert.Equal(ROW_TYPE.LEFT, RoleControl.m_pIns.TargetRowType);
			Engine.Run(0.8f);
			Assert.Equal(ROW_TYPE.LEFT, RoleControl.m_pIns.CurRowType);
			Assert.InRange(RoleControl.m_pIns.transform.position.x, -2.05f, -1.9f);

			// No weapon exists before the tap.
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<Weapon>());
			Program.Command("touch", Console.Out);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<Weapon>(), _weapon => _weapon.name == "BigHeadWeapon(Clone)");
		});
	}

	[Fact]
	public void ACoinPickedUpIsSavedWithTheScoreWhenTheFallEndsTheRunAfterOneFreeRevive()
	{
		InEndlessRun(() =>
		{
			int gold = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
			WaitForTheStart();
			Engine.Run(0.6f);
			// A coin of the road comes into view (the renderer's OnBecameVisible) beside the hero, now near the middle lane: its LateUpdate picks it up.
			Coin coin = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.GetComponentsInChildren<Coin>()[0];
			// The coin is set one unit above the hero.
			coin.transform.position = RoleControl.m_pIns.transform.position + Vector3.up;
			coin.SendMessage("OnBecameVisible");
			// One frame lets the coin's LateUpdate do the pick-up.
			Engine.Step();
			Assert.Equal(1, RoleRunLogic.m_pIns.CurStatisticsInfo.Gold);
			// A picked coin is moved under CoinAnim.
			Assert.Equal(CoinAnim.m_pIns.transform, coin.transform.parent);

			// The first death: the hint to revive, then the revive offer, whose first revive is free.
			Assert.True(Engine.RunUntil(() => RoleControl.m_pIns.m_bDead, 3f));
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("被打倒了也别怕，点击复活继续比赛！"), 5f));
			// Two taps on the mask step through the hint dialog.
			Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
			Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
			Assert.Contains("ResurrectTip(Clone)/FreeReadVideo_TitleTxt: 免费复活", HomeTests.Screen());
			Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_BuyRevive");
			Assert.False(RoleControl.m_pIns.m_bDead);

			// The second death ends the run.
			Assert.True(Engine.RunUntil(() => RoleControl.m_pIns.m_bDead, 8f));
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("ResurrectTip(Clone)/Invoke_ResurrectNoReturn"), 3f));
			Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_ResurrectNoReturn");
			Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
			int score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
			Assert.True(score > 0);
			Assert.Matches("UI Root/FinishPanel\n(  .*\n)*  CoinNumText: 1\n", HomeTests.Screen().Replace("\r", ""));
			// The finish saves the run's score.
			Assert.Equal(score, (int)GameRunningData.m_pIns.SingleStatisticsInfo.Score);
			// The picked coin is added to the saved gold.
			Assert.Equal(gold + 1, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		});
	}

	[Fact]
	public void TheSuperReviveAnsweredUnpaidLeavesTheHeroDownAndNoButtonOfTheRunScreenRevivesHim()
	{
		InEndlessRun(() =>
		{
			WaitForTheStart();
			// The first death's revive is free; the second offers the ¥4 super revive.
			Assert.True(Engine.RunUntil(() => RoleControl.m_pIns.m_bDead, 3f));
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("被打倒了也别怕，点击复活继续比赛！"), 5f));
			Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
			Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
			Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_BuyRevive");
			Assert.True(Engine.RunUntil(() => RoleControl.m_pIns.m_bDead, 8f));
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("ResurrectTip(Clone)/Invoke_BuySuperRevive"), 3f));

			Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_BuySuperRevive");
			Engine.Run(0.2f);
			// With the purchase answered unpaid, the hero stays down.
			Assert.True(RoleControl.m_pIns.m_bDead);
			Assert.Contains("SuperResurrectTxt: ¥4.00可购买", HomeTests.Screen());
			foreach (string paid in new[] { "Invoke_ResurrectYesSuper", "Invoke_ResurrectYesGoOn", "Invoke_BuyIPShield_Adv_Success" })
			{
				// None of the paid-outcome buttons exists on the run screen.
				Assert.Null(GameObject.Find("UI Root/MainPanel/" + paid));
			}
		});
	}

	[Fact]
	public void TheShieldSlotsVideoGivesItsItemAndUsesItWhileItsPaidPurchaseAnsweredUnpaidGivesNothing()
	{
		InEndlessRun(() =>
		{
			WaitForTheStart();
			MainPanelLogic main = MainPanelLogic.m_pIns;
			int slotItem = main.IPShieldInShop.CurItemType;
			Tap("UI Root/MainPanel/Invoke_UseIPShield");
			Assert.True(main.IPShieldInShop.gameObject.activeSelf); // none owned: the slot's shop opens

			Tap("UI Root/MainPanel/IPShieldInShop/Invoke_BuyIPShield"); // short of gems: billing, answered unpaid
			Engine.Run(0.1f);
			// The unpaid purchase gives nothing.
			Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(slotItem));

			Tap("UI Root/MainPanel/IPShieldInShop/Invoke_BuyIPShield_Adv");
			Engine.Run(0.1f); // the video is reported watched
			Assert.False(main.IPShieldInShop.gameObject.activeSelf);
			// The video gives the item and uses it at once, so the count stays 0.
			Assert.False(main.IPShieldInShop.IsFinish());
			Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(slotItem));
			Assert.Equal("0", main.MainSurplusNumber[1].text);
		});
	}

	[Fact]
	public void AVideoReviveTakesOneOfTheDaysVideoRevivesAndAfterTheLastTheReviveIsPaid()
	{
		InEndlessRun(() =>
		{
			// The revive lesson seen and today's free revive used; one video revive is left.
			LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", 1);
			GamePlayerPrefsData.Instance.SetTodayfreeResurrectValue(1);
			GamePlayerPrefsData.Instance.VideoReviveTimes = 1;
			WaitForTheStart();
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("ResurrectTip(Clone)/FreeReadVideo_TitleTxt: 观看视频免费复活!"), 8f));
			Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_BuyRevive");
			Assert.False(RoleControl.m_pIns.m_bDead);
			// The saved count of video revives drops to 0.
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("VideoReviveTimes", -1));

			// The next death: no video revive left, the revive goes to billing, which answers unpaid.
			Assert.True(Engine.RunUntil(() => RoleControl.m_pIns.m_bDead, 8f));
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("ResurrectTip(Clone)/Invoke_BuyRevive"), 3f));
			Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_BuyRevive");
			Engine.Run(0.5f);
			// Billing answered unpaid leaves the hero down.
			Assert.True(RoleControl.m_pIns.m_bDead);
		});
	}

	[Fact]
	public void APkRaceRunsTheHeroAndTheRivalTowardsTheRoomsFinishLine()
	{
		AtHome(() =>
		{
			Tap("UI Root/InitPanel/Invoke_ShowPK");
			WaitForTheServersName();
			Tap("UI Root/RegistPanel/Invoke_Regist");
			// Waits up to 5 s for the server to finish registering.
			for (int i = 0; i < 50 && UILogic.m_pIns.CurPanelName != PANEL_NAME.PKENTERANCEPANEL; i++) Program.Wait(0.1f);
			Tap("UI Root/PKEntrancePanel/enterPKLotteryBtnObj/Invoke_EnterPKLottery");
			// The PK lottery panel is opened and closed again on the way to the room.
			Tap("UI Root/PKLotteryPanel/Invoke_Return");
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			Tap("UI Root/PKTreeViewPanel/Invoke_StartPKGame");
			StartWithTuTu();

			Assert.Equal(GAME_MODE.PK_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			// The finish line is placed at the room's end distance.
			Assert.Equal(PKRunningLogic.m_pIns.EndPointDis, GameObject.Find("FinishLinePrefab(Clone)").transform.position.z);
			// A single NPC races as the rival, carrying the rival tag.
			GameObject rival = Assert.Single(PKLogic.m_pIns.NPCLst).NPC4ThisTurn;
			Assert.Equal(CommonStr.Instance.RivalStr, rival.tag);
			WaitForTheStart();
			float heroZ = RoleControl.m_pIns.transform.position.z, rivalZ = rival.transform.position.z;
			Engine.Run(0.5f);
			Assert.True(RoleControl.m_pIns.transform.position.z > heroZ + 5f);
			// Both hero and rival move more than 5 units in half a second.
			Assert.True(rival.transform.position.z > rivalZ + 5f);
		});
	}

	[Fact]
	public void ARankRunJoinedFromTheGrandPrixListTakesItsRoadChangeFromTheRankRules()
	{
		AtHome(() =>
		{
			Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			WaitForTheServersName();
			Tap("UI Root/RegistPanel/Invoke_Regist");
			// The first rank tap only registers; after registering, the second tap opens the grand
			// prix list.
			for (int i = 0; i < 50 && !UserAccount.Instance.IsRegisted; i++) Program.Wait(0.1f);
			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.3f);
			Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			for (int i = 0; i < 50 && UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKLST_PANEL; i++) Program.Wait(0.1f);
			Tap("UI Root/CurRankPanel/Invoke_AttendRank");
			StartWithTuTu();

			Assert.Equal(GAME_MODE.RANK_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			// In rank mode the road change count comes from the rank rules.
			Assert.Equal(Singleton<RankConfigManager>.Instance.RoadNumberToChange, SceneBuilder.RoadNumberToChange);
			Assert.Equal(2, SceneBuilder.m_pIns.m_RoadNum);
			WaitForTheStart();
			float z = RoleControl.m_pIns.transform.position.z;
			Engine.Run(0.5f);
			Assert.True(RoleControl.m_pIns.transform.position.z > z + 5f);
		});
	}
}
