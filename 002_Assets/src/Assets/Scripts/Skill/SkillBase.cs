/// <summary>
/// 技能基类
/// </summary>
public abstract class SkillBase
{
    protected int SkillLevel;
    public SkillType CurSkillType;

    #region

    protected SkillBase()
    {
    }

    #endregion

    #region

    public virtual void Init()
    {
        // Subclasses must set CurSkillType first; the lookup throws KeyNotFoundException if
        // LevelEVMap lacks that type.
        SkillEV = SkillLogicManager.m_pIns.LevelEVMap[CurSkillType];
    }

    #endregion

    #region

    public float SkillEV { get; set; }

    #endregion
}
