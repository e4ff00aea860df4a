/*
 * Pairs a currency type with an amount held as Int, and raises change callbacks whenever the
 * amount is set. UseCurrency and AddCurrency raise the expend or obtain event, update the amount
 * and store it through LocalInfoLogic under the currency type's name. The constructors accept a
 * typed pair, two strings, or one "TYPE:value" string. GetCurrencyNeed4Purchase scales a price
 * list by an item count.
 */
using System;

/// <summary>
/// 货币类型与数值对
/// </summary>
public class CurrencyTypeValuePair
{
    /// <summary>
    /// Stored as Int, which the code converts to and from int.
    /// </summary>
    private Int currencyValue;//货币数值

    public CurrencyTypeValuePair(CURRENCY_TYPE _currencyType, int _currencyValue)
    {
        CurrencyType = _currencyType;
        CurrencyValue = _currencyValue;
    }

    public CurrencyTypeValuePair(string _currencyTypeStr, string _currencyValueStr)
    {
        CurrencyType = _currencyTypeStr.Convert2EnumType<CURRENCY_TYPE>();
        CurrencyValue = int.Parse(_currencyValueStr);
    }

    public CurrencyTypeValuePair(string _keyValuePairStr)
    {
        // "GOLD:100" gives GOLD and 100. Any segments after the second are ignored.
        string[] strArr = _keyValuePairStr.Split(':');
        CurrencyType = strArr[0].Convert2EnumType<CURRENCY_TYPE>();
        CurrencyValue = int.Parse(strArr[1]);
    }

    public CURRENCY_TYPE CurrencyType { get; private set; }//货币类型
    public Int CurrencyValue
    {
        get { return currencyValue; }
        private set
        {
            currencyValue = value;

            // Both callbacks also run during construction. The field-initialised no-op delegate is
            // already set by then, but no event handlers can be attached yet.
            if (OnCurrencyNumChange != null)
            {
                OnCurrencyNumChange(value);
            }

            if (OnCurrencyNumChangeEvent != null)
            {
                OnCurrencyNumChangeEvent(value);
            }
        }
    }//货币具体数值

    public event Action<int> OnCurrencyNumChangeEvent;
    public Action<int> OnCurrencyNumChange = (_currencyValue) => { };//货币数量发生变化时的事件

    /// <summary>
    /// 花钱
    /// </summary>
    /// <param name="_delta"></param>
    /// <returns>返回值表示消费是否成功</returns>
    public virtual bool UseCurrency(int _delta)
    {
        if (CurrencyValue >= _delta)
        {
            // Handlers run before the amount drops, so they still see the old value.
            if (OnCurrencyExpendEvent != null)
            {
                OnCurrencyExpendEvent(_delta);
            }

            CurrencyValue -= _delta;
            // The new amount is persisted with the currency type's name as the key.
            LocalInfoLogic.m_pIns.SetInt(CurrencyType.ToString(), CurrencyValue);

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 挣钱
    /// </summary>
    /// <param name="_delta"></param>
    /// <returns>返回值表示获取货币是否成功[获取的货币加上钱包中已有的钱不会超过int类型的最大值]</returns>
    public virtual bool AddCurrency(int _delta)
    {
        int delta = CurrencyValue + _delta;
        if (delta <= int.MaxValue)
        {
            // As with spending, handlers run before the amount changes.
            if (OnCurrencyObtainEvent != null)
            {
                OnCurrencyObtainEvent(_delta);
            }

            CurrencyValue = delta;
            LocalInfoLogic.m_pIns.SetInt(CurrencyType.ToString(), CurrencyValue);

            return true;
        }
        else
        {
            return false;
        }
    }

    public event Action<int> OnCurrencyObtainEvent;//货币获取事件,委托参数传入获取的货币数量
    public event Action<int> OnCurrencyExpendEvent;//货币消费事件,委托参数传入消费的货币数量

    public static CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(CurrencyTypeValuePair[] _cn41, int _itemNum)
    {
        System.Collections.Generic.List<CurrencyTypeValuePair> results = new System.Collections.Generic.List<CurrencyTypeValuePair>();

        CurrencyTypeValuePair tmp = null;
        for (int i = 0; i < _cn41.Length; i++)
        {
            tmp = _cn41[i];
            // Each entry becomes a new pair and the input array is left as it was; GOLD 100 with 3
            // items gives GOLD 300.
            CurrencyTypeValuePair c = new CurrencyTypeValuePair(tmp.CurrencyType, tmp.CurrencyValue * _itemNum);
            results.Add(c);
        }

        return results.ToArray();
    }
}
