// 技能--可连跳 SkillEV 次
public class JumpAdd : SkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.JumpAdd;
        base.Init();
    }
}
