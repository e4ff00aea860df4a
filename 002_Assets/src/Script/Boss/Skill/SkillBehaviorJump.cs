/*
 * Makes the boss jump as a skill, using the speed and acceleration from the parsed parameters, and
 * ends the skill from the jump's completion callback.
 */
using UnityEngine;

public class SkillBehaviorJump : SkillBehaviorBase
{
    private SkillBehaviorJumpParam _jumpBehaviorParam;

    public override void Init(SkillController skillCtrl, LevelBossSkillConfig data)
    {
        base.Init(skillCtrl, data);
    }

    public override void Trigger(string param)
    {
        base.Trigger(param);
        _jumpBehaviorParam = _skillBehaviorParam as SkillBehaviorJumpParam;
        // The current y is passed as the last argument, and JumpEnd runs End once MoveBehavior
        // reports that the jump is finished.
        _skillCtrl.Character.MoveBehavior.Jump(_jumpBehaviorParam.JumpSpeed, _jumpBehaviorParam.JumpAcc, new EventDelegate.Callback(JumpEnd), _skillCtrl.Character.Position.y);
    }

    public override void Update()
    {
        if(GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        base.Update();
    }

    private void JumpEnd()
    {
        End();
    }

    public override void End()
    {
        base.End();
    }
}
