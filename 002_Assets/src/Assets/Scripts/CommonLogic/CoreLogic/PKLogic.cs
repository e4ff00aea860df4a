/*
 * Singleton that runs the PK race against rival NPCs. It pools and spawns NPC GameObjects and
 * wires their statistics events into score updates and the main panel display. It also reads
 * per-model and per-turn configuration for NPC level, road difficulty, distance and awards, and
 * turns award lists into what the player actually receives. Scores are rebuilt from length, gold
 * and ghost kills plus a per-type bonus held in sumDeltaScore until NPCReset clears it. Init has
 * to run first, because only initHistory creates PKProgressInfoObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class PKLogic {

    #region 常量

    /// <summary>
    /// Gems given per unit of a clothing award whose suit is already unlocked.
    /// </summary>
    public static readonly int ClothGemValue = 50;
    /// <summary>
    /// 单位距离可以换取「PK奖杯」数量
    /// </summary>
    public static readonly int SCORE_AFFECT_DIS = 1;
    /// <summary>
    /// 金币数量可以换取「PK奖杯」数量
    /// </summary>
    public static readonly int SCORE_AFFECT_COINS = 0;
    /// <summary>
    /// 每抓住一个鬼魂可以获得「PK奖杯」数量
    /// </summary>
    public static readonly int SCORE_AFFECT_GHOST = 50;

    #endregion

    #region 单例

    private static readonly object lockHelper = new object();
    private static PKLogic _pIns = null;
    /// <summary>
    /// Created lazily with double-checked locking; the setter does nothing.
    /// </summary>
    public static PKLogic m_pIns {
        get {
            if (_pIns == null) {
                lock (lockHelper) {
                    if (_pIns == null) {
                        _pIns = new PKLogic();
                    }
                }
            }
            return _pIns;
        }
        private set { }
    }

    #endregion

    private PKNPCConfigInfo _npcConfigInfo;
    /// <summary>
    /// The config object and the buff manager are created on first access.
    /// </summary>
    public PKNPCConfigInfo NPCConfigInfo {
        get {
            if (_npcConfigInfo == null) {
                _npcConfigInfo = new PKNPCConfigInfo();
            }
            return _npcConfigInfo;
        }
        private set {
            _npcConfigInfo = value;
        }
    }

    private PKSI4NPCManager _SI4NPCManager;
    public PKSI4NPCManager SI4NPCManager {
        get {
            if (_SI4NPCManager == null) {
                _SI4NPCManager = new PKSI4NPCManager();
            }
            return _SI4NPCManager;
        }
        private set {
            _SI4NPCManager = value;
        }
    }

    //boss死掉时算失败
    public bool DeathIsDefeat;

    /// <summary>
    /// Pool of inactive NPC GameObjects per type; RecycleNPC fills it and GetNPCRival drains it.
    /// </summary>
    private IDictionary<PKNPCType, IList<GameObject>> cacheMap;
    /// <summary>
    /// Type of the last rival set up by ClientSetCurNPC; PKItemCollectionManager reads that entry's
    /// collection for the score display.
    /// </summary>
    public PKNPCType NPCType;
    public IDictionary<PKNPCType, PKCurNPC> CurNPCMap;
    /// <summary>
    /// Rivals added by ClientSetCurNPC, in setup order; InitLevelNPC adds to CurNPCMap only, not to
    /// this list.
    /// </summary>
    public IList<PKCurNPC> NPCLst;

    private PKLogic() {
        DeathIsDefeat = true;
        cacheMap = new Dictionary<PKNPCType, IList<GameObject>>();
        CurNPCMap = new Dictionary<PKNPCType, PKCurNPC>();
        NPCLst = new List<PKCurNPC>();
        dashCountTime = 0.5f;
        // Dash settings handed unchanged to every rival's PKControl through InitDashInfo.
        dashSimulateConfigInfoMap = new Dictionary<float, int> {
            {11f, 0},
            {21f, 5},
            {31f, 10},
            {50f, 100}
        };
    }

    /// <summary>
    /// Loads saved progress and hands it to PKRunningLogic. PKGameSet and GetAward(turn, success)
    /// both read PKProgressInfoObj, so this must run before them.
    /// </summary>
    public void Init() {
        initHistory();
    }

    /// <summary>
    /// 获取竞争者NPC
    /// </summary>
    /// <param name="_npc">NPC类型</param>
    /// <returns>gameobject</returns>
    public GameObject GetNPCRival(PKNPCType _npc) {
        GameObject _rival = null;

        // Reuses the oldest pooled object (index 0) and reactivates it. Otherwise it loads the
        // prefab from Resources at "NPC/" plus the type name and instantiates a new copy, which
        // this method does not activate.
        if (cacheMap.ContainsKey(_npc)
            && cacheMap[_npc] != null
            && cacheMap[_npc].Count > 0) {
            _rival = cacheMap[_npc][0];
            cacheMap[_npc].RemoveAt(0);
            _rival.SetActive(true);
        } else {
            var _prefab = Resources.Load("NPC/" + _npc.ToString());
            _rival = GameObject.Instantiate(_prefab) as GameObject;
            _prefab = null;
            Resources.UnloadAsset(_prefab);
        }

        return _rival;
    }

    /// <summary>
    /// NPC回收
    /// </summary>
    /// <param name="_npc">NPC类型</param>
    /// <param name="_obj">回收目标</param>
    public void RecycleNPC(PKNPCType _npc, GameObject _obj) {
        // Hides the object and detaches it from its parent before pooling it, and creates the
        // type's list when it is missing or null.
        _obj.SetActive(false);
        _obj.transform.parent = null;

        if (cacheMap.ContainsKey(_npc)) {
            if (cacheMap[_npc] != null) {
                cacheMap[_npc].Add(_obj);
            } else {
                IList<GameObject> list = new List<GameObject>();
                list.Add(_obj);
                cacheMap[_npc] = list;
            }

        } else {
            IList<GameObject> list = new List<GameObject>();
            list.Add(_obj);
            cacheMap.Add(_npc, list);
        }
    }

    /// <summary>
    /// 创建固定使用的NPC
    /// </summary>
    public void CreateNPC_ZZ() {
        // Loads or reuses a Role4 NPC and hides it right away, without registering it in CurNPCMap
        // or cacheMap.
        GameObject _rival = GetNPCRival(PKNPCType.Role4);
        _rival.SetActive(false);
    }

    /// <summary>
    /// Skips entries whose object is already gone, so recycling the same entry twice pools its
    /// GameObject only once.
    /// </summary>
    public void RecycleNPC(PKCurNPC _npcInfo) {
        if (_npcInfo.NPC4ThisTurn != null) {
            RecycleNPC(_npcInfo.NPCType4ThisTurn, _npcInfo.NPC4ThisTurn);
            _npcInfo.RecycleNPC();
        }
    }

    /// <summary>
    /// Recycles and removes any entry stored under _npcType, then registers the new entry under its
    /// own NPCType4ThisTurn and shows it. NPC4ThisTurn must already be set.
    /// </summary>
    public void InitLevelNPC(PKNPCType _npcType, PKCurNPC _curLevelNPC) {
        if (CurNPCMap.ContainsKey(_npcType)) {
            RecycleNPC(CurNPCMap[_npcType]);
            CurNPCMap[_npcType] = null;
            CurNPCMap.Remove(_npcType);
        }
        CurNPCMap.Add(_curLevelNPC.NPCType4ThisTurn, _curLevelNPC);
        _curLevelNPC.NPC4ThisTurn.SetActive(true);
    }

    private Dictionary<float, int> dashSimulateConfigInfoMap;
    private float dashCountTime;

    /// <summary>
    /// 游戏内客户端NPC设置
    /// </summary>
    /// <param name="_level">NPC等级</param>
    /// <param name="_npcArr">NPCType列表</param>
    /// <param name="_pos">NPC位置列表</param>
    public void ClientSetCurNPC(int _level, PKNPCType[] _npcArr, Vector3[] _pos) {
        //对应坐标的npc集合
        for (int i = 0; i < _npcArr.Length; i++) {
            // For each requested type, any existing rival of that type is removed from both
            // collections and its object pooled before a fresh PKCurNPC is built for it.
            var _rivalNPC = _npcArr[i];
            if (CurNPCMap.ContainsKey(_rivalNPC)) {
                NPCLst.Remove(CurNPCMap[_rivalNPC]);
                RecycleNPC(CurNPCMap[_rivalNPC]);
                CurNPCMap[_rivalNPC] = null;
                CurNPCMap.Remove(_rivalNPC);
            }

            var _curLevelNPC = new PKCurNPC(_rivalNPC, GetNPCRival(_rivalNPC), _level);
            // Properties depend on both level and type; settings depend on type only.
            _curLevelNPC.SetPropertyInfo(NPCConfigInfo.GetNPCPro(_level, _rivalNPC));
            _curLevelNPC.SetSettingInfo(NPCConfigInfo.GetNPCSetting(_rivalNPC));
            CurNPCMap.Add(_curLevelNPC.NPCType4ThisTurn, _curLevelNPC);

            var _npc = _curLevelNPC.NPC4ThisTurn;
            // Overwritten on every iteration, so after the loop it names the last type in _npcArr.
            NPCType = _rivalNPC;
            _npc.SetActive(true);

            // Both position and rotation are set explicitly, because a pooled object keeps
            // whatever transform it had when it was recycled.
            _npc.transform.position = _pos[i];
            _npc.transform.rotation = Quaternion.identity;

            NPCLst.Add(_curLevelNPC);

            // The lane comes from the sign of x. Example: x = 1.5 gives RIGHT, x = -1.5 gives
            // LEFT, and exactly 0 gives MIDDLE.
            ROW_TYPE _type = ROW_TYPE.MIDDLE;
            if (_pos[i].x > 0) {
                _type = ROW_TYPE.RIGHT;
            } else if (_pos[i].x < 0) {
                _type = ROW_TYPE.LEFT;
            }

            // The prefab must carry a PKControl. Init receives the lane chosen above, and every
            // rival gets the same dash settings.
            var _control = _npc.GetComponent(typeof(PKControl)) as PKControl;

            _control.Init(_rivalNPC, _curLevelNPC.CurSetting, _curLevelNPC.CurProperty, _type);
            _control.InitDashInfo(dashSimulateConfigInfoMap, dashCountTime);

            // Each handler captures this iteration's type and control, so events from the new
            // statistics object recompute only that rival's score. The main panel shows the value
            // only when the active theme matches the kind of event.
            _curLevelNPC.CurStatisticsInfo.OnGoldChangeEvent += (_goldNum) => {
                UpdateScore(_rivalNPC);
                if (Singleton<GameModeControl>.Instance.IsInPKMode()
                    && m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.GOLDEN) {//金币主题
                    MainPanelLogic.m_pIns.UpdateNPCScore(_goldNum);
                }
            };
            _curLevelNPC.CurStatisticsInfo.OnLengthChangeEvent += (_dis) => {
                UpdateScore(_rivalNPC);

                // A heal skill reacts to every distance change, receiving the new distance.
                if (_control.CurSkill.CurSkillType.Equals(SkillType.HealHP)) {
                    (_control.CurSkill as NPCSkillHealHP).UseHealHPSkill(_control, _dis);
                }
                if (Singleton<GameModeControl>.Instance.IsInPKMode()
                    && m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.LENGTH) {//距离主题
                    MainPanelLogic.m_pIns.UpdateNPCScore(_dis);
                }
            };
            _curLevelNPC.CurStatisticsInfo.OnMonsterKillChangeEvent += (_num) => {
                UpdateScore(_rivalNPC);
                if (Singleton<GameModeControl>.Instance.IsInPKMode()
                    && m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.ANTIGHOST) {//反鬼魂主题
                    MainPanelLogic.m_pIns.UpdateNPCScore(_num);
                }
            };

        }


        //所有npc列表
        IList<PKNPCType> _otherNPCTypes = new List<PKNPCType>();
        // Any rival whose type was not requested this time is removed afterward. Example: if the
        // map held types A and B and _npcArr holds only B, A is pooled and dropped from NPCLst and
        // CurNPCMap.
        foreach (var _CurNPCInfo in CurNPCMap) {
            if (!_npcArr.Contains(_CurNPCInfo.Key)) {
                _otherNPCTypes.Add(_CurNPCInfo.Key);
            }
        }

        // Removal happens in a separate loop because CurNPCMap cannot be changed while it is being
        // enumerated.
        for (int i = 0; i < _otherNPCTypes.Count; i++) {
            NPCLst.Remove(CurNPCMap[_otherNPCTypes[i]]);
            RecycleNPC(CurNPCMap[_otherNPCTypes[i]]);
            CurNPCMap.Remove(_otherNPCTypes[i]);
        }

    }

    /// <summary>
    /// True starts a PK run: it switches to PK mode, resets each rival's control, collection and
    /// statistics, clears bonus scores and closes the boss model. False only hides the rivals.
    /// </summary>
    public void NPCReset(bool _pkState) {
        if (_pkState) {
            Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.PK_MODE;
        }
        if (_pkState) {
            foreach (var _curLevelNPC in CurNPCMap) {
                var _control = _curLevelNPC.Value.NPC4ThisTurn.GetComponent(typeof(PKControl)) as PKControl;
                _control.Reset();
                _curLevelNPC.Value.CurCollectionInfo.Reset();
                _curLevelNPC.Value.CurStatisticsInfo.Reset();

            }
            // UpdateScore adds these bonuses on top of the computed score, so clearing them stops
            // one run's bonuses from carrying into the next.
            sumDeltaScore.Clear();
            BossLogicManager.m_pIns.CloseBossModel();
        } else {
            HideNpc();
        }
    }

    /// <summary>
    /// Expects every CurNPCMap entry to still hold its GameObject. Entries stay in the map, so a
    /// later NPCReset(true) can reuse them.
    /// </summary>
    public void HideNpc() {
        foreach (var _curLevelNPC in CurNPCMap) {
            var _control = _curLevelNPC.Value.NPC4ThisTurn.GetComponent(typeof(PKControl)) as PKControl;
            _control.Reset();
            _curLevelNPC.Value.NPC4ThisTurn.SetActive(false);
        }

        //隐藏血条
        NPCViewLogic.m_pIns.HideHP();
    }

    /// <summary>
    /// The rule parameter is "base;min;max", and the result is role level minus base, clamped to
    /// [min, max]. Example: "10;-2;3" with role level 15 gives 5, clamped to 3; with role level 7
    /// it gives -3, raised to -2.
    /// </summary>
    public int ComputeNPCLevel(int _modelID, int _turn, int _roleLevel) {
        string[] _levelRange = NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].NPCLevelComputeRuleParam.Split(';');
        int _levelDiff = _roleLevel - int.Parse(_levelRange[0]);
        int _min = int.Parse(_levelRange[1]);
        int _max = int.Parse(_levelRange[2]);
        if (_levelDiff < _min) {
            _levelDiff = _min;
        } else if (_levelDiff > _max) {
            _levelDiff = _max;
        }
        return _levelDiff;
    }

    public PKModel GetModelInfo(int _modelID) {
        return NPCConfigInfo.ModelMap[_modelID];
    }

    public CurrencyTypeValuePair GetReplayCostFee(int _modelID, int _turn) {
        return NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].ReplayCost;
    }

    /// <summary>
    /// The parameter holds three thresholds checked in order. Example: with "5;10;20", road 3 is
    /// SIMPLE, 7 is NORMAL, 12 is HARD and 25 is VERYHARD.
    /// </summary>
    public RoadHardLevel GetRoadHardLevel(int _modelID, int _turn, int _roadNum) {
        string[] _roadRange = NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].RoadDiffChangeRuleParam.Split(';');
        if (_roadNum < int.Parse(_roadRange[0])) {
            return RoadHardLevel.ROAD_SIMPLE;
        } else if (_roadNum < int.Parse(_roadRange[1])) {
            return RoadHardLevel.ROAD_NORMAL;
        } else if (_roadNum < int.Parse(_roadRange[2])) {
            return RoadHardLevel.ROAD_HARD;
        }
        return RoadHardLevel.ROAD_VERYHARD;
    }

    /// <summary>
    /// Difficulty comes from the model's turn rules; the road itself is drawn from the theme's pool
    /// for that difficulty and shape.
    /// </summary>
    public RoadID RndRoadID(int _modelID, int _themeID, int _turn, int _roadNum, RoadShapeType _shapeType) {
        RoadHardLevel _level = GetRoadHardLevel(_modelID, _turn, _roadNum);
        return NPCConfigInfo.ThemeMap[_themeID].RndRoadID(_level, _shapeType);
    }

    public int GetRoadNum2Change(int _modelID, int _turn) {
        return NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].RoadNumberToChange;
    }

    /// <summary>
    /// Only the model ID is checked; 2250 is returned when the model is absent.
    /// </summary>
    public int GetRoadDistance(int _modelID, int _turn) {
        return NPCConfigInfo.ModelMap.ContainsKey(_modelID) ?
        NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].Distance : 2250;
    }

    public PKTheme GetThemeInfo(int _themeID) {
        return NPCConfigInfo.ThemeMap[_themeID];
    }

    /// <summary>
    /// Uses the model stored in PKProgressInfoObj, so Init must have run.
    /// </summary>
    public string[] GetAward(int _turn, bool _success) {
        return GetAward(PKProgressInfoObj.CurModelID, _turn, _success);
    }

    /// <summary>
    /// Uses the activity variants of the award strings while PKActivityManager reports active. In
    /// either case the split list goes through CorrectAward.
    /// </summary>
    public string[] GetAward(int _modelID, int _turn, bool _success) {
        TurnInfo _turnInfo = NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn];
        string[] _awardStr;
        if (!Singleton<PKActivityManager>.Instance.IsActive()) {
            _awardStr = _success ? _turnInfo.SuccessAward.Split(';') : _turnInfo.FailAward.Split(';');
        } else {
            _awardStr = _success ? _turnInfo.SuccessAwardWhenActivity.Split(';') : _turnInfo.FailAwardWhenActivity.Split(';');
        }
        return CorrectAward(_awardStr);
    }

    /// <summary>
    /// Each entry is "ChipType:count", and empty entries are skipped. Role chips of a role whose
    /// HeroState is not the default become gems 1:1 when RolePropertyManager has no chip for that
    /// role; otherwise they are priced through the role's chip purchase currencies. Unlocked suits
    /// become gems; everything else is summed by type.
    /// </summary>
    public string[] CorrectAward(string[] _strArr) {
        IDictionary<ChipType, int> _dic = new Dictionary<ChipType, int>();
        for (int i = 0; i < _strArr.Length; i++) {
            if (_strArr[i].Equals(string.Empty)) {
                continue;
            }
            string[] _chipInfo = _strArr[i].Split(':');
            ChipType _type = _chipInfo[0].Convert2EnumType<ChipType>();
            int _count = int.Parse(_chipInfo[1]);
            if (_type.IsRoleChip()) {
                int _roleType = GameLogicNew.RoleLogicNew.HeroType.GetRoleTypeByChipType(_type);
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != default(HERO_STATE)) {
                    if (!RolePropertyManager.m_pIns.ContainsChip(_roleType)) {
                        _type = ChipType.Gem;
                        if (!_dic.ContainsKey(_type)) {
                            _dic.Add(_type, _count);
                        } else {
                            _dic[_type] += _count;
                        }
                    } else {
                        var _roleInfo = RolePropertyManager.m_pIns.GetRoleConfig(_roleType);
                        // Example: 2 chips of a role priced at 30 gems add 60 to Gem. Any non-gem
                        // currency adds its count times value to Coin instead.
                        var _typeValuePairs = GameRunningData.m_pIns.GetNeedCurrencyArr(_roleInfo.ChipPurchaseType, _roleInfo.ChipPurchasePrice);
                        for (int j = 0; j < _typeValuePairs.Length; j++) {
                            if (_typeValuePairs[j].CurrencyType == CURRENCY_TYPE.GEM) {
                                _type = ChipType.Gem;
                            } else {
                                _type = ChipType.Coin;
                            }
                            if (!_dic.ContainsKey(_type)) {
                                _dic.Add(_type, _count * (int)_typeValuePairs[j].CurrencyValue);
                            } else {
                                _dic[_type] += _count * (int)_typeValuePairs[j].CurrencyValue;
                            }
                        }
                    }
                } else {
                    if (!_dic.ContainsKey(_type)) {
                        _dic.Add(_type, _count);
                    } else {
                        _dic[_type] += _count;
                    }
                }
            } else if (_type.IsCloth()) {
                if (Singleton<SuitManager>.Instance.SuitIsUnlock(_type)) {
                    _type = ChipType.Gem;
                    if (!_dic.ContainsKey(_type)) {
                        // Example: 3 units of an unlocked suit give 3 * 50 = 150 gems.
                        _dic.Add(_type, _count * ClothGemValue);
                    } else {
                        _dic[_type] += _count * ClothGemValue;
                    }
                } else {
                    _dic.Add(_type, _count);
                }
            } else {
                if (!_dic.ContainsKey(_type)) {
                    _dic.Add(_type, _count);
                } else {
                    _dic[_type] += _count;
                }
            }
        }
        // The extra last slot holds an empty string, matching the empty field that Split leaves on
        // a ';'-terminated list; AcceptAwards skips it.
        string[] _outputArr = new string[_dic.Count + 1];
        int _index = 0;
        foreach (var _kvp in _dic) {
            _outputArr[_index++] = _kvp.Key.ToString() + ":" + _kvp.Value.ToString();
        }
        _outputArr[_index++] = string.Empty;
        return _outputArr;
    }

    /// <summary>
    /// Map-based variant with the same role-chip and suit rules, plus food menus. A menu the player
    /// lacks is granted at once through SetMenu and kept; an owned menu becomes 50 gems per unit.
    /// Because of SetMenu, a second call on the same map turns that menu into gems.
    /// </summary>
    public IDictionary<ChipType,int> CorrectAward(IDictionary<ChipType, int> _awardMap) {
        IDictionary<ChipType, int> _outputMap = new Dictionary<ChipType, int>();
        foreach (var _kvp in _awardMap) {
            ChipType _type = _kvp.Key;
            if (_type.IsRoleChip()) {
                int _roleType = GameLogicNew.RoleLogicNew.HeroType.GetRoleTypeByChipType(_type);
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != default(HERO_STATE)) {
                    if (!RolePropertyManager.m_pIns.ContainsChip(_roleType)) {
                        _type = ChipType.Gem;
                        if (!_outputMap.ContainsKey(_type)) {
                            _outputMap.Add(_type, _kvp.Value);
                        } else {
                            _outputMap[_type] += _kvp.Value;
                        }
                    } else {
                        var _roleInfo = RolePropertyManager.m_pIns.GetRoleConfig(_roleType);
                        var _typeValuePairs = GameRunningData.m_pIns.GetNeedCurrencyArr(_roleInfo.ChipPurchaseType, _roleInfo.ChipPurchasePrice);
                        for (int j = 0; j < _typeValuePairs.Length; j++) {
                            if (_typeValuePairs[j].CurrencyType == CURRENCY_TYPE.GEM) {
                                _type = ChipType.Gem;
                            } else {
                                _type = ChipType.Coin;
                            }
                            if (!_outputMap.ContainsKey(_type)) {
                                _outputMap.Add(_type, _kvp.Value * (int)_typeValuePairs[j].CurrencyValue);
                            } else {
                                _outputMap[_type] += _kvp.Value * (int)_typeValuePairs[j].CurrencyValue;
                            }
                        }
                    }
                } else {
                    if (!_outputMap.ContainsKey(_type)) {
                        _outputMap.Add(_type, _kvp.Value);
                    } else {
                        _outputMap[_type] += _kvp.Value;
                    }
                }
            } else if (_type.IsCloth()) {
                if (Singleton<SuitManager>.Instance.SuitIsUnlock(_type)) {
                    _type = ChipType.Gem;
                    if (!_outputMap.ContainsKey(_type)) {
                        _outputMap.Add(_type, _kvp.Value * ClothGemValue);
                    } else {
                        _outputMap[_type] += _kvp.Value * ClothGemValue;
                    }
                } else {
                    _outputMap.Add(_type, _kvp.Value);
                }
            } else if (_type.IsFoodMenu()) {
                CK_MenuType _menuType = CKCommon.ChipTypeExchangeToMenu(_kvp.Key);
                if (!Singleton<CookRunDataManager>.Instance.HasMenu(_menuType)) {
                    Singleton<CookRunDataManager>.Instance.SetMenu(_menuType);
                    _outputMap.Add(_type, _kvp.Value);
                } else {
                    _type = ChipType.Gem;
                    if (_outputMap.ContainsKey(_type)) {
                        _outputMap[_type] += _kvp.Value * 50;
                    } else {
                        _outputMap.Add(_type, _kvp.Value * 50);
                    }
                }
            } else {
                if (!_outputMap.ContainsKey(_type)) {
                    _outputMap.Add(_type, _kvp.Value);
                } else {
                    _outputMap[_type] += _kvp.Value;
                }
            }
        }
        return _outputMap;
    }

    /// <summary>
    /// Hands each "type:count" entry to GameRunningData.AcceptReward; empty entries, such as the
    /// trailing one from CorrectAward, are skipped.
    /// </summary>
    public void AcceptAwards(string[] _awardsArr) {
        for (int i = 0; i < _awardsArr.Length; i++) {
            if (_awardsArr[i].Equals(string.Empty)) {
                continue;
            }
            string[] _awardInfo = _awardsArr[i].Split(':');
            GameRunningData.m_pIns.AcceptReward(new ChipInfo(_awardInfo[0], _awardInfo[1]));
        }
    }

    public int RndThemeID(int _modelID) {
        return NPCConfigInfo.ModelMap[_modelID].RndThemeID();
    }

    /// <summary>
    /// Passes the history's used-NPC list to the model's random pick.
    /// </summary>
    public PKNPCType RndNPCType(int _modelID) {
        return NPCConfigInfo.ModelMap[_modelID].RndNPCType(PKHistoryInfo.UsedNPCLst);
    }

    private PKHistory pkHistoryInfo;
    /// <summary>
    /// Created and initialised on first access. Init is called through the property only after the
    /// field is assigned, so it does not recurse.
    /// </summary>
    public PKHistory PKHistoryInfo {
        get {
            if (pkHistoryInfo == null) {
                pkHistoryInfo = new PKHistory();
                PKHistoryInfo.Init();
            }
            return pkHistoryInfo;
        }
        private set {
            pkHistoryInfo = value;
        }
    }

    /// <summary>
    /// Replaces any existing progress object with one loaded from local storage before handing it
    /// to PKRunningLogic.
    /// </summary>
    private void initHistory() {
        PKProgressInfoObj = new PKProgressInfo();
        PKProgressInfoObj.LoadLocalArchive();
        PKRunningLogic.m_pIns.Init(PKProgressInfoObj);
    }

    /// <summary>
    /// Records one ghost kill, worth SCORE_AFFECT_GHOST (50) points once the score is recomputed.
    /// </summary>
    public void MultiCompute(PKNPCType _npcType) {
        CurNPCMap[_npcType].CurStatisticsInfo.MonsterKill += 1;
        UpdateScore(_npcType);
    }

    /// <summary>
    /// Applies end-of-turn skill bonuses to every rival, whatever _npcType is. A ScoreBuff skill
    /// adds to the bonus score based on the current Score, and a CoinBuff skill adds gold; rivals
    /// with neither skill still get their score recomputed.
    /// </summary>
    public void Accounts(PKNPCType _npcType) {
        foreach (var _curLevelNPCInfo in CurNPCMap) {
            int _dis = 0, _coin = 0;
            var _control = _curLevelNPCInfo.Value.NPC4ThisTurn.GetComponent(typeof(PKControl)) as PKControl;
            if (_control.CurSkill.CurSkillType.Equals(SkillType.ScoreBuff)) {
                _dis += (_control.CurSkill as NPCSkillScoreBuff).UseScoreBuffSkill(_curLevelNPCInfo.Value.CurStatisticsInfo.Score);
            }
            if (_control.CurSkill.CurSkillType.Equals(SkillType.CoinBuff)) {
                _coin += (_control.CurSkill as NPCSkillCoinBuff).UseCoinBuffSkill(_curLevelNPCInfo.Value.CurStatisticsInfo.Gold);
            }
            UpdateScore(_curLevelNPCInfo.Key, _dis);
            _curLevelNPCInfo.Value.CurStatisticsInfo.Gold += _coin;
        }
    }

    public PKProgressInfo PKProgressInfoObj;

    /// <summary>
    /// Example: length 120, 30 coins and 2 ghosts give 120*1 + 30*0 + 2*50 = 220.
    /// </summary>
    private int computeScore(int _length, int _coins, int monsterKill) {
        return _length * SCORE_AFFECT_DIS +
            _coins * SCORE_AFFECT_COINS +
            monsterKill * SCORE_AFFECT_GHOST;
    }
    private IDictionary<PKNPCType, int> sumDeltaScore = new Dictionary<PKNPCType, int>();
    /// <summary>
    /// Bonus deltas build up per type across calls, while the base part is recomputed from the
    /// current statistics each time; calling with the default 0 just refreshes the score. The type
    /// must be in CurNPCMap.
    /// </summary>
    public void UpdateScore(PKNPCType _npcType, int _deltaScore = 0) {
        sumDeltaScore[_npcType] = sumDeltaScore.GetValueByKey(_npcType) + _deltaScore;
        // Length is cast to int before weighting.
        CurNPCMap[_npcType].CurStatisticsInfo.Score = computeScore((int)CurNPCMap[_npcType].CurStatisticsInfo.Length,
                                                                CurNPCMap[_npcType].CurStatisticsInfo.Gold,
                                                                CurNPCMap[_npcType].CurStatisticsInfo.MonsterKill)
                                                        + sumDeltaScore[_npcType];
    }

    /// <summary>
    /// Chooses the turn and rival for the next PK. With no history, the turn is the config's turn
    /// count and the NPC is random. Otherwise the key i from GetMinKey decides: a lost turn i is
    /// replayed against the same NPC, and a won turn moves to i - 1 with a random NPC. Example: won
    /// turn 4 leads to turn 3. A win at turn 1 shows the champion panel and returns without
    /// changing _turnId or starting a PK.
    /// </summary>
    public void PKGameSet(ref int _turnId, int _hero, int _modeId, int _level) {
        PKNPCType _npc;
        if (PKHistoryInfo.HistoryMap.Count > 0) {
            int i = GameLogicNew.ItemLogic.ExMethod.GetMinKey<PKHistoryItem>(PKHistoryInfo.HistoryMap);
            if (PKHistoryInfo.HistoryMap[i].Success) {
                if (i == 1) {
                    UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
                    PKChampingPanel.m_pIns.InitShow();
                    return;
                } else {
                    _turnId = i - 1;
                    _npc = RndNPCType(_modeId);
                }
            } else {
                _turnId = i;
                _npc = PKHistoryInfo.HistoryMap[i].NPCType;
            }
        } else {
            _turnId = NPCConfigInfo.GetTurnCount();
            _npc = RndNPCType(_modeId);
        }

        // Saving the turn persists it and raises TurnIDChange when it differs. The NPC level then
        // comes from ComputeNPCLevel using the player's level.
        PKProgressInfoObj.CurTurnID = _turnId;
        int _npcLevel = ComputeNPCLevel(_modeId, _turnId, _level);
        PKHistoryInfo.StartPK(_turnId, _hero, _npc, _npcLevel);
    }

}
