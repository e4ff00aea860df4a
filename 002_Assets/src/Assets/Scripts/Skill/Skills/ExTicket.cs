// 技能--PK赛奖券奖励额外增加 SkillEV 张
public class ExTicket : SkillBase
{
    public override void Init()
    {
        // Base setup is called only after this type is assigned.
        CurSkillType = SkillType.ExTicket;
        base.Init();
    }
}
