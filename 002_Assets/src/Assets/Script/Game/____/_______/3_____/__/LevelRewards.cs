// 关卡宝箱表 CSV/LevelRewards：LevelID,Star,FirstPass,Index,BoxType
public class LevelRewards : IClassInit<LevelRewards>
{
    public int LevelID { get; private set; }
    public int Star { get; private set; }
    public int FirstPass { get; private set; }
    public int Index { get; private set; }
    public BOX_TYPE BoxType { get; private set; }

    /// <summary>
    /// Splits one CSV line on commas and needs at least five fields. An empty field leaves its
    /// property at the default, and a non-integer number makes int.Parse throw. "12,3,1,2," sets
    /// LevelID 12, Star 3, FirstPass 1 and Index 2, and leaves BoxType unset.
    /// </summary>
    public LevelRewards Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (!string.IsNullOrEmpty(_strList[0])) LevelID = int.Parse(_strList[0]);
        if (!string.IsNullOrEmpty(_strList[1])) Star = int.Parse(_strList[1]);
        if (!string.IsNullOrEmpty(_strList[2])) FirstPass = int.Parse(_strList[2]);
        if (!string.IsNullOrEmpty(_strList[3])) Index = int.Parse(_strList[3]);
        if (!string.IsNullOrEmpty(_strList[4])) BoxType = _strList[4].Convert2EnumType<BOX_TYPE>();
        return this;
    }
}
