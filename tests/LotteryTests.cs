/*
 * Drives the slot machine that opens when a rank run ends with lottery tickets and the player
 * declines to revive. It also checks rewards paid directly through LotteryManager and the score,
 * coin and hurt changes applied by MBSystem for the active magic box. A static log hook collects
 * exception messages for the whole class. The setup helper clears that list just before the revive
 * tip, so messages logged during boot are not counted. Tests that boot call Program.Stop in
 * finally, so the next test starts a new game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The slot machine after a run (LotteryView, LotteryManager) and the rewards and next-run buffs it grants; the magic box buff.
public class LotteryTests
{
	/// <summary>
	/// Filled by the handler registered once in the static constructor and never unsubscribed; only
	/// the tests built on GiveUpAfterARankRun clear and check it.
	/// </summary>
	static readonly List<string> exceptions = new List<string>();
	static LotteryTests() { Engine.LogReceived += (type, message) => { if (type == LogType.Exception) exceptions.Add(message); }; }

	/// <summary>
	/// Renders the current screen text through Program.Show, so label contents such as the reward
	/// list names can be searched.
	/// </summary>
	static string Screen() { var o = new StringWriter(); Program.Show(o); return o.ToString(); }

	// A rank run (the rank season is on) just ended with lottery tickets in hand; the player gives up reviving: the slot machine opens.
	static LotteryView GiveUpAfterARankRun(int tickets)
	{
		// These saved flags are written before Boot, so the game starts past its first-start flow
		// and tutorial.
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		LocalInfoLogic.m_pIns.SetInt("SoundState", 1);
		Program.Boot();
		// Polls up to 50 times at 0.1 s, about 5 s, for the rank season to become active before
		// GameStart_Rank is called.
		for (int i = 0; i < 50 && !Singleton<ClientRankLogic>.Instance.BInActivity; i++) Program.Wait(0.1f);
		Singleton<PrixLogic>.Instance.GameStart_Rank();
		// Adds the tickets to the running lottery count, which the view later shows as X2 or X6.
		LotteryManager.m_pIns.Get(tickets);
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		Program.Wait(0.1f);
		// Cleared here so exceptions logged while booting are not held against the slot machine
		// run.
		exceptions.Clear();
		MainPanelLogic.m_pIns.ShowResurrectTipReal();
		// Declining the revive is what opens the slot machine; the asserts below confirm that the
		// main panel was hidden for it.
		TestSupport.Tap("UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)/Invoke_ResurrectNoReturn");
		Assert.True(LotteryView.m_pIns.gameObject.activeInHierarchy);
		Assert.False(MainPanelLogic.m_pIns.gameObject.activeSelf);
		return LotteryView.m_pIns;
	}

	[Fact]
	public void TheSlotMachineSpinsEachTicketGrantsWhatTheReelsShowAndEndsTheRun()
	{
		LotteryView slot = GiveUpAfterARankRun(2);
		try
		{
			Assert.Equal("幸运转不停，惊喜送给你！", slot.LotteryResultDesc.text);
			Assert.Equal("X2", slot.LotteryCountLeft.text);
			// After 2.1 s the machine has started its first spin by itself and spent one ticket,
			// so the count drops from X2 to X1.
			Engine.Run(2.1f);
			Assert.Equal(MACHINE_STATE.SLOT_SPIN, slot.m_State);
			Assert.Equal("X1", slot.LotteryCountLeft.text);
			Assert.Equal("正在抽奖，祝你好运！", slot.LotteryResultDesc.text);

			// Tapping the end button stops the spin, and the result is read right away; the test
			// expects any result except Revive.
			TestSupport.Tap("UI Root/LotteryPanel/Invoke_End_Lottery_Anim");
			LotteryItemType won = slot.m_SpinResult;
			Assert.NotEqual(LotteryItemType.Revive, won);
			Engine.Run(0.6f);
			Assert.Equal(MACHINE_STATE.SLOT_DISPLAY, slot.m_State);
			// None pays nothing, so the result text is checked against the prize's level-1
			// description only when a real prize came out.
			if (won != LotteryItemType.None)
				Assert.Equal(LotteryManager.m_pIns.GetLotteryItem(won).GetDetailDesc(1), slot.LotteryResultDesc.text);

			// The machine goes on by itself until the tickets run out, then the run ends.
			for (int i = 0; i < 60 && slot.gameObject.activeInHierarchy; i++) Engine.Run(1f);
			Assert.False(slot.gameObject.activeInHierarchy);
			Assert.NotEqual(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			// Both the running count and the saved CurLotteryCount must reach zero, so a restart
			// cannot bring back tickets already used.
			Assert.Equal(0, (int)LotteryManager.m_pIns.LRunningData.LotteryCount);
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("CurLotteryCount", -1));
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void DrawingAllTicketsAtOnceGrantsThemAndListsWhatCameOut()
	{
		LotteryView slot = GiveUpAfterARankRun(6);
		try
		{
			Engine.Run(2.1f);
			// Draws the remaining tickets at once instead of spinning each, empties the count and
			// lists the results in the reward dialog.
			TestSupport.Tap("UI Root/LotteryPanel/Invoke_SlotAll");
			Assert.Equal(0, (int)LotteryManager.m_pIns.LRunningData.LotteryCount);
			Assert.True(GameObject.Find("UI Root/LotteryPanel/ExistRewardDialog").activeSelf);
			string screen = Screen();
			Assert.True(screen.Contains("NameTxt: ") && screen.Contains("CountDescTxt: "), screen);

			TestSupport.Tap("UI Root/LotteryPanel/Invoke_CloseLotteryAllPanel");
			Assert.False(slot.gameObject.activeInHierarchy);
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void PrizesPayOutAtTheMachinesLevelAndABuffWaitsForTheNextRun()
	{
		TestSupport.FreshGame();
		Program.Boot();
		try
		{
			GameRunningData data = GameRunningData.m_pIns;
			LotteryManager lottery = LotteryManager.m_pIns;
			// With 5000 coins the first upgrade costs 3000 and leaves 2000, which is too little
			// for the next one, so the second call fails and the saved level stays at 2.
			data.AcceptReward(ChipType.Coin, 5000);

			Assert.True(lottery.Upgrade());
			Assert.Equal(2000, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.False(lottery.Upgrade());
			Assert.Equal(2, LocalInfoLogic.m_pIns.GetInt("CurLotteryLevel", 1));

			// At machine level 2, BigCoin adds 800 gold (2000 to 2800) and Gem brings the gem
			// total to 3.
			lottery.AcceptSlotReward(LotteryItemType.BigCoin);
			lottery.AcceptSlotReward(LotteryItemType.Gem);
			Assert.Equal(2800, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal(3, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
			// Again pays no currency; it adds one ticket to the running count.
			lottery.AcceptSlotReward(LotteryItemType.Again);
			Assert.Equal(1, (int)lottery.LRunningData.LotteryCount);

			// ScoreAdd gives the current run nothing (0 extra on 1000). A LotteryBuff built
			// afterwards and reset reports a 15% running score buff, while a plain new one leaves
			// ScoreBuffFlag unset.
			lottery.AcceptSlotReward(LotteryItemType.ScoreAdd);
			Assert.Equal(0, lottery.GetScoreAddValue(1000));
			LotteryBuff next = new LotteryBuff();
			next.ResetBuffFlag();
			Assert.True(next.RunningScoreBuffFlag);
			Assert.Equal(0.15f, next.RunningScoreBuff, 3);
			Assert.False(new LotteryBuff().ScoreBuffFlag);

			// With one ticket held, adding 99 is refused and adding 98 is accepted, which pins the
			// limit at 99 tickets.
			Assert.False(lottery.Get(99, false));
			Assert.True(lottery.Get(98, false));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheActiveMagicBoxRaisesScoreOrCoinsOrLowersHurtByItsLevelsShareUntilReset()
	{
		// No boot here: the two components are added by hand to new objects before MBSystem.m_pIns
		// is used.
		TestSupport.FreshGame();
		GameRunningData data = new GameObject("GameRunningData").AddComponent<GameRunningData>();
		MagicBoxManager boxes = new GameObject("MagicBoxManager").AddComponent<MagicBoxManager>();
		MBSystem buff = MBSystem.m_pIns;
		// With no box active, the score passes through unchanged.
		Assert.Equal(1000, buff.GetCurScore(1000));

		// A level-1 MBScore box adds 10% (1000 to 1100) and leaves coins alone. The upgrade then
		// spends all 2000 gold and raises the share to 15% (1150).
		boxes.MBRunningData.ActiveMBType((int)MagicBoxType.MBScore);
		Assert.Equal(1100, buff.GetCurScore(1000));
		Assert.Equal(1000, buff.GetCurCoin(1000));
		data.AcceptReward(ChipType.Coin, 2000);
		Assert.True(boxes.Upgrade(MagicBoxType.MBScore));
		Assert.Equal(0, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		Assert.Equal(1150, buff.GetCurScore(1000));
		Assert.Equal("本局分数增加15%", boxes.GetDesc(MagicBoxType.MBScore));

		// Activating MBHurt replaces MBScore: a hurt of 10 becomes 8 and the score loses its
		// bonus. A new MagicBoxRunningData reads the saved active type and the shared level 2.
		boxes.MBRunningData.ActiveMBType((int)MagicBoxType.MBHurt);
		Assert.Equal(8, buff.GetCurHurt(10));
		Assert.Equal(1000, buff.GetCurScore(1000));
		MagicBoxRunningData next = new MagicBoxRunningData();
		Assert.Equal((int)MagicBoxType.MBHurt, next.CurActiveMB);
		Assert.Equal(2, next.CommonCurLevel);

		// Reset clears the active box, so hurt is back to 10, and saves -1 as CurActiveMBType.
		buff.Reset();
		Assert.Equal(10, buff.GetCurHurt(10));
		Assert.Equal(-1, LocalInfoLogic.m_pIns.GetInt("CurActiveMBType", 0));
	}
}
