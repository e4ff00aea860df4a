// 技能--每日免费答题次数增加 SkillEV 次
public class FreeDailyAnswer : SkillBase
{
    public override void Init()
    {
        // Assigned ahead of base.Init, so base setup already has this type.
        CurSkillType = SkillType.FreeDailyAnswer;
        base.Init();
    }
}
