/*
 * Plays the daily quiz by tapping its panel and also covers the parent-child reward slot, using
 * the Start, Tap, Screen and Errors members of P3Play. Quiz rounds wait for a new question label
 * and for every option object to be active before tapping, because options appear only after each
 * question's intro. Taps go to option paths built from the ThisOption value of the chosen option.
 * Every test ends with Program.Stop in finally, so the next one boots a new game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static P3Play;

// The daily quiz (a chance is spent, five timed questions, coins for right answers, a box for three or more, a gem for all five)
// and the parent-child reward slot.
public class MiniGameTests
{
	[Fact]
	public void AFullRoundOfTheDailyQuizSpendsAChanceAndPaysCoinsABoxAndAGem()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_QuestionButton");
			Assert.Equal(PANEL_NAME.QUESTION_PANEL, UILogic.m_pIns.CurPanelName);
			QuestionPanelLogic quiz = QuestionPanelLogic.m_pIns;
			// Chances, gold and gems are read before starting, so the asserts below compare
			// changes rather than absolute values.
			int chances = GamePlayerPrefsData.Instance.TodayAnswerChance;
			int gold = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
			int gems = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			Tap("UI Root/QuestionPanel/QuestionThreeState1/Invoke_StartAnswerBtn");
			Assert.Equal(chances - 1, GamePlayerPrefsData.Instance.TodayAnswerChance);
			// The remaining-chance label shows seven less than the stored count, so after one
			// chance is spent it reads chances minus 8.
			Assert.Equal((chances - 1 - 7).ToString(), quiz.RemainChance.text);

			for (int q = 1; q <= 5; q++)
			{
				string label = quiz.QuestionLabel.text;
				// Waits up to 8 s, in 0.1 s steps, until the label differs from the previous
				// question and all option objects are active.
				for (int i = 0; i < 80 && (quiz.QuestionLabel.text == label || !quiz.OptionsObj.All(o => o.activeSelf)); i++) Program.Wait(0.1f);
				// Exactly one option is marked right; Single would throw if none or several were.
				QuesOptionsLogic right = quiz.QuestionOption.Single(o => o.thisOptionIsRight);
				Tap("UI Root/QuestionPanel/QuestionThreeState2/AnswerTwoState2/Option" + (int)right.ThisOption + "/Invoke_ChoiceOption");
			}
			for (int i = 0; i < 50 && quiz.FinishIntroduce.text.Length == 0; i++) Program.Wait(0.1f);
			Assert.Equal("恭喜您答对5题", quiz.FinishIntroduce.text);
			// Five right answers pay 390 coins in total; gold and gems are checked with >= because
			// the box shown afterwards can add coins or a gem as well.
			Assert.Equal("390", quiz.TotalCoinTxt.text);
			Assert.True((int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue >= gold + 390);
			Assert.True((int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue >= gems + 1);
			Assert.True(quiz.ItemBoxAnim.activeSelf);
		}
		finally { Program.Stop(); }
	}

	// While the next question is being brought in, the last one's right option is gone: a tap on it counts no answer.
	[Fact]
	public void AnOptionTappedBeforeTheNextQuestionShowsCountsNothing()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_QuestionButton");
			QuestionPanelLogic quiz = QuestionPanelLogic.m_pIns;
			Tap("UI Root/QuestionPanel/QuestionThreeState1/Invoke_StartAnswerBtn");
			for (int q = 1; q <= 5; q++)
			{
				string label = quiz.QuestionLabel.text;
				for (int i = 0; i < 80 && (quiz.QuestionLabel.text == label || !quiz.OptionsObj.All(o => o.activeInHierarchy)); i++) Program.Wait(0.1f);
				// The right option is picked only for the first question and a wrong one for the
				// rest, so the round ends with exactly one right answer.
				QuesOptionsLogic option = quiz.QuestionOption.First(o => o.thisOptionIsRight == (q == 1));
				Tap("UI Root/QuestionPanel/QuestionThreeState2/AnswerTwoState2/Option" + (int)option.ThisOption + "/Invoke_ChoiceOption");
				if (q > 1) continue;
				// By this point the old option object is inactive, so the console tap below
				// reports no active object instead of counting a second answer.
				Program.Wait(3.2f); // the right answer is shown, then the second question's intro begins
				var o2 = new StringWriter();
				// Program.Command is used here so its reply text can be checked through the
				// writer.
				Program.Command("tap UI Root/QuestionPanel/QuestionThreeState2/AnswerTwoState2/Option" + (int)option.ThisOption + "/Invoke_ChoiceOption", o2);
				Assert.Contains("no active object", o2.ToString());
			}
			for (int i = 0; i < 50 && quiz.FinishIntroduce.text.Length == 0; i++) Program.Wait(0.1f);
			Assert.Equal("恭喜您答对1题", quiz.FinishIntroduce.text);
		}
		finally { Program.Stop(); }
	}

	// The quiz box holds the chips of the heroes (壮壮, 小美) that the player still lacks; six draws, then two, cannot unlock one before its box is picked (40 and 50 chips).
	[Fact]
	public void TheQuizBoxGivesTheChipsOfTheHeroesThePlayerStillLacks()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_QuestionButton");
			QuestionPanelLogic quiz = QuestionPanelLogic.m_pIns;
			var drawn = new System.Collections.Generic.HashSet<string>();
			// Six draws are made while neither hero is owned; the names must stay within the two
			// chip kinds and coins, and at least one chip must appear.
			for (int i = 0; i < 6; i++) { quiz.GetBoxItem(); drawn.Add(quiz.addRandomItemName.text); }
			Assert.Subset(new System.Collections.Generic.HashSet<string> { "壮壮碎片", "小美碎片", "金币" }, drawn);
			Assert.True(drawn.Contains("壮壮碎片") || drawn.Contains("小美碎片"));

			// Making the first chip's hero active takes its chip out of the draws; gems may now
			// appear next to the other chip and coins.
			GameRunningData.m_pIns.LoadedHeroInfoMap[QuestionPanelLogic.RoleChipType1].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
			drawn.Clear();
			for (int i = 0; i < 2; i++) { quiz.GetBoxItem(); drawn.Add(quiz.addRandomItemName.text); }
			Assert.Subset(new System.Collections.Generic.HashSet<string> { "小美碎片", "金币", "宝石" }, drawn);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheChildsRewardSlotListsTheChildsRewardsSpinsAndShowsTheDrawnOne()
	{
		Start();
		try
		{
			UILogic.m_pIns.GetQZLotteryPanel().SetActive(true);
			QZSlotManager slot = QZSlotManager.m_pIns;
			// The panel is switched on and the scroll started directly; after that the prompt and
			// the first reward label must be shown before the start tap.
			slot.StartScroll(true);
			Assert.Equal("请宝贝抽奖", slot.LotteryResultDesc.text);
			Assert.Equal("★爸爸妈妈帮宝贝买1个玩具★", slot.rewardListLab[0].text);
			Tap("UI Root/QZLotteryPanel/StartBtn");
			Assert.Equal("正在抽奖", slot.LotteryResultDesc.text);
			// Polls up to 10 s for the slot to finish and hand over to the QinZi panel, whose
			// result text must equal the drawn reward, which must be one of the listed rewards.
			for (int i = 0; i < 100 && UILogic.m_pIns.CurPanelName != PANEL_NAME.QINZI_PANEL; i++) Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(slot.GetResult(), QinZiPanelLogic.m_pIns.LottoryResultTxt.text);
			Assert.Contains(slot.GetResult(), slot.rewardListLab.Select(l => l.text));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheQuizPanelsCoinButtonAsksToLeaveThenOpensTheCoinShop()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_QuestionButton");
			// The add-coin button first asks through the shared pop-up whether to leave the quiz;
			// confirming opens the powerups panel with the gold tab shown and the candy tab
			// hidden.
			Tap("UI Root/QuestionPanel/Invoke_AddCoin");
			Assert.Contains("是否退出智力问答？", Screen());
			Tap("UI Root/PopPackage/panPopUpBox(Clone)/_btnConfirm");
			Assert.Equal(PANEL_NAME.POWERUPS_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(PowerupsPanelLogic.m_pIns.OptionItems[(int)OptionItem.Gold].activeSelf);
			Assert.False(PowerupsPanelLogic.m_pIns.OptionItems[(int)OptionItem.Candy].activeSelf);
		}
		finally { Program.Stop(); }
	}
}
