/*
 * Grants one lantern each time the run distance passes another whole multiple of SkillEV, in rank
 * or endless mode only.
 */
using UnityEngine;

/// <summary>
/// 技能--每跑X米出灯笼
/// </summary>
public class SkillAddLantern : SkillBase
{
    private int lastHeal;

    private int lastLan = 0;

    #region

    public SkillAddLantern()
    {
    }

    #endregion

    #region

    public override void Init()
    {
        CurSkillType = SkillType.EndlessAddLantern;
        base.Init();
        lastHeal = 0;
        lastLan = 0;
    }

    public void UseLanternSkill(float _length)
    {
        if (Singleton<GameModeControl>.Instance.IsInRankMode() || Singleton<GameModeControl>.Instance.IsInEndlessMode())
        {
            // Example: EV 500 and length 1234.9 give 1234 / 500 = 2; from lastLan 1, one lantern
            // is added.
            var tLan = (int)_length / (int)SkillEV;
            if (lastLan < tLan)
            {
                lastLan = tLan;
                RoleRunLogic.m_pIns.addLantern(1);
            }
        }
    }

    #endregion
}
