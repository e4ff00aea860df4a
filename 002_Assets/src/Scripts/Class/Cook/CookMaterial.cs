/*
 * Describes one cooking material loaded from a comma-separated row: a name, a level and a chip
 * type as enums, buy and sell prices, description text, two strings about where it is obtained,
 * and a panel enum with an integer parameter. Init fills the fields by column position and returns
 * the same instance. The properties expose those fields, and ToString lists them tab-separated in
 * column order.
 */
using UnityEngine;
using System;

public class CookMaterial : IClassInit<CookMaterial>
{
    private CK_Material _Name;      /// <summary>
    ///材料名称
    /// </summary>
    private CK_MatLevel _Rank;      /// <summary>
    /// 材料等级
    /// </summary>
    private ChipType _CurType;      /// <summary>
    /// 材料图片
    /// </summary>
    private int _Buy;               /// <summary>
    /// 购买花费
    /// </summary>
    private int _Sell;              /// <summary>
    /// 出售价钱
    /// </summary>
    private string _Des;            /// <summary>
    /// 材料描述
    /// </summary>
    private string _PathType;			//获取途径
    private string _PathDes;			//描述

    /// <summary>
    /// Filled from column 8, next to _paramID in column 9. Both keep their defaults when their
    /// columns are empty.
    /// </summary>
    private PANEL_NAME _intoPanel;          /// <summary>
    ///提示按钮跳转目标
    /// </summary>
    private int _paramID;
    public CookMaterial()
    {

    }

    public CK_Material Name
    {
        get
        {
            return _Name;
        }

        set
        {
            _Name = value;
        }
    }

    public CK_MatLevel Rank
    {
        get
        {
            return _Rank;
        }

        set
        {
            _Rank = value;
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

    public int Buy
    {
        get
        {
            return _Buy;
        }

        set
        {
            _Buy = value;
        }
    }

    public int Sell
    {
        get
        {
            return _Sell;
        }

        set
        {
            _Sell = value;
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

    public string PathType
    {
        get
        {
            return _PathType;
        }

        set
        {
            _PathType = value;
        }
    }

    public string PathDes
    {
        get
        {
            return _PathDes;
        }

        set
        {
            _PathDes = value;
        }
    }

    public PANEL_NAME IntoPanel
    {
        get
        {
            return _intoPanel;
        }

        set
        {
            _intoPanel = value;
        }
    }

    public int ParamID
    {
        get
        {
            return _paramID;
        }

        set
        {
            _paramID = value;
        }
    }

    /// <summary>
    /// The row needs at least ten columns, or indexing throws IndexOutOfRangeException. Enum and
    /// integer columns are converted only when non-empty, so an empty one leaves 0 or the enum's
    /// zero value. Text columns 5–7 are copied as they are, empty strings included.
    /// </summary>
    public CookMaterial Init(string _param)
    {
        // The row is split on every comma, so description or path text that contains a comma
        // shifts every later column by one.
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            // Enum columns pass their raw text to ExMethod.Convert2EnumType.
            _Name = ExMethod.Convert2EnumType<CK_Material>(_strList[0]);
        }
        if (string.IsNullOrEmpty(_strList[1]) == false)
        {
            _Rank = ExMethod.Convert2EnumType<CK_MatLevel>(_strList[1]);
        }
        if (string.IsNullOrEmpty(_strList[2]) == false)
        {
            _CurType = ExMethod.Convert2EnumType<ChipType>(_strList[2]);
        }
        if (string.IsNullOrEmpty(_strList[3]) == false)
        {
            _Buy = int.Parse(_strList[3]);
        }
        if (string.IsNullOrEmpty(_strList[4]) == false)
        {
            _Sell = int.Parse(_strList[4]);
        }
        // An empty text column becomes an empty string, never null, because Split does not produce
        // null entries.
        _Des = _strList[5];
        _PathType = _strList[6];
        _PathDes = _strList[7];
        if (string.IsNullOrEmpty(_strList[8]) == false)
        {
            _intoPanel = ExMethod.Convert2EnumType<PANEL_NAME>(_strList[8]);
        }
        if (string.IsNullOrEmpty(_strList[9]) == false)
        {
            _paramID = int.Parse(_strList[9]);
        }
        return this;
    }

    public override string ToString()
    {
        // The fields are joined with tabs in the column order Init uses.
        return Name + "\t" + Rank + "\t" + CurType + "\t" + Buy + "\t" + Sell + "\t" + Des + "\t" + PathType + "\t" + PathDes + "\t" + IntoPanel + "\t" + ParamID;
    }
}
