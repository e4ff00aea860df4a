/*
 * Checks that settings changes go into LocalInfoLogic's saves and are read back, either by the
 * next boot or by a second GameConfig built the way a new start builds it. A music change raises
 * OnMusicStateChange only when the state really changes, and the sky table is grouped by road
 * shape. ReturningPlayer seeds the saves that other test classes boot from.
 */
using System;
using UnityEngine;
using Xunit;

// Settings and the archive load: music/sound/tutorial switches, language, sky table, and what the next start reads back.
public class SettingsTests
{
	// A returning player: first start done, tutorial finished and off, music and sound on.
	internal static void ReturningPlayer()
	{
		// FreshGame gives an empty save folder, so these four keys are the only saved values
		// before boot.
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("MusicState", 1);
		LocalInfoLogic.m_pIns.SetInt("SoundState", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
	}

	[Fact]
	public void MusicSwitchedOffIsSavedOnceAndTheNextStartKeepsItOff()
	{
		ReturningPlayer();
		try
		{
			Program.Boot();
			Assert.Equal(0.35f, AudioManager.m_pIns.m_MusicVolume);
			// Music is switched off twice; the count must be 1 because the second call changes
			// nothing.
			int changes = 0;
			GameRunningData.m_pIns.GameConfigInfo.OnMusicStateChange += _on => changes++;
			SettingPanelLogic settings = new GameObject("SettingPanel").AddComponent<SettingPanelLogic>();
			settings.Invoke_SetMusicState(false);
			settings.Invoke_SetMusicState(false);
			settings.Invoke_SetTutorialState(true);
			Assert.Equal(1, changes);
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("MusicState", -1));
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("TutorialState", -1));
			// Gold, the unlocked heroes and the active hero are set before the stop, to show they
			// survive the next boot as well.
			GameRunningData.m_pIns.UpdateGold(250);
			GameRunningData.m_pIns.UnlockAllHero();
			GameRunningData.m_pIns.ActiveHero(GameLogicNew.RoleLogicNew.HeroType.ShuaZi);
			Program.Stop();

			// Rereads the saved values before the second boot, so that it sees what the first boot
			// stored.
			PlayerPrefs.Reload();
			Program.Boot();
			GameRunningData data = GameRunningData.m_pIns;
			Assert.False(data.GameConfigInfo.MusicState);
			Assert.True(data.GameConfigInfo.SoundState);
			// With music saved off, the volume boots at 0, where the first boot had 0.35; sound
			// stays on at 1.
			Assert.Equal(0f, AudioManager.m_pIns.m_MusicVolume);
			Assert.Equal(1f, AudioManager.m_pIns.m_SoundVolume);
			Assert.True(Singleton<TutorialControl>.Instance.IsTutorialEnable);
			Assert.Equal(250, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal(GameLogicNew.RoleLogicNew.HeroType.ShuaZi, data.CurHeroType);
		}
		finally
		{
			Program.Stop();
		}
	}

	[Fact]
	public void LanguageIsSavedOnChangeAndTheSkyConfigLeavesAMutedPlayerMuted()
	{
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("MusicState", 0);
		LocalInfoLogic.m_pIns.SetInt("SoundState", 0);
		GameConfig config = TestSupport.NextStart<GameConfig>();
		Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("MusicState", -1));
		Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("SoundState", -1));
		// Starts at ENGLISH so that the assert can only pass if the handler received CHINESE.
		LANGUAGE_TYPE heard = LANGUAGE_TYPE.ENGLISH;
		config.OnLanguageTypeChange += _l => heard = _l;
		config.SetLanguageType(LANGUAGE_TYPE.CHINESE);
		Assert.Equal(LANGUAGE_TYPE.CHINESE, heard);
		// The language is saved under LanguageType as the enum's name.
		Assert.Equal("CHINESE", LocalInfoLogic.m_pIns.GetString("LanguageType", ""));
	}

	[Fact]
	public void SkyTableGroupsTheRowsByRoadShape()
	{
		var sky = TestSupport.NextStart<GameConfig>().SceneSkyDataMap;
		Assert.Equal(2, sky[RoadShapeType.ROAD_WALL].Count);
		SceneConfig snow = Assert.Single(sky[RoadShapeType.ROAD_SNOW]);
		Assert.Equal(WeatherType.Night, snow.WeatherType);
		Assert.Equal(60 / 255f, snow.FogColor.r, 3);
		Assert.Equal(120 / 255f, snow.FogColor.b, 3);
		Assert.Equal(30, snow.FogStart);
		Assert.Equal(120, snow.FogEnd);
	}
}
