// 限时宝箱内容权重 CSV/PayBoxRewards：Index,BoxType,BoxPro
public class PayBoxRewards : IClassInit<PayBoxRewards>
{
    public int Index { get; private set; }
    public BOX_TYPE BoxType { get; private set; }
    public int BoxPro { get; private set; }

    /// <summary>
    /// Needs at least three comma-separated fields. Empty ones keep their defaults, and a
    /// non-integer Index or BoxPro makes int.Parse throw.
    /// </summary>
    public PayBoxRewards Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (!string.IsNullOrEmpty(_strList[0])) Index = int.Parse(_strList[0]);
        if (!string.IsNullOrEmpty(_strList[1])) BoxType = _strList[1].Convert2EnumType<BOX_TYPE>();
        if (!string.IsNullOrEmpty(_strList[2])) BoxPro = int.Parse(_strList[2]);
        return this;
    }
}
