/*
 * Exercises the box data layer without the UI. Each new BoxRunningInfo reads the saved slots, so a
 * second instance shows what a first one wrote. A chest is put into a slot, timed, unlocked and
 * recycled, and each step is checked through fresh instances. Box contents are drawn many times to
 * bound random ranges and chance rows. The XML boxes are driven with fixed rolls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Treasure boxes: level chest slots and their unlock timers, what a box holds, the old weighted XML boxes.
public class BoxTests
{
	[Fact]
	public void ALevelChestIsSavedInItsSlotTimedRestoredAtTheNextStartAndFreedWhenOpened()
	{
		TestSupport.FreshGame();
		BoxRunningInfo slots = new BoxRunningInfo();
		LevelRewards reward = Singleton<BoxContentManager>.Instance.GetLevelBox(1, 3, 1);
		// GetOneBoxData hands out a BoxData, which Init binds to slot BOX_INDEX_2 and fills from
		// the reward.
		BoxData box = slots.GetOneBoxData().Init(slots, BOX_INDEX_TYPE.BOX_INDEX_2, reward.BoxType, reward);
		Assert.Equal(BOX_TYPE.JEWEL, box.CurBoxType);
		Assert.Equal(BOX_STATE_TYPE.LOCK, box.CurState);
		Assert.InRange(box.BoxContentMap[ChipType.Coin], 300, 500);
		Assert.Equal("300~500", box.RewardsRangeMap[ChipType.Coin]);
		// The box went to BOX_INDEX_2, so column 0 is still the first free one.
		Assert.Equal(0, slots.GetAFreeColumn());

		DateTime now = new DateTime(2024, 5, 1, 12, 0, 0);
		int minutes = Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(box).BoxUnlockTime;
		box.ClickTick(now, minutes);
		// Unlocking the whole 720 minutes (43200 seconds) costs 120 gems, one gem per 6 minutes.
		Assert.Equal(120, Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetUnlockGemNeed(box, minutes * 60));

		BoxRunningInfo next = new BoxRunningInfo();
		BoxData restored = next.GetOwnBox(BOX_INDEX_TYPE.BOX_INDEX_2);
		Assert.Equal(BOX_STATE_TYPE.TIMING, restored.CurState);
		// EndTime is the start time plus the box's 720 minutes, read back from the saved data.
		Assert.Equal(now.AddMinutes(720), restored.EndTime);
		Assert.Equal(box.BoxContentMap[ChipType.Coin], restored.BoxContentMap[ChipType.Coin]);
		Assert.Equal(1, next.GetTimingBoxNum());
		Assert.Null(next.GetOwnBox(BOX_INDEX_TYPE.BOX_INDEX_1));

		restored.TimeOver();
		// TimeOver saves the UNLOCK state, which another fresh instance reads back.
		Assert.Equal(BOX_STATE_TYPE.UNLOCK, new BoxRunningInfo().GetOwnBox(BOX_INDEX_TYPE.BOX_INDEX_2).CurState);
		restored.RecycleBox();
		Assert.Null(new BoxRunningInfo().GetOwnBox(BOX_INDEX_TYPE.BOX_INDEX_2));
		// The recycled box belonged to next, so next's timing count drops to 0 as well.
		Assert.Equal(0, next.GetTimingBoxNum());
	}

	[Fact]
	public void ABoxDrawsEachRewardWithinItsRangeAndAChanceRowGivesOneOrNothing()
	{
		TestSupport.FreshGame();
		BoxContentManager contents = Singleton<BoxContentManager>.Instance;
		DailyBox free = contents.GetDailyBox(1, BOX_TYPE.FREE);
		int withGem = 0;
		// 200 draws bound the random amounts; the gem row is only a chance, so its number of hits
		// is checked against a wide range.
		for (int i = 0; i < 200; i++)
		{
			IDictionary<ChipType, int> drawn = contents.RndDailyBoxContent(free);
			Assert.InRange(drawn[ChipType.Coin], 100, 200);
			Assert.InRange(drawn[ChipType.FatherChip], 1, 2);
			int gems;
			if (drawn.TryGetValue(ChipType.Gem, out gems))
			{
				Assert.Equal(1, gems);
				withGem++;
			}
		}
		Assert.InRange(withGem, 20, 100);

		var picked = new HashSet<int>();
		// Over 100 draws, GetOnePayBox must pick both 3 and 4 and no other index.
		for (int i = 0; i < 100; i++) picked.Add(contents.GetOnePayBox(BOX_TYPE.JEWEL, 1).Index);
		Assert.Equal(new HashSet<int> { 3, 4 }, picked);
	}

	[Fact]
	public void AnXmlBoxPicksItsRewardAndCountByCumulativeWeights()
	{
		BoxConfig boxes = BoxManager.m_pIns.ConfigInfo;
		// Rolls 0 and 50 give Coin, 51 gives IBPlane and 81 gives Gem; for Coin, a count roll of
		// 60 gives 1000 and 61 gives 2000.
		Assert.Equal(new KeyValuePair<ChipType, int>(ChipType.Coin, 1000), boxes.RndBox(BoxType.D, 50, 60));
		Assert.Equal(new KeyValuePair<ChipType, int>(ChipType.Coin, 2000), boxes.RndBox(BoxType.D, 0, 61));
		Assert.Equal(new KeyValuePair<ChipType, int>(ChipType.IBPlane, 2), boxes.RndBox(BoxType.D, 51, 99));
		Assert.Equal(ChipType.Gem, boxes.RndBox(BoxType.D, 81, 0).Key);
		Assert.Equal("累计签到3天", boxes.ConfigInfoMap[BoxType.D].Desc);
	}
}

