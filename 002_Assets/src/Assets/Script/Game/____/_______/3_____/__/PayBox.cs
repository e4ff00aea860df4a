// 限时宝箱 CSV/PayBox：BoxTypeID,BoxNameShow,BoxGemPrice
public class PayBox : IClassInit<PayBox>
{
    public BOX_TYPE BoxTypeID { get; private set; }
    public string BoxNameShow { get; private set; }
    public int BoxGemPrice { get; private set; }

    public PayBox Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (!string.IsNullOrEmpty(_strList[0])) BoxTypeID = _strList[0].Convert2EnumType<BOX_TYPE>();
        // Unlike the other fields, the name is copied even when empty; the line needs at least
        // three comma-separated fields.
        BoxNameShow = _strList[1];
        if (!string.IsNullOrEmpty(_strList[2])) BoxGemPrice = int.Parse(_strList[2]);
        return this;
    }
}
