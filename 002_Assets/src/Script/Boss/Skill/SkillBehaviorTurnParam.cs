/*
 * Parses "type;TurnTime;TurnJumpSpeed;TurnJumpHeight", where only the type is required. Missing
 * trailing fields fall back to 0.2, 3.0 and 0.0, floats use the invariant culture, and a null
 * string leaves everything at zero.
 */
using UnityEngine;
using System.Globalization;

public class SkillBehaviorTurnParam : SkillBehaviorParamBase
{
    public SkillTurnType SkillTurnType;
    public float TurnTime;
    public float TurnJumpSpeed;
    public float TurnJumpHeight;

    public override void Parse(string str)
    {
        if (str == null)
        {
            return;
        }

        base.Parse(str);
        string[] ary = str.Split(';');

        SkillTurnType = (SkillTurnType)int.Parse(ary[0]);

        // For example, "2;0.5" yields type 2, TurnTime 0.5, TurnJumpSpeed 3.0 and TurnJumpHeight
        // 0.0.
        if(ary.Length > 1)
        {
            TurnTime = float.Parse(ary[1], CultureInfo.InvariantCulture);
        }
        else
        {
            TurnTime = 0.2f;
        }

        if (ary.Length > 2)
        {
            TurnJumpSpeed = float.Parse(ary[2], CultureInfo.InvariantCulture);
        }
        else
        {
            TurnJumpSpeed = 3.0f;
        }

        if (ary.Length > 3)
        {
            TurnJumpHeight = float.Parse(ary[3], CultureInfo.InvariantCulture);
        }
        else
        {
            TurnJumpHeight = 0.0f;
        }
    }

    public override void ProvideParamStr()
    {
        base.ProvideParamStr();
        _param = ((int)SkillTurnType).ToString() + ";" + TurnTime.ToString() + ";" + TurnJumpSpeed.ToString() + ";" + TurnJumpHeight.ToString();
    }
}
