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
			Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("FirstStartGame", 0));
		}
		finally
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}
}
