using System;
using UnityEngine;
using Xunit;

// Story dialogs of the levels (LevelStoryManager, LevelStory, DialogManager): rows of CSV/StoryLv<n> shown whole with the speaker's portrait
// from CSV/DialogConfig; a tap turns to the next row. (The typed-out first-run story: TutorialDialogTests.)
public class DialogTests
{
	/// <summary>
	/// The dialog is an instantiated prefab, hence "(Clone)" in its name.
	/// </summary>
	static Transform Dialog() { return GameObject.Find("UI Root/DialogManager/Dialog(Clone)").transform; }
	static string Text() { return Dialog().Find("Content").GetComponent<UILabel>().text; }
	static string Portrait() { return Dialog().Find("RoleIcon").GetComponent<UISprite>().spriteName; }

	[Fact]
	public void LevelsMarkedInTheStoryTableTellTheirStoryRowByRowWithTheSpeakersPortrait()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			LevelStoryManager stories = Singleton<LevelStoryManager>.Instance;
			// Only levels marked in the story table have a story, so 0 and 60 have none.
			Assert.False(stories.ContainStory(0));
			Assert.True(stories.ContainStory(1));
			Assert.False(stories.ContainStory(60));

			stories.GetCurLeveStory(2).StoryDialogLogic(0);
			Program.Wait(0.1f);
			Assert.Equal("这一关的路上有好多鸡蛋和牛奶。", Text());
			Assert.Equal("Dialog_Son1", Portrait());
			// A tap on the Mask turns to the next row, with its own speaker's portrait.
			TestSupport.Tap("UI Root/DialogManager/Dialog(Clone)/Mask");
			Program.Wait(0.1f);
			Assert.Equal("收集起来，回家给你做番茄炒蛋。", Text());
			Assert.Equal("Dialog_Mother", Portrait());
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
