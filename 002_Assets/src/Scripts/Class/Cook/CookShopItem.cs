/*
 * Represents one shop entry read from a comma-separated row: an index, a clothing flag, a name, up
 * to three content chip types each with a count, a buy-once flag, an integer count, an icon name
 * and an atlas. Init fills the fields by column position and returns the instance, and ToString
 * lists them tab-separated. GetShopItemDesc builds a one-line summary of the contents from the
 * three type/count pairs and the buy-once flag, taking type names from EnumTool.GetDesc.
 */
using UnityEngine;
using System;

/// <summary>
/// 商店项
/// 下标，是否服装，礼包名，礼包内容1，礼包数量1，礼包内容2，礼包数量2，礼包内容3，礼包数量3，是否只能购买一次，安潍灯次数，礼包图
/// </summary>
public class CookShopItem : IClassInit<CookShopItem>
{

    /// <summary>
    ///  下标
    /// </summary>
    private int _index;

    /// <summary>
    ///  是否服装
    /// </summary>
    private bool _isCloth;

    /// <summary>
    ///  礼包名
    /// </summary>
    private string _giftName;

    /// <summary>
    /// 礼包内容1
    /// </summary>
    private ChipType _giftContent1;

    /// <summary>
    /// 礼包数量1
    /// </summary>
    private int _contentNum1;

    /// <summary>
    /// 礼包内容2
    /// </summary>
    private ChipType _giftContent2;

    /// <summary>
    /// 礼包数量2
    /// </summary>
    private int _contentNum2;

    /// <summary>
    /// 礼包内容3
    /// </summary>
    private ChipType _giftContent3;

    /// <summary>
    /// 礼包数量3
    /// </summary>
    private int _contentNum3;

    /// <summary>
    /// 是否只能购买一次
    /// </summary>
    private bool _buyOnce;

    /// <summary>
    /// 安葩灯次数
    /// </summary>
    private int _lanternNum;

    /// <summary>
    /// 礼包图
    /// </summary>
    private string _iconName;

    private ATLAS_TYPE _atlas;		//使用的图集

    public CookShopItem()
    {

    }

    public int Index
    {
        get
        {
            return _index;
        }

        set
        {
            _index = value;
        }
    }

    public bool IsCloth
    {
        get
        {
            return _isCloth;
        }

        set
        {
            _isCloth = value;
        }
    }

    public string GiftName
    {
        get
        {
            return _giftName;
        }

        set
        {
            _giftName = value;
        }
    }

    public ChipType GiftContent1
    {
        get
        {
            return _giftContent1;
        }

        set
        {
            _giftContent1 = value;
        }
    }

    public int ContentNum1
    {
        get
        {
            return _contentNum1;
        }

        set
        {
            _contentNum1 = value;
        }
    }

    public ChipType GiftContent2
    {
        get
        {
            return _giftContent2;
        }

        set
        {
            _giftContent2 = value;
        }
    }

    public int ContentNum2
    {
        get
        {
            return _contentNum2;
        }

        set
        {
            _contentNum2 = value;
        }
    }

    public ChipType GiftContent3
    {
        get
        {
            return _giftContent3;
        }

        set
        {
            _giftContent3 = value;
        }
    }

    public int ContentNum3
    {
        get
        {
            return _contentNum3;
        }

        set
        {
            _contentNum3 = value;
        }
    }

    public bool BuyOnce
    {
        get
        {
            return _buyOnce;
        }

        set
        {
            _buyOnce = value;
        }
    }

    public int LanternNum
    {
        get
        {
            return _lanternNum;
        }

        set
        {
            _lanternNum = value;
        }
    }

    public string IconName
    {
        get
        {
            return _iconName;
        }

        set
        {
            _iconName = value;
        }
    }

    public ATLAS_TYPE Atlas
    {
        get
        {
            return _atlas;
        }

        set
        {
            _atlas = value;
        }
    }

    /// <summary>
    /// The row needs at least thirteen columns (0–12). Empty numeric, bool and enum columns leave
    /// their defaults of 0, false or the enum's zero value. The name in column 2 and the icon in
    /// column 11 are copied directly.
    /// </summary>
    public CookShopItem Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if(string.IsNullOrEmpty(_strList[0]) == false)
        {
            _index = int.Parse(_strList[0]);
        }
        if(string.IsNullOrEmpty(_strList[1]) == false)
        {
            // bool.Parse accepts "True" or "False" in any letter case, with surrounding whitespace
            // allowed. Values such as "1" or "0" throw FormatException.
            _isCloth = bool.Parse(_strList[1]);
        }
        _giftName = _strList[2];
        // The content/count pairs take columns 3–4, 5–6 and 7–8, in that order.
        if(string.IsNullOrEmpty(_strList[3]) == false)
        {
            _giftContent1 = ExMethod.Convert2EnumType<ChipType>(_strList[3]);
        }
        if(string.IsNullOrEmpty(_strList[4]) == false)
        {
            _contentNum1 = int.Parse(_strList[4]);
        }
        if (string.IsNullOrEmpty(_strList[5]) == false)
        {
            _giftContent2 = ExMethod.Convert2EnumType<ChipType>(_strList[5]);
        }
        if (string.IsNullOrEmpty(_strList[6]) == false)
        {
            _contentNum2 = int.Parse(_strList[6]);
        }
        if (string.IsNullOrEmpty(_strList[7]) == false)
        {
            _giftContent3 = ExMethod.Convert2EnumType<ChipType>(_strList[7]);
        }
        if (string.IsNullOrEmpty(_strList[8]) == false)
        {
            _contentNum3 = int.Parse(_strList[8]);
        }
        if(string.IsNullOrEmpty(_strList[9]) == false)
        {
            _buyOnce = bool.Parse(_strList[9]);
        }
        if (string.IsNullOrEmpty(_strList[10]) == false)
        {
            _lanternNum = int.Parse(_strList[10]);
        }
        _iconName = _strList[11];
        if (string.IsNullOrEmpty(_strList[12]) == false)
        {
            _atlas = ExMethod.Convert2EnumType<ATLAS_TYPE>(_strList[12]);
        }
        return this;
    }

    public override string ToString()
    {
        return Index + "\t" + IsCloth + "\t" + GiftName + "\t" + GiftContent1 + "\t" + ContentNum1 + "\t" + GiftContent2 + "\t" + ContentNum2 + "\t" + GiftContent3 + "\t" + ContentNum3 + "\t" + BuyOnce + "\t" + LanternNum + "\t" + IconName + "\t" + Atlas;
    }

    /// <summary>
    /// Example: content 1 whose description is D, count 2, the other two types ChipType.None with
    /// counts -1, and BuyOnce false gives "D*2". Type and count are tested separately, so a None
    /// type with a count still adds "*count". An empty count column leaves 0, which adds "*0"; only
    /// -1 suppresses the count.
    /// </summary>
    public string GetShopItemDesc()
    {
        string s0 = GiftContent1 == ChipType.None ? string.Empty : EnumTool.GetDesc(GiftContent1);
        string s1 = ContentNum1 == -1 ? string.Empty : "*" + ContentNum1;
        // The ',' separator is attached to the second and third type names. If the first type is
        // None and the second is not, the text starts with ','.
        string s2 = GiftContent2 == ChipType.None ? string.Empty : "," + EnumTool.GetDesc(GiftContent2);
        string s3 = ContentNum2 == -1 ? string.Empty : "*" + ContentNum2;
        string s4 = GiftContent3 == ChipType.None ? string.Empty : "," + EnumTool.GetDesc(GiftContent3);
        string s5 = ContentNum3 == -1 ? string.Empty : "*" + ContentNum3;
        // The buy-once note comes last, after all three pairs.
        string s6 = BuyOnce == true ? "(只能购买一次)" : string.Empty;
        return s0 + s1 + s2 + s3 + s4 + s5 + s6;
    }
}
