/*
 * Holds one row of touch-reward configuration: an ID; chance, min, max and limit values for coins
 * and for gems; a per-touch increase; a decay amount and interval; and full-state values for
 * duration, coin and gem amounts and their upper limits. Init parses seventeen integer columns by
 * position, each only when non-empty, and returns the same instance. The properties expose the
 * fields, and ToString prints them tab-separated in column order. Nothing here derives or
 * cross-checks values, so relations such as min not exceeding max hold only if the table supplies
 * them.
 */
using UnityEngine;
using System;

public class CookTouch : IClassInit<CookTouch>
{
    /// <summary>
    /// The row key, read from column 0.
    /// </summary>
    private int _ID;
    /// <summary>
    /// Coin values take columns 1–4 and gem values columns 5–8, each group in the order chance,
    /// min, max, limit.
    /// </summary>
    private int _CoinPro; /// <summary>
    ///金币概率
    /// </summary>
    private int _coinMin; /// <summary>
    ///金币数量min
    /// </summary>
    private int _coinMax; /// <summary>
    ///金币数量max
    /// </summary>
    private int _coinLimit; /// <summary>
    ///金币上限
    /// </summary>
    private int _GemPro; /// <summary>
    ///钻石概率
    /// </summary>
    private int _GemMin; /// <summary>
    ///钻石数量min
    /// </summary>
    private int _GemMax; /// <summary>
    ///钻石数量max
    /// </summary>
    private int _GemLimit; /// <summary>
    ///钻石上限
    /// </summary>
    private int _AddOnce; /// <summary>
    ///每点击增加心情
    /// </summary>
    private int _Decay; /// <summary>
    ///心情衰减(秒)
    /// </summary>
    private int _Second; /// <summary>
    ///衰减时间

    private int _fullTime;	//满状态持续时间(秒)
    private int _fullCoin;	//满状态金币
    private int _fullGem;	//满状态奖杯
    private int _fullCoinUpLimit;	//满状态金币上限
    private int _fullGemUpLimit;  //满状态钻石上限

    public CookTouch()
    {
    }

    public int ID
    {
        get
        {
            return _ID;
        }

        set
        {
            _ID = value;
        }
    }

    public int CoinPro
    {
        get
        {
            return _CoinPro;
        }

        set
        {
            _CoinPro = value;
        }
    }

    public int CoinMin
    {
        get
        {
            return _coinMin;
        }

        set
        {
            _coinMin = value;
        }
    }

    public int CoinMax
    {
        get
        {
            return _coinMax;
        }

        set
        {
            _coinMax = value;
        }
    }

    public int CoinLimit
    {
        get
        {
            return _coinLimit;
        }

        set
        {
            _coinLimit = value;
        }
    }

    public int GemPro
    {
        get
        {
            return _GemPro;
        }

        set
        {
            _GemPro = value;
        }
    }

    public int GemMin
    {
        get
        {
            return _GemMin;
        }

        set
        {
            _GemMin = value;
        }
    }

    public int GemMax
    {
        get
        {
            return _GemMax;
        }

        set
        {
            _GemMax = value;
        }
    }

    public int GemLimit
    {
        get
        {
            return _GemLimit;
        }

        set
        {
            _GemLimit = value;
        }
    }

    public int AddOnce
    {
        get
        {
            return _AddOnce;
        }

        set
        {
            _AddOnce = value;
        }
    }

    public int Decay
    {
        get
        {
            return _Decay;
        }

        set
        {
            _Decay = value;
        }
    }

    public int Second
    {
        get
        {
            return _Second;
        }

        set
        {
            _Second = value;
        }
    }

    public int FullTime
    {
        get
        {
            return _fullTime;
        }

        set
        {
            _fullTime = value;
        }
    }

    public int FullCoin
    {
        get
        {
            return _fullCoin;
        }

        set
        {
            _fullCoin = value;
        }
    }

    public int FullGem
    {
        get
        {
            return _fullGem;
        }

        set
        {
            _fullGem = value;
        }
    }

    public int FullCoinUpLimit
    {
        get
        {
            return _fullCoinUpLimit;
        }

        set
        {
            _fullCoinUpLimit = value;
        }
    }

    public int FullGemUpLimit
    {
        get
        {
            return _fullGemUpLimit;
        }

        set
        {
            _fullGemUpLimit = value;
        }
    }

    /// <summary>
    /// The row needs at least seventeen columns (0–16), otherwise indexing throws, and extra
    /// columns are ignored. An empty column leaves its field at 0. Non-numeric text makes int.Parse
    /// throw FormatException, which can happen after earlier fields on this instance were already
    /// set.
    /// </summary>
    public CookTouch Init(string _param)
    {

        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            // Example: "5,30,1,10,…" gives ID 5, CoinPro 30, CoinMin 1 and CoinMax 10.
            _ID = int.Parse(_strList[0]);
        }
        if (string.IsNullOrEmpty(_strList[1]) == false)
        {
            _CoinPro = int.Parse(_strList[1]);
        }
        if (string.IsNullOrEmpty(_strList[2]) == false)
        {
            _coinMin = int.Parse(_strList[2]);
        }
        if (string.IsNullOrEmpty(_strList[3]) == false)
        {
            _coinMax = int.Parse(_strList[3]);
        }
        if (string.IsNullOrEmpty(_strList[4]) == false)
        {
            _coinLimit = int.Parse(_strList[4]);
        }
        if (string.IsNullOrEmpty(_strList[5]) == false)
        {
            _GemPro = int.Parse(_strList[5]);
        }
        if (string.IsNullOrEmpty(_strList[6]) == false)
        {
            _GemMin = int.Parse(_strList[6]);
        }
        if (string.IsNullOrEmpty(_strList[7]) == false)
        {
            _GemMax = int.Parse(_strList[7]);
        }
        if (string.IsNullOrEmpty(_strList[8]) == false)
        {
            _GemLimit = int.Parse(_strList[8]);
        }
        if (string.IsNullOrEmpty(_strList[9]) == false)
        {
            // Columns 9–11 feed AddOnce, Decay and Second, in that order.
            _AddOnce = int.Parse(_strList[9]);
        }
        if (string.IsNullOrEmpty(_strList[10]) == false)
        {
            _Decay = int.Parse(_strList[10]);
        }
        if (string.IsNullOrEmpty(_strList[11]) == false)
        {
            _Second = int.Parse(_strList[11]);
        }
        if (string.IsNullOrEmpty(_strList[12]) == false)
        {
            // Columns 12–16 hold the full-state values in the order time, coin, gem, coin upper
            // limit, gem upper limit.
            _fullTime = int.Parse(_strList[12]);
        }
        if (string.IsNullOrEmpty(_strList[13]) == false)
        {
            _fullCoin = int.Parse(_strList[13]);
        }
        if (string.IsNullOrEmpty(_strList[14]) == false)
        {
            _fullGem = int.Parse(_strList[14]);
        }
        if (string.IsNullOrEmpty(_strList[15]) == false)
        {
            _fullCoinUpLimit = int.Parse(_strList[15]);
        }
        if (string.IsNullOrEmpty(_strList[16]) == false)
        {
            _fullGemUpLimit = int.Parse(_strList[16]);
        }
        return this;
    }

    public override string ToString()
    {
        // The fields are joined with tabs, one for each of the seventeen columns, in Init's order.
        return ID + "\t" + CoinPro + "\t" + CoinMin + "\t" + CoinMax + "\t" + CoinLimit + "\t" + GemPro + "\t" + GemMin + "\t" + GemMax + "\t" + GemLimit + "\t" + AddOnce + "\t" + Decay + "\t" + Second + "\t" + FullTime + "\t" + FullCoin + "\t" + FullGem + "\t" + FullCoinUpLimit + "\t" + FullGemUpLimit;
    }
}
