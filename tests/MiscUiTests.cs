/*
 * Three xUnit checks: music in a booted game, a standalone BroadcastMsg bus, and the TimeSpan
 * GetTimeStr extension. The music check starts the game with Program.Boot and stops it in a
 * finally, so a failed assertion does not leave a running game behind for the next test. The bus
 * and text checks need no boot. The bus holds untyped and typed listeners under string keys.
 */
using System;
using System.Collections.Generic;
using Broadcast;
using UnityEngine;
using Xunit;

// Background music (MusicController through AudioManager), the string-keyed event bus (Broadcast.BroadcastMsg), time-left texts (ExMethod).
public class MiscUiTests
{
	[Fact]
	public void OneTrackPlaysAtATimeAtTheMusicVolumeAndPausingStopsIt()
	{
		TestSupport.FreshGame();
		Program.Boot();
		try
		{
			MusicController music = MusicController.m_pIns;
			// The opening track plays from the AudioSource on the controller itself. The other
			// tracks are in m_audioSource at one below their GAME_MUSIC value, so SNOWLANDMUSIC -
			// 1 is the source that PlayMusicByIndex(SNOWLANDMUSIC) is expected to start.
			AudioSource opening = music.GetComponent<AudioSource>(), lottery = music.m_audioSource[(int)GAME_MUSIC.SNOWLANDMUSIC - 1];
			Assert.True(opening.isPlaying);
			Assert.Equal(0.35f, opening.volume);

			music.PlayMusicByIndex((int)GAME_MUSIC.SNOWLANDMUSIC);
			Assert.True(lottery.isPlaying && lottery.loop);
			Assert.False(opening.isPlaying);
			// Pause, resume and volume go through AudioManager, not the controller, yet they must
			// reach the source the controller is playing.
			AudioManager.m_pIns.SetPause(true);
			Assert.False(lottery.isPlaying);
			AudioManager.m_pIns.SetPause(false);
			Assert.True(lottery.isPlaying);
			AudioManager.m_pIns.UpdateMusicVolume(0f);
			Assert.Equal(0f, lottery.volume);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheEventBusCallsEveryListenerOfAKeyUntilItIsReleased()
	{
		BroadcastMsg bus = new BroadcastMsg();
		var heard = new List<string>();
		Callback first = () => heard.Add("first");
		bus.AddListener("LEVEL_BOSS_DIE", first);
		bus.AddListener("LEVEL_BOSS_DIE", () => heard.Add("second"));
		bus.AddListener<int>("SCORE", _score => heard.Add("score " + _score));
		bus.Broadcast("LEVEL_BOSS_DIE");
		bus.Broadcast("SCORE", 30);
		// A key with no listeners is broadcast without effect, so heard still holds only the three
		// entries.
		bus.Broadcast("NOBODY");
		Assert.Equal(new[] { "first", "second", "score 30" }, heard);

		// Releasing with a delegate removes only that listener, so "second" still runs. Releasing
		// by key alone drops every SCORE listener, so 40 is never heard.
		bus.ReleaseListener("LEVEL_BOSS_DIE", first);
		bus.Broadcast("LEVEL_BOSS_DIE");
		bus.ReleaseListener("SCORE");
		bus.Broadcast("SCORE", 40);
		Assert.Equal(new[] { "first", "second", "score 30", "second" }, heard);
	}

	[Fact]
	public void ATimeLeftTextNamesTheLargestUnitsUpToTheAskedCountAndSkipsEmptyOnes()
	{
		Assert.Equal("1天2小时", new TimeSpan(1, 2, 3, 4).GetTimeStr(2));
		// Empty units are skipped, not counted toward the limit: 2 h 0 min 5 s with a limit of two
		// gives hours and seconds.
		Assert.Equal("2小时5秒", new TimeSpan(0, 2, 0, 5).GetTimeStr(2));
		Assert.Equal("3分钟", new TimeSpan(0, 0, 3, 0).GetTimeStr(3));
		// A zero span has no non-empty unit and gives an empty string.
		Assert.Equal(string.Empty, TimeSpan.Zero.GetTimeStr(2));
	}
}
