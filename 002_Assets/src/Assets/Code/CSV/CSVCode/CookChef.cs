/*
 * Holds one row of the eight-column chef table: a chef type, a name, a skill effect, two
 * food-type-and-number pairs, and a description. Init maps the comma-separated cells by position,
 * and ToString writes them back tab-separated in that order. The two comment lines above list the
 * column headers in the same order Init reads them.
 */
using System;

public class CookChef : IClassInit<CookChef>
{
    //ChefType   Name  SkillType   SkillType1  num1  SkillType2  num2  desc

    //厨师类型   名字   技能类型   食材类型    +%     食材类型   +%   技能描述（界面显示）

    #region 方法

    private CK_ChefType _chefType;

    private string _name;

    private CK_ChefEffect _SkillType;

    private CK_FoodType _SkillType1;

    private int _num1;

    private CK_FoodType _SkillType2;

    private int _num2;

    private string _Des;

    #region 属性

    public CK_ChefType ChefType
    {
        set { _chefType = value; }
        get { return _chefType; }
    }

    public string Name
    {
        set { _name = value; }
        get { return _name; }
    }

    public CK_ChefEffect SkillType
    {
        set { _SkillType = value; }
        get { return _SkillType; }
    }

    public CK_FoodType SkillType1
    {
        set { _SkillType1 = value; }
        get { return _SkillType1; }
    }

    public int Num1
    {
        set { _num1 = value; }
        get { return _num1; }
    }

    public CK_FoodType SkillType2
    {
        set { _SkillType2 = value; }
        get { return _SkillType2; }
    }

    public int Num2
    {
        set { _num2 = value; }
        get { return _num2; }
    }

    public string Des
    {
        set { _Des = value; }
        get { return _Des; }
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public CookChef Init(string _param)
    {
        // Needs at least eight cells. Name at cell 1 and Des at cell 7 are copied verbatim. The
        // other six cells are written only when non-empty: four enums through Convert2EnumType,
        // and Num1 and Num2 through int.Parse.
        var _Param = _param.Split(',');
        if (!string.IsNullOrEmpty(_Param[0])) _chefType = _Param[0].Convert2EnumType<CK_ChefType>();
        _name = _Param[1];
        if (!string.IsNullOrEmpty(_Param[2])) _SkillType = _Param[2].Convert2EnumType<CK_ChefEffect>();
        // SkillType1 at cell 3 pairs with Num1 at cell 4, and SkillType2 at cell 5 pairs with Num2
        // at cell 6. A blank pair keeps both of its defaults.
        if (!string.IsNullOrEmpty(_Param[3])) _SkillType1 = _Param[3].Convert2EnumType<CK_FoodType>();
        if (!string.IsNullOrEmpty(_Param[4])) _num1 = int.Parse(_Param[4]);
        if (!string.IsNullOrEmpty(_Param[5])) _SkillType2 = _Param[5].Convert2EnumType<CK_FoodType>();
        if (!string.IsNullOrEmpty(_Param[6])) _num2 = int.Parse(_Param[6]);
        _Des = _Param[7];
        return this;
    }
    /// <summary>
    /// 重写ToString方法
    /// </summary>
    public override string ToString()
    {
        return ChefType + "\t" + Name + "\t" + SkillType + "\t" + SkillType1 + "\t" + Num1 + "\t" + SkillType2 + "\t" + Num2 + "\t" + Des;
    }

    #endregion

    #endregion
}
