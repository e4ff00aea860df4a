/*
 * Parses "JumpSpeed;JumpAcc" with the invariant culture and writes the pair back the same way.
 * Both fields are required, and a null string leaves them at zero.
 */
using UnityEngine;

public class SkillBehaviorJumpParam : SkillBehaviorParamBase
{
    public float JumpSpeed;
    public float JumpAcc;
    public override void Parse(string str)
    {
        if(str == null)
        {
            return;
        }

        base.Parse(str);
        string[] ary = str.Split(';');
        JumpSpeed = float.Parse(ary[0], System.Globalization.CultureInfo.InvariantCulture);
        JumpAcc = float.Parse(ary[1], System.Globalization.CultureInfo.InvariantCulture);
    }

    public override void ProvideParamStr()
    {
        base.ProvideParamStr();
        _param = JumpSpeed.ToString() + ";" + JumpAcc.ToString();
    }
}
