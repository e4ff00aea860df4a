/// <summary>
/// 技能--金币Buff
/// </summary>
public class SkillCoinBuff : SkillBase
{
    #region

    public SkillCoinBuff()
    {
    }

    public override void Init()
    {
        CurSkillType = SkillType.EndlessCoinBuff;
        base.Init();
    }

    #endregion


    /// <summary>
    /// 金币buff
    /// </summary>
    /// <param name="_coin"></param>
    public int UseCoinBuffSkill(int _coin)
    {
        // SkillEV is a percentage and only the bonus is returned, truncated: 250 coins at EV 20
        // give 50.
        return (int)(_coin * SkillEV / 100f);
    }
}
