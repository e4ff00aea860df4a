/// <summary>
/// Parses one box definition from a five-column comma record: a BOX_TYPE enum, a name kept
/// verbatim, and the integers BoxUnlockTime, BoxUnlockCost and BoxUnlockPer. An empty enum or
/// number column keeps the field's current value, so a fresh box gets 0 there, while the name
/// column is copied even when empty. A non-integer number throws FormatException. A record with
/// fewer than five columns throws IndexOutOfRangeException partway through, leaving the earlier
/// fields set. ToString returns the five values tab-separated.
/// </summary>
public class TreatureBox : IClassInit<TreatureBox>
{

    private BOX_TYPE _boxTypeID;
    public BOX_TYPE BoxTypeID
    {
        get
        {
            return _boxTypeID;
        }
        set
        {
            _boxTypeID = value;
        }
    }
    private string _boxName;
    public string BoxName
    {
        get
        {
            return _boxName;
        }
        set
        {
            _boxName = value;
        }
    }
    private int _boxUnlockTime;
    public int BoxUnlockTime
    {
        get
        {
            return _boxUnlockTime;
        }
        set
        {
            _boxUnlockTime = value;
        }
    }
    private int _boxUnlockCost;
    public int BoxUnlockCost
    {
        get
        {
            return _boxUnlockCost;
        }
        set
        {
            _boxUnlockCost = value;
        }
    }
    private int _boxUnlockPer;
    public int BoxUnlockPer
    {
        get
        {
            return _boxUnlockPer;
        }
        set
        {
            _boxUnlockPer = value;
        }
    }

    public TreatureBox Init(string _param)
    {
        var strSplit = _param.Split(',');
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _boxTypeID = strSplit[0].Convert2EnumType<BOX_TYPE>();
        }
        _boxName = strSplit[1];
        if (!string.IsNullOrEmpty(strSplit[2]))
        {
            _boxUnlockTime = int.Parse(strSplit[2]);
        }
        if (!string.IsNullOrEmpty(strSplit[3]))
        {
            _boxUnlockCost = int.Parse(strSplit[3]);
        }
        if (!string.IsNullOrEmpty(strSplit[4]))
        {
            _boxUnlockPer = int.Parse(strSplit[4]);
        }
        return this;
    }


	public override string ToString ()
	{
		return BoxTypeID + "\t" + BoxName + "\t" + BoxUnlockTime + "\t" + BoxUnlockCost + "\t" + BoxUnlockPer;
	}
}
