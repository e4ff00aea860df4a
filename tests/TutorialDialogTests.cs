using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The one-off tip dialogues (PKTutorialDialogManager): a line typed out, and its last tap that records the tip and calls back.
// (The first-run story that starts level 1, LevelStoryTutorial, is LevelRunTests' first test.)
public class TutorialDialogTests
{
	/// <summary>
	/// The dialog is looked up again on each call, so the label always comes from the current
	/// clone.
	/// </summary>
	static string Text() { return GameObject.Find("UI Root/DialogManager/Dialog(Clone)").transform.Find("Content").GetComponent<UILabel>().text; }

	// Two taps on the dialog: the first shows the whole line, the second goes on.
	static void Next()
	{
		TestSupport.Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
		Program.Wait(0.1f);
		TestSupport.Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
		// The longer wait gives the closing tap time to record the tip and run the callback.
		Program.Wait(0.3f);
	}

	[Fact]
	public void TheCookingTipIsTypedOutAndItsLastTapRecordsItAndCallsBack()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			bool called = false;
			// The flag is set before the dialog starts, and the last tap must clear it.
			GameRunningData.m_pIns.StartCookCanFailTutorial = true;
			PKTutorialDialogManager.m_pIns.TutorialDialogLogic(7, () => called = true);
			Program.Wait(0.3f);
			string line = "做菜也有可能失败，要多练习哦。";
			// A proper prefix means the line is still being typed. The shown text is the failure
			// message.
			Assert.True(line.StartsWith(Text()) && Text() != line, Text());
			Next();
			Assert.True(called);
			Assert.True(Singleton<GameRunningInfo>.Instance.CookCanFailTutorial);
			Assert.False(GameRunningData.m_pIns.StartCookCanFailTutorial);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
