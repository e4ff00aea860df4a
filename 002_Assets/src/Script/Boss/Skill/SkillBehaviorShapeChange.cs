/*
 * Swaps the boss for another boss as a skill, passing its current health and x position to the new
 * one. Trigger plays the animation and appear audio and makes the boss invincible. When the
 * target's LevelBossType is 2, it pauses the game and moves the camera. After ChangeDealy, Update
 * starts a hop to the middle row, and the hop's callback moves the camera back, unpauses once that
 * move ends, and swaps. For any other type it swaps at once.
 */
using UnityEngine;

public class SkillBehaviorShapeChange : SkillBehaviorBase
{
    SkillBehaviorShapeChangeParam _paramData;
    private Vector3 _cameraOldPos;
    private bool _readyChange;

    public override void Init(SkillController skillCtrl, LevelBossSkillConfig data)
    {
        base.Init(skillCtrl, data);
        _skillBehaviorParam = new SkillBehaviorShapeChangeParam();
    }

    public override void Trigger(string param = null)
    {
        base.Trigger(param);

        _paramData = _skillBehaviorParam as SkillBehaviorShapeChangeParam;

        SkillCtrl.Character.AnimaCtrl.TempSkillAnimName = _data.SkillAnimClip;
        SkillCtrl.Character.AnimaCtrl.ChangeState(AnimaStateType.AnimaStateSkill);
        _readyChange = true;

        _cameraOldPos = CameraController.m_pIns.MainCamera.transform.position;

        SkillCtrl.Character.AnimaCtrl.PlayAudiosFromStateType(AnimaStateType.AnimaStateAppear);

        SkillCtrl.Character.Invincible = true;

        if(DataManager.LevelBossDatas[_paramData.ChangeId].LevelBossType == 2)
        {
            GameUIController.m_pIns.PauseGame(true);

            BossCameraAnim.Instance.Trigger(_skillCtrl.Character.Position + new Vector3(0, _skillCtrl.Character.LevelBossData.Height, 0), CameraController.m_pIns.MainCamera.transform, DataManager.LevelBossDatas[_paramData.ChangeId].CameraMVDistance, _paramData.ChangeDealy - 0.15f, null, null);

            _readyChange = false;
        }
        else
        {
            Change();
        }
    }

    public override void Update()
    {
        // There is no pause check here, unlike the sibling behaviors. The type-2 path pauses the
        // game and relies on this delayed check still running.
        base.Update();

        if(_timing>=_paramData.ChangeDealy && !_readyChange)
        {
            if(DataManager.LevelBossDatas[_paramData.ChangeId].LevelBossType == 2)
            {
                ReadyChange();
            }
            else
            {
                Change();
            }

            _readyChange = true;
        }
    }

    private void JumpEnd()
    {
        BossCameraAnim.Instance.Trigger(_cameraOldPos, CameraController.m_pIns.MainCamera.transform, 1.0f, 0.5f, new EventDelegate.Callback(CameraRollEnd), null);

        Change();
    }

    private void CameraRollEnd()
    {
        GameUIController.m_pIns.PauseGame(false);
    }

    /// <summary>
    /// Treats the hop as a throw upward at speed A under gravity G. t = A/G is the time to the
    /// apex, which sits at height A²/(2G), and tt is the fall from the apex down to height D. With
    /// D = 1: t ≈ 0.667, apex ≈ 3.33, tt ≈ 0.558, total ≈ 1.22 s. A D above the apex makes
    /// Mathf.Sqrt return NaN.
    /// </summary>
    public void ReadyChange()
    {
        float A = 10.0f;
        float G = 15.0f;
        float D = DataManager.LevelBossDatas[_paramData.ChangeId].OperaterPosY;
        float t = A / G;
        float posY = 0.5f * G * t * t;

        float tt = Mathf.Sqrt( 2*(posY - D) /G);
        
        _skillCtrl.Character.MoveBehavior.TriggerTurn(ROW_TYPE.MIDDLE, new EventDelegate.Callback(JumpEnd), t + tt, A, D);
        _skillCtrl.Character.MoveBehavior.JumpAcc = G;
    }

    /// <summary>
    /// Returns the current boss's resources before the replacement is created, then End closes this
    /// skill.
    /// </summary>
    private void Change()
    {
        LevelBossManager.Instance.CurLevelBoss.ReturnResource();
        LevelBossManager.Instance.CreateLevelBoss(_paramData.ChangeId, _skillCtrl.Character.CurHealth, _skillCtrl.Character.LevelBossData.Healths, _paramData.ChangeAIId, _skillCtrl.Character.LevelBossData.ModelName, false, _skillCtrl.Character.Position.x, false, 20);
        End();
    }

    public override void End()
    {
        base.End();
    }
}
