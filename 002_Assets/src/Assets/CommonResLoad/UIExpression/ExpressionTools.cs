/*
 * Loads each hero type's ExpressionSO from Resources once and serves later calls from a static
 * dictionary shared by all callers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExpressionTools
{
    #region ABOUT VARIABLE
    private static IDictionary<int, ExpressionSO> _expressionMap;
    protected static IDictionary<int, ExpressionSO> expressionMap
    {
        get
        {
            if (null == _expressionMap)
            {
                _expressionMap = new Dictionary<int, ExpressionSO>();
            }
            return _expressionMap;
        }
    }
    #endregion

    #region ABOUT FUNCTIION-UTILITY
    public static ExpressionSO LoadExpression(int _heroType)
    {
        if (!expressionMap.ContainsKey(_heroType))
        {
            // Hero type 3 maps to ExpressionInfo/Expression3; a missing asset leaves null cached
            // for that type.
            expressionMap.Add(_heroType, Resources.Load<ExpressionSO>("ExpressionInfo/Expression" + _heroType));
        }
        return expressionMap[_heroType];
    }
    #endregion
}
