/*
 * Builds the magic box configuration from the XML text resource XML/MagicBoxes when a
 * MagicBoxConfig is constructed. Each Item element becomes a MagicBoxInfo keyed by its IT type.
 * Each IU child becomes a CurrencyNeedAdvance keyed by its LV level, holding the UC, PP and SP
 * currency arrays and an EV float. The root element's Name and Desc go into MagicBoxConfigInfo
 * together with the finished type map. The other classes are plain holders with private setters,
 * apart from the public maps and EV.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;


public class MagicBoxConfig
{
    public MagicBoxConfigInfo MBConfigInfo;

    public MagicBoxConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        // The cast requires the resource to exist and to be a TextAsset.
        TextAsset mbResAsset = (TextAsset)Resources.Load("XML/MagicBoxes");

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(mbResAsset.text);
        IDictionary<MagicBoxType, MagicBoxInfo> tmpMap = new Dictionary<MagicBoxType, MagicBoxInfo>();

        XmlNodeList nl = doc.SelectNodes(@"MagicBoxes/Item");
        XmlElement xe = null;
        for (int i = 0; i < nl.Count; ++i)
        {
            xe = (XmlElement)nl[i];

            // get MagicBoxInfo
            MagicBoxInfo curMBInfo = new MagicBoxInfo(xe.GetAttributeValue("IT"), xe.GetAttributeValue("Name"), xe.GetAttributeValue("Desc"));

            // get levelMap
            IDictionary<int, CurrencyNeedAdvance> levelMap = new Dictionary<int, CurrencyNeedAdvance>();
            XmlNodeList highNl = nl[i].SelectNodes("IU");
            XmlElement highXe = null;
            for (int j = 0; j < highNl.Count; ++j)
            {
                highXe = (XmlElement)highNl[j];

                // PP and SP receive a fallback string in the call. EV is parsed with the invariant
                // culture, so a '.' decimal reads the same under any device locale; int.Parse and
                // float.Parse throw on malformed text.
                CurrencyNeedAdvance curCurrencyNeed = new CurrencyNeedAdvance(int.Parse(highXe.GetAttributeValue("LV")), highXe.GetAttributeValue("UC").Conver2CurrencyTypeValuePairArr(), highXe.GetAttributeValue("PP", "GOLD:1000;GEM:20;").Conver2CurrencyTypeValuePairArr(),
                    highXe.GetAttributeValue("SP", "GOLD:1000;GEM:20;").Conver2CurrencyTypeValuePairArr(), float.Parse(highXe.GetAttributeValue("EV"), System.Globalization.CultureInfo.InvariantCulture));
                // Dictionary.Add throws ArgumentException on a repeated LV within one Item, and
                // the type map below does the same on a repeated IT.
                levelMap.Add(curCurrencyNeed.Level, curCurrencyNeed);
            }

            curMBInfo.SetMap(levelMap);

            tmpMap.Add(curMBInfo.MBType, curMBInfo);
        }

        XmlNode mbNode = doc.SelectSingleNode(@"MagicBoxes");
        XmlElement mbXe = (XmlElement)mbNode;
        MBConfigInfo = new MagicBoxConfigInfo(mbXe.GetAttributeValue("Name"), mbXe.GetAttributeValue("Desc"));
        MBConfigInfo.SetMBConfigMap(tmpMap);

        // The text asset is released after parsing; only the built objects are kept.
        Resources.UnloadAsset(mbResAsset);
    }
}

public class CurrencyNeed
{
    public CurrencyNeed(int _level, CurrencyTypeValuePair[] _ucArr, CurrencyTypeValuePair[] _ppArr, CurrencyTypeValuePair[] _spArr)
    {
        this.Level = _level;
        this.UCArr = _ucArr;
        this.PPArr = _ppArr;
        this.SPArr = _spArr;
    }

    /// <summary>
    /// Copies the array references, so both objects share the same arrays.
    /// </summary>
    public CurrencyNeed(CurrencyNeed _cn)
    {
        this.Level = _cn.Level;
        this.UCArr = _cn.UCArr;
        this.PPArr = _cn.PPArr;
        this.SPArr = _cn.SPArr;
    }

    public int Level
    {
        get;
        private set;
    }

    public CurrencyTypeValuePair[] UCArr
    {
        get;
        private set;
    }

    public CurrencyTypeValuePair[] PPArr
    {
        get;
        private set;
    }

    public CurrencyTypeValuePair[] SPArr
    {
        get;
        private set;
    }
}

public class CurrencyNeedAdvance : CurrencyNeed
{
    public float EV;

    public CurrencyNeedAdvance(int _level, CurrencyTypeValuePair[] _ucArr, CurrencyTypeValuePair[] _ppArr, CurrencyTypeValuePair[] _spArr, float _ev) : base(_level, _ucArr, _ppArr, _spArr)
    {
        this.EV = _ev;
    }

    /// <summary>
    /// Builds on a copied CurrencyNeed and adds its EV.
    /// </summary>
    public CurrencyNeedAdvance(CurrencyNeed _cn, float _ev) : base (_cn)
    {
        this.EV = _ev;
    }
}

public class MagicBoxConfigInfo
{
    public IDictionary<MagicBoxType, MagicBoxInfo> MBConfigMap;

    public MagicBoxConfigInfo(string _name, string _desc)
    {
        this.Name = _name;
        this.Desc = _desc;
    }

    public string Name
    {
        get;
        private set;
    }

    public string Desc
    {
        get;
        private set;
    }

    public void SetMBConfigMap(IDictionary<MagicBoxType, MagicBoxInfo> _map)
    {
        MBConfigMap = _map;
    }
}

public class MagicBoxInfo
{
    public IDictionary<int, CurrencyNeedAdvance> Map;

    public MagicBoxInfo(MagicBoxType _mbType, string _name, string _desc)
    {
        this.MBType = _mbType;
        this.Name = _name;
        this.Desc = _desc;
    }

    /// <summary>
    /// The type name is converted with Convert2EnumType.
    /// </summary>
    public MagicBoxInfo(string _mbTypeName, string _name, string _desc)
    {
        this.MBType = _mbTypeName.Convert2EnumType<MagicBoxType>();
        this.Name = _name;
        this.Desc = _desc;
    }

    public MagicBoxType MBType
    {
        get;
        private set;
    }

    public string Name
    {
        get;
        private set;
    }

    public string Desc
    {
        get;
        private set;
    }

    public void SetMap(IDictionary<int, CurrencyNeedAdvance> _map)
    {
        Map = _map;
    }
}
