/*
 * Loads chip unlock rules from the XML resource at "XML/Chips" into a map keyed by hero type. The
 * RT, CT, CCN, CPP and CSP attributes of each Chip element become a RoleChipInfo: a hero type, an
 * UnlockChipInfo with the required chip item type and count, and purchase and sell price arrays
 * parsed from strings. GetHeroTypeByChipType scans the map for heroes whose unlock chip matches a
 * given type.
 */
using GameLogicNew.RoleLogicNew;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The chip item type and the number of it needed.
/// </summary>
public class UnlockChipInfo
{
    public StudyItemType CType { get; protected set; }
    public int CCount { get; protected set; }

    public UnlockChipInfo(StudyItemType _cType, int _cCount)
    {
        CType = _cType;
        CCount = _cCount;
    }

    public UnlockChipInfo(string _cTypeName, string _cCount)
    {
        CType = _cTypeName.Convert2EnumType<StudyItemType>();
        // int.Parse throws on an empty or non-numeric string, so CCN must hold an integer.
        CCount = int.Parse(_cCount);
    }

    public override string ToString()
    {
        // Type and count separated by two tabs.
        return CType.ToString() + "\t\t" + CCount;
    }
}

public class RoleChipInfo
{
    public int HType { get; protected set; }
    public UnlockChipInfo ChipNeedInfo { get; protected set; }
    public CurrencyTypeValuePair[] PurchasePriceArr { get; private set; }
    public CurrencyTypeValuePair[] SellPriceArr { get; private set; }

    public RoleChipInfo(int _hType, UnlockChipInfo _chipInfo, CurrencyTypeValuePair[] _purchasePair, CurrencyTypeValuePair[] _sellPair)
    {
        HType = _hType;
        ChipNeedInfo = _chipInfo;
        PurchasePriceArr = _purchasePair;
        SellPriceArr = _sellPair;
    }

    public RoleChipInfo(string _hTypeName, string _cTypeName, string _cCount, string _purchasePairStr, string _sellPairStr)
    {
        // The hero name is turned into the int key that ConfigInfoMap uses.
        HType = HeroType.GetTypeByName(_hTypeName);
        ChipNeedInfo = new UnlockChipInfo(_cTypeName, _cCount);
        PurchasePriceArr = _purchasePairStr.Conver2CurrencyTypeValuePairArr();
        SellPriceArr = _sellPairStr.Conver2CurrencyTypeValuePairArr();
    }

    public override string ToString()
    {
        // Name and chip info go on the first line; the purchase pairs and then the sell pairs
        // follow on the next line, tab separated.
        string result = HeroType.GetNameByType(HType) + "\t\t" + ChipNeedInfo + "\n";

        CurrencyTypeValuePair c = null;
        for (int i = 0; i < PurchasePriceArr.Length; i++)
        {
            c = PurchasePriceArr[i];
            result += "\t\t" + c.CurrencyType + "\t\t" + c.CurrencyValue;
        }

        for (int i = 0; i < SellPriceArr.Length; i++)
        {
            c = SellPriceArr[i];
            result += "\t\t" + c.CurrencyType + "\t\t" + c.CurrencyValue;
        }

        return result;
    }
}

public class ChipConfig
{
    public IDictionary<int, RoleChipInfo> ConfigInfoMap;

    public ChipConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        TextAsset configData = (TextAsset)Resources.Load("XML/Chips");
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external references in the XML are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(configData.text);
        ConfigInfoMap = new Dictionary<int, RoleChipInfo>();
        // Selects the Chip children of the root Chips element.
        XmlNodeList nodeLst = xmlDoc.SelectNodes("Chips/Chip");
        XmlElement xe = null;
        for (int i = 0; i < nodeLst.Count; i++)
        {
            xe = (XmlElement)nodeLst[i];
            RoleChipInfo info = new RoleChipInfo(
                xe.GetAttributeValue("RT", string.Empty),
                xe.GetAttributeValue("CT", string.Empty),
                xe.GetAttributeValue("CCN", string.Empty),
                xe.GetAttributeValue("CPP", string.Empty),
                xe.GetAttributeValue("CSP", string.Empty)
                );
            // Dictionary.Add throws on a duplicate hero type, so each hero may appear only once in
            // the XML.
            ConfigInfoMap.Add(info.HType, info);
        }

        // The text asset is released once it has been parsed into objects.
        Resources.UnloadAsset(configData);
    }

    public IList<int> GetHeroTypeByChipType(StudyItemType _chipType)
    {
        IList<int> result = new List<int>();
        foreach (var item in ConfigInfoMap)
        {
            // Returns an empty list when no hero needs this chip type.
            if (item.Value.ChipNeedInfo.CType.Equals(_chipType))
            {
                result.Add(item.Key);
            }
        }

        return result;
    }
}
