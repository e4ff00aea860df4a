/*
 * Boots the game as a fresh install or as a returning player and drives the home panel by tapping
 * paths under UI Root. BootToHome, which other test classes share, waits for the server time and
 * the daily log, closes the log, and hooks the engine log so that later exceptions are collected
 * for NoException. Screen dumps what is shown as text for absence checks. Booted tests stop the
 * program in finally, while the interstitial test only needs a started ADStrategy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The home screen (InitPanelLogic), its settings panel and the ads facade, booted through the player's code path.
public class HomeTests
{
	// A fresh install, or a returning player whose tutorial is done (saves written before the start, as a past session left them).
	static void Start(bool returning)
	{
		// ReturningPlayer writes saves before the boot; FreshGame starts with none.
		if (returning) SettingsTests.ReturningPlayer();
		else TestSupport.FreshGame();
		BootToHome();
	}

	// Boots and waits for the server time: with it the day's sign-in log pops up over the home panel (after the tutorial); the player closes it.
	// From then on every exception the game logs is kept for NoException.
	internal static void BootToHome()
	{
		Program.Boot();
		// Waits up to 5 s until the server time ticks and the daily log no longer needs to pop up.
		// While either condition is unmet, the loop keeps going.
		for (int i = 0; i < 50 && !(Singleton<ServerTimeManager>.Instance.TickEnable && !Singleton<DailyLogLogic>.Instance.NeedPopup); i++) Program.Wait(0.1f);
		// Bringing in the home panel closes the sign-in log shown over it.
		UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
		Program.Wait(0.5f);
		// Exceptions from earlier tests and from the boot are dropped here. The handler is removed
		// before it is added, so repeated boots never register it twice and no exception is
		// recorded twice.
		exceptions.Clear();
		Engine.LogReceived -= onLog;
		Engine.LogReceived += onLog;
	}

	/// <summary>
	/// Static, so it outlives a single test. BootToHome clears it, and ForgetExceptions lets a
	/// caller drop exceptions it expected.
	/// </summary>
	static readonly List<string> exceptions = new List<string>();
	/// <summary>
	/// Only LogType.Exception is kept; errors and warnings are ignored.
	/// </summary>
	static void onLog(LogType _type, string _message) { if (_type == LogType.Exception) exceptions.Add(_message); }
	internal static void NoException() { Assert.True(exceptions.Count == 0, string.Join("\n", exceptions)); }
	internal static void ForgetExceptions() { exceptions.Clear(); }

	/// <summary>
	/// 0.1 s lets the tap's panel change take effect before the next assert.
	/// </summary>
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.1f); }

	internal static string Screen() { var o = new System.IO.StringWriter(); Program.Show(o); return o.ToString(); }

	[Fact]
	public void HomeButtonsWaitForTheTutorialThenOpenTheirPanels()
	{
		Start(false);
		try
		{
			// The tutorial is on for a fresh install, so the back button is hidden and tapping PK
			// leaves the home panel in place.
			Assert.False(InitPanelLogic.m_pIns.BackBtn.activeSelf);
			Tap("UI Root/InitPanel/Invoke_ShowPK");
			Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);

			// The settings, sign-in, exit, mail and complaint buttons are hidden during the tutorial (and the settings' redeem button);
			// the settings panel opens as its handler opens it.
			foreach (string hidden in new[] { "Invoke_OptionsPanel", "Invoke_DailyRewards", "Invoke_ShowExitGameTip", "Invoke_OpenMailPanel", "Invoke_ShowComplainTip" })
			{
				// The space before the name keeps the check from matching a longer name that
				// merely ends with it.
				Assert.DoesNotContain(" " + hidden, Screen());
			}
			InitPanelLogic.m_pIns.Invoke_OptionsPanel();
			Program.Wait(0.1f);
			Assert.DoesNotContain(" Invoke_OpenRedeemPanel", Screen());
			// Turning the tutorial off in settings and then going back shows the home buttons, and
			// PK now leads to registration.
			Tap("UI Root/OptionsPanel/SystemSettings_Obj/Invoke_EnableTutorial");
			Tap("UI Root/OptionsPanel/Invoke_BringInLastPanel");
			Assert.True(InitPanelLogic.m_pIns.BackBtn.activeSelf);

			Tap("UI Root/InitPanel/Invoke_ShowPK");
			Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("titleTxt: 加入PK赛", Screen());

			// Returns to the home panel before the endless-mode tap.
			UILogic.m_pIns.BringLastPanelIn();
			Program.Wait(0.1f);
			Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
			Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
			// Entering endless mode opens the character panel and sets the game mode.
			Assert.Equal(GAME_MODE.ENDLESS_MODE, Singleton<GameModeControl>.Instance.CurGameMode);
			NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void AReturningPlayersHomeShowsTheAchievementsAndAdRewardsButtons()
	{
		Start(true);
		try
		{
			InitPanelLogic home = InitPanelLogic.m_pIns;
			Assert.False(Singleton<TutorialControl>.Instance.IsTutorialEnable);
			Assert.True(home.Btn_GoAchieve.activeSelf);
			Assert.True(home.GiveGemTips.activeSelf);
			Assert.True(home.AdvTimesOobj1.activeSelf);
			Assert.False(home.GetMailNewCountTxt().gameObject.activeSelf);
			// No mode is set until a mode button is pressed.
			Assert.Equal(GAME_MODE.NONE, Singleton<GameModeControl>.Instance.CurGameMode);
			NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void WatchingTheGoldVideoPaysAndStartsATwoMinuteCountdown()
	{
		Start(true);
		try
		{
			InitPanelLogic home = InitPanelLogic.m_pIns;
			// Ten of ten views are left before watching.
			Assert.Equal("10 / 10", home.AdvTimes1.text);
			Tap("UI Root/InitPanel/Invoke_InVideoAdv1");
			Program.Wait(0.5f);
			// One video pays 1000 gold. The timer then replaces the count label, and first1 shows
			// 1.
			Assert.Equal(1000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.True(home.Time1.gameObject.activeSelf);
			Assert.False(home.AdvTimes1.gameObject.activeSelf);
			Assert.Equal("1", home.first1.text);

			// While it counts down, the button gives nothing.
			Tap("UI Root/InitPanel/Invoke_InVideoAdv1");
			Program.Wait(0.3f);
			Assert.Equal(1000, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
			Assert.Equal("9 / 10", PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGold1000));
			NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void QuittingAsksFirstThenQuitsAndReportsTheUser()
	{
		Start(true);
		var calls = new List<string>();
		// Each Android call is recorded as "method(arg,arg)" so the exit report can be matched by
		// its text.
		Action<string, object[]> onCall = (m, a) => calls.Add(m + "(" + string.Join(",", a) + ")");
		AndroidJavaObject.Called += onCall;
		try
		{
			Tap("UI Root/InitPanel/Invoke_ShowExitGameTip");
			Assert.True(InitPanelLogic.m_pIns.IsGameExitTipShow());
			Tap("UI Root/PopPackage/GameExitTip(Clone)/Invoke_ExitGameTipNo");
			Assert.False(InitPanelLogic.m_pIns.IsGameExitTipShow());
			// Declining the exit tip closes it without reporting the user.
			Assert.DoesNotContain("uploadUserInfoExit(0,0)", calls);

			Tap("UI Root/InitPanel/Invoke_ShowExitGameTip");
			Tap("UI Root/PopPackage/GameExitTip(Clone)/Invoke_ExitGameTipYes");
			// Confirming asks the application to quit and reports the exit with arguments 0 and 0.
			Assert.True(Application.quitRequested);
			Assert.Contains("uploadUserInfoExit(0,0)", calls);
			NoException();
		}
		finally
		{
			AndroidJavaObject.Called -= onCall;
			Program.Stop();
		}
	}

	[Fact]
	public void SettingsTurnMusicAndTheTutorialOffAndTheSaveKeepsThem()
	{
		Start(false);
		try
		{
			InitPanelLogic.m_pIns.Invoke_OptionsPanel(); // its button is hidden during the tutorial
			Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.OPTIONS_PANEL, UILogic.m_pIns.CurPanelName);
			// Music starts at volume 0.35. Turning it off sets 0, and turning it on again restores
			// 0.35.
			Assert.Equal(0.35f, AudioManager.m_pIns.m_MusicVolume);
			Tap("UI Root/OptionsPanel/SystemSettings_Obj/Invoke_EnableMusic");
			Tap("UI Root/OptionsPanel/SystemSettings_Obj/Invoke_EnableTutorial");
			Assert.Equal(0f, AudioManager.m_pIns.m_MusicVolume);
			Assert.False(OptionPanelLogic.m_pIns.MusicOn.activeSelf);
			Assert.False(Singleton<TutorialControl>.Instance.IsTutorialEnable);
			// Both toggles are saved as 0; if a key were missing, the default of 1 in GetInt would
			// show instead.
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("MusicState", 1));
			Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("TutorialState", 1));
			Tap("UI Root/OptionsPanel/SystemSettings_Obj/Invoke_EnableMusic");
			Assert.Equal(0.35f, AudioManager.m_pIns.m_MusicVolume);
			NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheMainInterstitialShowsOnEveryThirdCallAndNoneDuringTheTutorial()
	{
		TestSupport.FreshGame();
		var calls = new List<string>();
		Action<string, object[]> onCall = (m, a) => calls.Add(m);
		AndroidJavaObject.Called += onCall;
		try
		{
			ADStrategy ads = TestSupport.NextStart<ADStrategy>();
			// Six calls give two interstitials, one on each third call.
			for (int i = 0; i < 6; i++) ads.Invoke_ShowChapingMainByTimes();
			Assert.Equal(2, calls.FindAll(c => c == "ShowChapingAd").Count);
			Assert.True(ads.isVideoRevive());

			// With the tutorial on, no incentive video is requested. The finally block turns the
			// tutorial off again so later tests are unaffected.
			Singleton<TutorialControl>.Instance.IsTutorialEnable = true;
			ads.Invoke_ShowIncentiveVideoAdv();
			Assert.DoesNotContain("ShowIncentiveVideoAdv", calls);
		}
		finally
		{
			AndroidJavaObject.Called -= onCall;
			Singleton<TutorialControl>.Instance.IsTutorialEnable = false;
		}
	}
}
