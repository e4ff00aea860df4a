/*
 * Pairs a CK_FoodType with a text. Init reads the enum from cell 0 through Convert2EnumType and
 * copies cell 1 as-is, with no empty checks, so the line needs at least two cells. ToString joins
 * both values with a tab.
 */
using System;

public class CookFoodType : IClassInit<CookFoodType>
{

    #region 方法

    private CK_FoodType _TypeName;

    private string _FoodType;

    #region 属性

    public CK_FoodType TypeName
    {
        set { _TypeName = value; }
        get { return _TypeName; }
    }

    public string FoodType
    {
        set { _FoodType = value; }
        get { return _FoodType; }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public CookFoodType Init(string _param)
    {
        var _Param = _param.Split(',');
        _TypeName = _Param[0].Convert2EnumType<CK_FoodType>();
        _FoodType = _Param[1];
        return this;
    }
    /// <summary>
    /// 重写ToString方法
    /// </summary>
    public override string ToString()
    {
        return TypeName + "\t" + FoodType;
    }

    #endregion

    #endregion
}
