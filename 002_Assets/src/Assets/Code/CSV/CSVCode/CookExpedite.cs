using System;


/// <summary>
/// One row of 3 columns: food level, rank name and finish cost.
/// </summary>
public class CookExpedite : IClassInit<CookExpedite>
{
    /// <summary>
    /// 食物的级别
    /// </summary>
    private CK_BookLevel _FoodRank;
    /// <summary>
    /// 段位的名称
    /// </summary>
    private string _RANK;
    /// <summary>
    /// 加速的价格
    /// </summary>
    private int _CookFinshCost;

    #region 属性
    /// <summary>
    /// 食物的级别
    /// </summary>
    public CK_BookLevel FoodRank
    {
        set { _FoodRank = value; }
        get { return _FoodRank; }
    }
    /// <summary>
    /// 称号
    /// </summary>
    public string RANK
    {
        set { _RANK = value; }
        get { return _RANK; }
    }


    /// <summary>
    /// 完成的价格
    /// </summary>
    public int CookFinshCost
    {
        set { _CookFinshCost = value; }
        get { return _CookFinshCost; }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public CookExpedite Init(string _param)
    {
        // Every cell is required. An empty cost cell makes int.Parse throw, and a row with fewer
        // than 3 cells throws IndexOutOfRangeException.
        var _Param = _param.Split(',');
        _FoodRank = _Param[0].Convert2EnumType<CK_BookLevel>();
        _RANK = _Param[1];
        _CookFinshCost = int.Parse(_Param[2]);
        return this;
    }
    /// <summary>
    /// 重写ToString方法
    /// </summary>
    public override string ToString()
    {
        return FoodRank + "\t" + RANK + "\t" + CookFinshCost;
    }
    #endregion
}
