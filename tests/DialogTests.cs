using System;
using UnityEngine;
using Xunit;

// Tutorial and story dialogs (DialogManager, UIDialogShow, LevelStoryManager): rows of CSV/TutorialLv<n> and CSV/StoryLv<n> typed out with the speaker's portrait.
public class DialogTests
{
	static Transform Dialog() { return GameObject.Find("UI Root/DialogManager/Dialog(Clone)").transform; }
	static string Text() { return Dialog().Find("Content").GetComponent<UILabel>().text; }

	[Fact]
	public void TheFirstStoryTypesEachLineWithItsSpeakerAndATapFinishesTheLineThenTurnsTheNext()
	{
		TestSupport.FreshGame();
		HomeTests.BootToHome();
		try
		{
			Assert.True(Program.Command("tap UI Root/InitPanel/Invoke_CharacterPanel", Console.Out));
			Program.Wait(0.3f);
			string first = "爸爸妈妈，今天我们去哪里玩呀？";
			Assert.True(first.StartsWith(Text()));
			Assert.NotEqual(first, Text());
			Assert.Equal("Dialog_Son1", Dialog().Find("RoleIcon").GetComponent<UISprite>().spriteName);

			Assert.True(Program.Command("tap UI Root/DialogManager/Dialog(Clone)/Mask", Console.Out));
			Program.Wait(0.1f);
			Assert.Equal(first, Text());
			Assert.True(Program.Command("tap UI Root/DialogManager/Dialog(Clone)/Mask", Console.Out));
			Program.Wait(3f);
			Assert.Equal("图图，今天爸爸带你去参加美食大冒险！", Text());
			Assert.Equal("Dialog_Father", Dialog().Find("RoleIcon").GetComponent<UISprite>().spriteName);
			Assert.Equal(TUTORIAL_STAGE.STORY, Singleton<TutorialControl>.Instance.TutorialProgress);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void LevelsMarkedInTheStoryTableTellTheirStoryFromTheirOwnFile()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			LevelStoryManager stories = Singleton<LevelStoryManager>.Instance;
			Assert.False(stories.ContainStory(0));
			Assert.True(stories.ContainStory(1));
			Assert.False(stories.ContainStory(60));
			stories.GetCurLeveStory(2).StoryDialogLogic(0);
			Program.Wait(2f);
			Assert.Equal("这一关的路上有好多鸡蛋和牛奶。", Text());
			Assert.Equal("Dialog_Son1", Dialog().Find("RoleIcon").GetComponent<UISprite>().spriteName);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
