/// <summary>
/// Holds a ChipType followed by sixteen PendentInfo strings, filled by Init from a comma-separated
/// line of at least seventeen cells; a shorter line throws IndexOutOfRangeException. Cell 0 is
/// converted with the Convert2EnumType string extension only when non-empty. Cells 1 to 16 are
/// copied verbatim into PendentInfo1 to PendentInfo16, so a blank cell becomes an empty string, not
/// null. Each property only reads or writes its field. ToString joins all seventeen values with
/// tabs in column order.
/// </summary>
public class ClothPendentInfo : IClassInit<ClothPendentInfo>
{
    private ChipType _clothType;

    private string _pendentInfo1;

    private string _pendentInfo2;

    private string _pendentInfo3;

    private string _pendentInfo4;

    private string _pendentInfo5;

    private string _pendentInfo6;

    private string _pendentInfo7;

    private string _pendentInfo8;

    private string _pendentInfo9;

    private string _pendentInfo10;

    private string _pendentInfo11;

    private string _pendentInfo12;

    private string _pendentInfo13;

    private string _pendentInfo14;

    private string _pendentInfo15;

    private string _pendentInfo16;

    public ChipType ClothType
    {
        set { _clothType = value; }
        get { return _clothType; }
    }

    public string PendentInfo1
    {
        set { _pendentInfo1 = value; }
        get { return _pendentInfo1; }
    }

    public string PendentInfo2
    {
        set { _pendentInfo2 = value; }
        get { return _pendentInfo2; }
    }

    public string PendentInfo3
    {
        set { _pendentInfo3 = value; }
        get { return _pendentInfo3; }
    }

    public string PendentInfo4
    {
        set { _pendentInfo4 = value; }
        get { return _pendentInfo4; }
    }

    public string PendentInfo5
    {
        set { _pendentInfo5 = value; }
        get { return _pendentInfo5; }
    }

    public string PendentInfo6
    {
        set { _pendentInfo6 = value; }
        get { return _pendentInfo6; }
    }

    public string PendentInfo7
    {
        set { _pendentInfo7 = value; }
        get { return _pendentInfo7; }
    }

    public string PendentInfo8
    {
        set { _pendentInfo8 = value; }
        get { return _pendentInfo8; }
    }

    public string PendentInfo9
    {
        set { _pendentInfo9 = value; }
        get { return _pendentInfo9; }
    }

    public string PendentInfo10
    {
        set { _pendentInfo10 = value; }
        get { return _pendentInfo10; }
    }

    public string PendentInfo11
    {
        set { _pendentInfo11 = value; }
        get { return _pendentInfo11; }
    }

    public string PendentInfo12
    {
        set { _pendentInfo12 = value; }
        get { return _pendentInfo12; }
    }

    public string PendentInfo13
    {
        set { _pendentInfo13 = value; }
        get { return _pendentInfo13; }
    }

    public string PendentInfo14
    {
        set { _pendentInfo14 = value; }
        get { return _pendentInfo14; }
    }

    public string PendentInfo15
    {
        set { _pendentInfo15 = value; }
        get { return _pendentInfo15; }
    }

    public string PendentInfo16
    {
        set { _pendentInfo16 = value; }
        get { return _pendentInfo16; }
    }

    public ClothPendentInfo Init(string _param)
    {
        var splits = _param.Split(',');
        if (!string.IsNullOrEmpty(splits[0]))
            _clothType = splits[0].Convert2EnumType<ChipType>();
        _pendentInfo1 = splits[1];
        _pendentInfo2 = splits[2];
        _pendentInfo3 = splits[3];
        _pendentInfo4 = splits[4];
        _pendentInfo5 = splits[5];
        _pendentInfo6 = splits[6];
        _pendentInfo7 = splits[7];
        _pendentInfo8 = splits[8];
        _pendentInfo9 = splits[9];
        _pendentInfo10 = splits[10];
        _pendentInfo11 = splits[11];
        _pendentInfo12 = splits[12];
        _pendentInfo13 = splits[13];
        _pendentInfo14 = splits[14];
        _pendentInfo15 = splits[15];
        _pendentInfo16 = splits[16];

        return this;
    }

    public override string ToString()
    {
        return ClothType + "\t" + PendentInfo1 + "\t" + PendentInfo2 + "\t" + PendentInfo3 + "\t" + PendentInfo4 + "\t" + PendentInfo5 + "\t" + PendentInfo6 + "\t" + PendentInfo7 + "\t" + PendentInfo8 + "\t" + PendentInfo9 + "\t" + PendentInfo10 + "\t" + PendentInfo11 + "\t" + PendentInfo12 + "\t" + PendentInfo13 + "\t" + PendentInfo14 + "\t" + PendentInfo15 + "\t" + PendentInfo16;
    }
}
