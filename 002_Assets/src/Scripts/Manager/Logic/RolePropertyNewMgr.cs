/*
 * Looks up per-hero stat rows and role config rows read from CSV tables, and also serves as the
 * shared access point to each hero's saved progress through RolePropertyRunningObj. A hero's stat
 * table is loaded on its first request and cached in NewRolePropertyMap, and the config list is
 * loaded once on first use. The level helpers start from a table's row count and subtract the
 * levels tied to cloth items the hero lacks. GetHeloInfoBase combines saved progress and config
 * into one object for other code.
 */
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using System;

public class RolePropertyManager {
    private RolePropertyManager() { }
    static readonly object lockHelper = new object();
    private static RolePropertyManager _pIns = null;

    public static RolePropertyManager m_pIns
    {
        get
        {
            // Double-checked lock: the outer test skips locking once the instance exists, and the
            // inner test stops two threads that both passed the outer test from each creating one.
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new RolePropertyManager();
                    }
                }
            }
            return _pIns;
        }
        // The setter is private and empty, so assignments to m_pIns have no effect.
        private set
        {
        }
    }
    private RolePropertyRunning rolePropertyRunningObj;
    public RolePropertyRunning RolePropertyRunningObj
    {
        get
        {
            // Created on first access without the lock. Its constructor reads saved progress for
            // every hero at once.
            if (rolePropertyRunningObj == null)
            {
                rolePropertyRunningObj = new RolePropertyRunning();
            }
            return rolePropertyRunningObj;
        }
        private set
        {
            rolePropertyRunningObj = value;
        }
    }

    /// <summary>
    /// Key is a hero type, and the value is that hero's stat rows in file order. It fills lazily,
    /// one hero at a time.
    /// </summary>
    public Dictionary<int, IList<NewRoleProperty>> NewRolePropertyMap = new Dictionary<int, IList<NewRoleProperty>>();

    public void LoadRolePrepertyCSV(int _heroType)
    {
        // The case number picks which CSV table to read. The list is stored under the HeroType
        // constant written in that case. An unmatched number only logs, adds nothing, and the
        // caller's later indexing then throws KeyNotFoundException.
        switch (_heroType)
        {
            case 1:
                NewRolePropertyMap.Add(HeroType.TuTu, CSVTools.LoadAndAnalyse<NewRoleProperty>("CSV/BHSonProperty"));
                break;
            case 2:
                NewRolePropertyMap.Add(HeroType.TTFather, CSVTools.LoadAndAnalyse<NewRoleProperty>("CSV/BHFatherProperty"));
                break;
            case 3:
                NewRolePropertyMap.Add(HeroType.TTMother, CSVTools.LoadAndAnalyse<NewRoleProperty>("CSV/BHMotherProperty"));
                break;
            case 4:
                NewRolePropertyMap.Add(HeroType.ZhuangZhuang, CSVTools.LoadAndAnalyse<NewRoleProperty>("CSV/SugarProperty"));
                break;
            case 5:
                NewRolePropertyMap.Add(HeroType.ShuaZi, CSVTools.LoadAndAnalyse<NewRoleProperty>("CSV/XiaoMingProperty"));
                break;
            case 6:
                NewRolePropertyMap.Add(HeroType.XiaoMei, CSVTools.LoadAndAnalyse<NewRoleProperty>("CSV/MeiXianProperty"));
                break;
            default:
                UnityEngine.Debug.LogError("HeroType Not Find!!!!!!!!!!!!!");
                break;
        }

    }
    public NewRoleProperty GetRoleProperty(int _heroType, int _heroLevel)
    {
        if (!NewRolePropertyMap.ContainsKey(_heroType))
        {
            LoadRolePrepertyCSV(_heroType);
        }
        // Only reached after the table has been loaded for this key, so the indexer finds it when
        // the load above stored it under the same number.
        IList<NewRoleProperty> roleSubPropertyLst = NewRolePropertyMap[_heroType];
        // Scans from the end, so if several rows share a level the last one wins. It returns null
        // when no row has the level, for example level 0.
        for (int i = roleSubPropertyLst.Count - 1; i >= 0; i--)
        {
            if (roleSubPropertyLst[i].Level == _heroLevel)
            {
                return roleSubPropertyLst[i];
            }
        }
        return null;
    }
    private IList<NewRoleConfig> _newRoleConfigLst;
    public IList<NewRoleConfig> newRoleConfigLst
    {
        get
        {
            if (_newRoleConfigLst == null)
            {
                // Loaded once and kept for the life of the singleton. Later edits to the CSV are
                // not seen.
                _newRoleConfigLst = CSVTools.LoadAndAnalyse<NewRoleConfig>("CSV/NewRoleConfig");
            }
            return _newRoleConfigLst;
        }
    }
    public NewRoleConfig GetRoleConfig(int _heroType)
    {
        for (int i = 0; i < newRoleConfigLst.Count; i++)
        {
            // Returns the first row with a matching HeroType, or null. GetRoleName reads .Name
            // from that result without a check.
            if (newRoleConfigLst[i].HeroType == _heroType)
            {
                return newRoleConfigLst[i];
            }
        }
        return null;
    }

    public IDictionary<int, float> GetHeroPropertyLevelMap(int _roleType)
    {
        IDictionary<int, float> propertyDic = new Dictionary<int, float>();
        RoleRunningInfoBase roleInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj;
        // The HP property's level serves as the hero's level for the whole stat row.
        int roleLevel = roleInfo.GetPropertyCurLevel(RolePropertyType.HP);
        NewRoleProperty curProperty = RolePropertyManager.m_pIns.GetRoleProperty(_roleType, roleLevel);

        // Five fixed keys. A level with no row leaves curProperty null, and these reads then
        // throw.
        propertyDic.Add(RolePropertyType.HP, curProperty.Hp);
        propertyDic.Add(RolePropertyType.Attack, curProperty.Attack);
        propertyDic.Add(RolePropertyType.ScoreBuff, curProperty.ScoreBuff);
        propertyDic.Add(RolePropertyType.CoinBuff, curProperty.CoinBuff);
        propertyDic.Add(RolePropertyType.ScoreRatingTimes, curProperty.ScoreRatingTimes);
        return propertyDic;
    }

    public IDictionary<int, float> GetHeroPropertyLevelMapByLevel(int _roleType, int _Level)
    {
        IDictionary<int, float> propertyDic = new Dictionary<int, float>();
        NewRoleProperty curProperty = RolePropertyManager.m_pIns.GetRoleProperty(_roleType, _Level);
        propertyDic.Add(RolePropertyType.HP, curProperty.Hp);
        propertyDic.Add(RolePropertyType.Attack, curProperty.Attack);
        propertyDic.Add(RolePropertyType.ScoreBuff, curProperty.ScoreBuff);
        propertyDic.Add(RolePropertyType.CoinBuff, curProperty.CoinBuff);
        propertyDic.Add(RolePropertyType.ScoreRatingTimes, curProperty.ScoreRatingTimes);
        return propertyDic;
    }
    public HeroInfoBase GetHeloInfoBase(int _heroType)
    {
        HeroInfoBase heroInfoBase = new HeroInfoBase(_heroType);
        // Indexes HeroRunningMap directly, so a type missing from HeroType throws here. The config
        // half may be null if no config row matches.
        heroInfoBase.SetRoleRunningInfo(RolePropertyRunningObj.HeroRunningMap[_heroType]);
        heroInfoBase.SetHeroConfigInfo(GetRoleConfig(_heroType));
        return heroInfoBase;
    }
    public HeroInfoBase GetHeloInfoBase(string _heroTypeName)
    {
        int _heroType = HeroType.GetTypeByName(_heroTypeName);
        return GetHeloInfoBase(_heroType);
    }

    // 从配置表获取角色名
    public string GetRoleName(int _roleType)
    {
        return GetRoleConfig(_roleType).Name;
    }
    /// <summary>
    /// 获取角色当前最高等级
    /// </summary>
    public int GetMaxRoleLevel(int _heroType) {
        if (!NewRolePropertyMap.ContainsKey(_heroType)) {
            LoadRolePrepertyCSV(_heroType);
        }
        // The row count is taken as the top level, which holds only when the table has one row per
        // level numbered from 1.
        return NewRolePropertyMap[_heroType].Count;
    }


    public int GetCurMaxRoleLevel(int _heroType) {
        // 获得该角色最高级
        int maxsLevel = GetMaxRoleLevel(_heroType);
        // 该角色当前预览衣服
        CLOTH_INDEX_TYPE _PreviewSuitType = SuitManager.Instance.PreviewSuit(_heroType);
        CLOTH_INDEX_TYPE _CurrentSuitType = SuitManager.Instance.GetHeroSuitInfo(_heroType).AllClothInfo;

        // 把当前不是预览或者当前穿着的衣服扣减等级
        for (int i = 1; i < 4; i++) {
            CLOTH_INDEX_TYPE _curItem = (CLOTH_INDEX_TYPE)(1 << i);
            if (((_CurrentSuitType & _curItem) != _curItem) && ((_PreviewSuitType & _curItem) != _curItem)) {
                maxsLevel -= ClothStarLevelInfo.Instance.getUpdateLevel(_curItem);
            }
        }
        return maxsLevel;
    }

    // 得到当前角色通关所有服装后的最高级 不考虑当前预览服装
    public int GetTrueMaxRoleLevel(int _heroType) {
        // 获得该角色最高级
        int maxsLevel = GetMaxRoleLevel(_heroType);
        //  该角色当前穿着的衣服
        CLOTH_INDEX_TYPE _CurrentSuitType = SuitManager.Instance.GetHeroSuitInfo(_heroType).AllClothInfo;

        // 把当前还没有拥有的 扣减等级
        for (int i = 1; i < 4; i++) {
            CLOTH_INDEX_TYPE _curItem = (CLOTH_INDEX_TYPE)(1 << i);
            // Same bits as GetCurMaxRoleLevel, but the preview is ignored, so the result is never
            // above GetCurMaxRoleLevel's for the same state.
            if ((_CurrentSuitType & _curItem) != _curItem) {
                maxsLevel -= ClothStarLevelInfo.Instance.getUpdateLevel(_curItem);
            }
        }
        return maxsLevel;
    }


    /// <summary>
    /// One list reused by every call to GetHeroTypeByChipType.
    /// </summary>
    private IList<int> _heroTypeLst;
    private IList<int> heroTypeLst {
        get {
            if (_heroTypeLst == null) {
                _heroTypeLst = new List<int>();
            }
            return _heroTypeLst;
        }
    }
    public IList<int> GetHeroTypeByChipType(StudyItemType _chipType) {
        // Clearing the shared list means a list returned by an earlier call is emptied and
        // refilled by this call. Callers must copy it if they need to keep it.
        heroTypeLst.Clear();
        for (int i = 0; i < newRoleConfigLst.Count; i++)
        {
            if (newRoleConfigLst[i].RoleChip.Equals(_chipType))
            {
                heroTypeLst.Add(newRoleConfigLst[i].HeroType);
            }
        }
        return heroTypeLst;
    }
    public bool ContainsChip(int _roleType)
    {
        // Returns true when any config row has this hero type. RoleChip is not consulted.
        for (int i = 0; i < newRoleConfigLst.Count; i++)
        {
            if (newRoleConfigLst[i].HeroType == _roleType)
            {
                return true;
            }
        }
        return false;
    }
}
