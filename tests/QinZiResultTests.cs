/*
 * Plays the parent-child result screen in a booted game. The test reaches the mode's goal page by
 * taps, writes both runs' results into QinZiLogic, brings in the result panel and lets
 * GetFinallyResult stage the heroes. Engine.Run then advances time so the fireworks added to the
 * panel can be counted, and the lottery tap closes the screen. A static log handler collects
 * exceptions for the class and is cleared just before the result is staged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The parent-child result screen (QinZiResultPanelLogic): both heroes side by side, the loser lying down, fireworks, then the prize wheel.
public class QinZiResultTests
{
	static readonly List<string> exceptions = new List<string>();
	static QinZiResultTests() { Engine.LogReceived += (type, message) => { if (type == LogType.Exception) exceptions.Add(message); }; }

	/// <summary>
	/// Searches every AudioSource under SoundController, inactive ones included, for one holding
	/// the named clip.
	/// </summary>
	static bool Played(string clip) { return Array.Exists(SoundController.m_pIns.GetComponentsInChildren<AudioSource>(true), _s => _s.clip != null && _s.clip.name == clip); }

	[Fact]
	public void TheResultStandsBothHeroesSideBySideFiresFireworksAndOpensThePrizeWheel()
	{
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		LocalInfoLogic.m_pIns.SetInt("SoundState", 1);
		Program.Boot();
		try
		{
			// Waits up to 50 × 0.1 s for the server tick to be enabled with no daily-log popup
			// pending before bringing in the home panel.
			for (int i = 0; i < 50 && !(Singleton<ServerTimeManager>.Instance.TickEnable && !Singleton<DailyLogLogic>.Instance.NeedPopup); i++) Program.Wait(0.1f);
			UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
			Program.Wait(0.1f);
			TestSupport.Tap("UI Root/InitPanel/Invoke_StartQinZi");
			TestSupport.Tap("UI Root/QinZiPanel/QinZiTreeStateObj1/Invoke_StartQinZiGame");
			exceptions.Clear();

			// Both runs are over: the child (TuTu) reached the same result as his father in a shorter run.
			QinZiLogic game = QinZiLogic.m_pIns;
			game.ChildInfo.IsChild = game.ParentInfo.IsChild = true;
			// Both results are 300 and the child's 400 is the shorter run, so the child wins.
			game.ChildInfo.RoleType = 1; game.ChildInfo.Result = 300; game.ChildInfo.Distance = 400;
			game.ParentInfo.RoleType = 2; game.ParentInfo.Result = 300; game.ParentInfo.Distance = 500;
			UILogic.m_pIns.BringIn(PANEL_NAME.QINZIRESULT_PANEL);
			game.GetFinallyResult();
			Assert.True(game.ChildWin);
			GameObject tutu = CharacterManager.m_pIns[0], dad = CharacterManager.m_pIns[1];
			Assert.True(tutu.activeSelf && dad.activeSelf);
			Assert.Equal(new Vector3(1.05f, 2.44f, 0f), tutu.transform.localPosition);
			// The loser lies down.
			Assert.Equal(new Vector3(1.2f, -1.05f + 0.38f, 0f), dad.transform.localPosition);
			Assert.Equal(90f, dad.transform.localEulerAngles.x, 3);
			Assert.Equal(2f, tutu.transform.localScale.x);

			// Five fireworks, one every 0.8 s, each gone after 1.5 s.
			Transform panel = QinZiResultPanelLogic.m_pIns.transform;
			int before = panel.childCount;
			// Fireworks come in 0.8 s steps. After 0.9 s one is on the panel, and after 1.7 s
			// there are two, since the first only leaves at 0.8 + 1.5 = 2.3 s.
			Engine.Run(0.9f);
			Assert.Equal(before + 1, panel.childCount);
			Assert.True(Played("FireWork") || Played("Effext_Win"));
			Engine.Run(0.8f);
			Assert.Equal(before + 2, panel.childCount);

			TestSupport.Tap("UI Root/QinZiResultPanel/Invoke_StartQinZiLottory");
			Assert.True(UILogic.m_pIns.GetQZLotteryPanel().activeSelf);
			Assert.False(tutu.activeSelf || dad.activeSelf);
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally { Program.Stop(); }
	}
}
