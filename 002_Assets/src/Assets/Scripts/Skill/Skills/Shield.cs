// 技能--开局获得 SkillEV 秒护盾
public class Shield : SkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.Shield;
        base.Init();
    }
}
