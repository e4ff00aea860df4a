/// <summary>
/// Maps a role type name and a suit index to a texture path, read from a three-column comma record.
/// Both strings are stored exactly as given, so an empty column yields an empty string rather than
/// null, while an empty index column keeps 0. Neither the name nor the path can contain a comma,
/// since Init splits on them.
/// </summary>
public class SuitResourcePath : IClassInit<SuitResourcePath>
{

    private string _roleTypeName;
    public string RoleTypeName
    {
        get
        {
            return _roleTypeName;
        }
        set
        {
            _roleTypeName = value;
        }
    }
    private int _suitIndex;
    public int SuitIndex
    {
        get
        {
            return _suitIndex;
        }
        set
        {
            _suitIndex = value;
        }
    }
    private string _texPath;
    public string TexPath
    {
        get
        {
            return _texPath;
        }
        set
        {
            _texPath = value;
        }
    }

    public SuitResourcePath Init(string _param)
    {
        var strSplit = _param.Split(',');
        _roleTypeName = strSplit[0];
        if (!string.IsNullOrEmpty(strSplit[1]))
        {
            _suitIndex = int.Parse(strSplit[1]);
        }
        _texPath = strSplit[2];
        return this;
    }


	public override string ToString ()
	{
		return RoleTypeName + "\t" + SuitIndex + "\t" + TexPath;
	}
}
