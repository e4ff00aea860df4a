// 技能--无尽/排位模式开局赠送飞行道具
public class EndlessDash : SkillBase
{
    public override void Init()
    {
        // Assigned first; base.Init only runs after the type is known.
        CurSkillType = SkillType.EndlessDash;
        base.Init();
    }
}
