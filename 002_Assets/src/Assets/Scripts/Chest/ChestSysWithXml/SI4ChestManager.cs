// 宝箱怪吃到拾取物时的Buff：金币数 / 分数(同 PKSI4NPCManager)
public class SI4ChestManager
{
    /// <summary>
    /// Set once by the constructor; every buff is applied to this monster's CurStatisticsInfo.
    /// </summary>
    private ChestMonsterLogic chestMonster;

    public SI4ChestManager(ChestMonsterLogic _chestMonster)
    {
        chestMonster = _chestMonster;
    }

    /// <summary>
    /// Adds BValue, truncated to int (2.9 becomes 2), to the monster's gold or score; any other
    /// buff type is ignored.
    /// </summary>
    public void GiveChestMonsterBuff(StudyItems _buffInfo)
    {
        if (_buffInfo.BType == BuffType.COIN_NUM)
        {
            chestMonster.CurStatisticsInfo.Gold += (int)_buffInfo.BValue;
        }
        else if (_buffInfo.BType == BuffType.SCORE_NUM)
        {
            chestMonster.CurStatisticsInfo.Score += (int)_buffInfo.BValue;
        }
    }
}
