/// <summary>
/// Parses a three-column comma record into an index, a ChipType item and an item count. Empty
/// columns keep the current values, so a fresh entry gets 0 and the enum's zero value. A
/// non-integer count throws FormatException, and a short record throws IndexOutOfRangeException.
/// Init returns this for chaining, and ToString joins the three values with tabs.
/// </summary>
public class VipItems : IClassInit<VipItems>
{

    private int _index;
    public int Index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }
    private ChipType _itemType;
    public ChipType ItemType
    {
        get
        {
            return _itemType;
        }
        set
        {
            _itemType = value;
        }
    }
    private int _itemCount;
    public int ItemCount
    {
        get
        {
            return _itemCount;
        }
        set
        {
            _itemCount = value;
        }
    }

    public VipItems Init(string _param)
    {
        var strSplit = _param.Split(',');
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _index = int.Parse(strSplit[0]);
        }
        if (!string.IsNullOrEmpty(strSplit[1]))
        {
            _itemType = strSplit[1].Convert2EnumType<ChipType>();
        }
        if (!string.IsNullOrEmpty(strSplit[2]))
        {
            _itemCount = int.Parse(strSplit[2]);
        }
        return this;
    }


	public override string ToString ()
	{
		return Index + "\t" + ItemType + "\t" + ItemCount;
	}
}
