using UnityEngine;

/// <summary>
/// NONE is 0, the value of an unset BossSkillType.
/// </summary>
public enum BossSkillType
{
    NONE,//无技能
    HURT,//造成伤害技能
    AVOID,//规避技能
}
