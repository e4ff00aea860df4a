/// <summary>
/// Describes one tutorial dialog entry, parsed from a six-column comma record: an index, the
/// speaking Role, an integer side flag, the text, a vertical position and a sound name. Because
/// IsRight is an int, any whole number is accepted and its meaning is up to the callers. The text
/// sits in the fourth column and is split on commas like the rest, so it must not contain one; a
/// comma would move the position and sound columns by one. DialogPosY uses the invariant culture,
/// so "-120.5" parses the same on any locale. Text and sound columns are kept verbatim, empty
/// included.
/// </summary>
public class TutorialDialogContent : IClassInit<TutorialDialogContent>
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
    private Role _dialogRoleType;
    public Role DialogRoleType
    {
        get
        {
            return _dialogRoleType;
        }
        set
        {
            _dialogRoleType = value;
        }
    }
    private int _isRight;
    public int IsRight
    {
        get
        {
            return _isRight;
        }
        set
        {
            _isRight = value;
        }
    }
    private string _dialogContent;
    public string DialogContent
    {
        get
        {
            return _dialogContent;
        }
        set
        {
            _dialogContent = value;
        }
    }
    private float _dialogPosY;
    public float DialogPosY
    {
        get
        {
            return _dialogPosY;
        }
        set
        {
            _dialogPosY = value;
        }
    }
    private string _heroSoundName;
    public string HeroSoundName
    {
        get
        {
            return _heroSoundName;
        }
        set
        {
            _heroSoundName = value;
        }
    }

    public TutorialDialogContent Init(string _param)
    {
        var strSplit = _param.Split(',');
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _index = int.Parse(strSplit[0]);
        }
        if (!string.IsNullOrEmpty(strSplit[1]))
        {
            _dialogRoleType = strSplit[1].Convert2EnumType<Role>();
        }
        if (!string.IsNullOrEmpty(strSplit[2]))
        {
            _isRight = int.Parse(strSplit[2]);
        }
        _dialogContent = strSplit[3];
        if (!string.IsNullOrEmpty(strSplit[4]))
        {
            _dialogPosY = float.Parse(strSplit[4], System.Globalization.CultureInfo.InvariantCulture);
        }
        _heroSoundName = strSplit[5];
        return this;
    }


	public override string ToString ()
	{
		return Index + "\t" + DialogRoleType + "\t" + IsRight + "\t" + DialogContent + "\t" + DialogPosY + "\t" + HeroSoundName;
	}
}
