/*
 * Pairs an effect type enum with an integer limit, loaded from a two-column comma-separated row by
 * Init and printed tab-separated by ToString.
 */
using UnityEngine;
using System;

/// <summary>
/// 各类效果的上限
/// </summary>
public class FoodEffectLimit : IClassInit<FoodEffectLimit>
{

    /// <summary>
    ///  效果类型
    /// </summary>
    private CK_Effect _effectType;

    /// <summary>
    ///  效果上限
    /// </summary>
    private int _effectLimit;

    public FoodEffectLimit()
    {
    }

    public CK_Effect EffectType
    {
        get
        {
            return _effectType;
        }

        set
        {
            _effectType = value;
        }
    }

    public int EffectLimit
    {
        get
        {
            return _effectLimit;
        }

        set
        {
            _effectLimit = value;
        }
    }

    /// <summary>
    /// Either column may be empty, leaving the enum's zero value or 0. A row with no comma has no
    /// column 1, so indexing throws IndexOutOfRangeException.
    /// </summary>
    public FoodEffectLimit Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            _effectType = ExMethod.Convert2EnumType<CK_Effect>(_strList[0]);
        }
        if (string.IsNullOrEmpty(_strList[1]) == false)
        {
            _effectLimit = int.Parse(_strList[1]);
        }
        return this;
    }

    public override string ToString()
    {
        return EffectType + "\t" + EffectLimit;
    }
}
