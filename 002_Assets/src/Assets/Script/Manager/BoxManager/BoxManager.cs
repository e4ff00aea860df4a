/*
 * Reads the box reward table from the "XML/Boxes" resource into BoxInfo and BoxUnitInfo objects,
 * keyed by box type and then by chip type, and draws random rewards from it. BoxManager is a
 * singleton created on first access with double-checked locking. Its constructor builds the
 * BoxConfig, so the XML is parsed once, on the first m_pIns read. A draw uses two independent
 * rolls: the first picks the chip type and the second picks the count.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class BoxConfig
{
    public IDictionary<BoxType, BoxInfo> ConfigInfoMap;

    public BoxConfig()
    {
        loadXmlInfo();
    }

    /// <summary>
    /// 读取XML中的数据
    /// </summary>
    private void loadXmlInfo()
    {
        TextAsset _asset = (TextAsset)Resources.Load("XML/Boxes");
        XmlDocument _xmlDoc = new XmlDocument();
        // With no resolver, no external DTDs or entities are fetched while the text is parsed.
        _xmlDoc.XmlResolver = null;
        _xmlDoc.LoadXml(_asset.text);

        ConfigInfoMap = new Dictionary<BoxType, BoxInfo>();
        // Expected shape: each BoxRewardInfo (attributes BT, Name, Desc) holds Reward elements
        // (RT, Pro, Name), and each Reward holds Item elements (Count, Pro).
        XmlNodeList _xmlInfoList = _xmlDoc.SelectNodes("Boxes/BoxRewardInfoes/BoxRewardInfo");
        XmlElement _xmlElement = null;
        //宝箱stage
        for (int i = 0; i < _xmlInfoList.Count; i++)
        {
            _xmlElement = (XmlElement)_xmlInfoList[i];
            BoxInfo _boxInfo = new BoxInfo(
                                            ExMethod.GetAttributeValue(_xmlElement, "BT", string.Empty),
                                            ExMethod.GetAttributeValue(_xmlElement, "Name", string.Empty), 
                                            ExMethod.GetAttributeValue(_xmlElement, "Desc", string.Empty)
                                            );

            //堆数stage
            IDictionary<ChipType, BoxUnitInfo> _boxInfoMap = new Dictionary<ChipType, BoxUnitInfo>();
            XmlNodeList _xmlInfoList1 = _xmlElement.SelectNodes("Reward");
            XmlElement _xmlElement1 = null;
            for (int j = 0; j < _xmlInfoList1.Count; j++)
            {
                _xmlElement1 = (XmlElement)_xmlInfoList1[j];
                BoxUnitInfo _boxUnitInfo = new BoxUnitInfo(
                                                            ExMethod.GetAttributeValue(_xmlElement1, "RT", string.Empty),
                                                            ExMethod.GetAttributeValue(_xmlElement1, "Pro", string.Empty),
                                                            ExMethod.GetAttributeValue(_xmlElement1, "Name", string.Empty)
                                                            );

                IDictionary<int, int> _proMap = new Dictionary<int, int>();
                XmlNodeList _xmlInfoList2 = _xmlElement1.SelectNodes("Item");
                XmlElement _xmlElement2 = null;
                for (int k = 0; k < _xmlInfoList2.Count; k++)
                {
                    _xmlElement2 = (XmlElement)_xmlInfoList2[k];
                    // Count is the key and Pro the weight, so two Items with the same Count under
                    // one Reward make Add throw.
                    _proMap.Add(int.Parse(ExMethod.GetAttributeValue(_xmlElement2, "Count", string.Empty)), int.Parse(ExMethod.GetAttributeValue(_xmlElement2, "Pro", string.Empty)));
                }
                _boxUnitInfo.SetProMap(_proMap);

                // One Reward per chip type is allowed; a repeated RT within a box makes Add throw.
                _boxInfoMap.Add(_boxUnitInfo.CType, _boxUnitInfo);
            }

            //将子项添加到配置表中
            _boxInfo.SetInfoMap(_boxInfoMap);
            // A repeated BT throws here. Any exception in this method leaves the constructor, so
            // BoxManager creation fails as well.
            ConfigInfoMap.Add(_boxInfo.BType, _boxInfo);
        }

        // All values have been copied into the objects at this point, so the text asset can be
        // unloaded.
        Resources.UnloadAsset(_asset);
    }

    /// <summary>
    /// 开宝箱
    /// </summary>
    /// <param name="_bosType"></param>
    public KeyValuePair<ChipType, int> RndBox( BoxType _bosType, int _pro1, int _pro2 )
    {
        // The indexer throws KeyNotFoundException for a box type that has no entry in the XML.
        BoxUnitInfo _temp = this.ConfigInfoMap[_bosType].RndUnit( _pro1 );
        if( _temp != null )
        {
            return new KeyValuePair<ChipType, int>( _temp.CType ,_temp.RndCount( _pro2 ) );
        }

        // Reached when the first roll is larger than the total of the chip weights.
        return new KeyValuePair<ChipType, int>( ChipType.None, 0);
    }
}

public class BoxManager
{
    public BoxConfig ConfigInfo { get; protected set; }

    private static readonly object lockHelper = new object();
    private static BoxManager _pIns = null;
    public static BoxManager m_pIns
    {
        get
        {
            if( _pIns == null )
            {
                // The second null check inside the lock means only one of several threads that
                // passed the first check creates the instance.
                lock( lockHelper )
                {
                    if( _pIns == null )
                    {
                        _pIns = new BoxManager();
                    }
                }
            }

            return _pIns;
        }
        private set { }
    }

    private BoxManager()
    {
        this.init();
    }

    private void init()
    {
        this.ConfigInfo = new BoxConfig();
    }

    /// <summary>
    /// 随机奖励
    /// </summary>
    /// <returns></returns>
    public KeyValuePair<ChipType, int> Rnd(BoxType _boxType)
    {
        // Random.Range with int arguments excludes the maximum, so each roll is 0–99. With chip
        // weights summing to 100, every roll lands in some entry. Because the check is <=, the
        // first entry also wins a roll of 0; a first weight of 30 therefore covers 31 rolls.
        return this.ConfigInfo.RndBox(_boxType, Random.Range(0, 100), Random.Range(0, 100));
    }
}
