// 技能--每隔 SkillEV 秒获得一次护盾
public class ShieldAdd : SkillBase
{
    public override void Init()
    {
        // This type is set before the base class setup starts.
        CurSkillType = SkillType.ShieldAdd;
        base.Init();
    }
}
