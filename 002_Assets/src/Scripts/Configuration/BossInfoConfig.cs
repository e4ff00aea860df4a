/*
 * Parses the Bosses XML resource into a map from boss type to BossInfo, and picks drops from that
 * map by weighted chance. The constructor reads four sections in order. The base-info pass creates
 * one BossInfo per boss type. The property, extra-reward-condition and reward passes look those
 * entries up by their BT attribute and attach their data through setters. DropReward then walks a
 * boss's reward table, using cumulative weights to choose a detail reward type and then a count.
 * The other classes only hold parsed values.
 */
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using UnityEngine;

public class BossConfig
{
    /// <summary>
    /// Set only once every parse pass has succeeded, so a constructor that throws leaves no partly
    /// filled map visible.
    /// </summary>
    public IDictionary<ConfigBossType, BossInfo> ConfigInfoMap;
    public BossConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        // The path is relative to a Resources folder; if the asset is absent, Resources.Load
        // returns null and reading its text throws.
        TextAsset xmlFile = (TextAsset)Resources.Load("XML/Bosses");
        XmlDocument xDoc = new XmlDocument();
        xDoc.LoadXml(xmlFile.text);

        /* 通用信息 */
        IDictionary<ConfigBossType, BossInfo> configInfoMap = new Dictionary<ConfigBossType, BossInfo>();
        // Only this pass creates map entries; the later passes index the map and need every boss
        // type they name to have a BaseInfo here.
        XmlNodeList bossBaseInfoLst = xDoc.SelectNodes("Bosses/BossBaseInfo/BaseInfo");
        XmlElement ele = null;        
        for (int i = 0; i < bossBaseInfoLst.Count; ++i)
        {
            ele = (XmlElement)bossBaseInfoLst[i];

            BossInfo bossInfo = new BossInfo(ele.GetAttributeValue("BT", string.Empty),
                                                ele.GetAttributeValue("Name",string.Empty),
                                                ele.GetAttributeValue("Desc", string.Empty),
                                                ele.GetAttributeValue("SkillType", string.Empty));           
            
            // Dictionary.Add throws on a second BaseInfo with the same BT, so each boss type may
            // appear once.
            configInfoMap.Add(bossInfo.CurBossType, bossInfo);
        }

        /* 通用属性 */
        XmlNodeList bossPropertyInfoLst = xDoc.SelectNodes("Bosses/BossPropertyInfoes/BossPropertyInfo");
        for (int i = 0; i < bossPropertyInfoLst.Count; ++i)
        {
            ele = (XmlElement)bossPropertyInfoLst[i];
            // Converted to the enum so it can index the entry created by the base-info pass.
            ConfigBossType curBossType = ele.GetAttributeValue("BT", string.Empty).Convert2EnumType<ConfigBossType>();

            IDictionary<BossPropertyType, BossPropertyInfo> propertyMap = new Dictionary<BossPropertyType, BossPropertyInfo>();

            XmlNodeList propertyLst = ele.SelectNodes("BossProperty");
            XmlElement propertyEle = null;
            for (int j = 0; j < propertyLst.Count; ++j)
            {
                propertyEle = (XmlElement)propertyLst[j];

                BossPropertyInfo propertyInfo = new BossPropertyInfo(
                    propertyEle.GetAttributeValue("BossPropertyType", string.Empty),
                    propertyEle.GetAttributeValue("Name", string.Empty),
                    propertyEle.GetAttributeValue("Desc", string.Empty));

                // Maps a period number to the property's value in that period.
                IDictionary<int, float> periodValueMap = new Dictionary<int, float>();

                XmlNodeList periodLst = propertyEle.SelectNodes("Property");
                XmlElement periodEle = null;
                for (int k = 0; k < periodLst.Count; ++k)
                {
                    periodEle = (XmlElement)periodLst[k];
                    // Period is parsed as an integer and VALUE with the invariant culture, so
                    // "1.5" parses on any locale; a repeated Period throws from Add.
                    periodValueMap.Add(int.Parse(periodEle.GetAttributeValue("Period", string.Empty)),
                                        float.Parse(periodEle.GetAttributeValue("VALUE", string.Empty), CultureInfo.InvariantCulture));
                }

                propertyInfo.SetPVMap(periodValueMap);

                // A property type listed twice under one boss throws here.
                propertyMap.Add(propertyInfo.BPType, propertyInfo);
            }

            // Throws KeyNotFoundException if BT had no BaseInfo; a second block for the same boss
            // replaces the earlier property map rather than merging.
            configInfoMap[curBossType].SetPropertyMap(propertyMap);
        }

        /* 额外奖励, 达到一定条件后可冲击的额外奖励 */
        XmlNodeList addRewardLst = xDoc.SelectNodes("Bosses/BossExRewardConditions/BossExRewardCondition");
        for (int i = 0; i < addRewardLst.Count; ++i)
        {
            ele = (XmlElement)addRewardLst[i];

            ConfigBossType curBossType = ele.GetAttributeValue("BT", string.Empty).Convert2EnumType<ConfigBossType>();
            ExRewardCondition exRewardCondition = new ExRewardCondition(ele.GetAttributeValue("Name", string.Empty),
                                                                        ele.GetAttributeValue("Desc", string.Empty));

            // Hurt thresholds are kept in the order the Condition elements appear.
            IList<float> conditionLst = new List<float>();

            XmlNodeList arLst = ele.SelectNodes("Condition");
            XmlElement arEle = null;

            for (int j = 0; j < arLst.Count; ++j)
            {
                arEle = (XmlElement)arLst[j];
                conditionLst.Add(float.Parse(arEle.GetAttributeValue("Hurt", string.Empty), CultureInfo.InvariantCulture));
            }

            exRewardCondition.SetConditionLst(conditionLst);

            // Same lookup rule as the property pass; a later condition block for a boss overwrites
            // an earlier one.
            configInfoMap[curBossType].SetExConditionInfo(exRewardCondition);
        }

        /* 奖励信息 */
        XmlNodeList bossRewardLst = xDoc.SelectNodes("Bosses/BossRewardInfoes/BossRewardInfo");
        for (int i = 0; i < bossRewardLst.Count; ++i)
        {
            ele = (XmlElement)bossRewardLst[i];
            ConfigBossType curBossType = ele.GetAttributeValue("BT", string.Empty).Convert2EnumType<ConfigBossType>();

            // One boss's reward table: reward type to its weighted detail entries.
            IDictionary<RewardType, RewardInfoBase> rewardMap = new Dictionary<RewardType, RewardInfoBase>();

            XmlNodeList rewardLst = ele.SelectNodes("BossReward");
            XmlElement rewardEle = null;
            for (int j = 0; j < rewardLst.Count; ++j)
            {
                rewardEle = (XmlElement)rewardLst[j];

                // RewardType names are turned into the enum inside the constructor.
                RewardInfoBase rewardInfo = new RewardInfoBase(rewardEle.GetAttributeValue("RewardType", string.Empty),
                                                                rewardEle.GetAttributeValue("Name", string.Empty),
                                                                rewardEle.GetAttributeValue("Desc", string.Empty));
                
                IDictionary<DetailRewardType, RewardDetailInfoBase> detailRewardMap=new Dictionary<DetailRewardType, RewardDetailInfoBase>();

                XmlNodeList detailLst = rewardEle.SelectNodes("Reward");
                XmlElement detailInfoEle = null;

                for (int k=0;k<detailLst.Count;++k)
                {
                    detailInfoEle = (XmlElement)detailLst[k];
                    // Pro is this detail type's weight, parsed to float with the invariant culture
                    // inside the constructor; DropReward sums these weights.
                    RewardDetailInfoBase detailRewardInfo = new RewardDetailInfoBase(
                        detailInfoEle.GetAttributeValue("RT", string.Empty),
                        detailInfoEle.GetAttributeValue("Pro", string.Empty),
                        detailInfoEle.GetAttributeValue("Name", string.Empty),
                        detailInfoEle.GetAttributeValue("Desc", string.Empty));

                    // Maps a drop count to its weight, read from the Count and DetailPro
                    // attributes.
                    IDictionary<int, float> countPro = new Dictionary<int, float>();

                    XmlNodeList itemLst = detailInfoEle.SelectNodes("Item");
                    XmlElement itemEle = null;
                    for (int m=0;m<itemLst.Count;++m)
                    {
                        itemEle = (XmlElement)itemLst[m];
                        countPro.Add(int.Parse(itemEle.GetAttributeValue("Count",string.Empty)),
                                        float.Parse(itemEle.GetAttributeValue("DetailPro",string.Empty), CultureInfo.InvariantCulture));
                    }

                    // Duplicate counts would already have thrown from Add, so each count carries
                    // one weight.
                    detailRewardInfo.SetCPMap(countPro);

                    detailRewardMap.Add(detailRewardInfo.DRType, detailRewardInfo);
                }

                rewardInfo.SetMap(detailRewardMap);

                rewardMap.Add(rewardInfo.RType,rewardInfo);
            }

            // A boss with no reward block keeps a null RewardMap, which makes DropReward throw for
            // it.
            configInfoMap[curBossType].SetRewardMap(rewardMap);
        }
        this.ConfigInfoMap = configInfoMap;

        // The XmlDocument already holds the parsed text, so the TextAsset can be released.
        Resources.UnloadAsset(xmlFile);
    }

    /// <summary>
    /// 算掉落概率
    /// </summary>
    public KeyValuePair<DetailRewardType,int> DropReward(ConfigBossType _bossType,RewardType _rewardType,float _pro1,float _pro2)
    {
        // Throws if the boss is missing, has no reward map, or lacks this reward type.
        IDictionary<DetailRewardType, RewardDetailInfoBase> rewardInfo = this.ConfigInfoMap[_bossType].RewardMap[_rewardType].DetailMap;

        // Running sum of detail weights, compared against _pro1 so each detail type covers its own
        // slice of the range.
        float totalDRPro = 0;

        foreach(KeyValuePair<DetailRewardType,RewardDetailInfoBase> detailKV in rewardInfo)
        {
            totalDRPro += detailKV.Value.DRPro;
            // Example: weights A 0.3 and B 0.7 with _pro1 0.5 give sums 0.3 and then 1.0, so B is
            // chosen. Entries are tried in the map's enumeration order.
            if (_pro1 < totalDRPro)
            {
                // The count is chosen the same way: with counts {1:0.6, 2:0.4} and _pro2 0.7, the
                // sums are 0.6 and then 1.0, so the count is 2.
                float totalCountPro = 0;
                foreach (KeyValuePair<int, float> countKV in detailKV.Value.CountProMap)
                {
									// If no count's running sum exceeds _pro2, the outer loop
									// moves on, and the next detail type's counts are tried, since
									// _pro1 stays below the growing total.
									totalCountPro += countKV.Value;
                    if (_pro2 < totalCountPro)
                    {
                        return new KeyValuePair<DetailRewardType, int>(detailKV.Key, countKV.Key);
                    }
                }
            }
        }
        // Reached when _pro1 is at or above the total weight, or no count table passes _pro2.
        return new KeyValuePair<DetailRewardType, int>(DetailRewardType.None, 0);
    }
}

/// <summary>
/// Name, description and enum-typed boss and skill type, built either from enums directly or from
/// names converted with Convert2EnumType.
/// </summary>
public class BossBaseInfo
{
    public BossBaseInfo(ConfigBossType _bType,string _bName,string _bDesc,BossSkillType _bsType)
    {
        this.CurBossType = _bType;
        this.BossName = _bName;
        this.BossDesc = _bDesc;
        this.BSType = _bsType;
    }

    public BossBaseInfo(string _bTypeName, string _bName, string _bDesc, string _bsTypeName)
    {
        this.CurBossType = _bTypeName.Convert2EnumType<ConfigBossType>();
        this.BossName = _bName;
        this.BossDesc = _bDesc;
        this.BSType = _bsTypeName.Convert2EnumType<BossSkillType>();
    }

    public ConfigBossType CurBossType { get; private set; }

    public string BossName { get; private set; }

    public string BossDesc { get; private set; }

    public BossSkillType BSType { get; private set; }   
}

/// <summary>
/// Its property map, reward map and extra condition stay null until BossConfig calls the matching
/// setter for that boss type.
/// </summary>
public class BossInfo:BossBaseInfo
{
    public BossInfo(ConfigBossType _bType, string _bName, string _bDesc, BossSkillType _bsType):base(_bType,_bName,_bDesc,_bsType)
    {

    }
    public BossInfo(string _bTypeName, string _bName, string _bDesc, string _bsTypeName):base(_bTypeName, _bName, _bDesc, _bsTypeName)
    {
    }
    public IDictionary<BossPropertyType, BossPropertyInfo> PropertyMap { get; private set; }
    public IDictionary<RewardType, RewardInfoBase> RewardMap { get; private set; }
    public ExRewardCondition ExConditionInfo { get; private set; }

    public void SetPropertyMap(IDictionary<BossPropertyType, BossPropertyInfo> _propertyMap)
    {
        this.PropertyMap = _propertyMap;
    }

    public void SetRewardMap(IDictionary<RewardType, RewardInfoBase> _rewardMap)
    {
        this.RewardMap = _rewardMap;
    }

    public void SetExConditionInfo(ExRewardCondition _conditionInfo)
    {
        this.ExConditionInfo = _conditionInfo;
    }
}

/// <summary>
/// One boss property, with its values per period held in PeriodValueMap once SetPVMap is called.
/// </summary>
public class BossPropertyInfo
{
    public IDictionary<int, float> PeriodValueMap;

    public BossPropertyInfo(BossPropertyType _bpType,string _bpName,string _bpDesc)
    {
        this.BPType = _bpType;
        this.BPName = _bpName;
        this.BPDesc = _bpDesc;        
    }
    public BossPropertyInfo(string _bpTypeName, string _bpName, string _bpDesc)
    {
        this.BPType = _bpTypeName.Convert2EnumType<BossPropertyType>();
        this.BPName = _bpName;
        this.BPDesc = _bpDesc;
    }
    public BossPropertyType BPType { get; private set; }
    public string BPName { get; private set; }
    public string BPDesc { get; private set; }  

    public void SetPVMap(IDictionary<int,float> _periodValueMap)
    {
        this.PeriodValueMap = _periodValueMap;
    }
}

/// <summary>
/// Named threshold list taken from Condition Hurt attributes, in file order.
/// </summary>
public class ExRewardCondition
{
    public IList<float> ExRewardConditionLst;
    public ExRewardCondition(string _ercName,string _ercDesc)
    {
        this.ERCName = _ercName;
        this.ERCDesc = _ercDesc;
    }

    public string ERCName { get; private set; }

    public string ERCDesc { get; private set; }

    public void SetConditionLst(IList<float> _conditionLst)
    {
        this.ExRewardConditionLst = _conditionLst;
    }
}


/// <summary>
/// One detail reward kind: DRPro weighs it against its siblings, and CountProMap weighs each
/// possible count.
/// </summary>
public class RewardDetailInfoBase
{
    public IDictionary<int, float> CountProMap;

    public RewardDetailInfoBase(DetailRewardType _drType,float _drPro,string _drName,string _drDesc)
    {
        this.DRType = _drType;
        this.DRPro = _drPro;
        this.DRName = _drName;
        this.DRDesc = _drDesc;
    }
    public RewardDetailInfoBase(string _drTypeName, string _drPro, string _drName, string _drDesc)
    {
        this.DRType = _drTypeName.Convert2EnumType<DetailRewardType>();
        // Throws FormatException for a Pro value that is not a number in invariant format.
        this.DRPro = float.Parse(_drPro, CultureInfo.InvariantCulture);
        this.DRName = _drName;
        this.DRDesc = _drDesc;
    }
    public DetailRewardType DRType { get; private set; }
    public float DRPro { get; private set; }
    public string DRName { get; private set; }
    public string DRDesc { get; private set; }

    public void SetCPMap(IDictionary<int,float> _countProMap)
    {
        this.CountProMap = _countProMap;
    }
}

/// <summary>
/// One reward category, grouping detail entries by detail type in DetailMap.
/// </summary>
public class RewardInfoBase
{
    public IDictionary<DetailRewardType, RewardDetailInfoBase> DetailMap;
    public RewardInfoBase(RewardType _rType,string _rName,string _rDesc)
    {
        this.RType = _rType;
        this.RName = _rName;
        this.RDesc = _rDesc;
    }
    public RewardInfoBase(string _rTypeName,string _rName,string _rDesc)
    {
        this.RType = _rTypeName.Convert2EnumType<RewardType>();
        this.RName = _rName;
        this.RDesc = _rDesc;
    }

    public RewardType RType { get; private set; }

    public string RName { get; private set; }

    public string RDesc { get; private set; }

    public void SetMap(IDictionary<DetailRewardType,RewardDetailInfoBase> _map)
    {
        this.DetailMap = _map;
    }
}
