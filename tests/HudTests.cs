/*
 * Checks the in-run HUD in one booted game that the whole class shares through the
 * PlayerDataTests.Booted fixture, whose exception list is cleared for each test. Values are set on
 * the running statistics, and the HUD labels, hearts and goal texts are read back, private ones by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The in-run HUD (MainPanelLogic): live run statistics, the new-record cheer and the level goals, in a booted game.
public class HudTests : IClassFixture<PlayerDataTests.Booted>
{
	readonly PlayerDataTests.Booted game;
	public HudTests(PlayerDataTests.Booted _game) { game = _game; game.Exceptions.Clear(); }

	static MainPanelLogic Hud { get { return MainPanelLogic.m_pIns; } }
	/// <summary>
	/// Looks up a MainPanelLogic field, public or not, and casts it; a wrong name makes the lookup
	/// fail with an exception.
	/// </summary>
	static T Field<T>(string _name) { return (T)typeof(MainPanelLogic).GetField(_name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Hud); }
	void NoException() { Assert.True(game.Exceptions.Count == 0, string.Join("\n", game.Exceptions)); }

	[Fact]
	public void RunStatisticsDriveTheLabelsAndTheHearts()
	{
		CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
		run.Gold = 12;
		run.Gem = 3;
		run.ReviveCount = 1;
		run.SetHP(3);
		// Setting HP to 3 and then applying -1 leaves the first two hearts on the two blood
		// sprites and hides the third. The mask width and the max label follow from that.
		run.ComputeHP(-1);
		Assert.Equal("12", Hud.Coin_Txt.text);
		Assert.Equal("3", Hud.Gem_Txt.text);
		Assert.Equal("1", Hud.ReviveCount_Txt.text);
		UISprite[] hearts = Field<UISprite[]>("hpSpr");
		Assert.Equal("Icon_Blood1", hearts[1].spriteName);
		Assert.Equal("Icon_Blood2", hearts[2].spriteName);
		Assert.False(hearts[3].gameObject.activeSelf);
		Assert.Equal(110, Field<UISprite>("hpMaskSpr").width);
		Assert.Equal("3", Hud.HPMaxTxt.text);
		NoException();
	}

	[Fact]
	public void PassingTheBestScoreIsCheeredOnce()
	{
		// Stores a best score of 100 (the third constructor value), which the run's score is
		// compared against.
		GameRunningData.m_pIns.UpdateSingleStatisticsInfo(new CurStatistics(0, 0, 100, 0, 0f, 0, 1, 1, 0));
		CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
		run.Score = 90;
		Hud.NewRecord();
		Assert.False(Hud.GameNewRecord.activeSelf);
		run.Score = 110;
		Hud.NewRecord();
		Assert.True(Hud.GameNewRecord.activeSelf);
		// The cheer is hidden by hand; a later, higher score must not show it again, so it fires
		// only once.
		Hud.GameNewRecord.SetActive(false);
		run.Score = 130;
		Hud.NewRecord();
		Assert.False(Hud.GameNewRecord.activeSelf);
		NoException();
	}

	[Fact]
	public void ALevelRunShowsItsThreeGoalsFromTheLevelTable()
	{
		// Level mode and level 1's config are set before the main panel is brought in, so the
		// panel shows that level's goals.
		Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.LEVEL_MODE;
		Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(1);
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		Program.Wait(0.1f);
		UILabel[] goals = Field<UILabel[]>("starDescTxt");
		Assert.Equal("30个", goals[0].text);
		Assert.Equal("60个", goals[1].text);
		Assert.Equal("跑到600米终点", goals[2].text);
		Assert.Equal("收集金币", Field<UILabel>("goalDescTxt").text);
		Assert.True(Field<GameObject>("levelStateObj").activeSelf);
		NoException();
	}
}
