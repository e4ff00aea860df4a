/*
 * Parses "ChangeId;ChangeDealy;ChangeAIId", all three required, reading the delay in the invariant
 * culture. ChangeId indexes DataManager.LevelBossDatas in the shape-change behavior, and a null
 * string leaves every field at zero.
 */
using UnityEngine;

public class SkillBehaviorShapeChangeParam : SkillBehaviorParamBase
{
    public int ChangeId;
    public float ChangeDealy;
    public int ChangeAIId;

    public override void Parse(string str)
    {
        if (str == null)
        {
            return;
        }

        base.Parse(str);

        string[] ary = str.Split(';');
        ChangeId = int.Parse(ary[0]);
        ChangeDealy = float.Parse(ary[1], System.Globalization.CultureInfo.InvariantCulture);
        ChangeAIId = int.Parse(ary[2]);
    }

    public override void ProvideParamStr()
    {
        base.ProvideParamStr();
        _param = ChangeId.ToString() + ";" + ChangeDealy.ToString() + ";" + ChangeAIId.ToString();
    }
}
