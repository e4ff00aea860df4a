/*
 * Moves the boss to a lane as a skill. Trigger maps the parsed SkillTurnType to a random lane or
 * to the left, middle or right row, and hands End to MoveBehavior as the completion callback, so
 * the skill ends when the move finishes.
 */
using UnityEngine;

public class SkillBehaviorTurn : SkillBehaviorBase
{
    public override void Init(SkillController skillCtrl, LevelBossSkillConfig data)
    {
        base.Init(skillCtrl, data);
    }

    public override void Trigger(string param)
    {
        base.Trigger(param);

        SkillBehaviorTurnParam tParam = _skillBehaviorParam as SkillBehaviorTurnParam;

        // A type that matches none of the four branches starts no move, and nothing in this class
        // then calls End.
        if (tParam.SkillTurnType == SkillTurnType.Randomm)
        {
            _skillCtrl.Character.MoveBehavior.TriggerTurnRandom(new EventDelegate.Callback(End), tParam.TurnTime, tParam.TurnJumpSpeed, tParam.TurnJumpHeight);
        }
        else if (tParam.SkillTurnType == SkillTurnType.Left)
        {
            _skillCtrl.Character.MoveBehavior.TriggerTurn(ROW_TYPE.LEFT, new EventDelegate.Callback(End), tParam.TurnTime, tParam.TurnJumpSpeed, tParam.TurnJumpHeight);
        }
        else if (tParam.SkillTurnType == SkillTurnType.Milddle)
        {
            _skillCtrl.Character.MoveBehavior.TriggerTurn(ROW_TYPE.MIDDLE, new EventDelegate.Callback(End), tParam.TurnTime, tParam.TurnJumpSpeed, tParam.TurnJumpHeight);
        }
        else if (tParam.SkillTurnType == SkillTurnType.Right)
        {
            _skillCtrl.Character.MoveBehavior.TriggerTurn(ROW_TYPE.RIGHT, new EventDelegate.Callback(End), tParam.TurnTime, tParam.TurnJumpSpeed, tParam.TurnJumpHeight);
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void End()
    {
        base.End();
    }
}
