/*
 * Holds one row of an eight-column table: a menu, a quality, two effect-and-number pairs, a DN
 * value and a price. Init fills the fields by position from a comma-separated line. ToString
 * writes them back tab-separated in the same order.
 */
using System;

public class CookDelicious : IClassInit<CookDelicious>
{

    //Menu Quality Type1    N1   Type2  N2   DN  Price

    //商店　品质     Tpe+2%    Tpe+2%    +3%      100



    #region 方法
    /// <summary>Id</summary>
    private CK_MenuType _Menu;
    /// <summary>级别</summary>
    private CK_FoodQuality _Quality;
    /// <summary>
    /// 效果1
    /// </summary>
    private CK_Effect _Type1;
    /// <summary>
    /// 消耗数量1
    /// </summary>
    private int _N1;
    /// <summary>
    /// 效果2
    /// </summary>
    private CK_Effect _Type2;
    /// <summary>
    /// 消耗数量2
    /// </summary>
    private int _N2;
    /// <summary>
    /// 负面值
    /// </summary>
    private int _DN;
    /// <summary>
    /// 价格
    /// </summary>
    private int _Price;

    #region 属性

    public CK_MenuType Menu
    {
        set { _Menu = value; }
        get { return _Menu; }
    }

    public CK_FoodQuality Quality
    {
        set { _Quality = value; }
        get { return _Quality; }
    }

    public CK_Effect Type1
    {
        set { _Type1 = value; }
        get { return _Type1; }
    }

    public int N1
    {
        set { _N1 = value; }
        get { return _N1; }
    }

    public CK_Effect Type2
    {
        set { _Type2 = value; }
        get { return _Type2; }
    }

    public int N2
    {
        set { _N2 = value; }
        get { return _N2; }
    }
    public int DN
    {
        set { _DN = value; }
        get { return _DN; }
    }
    public int Price
    {
        set { _Price = value; }
        get { return _Price; }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public CookDelicious Init(string _param)
    {
        // Unlike CookBook and CookChef, no cell is checked for emptiness here. N1, N2, DN and
        // Price go straight to int.Parse, so a blank or non-numeric cell throws FormatException,
        // and fewer than eight cells throws IndexOutOfRangeException.
        var _Param = _param.Split(',');
        _Menu = _Param[0].Convert2EnumType<CK_MenuType>();
        _Quality = _Param[1].Convert2EnumType<CK_FoodQuality>();
        // Type1 and N1 sit at cells 2 and 3, and Type2 and N2 at cells 4 and 5. DN at cell 6 and
        // Price at cell 7 follow.
        _Type1 = _Param[2].Convert2EnumType<CK_Effect>();
        _N1 = int.Parse(_Param[3]);
        _Type2 = _Param[4].Convert2EnumType<CK_Effect>();
        _N2 = int.Parse(_Param[5]);
        _DN = int.Parse(_Param[6]);
        _Price = int.Parse(_Param[7]);
        return this;
    }
    /// <summary>
    /// 重写ToString方法
    /// </summary>
    public override string ToString()
    {
        return Menu + "\t" + Quality + "\t" + Type1 + "\t" + N1 + "\t" + Type2 + "\t" + N2 + "\t" + DN + "\t" + Price;
    }

    #endregion

    #endregion
}
