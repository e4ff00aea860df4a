/*
 * Turns a boss skill config into a ready behavior object, and a behavior type plus a raw parameter
 * string into a parsed parameter object. Both methods compare the type against the six
 * SkillBehaviorType cases in turn. For a match they construct that class and initialise it, with
 * Init taking the controller and config and Parse taking the string, then return it.
 */
using UnityEngine;

public class SkillBehaviorFactory
{
    /// <summary>
    /// The config stores the behavior type as an int, so each enum value is cast before comparing.
    /// A value that matches none of the six cases returns null, and SkillController.Init skips null
    /// results, which leaves that skill unregistered.
    /// </summary>
    public static SkillBehaviorBase CreateSkillBehavior(SkillController skillCtrl, LevelBossSkillConfig data)
    {
        SkillBehaviorBase behavior = null;

        if (data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorGenerade)
        {
            behavior = new SkillBehaviorGenerade();
            behavior.Init(skillCtrl, data);
        }

        else if (data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorSummon)
        {
            behavior = new SkillBehaviorSummon();
            behavior.Init(skillCtrl, data);
        }

        else if (data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorShapeChange)
        {
            behavior = new SkillBehaviorShapeChange();
            behavior.Init(skillCtrl, data);
        }

        else if (data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorBullet)
        {
            behavior = new SkillBehaviorBullet();
            behavior.Init(skillCtrl, data);
        }

        else if (data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorTurn)
        {
            behavior = new SkillBehaviorTurn();
            behavior.Init(skillCtrl, data);
        }

        else if(data.SkillBehaviorType == (int)SkillBehaviorType.SkillBehaviorJump)
        {
            behavior = new SkillBehaviorJump();
            behavior.Init(skillCtrl,data);
        }

        return behavior;
    }

    /// <summary>
    /// Takes the enum directly rather than a config int. An unknown type returns null without
    /// parsing. A null param is passed on to Parse, where every parameter class shown returns early
    /// and leaves its fields at their defaults.
    /// </summary>
    public static SkillBehaviorParamBase CreateSkillBehaviorParam(SkillBehaviorType type, string param)
    {
        SkillBehaviorParamBase aParam = null;

        if (type == SkillBehaviorType.SkillBehaviorGenerade)
        {
            aParam = new SkillBehaviorGeneradeParam();
            aParam.Parse(param);
        }

        else if (type == SkillBehaviorType.SkillBehaviorSummon)
        {
            aParam = new SkillBehaviorSummonParam();
            aParam.Parse(param);
        }

        else if (type == SkillBehaviorType.SkillBehaviorShapeChange)
        {
            aParam = new SkillBehaviorShapeChangeParam();
            aParam.Parse(param);
        }
        else if (type == SkillBehaviorType.SkillBehaviorBullet)
        {
            aParam = new SkillBehaviorBulletParam();
            aParam.Parse(param);
        }
        else if (type == SkillBehaviorType.SkillBehaviorTurn)
        {
            aParam = new SkillBehaviorTurnParam();
            aParam.Parse(param);
        }
        else if (type == SkillBehaviorType.SkillBehaviorJump)
        {
            aParam = new SkillBehaviorJumpParam();
            aParam.Parse(param);
        }

        return aParam;
    }
}
