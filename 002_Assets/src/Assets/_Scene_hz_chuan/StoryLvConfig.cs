/// <summary>
/// Parses a two-column comma record into a level id and an integer story flag. An empty column
/// leaves its field at 0, a non-integer column throws FormatException, and fewer than two columns
/// throws IndexOutOfRangeException. ToString echoes both values tab-separated.
/// </summary>
public class StoryLvConfig : IClassInit<StoryLvConfig>
{

    private int _levelId;
    public int LevelId
    {
        get
        {
            return _levelId;
        }
        set
        {
            _levelId = value;
        }
    }
    private int _hasStory;
    public int HasStory
    {
        get
        {
            return _hasStory;
        }
        set
        {
            _hasStory = value;
        }
    }

    public StoryLvConfig Init(string _param)
    {
        var strSplit = _param.Split(',');
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _levelId = int.Parse(strSplit[0]);
        }
        if (!string.IsNullOrEmpty(strSplit[1]))
        {
            _hasStory = int.Parse(strSplit[1]);
        }
        return this;
    }


	public override string ToString ()
	{
		return LevelId + "\t" + HasStory;
	}
}
