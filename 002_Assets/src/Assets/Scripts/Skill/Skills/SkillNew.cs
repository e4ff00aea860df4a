// 技能--擦身而过：穿过障碍时获得金币
public class SkillNew : SkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.SkillNew;
        base.Init();
    }

    public void UseSkill()
    {
        // Same coin rule as SkillExCoin: SkillEV is cut to a whole number.
        RoleRunLogic.m_pIns.AddCoin((int)SkillEV);
    }
}
