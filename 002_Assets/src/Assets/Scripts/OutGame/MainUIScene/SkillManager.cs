// 技能配置入口：SkillConfigObj 首次使用时从 XML/Skills 读取
public class SkillManager
{
    /// <summary>
    /// Created eagerly once; the private constructor keeps any other instance from being made.
    /// </summary>
    public static readonly SkillManager m_pIns = new SkillManager();

    private SkillConfig skillConfigObj;

    private SkillManager()
    {
    }

    public SkillConfig SkillConfigObj
    {
        get
        {
            if (skillConfigObj == null)
            {
                skillConfigObj = new SkillConfig();
            }
            return skillConfigObj;
        }
    }

    public SkillUnit GetSkillConfig(SkillType _skillType)
    {
        // Goes through SkillConfigObj, so the first lookup also builds the config.
        return SkillConfigObj.SkillMap[_skillType];
    }
}
