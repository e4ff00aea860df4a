/// <summary>
/// Parses a two-column line. The first cell is kept as the string ClothStart. The second is parsed
/// as UpdateLevel with int.Parse unless it is empty, which leaves it 0 on a new instance. ToString
/// joins both values with a tab.
/// </summary>
public class ClothStarLevel : IClassInit<ClothStarLevel>
{
    private string _clothStart;

    private int _updateLevel;

    public string ClothStart
    {
        set { _clothStart = value; }
        get { return _clothStart; }
    }

    public int UpdateLevel
    {
        set { _updateLevel = value; }
        get { return _updateLevel; }
    }

    public ClothStarLevel Init(string _param)
    {
        var splits = _param.Split(',');
        _clothStart = splits[0];
        if (!string.IsNullOrEmpty(splits[1]))
            _updateLevel = int.Parse(splits[1]);

        return this;
    }

    public override string ToString()
    {
        return ClothStart + "\t" + UpdateLevel;
    }
}
