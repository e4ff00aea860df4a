/// <summary>
/// 技能-延长道具时间
/// </summary>
public class SkillMoreTime4Item : SkillBase
{
    #region

    public SkillMoreTime4Item()
    {
    }

    public override void Init()
    {
        CurSkillType = SkillType.MoreTime4Item;
        base.Init();
    }

    #endregion


    /// <summary>
    /// 道具时间加长
    /// </summary>
    public float UseMoreTime4ItemSkill(float _timeLength)
    {
        // Returns the whole new length, not just the extra: 8 with EV 2 gives 10.
        return _timeLength + SkillEV;
    }
}
