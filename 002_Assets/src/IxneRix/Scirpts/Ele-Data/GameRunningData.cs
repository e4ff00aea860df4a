using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;
using GameLogicNew.RoleLogicNew;
using DG.Tweening;

#if false // second copy of AchieveType: Enums_Achieve.cs holds the one the callers use
public enum AchieveType
{
    Achieve_Run_Dis,
    Achieve_Run_Times,
    Achieve_Sum_Dis,
    Achieve_Super_Life,
    Achieve_CollectUp_TowMin,
    Achieve_Hero_Level_Max,  //角色满级
    Achieve_Role_FullLevel,  //角色满级

    Achieve_Hero_JumpTimes,  //跳跃次数
    Achieve_Hero_DownTimes,  // 滑铲次数
    Achieve_Cook_Satisfaction, // 厨娘客户满意度

    Achieve_Max,
};
#endif

public class GameRunningData : MonoBehaviour
{
    public static GameRunningData m_pIns = null;
    public const int CLOTH_TYPENUM = 4;
    public float MaxReviveHP = 1000;
    public PlayerInfo PlayerInfoObj;
    private ItemCollectionManager collectionManager;
    //是否是购买的柚子以上
    public bool curBuyRoel = false;
    public bool m_bIsActivityAwared = false;  //每日疯狂奖励是否领取
    public bool SuperReviveFlag = false; //是否是永久复活
    public bool IsFullLevelForEver = false;
    public bool IsUseReplenish = false; //是否启动画面补丁(forBJ17/18)
    public float BounceTiming = 0;
    public ROW_TYPE BounceRowType = ROW_TYPE.OLD;
    public IDictionary<int, HeroInfoBase> LoadedHeroInfoMap = new Dictionary<int, HeroInfoBase>();

    //是否是答题轮
    public bool m_BIsAnswerRound = false;

    #region 游戏语言
    private static int curLevelSeries;
    private LevelConfig levelConfig;
    #endregion

    private void Awake()
    {
        m_pIns = this;
        initCurrecncyInfoMap();
        loadLoadedHeroInfoMap(false);
        if (showFPS)
        {
            GameObject _fpsObj = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/Fps"));
            _fpsObj.hideFlags = HideFlags.HideInHierarchy;
            _fpsObj.transform.parent = null;
        }
        uploadUserInfo();
    }

    private void uploadUserInfo()
    {
        int _vipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        int _gem = (int)m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
        Debug.LogError("--------gem:" + _gem + " ,vipLevel:" + _vipLevel);
        if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
        {
            Debug.LogError("-------- .Content != null");
            try
            {
                Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("uploadUserInfo", new object[] { _gem, _vipLevel });
            }
            catch
            {
            }
        }
    }

    public IDictionary<PROP_TYPE, PropBase> PropMap
    {
        get;
        private set;
    }

    public IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap
    {
        get;
        private set;
    }

    public TotalStatistics TotalStatisticsInfo
    {
        get;
        private set;
    }

    public SingleStatistics SingleStatisticsInfo
    {
        get;
        private set;
    }

    public SimpleGameConfigBase GameConfigInfo
    {
        get;
        private set;
    }

    public void UpdateMusicVolume(float _volume)
    {
        if (this.GameConfigInfo.MusicState)
        {
            AudioManager.m_pIns.UpdateMusicVolume(_volume);
        }
    }

    public ItemCollectionManager CollectionManager
    {
        get
        {
            if (this.collectionManager == null)
            {
                collectionManager = new ItemCollectionManager();
            }
            return collectionManager;
        }
    }

    public void ResetBounceTrick()
    {
        this.BounceRowType = ROW_TYPE.OLD;
        RoleControl.m_pIns.CanHorizontalMove = true;
        this.lastDis = 0;
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause && LevelChoicePanelLogic.m_pIns != null)
        {
            LevelChoicePanelLogic.m_pIns.Push();
        }
    }
    public static int CurLevelSeries
    {
        get { return GameRunningData.curLevelSeries; }
        set { GameRunningData.curLevelSeries = value; }
    }
    public LevelConfig LevelConfig
    {
        get
        {
            return this.levelConfig;
        }
    }
    public void InitLevelInfo(int _levelId)
    {
        this.levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelId);
        if (this.levelConfig == null)
        {
            Debug.LogError("levelConfig == null   " + _levelId);
            return;
        }
    }
    #region 矿工和角色逻辑
    public void InitArchiveLogic()
    {
        loadArchive();
        RoleRunLogic.m_pIns.GameStart(false);
        RoleRunLogic.m_pIns.GameRealStart(false);
    }
    #endregion

    #region 矿工逻辑
    //--------------------------盲盒--------------------------
    /// <summary>
    /// 检查是否可解锁英雄
    /// </summary>
    /// <param name="_heroType"></param>
    /// <returns> -1:碎片不足,0:钱不足,1:碎片和钱都足</returns>
    public int CanUnlockHero(int _heroType)
    {
        if (_heroType != HeroType.ZhuangZhuang)
        {
            if (CollectionManager.IsEnough(RolePropertyManager.m_pIns.GetRoleConfig(_heroType).RoleChip, RolePropertyManager.m_pIns.GetRoleConfig(_heroType).UnlockNum))
            {
                return 1;
            }
            else
            {
                if (IsEnough4Unlock(_heroType))
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// pk币不足
    /// </summary>
    /// <param name="_heroType"></param>
    /// <returns></returns>
    public bool IsEnough4Unlock(int _heroType)
    {
        CurrencyTypeValuePair[] _needArr = GetNeedCurrencyArr(LoadedHeroInfoMap[_heroType].NewRolePropertyConfigInfoObj.UnlockCondition, LoadedHeroInfoMap[_heroType].NewRolePropertyConfigInfoObj.UnlockNum);
        if (!CurrencyInfoMap.IsCurrencyEnough(_needArr))
        {
            MyDebug.LogError("Currency Not Enoug To Unlockh!!");
            return false;
        }
        return true;
    }

    public CurrencyTypeValuePair[] GetNeedCurrencyArr(ChipType _currencyType, int _num)
    {
        string _content = string.Empty;
        if (_currencyType.Equals(ChipType.Gem))
        {
            _content = "GEM:" + _num + ";";
        }
        else
        {
            _content = "GOLD:" + _num + ";";
        }
        return _content.Conver2CurrencyTypeValuePairArr();
    }
    //--------------------------盲盒------End------------------

    //--------------------------道具--------------------------
    //获取道具类型当前等级
    public int GetItemLevel(int _itemType)
    {
        return ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[_itemType];
    }

    public HeroInfoBase CurHeroInfo { get; private set; }

    //获取一个可购买的英雄
    public int RandomOneUnlockHero()
    {
        IList<int> _tempTypeIndexLst = new List<int>();
        foreach (KeyValuePair<int, HeroInfoBase> kvp in LoadedHeroInfoMap)
        {
            if (kvp.Value.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
            {
                _tempTypeIndexLst.Add(kvp.Key);
            }
        }
        if (_tempTypeIndexLst.Count > 0)
        {
            return _tempTypeIndexLst[UnityEngine.Random.Range(0, _tempTypeIndexLst.Count)];
        }
        return -1;
    }

    //--------------------------主角--------------------------
    private int curHeroType;
    public bool justNeedBuyOnceMaxLevel;
    public int CurHeroType
    {
        get
        {
            return this.curHeroType;
        }
        set
        {
            if (this.curHeroType != value)
            {
                this.curHeroType = value;
                this.curHeroType = Mathf.Clamp(this.curHeroType, HeroType.TuTu, HeroType.XiaoMei);
                LocalInfoLogic.m_pIns.SetInt("CurActiveHeroType", curHeroType);
                this.CurHeroInfo = this.LoadedHeroInfoMap[curHeroType];
                RoleRunLogic.m_pIns.NotifeHeroChange(curHeroType);
            }
            if (CurHeroInfo == null)
            {
                CurHeroInfo = LoadedHeroInfoMap[curHeroType];
            }
        }
    }

    public void UpgradeHeroItem(int _curItemType)
    {
        CurrencyTypeValuePair[] _needArr = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_curItemType);
        if (!CurrencyInfoMap.IsCurrencyEnough(_needArr))
        {
            MyDebug.LogError("Currency Not Enough To Upgrade Item!!");
            return;
        }
        if (ItemClassManager.m_pIns.IsMaxLevel(_curItemType))
        {
            MyDebug.LogError("Item Be Max Level!!");
            return;
        }
        CurrencyInfoMap.UseCurrency(_needArr);
        ItemClassManager.m_pIns.UpgradeItem(_curItemType);
    }

    public void PurchaseHeroItem(int _curItemType, int _itemCount = 1, bool _forceFlag = false)
    {
        CurrencyTypeValuePair[] _needArr = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_curItemType);
        if (!CurrencyInfoMap.IsCurrencyEnough(_needArr))
        {
            MyDebug.LogError("Currency Not Enough To Purchase Item!!");
            return;
        }
        if (!ItemClassManager.m_pIns.GetItem(_curItemType, _itemCount, _forceFlag))
        {
            MyDebug.LogError("!!!!!!!!!Item Count Has Been Max!!!!!!!!!");
            return;
        }
        CurrencyInfoMap.UseCurrency(_needArr);
    }

    /// <summary>
    /// get an hero's skill level
    /// </summary>
    /// <param name="_selectedRoleType"></param>
    /// <returns></returns>
    public int GetPropertyAndSkillLevel(int _selectedRoleType)
    {
        return (int)LoadedHeroInfoMap[_selectedRoleType].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
    }
    public event Action<int> OnChangeCurHeroEvent;

    #region 画面升级
    #region 解锁英雄

    //升级角色属性或侧能
    public bool UpgradeHeroSkill(int _selectedRoleType, int _curRoleProperty)
    {
        HeroInfoBase _heroInfoObj = LoadedHeroInfoMap[_selectedRoleType];
        if (_heroInfoObj.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            MyDebug.LogError("Need Unlock First!!");
            return false;
        }
        //取得可升级的最大等级
        int _maxRoleLevel = RolePropertyManager.m_pIns.GetCurMaxRoleLevel(_selectedRoleType);
        //取得属性的等级
        int _curPropLevel = (int)_heroInfoObj.RoleRunningInfoObj.GetPropertyCurLevel(_curRoleProperty);
        if (_maxRoleLevel <= _curPropLevel)
        {
            MyDebug.LogError("Have Been Max Level !!");
            return false;
        }

        CurrencyTypeValuePair[] _needArr = GetNeedCurrencyArr(
            RolePropertyManager.m_pIns.GetRoleProperty(_selectedRoleType, _curPropLevel).UpgradeCurrencyType,
           RolePropertyManager.m_pIns.GetRoleProperty(_selectedRoleType, _curPropLevel).UpgradeCurrencyNeed
            );
        if (!CurrencyInfoMap.IsCurrencyEnough(_needArr))
        {
            MyDebug.LogError("Currency Not Enough To Upgrade Skill!!");
            return false;
        }
        _heroInfoObj.RoleRunningInfoObj.UpdateAndSaveProperty(_curRoleProperty);
        CurrencyInfoMap.UseCurrency(_needArr);
        Singleton<CollectManager>.Instance.RoleUpgradeSuccess(_selectedRoleType, _curPropLevel + 1);
        if (_curPropLevel + 1 == _maxRoleLevel)
        {
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Role_FullLevel);
        }
        return true;

    }

    public bool RoleLevelMax(int _rType)
    {
        var _heroInfoObj = LoadedHeroInfoMap[_rType];
        if (_heroInfoObj.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            return false;
        }
        int _maxRoleLevel = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(_rType);
        //取得属性的等级
        int _curPropLevel = (int)_heroInfoObj.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
        return _maxRoleLevel <= _curPropLevel;
    }


    /// <summary>
    /// 解锁英雄
    /// </summary>
    /// <param name="_curRoleType"></param>
    public void UnlockHero(int _curRoleType)
    {
        CurrencyTypeValuePair[] _needArr = ComputeUnlockNeed(_curRoleType);
        if (_needArr == null)
        {
            return;
        }
        if (!CurrencyInfoMap.IsCurrencyEnough(_needArr))
        {
            MyDebug.LogError("Currency Not Enoug To Unlockh!!");
        }
        else
        {
            CurrencyInfoMap.UseCurrency(_needArr);
            LoadedHeroInfoMap[_curRoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
            ActiveHero(_curRoleType);
            SoundController.m_pIns.PlaySoundByName("UnlockHero", false);
        }
    }

    public CurrencyTypeValuePair[] ComputeUnlockNeed(int _curRoleType)
    {
        if (!RolePropertyManager.m_pIns.ContainsChip(_curRoleType))
        {
            return null;
        }
        NewRoleConfig _newRoleConfigObj = RolePropertyManager.m_pIns.GetRoleConfig(_curRoleType);
        int _notUnlockChipCount = _newRoleConfigObj.ChipCountNeed - (int)CollectionManager.PersistantCollectionMap[_newRoleConfigObj.RoleChip].ItemCount;
        return CurrencyTypeValuePair.GetCurrencyNeed4Purchase(GetNeedCurrencyArr(_newRoleConfigObj.ChipPurchaseType, _newRoleConfigObj.ChipPurchasePrice), _notUnlockChipCount);
    }

    /// <summary>
    /// 当前英雄
    /// </summary>
    /// <param name="_curRoleType"></param>
    public void ActiveHero(int _curRoleType)
    {
        if (LoadedHeroInfoMap[_curRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
        {
            LoadedHeroInfoMap[_curRoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.EQUIP);
            CharacterPanelLogic.m_pIns.RefreshGiftState();
            foreach (KeyValuePair<int, HeroInfoBase> _kvpTemp in LoadedHeroInfoMap)
            {
                if (_kvpTemp.Key != _curRoleType && _kvpTemp.Value.RoleRunningInfoObj.HeroState == HERO_STATE.EQUIP)
                {
                    _kvpTemp.Value.RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                    break;
                }
            }
            CurHeroType = _curRoleType;
            RoleRunLogic.m_pIns.UpdateHeroWing();
        }
    }
    #endregion

    public void loadLoadedHeroInfoMap(bool testUnlock = false)
    {
        Type _heroTypeObj = typeof(HeroType);
        FieldInfo[] _heroTypePropertyInfoArr = _heroTypeObj.GetFields();
        int _curHeroType = 0;
        HeroType _heroType = new HeroType();
        for (int _index = 0; _index < _heroTypePropertyInfoArr.Length; _index++)
        {
            _curHeroType = (int)_heroTypePropertyInfoArr[_index].GetValue(_heroType);
            LoadedHeroInfoMap[_curHeroType] = RolePropertyManager.m_pIns.GetHeloInfoBase(_curHeroType);
            if (testUnlock == true)
            {
                LoadedHeroInfoMap[_curHeroType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
            }
        }
        LoadedHeroInfoMap[HeroType.TuTu].RoleRunningInfoObj.ChangeState(HERO_STATE.EQUIP);

    }

    //-------------------解锁所有角色流程---------- Begin-------

    public void UnlockAllHero()
    {
        Type _heroTypeObj = typeof(HeroType);
        FieldInfo[] _heroTypePropertyInfoArr = _heroTypeObj.GetFields();
        int _curHeroType = 0;
        HeroType _heroType = new HeroType();
        for (int _index = 0; _index < _heroTypePropertyInfoArr.Length; _index++)
        {
            _curHeroType = (int)_heroTypePropertyInfoArr[_index].GetValue(_heroType);
            LoadedHeroInfoMap[_curHeroType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);

        }
        LocalInfoLogic.m_pIns.SetString("SuperRoleFlag", "true");
    }

    private bool isPopularRoleUnlocked()
    {
        foreach (var item in LoadedHeroInfoMap)
        {
            if (item.Value.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
            {
                return false;
            }
        }
        LocalInfoLogic.m_pIns.SetString("SuperRoleFlag", "true");
        return true;
    }

    public bool IsAllHeroUnlcok()
    {
        if (LocalInfoLogic.m_pIns.GetString("SuperRoleFlag", "false").Equals("true"))
        {
            return true;
        }
        return isPopularRoleUnlocked();
    }
    #endregion
    #endregion

    #region 统计信息

    /// <summary>
    /// 设置全局数据
    /// </summary>
    /// <param name="_curStatisticsInfo"></param>
    public void UpdateTotalStatisticsInfo(StatisticsInfoBase _curStatisticsInfo)
    {
        TotalStatisticsInfo.GamePlayCount++;
        TotalStatisticsInfo.Add(_curStatisticsInfo);
    }

    /// <summary>
    /// 设置单局数据
    /// </summary>
    /// <param name="_curStatisticsInfo"></param>
    public void UpdateSingleStatisticsInfo(StatisticsInfoBase _curStatisticsInfo)
    {
        SingleStatisticsInfo.Update(_curStatisticsInfo);
    }

    #endregion

    #region 统计信息转变为游戏币种
    /// <summary>
    /// 更新从逻辑层统计过来的信息
    /// </summary>
    /// <param name="_curStatisticsInfo"></param>
    public void UpdateCurrencyInfo(StatisticsInfoBase _curStatisticsInfo)
    {
        updateRankInfo(RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_curStatisticsInfo.Gold);
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_curStatisticsInfo.Gem);
        lastDis = 0;
    }

    protected void updateRankInfo(int _score)
    {
        if (Singleton<GameModeControl>.Instance.IsInRankMode())
        {
            Singleton<ClientRankLogic>.Instance.UpdateServerRankInfo(
                _score, CurHeroType, CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP),
                ExMethod.GetSuitIndex(Singleton<SuitManager>.Instance.NowDressSuit(CurHeroType)).ToString());
        }
    }

    protected int lastDis;
    public void UpdateRankInfoEvery1K(int _curDis)
    {
        if (_curDis >= lastDis + 1000)
        {
            lastDis = _curDis;
            updateRankInfo(RoleRunLogic.m_pIns.GetRealTimeScore(Singleton<MultipleSystem>.Instance.ComputeMultipleScore(RoleRunLogic.m_pIns.CurStatisticsInfo.Score)));
        }
    }

    /// <summary>
    /// 更改货币信息
    /// </summary>
    /// <param name="_currencyInfo"></param>
    public void UpdateCurrencyInfo(CurrencyTypeValuePair _currencyInfo)
    {
        CurrencyInfoMap[_currencyInfo.CurrencyType].AddCurrency((int)_currencyInfo.CurrencyValue);
    }

    /// <summary>
    /// 修改金币
    /// </summary>
    /// <param name="_gold"></param>
    public void UpdateGold(int _gold)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_gold);
    }

    /// <summary>
    /// 改变宝石
    /// </summary>
    /// <param name="_gem"></param>
    public void UpdateGem(int _gem)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_gem);
    }

    /// <summary>
    /// 更改兑换币收集
    /// </summary>
    /// <param name="_curStatistics"></param>
    public void UpdateLotteryCoinCount(CurStatistics _curStatistics)
    {
        LotteryManager.m_pIns.Get(_curStatistics.LotteryCoinCount, true);
        _curStatistics.LotteryCoinCount = 0;
    }
    #endregion

    public event Action<bool> OnRunningStateChanged;   //游戏状态改变触发之事件
    [SerializeField]
    private bool showFPS;
    private bool inRunning;
    public bool DisableTutorial = false; //是否强制关掉新手指引，用于批量测试

    private bool enableMusic = true;
    private bool enableSound = true;

    public bool InRunning   //是否在运行中状态
    {
        get
        {
            return this.inRunning;
        }
        set
        {
            if (this.inRunning != value)
            {
                this.inRunning = value;
                if (OnRunningStateChanged != null)
                {
                    OnRunningStateChanged(this.inRunning);
                }
            }
        }
    }

    /// <summary>
    /// 加载存档信息
    /// </summary>
    private void loadArchive()
    {
        loadCurrencyInfoMap();
        loadTotalStatisticsInfo();
        loadSingleStatisticsInfo();
        loadGameConfigInfo();
        loadPlayerInfo();
        CurHeroType = LocalInfoLogic.m_pIns.GetInt("CurActiveHeroType", HeroType.TuTu);
    }

    /// <summary>
    ///  初始化游戏币种
    /// </summary>
    private void initCurrecncyInfoMap()
    {
        this.CurrencyInfoMap = new Dictionary<CURRENCY_TYPE, CurrencyTypeValuePair>();
        string[] _currencyArr = Enum.GetNames(typeof(CURRENCY_TYPE));
        for (int i = 0; i < _currencyArr.Length; i++)
        {
            CURRENCY_TYPE _curCurrency = _currencyArr[i].Convert2EnumType<CURRENCY_TYPE>();
            if (!CurrencyInfoMap.ContainsKey(_curCurrency))
            {
                CurrencyInfoMap.Add(_curCurrency, new CurrencyTypeValuePair(_curCurrency, LocalInfoLogic.m_pIns.GetInt(_currencyArr[i], 0)));
            }
            else
            {
                CurrencyInfoMap[_curCurrency] = new CurrencyTypeValuePair(_curCurrency, LocalInfoLogic.m_pIns.GetInt(_currencyArr[i], 0));
            }
        }
    }

    private void loadCurrencyInfoMap()
    {
        MainPanelLogic.m_pIns.BindCurrencyValueShow(CurrencyInfoMap);
        CharacterPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
        MainPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
        Singleton<PowerupLogic>.Instance.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }
    public void RegistPowerups(PowerupsPanelLogic _powerupsPanelLogic)
    {
        _powerupsPanelLogic.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistQuestion()
    {
        QuestionPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistPKLottery()
    {
        PKLotteryPanel.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistOption()
    {
        OptionPanelLogic.m_pIns.BindGameConfigSetting(GameConfigInfo);
    }

    public void RegistItemBegin()
    {
        ItemBeginPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistUpgrade(UpgradePanelLogic _upgradePanelLogic)
    {
        _upgradePanelLogic.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    private void loadTotalStatisticsInfo()
    {
        TotalStatisticsInfo = new TotalStatistics(0, 0, 0, 0, 0, 0, 0);
        PropertyInfo[] _totalStatisticsInfoArr = typeof(TotalStatistics).GetProperties();
        PropertyInfo propertyTemp = null;
        for (int i = 0; i < _totalStatisticsInfoArr.Length; i++)
        {
            propertyTemp = _totalStatisticsInfoArr[i];
            propertyTemp.SetValue(TotalStatisticsInfo, LocalInfoLogic.m_pIns.GetInt("Total_" + propertyTemp.Name, 0), null);
        }
    }

    //.....单次游戏统计信息
    private void loadSingleStatisticsInfo()
    {
        SingleStatisticsInfo = new SingleStatistics(0, 0, 0, 0, 0, 0);
        PropertyInfo[] _totalStatisticsInfoArr = typeof(SingleStatistics).GetProperties();
        PropertyInfo propertyTemp = null;
        for (int i = 0; i < _totalStatisticsInfoArr.Length; i++)
        {
            propertyTemp = _totalStatisticsInfoArr[i];
            propertyTemp.SetValue(SingleStatisticsInfo, LocalInfoLogic.m_pIns.GetInt("Single_" + propertyTemp.Name, 0), null);
        }
    }

    //.....游戏设置信息
    private void loadGameConfigInfo()
    {
        MusicController.m_pIns.PlayOriginalMusic();
        if (LocalInfoLogic.m_pIns.GetInt("FirstStartGame", 0) == 0)
        {
            enableMusic = true;
            enableSound = true;
            GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, true);
            LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
        }
        else
        {
            enableMusic = false;
            enableSound = false;
            GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, false);
        }

        loadGameConfig();

        if (DisableTutorial == true)
        {
            GameConfigInfo.SetTutorialState(false);
            LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", 2);
        }
        else
        {
            GameConfigInfo.SetTutorialState(LocalInfoLogic.m_pIns.GetInt("TutorialState", 0) == 1 ? true : false);
        }
        AudioManager.m_pIns.UpdateMusicVolume(GameConfigInfo.MusicState ? 0.35f : 0f);
        AudioManager.m_pIns.UpdateSoundVolume(GameConfigInfo.SoundState ? 1f : 0f);
        Singleton<TutorialControl>.Instance.IsTutorialEnable = GameConfigInfo.TutorialState;
    }

    private void loadGameConfig()
    {
        PropertyInfo[] _gameConfigArr = GameConfigInfo.GetType().GetProperties();
        PropertyInfo propertyTemp = null;
        for (int i = 0; i < _gameConfigArr.Length; i++)
        {
            propertyTemp = _gameConfigArr[i];
            if (propertyTemp.PropertyType == typeof(LANGUAGE_TYPE))
            {
                propertyTemp.SetValue(GameConfigInfo, LocalInfoLogic.m_pIns.GetString(propertyTemp.Name, string.Empty + LANGUAGE_TYPE.CHINESE).Convert2EnumType<LANGUAGE_TYPE>(), null);
            }
            else if (propertyTemp.PropertyType == typeof(float))
            {
                propertyTemp.SetValue(GameConfigInfo, float.Parse(LocalInfoLogic.m_pIns.GetString(propertyTemp.Name, "1.0f")), null);
            }
            else if (propertyTemp.PropertyType == typeof(bool))
            {
                propertyTemp.SetValue(GameConfigInfo, LocalInfoLogic.m_pIns.GetInt(propertyTemp.Name, 0) == 1 ? true : false, null);
            }
        }
    }
    private void loadPlayerInfo()
    {
        PlayerInfoObj = new PlayerInfo(0, 0);
        PropertyInfo[] _playerInfoArr = typeof(PlayerInfo).GetProperties();
        PropertyInfo propertyTemp = null;
        for (int i = 0; i < _playerInfoArr.Length; i++)
        {
            propertyTemp = _playerInfoArr[i];
            propertyTemp.SetValue(PlayerInfoObj, LocalInfoLogic.m_pIns.GetInt("Own_" + propertyTemp.Name, 0), null);
        }
        bindPlayerInfo(PlayerInfoObj);
    }
    private void bindPlayerInfo(PlayerInfo _playerInfo)
    {
        _playerInfo.OnReviveCountChange = new Action<int>((int _reviveCount) =>
        {
            return;
        });
    }
    #region 奖励信息
    //接收奖励
    public void AcceptReward(KeyValuePair<ChipType, int> _info)
    {
        AcceptReward(_info.Key, _info.Value);
    }
    //接收奖励
    public void AcceptReward(ChipInfo _info)
    {
        AcceptReward(_info.CType, _info.CCount);
    }
    //接收奖励
    public void AcceptReward(ChipType _type, int _count)
    {
        //角色碎片
        if (_type.IsRoleChip())
        {
            //更新碎片数量
            CollectionManager.GetItem((StudyItemType)_type, _count);
            StudyItemType _curStudyItemType = (StudyItemType)_type;
            IList<int> _curHeroTypeArr = RolePropertyManager.m_pIns.GetHeroTypeByChipType(_curStudyItemType);
            for (int i = 0; i < _curHeroTypeArr.Count; i++)
            {
                UnlockHeroByChips(_curStudyItemType, _curHeroTypeArr[i]);
            }
        }   //兑换券
        else if (_type.IsTicket())
        {
            Singleton<PKLotteryManager>.Instance.GetAndSave(_type.ToString(), _count);
        }   //套装
        else if (_type.IsCloth())
        {
            Singleton<SuitManager>.Instance.UnlockRoleOneSuit(_type, true);
        }   //金币
        else if (_type == ChipType.Coin)
        {
            UpdateGold(_count);
        }   //钻石
        else if (_type == ChipType.Gem)
        {
            UpdateGem(_count);
        }   //祈福灯笼
        else if (_type == ChipType.Lantern)
        {
            CollectionManager.GetItem(StudyItemType.LANTERN, _count);
        }   //道具
        else if (_type.IsItem())
        {
            ItemClassManager.m_pIns.ItemRunningObj.GetItem(_type.ToString(), _count, true);
        } //食材
        else if (_type.IsFoodMat())
        {
            Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(CKCommon.ChipTypeExchangeToMat(_type), _count);
        }
        else if (_type.IsFoodMenu())
        {
            Singleton<CookRunDataManager>.Instance.SetMenu(CKCommon.ChipTypeExchangeToMenu(_type));
        }
        else if (_type.IsLevelItem())
        {
            Singleton<LevelIBItemManager>.Instance.GetItem(_type, _count, false);
        }
        else if (_type.IsVIP())
        {
            Singleton<VipRunningData>.Instance.AcceptVipAward(_type);
        }
    }
    //主线获取角色奖励
    public void AcceptReward(UnlockChipInfo _info)
    {
        //角色碎片
        //更新碎片数量
        CollectionManager.GetItem(_info.CType, _info.CCount);
        StudyItemType _curStudyItemType = _info.CType;
        IList<int> _curHeroTypeArr = RolePropertyManager.m_pIns.GetHeroTypeByChipType(_curStudyItemType);
        for (int i = 0; i < _curHeroTypeArr.Count; i++)
        {
            UnlockHeroByChips(_curStudyItemType, _curHeroTypeArr[i]);
        }
    }


    /// <summary>
    /// 碎片可解锁英雄
    /// </summary>
    /// <param name="_chipType">碎片类型</param>
    /// <param name="_heroType">所需碎片</param>
    /// <returns></returns>
    public int CheckCanUnlockHeroByChips(StudyItemType _chipType, int _heroType)
    {
        if (LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            int _num = RolePropertyManager.m_pIns.newRoleConfigLst[_heroType - 1].ChipCountNeed;
            if (CollectionManager.CanUnLockHeroByChips(_chipType, _num))
            {
                return _num;
            }
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 消耗碎片解锁英雄
    /// </summary>
    /// <param name="_chipType">碎片类型</param>
    /// <param name="_heroType">所需碎片</param>
    public void UnlockHeroByChips(StudyItemType _chipType, int _heroType)
    {
        int _num = CheckCanUnlockHeroByChips(_chipType, _heroType);
        if (_num > 0)
        {
            CollectionManager.UseItem(_chipType, _num);
            CharacterPanelLogic.m_pIns.AutoLockRoleSuccess(_heroType);
        }
    }

    /// <summary>
    /// 祈福灯笼兑换
    /// </summary>
    /// <param name="_chipType"></param>
    /// <param name="_chipCounts"></param>
    public void LanternExchange(StudyItemType _chipType, int _chipCounts)
    {
        if (_chipCounts > 0)
        {
            CollectionManager.UseItem(_chipType, _chipCounts);
        }
    }

    //lei rwd
    /// <summary>
    /// 获得抽奖道具，返回自己得到的道具
    /// </summary>
    /// <param name="_info"></param>
    public KeyValuePair<ChipType, int> AcceptReward(AddupAward _info)
    {
        UpdateGem(_info.Gem);
        AcceptReward(_info.ChipObj);
        KeyValuePair<ChipType, int> _reward = BoxManager.m_pIns.Rnd(_info.BType);
        AcceptReward(_reward);
        return _reward;
    }
    #endregion

    #region 套装
    /// <summary>
    /// 通过主角,配套Index使用
    /// </summary>
    /// <param name="_hero"></param>
    /// <param name="_suit"></param>
    /// <returns></returns>
    public bool UseSuitSpecialEff(int _hero, CLOTH_INDEX_TYPE _suit)
    {
        return false;
    }

    public bool UseSuitSpecialEff(int _hero, int _suit)
    {
        return UseSuitSpecialEff(_hero, (CLOTH_INDEX_TYPE)_suit);
    }

    public bool HasHealHPBuff()
    {
        return false;

    }

    public bool HasReviveBuff()
    {
        return false;
    }
    #endregion

    #region 一键培养
    public void UpgradeAllByOneClickSuccess()
    {
        if (IsUseReplenish)
        {
            int m_buyRoel = LocalInfoLogic.m_pIns.GetInt("budanBuyMaxLevelRole", 0);
            if (m_buyRoel != 0)  // BJ 17/18 购买满级角色切换至购买角色
                CurHeroType = m_buyRoel;
            int _curMaxRoleLevel = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(CurHeroType);
            CurHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(RolePropertyType.HP, _curMaxRoleLevel);
            PopPackageLogic.m_pIns.ShowMaxLevel();
            CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
            CharacterPanelLogic.m_pIns.ShowUnlockPanel(CurHeroType);
            CharacterManager.m_pIns.ShowHeroWing();
            RoleRunLogic.m_pIns.LoadAndRefreshHeroProperty(CurHeroType);
            return;
        }
        else
            LocalInfoLogic.m_pIns.SetInt(CurHeroType + "BuyMaxLevel", 1);

        int _curLevel = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(CurHeroType);
        CurHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(RolePropertyType.HP, _curLevel);
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL)
        {
            UpgradePanelLogic.m_pIns.UpgradeAllByOneClickSuccess(CurHeroType);
        }
        SoundController.m_pIns.PlaySoundByName("LevelUp", false);
        PopPackageLogic.m_pIns.ShowMaxLevel();
        ActiveHero(CurHeroType);
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        CharacterPanelLogic.m_pIns.ShowUnlockPanel(CurHeroType);
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterManager.m_pIns.ShowCurHeroModel(CurHeroType, true);
        }
        CharacterManager.m_pIns.ShowHeroWing();
        RoleRunLogic.m_pIns.LoadAndRefreshHeroProperty(CurHeroType);

        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Role_FullLevel);
        Singleton<CollectManager>.Instance.RoleUpgradeSuccess(CurHeroType, _curLevel);
    }
    #endregion

    #region 使用过的成就统计信息
    public AchieveStatistics CurAchieveStatis;
    #endregion

    #region 排行榜
    private static Action<int> iy;
    void Start()
    {
        CurAchieveStatis = new AchieveStatistics();
        Singleton<AchieveCollectManager>.Instance.BindStatisFunction();
        MyDebug.m_bStartTest = false;

        //测试Boss关卡
        LevelBossManager.Instance.None();

    }

    #endregion
    #region  厨娘可升级次数 && 全部升级
    public int GetCanUpgradeHeroSkillNum(int _selectedRoleType, int _curRoleProperty)
    {
        _selectedRoleType = _selectedRoleType == 0 ? HeroType.TuTu : _selectedRoleType;
        HeroInfoBase _heroInfoObj = LoadedHeroInfoMap[_selectedRoleType];
        if (_heroInfoObj.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            MyDebug.LogError("Need Unlock First!!");
            return -1;
        }
        int _maxRoleLevel = RolePropertyManager.m_pIns.GetCurMaxRoleLevel(_selectedRoleType);
        int _curPropLevel = (int)_heroInfoObj.RoleRunningInfoObj.GetPropertyCurLevel(_curRoleProperty);
        IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoTempMap = new Dictionary<CURRENCY_TYPE, CurrencyTypeValuePair>();
        foreach (var _kvp in CurrencyInfoMap)
        {
            _currencyInfoTempMap.Add(_kvp.Key, _kvp.Value);
        }
        int _maxNum = 0;
        for (int _index = _curPropLevel; _index < _maxRoleLevel; _index++)
        {
            bool _tempFlag = false;
            var _curProp = RolePropertyManager.m_pIns.GetRoleProperty(_selectedRoleType, _index);
            CurrencyTypeValuePair[] _needArr = GetNeedCurrencyArr(_curProp.UpgradeCurrencyType, _curProp.UpgradeCurrencyNeed);
            foreach (var _curNeed in _needArr)
            {
                if (_currencyInfoTempMap[_curNeed.CurrencyType].CurrencyValue < _curNeed.CurrencyValue)
                {
                    _tempFlag = true;
                    break;
                }
                else
                {
                    _currencyInfoTempMap[_curNeed.CurrencyType] = new CurrencyTypeValuePair(_curNeed.CurrencyType, (int)(_currencyInfoTempMap[_curNeed.CurrencyType].CurrencyValue - _curNeed.CurrencyValue));
                }
            }
            if (!_tempFlag)
            {
                _maxNum += 1;
            }
            else
            {
                break;
            }
        }
        return _maxNum;
    }

    public bool UpgradeHeroSkillToFull(int _selectedRoleType, int _curRoleProperty)
    {
        HeroInfoBase _heroInfoObj = LoadedHeroInfoMap[_selectedRoleType];
        if (_heroInfoObj.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            MyDebug.LogError("Need Unlock First!!");
            return false;
        }
        int _maxRoleLevel = RolePropertyManager.m_pIns.GetCurMaxRoleLevel(_selectedRoleType);
        int _curPropLevel = (int)_heroInfoObj.RoleRunningInfoObj.GetPropertyCurLevel(_curRoleProperty);
        if (_maxRoleLevel <= _curPropLevel)
        {
            MyDebug.LogError("Have Been Max Level !!");
            return false;
        }
        CurrencyTypeValuePair[] _totalNeedArr = new CurrencyTypeValuePair[2] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 0), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 0) };
        for (int _index = _curPropLevel; _index < _maxRoleLevel; _index++)
        {
            CurrencyTypeValuePair[] _needArr = GetNeedCurrencyArr(RolePropertyManager.m_pIns.GetRoleProperty(_selectedRoleType, _index).UpgradeCurrencyType,
                RolePropertyManager.m_pIns.GetRoleProperty(_selectedRoleType, _index).UpgradeCurrencyNeed
                );
            for (int _k = 0; _k < _totalNeedArr.Length; _k++)
            {
                CurrencyTypeValuePair _temp = _totalNeedArr[_k];
                for (int _i = 0; _i < _needArr.Length; _i++)
                {
                    if (_temp.CurrencyType.Equals(_needArr[_i].CurrencyType))
                    {
                        _temp.AddCurrency((int)_needArr[_i].CurrencyValue);
                    }
                }
            }
        }
        _heroInfoObj.RoleRunningInfoObj.UpdateAndSavePropertyToFull(_curRoleProperty, _maxRoleLevel);
        CurrencyInfoMap.UseCurrency(_totalNeedArr);
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Role_FullLevel);
        return true;
    }
    #endregion

    void Update()
    {
        LevelBossManager.Instance.Update();
    }

    public bool Is4EgameDT
    {
        get
        {
            return is4EgameDT;
        }
    }

    [SerializeField]
    [TooltipAttribute("Auto Fixed Role")]
    private bool is4EgameDT = false;

    #region 公告
    protected bool forceSeeRank = false;
    public bool ForceSeeRank
    {
        set
        {
            forceSeeRank = value;
            if (OnForceSeeRankStateChangeEvent != null)
            {
                OnForceSeeRankStateChangeEvent(forceSeeRank);
            }
        }
        get
        {
            return forceSeeRank;
        }
    }
    public Action<bool> OnForceSeeRankStateChangeEvent;
    #endregion

    #region 全局地图辅助
    public bool AutoFixMapPos = false;
    #endregion
    #region 十一礼包
    [Range(0, 100), SerializeField]
    protected int floatGiftPro = 60;

    public int FloatGiftPro
    {
        get { return floatGiftPro; }
    }
    #endregion
    #region Hide Flags Var

    [HideInInspector]
    public bool ShouldTutorialCookChefHasBuff = false;
    [HideInInspector]
    public bool StartCookCanFailTutorial;
    [HideInInspector]
    public bool HaveShowExitInGame;
    [HideInInspector]
    public bool HaveShowExit;
    [HideInInspector]
    public bool ShowArchiveTip = false;
    [HideInInspector]
    public bool BillingFromMainPanel;
    #endregion
}
