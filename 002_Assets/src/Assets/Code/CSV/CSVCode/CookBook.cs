/*
 * Holds one row of the cookbook table. A row has a menu, a rank, a food type, a description, a
 * time, a base experience value, up to four material-and-count pairs, source text, a panel to
 * open, a level ID and a ticket type. Init maps the eighteen comma-separated cells by position,
 * and ToString writes them back tab-separated in the same order. Each property only reads or
 * writes its field, so Init is the only place that interprets text.
 */
using System;

/// <summary>
/// 工艺书类
/// </summary>
public class CookBook : IClassInit<CookBook>
{
    /// <summary>Id</summary>
    private CK_MenuType _Menu;
    /// <summary>级别</summary>
    private CK_BookLevel _Rank;
    /// <summary>
    /// 工艺书类型 ：主菜 主食 小吃 饮品 水果
    /// </summary>
    private CK_FoodType _FoodType;
    /// <summary>
    /// 描述
    /// </summary>
    private string _Des;
    /// <summary>
    /// 制作时间
    /// </summary>
    private int _Time;
    /// <summary>
    /// 对应的基础经验值
    /// </summary>
    private int _Exp;
    /// <summary>
    /// 材料1ID
    /// </summary>
    private CK_Material _M1;
    /// <summary>
    /// 消耗数量
    /// </summary>
    private int _N1;
    /// <summary>
    /// 材料2ID
    /// </summary>
    private CK_Material _M2;
    /// <summary>
    /// 材料2
    /// </summary>
    private int _N2;
    /// <summary>
    /// 材料3ID
    /// </summary>
    private CK_Material _M3;
    /// <summary>
    /// 材料3
    /// </summary>
    private int _N3;
    /// <summary>
    /// 材料4ID
    /// </summary>
    private CK_Material _M4;
    /// <summary>
    /// 材料4
    /// </summary>
    private int _N4;
    /// <summary>
    /// 途径描述
    /// </summary>
    private string _from;
    /// <summary>
    /// 界面跳转
    /// </summary>
    private PANEL_NAME _intoPanel;
    /// <summary>
    /// 关卡ID
    /// </summary>
    private int _levelID;
    /// <summary>
    /// 门票类型
    /// </summary>
    private int _ticketType;

    #region 方法

    //Menu   Rank      FoodType        Des  Time      Exp     M1    N1     M2      N2     M3    N3    M4    N4

    //Id   Lv  FoodTpye    描述   制作时间      基础exp     材料        


    #region 属性

    public CK_MenuType Menu
    {
        set { _Menu = value; }
        get { return _Menu; }
    }

    public CK_BookLevel Rank
    {
        set { _Rank = value; }
        get { return _Rank; }
    }
    public CK_FoodType FoodType
    {
        set { _FoodType = value; }
        get { return _FoodType; }
    }

    public string Des
    {
        set { _Des = value; }
        get { return _Des; }
    }

    public int Time
    {
        set { _Time = value; }
        get { return _Time; }
    }

    public int Exp
    {
        set { _Exp = value; }
        get { return _Exp; }
    }

    public CK_Material M1
    {
        set { _M1 = value; }
        get { return _M1; }
    }

    public int N1
    {
        set { _N1 = value; }
        get { return _N1; }
    }

    public CK_Material M2
    {
        set { _M2 = value; }
        get { return _M2; }
    }

    public int N2
    {
        set { _N2 = value; }
        get { return _N2; }
    }

    public CK_Material M3
    {
        set { _M3 = value; }
        get { return _M3; }
    }

    public int N3
    {
        set { _N3 = value; }
        get { return _N3; }
    }

    public CK_Material M4
    {
        set { _M4 = value; }
        get { return _M4; }
    }

    public int N4
    {
        set { _N4 = value; }
        get { return _N4; }
    }

    public string From
    {
        set { _from = value; }
        get { return _from; }
    }

    public PANEL_NAME IntoPanel
    {
        set { _intoPanel = value; }
        get { return _intoPanel; }
    }

    public int LevelID
    {
        set { _levelID = value; }
        get { return _levelID; }
    }

    public int TicketType
    {
        set { _ticketType = value; }
        get { return _ticketType; }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public CookBook Init(string _param)
    {
        // The line must have at least eighteen cells (indexes 0 to 17), or indexing throws
        // IndexOutOfRangeException. The header notes above name only the first fourteen columns;
        // From, IntoPanel, LevelID and TicketType come from cells 14 to 17.
        var _Param = _param.Split(',');
        // Every typed cell is written only when it is non-empty, so a blank keeps the current
        // value, which on a new instance is 0 or the enum's zero value. Enum cells go through the
        // Convert2EnumType string extension.
        if (!string.IsNullOrEmpty(_Param[0])) _Menu = _Param[0].Convert2EnumType<CK_MenuType>();
        if (!string.IsNullOrEmpty(_Param[1])) _Rank = _Param[1].Convert2EnumType<CK_BookLevel>();
        if (!string.IsNullOrEmpty(_Param[2])) _FoodType = _Param[2].Convert2EnumType<CK_FoodType>();
        // Des here and _from at cell 14 are copied without checks, so a blank cell becomes an
        // empty string rather than null.
        _Des = _Param[3];
        if (!string.IsNullOrEmpty(_Param[4])) _Time = int.Parse(_Param[4]);
        if (!string.IsNullOrEmpty(_Param[5])) _Exp = int.Parse(_Param[5]);
        // Materials and counts alternate: M1 is at cell 6 with N1 at 7, through M4 at cell 12 with
        // N4 at 13. Leaving cells 10 to 13 blank leaves M3, N3, M4 and N4 at their defaults.
        if (!string.IsNullOrEmpty(_Param[6])) _M1 = _Param[6].Convert2EnumType<CK_Material>();
        if (!string.IsNullOrEmpty(_Param[7])) _N1 = int.Parse(_Param[7]);
        if (!string.IsNullOrEmpty(_Param[8])) _M2 = _Param[8].Convert2EnumType<CK_Material>();
        if (!string.IsNullOrEmpty(_Param[9])) _N2 = int.Parse(_Param[9]);
        if (!string.IsNullOrEmpty(_Param[10])) _M3 = _Param[10].Convert2EnumType<CK_Material>();
        if (!string.IsNullOrEmpty(_Param[11])) _N3 = int.Parse(_Param[11]);
        if (!string.IsNullOrEmpty(_Param[12])) _M4 = _Param[12].Convert2EnumType<CK_Material>();
        if (!string.IsNullOrEmpty(_Param[13])) _N4 = int.Parse(_Param[13]);
        _from = _Param[14];
        // Non-numeric text in any int cell makes int.Parse throw FormatException, which aborts the
        // whole row.
        if (!string.IsNullOrEmpty(_Param[15])) _intoPanel = _Param[15].Convert2EnumType<PANEL_NAME>();
        if (!string.IsNullOrEmpty(_Param[16])) _levelID = int.Parse(_Param[16]);
        if (!string.IsNullOrEmpty(_Param[17])) _ticketType = int.Parse(_Param[17]);
        return this;
    }
    /// <summary>
    /// 重写ToString方法
    /// </summary>
    public override string ToString()
    {
        // Emits all eighteen values in the order Init reads them, so each output field lines up
        // with its source column.
        return Menu + "\t" + Rank + "\t" + FoodType + "\t" + Des + "\t" + Time + "\t" + Exp + "\t" + M1 + "\t" + N1 + "\t" + M2 + "\t" + N2 + "\t" + M3 + "\t" + N3 + "\t" + M4 + "\t" + N4 + "\t" + From + "\t" + IntoPanel + "\t" + LevelID + "\t" + TicketType;
    }
    #endregion

    #endregion
}
