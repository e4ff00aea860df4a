// 技能--击飞路边怪物额外获得金币
public class SkillExCoin : SkillBase
{
    public override void Init()
    {
        CurSkillType = SkillType.ExCoin;
        base.Init();
    }

    public void UseExCoinSkill()
    {
        // SkillEV is truncated to an int, so 3.9 gives 3 coins.
        RoleRunLogic.m_pIns.AddCoin((int)SkillEV);
    }
}
