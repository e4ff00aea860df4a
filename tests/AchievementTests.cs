/*
 * Two separate checks. The first boots a returning player, then pushes one achievement's progress
 * past its target and claims it through the reward pop-up. It then reads the saved state into a
 * fresh manager. The second wires a recording kernel under TDCollect and CollectManager, and
 * compares the exact event strings that game calls produce.
 */
using System;
using System.Collections.Generic;
using Xunit;

// Achievements (AchieveManager, AchieveItem saved as JSON) and the analytics facade (CollectManager through TDCollect to the collect kernel).
public class AchievementTests
{
	[Fact]
	public void AnAchievementArrivesOnceAtItsTargetPaysOnlyOnConfirmAndStaysDoneAfterARestart()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			AchieveManager achievements = Singleton<AchieveManager>.Instance;
			int arrived = 0;
			achievements.OnAchieveAcross += (_stage, _item) => arrived++;
			// 答题答对5道题目: 5 gems.
			achievements.Update(AchieveType.Achieve_Anser_Correct, 0, 3);
			achievements.Update(AchieveType.Achieve_Anser_Correct, 0, 5);
			achievements.Update(AchieveType.Achieve_Anser_Correct, 0, 6);
			Assert.Equal(1, arrived);

			int gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			var paid = new List<ChipType>();
			// The payout callback stays empty until the pop-up is confirmed; confirming pays one
			// Gem chip, 5 gems.
			achievements.ReceiveRewards(AchieveType.Achieve_Anser_Correct, 0, paid.Add);
			Program.Wait(0.2f);
			Assert.Empty(paid);
			TestSupport.Tap("UI Root/PopPackage/panReceiveReward(Clone)/_btnConfirm");
			Program.Wait(0.2f);
			Assert.Equal(ChipType.Gem, Assert.Single(paid));
			Assert.Equal(gems + 5, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

			// A second manager from NextStart, initialised from the config, still sees the item
			// complete and the stage at 1, so the claim was saved and not only held in memory.
			AchieveManager next = TestSupport.NextStart<AchieveManager>();
			next.Init(Singleton<CookConfigDataManager>.Instance);
			Assert.True(next.GetItemByType(AchieveType.Achieve_Anser_Correct, 0).Complete);
			Assert.Equal(1, next.CurStage);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	class Kernel : ICollectKernel
	{
		public readonly List<string> Events = new List<string>();
		public string DeviceID { get { return "test"; } }
		/// <summary>
		/// Each event is recorded as its id, a colon, then the attribute values joined by commas,
		/// so an event with no attributes ends in a bare colon.
		/// </summary>
		public void OnEvent(string _eventId, Dictionary<string, string> _attributes) { Events.Add(_eventId + ":" + string.Join(",", _attributes.Values)); }
	}

	[Fact]
	public void GameEventsReachTheAnalyticsWithTheirRoomAndGuideNames()
	{
		TestSupport.FreshGame();
		var kernel = new Kernel();
		var td = new TDCollect();
		td.Init(kernel);
		CollectManager collect = TestSupport.NextStart<CollectManager>();
		collect.Init(td);
		collect.PKStart(1);
		collect.PKChampion(3);
		collect.PKStart(7);
		collect.GuideFinish(2);
		collect.QuestionDone(false);
		collect.BoxOpen(BOX_TYPE.WOOD);
		collect.VipDisplay(5);
		// Room numbers 1, 3 and 7 arrive as their room names; guide step 2 becomes the event id
		// Guide2Finish with no attributes.
		Assert.Equal(new[] { "PKStart:初级厨艺赛", "PKChampion:高级大师赛", "PKStart:顶级厨神赛", "Guide2Finish:", "QuestionDone:Wrong", "BoxOpen:木头宝箱", "VipDisplay:钻石" }, kernel.Events);
	}
}
