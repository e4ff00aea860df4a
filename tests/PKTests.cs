/*
 * Drives the PK tournament through the same taps a player makes, using the imported Tap, and
 * checks the panel that results along with its texts, the purse and the saved keys. Most tests
 * open the entrance with one of the two helpers and run inside try, so that Program.Stop ends the
 * game even when an assertion fails. Rooms only open after the lottery visit. Race events that a
 * test cannot play out, such as the rival's position, hits and thrown weapons, are pushed straight
 * into PKProgressbar, PKControl and NPCWeapon. The UI steps that follow then read what those calls
 * left in GameUIController, PKLogic and GameRunningData.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static P3Play;

// PK tournament: the entrance screen, room cards, the round's score comparison and the lose/give-up summary.
public class PKTests
{
	// A returning player opens PK from home and registers a nickname: the PK entrance is open.
	static void OpenPKEntrance()
	{
		// Starts a returning player's game and taps from home into PK and through registration.
		// The assertion after the half-second wait means every caller either starts on the
		// entrance panel or fails here.
		P3Play.Start();
		Tap("UI Root/InitPanel/Invoke_ShowPK");
		Tap("UI Root/RegistPanel/Invoke_Regist");
		Program.Wait(0.5f);
		Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
	}

	// ... then visits the lottery that the first visit points at, and comes back: the rooms can be entered.
	static void OpenPKEntranceAfterLottery()
	{
		OpenPKEntrance();
		// Needed before any room can be entered. While forceIntoLotery holds, tapping a room
		// leaves the entrance open, as the first test shows; after this visit and return, room
		// taps lead on.
		Tap("UI Root/PKEntrancePanel/enterPKLotteryBtnObj/Invoke_EnterPKLottery");
		Tap("UI Root/PKLotteryPanel/Invoke_Return");
	}

	[Fact]
	public void EntranceShowsFourRoomsRoomOneIsFreeOnceADayOtherRoomsCostTheirFee()
	{
		OpenPKEntrance();
		try
		{
			// RoomInfo holds the cards in order. The first shows its free-entry badge, the second
			// a fee of 2000 and the third a candy icon for its fee, and the first card's theme
			// must equal the saved ModelID1.
			PKRoomInfo[] rooms = PKEntrancePanelLogic.m_pIns.RoomInfo;
			Assert.True(rooms[0].FirstFree.activeSelf);
			Assert.Equal("2000", rooms[1].EntryFeeTxt.text);
			Assert.Equal("Icon_Candy", rooms[2].EntryFeeTex.spriteName);
			int theme = rooms[0].CurThemeID;
			Assert.Equal(theme, LocalInfoLogic.m_pIns.GetInt("ModelID1", 0));

			// The first visit points at the lottery; rooms wait until the player has been there.
			Assert.True(PKEntrancePanelLogic.m_pIns.forceIntoLotery);
			// Tapping room 1 before the lottery visit leaves the entrance in place. The visit
			// itself saves HaveForceIntoPKLottery as 1, which is what lets the rooms open after
			// Return.
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
			Tap("UI Root/PKEntrancePanel/enterPKLotteryBtnObj/Invoke_EnterPKLottery");
			Assert.Equal(PANEL_NAME.PKLOTTERY_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("HaveForceIntoPKLottery", 0));
			Tap("UI Root/PKLotteryPanel/Invoke_Return");
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);

			// Room 2 with an empty purse: nothing happens.
			Tap("UI Root/PKEntrancePanel/RoomInfo2/NormalBtn/Invoke_EnterThisRoom");
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);

			// Room 1's free entry is spent here: TodayFirstEntryPKRoom1 falls to 0, the run takes
			// model 1 and PK mode, and the tree view's goal text is the description of the theme
			// the run drew.
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(0, GamePlayerPrefsData.Instance.TodayFirstEntryPKRoom1);
			Assert.Equal(1, PKRunningLogic.m_pIns.CurModelID);
			Assert.Equal(GAME_MODE.PK_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			Assert.Equal(PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc, PKTreeViewPanelLogic.m_pIns.GoalDesc.text);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void LeavingAMatchAndComingBackOffersToGiveUpWhichPaysTheLosersPrizeAndClosesTheRoom()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			// Backing out of the tree view asks whether to quit, and accepting returns to home
			// while the match stays saved for the archive tip below.
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			Tap("UI Root/PKTreeViewPanel/Invoke_BringLastPanelIn");
			Tap("UI Root/PopPackage/PKExitTip(Clone)/Invoke_ExitPKPopOK");
			Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);

			Tap("UI Root/InitPanel/Invoke_ShowPK");
			// The rich-gift offer pops first; the saved match is offered once it is closed.
			Tap("UI Root/PopPackage/PlayboyTip(Clone)/Invoke_NextTimes");
			// The archive tip names the saved round. Giving up from it opens the lose-or-give-up
			// panel instead of going back into the match.
			Assert.Equal("（已保存的锦标赛进度\n第一轮）", GameObject.Find("UI Root/PopPackage/PKArchiveTip(Clone)").GetComponent<PKArchiveTip>().ArchiveTxt.text);
			Tap("UI Root/PopPackage/PKArchiveTip(Clone)/Invoke_ArchivePopGiveUp");
			Assert.Equal(PANEL_NAME.PKLOSEORGIVEUPPANEL, UILogic.m_pIns.CurPanelName);
			PKLoseOrGiveUpPanelLogic lose = PKLoseOrGiveUpPanelLogic.m_pIns;
			// A first-round give-up shows the same achievement as a lost first round, with a prize
			// of 100 and a retry price of 200.
			Assert.Equal("16强", lose.AchievementTxt.text);
			Assert.Equal("X100", lose.TournamentAwardTxt[0].text);
			Assert.Equal("x200", lose.AgainCostTxt.text);

			// Restarting pays the prize and clears the match. Gold reads exactly 100 because the
			// purse was empty before, as the refused room 2 showed, so it holds only the award;
			// the history map is emptied and the archive tip will not show again.
			Tap("UI Root/PKLoseOrGiveUpPanel/Invoke_RestartPK");
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(100, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Empty(PKLogic.m_pIns.PKHistoryInfo.HistoryMap);
			Assert.False(GameRunningData.m_pIns.ShowArchiveTip);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void RunningMatchTakesItsFinishLineAndRoadChangeFromTheRoomAndTurn()
	{
		// Needs no UI, since a fresh game is enough for the running logic.
		TestSupport.FreshGame();
		PKRunningLogic run = PKRunningLogic.m_pIns;
		// With this progress info, Init puts the finish line at 2000.
		run.Init(new PKProgressInfo(2, 1, 3));
		Assert.Equal(2000f, run.EndPointDis);
		// SetRoadNum2Change writes 7 into the static SceneBuilder.RoadNumberToChange.
		// RestoreRoadNum2Change must put back the value read here; otherwise the static keeps 7
		// for whatever runs next.
		int before = SceneBuilder.RoadNumberToChange;
		run.SetRoadNum2Change();
		Assert.Equal(7, SceneBuilder.RoadNumberToChange);
		run.RestoreRoadNum2Change();
		Assert.Equal(before, SceneBuilder.RoadNumberToChange);
	}

	[Fact]
	public void RivalReachingTheLineFirstWithMoreEndsTheRoundLostAndTheScoresOfferARetry()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			// The rival is the NPC stored under key 4 of the match history. Its face fills the
			// tree view's fourth slot as Role followed by its enum number, while the third slot
			// still shows the random icon.
			PKNPCType rival = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[4].NPCType;
			Assert.Equal("Role" + (int)rival, PKTreeViewPanelLogic.m_pIns.NPCInfo[3].RoleIconTex.spriteName);
			Assert.Equal("ICON_Random1", PKTreeViewPanelLogic.m_pIns.NPCInfo[2].RoleIconTex.spriteName);

			// The round as the run leaves it: a rival ahead on length and gold.
			PKCurNPC npc = new PKCurNPC(rival, new GameObject("Rival"), 1);
			npc.CurStatisticsInfo.Length = 900;
			npc.CurStatisticsInfo.Gold = 30;
			// Registering the NPC in CurNPCMap and as NPCType makes it the current rival for the
			// progress bar and end-of-round calls that follow.
			PKLogic.m_pIns.CurNPCMap[rival] = npc;
			PKLogic.m_pIns.NPCType = rival;
			PKProgressbar bar = PKProgressbar.m_pIns;
			bar.PKInit(new PKNPCInfo(rival, Vector3.zero, PKStatus.Running), new PKRoleInfo(GameRunningData.m_pIns.CurHeroType, Vector3.zero, PKStatus.Running));
			float end = PKRunningLogic.m_pIns.EndPointDis;
			// Progress is the rival's z divided by EndPointDis. A tenth of the way gives a slider
			// value of 0.1 and a tip of whole metres, for example 200米 when the end is 2000.
			bar.UpdateNPCPos(new Vector3(0, 0, end / 10));
			Assert.Equal(0.1f, bar.NPCprogress.value, 3);
			Assert.Equal((int)(end / 10) + "米", bar.TipDistanceTxt.text);
			// RealDead only greys the face. The next position update at the end line still ends
			// the round as NPCReachEnd and puts the arrival text on screen.
			bar.UpdateNPCState(PKStatus.RealDead);
			Assert.Equal(Color.gray, bar.NPCFaceIcon.color);
			bar.UpdateNPCPos(new Vector3(0, 0, end));
			Assert.Equal(PKEND_TYPE.NPCReachEnd, GameUIController.m_pIns.CurPKGameEndType);
			Assert.Contains("已经到达终点了！", Screen());

			// Confirming the end tip opens the score comparison, which offers a retry for 200
			// gold. Continue declines it and lands on the lose panel with the first round's
			// achievement.
			Tap("UI Root/PopPackage/PKEndTip(Clone)/Invoke_PKGameOverOK");
			Assert.Equal(PANEL_NAME.PKCONTRASTPANEL, UILogic.m_pIns.CurPanelName);
			PKContrastPanelLogic scores = PKContrastPanelLogic.m_pIns;
			Assert.True(scores.AgainBtn.activeSelf);
			Assert.Equal("200", scores.AgainCostTxt.text);
			Assert.Equal("Icon_Gold", scores.AgainCostIcon.spriteName);

			Tap("UI Root/PKContrastPanel/Invoke_Continue");
			Assert.Equal(PANEL_NAME.PKLOSEORGIVEUPPANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal("16强", PKLoseOrGiveUpPanelLogic.m_pIns.AchievementTxt.text);
		}
		finally { Program.Stop(); }
	}

	// Room 1 entered and its race started with the son, as the player taps through.
	static void StartRaceInRoomOne()
	{
		// Each tap opens the panel the next one needs, so the order is fixed: room card, tree view
		// start, son chosen in code, then the character panel's and item panel's start buttons.
		// The entrance must already be past the lottery.
		Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
		Tap("UI Root/PKTreeViewPanel/Invoke_StartPKGame");
		CharacterPanelLogic.m_pIns.SelectSon();
		Tap("UI Root/CharacterPanel/Invoke_StartGame");
		Tap("UI Root/ItemBeginPanel/Invoke_StartGame");
	}

	[Fact]
	public void ALostRaceEndsWithItsPrizesTakenAndTheNextRaceStartsWithTheRivalReset()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			// The 500 coins are added first so that the second, paid race can be afforded.
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 500);
			StartRaceInRoomOne();
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);

			// The rival reaches the line first, as the race reports its position.
			PKProgressbar.m_pIns.UpdateNPCPos(new Vector3(0, 0, PKRunningLogic.m_pIns.EndPointDis));
			Tap("UI Root/PopPackage/PKEndTip(Clone)/Invoke_PKGameOverOK");
			Tap("UI Root/PKContrastPanel/Invoke_Continue");
			Assert.Equal("X100", PKLoseOrGiveUpPanelLogic.m_pIns.TournamentAwardTxt[0].text);
			Tap("UI Root/PKLoseOrGiveUpPanel/Invoke_RestartPK");
			Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
			// Losing pays the 100 prize on Restart: 500 + 100 = 600.
			Assert.Equal(600, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);

			// Room 1 is free once a day: the next race there costs its fee.
			StartRaceInRoomOne();
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(GAME_MODE.PK_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			// The second entry into room 1 costs 500: 600 - 500 = 100. The new race holds a single
			// rival whose length starts again from 0.
			Assert.Equal(100, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal(0, (int)Assert.Single(PKLogic.m_pIns.NPCLst).CurStatisticsInfo.Length);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ARaceGivenUpAtOnceIsReplayedForItsFeeAgainstTheSameRival()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 500);
			StartRaceInRoomOne();
			// The rival's GameObject is kept so the replay can be checked to reuse it.
			GameObject rival = Assert.Single(PKLogic.m_pIns.NPCLst).NPC4ThisTurn;

			// Given up as soon as the race can be paused, while the rival still rides the start's paper plane, and replayed at once.
			Assert.True(Engine.RunUntil(() => CameraFocus.GameStartTruly, 5f));
			// Return pauses the race, the pause panel's back button asks to quit, and OK gives up.
			// RestartThisTurn then replays the same round through the character and item panels.
			Tap("UI Root/MainPanel/Invoke_Return");
			Tap("UI Root/PausePanel/Invoke_BringLastPanelIn");
			Tap("UI Root/PopPackage/PKExitInGameTip(Clone)/Invoke_ExitInGamePopOK");
			Tap("UI Root/PKLoseOrGiveUpPanel/Invoke_RestartThisTurn");
			CharacterPanelLogic.m_pIns.SelectSon();
			Tap("UI Root/CharacterPanel/Invoke_StartGame");
			Tap("UI Root/ItemBeginPanel/Invoke_StartGame");
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			// The replay costs the 200 retry price: 500 - 200 = 300, because the first race was
			// free. The single rival is the same object and is active again.
			Assert.Equal(300, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Same(rival, Assert.Single(PKLogic.m_pIns.NPCLst).NPC4ThisTurn);
			Assert.True(rival.activeInHierarchy);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void AGoldTicketSpinsTheGoldWheelUntilTheServersPrizeShows()
	{
		OpenPKEntrance();
		try
		{
			Tap("UI Root/PKEntrancePanel/enterPKLotteryBtnObj/Invoke_EnterPKLottery");
			GameRunningData.m_pIns.AcceptReward(ChipType.Au, 1);
			// One gold ticket makes CanPKLotteryOnce return 1; once the ticket is spent, it
			// returns -1.
			Assert.Equal(1, Singleton<PKLotteryManager>.Instance.CanPKLotteryOnce(TICKET_TYPE.Au));
			Tap("UI Root/PKLotteryPanel/Invoke_Lottery");
			// CanClick stays false during the spin. The loop polls up to 100 times at 0.1 s, 10 s
			// in all, for the prize tip, and the wheel takes taps again once the tip shows.
			Assert.False(PKLotteryPanel.m_pIns.CanClick);
			for (int i = 0; i < 100 && GameObject.Find("UI Root/PopPackage/WinAPriceTip(Clone)") == null; i++) Program.Wait(0.1f);
			Assert.NotNull(GameObject.Find("UI Root/PopPackage/WinAPriceTip(Clone)"));
			Assert.True(PKLotteryPanel.m_pIns.CanClick);
			Assert.Equal(-1, Singleton<PKLotteryManager>.Instance.CanPKLotteryOnce(TICKET_TYPE.Au));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ARivalLosesHpToHitsItsShieldTakesOneAndAtZeroTheRoundEndsWithItsDeath()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			// ClientSetCurNPC places one Role1 rival at the given position, which gives the test a
			// PKControl to hit directly.
			PKLogic.m_pIns.ClientSetCurNPC(1, new[] { PKNPCType.Role1 }, new[] { new Vector3(2f, 0f, 10f) });
			PKControl rival = PKLogic.m_pIns.CurNPCMap[PKNPCType.Role1].NPC4ThisTurn.GetComponent<PKControl>();
			int hp = rival.CurPropety.NPCHP;
			// Each hit takes its damage from NPCHP. With BeInShield set, the next hit takes
			// nothing and drops the shield.
			rival.BeAttack(5, true);
			Assert.Equal(hp - 5, rival.CurPropety.NPCHP);
			rival.BeInShield = true;
			rival.BeAttack(5, true);
			Assert.Equal(hp - 5, rival.CurPropety.NPCHP);
			Assert.False(rival.BeInShield);

			// An overkill of 1000 stops NPCHP at 0 rather than below. That death sets
			// RoleControl's NPCIsDead and ends the round as NPCDeath, with its notice on screen.
			rival.BeAttack(1000, true);
			Assert.Equal(0, rival.CurPropety.NPCHP);
			Assert.True(RoleControl.m_pIns.NPCIsDead);
			Assert.Equal(PKEND_TYPE.NPCDeath, GameUIController.m_pIns.CurPKGameEndType);
			Assert.Contains("对手的血量已经降为0，", Screen());
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheHurtBoxTakesItsShareOffTheRivalsWeaponSoTheHeroSurvivesTheHit()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			PKLogic.m_pIns.ClientSetCurNPC(1, new[] { PKNPCType.Role1 }, new[] { new Vector3(2f, 0f, 10f) });
			PKControl rival = PKLogic.m_pIns.CurNPCMap[PKNPCType.Role1].NPC4ThisTurn.GetComponent<PKControl>();
			// 护身宝盒升到 3 级（伤害减少 30%），本局血量上限加到 10
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 7000);
			Assert.True(MagicBoxManager.m_pIns.Upgrade(MagicBoxType.MBHurt));
			Assert.True(MagicBoxManager.m_pIns.Upgrade(MagicBoxType.MBHurt));
			MagicBoxManager.m_pIns.MBRunningData.ActiveMBType((int)MagicBoxType.MBHurt);
			RoleRunLogic.m_pIns.AddUpperHP(10 - RoleRunLogic.m_pIns.CurStatisticsInfo.MaxHP);

			// Attack arms the weapon with 11. The hand-built collision with the hero's
			// CharacterController applies that attack through the box's cut, and the hero is
			// expected to lose 7 of 10 hp and stay alive.
			rival.Attack();
			NPCWeapon weapon = rival.GetComponentInChildren<NPCWeapon>();
			Assert.Equal(11f, weapon.Attack);
			weapon.OnCollisionEnter(new Collision { collider = RoleControl.m_pIns.GetComponent<CharacterController>() });
			Assert.Equal(10 - 7, RoleRunLogic.m_pIns.CurStatisticsInfo.HP);
			Assert.False(RoleControl.m_pIns.m_bDead);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ARivalsThrownWeaponKillsARoadsideMonsterForTheRival()
	{
		OpenPKEntranceAfterLottery();
		try
		{
			Tap("UI Root/PKEntrancePanel/RoomInfo1/NormalBtn/Invoke_EnterThisRoom");
			PKLogic.m_pIns.ClientSetCurNPC(1, new[] { PKNPCType.Role1 }, new[] { new Vector3(2f, 0f, 10f) });
			// A hen from the roadside monster list is initialised with the STAND AI before the
			// weapon reaches its trigger.
			GameObject hen = UnityEngine.Object.Instantiate(PrefabInterface.m_pIns.m_RoadSideMonsterLst[(int)RoadSideMonsterType.HEN]);
			hen.GetComponent<RoadMonsterTypeBase>().Init(MonsterAIType.STAND);
			PKControl rival = PKLogic.m_pIns.CurNPCMap[PKNPCType.Role1].NPC4ThisTurn.GetComponent<PKControl>();
			rival.Attack();
			NPCWeapon weapon = rival.GetComponentInChildren<NPCWeapon>();
			Program.Wait(0.3f); // the attack clip's event throws it
			// A null parent shows that the weapon has left the rival's hand.
			Assert.Null(weapon.transform.parent);
			// No physics: the monster's trigger gets the thrown weapon's collider, as the collision would give it.
			hen.SendMessage("OnTriggerEnter", weapon.GetComponent<Collider>());
			// The kill is counted in the rival's statistics and not the hero's.
			Assert.Equal(1, PKLogic.m_pIns.CurNPCMap[PKNPCType.Role1].CurStatisticsInfo.MonsterKill);
			Assert.Equal(0, RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}
}
