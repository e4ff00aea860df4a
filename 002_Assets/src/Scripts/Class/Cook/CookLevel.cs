/*
 * Holds one row of a cooking level table: a level number, an experience value and twelve integer
 * counts, arranged as four grades (Perfect, Good, Normal, Faild) for each of three ranks, A, B and
 * C. Init splits a comma-separated row into fourteen columns, parses every one with int.Parse and
 * returns the same instance, so a loader can build and fill an object in one expression. The
 * properties read and write the same fields Init fills, and ToString prints them in Init's column
 * order.
 */
using UnityEngine;
using System;

public class CookLevel : IClassInit<CookLevel>
{
    /// <summary>
    /// Fields are written only by Init or by the matching property setters. Nothing here checks
    /// ranges, so zero or negative counts are stored as given.
    /// </summary>
    private int _Level;         /// <summary>
    ///当前等级
    /// </summary>
    private int _NeedExp;       /// <summary>
    ///需要经验
    /// </summary>
    private int _RankA_Perfect; /// <summary>
    /// A完美数量
    /// </summary>
    private int _RankA_Good;    /// <summary>
    /// A优秀数量
    /// </summary>
    private int _RankA_Normal;  /// <summary>
    /// A普通数量
    /// </summary>
    private int _RankA_Faild;   /// <summary>
    /// A糟糕数量
    /// </summary>
    private int _RankB_Perfect; /// <summary>
    /// B完美数量
    /// </summary>
    private int _RankB_Good;    /// <summary>
    /// B优秀数量
    /// </summary>
    private int _RankB_Normal;  /// <summary>
    /// B普通数量
    /// </summary>
    private int _RankB_Faild;   /// <summary>
    /// B糟糕数量
    /// </summary>
    private int _RankC_Perfect; /// <summary>
    /// C完美数量
    /// </summary>
    private int _RankC_Good;    /// <summary>
    /// C优秀数量
    /// </summary>
    private int _RankC_Normal;  /// <summary>
    /// C普通数量
    /// </summary>
    private int _RankC_Faild;   /// <summary>
    /// C糟糕数量

    public CookLevel()
    {

    }

    public int Level
    {
        get
        {
            return _Level;
        }

        set
        {
            _Level = value;
        }
    }

    public int NeedExp
    {
        get
        {
            return _NeedExp;
        }

        set
        {
            _NeedExp = value;
        }
    }

    public int RankA_Perfect
    {
        get
        {
            return _RankA_Perfect;
        }

        set
        {
            _RankA_Perfect = value;
        }
    }

    public int RankA_Good
    {
        get
        {
            return _RankA_Good;
        }

        set
        {
            _RankA_Good = value;
        }
    }

    public int RankA_Normal
    {
        get
        {
            return _RankA_Normal;
        }

        set
        {
            _RankA_Normal = value;
        }
    }

    public int RankA_Faild
    {
        get
        {
            return _RankA_Faild;
        }

        set
        {
            _RankA_Faild = value;
        }
    }

    public int RankB_Perfect
    {
        get
        {
            return _RankB_Perfect;
        }

        set
        {
            _RankB_Perfect = value;
        }
    }

    public int RankB_Good
    {
        get
        {
            return _RankB_Good;
        }

        set
        {
            _RankB_Good = value;
        }
    }

    public int RankB_Normal
    {
        get
        {
            return _RankB_Normal;
        }

        set
        {
            _RankB_Normal = value;
        }
    }

    public int RankB_Faild
    {
        get
        {
            return _RankB_Faild;
        }

        set
        {
            _RankB_Faild = value;
        }
    }

    public int RankC_Perfect
    {
        get
        {
            return _RankC_Perfect;
        }

        set
        {
            _RankC_Perfect = value;
        }
    }

    public int RankC_Good
    {
        get
        {
            return _RankC_Good;
        }

        set
        {
            _RankC_Good = value;
        }
    }

    public int RankC_Normal
    {
        get
        {
            return _RankC_Normal;
        }

        set
        {
            _RankC_Normal = value;
        }
    }

    public int RankC_Faild
    {
        get
        {
            return _RankC_Faild;
        }

        set
        {
            _RankC_Faild = value;
        }
    }

    /// <summary>
    /// Columns map by fixed position: 0 is Level, 1 is NeedExp, 2–5 are the A counts in Perfect,
    /// Good, Normal, Faild order, 6–9 are the B counts and 10–13 are the C counts. The row needs at
    /// least fourteen columns or indexing throws, and any columns after index 13 are ignored.
    /// </summary>
    public CookLevel Init(string _param)
    {

        // Split keeps empty entries, so "1,,2" yields an empty column that int.Parse rejects with
        // a FormatException. No column in this class is optional, and a failure partway leaves the
        // earlier fields already set.
        string[] _strList = _param.Split(',');

        // Example: a row starting "3,150,…" sets Level to 3 and NeedExp to 150.
        _Level = int.Parse(_strList[0]);

        _NeedExp = int.Parse(_strList[1]);

        // The counts are stored rank by rank, so all four A grades come before any B grade.
        // Changing the column layout means shifting all twelve indices together.
        _RankA_Perfect = int.Parse(_strList[2]);

        _RankA_Good = int.Parse(_strList[3]);

        _RankA_Normal = int.Parse(_strList[4]);

        _RankA_Faild = int.Parse(_strList[5]);

        _RankB_Perfect = int.Parse(_strList[6]);

        _RankB_Good = int.Parse(_strList[7]);

        _RankB_Normal = int.Parse(_strList[8]);

        _RankB_Faild = int.Parse(_strList[9]);

        _RankC_Perfect = int.Parse(_strList[10]);

        _RankC_Good = int.Parse(_strList[11]);

        _RankC_Normal = int.Parse(_strList[12]);

        _RankC_Faild = int.Parse(_strList[13]);

        // Returning this lets a caller construct and initialise in a single chained call.
        return this;
    }

    public override string ToString()
    {
        // The fields are joined with tabs in the same order Init reads them. Init splits on
        // commas, so this text is not in Init's input format.
        return Level + "\t" + NeedExp + "\t" + RankA_Perfect + "\t" + RankA_Good + "\t" + RankA_Normal + "\t" + RankA_Faild + "\t" + RankB_Perfect + "\t" + RankB_Good + "\t" + RankB_Normal + "\t" + RankB_Faild + "\t" + RankC_Perfect + "\t" + RankC_Good + "\t" + RankC_Normal + "\t" + RankC_Faild;
    }
}
