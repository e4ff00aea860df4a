/*
 * Holds a summon skill's parameters, parsed from a semicolon-separated string. Fields 0–7 are
 * required: obstacle type, target X, Y and Z, appear type, and three start coordinates. Fields
 * 8–16 are optional and have fixed defaults. ProvideParamStr writes all seventeen fields back in
 * the same order.
 */
using UnityEngine;
using System;

public class SkillBehaviorSummonParam : SkillBehaviorParamBase
{
    public ObstacleType ObstacleType;
    /// <summary>
    /// Kept as text because it may hold a single x or a "min|max" range, which CreateSummon splits
    /// and randomises for each row.
    /// </summary>
    public string PosX;
    public float PosY;
    public float PosZ;

    public SummonAppearType SummonAppearType;
    public float StartValue1;
    public float StartValue2;
    public float StartValue3;
    /// <summary>
    /// -1 means each obstacle keeps its DefaultMoveRate instead of having it overridden.
    /// </summary>
    public float Speed;
    public float AppearTime;
    /// <summary>
    /// When true, spawning waits SkillBehaviorSummon.DelaySummonTime after the skill triggers.
    /// </summary>
    public bool DelayPlay;

    public SummonType SummonType;
    public StudyItemType StudyItemType;
    public SceneItemType SceneItemType;

    public int SummonCount;
    public float SummonInterval;
    /// <summary>
    /// When true, each batch spawns three objects at x = -2, 0 and 2 instead of one.
    /// </summary>
    public bool AllRow;

    public override void Parse(string str)
    {
        if (str == null)
        {
            return;
        }

        // Fewer than eight fields throws IndexOutOfRangeException. The floats here are parsed with
        // the current culture.
        base.Parse(str);
        String[] strAry = str.Split(';');
        ObstacleType = (ObstacleType)int.Parse(strAry[0]);
        PosX = strAry[1];
        PosY = float.Parse(strAry[2]);
        PosZ = float.Parse(strAry[3]);
        SummonAppearType = (SummonAppearType)int.Parse(strAry[4]);
        StartValue1 = float.Parse(strAry[5]);
        StartValue2 = float.Parse(strAry[6]);
        StartValue3 = float.Parse(strAry[7]);

        // Each optional field checks the length on its own, so a string can stop after any field.
        // "0;1;0;30;1;0;0;40;5" sets Speed to 5 and leaves AppearTime 0.1, DelayPlay true,
        // SummonCount 1, SummonInterval 0.5 and AllRow false.
        if(strAry.Length > 8)
        {
            Speed = float.Parse(strAry[8]);
        }
        else
        {
            Speed = -1.0f;
        }

        if(strAry.Length > 9)
        {
            AppearTime = float.Parse(strAry[9]);
        }
        else
        {
            AppearTime = 0.1f;
        }

        if (strAry.Length > 10)
        {
            // bool.Parse accepts "true" or "false" in any letter case and throws on anything else.
            DelayPlay = bool.Parse(strAry[10]);
        }
        else
        {
            DelayPlay = true;
        }

        if (strAry.Length > 11)
        {
            SummonType = (SummonType)int.Parse(strAry[11]);
        }
        else
        {
            SummonType = global::SummonType.SummonObstacle;
        }

        if (strAry.Length > 12)
        {
            StudyItemType = (StudyItemType)int.Parse(strAry[12]);
        }
        else
        {
            StudyItemType = global::StudyItemType.BANARA;
        }

        if (strAry.Length > 13)
        {
            SceneItemType = (SceneItemType)int.Parse(strAry[13]);
        }
        else
        {
            SceneItemType = global::SceneItemType.Magnet;
        }

        if (strAry.Length > 14)
        {
            SummonCount = int.Parse(strAry[14]);
        }
        else
        {
            SummonCount = 1;
        }

        if (strAry.Length > 15)
        {
            SummonInterval = float.Parse(strAry[15]);
        }
        else
        {
            SummonInterval = 0.5f;
        }

        if (strAry.Length > 16)
        {
            AllRow = bool.Parse(strAry[16]);
        }
        else
        {
            AllRow = false;
        }
    }

    public override void ProvideParamStr()
    {
        base.ProvideParamStr();

        _param = ((int)(ObstacleType)).ToString() + ";"
                + PosX.ToString() + ";"
                + PosY.ToString() + ";"
                + PosZ.ToString() + ";"
                + ((int)SummonAppearType).ToString() + ";"
                + StartValue1.ToString() + ";"
                + StartValue2.ToString() + ";"
                + StartValue3.ToString() + ";"
                + Speed.ToString() + ";"
                + AppearTime.ToString() + ";"
                + DelayPlay.ToString() + ";"
                + ((int)SummonType).ToString() + ";"
                + ((int)StudyItemType).ToString() + ";"
                + ((int)SceneItemType).ToString() + ";"
                + SummonCount.ToString() + ";"
                + SummonInterval.ToString() + ";"
                + AllRow.ToString();
    }
}
