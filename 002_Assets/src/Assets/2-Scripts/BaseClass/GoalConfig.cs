/// <summary>
/// Holds one goal definition parsed from a comma-separated line by Init, which fills the goal type,
/// description, display text and unit and returns the same instance; ToString writes those four
/// values back out, separated by tabs.
/// </summary>
public class GoalConfig : IClassInit<GoalConfig>
{
    private LEVEL_GOAL_TYPE _goalType;

    /// <summary>
    /// 目標条件
    /// </summary>
    public LEVEL_GOAL_TYPE GoalType
    {
        get { return _goalType; }
        set { _goalType = value; }
    }

    private string _goalDesc;

    /// <summary>
    /// 目的条件詳細
    /// </summary>
    public string GoalDesc
    {
        get { return _goalDesc; }
        set { _goalDesc = value; }
    }

    private string _showDesc;

    /// <summary>
    /// 目的条件詳細代替文章
    /// </summary>
    public string ShowDesc
    {
        get { return _showDesc; }
        set { _showDesc = value; }
    }

    private string _unit;

    /// <summary>
    /// 目的条件詳細単位
    /// </summary>
    public string Unit
    {
        get { return _unit; }
        set { _unit = value; }
    }

    /// <summary>
    /// コンフィグの初期化
    /// </summary>
    /// <param name="_param"></param>
    public GoalConfig Init(string _param)
    {
        // The line needs at least four fields, or reading s[3] throws; any extra fields are
        // ignored, and a comma inside a field splits it.
        string[] s = _param.Split(',');

        // ゴールタイプの設定
        if (!string.IsNullOrEmpty(s[0]))
        {
            // An empty first field keeps the goal type that was already set, which is the enum's
            // default value on a new instance.
            _goalType = s[0].Convert2EnumType<LEVEL_GOAL_TYPE>();
        }
        // ゴールの説明
        _goalDesc = s[1];
        // ゴールの説明（見えるやつ）
        _showDesc = s[2];
        // ゴールの説明（説明の単位）
        _unit = s[3];

        // Returning the instance lets a caller create and parse in one expression, as in new
        // GoalConfig().Init(line).
        return this;
    }

    public override string ToString()
    {
        return GoalType + "\t" + GoalDesc + "\t" + ShowDesc + "\t" + Unit;
    }
}
