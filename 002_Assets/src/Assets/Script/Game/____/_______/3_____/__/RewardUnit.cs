// 宝箱奖励单元 CSV/LevelRewards_RewardUnit、CSV/DailyBox_RewardUnit、CSV/PayBoxRewards_RewardUnit：Index,RewardID1,Min1,Max1
public class RewardUnit : IClassInit<RewardUnit>
{
    public int Index { get; private set; }
    public ChipType RewardID1 { get; private set; }
    public int Min1 { get; private set; }
    public int Max1 { get; private set; }

    /// <summary>
    /// Needs four comma-separated fields. Empty ones keep their defaults, so "5,,," sets only Index
    /// to 5, and a non-integer number makes int.Parse throw.
    /// </summary>
    public RewardUnit Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (!string.IsNullOrEmpty(_strList[0])) Index = int.Parse(_strList[0]);
        if (!string.IsNullOrEmpty(_strList[1])) RewardID1 = _strList[1].Convert2EnumType<ChipType>();
        if (!string.IsNullOrEmpty(_strList[2])) Min1 = int.Parse(_strList[2]);
        if (!string.IsNullOrEmpty(_strList[3])) Max1 = int.Parse(_strList[3]);
        return this;
    }
}
