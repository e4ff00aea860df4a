/// <summary>
/// 技能--加成启动
/// </summary>
public class SkillScoreBuff : SkillBase
{
    #region

    public SkillScoreBuff()
    {
    }

    public override void Init()
    {
        CurSkillType = SkillType.EndlessScoreBuff;
        base.Init();
    }

    #endregion

    /// <summary>
    /// 分数buff
    /// </summary>
    /// <param name="_score"></param>
    public int UseScoreBuffSkill(int _score)
    {
        // Returns only the bonus, SkillEV percent of the score truncated: 1234 at EV 10 gives 123.
        return (int)(_score * SkillEV / 100f);
    }
}
