using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static P3Play;

// The chasing boss's head-up display, and the chest monsters' table.
public class BossHudTests
{
	[Fact]
	public void TheBossHudCountsTheMetresThenShowsTheBattleAndTheBossNameAndClampsTheHpBar()
	{
		Start();
		try
		{
			BossViewLogic hud = BossViewLogic.m_pIns;
			hud.OnDistanceChange(60f);
			Assert.Equal("60", hud.DistanceTxt.text);
			Assert.False(hud.BeInBattleObj.activeSelf);
			hud.OnDistanceChange(0f);
			Assert.Equal("", hud.DistanceTxt.text);
			Assert.True(hud.BeInBattleObj.activeSelf);
			Program.Wait(0.6f);
			Assert.Equal(1f, hud.BossNameLst[BossLogicManager.m_pIns.Index].alpha);
			Assert.Equal(1f, hud.BossShowTip.alpha);

			hud.ShowHP(0.5f, 4f);
			Assert.True(hud.HPSprite.transform.parent.gameObject.activeSelf);
			Assert.Equal(2.5f, hud.HPSprite.transform.parent.localScale.x);
			hud.ShowHP(0f, 1f);
			Assert.False(hud.HPSprite.transform.parent.gameObject.activeSelf);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ChestMonsterRowsGiveTheirTargetsRangesRunAwayCoinsAndDeathPrize()
	{
		ChestMonsterInfo fruit = new ChestMonsterConfig().ChestMonsterInfoMap[2];
		Assert.Equal(30, fruit.HP);
		Assert.Equal(new[] { StudyItemType.APPLE_RED, StudyItemType.BANARA }, fruit.DestCollectType);
		Assert.Equal(new KeyValuePair<int, int>(150, 400), fruit.RangeDis2Show);
		Assert.Equal(6, fruit.DropCoinsNumWhenStartRun);
		Assert.Equal(10, fruit.EachCoinValue);
		Assert.Equal(new[] { 3f }, fruit.RazzTimeLst);
		Assert.Equal(new KeyValuePair<StudyItemType, int>(StudyItemType.Coin, 100), fruit.DeadDropReward);
	}
}
