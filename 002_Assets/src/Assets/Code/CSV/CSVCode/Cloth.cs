/// <summary>
/// Holds one row of a twelve-column clothing table that Init fills by position from a
/// comma-separated line. The four text cells (name, description, ClothStart and GetCondition) are
/// copied verbatim. Three cells go through the Convert2EnumType string extension into ChipType,
/// CURRENCY_TYPE and PANEL_NAME, and five are parsed with int.Parse. Each of those eight typed
/// cells is written only when non-empty, so a blank keeps the field's default. The line needs at
/// least twelve cells, or indexing throws IndexOutOfRangeException. ToString emits the same twelve
/// values tab-separated in column order.
/// </summary>
public class Cloth : IClassInit<Cloth>
{
    private ChipType _clothType;

    private string _clothName;

    private string _clothDesc;

    private string _clothStart;

    private int _roleTypeName;

    private int _suitIndex;

    private string _getCondition;

    private CURRENCY_TYPE _priceType;

    private int _priceValue;

    private PANEL_NAME _intoPanel;

    private int _levelID;

    private int _ticketType;

    public ChipType ClothType
    {
        set { _clothType = value; }
        get { return _clothType; }
    }

    public string ClothName
    {
        set { _clothName = value; }
        get { return _clothName; }
    }

    public string ClothDesc
    {
        set { _clothDesc = value; }
        get { return _clothDesc; }
    }

    public string ClothStart
    {
        set { _clothStart = value; }
        get { return _clothStart; }
    }

    public int RoleTypeName
    {
        set { _roleTypeName = value; }
        get { return _roleTypeName; }
    }

    public int SuitIndex
    {
        set { _suitIndex = value; }
        get { return _suitIndex; }
    }

    public string GetCondition
    {
        set { _getCondition = value; }
        get { return _getCondition; }
    }

    public CURRENCY_TYPE PriceType
    {
        set { _priceType = value; }
        get { return _priceType; }
    }

    public int PriceValue
    {
        set { _priceValue = value; }
        get { return _priceValue; }
    }

    public PANEL_NAME IntoPanel
    {
        set { _intoPanel = value; }
        get { return _intoPanel; }
    }

    public int LevelID
    {
        set { _levelID = value; }
        get { return _levelID; }
    }

    public int TicketType
    {
        set { _ticketType = value; }
        get { return _ticketType; }
    }

    public Cloth Init(string _param)
    {
        var splits = _param.Split(',');
        if (!string.IsNullOrEmpty(splits[0]))
            _clothType = splits[0].Convert2EnumType<ChipType>();
        _clothName = splits[1];
        _clothDesc = splits[2];
        _clothStart = splits[3];
        if (!string.IsNullOrEmpty(splits[4]))
            _roleTypeName = int.Parse(splits[4]);
        if (!string.IsNullOrEmpty(splits[5]))
            _suitIndex = int.Parse(splits[5]);
        _getCondition = splits[6];
        if (!string.IsNullOrEmpty(splits[7]))
            _priceType = splits[7].Convert2EnumType<CURRENCY_TYPE>();
        if (!string.IsNullOrEmpty(splits[8]))
            _priceValue = int.Parse(splits[8]);
        if (!string.IsNullOrEmpty(splits[9]))
            _intoPanel = splits[9].Convert2EnumType<PANEL_NAME>();
        if (!string.IsNullOrEmpty(splits[10]))
            _levelID = int.Parse(splits[10]);
        if (!string.IsNullOrEmpty(splits[11]))
            _ticketType = int.Parse(splits[11]);

        return this;
    }

    public override string ToString()
    {
        return ClothType + "\t" + ClothName + "\t" + ClothDesc + "\t" + ClothStart + "\t" + RoleTypeName + "\t" + SuitIndex + "\t" + GetCondition + "\t" + PriceType + "\t" + PriceValue + "\t" + IntoPanel + "\t" + LevelID + "\t" + TicketType;
    }
}
