using System;
using UnityEngine;
using Xunit;

// The quiz before a run (PreWarAnswerPanelLogic): a chance is used, a question with shuffled options, a right answer draws a magic box.
public class QuizTests
{
	[Fact]
	public void ARightAnswerUsesAChanceAndDrawsAMagicBoxAWrongOneDrawsNone()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			// Three chances: opening the quiz costs one each time, 3 → 2 → 1 over the two attempts
			// below.
			GamePlayerPrefsData.Instance.SetPreWarAnswerChanceValue(3);
			PreWarAnswerPanelLogic quiz = PreWarAnswerPanelLogic.m_pInstance;
			UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL); // the quiz is asked from the item panel before a run
			TestSupport.Tap("UI Root/ItemBeginPanel/Invoke_PrewarAnswer");
			Program.Wait(0.2f);
			// The chance is used on opening, before any answer.
			Assert.Equal(2, GamePlayerPrefsData.Instance.PreWarAnswerChance);
			Assert.True(quiz.PreWarAnsPanel.activeSelf);
			// The answer is the question's first listed option, wherever the shuffle put it.
			Question question = System.Linq.Enumerable.First(QuestionManager.m_pIns.Config.QuestionDic.Values, q => q.QContent == quiz.QuestionLabel.text);
			int right = Array.FindIndex(quiz.PreWarQuesOptions, o => o.thisOptionIsRight);
			Assert.Equal(question.QOptionInfo[0].Trim(), quiz.PreWarQuesOptions[right].OptionTxt.text.Trim());

			// Option paths are 1-based, so the 0-based index gets + 1.
			TestSupport.Tap("UI Root/PreAnswerPanel/PreWarAnsPanel/Option" + (right + 1) + "/Invoke_ChoiceOption");
			// Wait long enough for the panel to close after the answer.
			Program.Wait(3.5f);
			Assert.False(quiz.PreWarAnsPanel.activeSelf);
			Assert.DoesNotContain("UI Root/PreAnswerPanel", HomeTests.Screen()); // the question and its options close with it
			Assert.NotEqual(-1, MagicBoxManager.m_pIns.MBRunningData.CurActiveMB);

			// Clear the box drawn by the right answer so the -1 check below means the wrong answer
			// drew nothing.
			MagicBoxManager.m_pIns.Reset();
			TestSupport.Tap("UI Root/ItemBeginPanel/Invoke_PrewarAnswer");
			Program.Wait(0.2f);
			// Unused option slots are hidden, so a wrong option must also be active.
			int wrong = Array.FindIndex(quiz.PreWarQuesOptions, o => !o.thisOptionIsRight && o.gameObject.activeSelf);
			TestSupport.Tap("UI Root/PreAnswerPanel/PreWarAnsPanel/Option" + (wrong + 1) + "/Invoke_ChoiceOption");
			Program.Wait(3.5f);
			Assert.Equal(-1, MagicBoxManager.m_pIns.MBRunningData.CurActiveMB);
			Assert.Equal(1, GamePlayerPrefsData.Instance.PreWarAnswerChance);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}
}
