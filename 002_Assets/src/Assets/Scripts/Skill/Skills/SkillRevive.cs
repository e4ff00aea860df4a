/*
 * Revives the role at most once per Init. While a use remains, UseReviveSkill plays the revive
 * animation, resets the camera, passes SkillEV / 100 to the revive call (EV 50 gives 0.5) and
 * returns true; afterwards it returns false.
 */
using UnityEngine;

/// <summary>
/// 技能--复活
/// </summary>
public class SkillRevive : SkillBase
{
    private int reviveCounts = 1;


    #region

    public SkillRevive()
    {
    }

    #endregion

    #region

    public override void Init()
    {
        CurSkillType = SkillType.Revive;
        base.Init();
        reviveCounts = 1;
    }

    /// <summary>
    /// 使用次数判定
    /// </summary>
    public bool UseReviveSkill()
    {
        if (reviveCounts > 0)
        {
            MyDebug.LogError("Use Skill To Revive!!!");
            MainPanelLogic.m_pIns.PlayReviveAnim();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();
            GameUIController.m_pIns.Revive(SkillEV / 100f, false); //技能-复活
            reviveCounts--;
            return true;
        }
        return false;
    }

    #endregion
}
