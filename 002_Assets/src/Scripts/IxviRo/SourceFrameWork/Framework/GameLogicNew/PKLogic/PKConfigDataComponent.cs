/*
 * Loads the PK system's NPC, AI, theme and mode tables from the XML resource at XML/PKSystem into
 * dictionaries. It also keeps a per-turn record of PK results that is mirrored to local key-value
 * storage. PKNPCConfigInfo parses everything once in its constructor, and its lookup helpers
 * return built-in defaults when a key is missing, except GetTurnCount, which reads mode 1
 * directly. PKHistory uses that turn count to bound the storage keys it reads and deletes, and
 * each Record call updates both its in-memory collections and the matching storage key. The data
 * types parse their own attribute strings, with ';' separating list items and factor pairs, and
 * PKModel, PKTheme and TurnInfo make the random picks of themes, roads and opponent types.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds the results of PK turns keyed by turn ID, plus the NPC types already faced. Init rebuilds
/// both collections from storage, and Record keeps them in step with storage afterwards.
/// </summary>
public class PKHistory
{
    /// <summary>
    /// Item of the turn in progress. The one-argument StartPK sets it; FinishPK(bool) and the
    /// four-argument StartPK then read or change it.
    /// </summary>
    private PKHistoryItem curPKItemInfo;

    /// <summary>
    /// Turn ID to recorded result; recording the same turn again replaces the earlier entry.
    /// </summary>
    public IDictionary<int, PKHistoryItem> HistoryMap = new Dictionary<int, PKHistoryItem>();
    /// <summary>
    /// NPC types already used. Record adds a type only once, and PKModel.RndNPCType can take this
    /// list to exclude those types from its pick.
    /// </summary>
    public IList<PKNPCType> UsedNPCLst = new List<PKNPCType>();

    public void Init()
    {
        // Walks storage keys from the last turn down to turn 1 and stops at the first key that is
        // missing or empty, so only the unbroken run ending at the last turn is loaded. With a
        // turn count of 3 and keys for turns 3 and 2 only, turns 3 and 2 load and turn 1 is never
        // read. HistoryMap.Add throws on a repeated TurnID, so calling Init a second time without
        // ClearHistoryRecord throws once anything has been loaded.
        for (int i = PKLogic.m_pIns.NPCConfigInfo.GetTurnCount(); i >= 1; i--)
        {
            string tmp = LocalInfoLogic.m_pIns.GetString("PKHistoryItem" + i.ToString(), string.Empty);
            if (tmp.Equals(string.Empty)) { break; }

            PKHistoryItem item = new PKHistoryItem(tmp);
            HistoryMap.Add(item.TurnID, item);

            // Unlike Record, this adds without checking, so two stored turns with the same NPC
            // type leave that type in the list twice.
            UsedNPCLst.Add(item.NPCType);
        }
    }

    /// <summary>
    /// Starts a turn from a caller-built item. The item becomes the current one, is marked
    /// unsuccessful and is saved at once, so a turn that is never finished stays stored as lost.
    /// </summary>
    public void StartPK(PKHistoryItem _item)
    {
        curPKItemInfo = _item;
        curPKItemInfo.Success = false;

        Record(curPKItemInfo);
    }
    /// <summary>
    /// Overwrites the fields of the current item instead of replacing it, then marks it
    /// unsuccessful and saves it under the new turn ID.
    /// </summary>
    public void StartPK(int _turnID, int _roleType, PKNPCType _npcType, int _npcLevel)
    {
        curPKItemInfo.TurnID = _turnID;
        curPKItemInfo.RoleType = _roleType;
        curPKItemInfo.NPCType = _npcType;
        curPKItemInfo.NPCLevel = _npcLevel;
        curPKItemInfo.Success = false;

        Record(curPKItemInfo);
    }

    /// <summary>
    /// Only a win is written. Calling with false, the default, leaves the unsuccessful record saved
    /// by StartPK unchanged.
    /// </summary>
    public void FinishPK(bool _successState = false)
    {
        if (_successState)
        {
            curPKItemInfo.Success = _successState;
            Record(curPKItemInfo);
        }
    }
    /// <summary>
    /// Same rule as the bool overload, applied to the item passed in, without touching the current
    /// item.
    /// </summary>
    public void FinishPK(PKHistoryItem _item, bool _successState = false)
    {
        if (_successState)
        {
            _item.Success = _successState;

            Record(_item);
        }
    }

    /// <summary>
    /// Upserts the item in HistoryMap, adds its NPC type to UsedNPCLst if new, and saves the item's
    /// string form under the key for its turn. Init reads that same key format back through the
    /// PKHistoryItem string constructor.
    /// </summary>
    public void Record(PKHistoryItem _item)
    {
        if (!HistoryMap.ContainsKey(_item.TurnID))
        {
            HistoryMap.Add(_item.TurnID, _item);
        }
        else
        {
            HistoryMap[_item.TurnID] = _item;
        }

        if (!UsedNPCLst.Contains(_item.NPCType))
        {
            UsedNPCLst.Add(_item.NPCType);
        }

        LocalInfoLogic.m_pIns.SetString("PKHistoryItem" + _item.TurnID.ToString(), _item.ToString());
    }

    public void ClearHistoryRecord()
    {
        UsedNPCLst.Clear();
        HistoryMap.Clear();

        // Removes the storage key for every turn from the current turn count down to 1, the same
        // range Init reads.
        for (int i = PKLogic.m_pIns.NPCConfigInfo.GetTurnCount(); i >= 1; i--)
        {
            LocalInfoLogic.m_pIns.DeleteKey("PKHistoryItem" + i.ToString());
        }
    }
}

/// <summary>
/// Parsed PK configuration. The constructor fills all tables, which are then read through the
/// lookup methods or the public dictionaries.
/// </summary>
public class PKNPCConfigInfo
{
    /// <summary>
    /// NPC type to a level-indexed table of that type's stats, read by GetNPCPro.
    /// </summary>
    public IDictionary<PKNPCType, IDictionary<int, NPCProperty>> Map;
    public IDictionary<PKNPCType, NPCSetting> SettingMap;
    public IDictionary<int, NPCAI> AIMap;
    public IDictionary<int, PKTheme> ThemeMap;
    public IDictionary<int, PKModel> ModelMap;

    public PKNPCConfigInfo()
    {
        Map = new Dictionary<PKNPCType, IDictionary<int, NPCProperty>>();
        SettingMap = new Dictionary<PKNPCType, NPCSetting>();
        AIMap = new Dictionary<int, NPCAI>();
        ThemeMap = new Dictionary<int, PKTheme>();
        ModelMap = new Dictionary<int, PKModel>();

        // A missing resource, a malformed number or enum name, or a repeated key in any table
        // makes the constructor throw. The asset is unloaded only after all four tables have been
        // parsed.
        TextAsset configAsset = (TextAsset)Resources.Load("XML/PKSystem");
        XmlDocument configXml = new XmlDocument();
        configXml.LoadXml(configAsset.text);

        #region NPC配置表

        // Each NPC element supplies one setting from its SkillType attribute and one Detail child
        // per level. The level parsed from Lv is the key in the inner table.
        XmlNodeList npcLst = configXml.SelectNodes("PKRoot/NPCRoot/NPC");
        XmlElement elem = null;

        XmlElement el = null;

        for (int i = 0; i < npcLst.Count; i++)
        {
            elem = (XmlElement)npcLst[i];
            NPCSetting setting = new NPCSetting(elem.GetAttribute("SkillType"));
            PKNPCType type = elem.GetAttribute("Type").Convert2EnumType<PKNPCType>();
            SettingMap.Add(type, setting);

            IDictionary<int, NPCProperty> proMap = new Dictionary<int, NPCProperty>();
            XmlNodeList proLst = npcLst[i].SelectNodes("Detail");
            for (int j = 0; j < proLst.Count; j++)
            {
                el = (XmlElement)proLst[j];
                NPCProperty proItem = new NPCProperty(el.GetAttribute("Lv"), el.GetAttribute("HP"), el.GetAttribute("Atk"),
                                                      el.GetAttribute("RS"), el.GetAttribute("DS"), el.GetAttribute("ILv"), el.GetAttribute("AILv"),
                                                      el.GetAttribute("CF"), el.GetAttribute("FF"), el.GetAttribute("NF"), el.GetAttribute("MF"));
                proMap.Add(proItem.NPCLevel, proItem);
            }

            Map.Add(type, proMap);
        }

        #endregion

        #region AI配置表

        // AI entries are keyed by the level parsed from Lv, the same kind of value stored in
        // NPCProperty.AILevel.
        XmlNodeList aiLst = configXml.SelectNodes("PKRoot/AIRoot/AI");
        for (int i = 0; i < aiLst.Count; i++)
        {
            elem = (XmlElement)aiLst[i];

            NPCAI ai = new NPCAI(elem.GetAttribute("Lv"), elem.GetAttribute("SwitchCD"), elem.GetAttribute("SwitchPro"),
                                 elem.GetAttribute("AtkCD"), elem.GetAttribute("FarDis"), elem.GetAttribute("FollowCD"));

            AIMap.Add(ai.AILevel, ai);
        }

        #endregion

        #region 主题配置表

        XmlNodeList themeLst = configXml.SelectNodes("PKRoot/ThemeRoot/Theme");
        for (int i = 0; i < themeLst.Count; i++)
        {
            elem = (XmlElement)themeLst[i];

            PKTheme theme = new PKTheme(elem.GetAttribute("ID"), elem.GetAttribute("Name"), elem.GetAttribute("Desc"), elem.GetAttribute("RecommendRole"));

            // Theme roads are nested by Period difficulty, then by Detail shape type, and each
            // shape type holds the road IDs from the Track attribute.
            IDictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>> roadMap = new Dictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>>();
            XmlNodeList periodLst = themeLst[i].SelectNodes("Period");
            for (int j = 0; j < periodLst.Count; j++)
            {
                el = (XmlElement)periodLst[j];

                RoadHardLevel diff = el.GetAttribute("Diff").Convert2EnumType<RoadHardLevel>();
                IDictionary<RoadShapeType, IList<RoadID>> roadInfo = new Dictionary<RoadShapeType, IList<RoadID>>();

                XmlNodeList periodRoadLst = periodLst[j].SelectNodes("Detail");
                for (int k = 0; k < periodRoadLst.Count; k++)
                {
                    XmlElement road = (XmlElement)periodRoadLst[k];
                    IList<RoadID> roadLst = new List<RoadID>();
                    // Track is a ';' list whose empty items are skipped, so "A;B;" yields two road
                    // IDs and an empty attribute yields an empty list.
                    string[] roadIDs = road.GetAttribute("Track").Split(';');
                    for (int a = 0; a < roadIDs.Length; a++)
                    {
                        if (!roadIDs[a].Equals(string.Empty))
                        {
                            roadLst.Add(roadIDs[a].Convert2EnumType<RoadID>());
                        }
                    }
                    roadInfo.Add(road.GetAttribute("ShapeType").Convert2EnumType<RoadShapeType>(), roadLst);
                }

                roadMap.Add(diff, roadInfo);
            }
            theme.SetMap(roadMap);

            ThemeMap.Add(theme.ID, theme);
        }

        #endregion

        #region 模式配置表

        // Each mode carries its own turn table keyed by the Turn attribute. GetTurnCount reads the
        // size of this table for mode 1.
        XmlNodeList modelLst = configXml.SelectNodes("PKRoot/ModelRoot/Model");
        for (int i = 0; i < modelLst.Count; i++)
        {
            elem = (XmlElement)modelLst[i];

            PKModel model = new PKModel(elem.GetAttribute("ID"), elem.GetAttribute("EntryFee"), elem.GetAttribute("Name"),
                elem.GetAttribute("Desc"), elem.GetAttribute("ThemeIDLst"), elem.GetAttribute("NPCTypeLst"));

            IDictionary<int, TurnInfo> turnMap = new Dictionary<int, TurnInfo>();
            XmlNodeList turnInfoLst = modelLst[i].SelectNodes("Period");
            for (int j = 0; j < turnInfoLst.Count; j++)
            {
                el = (XmlElement)turnInfoLst[j];

                TurnInfo turn = new TurnInfo(el.GetAttribute("Turn"), el.GetAttribute("Desc"), el.GetAttribute("SA"), el.GetAttribute("FA"), el.GetAttribute("SAA"), el.GetAttribute("FAA"),
                    el.GetAttribute("RC"), el.GetAttribute("RDCR"), el.GetAttribute("LV"), el.GetAttribute("RN2C"), el.GetAttribute("Dis"), el.GetAttribute("ThemeIDLst"));

                turnMap.Add(turn.ThisTurn, turn);
            }

            model.SetMap(turnMap);

            ModelMap.Add(model.ID, model);
        }

        #endregion

        // Frees the text asset once its contents have been parsed into the maps.
        Resources.UnloadAsset(configAsset);
    }

    /// <summary> 获取对应的NPC配置信息 </summary>
    public NPCProperty GetNPCPro(int _level, PKNPCType _npcType)
    {
        // An unknown type or level falls back to a fixed level-5 profile: 35 HP, 20 attack, run
        // speed 14, delta speed 0.002, item level 5, AI level 4, and every factor pair set to
        // (0.5, 30).
        if (Map.ContainsKey(_npcType) && Map[_npcType].ContainsKey(_level))
        {
            return Map[_npcType][_level];
        }
        else
        {
            return new NPCProperty(5, 35, 20, 14f, 0.002f, 5, 4, new KeyValuePair<float, int>(0.5f, 30), new KeyValuePair<float, int>(0.5f, 30), 
                new KeyValuePair<float, int>(0.5f, 30), new KeyValuePair<float, int>(0.5f, 30));
        }
    }

    /// <summary> 获取对应的NPC配置信息 </summary>
    public NPCSetting GetNPCSetting(PKNPCType _npcType)
    {
        // Types without a configured setting get ScoreBuff.
        if (SettingMap.ContainsKey(_npcType))
        {
            return SettingMap[_npcType];
        }
        else
        {
            return new NPCSetting(SkillType.ScoreBuff);
        }
    }

    /// <summary> 获取当前PK模式共有多少个回合 </summary>
    public int GetTurnCount()
    {
        // Reads mode ID 1 only and throws KeyNotFoundException if no mode has that ID. PKHistory
        // uses this count as the range of stored turns.
        return ModelMap[1].TurnInfoMap.Count;
    }
}

#region 数据结构

/// <summary> NPC设置信息 </summary>
[Serializable]
public struct NPCSetting
{
    public SkillType CurSkillType;

    public NPCSetting(SkillType _skillType)
    {
        CurSkillType = _skillType;
    }
    public NPCSetting(string _skillTypeName)
    {
        CurSkillType = _skillTypeName.Convert2EnumType<SkillType>();
    }

    public override string ToString()
    {
        return CurSkillType.ToString();
    }
}

/// <summary> NPCRole配置信息 </summary>
[Serializable]
public struct NPCProperty
{
    public int NPCLevel;
    public int NPCHP;
    public int NPCAtk;
    public float NPCRunSpeed;
    public float NPCDeltaSpeed;
    public int ItemLevel;
    public int AILevel;

    /// <summary>
    /// Each factor pair holds a float key and an int value, parsed from "float;int" text by
    /// getKeyValue.
    /// </summary>
    public KeyValuePair<float, int> CoinFactor;
    public KeyValuePair<float, int> FruitFactor;
    public KeyValuePair<float, int> NumFactor;
    public KeyValuePair<float, int> MonsterFactor;

    public NPCProperty(int _level, int _hp, int _atk, float _runSpeed, float _deltaSpeed, int _itemLevel, int _aiLevel
        , KeyValuePair<float, int> _cf, KeyValuePair<float, int> _ff, KeyValuePair<float, int> _nf, KeyValuePair<float, int> _mf)
    {
        NPCLevel = _level;
        NPCHP = _hp;
        NPCAtk = _atk;
        NPCRunSpeed = _runSpeed;
        NPCDeltaSpeed = _deltaSpeed;
        ItemLevel = _itemLevel;
        AILevel = _aiLevel;

        CoinFactor = _cf;
        FruitFactor = _ff;
        NumFactor = _nf;
        MonsterFactor = _mf;
    }
    /// <summary>
    /// Floats are parsed with the invariant culture, so a '.' decimal point works under any device
    /// locale. The ints use int.Parse with the current culture.
    /// </summary>
    public NPCProperty(string _level, string _hp, string _atk, string _runSpeed, string _deltaSpeed, string _itemLevel, string _aiLevel
        , string _cf, string _ff, string _nf, string _mf)
    {
        NPCLevel = int.Parse(_level);
        NPCHP = int.Parse(_hp);
        NPCAtk = int.Parse(_atk);
        NPCRunSpeed = float.Parse(_runSpeed, CultureInfo.InvariantCulture);
        NPCDeltaSpeed = float.Parse(_deltaSpeed, CultureInfo.InvariantCulture);
        ItemLevel = int.Parse(_itemLevel);
        AILevel = int.Parse(_aiLevel);
        CoinFactor = getKeyValue(_cf);
        FruitFactor = getKeyValue(_ff);
        NumFactor = getKeyValue(_nf);
        MonsterFactor = getKeyValue(_mf);
    }

    /// <summary>
    /// Takes the first two ';'-separated items and ignores any others: "0.5;30" gives key 0.5 and
    /// value 30. A string without ';' makes strs[1] throw IndexOutOfRangeException.
    /// </summary>
    private static KeyValuePair<float, int> getKeyValue(string _src)
    {
        string[] strs = _src.Split(';');
        return new KeyValuePair<float, int>(float.Parse(strs[0], CultureInfo.InvariantCulture), int.Parse(strs[1]));
    }

    /// <summary>
    /// Debug text: the first line holds the scalar stats separated by tabs, and the second line
    /// holds the four factor pairs as key:value. Floats here are formatted with the current
    /// culture.
    /// </summary>
    public override string ToString()
    {
        return NPCLevel.ToString() + "\t" + NPCHP.ToString() + "\t" + NPCAtk.ToString() + "\t" + NPCRunSpeed.ToString() + "\t"
            + NPCDeltaSpeed.ToString() + "\t" + ItemLevel.ToString() + "\t" + AILevel.ToString() + "\n" + CoinFactor.Key + ":" + CoinFactor.Value
            + "\t\t" + FruitFactor.Key + ":" + FruitFactor.Value + "\t\t" + NumFactor.Key + ":" + NumFactor.Value + "\t\t"
            + MonsterFactor.Key + ":" + MonsterFactor.Value;
    }
}

/// <summary> 机器人AI属性 </summary>
[Serializable]
public struct NPCAI
{
    public int AILevel;
    public float SwitchCD;
    public int SwitchPro;
    public float AtkCD;
    public int FarDis;
    public float FollowCD;

    public NPCAI(int _level, float _switchCD, int _switchPro, float _atkCD, int _farDis, float _followCD)
    {
        AILevel = _level;
        SwitchCD = _switchCD;
        SwitchPro = _switchPro;
        AtkCD = _atkCD;
        FarDis = _farDis;
        FollowCD = _followCD;
    }
    /// <summary>
    /// Float fields use the invariant culture as in NPCProperty; the ints use the current culture.
    /// </summary>
    public NPCAI(string _level, string _switchCD, string _switchPro, string _atkCD, string _farDis, string _followCD)
    {
        AILevel = int.Parse(_level);
        SwitchCD = float.Parse(_switchCD, CultureInfo.InvariantCulture);
        SwitchPro = int.Parse(_switchPro);
        AtkCD = float.Parse(_atkCD, CultureInfo.InvariantCulture);
        FarDis = int.Parse(_farDis);
        FollowCD = float.Parse(_followCD, CultureInfo.InvariantCulture);
    }

    public override string ToString()
    {
        return AILevel.ToString() + "\t" + SwitchCD.ToString() + "\t" + SwitchPro.ToString() + "\t" + AtkCD.ToString() + "\t"
            + FarDis.ToString() + "\t" + FollowCD.ToString();
    }
}

/// <summary> 场景配置主题 </summary>
[Serializable]
public class PKTheme
{
    public int ID;
    public string Name;
    public string Desc;
    public int RecommendRole;

    /// <summary>
    /// Difficulty to shape type to candidate road IDs. It stays null until SetMap is called, which
    /// the config loader does right after construction.
    /// </summary>
    public IDictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>> PeriodRoadMap;

    public PKTheme(int _id, string _name, string _desc, int _roleID)
    {
        ID = _id;
        Name = _name;
        Desc = _desc;
        RecommendRole = _roleID;
    }
    /// <summary>
    /// RecommendRole is resolved from a hero type name through HeroType.GetTypeByName.
    /// </summary>
    public PKTheme(string _id, string _name, string _desc, string _roleID)
    {
        ID = int.Parse(_id);
        Name = _name;
        Desc = _desc;
        RecommendRole = GameLogicNew.RoleLogicNew.HeroType.GetTypeByName(_roleID);
    }

    public void SetMap(IDictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>> _map)
    {
        PeriodRoadMap = _map;
    }

    /// <summary>
    /// Writes one line per difficulty listing its shape types and their ';'-terminated road IDs. It
    /// throws a NullReferenceException if SetMap was never called.
    /// </summary>
    public override string ToString()
    {
        string tmp = ID.ToString() + "\t" + Name + "\t" + Desc + "\t" + RecommendRole.ToString() + "\n";

        foreach (var item in PeriodRoadMap)
        {
            tmp += item.Key.ToString() + "\t";
            foreach (var kv in item.Value)
            {
                tmp += kv.Key.ToString() + "\t";
                foreach (var id in kv.Value)
                {
                    tmp += id.ToString() + ";";
                }
            }
            tmp += "\n";
        }

        return tmp;
    }

    public RoadID RndRoadID(RoadHardLevel _hardLevel, RoadShapeType _shapeType)
    {
        // Unity's integer Random.Range excludes the upper bound, so a list of 3 gives index 0, 1
        // or 2 with equal odds. An empty list yields index 0 and the lookup throws, as does a
        // difficulty or shape type missing from the map.
        int idx = UnityEngine.Random.Range(0, PeriodRoadMap[_hardLevel][_shapeType].Count);
        RoadID roadID = PeriodRoadMap[_hardLevel][_shapeType][idx];
        return roadID;
    }
}

/// <summary> 场景配置模式 </summary>
[Serializable]
public class PKModel
{
    public int ID;
    /// <summary>
    /// Entry fee is built by CurrencyTypeValuePair from the EntryFee attribute text.
    /// </summary>
    public CurrencyTypeValuePair EntryFee;
    public string Name;
    public string Desc;

    /// <summary>
    /// ThemeIDLst and NPCTypeLst come from ';' lists on the mode element, with empty items skipped.
    /// </summary>
    public IList<int> ThemeIDLst;
    public IList<PKNPCType> NPCTypeLst;
    public IDictionary<int, TurnInfo> TurnInfoMap;

    public PKModel(int _id, CurrencyTypeValuePair _entryFee, string _name, string _desc, string _theme, string _npcType)
    {
        ID = _id;
        EntryFee = _entryFee;
        Name = _name;
        Desc = _desc;

        ThemeIDLst = getThemeLst(_theme);
        NPCTypeLst = getNPCTypeLst(_npcType);
    }
    public PKModel(string _id, string _entryFee, string _name, string _desc, string _theme, string _npcType)
    {
        ID = int.Parse(_id);
        EntryFee = new CurrencyTypeValuePair(_entryFee);
        Name = _name;
        Desc = _desc;

        ThemeIDLst = getThemeLst(_theme);
        NPCTypeLst = getNPCTypeLst(_npcType);
    }

    /// <summary>
    /// Empty items are skipped, so "1;2;" gives [1, 2]; an item that is not a number throws
    /// FormatException.
    /// </summary>
    private IList<int> getThemeLst(string _theme)
    {
        IList<int> tmp = new List<int>();
        string[] strs = _theme.Split(';');
        for (int i = 0; i < strs.Length; i++)
        {
            if (!strs[i].Equals(string.Empty))
            {
                tmp.Add(int.Parse(strs[i]));
            }
        }
        return tmp;
    }

    private IList<PKNPCType> getNPCTypeLst(string _npcType)
    {
        IList<PKNPCType> tmp = new List<PKNPCType>();
        string[] strs = _npcType.Split(';');
        for (int i = 0; i < strs.Length; i++)
        {
            if (!strs[i].Equals(string.Empty))
            {
                tmp.Add(strs[i].Convert2EnumType<PKNPCType>());
            }
        }
        return tmp;
    }

    public void SetMap(IDictionary<int, TurnInfo> _map)
    {
        TurnInfoMap = _map;
    }

    public override string ToString()
    {
        string tmp = ID.ToString() + "\t" + EntryFee.CurrencyType.ToString() + ":" + EntryFee.CurrencyValue.ToString() + "\t"
            + Name + "\t" + Desc + "\n";

        foreach (var item in TurnInfoMap)
        {
            tmp += item.Key.ToString() + "\t" + item.Value.ToString() + "\n";
        }

        return tmp;
    }

    public int RndThemeID()
    {
        // Uniform pick over the mode's theme IDs; an empty list throws when indexed.
        int idx = UnityEngine.Random.Range(0, ThemeIDLst.Count);
        return ThemeIDLst[idx];
    }

    public PKNPCType RndNPCType(IList<PKNPCType> _usedLst)
    {
        // Works on a copy, so NPCTypeLst itself is never changed. Each used type removes only its
        // first occurrence from the copy: with NPCTypeLst [A, B, C] and used [A], the pick is B or
        // C. If every type has been used, the copy is empty and indexing it throws.
        IList<PKNPCType> backupLst = new List<PKNPCType>(NPCTypeLst);

        foreach (var item in _usedLst)
        {
            if (backupLst.Contains(item))
            {
                backupLst.Remove(item);
            }
        }

        int idx = UnityEngine.Random.Range(0, backupLst.Count);
        return backupLst[idx];
    }
}

/// <summary> 挑战模式回合信息 </summary>
[Serializable]
public class TurnInfo
{
    public int ThisTurn;
    public string Desc;

    /// <summary>
    /// Award strings are stored as raw text and are not parsed here, including the WhenActivity
    /// variants.
    /// </summary>
    public string SuccessAward;
    public string FailAward;
    public string SuccessAwardWhenActivity;
    public string FailAwardWhenActivity;

    public CurrencyTypeValuePair ReplayCost;
    /// <summary>
    /// Both rule parameters are stored unparsed.
    /// </summary>
    public string RoadDiffChangeRuleParam;
    public string NPCLevelComputeRuleParam;
    public int RoadNumberToChange;
    public int Distance;

    public IList<int> ThemeIDLst;

    public TurnInfo(int _turn, string _desc, string _sa, string _fa, string _saa, string _faa, CurrencyTypeValuePair _rc
        , string _rdrp, string _npclcrp, int _rn2c, int _distance, IList<int> _themeIDLst)
    {
        ThisTurn = _turn;
        Desc = _desc;
        SuccessAward = _sa;
        FailAward = _fa;
        SuccessAwardWhenActivity = _saa;
        FailAwardWhenActivity = _faa;

        ReplayCost = _rc;
        RoadDiffChangeRuleParam = _rdrp;
        NPCLevelComputeRuleParam = _npclcrp;
        RoadNumberToChange = _rn2c;
        Distance = _distance;

        ThemeIDLst = _themeIDLst;
    }
    public TurnInfo(string _turn, string _desc, string _sa, string _fa, string _saa, string _faa, string _rc
        , string _rdrp, string _npclcrp, string _rn2c, string _distance, string _idStr)
    {
        ThisTurn = int.Parse(_turn);
        Desc = _desc;
        SuccessAward = _sa;
        FailAward = _fa;
        SuccessAwardWhenActivity = _saa;
        FailAwardWhenActivity = _faa;
        ReplayCost = new CurrencyTypeValuePair(_rc);
        RoadDiffChangeRuleParam = _rdrp;
        NPCLevelComputeRuleParam = _npclcrp;
        RoadNumberToChange = int.Parse(_rn2c);
        Distance = int.Parse(_distance);

        // ThemeIDLst uses the same ';' format as PKModel and skips empty items.
        ThemeIDLst = new List<int>();
        string[] strs = _idStr.Split(';');
        for (int i = 0; i < strs.Length; i++)
        {
            if (!strs[i].Equals(string.Empty))
            {
                ThemeIDLst.Add(int.Parse(strs[i]));
            }
        }
    }

    public override string ToString()
    {
        // ThemeIDLst is not included in this text.
        return ThisTurn.ToString() + "\t" + Desc + "\t" + SuccessAward + "\t" + FailAward + "\t" + SuccessAwardWhenActivity + "\t" + FailAwardWhenActivity
            + "\t" + ReplayCost.CurrencyType.ToString() + ":" + ReplayCost.CurrencyValue.ToString() + "\t" + RoadDiffChangeRuleParam + "\t" + NPCLevelComputeRuleParam
            + "\t" + RoadNumberToChange + "\t" + Distance;
    }

    public int RndThemeID()
    {
        // Uniform pick over this turn's theme IDs; an empty list throws when indexed.
        int idx = UnityEngine.Random.Range(0, ThemeIDLst.Count);
        return ThemeIDLst[idx];
    }
}

#endregion
