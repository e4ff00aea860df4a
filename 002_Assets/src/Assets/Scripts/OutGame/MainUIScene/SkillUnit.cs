/*
 * Holds one skill's type, name, description and level-to-value map. The string constructor
 * converts the type name through ExMethod.Convert2EnumType. SetLevelEVMap keeps the given
 * dictionary itself, so later changes by the caller show through.
 */
using System.Collections.Generic;

public class SkillUnit
{
    public IDictionary<int, float> LevelEVMap;

    #region

    public SkillUnit(string _skillTypeName, string _skillName, string _skillDesc)
    {
        CurSkillType = ExMethod.Convert2EnumType<SkillType>(_skillTypeName);
        SkillName = _skillName;
        SkillDesc = _skillDesc;
    }

    public SkillUnit(SkillType _skillType, string _skillName, string _skillDesc)
    {
        CurSkillType = _skillType;
        SkillName = _skillName;
        SkillDesc = _skillDesc;
    }

    public SkillType CurSkillType { get; private set; }

    public string SkillName { get; private set; }

    public string SkillDesc { get; private set; }

    #endregion

    public void SetLevelEVMap(IDictionary<int, float> _levelEVMap)
    {
        LevelEVMap = _levelEVMap;
    }
}
