/*
 * Boots a fresh save and plays the first start: the start button opens the story dialog, clicks on
 * its mask advance the lines, and the story ends on the main panel in level mode.
 */
using UnityEngine;
using Xunit;

// A new player's first start: the start button tells the story, then starts the story run.
public class TutorialTests
{
	[Fact]
	public void ANewPlayersStartButtonTellsTheStoryAndThenStartsTheStoryRun()
	{
		TestSupport.FreshGame();
		Program.Boot();
		try
		{
			Assert.True(Singleton<TutorialControl>.Instance.IsTutorialEnable);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/InitPanel/Invoke_CharacterPanel")));
			// After one second only the first characters are required; the whole line is checked
			// once the mask has been clicked.
			Program.Wait(1f);
			UILabel line = GameObject.Find("UI Root/DialogManager/Dialog(Clone)/Content").GetComponent<UILabel>();
			Assert.StartsWith("爸爸妈", line.text);
			Assert.True(UICamera.Click(GameObject.Find("UI Root/DialogManager/Dialog(Clone)/Mask")));
			Program.Wait(0.1f);
			Assert.Equal("爸爸妈妈，今天我们去哪里玩呀？", line.text);
			// The loop allows at most 40 clicks, 0.3 s apart, and the assert below fails if the
			// main panel still isn't current.
			for (int i = 0; i < 40 && UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL; i++)
			{
				Assert.True(UICamera.Click(GameObject.Find("UI Root/DialogManager/Dialog(Clone)/Mask")));
				Program.Wait(0.3f);
			}
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(Singleton<GameModeControl>.Instance.IsInLevelMode());
		}
		finally { Program.Stop(); }
	}
}
