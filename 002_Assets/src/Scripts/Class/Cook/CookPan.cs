/*
 * Holds one row of pan data: a level, a name, a float time, a chip type with a count, a
 * description and a pan type enum. Init parses a comma-separated row by fixed column position and
 * skips empty numeric and enum columns, so those fields keep their defaults. It then returns the
 * same instance, and ToString emits the fields tab-separated in column order.
 */
using UnityEngine;
using System;

public class CookPan : IClassInit<CookPan>
{
    private int _Level;      /// <summary>
    ///等级
    /// </summary>
    private string _PanName; /// <summary>
    ///锅名称
    /// </summary>
    private float _Timer;   /// <summary>
    /// 时间
    /// </summary>
    private ChipType _CurType;  /// <summary>
    /// 材料图片
    /// </summary>
    private int _Num;        /// <summary>
    /// 材料数量
    /// </summary>
    private string _Des;     /// <summary>
    /// 材料描述

    private CK_PanType _PanType;	//造型种类

    public CookPan()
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

    public string PanName
    {
        get
        {
            return _PanName;
        }

        set
        {
            _PanName = value;
        }
    }

    public float Timer
    {
        get
        {
            return _Timer;
        }

        set
        {
            _Timer = value;
        }
    }

    public ChipType CurType
    {
        get
        {
            return _CurType;
        }

        set
        {
            _CurType = value;
        }
    }

    public int Num
    {
        get
        {
            return _Num;
        }

        set
        {
            _Num = value;
        }
    }

    public string Des
    {
        get
        {
            return _Des;
        }

        set
        {
            _Des = value;
        }
    }

    public CK_PanType PanType
    {
        get
        {
            return _PanType;
        }

        set
        {
            _PanType = value;
        }
    }

    /// <summary>
    /// The row needs at least seven columns (0–6). Text columns 1 and 5 are copied without a check,
    /// so an empty name or description is stored as an empty string.
    /// </summary>
    public CookPan Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if(string.IsNullOrEmpty(_strList[0]) == false)
        {
            _Level = int.Parse(_strList[0]);
        }
        _PanName = _strList[1];
        if(string.IsNullOrEmpty(_strList[2]) == false)
        {
            // InvariantCulture makes '.' the decimal separator on any device locale, so "2.5"
            // parses to 2.5f. A comma decimal could not reach here anyway, because it would split
            // the column.
            _Timer = float.Parse(_strList[2], System.Globalization.CultureInfo.InvariantCulture);
        }
        if (string.IsNullOrEmpty(_strList[3]) == false)
        {
            _CurType = ExMethod.Convert2EnumType<ChipType>(_strList[3]);
        }
        if (string.IsNullOrEmpty(_strList[4]) == false)
        {
            _Num = int.Parse(_strList[4]);
        }
        _Des = _strList[5];
        if (string.IsNullOrEmpty(_strList[6]) == false)
        {
            _PanType = ExMethod.Convert2EnumType<CK_PanType>(_strList[6]);
        }
        return this;
    }

    public override string ToString()
    {
        // The Timer value is formatted with the current culture here, unlike the invariant parsing
        // in Init.
        return Level + "\t" + PanName + "\t" + Timer + "\t" + CurType + "\t" + Num + "\t" + Des + "\t" + PanType;
    }
}
