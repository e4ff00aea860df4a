/*
 * Reads and writes the bomb skill's semicolon-separated parameter string, with the fields in the
 * order WarningTime;GeneradeRandomPosMin;GeneradeRandomPosMax;Speed;Count;BombType;BombDis.
 */
using System.Globalization;
using UnityEngine;

public class SkillBehaviorGeneradeParam : SkillBehaviorParamBase
{
    public float WarningTime;
    public int GeneradeRandomPosMin;
    public int GeneradeRandomPosMax;
    public float Speed;
    public int Count;
    public BossWeaponType BombType;
    public float BombDis;

    public override void Parse(string str)
    {
        // A null string returns before base.Parse and leaves every field at its default.
        if (str == null)
        {
            return;
        }

        base.Parse(str);

        // The first six fields are required, and fewer throws IndexOutOfRangeException. Floats
        // parse with the invariant culture, so the decimal separator must be a dot.
        string[] ary = str.Split(';');
        WarningTime = float.Parse(ary[0], CultureInfo.InvariantCulture);
        GeneradeRandomPosMin = int.Parse(ary[1]);
        GeneradeRandomPosMax = int.Parse(ary[2]);
        Speed = float.Parse(ary[3], CultureInfo.InvariantCulture);
        Count = int.Parse(ary[4]);

        BombType = (BossWeaponType)(int.Parse(ary[5]));

        // BombDis is optional: "1.5;0;2;3;4;1" has six fields, so BombDis gets 8.0.
        if(ary.Length>6)
        {
            BombDis = float.Parse(ary[6], CultureInfo.InvariantCulture);
        }
        else
        {
            BombDis = 8.0f;
        }
    }

    public override void ProvideParamStr()
    {
        base.ProvideParamStr();

        _param = WarningTime.ToString() + ";" +
                GeneradeRandomPosMin.ToString() + ";" +
                GeneradeRandomPosMax.ToString() + ";" +
                Speed + ";" +
                Count + ";" +
                (int)BombType + ";" +
                BombDis;
    }
}
