using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The start through the player's own code path (server stand-in, logo scene, "game" scene, the game's boot) on a fresh install.
public class BootTests
{
	[Fact]
	public void FirstStartOpensTheHomePanelAndWritesTheSaves()
	{
		TestSupport.FreshGame();
		var exceptions = new List<string>();
		Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) exceptions.Add(message); };
		// Only exceptions are collected. The handler is removed in finally because LogReceived is
		// shared with later tests.
		Engine.LogReceived += onLog;
		try
		{
			Program.Boot();

			Assert.Empty(exceptions);
			Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(InitPanelLogic.m_pIns.gameObject.activeInHierarchy);
			Assert.False(MainPanelLogic.m_pIns.gameObject.activeSelf);
			var screen = new StringWriter();
			Program.Show(screen);
			Assert.Contains("UI Root/InitPanel", screen.ToString());
			Assert.True(File.Exists(PlayerPrefs.FilePath));
			// The first start must save the FirstStartGame flag as 1.
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("FirstStartGame", 0));
		}
		finally
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	// The logo step has the server time before "game" opens: the home screen's offline-cooking check (0.5 s after it opens) counts
	// the five minutes since the auto-cooker began, which give no dish, not an unknown time.
	[Fact]
	public void AStartAFewMinutesAfterTheAutoCookerBeganGivesNoOfflineDishes()
	{
		SettingsTests.ReturningPlayer();
		// Backdates the auto-cooker start by five minutes, in the save's date format.
		LocalInfoLogic.m_pIns.SetString("AutoCookTime1", DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss") + "|0|1");
		try
		{
			Program.Boot();
			Assert.False(ServerTimeManager.ServerTimeNotInitialize());
			// No login-surprise panel is opened for this short absence.
			Assert.Null(UILogic.m_pIns.GetPanel(PANEL_NAME.PANLOGINSURPRISE));
			Assert.Equal(string.Empty, LocalInfoLogic.m_pIns.GetString("AutoFoodList1", string.Empty));
		}
		finally { Program.Stop(); }
	}
}
