using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The run in level mode: the first level started by the new player's story (LevelStoryTutorial), a level chosen on the map
// (LevelButton -> LevelInfoPanelLogic -> GameUIController.Invoke_StartLevelGame), its finish line (RoleControl.OnTriggerEnter on the
// SlowAction trigger -> LevelFinishLogic) and the level finish panel with its stars and box (LevelFinishPanel).
public class LevelRunTests
{
	// The body runs in the booted game, which must log no exception.
	static void Play(Action body)
	{
		var exceptions = new List<string>();
		Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) exceptions.Add(message); };
		Engine.LogReceived += onLog;
		try
		{
			body();
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	// The player taps through the dialogs on screen (a first tap shows a line still being typed in full, the next goes on),
	// until the condition holds; returns the lines read.
	static List<string> Talk(Func<bool> until)
	{
		var lines = new List<string>();
		for (int i = 0; i < 40 && !until(); i++)
		{
			Engine.Run(0.2f);
			GameObject dialog = GameObject.Find("UI Root/DialogManager/Dialog(Clone)");
			if (dialog != null && dialog.transform.localPosition.magnitude < 5000f)
			{
				if (!UIDialogShow.m_pIns.ShowOver)
				{
					RunTests.Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
				}
				lines.Add(dialog.transform.Find("Content").GetComponent<UILabel>().text);
				RunTests.Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
			}
		}
		Assert.True(until());
		return lines;
	}

	[Fact]
	public void TheNewPlayersStoryStartsTheFirstLevelWhoseRunBeginsAfterTheLastLines()
	{
		TestSupport.FreshGame();
		Play(() =>
		{
			Program.Boot();
			RunTests.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			List<string> story = Talk(() => Singleton<GameModeControl>.Instance.IsInLevelMode());
			Assert.Equal(new[] { "爸爸妈妈，今天我们去哪里玩呀？", "图图，今天爸爸带你去参加美食大冒险！", "路上有很多好吃的食材，记得都收集起来哦。", "太好了！我要做出最好吃的菜！", "那我们出发吧！" }, story);
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(1, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
			Assert.Equal(600f, GameObject.Find("FinishLinePrefab(Clone)").transform.position.z);
			Assert.Contains("starDescTxt3: 跑到600米终点", HomeTests.Screen());

			// After the opening shot, four more lines, then the run and the first level's own tutorial.
			Assert.Equal(4, Talk(() => !GameUIController.m_pIns.m_PauseGame).Count);
			Assert.Equal(TUTORIAL_STAGE.LV_1, Singleton<TutorialControl>.Instance.TutorialProgress);
			float z = RoleControl.m_pIns.transform.position.z;
			Engine.Run(0.5f);
			Assert.True(RoleControl.m_pIns.transform.position.z > z + 5f);
		});
	}

	// A returning player who has won levels 1 and 2 goes from home to the level map with the son; the body runs there.
	static void OnTheLevelMapWithTwoLevelsWon(Action body)
	{
		SettingsTests.ReturningPlayer();
		LocalInfoLogic.m_pIns.SetInt("LevelProgress", 2);
		LocalInfoLogic.m_pIns.SetInt("Lv_1_LevelStar", (int)STAR_TYPE.STAR_3);
		LocalInfoLogic.m_pIns.SetInt("Lv_2_LevelStar", (int)STAR_TYPE.STAR_1);
		Play(() =>
		{
			HomeTests.BootToHome();
			RunTests.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			CharacterPanelLogic.m_pIns.SelectSon();
			RunTests.Tap("UI Root/CharacterPanel/Invoke_StartGame");
			body();
		});
	}

	[Fact]
	public void ALevelChosenOnTheMapIsWonAtItsFinishLineWithAStarAndABox()
	{
		OnTheLevelMapWithTwoLevelsWon(() =>
		{
			RunTests.Tap("UI Root/LevelChoicePanel/LevelRoot2/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			Assert.Contains("levelName: 高地冲刺", HomeTests.Screen());
			RunTests.Tap("UI Root/LevelInfoPanel/Invoke_StartGame");
			Assert.Equal(GAME_MODE.LEVEL_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			Talk(() => !GameUIController.m_pIns.m_PauseGame);
			Assert.False(Assert.Single(LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn, _column => _column.CurIndex == BOX_INDEX_TYPE.BOX_INDEX_1).HaveBox);

			// The hero crosses the finish line: the trigger the engine would send. The run slows down and ends with the win.
			RoleControl.m_pIns.SendMessage("OnTriggerEnter", GameObject.Find("FinishLinePrefab(Clone)/FinishLine").GetComponent<Collider>());
			Assert.Equal(0.7f, Time.timeScale);
			Assert.True(Engine.RunUntil(() => UILogic.m_pIns.CurPanelName == PANEL_NAME.LEVELFINISH_PANEL, 5f));
			Assert.Contains("winLevelName: 高地冲刺", HomeTests.Screen());
			Assert.Equal(STAR_TYPE.STAR_1, LevelStatistic.m_pIns.CurLevelRunningInfo.LevelStar);
			Assert.True(LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn[0].HaveBox);
		});
	}

	// Level 3 races Dad: he runs with the extra-coin skill at the hero's level (XML/Skills) in the suit of the level's row.
	[Fact]
	public void LevelThreeStartsWithDadAsTheRivalInTheLevelsSuitAndWithHisSkill()
	{
		OnTheLevelMapWithTwoLevelsWon(() =>
		{
			RunTests.Tap("UI Root/LevelChoicePanel/LittlePoint3/BearBox(Clone)/Invoke_Click");
			RunTests.Tap("UI Root/LevelChoicePanel/LevelRoot3/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			RunTests.Tap("UI Root/LevelInfoPanel/Invoke_StartGame");
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			PKControl dad = LevelNPCLogic.Instance.CurNPCControl;
			Assert.True(dad.gameObject.activeSelf);
			Assert.Equal(SkillType.ExCoin, dad.CurSkill.CurSkillType);
			Assert.Equal(1f, dad.CurSkill.SkillEV);
			Assert.Equal(CLOTH_INDEX_TYPE.SECOND, dad.GetComponent<HeroSuitManager>().CurClothIndexType);
			Talk(() => !GameUIController.m_pIns.m_PauseGame);
			float z = dad.transform.position.z;
			Engine.Run(0.5f);
			Assert.True(dad.transform.position.z > z + 5f);
			// leaving the level while Dad dashes: he is reset to the lowest speed, not to his dash's start speed
			dad.CurSpeedManager.speed = 1.8f; // as after a long run
			dad.CurSpeedManager.StartDash(5f);
			UILogic.m_pIns.BringLastPanelIn();
			RunTests.Tap("UI Root/LevelPausePanel/Invoke_ExitLevelGame");
			Assert.Equal(NPCSpeedManager.MIN_SPEED, dad.CurSpeedManager.speed);
		});
	}

	[Fact]
	public void TheSixthLevelsWolfComesAfterItsWarningWithItsHpBarAndTheBossTimer()
	{
		SettingsTests.ReturningPlayer();
		LocalInfoLogic.m_pIns.SetInt("LevelProgress", 5);
		for (int i = 1; i <= 5; i++) LocalInfoLogic.m_pIns.SetInt("Lv_" + i + "_LevelStar", (int)STAR_TYPE.STAR_1);
		Play(() =>
		{
			HomeTests.BootToHome();
			RunTests.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			CharacterPanelLogic.m_pIns.SelectSon();
			RunTests.Tap("UI Root/CharacterPanel/Invoke_StartGame");
			RunTests.Tap("UI Root/LevelChoicePanel/LittlePoint10/BearBox(Clone)/Invoke_Click");
			RunTests.Tap("UI Root/LevelChoicePanel/LevelRoot6/LevelBtn(Clone)/Invoke_ChoiceThisLevel");
			RunTests.Tap("UI Root/LevelInfoPanel/Invoke_StartGame");
			Talk(() => !GameUIController.m_pIns.m_PauseGame);

			// The run reaches the boss's distance (100 m): a warning, then the wolf.
			RoleRunLogic.m_pIns.CurStatisticsInfo.Length = 100;
			Assert.True(Engine.RunUntil(() => LevelBossManager.Instance.CurLevelBoss != null, 3f));
			Character wolf = LevelBossManager.Instance.CurLevelBoss;
			Assert.Equal("LevelBoss_Wolf", wolf.AnimaCtrl.name);
			Assert.True(Engine.RunUntil(() => HomeTests.Screen().Contains("bossTimeTxt: 120s"), 2f));
			Assert.True(wolf.CharacterHeadCtrl.HealthSlider.gameObject.activeSelf);
			Assert.Equal(800, wolf.CurHealth);
		});
	}
}
