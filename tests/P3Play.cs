using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Boots a returning player (tutorial done, saves as a past session left them) through the player's code path,
// waits for the server time, and closes the daily log that a new day pops over the home panel.
static class P3Play
{
	public static readonly List<string> Errors = new List<string>();
	static readonly Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) Errors.Add(message); };

	public static void Start()
	{
		TestSupport.FreshGame();
		Errors.Clear();
		// Removing the handler before adding it keeps a single subscription over repeated starts,
		// since the handler is static.
		Engine.LogReceived -= onLog;
		Engine.LogReceived += onLog;
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		Program.Boot();
		// This waits at most 10 s for the server time.
		for (int i = 0; i < 100 && !Singleton<ServerTimeManager>.Instance.TickEnable; i++) Program.Wait(0.1f);
		Program.Wait(0.2f);
		// A new day can open another panel over home; this brings home back.
		if (UILogic.m_pIns.CurPanelName != PANEL_NAME.INIT_PANEL) UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
		Program.Wait(0.1f);
	}

	// The click a player gives; fails with the screen when the object is not on it.
	public static void Tap(string path)
	{
		TestSupport.Tap(path);
		Program.Wait(0.1f);
		// The check runs after a 0.1 s wait, so exceptions the tap causes on later frames are
		// caught too.
		Assert.True(Errors.Count == 0, path + ": " + string.Join("\n", Errors));
	}

	public static string Screen()
	{
		var o = new StringWriter();
		Program.Show(o);
		return o.ToString();
	}
}
