/// <summary>
/// Parses one comma record of three columns into a study item enum, a buff enum and a float buff
/// value; the two enum columns go through Convert2EnumType. An empty column keeps the current
/// value. The float is read with the invariant culture, so "0.25" parses the same on every locale.
/// Init returns this for chaining, and ToString joins the three values with tabs.
/// </summary>
public class StudyItems : IClassInit<StudyItems>
{

    private StudyItemType _SIType;
    public StudyItemType SIType
    {
        get
        {
            return _SIType;
        }
        set
        {
            _SIType = value;
        }
    }
    private BuffType _BType;
    public BuffType BType
    {
        get
        {
            return _BType;
        }
        set
        {
            _BType = value;
        }
    }
    private float _BValue;
    public float BValue
    {
        get
        {
            return _BValue;
        }
        set
        {
            _BValue = value;
        }
    }

    public StudyItems Init(string _param)
    {
        var strSplit = _param.Split(',');
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _SIType = strSplit[0].Convert2EnumType<StudyItemType>();
        }
        if (!string.IsNullOrEmpty(strSplit[1]))
        {
            _BType = strSplit[1].Convert2EnumType<BuffType>();
        }
        if (!string.IsNullOrEmpty(strSplit[2]))
        {
            _BValue = float.Parse(strSplit[2], System.Globalization.CultureInfo.InvariantCulture);
        }
        return this;
    }


	public override string ToString ()
	{
		return SIType + "\t" + BType + "\t" + BValue;
	}
}
