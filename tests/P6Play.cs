using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Boots the game through the player's code path (a fresh install, or a returning player with the tutorial done and the
// server time in), taps as a player does and reads the screen; every exception the game logs is kept in Errors.
static class P6Play
{
	public static readonly List<string> Errors = new List<string>();
	static readonly Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) Errors.Add(message); };

	public static void Boot(bool returningPlayer = true)
	{
		TestSupport.FreshGame();
		Errors.Clear();
		// Removing before adding keeps one subscription across boots of the same static handler.
		Engine.LogReceived -= onLog;
		Engine.LogReceived += onLog;
		if (returningPlayer)
		{
			LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
			LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		}
		Program.Boot();
		// A fresh install does not wait for the server time: the loop condition is false from the
		// start.
		for (int i = 0; returningPlayer && i < 100 && !Singleton<ServerTimeManager>.Instance.TickEnable; i++) Program.Wait(0.1f);
	}

	public static void Stop()
	{
		// The handler is detached before the stop, so exceptions logged while stopping are not
		// kept.
		Engine.LogReceived -= onLog;
		Program.Stop();
	}

	// Home, over whatever a new day popped up.
	public static void Home()
	{
		Program.Wait(0.1f);
		UILogic.m_pIns.BringPanelIn(PANEL_NAME.INIT_PANEL);
	}

	public static void Tap(string path)
	{
		TestSupport.Tap(path);
		NoErrors(path);
	}

	public static void NoErrors(string what = "")
	{
		// The failure message starts with what was being done, then every kept exception.
		Assert.True(Errors.Count == 0, what + ": " + string.Join("\n", Errors));
	}

	public static string Screen()
	{
		var o = new StringWriter();
		Program.Show(o);
		return o.ToString();
	}

	public static int Gold { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue; } }
	public static int Gems { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }
}
