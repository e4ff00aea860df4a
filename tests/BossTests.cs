/*
 * Checks two table-driven boss systems against their loaded rows. The first test reads the
 * chasing-boss config that BossConfig builds. It then calls DropReward with fixed rolls instead of
 * random ones, so each branch of the cumulative draw can be pinned. The second test parses
 * level-boss skill rows through SkillBehaviorFactory into typed parameter objects and turns them
 * back into text with ProvideParamStr.
 */
using System.Collections.Generic;
using Xunit;

// Bosses: the chasing bosses' table (BossConfig, XML/Bosses) with its drop draw, and the level bosses' skills built from their rows.
public class BossTests
{
	[Fact]
	public void BossTableGivesEachBossItsStagesAndTheDropIsDrawnByCumulativeChance()
	{
		BossConfig bosses = new BossConfig();
		Assert.Equal(50f, bosses.ConfigInfoMap[ConfigBossType.B].PropertyMap[BossPropertyType.HP].PeriodValueMap[1]);
		Assert.Equal(BossSkillType.HURT, bosses.ConfigInfoMap[ConfigBossType.C].BSType);
		Assert.Equal(68f, bosses.ConfigInfoMap[ConfigBossType.A].ExConditionInfo.ExRewardConditionLst[2]);

		// Death reward of the first boss: 30% BigBigBigCoin (300 at 60%, else 500), then 70% BigBigCoin 200.
		Assert.Equal(new KeyValuePair<DetailRewardType, int>(DetailRewardType.BigBigBigCoin, 300), bosses.DropReward(ConfigBossType.A, RewardType.DeathReward, 10, 59));
		Assert.Equal(new KeyValuePair<DetailRewardType, int>(DetailRewardType.BigBigBigCoin, 500), bosses.DropReward(ConfigBossType.A, RewardType.DeathReward, 10, 70));
		// Roll 50 is past the first 30 and lands in the 70 that follow, so the second reward row
		// is chosen.
		Assert.Equal(new KeyValuePair<DetailRewardType, int>(DetailRewardType.BigBigCoin, 200), bosses.DropReward(ConfigBossType.A, RewardType.DeathReward, 50, 10));
		// Roll 100 lies past the cumulative total of 100, so no row matches and the key is None.
		Assert.Equal(DetailRewardType.None, bosses.DropReward(ConfigBossType.A, RewardType.DeathReward, 100, 10).Key);
	}

	[Fact]
	public void SkillParametersAreReadFromTheSkillRowsWithDefaultsForMissingFieldsAndWrittenBackTheSameWay()
	{
		string turnRow = DataManager.LevelBossSkillDatas[1].SkillBehaviorParam;
		var turn = (SkillBehaviorTurnParam)SkillBehaviorFactory.CreateSkillBehaviorParam(SkillBehaviorType.SkillBehaviorTurn, turnRow);
		Assert.Equal(SkillTurnType.Randomm, turn.SkillTurnType);
		Assert.Equal(0.3f, turn.TurnTime);

		// A row holding only the turn type leaves every other field at its default.
		var middle = (SkillBehaviorTurnParam)SkillBehaviorFactory.CreateSkillBehaviorParam(SkillBehaviorType.SkillBehaviorTurn, "1");
		Assert.Equal(SkillTurnType.Milddle, middle.SkillTurnType);
		Assert.Equal(0.2f, middle.TurnTime);
		Assert.Equal(3f, middle.TurnJumpSpeed);
		// ProvideParamStr rebuilds Param in field order and writes defaults too, so the one-field
		// row comes back with four fields.
		middle.ProvideParamStr();
		Assert.Equal("1;0.2;3;0", middle.Param);

		string bombRow = DataManager.LevelBossSkillDatas[10001].SkillBehaviorParam;
		var bombs = (SkillBehaviorSummonParam)SkillBehaviorFactory.CreateSkillBehaviorParam(SkillBehaviorType.SkillBehaviorSummon, bombRow);
		Assert.Equal(ObstacleType.Bomb1_56, bombs.ObstacleType);
		Assert.Equal(SummonAppearType.AppearPosType, bombs.SummonAppearType);
		Assert.Equal(SummonType.SummonObstacle, bombs.SummonType);
		bombs.ProvideParamStr();
		// A full row written back must match its source text exactly.
		Assert.Equal(bombRow, bombs.Param);
	}
}
