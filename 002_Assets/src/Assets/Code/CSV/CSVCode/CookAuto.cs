/*
 * Holds one row of the automatic cooking table: an ID, an offline time and three tiers, each made
 * of a CK_BookLevel with a maximum and a minimum count. Init fills the eleven fields by position
 * from a comma-separated line. ToString writes them back tab-separated in the same order. The
 * properties only read or write their fields, so Init is the only place that interprets text.
 */
using System;

/// <summary>
/// 自动做饭 表单类
/// </summary>
public class CookAuto : IClassInit<CookAuto>
{
    /// <summary>
    /// Fields are declared in column order: _ID is cell 0 and _P3Min is cell 10. Each tier's level,
    /// maximum and minimum occupy three consecutive cells, starting at cells 2, 5 and 8.
    /// </summary>
    private int _ID;
    /// <summary>
    /// 离线时间
    /// </summary>
    private int _OffTime;
    /// <summary>
    /// 离线时间段 1 级别
    /// </summary>
    private CK_BookLevel _L1;
    /// <summary>
    /// 离线时间段 1 级 最大制作量
    /// </summary>
    private int _P1Max;
    /// <summary>
    /// 离线时间段 1 级 最小制作量
    /// </summary>
    private int _P1Min;
    /// <summary>
    /// 离线时间段 2 级别
    /// </summary>
    private CK_BookLevel _L2;
    /// <summary>
    /// 离线时间段 2 级 最大制作量
    /// </summary>
    private int _P2Max;
    /// <summary>
    /// 离线时间段 2 级 最小制作量
    /// </summary>
    private int _P2MIn;
    /// <summary>
    /// 离线时间段 3 级别
    /// </summary>
    private CK_BookLevel _L3;
    /// <summary>
    /// 离线时间段 3 级 最大制作量
    /// </summary>
    private int _P3Max;
    /// <summary>
    /// 离线时间段 3 级 最小制作量
    /// </summary>
    private int _P3Min;

    public int ID
    {
        set { _ID = value; }
        get { return _ID; }
    }

    public int OffTime
    {
        set { _OffTime = value; }
        get { return _OffTime; }
    }

    public CK_BookLevel L1
    {
        set { _L1 = value; }
        get { return _L1; }
    }

    public int P1Max
    {
        set { _P1Max = value; }
        get { return _P1Max; }
    }

    public int P1Min
    {
        set { _P1Min = value; }
        get { return _P1Min; }
    }

    public CK_BookLevel L2
    {
        set { _L2 = value; }
        get { return _L2; }
    }

    public int P2Max
    {
        set { _P2Max = value; }
        get { return _P2Max; }
    }

    public int P2MIn
    {
        set { _P2MIn = value; }
        get { return _P2MIn; }
    }

    public CK_BookLevel L3
    {
        set { _L3 = value; }
        get { return _L3; }
    }

    public int P3Max
    {
        set { _P3Max = value; }
        get { return _P3Max; }
    }

    public int P3Min
    {
        set { _P3Min = value; }
        get { return _P3Min; }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public CookAuto Init(string _param)
    {
        // The line needs at least eleven cells, or indexing throws IndexOutOfRangeException. Each
        // cell is written only when non-empty. For example, a line holding 7, 120 and nine blank
        // cells sets ID and OffTime, and on a new instance leaves every tier at 0 or the enum's
        // zero value.
        var _Param = _param.Split(',');
        if (!string.IsNullOrEmpty(_Param[0])) _ID = int.Parse(_Param[0]);
        if (!string.IsNullOrEmpty(_Param[1])) _OffTime = int.Parse(_Param[1]);
        // Level cells go through the Convert2EnumType string extension. Count cells go through
        // int.Parse, which throws FormatException on non-numeric text.
        if (!string.IsNullOrEmpty(_Param[2])) _L1 = _Param[2].Convert2EnumType<CK_BookLevel>();
        if (!string.IsNullOrEmpty(_Param[3])) _P1Max = int.Parse(_Param[3]);
        if (!string.IsNullOrEmpty(_Param[4])) _P1Min = int.Parse(_Param[4]);
        if (!string.IsNullOrEmpty(_Param[5])) _L2 = _Param[5].Convert2EnumType<CK_BookLevel>();
        if (!string.IsNullOrEmpty(_Param[6])) _P2Max = int.Parse(_Param[6]);
        if (!string.IsNullOrEmpty(_Param[7])) _P2MIn = int.Parse(_Param[7]);
        if (!string.IsNullOrEmpty(_Param[8])) _L3 = _Param[8].Convert2EnumType<CK_BookLevel>();
        if (!string.IsNullOrEmpty(_Param[9])) _P3Max = int.Parse(_Param[9]);
        if (!string.IsNullOrEmpty(_Param[10])) _P3Min = int.Parse(_Param[10]);
        return this;
    }
    /// <summary>
    /// 重写ToString方法
    /// </summary>
    public override string ToString()
    {
        // Enum fields print through the enum's own ToString, so they appear as member names.
        return ID + "\t" + OffTime + "\t" + L1 + "\t" + P1Max + "\t" + P1Min + "\t" + L2 + "\t" + P2Max + "\t" + P2MIn + "\t" + L3 + "\t" + P3Max + "\t" + P3Min;
    }
}
