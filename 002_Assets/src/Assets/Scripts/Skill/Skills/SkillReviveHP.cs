// 技能--死亡时原地复活并回复 SkillEV 点血，每局一次
public class SkillReviveHP : SkillBase
{
    /// <summary>
    /// Init sets this back to 1, so each Init allows one more revive.
    /// </summary>
    private int reviveCounts = 1;

    public override void Init()
    {
        CurSkillType = SkillType.ReviveHp;
        base.Init();
        reviveCounts = 1;
    }

    /// <summary>
    /// True only while a revive is left; the count drops after the revive calls.
    /// </summary>
    public bool UseReviveSkill()
    {
        if (reviveCounts > 0)
        {
            MainPanelLogic.m_pIns.PlayReviveAnim();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();
            GameUIController.m_pIns.Revive(SkillEV, true);
            reviveCounts--;
            return true;
        }
        return false;
    }
}
