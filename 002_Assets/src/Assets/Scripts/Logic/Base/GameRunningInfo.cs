/*
 * Holds run-wide state and fixed lookup tables behind one shared instance reached through
 * Singleton<GameRunningInfo>. The constructor fills the tables (PK obstacle tags, gem-to-coin
 * tiers, suit pay tiers, role display data, VIP icon names) and reads purchase and tutorial flags
 * from LocalInfoLogic. The flag setters write back under the same keys, so a stored flag survives
 * restarts. Sound ScriptableObjects are loaded from Resources on first request, cloned, and
 * cached. The end-of-run totals are paired with a PK NPC's matching statistic through Map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

#region Data Structure
/// <summary>
/// Display data for one hero type: its name, its skill text, and the atlas and sprite for its icon.
/// RoleConfigMap keys each entry by the same RoleType.
/// </summary>
public struct RoleConfig
{
    public int RoleType;
    public string RoleName;
    public string RoleSkillDesc;
    public ATLAS_TYPE AtlasType;
    public string SpriteName;

    public RoleConfig(int _roleType, string _roleName, string _roleSkillDesc, ATLAS_TYPE _atlasType, string _spriteName)
    {
        RoleType = _roleType;
        RoleName = _roleName;
        RoleSkillDesc = _roleSkillDesc;
        AtlasType = _atlasType;
        SpriteName = _spriteName;
    }
}

//Buy Sunit Info
public struct SuitPayStru
{
    /// <summary>
    /// One suit purchase tier: ComputeSuitPayStruInfo matches the gems a player needs against
    /// CouldGetCandy. In the table below, PayTypeNum equals the PayType item's numeric suffix.
    /// </summary>
    public int NeedMoney;
    public int CouldGetCandy;
    public PayType ThePayType;
    public int PayTypeNum;

    public SuitPayStru(int _needMoney, int _couldGetCandy, PayType _payType, int _payTypeNum)
    {
        NeedMoney = _needMoney;
        CouldGetCandy = _couldGetCandy;
        ThePayType = _payType;
        PayTypeNum = _payTypeNum;
    }
}

/// <summary>
/// Index equals the entry's position in GemCoinExchangeLst, which is what SetExchangeInfo indexes
/// by.
/// </summary>
public struct GemCoinExchangeInfo
{
    public int Index;
    public int GemCount;
    public int CoinCount;

    public GemCoinExchangeInfo(int _index, int _gemCount, int _coinCount)
    {
        Index = _index;
        GemCount = _gemCount;
        CoinCount = _coinCount;
    }
}

//Theme Icon Info Struct
public struct ThemeIconInfo
{
    public FUNNY_RANK_THEME Theme;
    public ATLAS_TYPE AtlasType;
    public string IconName;
    public int IconWidth;

    public ThemeIconInfo(FUNNY_RANK_THEME _theme, ATLAS_TYPE _atlasType, string _iconName, int _iconWidth)
    {
        Theme = _theme;
        AtlasType = _atlasType;
        IconName = _iconName;
        IconWidth = _iconWidth;
    }
}
#endregion

public class GameRunningInfo
{
    /// <summary>
    /// Instance and m_pIns both return the same Singleton&lt;GameRunningInfo&gt; object.
    /// </summary>
    public static GameRunningInfo Instance { get { return Singleton<GameRunningInfo>.Instance; } }
    public static GameRunningInfo m_pIns { get { return Singleton<GameRunningInfo>.Instance; } }
    #region ObstacleTagLst Conn
    //PK模式中能被火焰骑士碰撞的障碍物名称
    private bool isScoreComputed;
    public bool PlayStarAnim;
    public bool IsUnityVersion;
    public IList<string> ObstacleTagLst;

    /// <summary>
    /// The constructor is private, so code outside the class reaches the shared object through
    /// Instance or m_pIns.
    /// </summary>
    private GameRunningInfo()
    {
        ObstacleTagLst = new List<string>() { "Car", "FlowerCarStill", "FlowerCarMove", 
        "FlowerBed", "IndicatorBoard", "CarStill", "CarMoving",
        "SpilingShort", "SpilingLong", "SpilingShortStatic", "SpilingLongStatic", 
        "SeaObstacle1", "SeaObstacle2", "SeaObstacle3", "SeaObstacle4", "SeaObstacle5",
            "SeaObstacle6", "SeaObstacle7", "CarStillNew", "CarMoveNew",
            "B_SailingShip", "B_DeckChair_b", "B_DeckChair_r","B_CoCo", "B_WoodHouse",
            "RollingStones_small", "RollingStones_big", "Snowball_small", "Snowball_big",
            "SpitfireMachine", "TotemPole", "TeaCup" };

        // Tiers are listed by ascending CoinCount, and ComputeGemCoinExchangeInfo depends on that
        // order to pick the smallest tier that covers a need.
        GemCoinExchangeLst = new List<GemCoinExchangeInfo>()
        {
            new GemCoinExchangeInfo(0, 30, 10000),
            new GemCoinExchangeInfo(1, 60, 25000),
            new GemCoinExchangeInfo(2, 120, 55000),
            new GemCoinExchangeInfo(3, 200, 98000)
        };

        // Keys 1 to 4 rise in CouldGetCandy. ComputeSuitPayStruInfo walks the dictionary in
        // enumeration order and relies on it following this ascending order.
        SuitPayMap = new Dictionary<int, SuitPayStru>() 
        {
            {1, new SuitPayStru(5, 20, PayType.Item6, 6)},
            {2, new SuitPayStru(15, 100, PayType.Item7, 7)},
            {3, new SuitPayStru(20, 150, PayType.Item8, 8)},
            {4, new SuitPayStru(30, 250, PayType.Item9, 9)}
        };

        // The cache starts empty and RoleSoundData fills it one role at a time.
        roleSoundSOMap = new Dictionary<int, RoleSoundSO>();

        RoleConfigMap = new Dictionary<int, RoleConfig>()
        {
            {GameLogicNew.RoleLogicNew.HeroType.TuTu, new RoleConfig(GameLogicNew.RoleLogicNew.HeroType.TuTu, "图图", "动耳神功", ATLAS_TYPE.TUTORIAL_ATLAS, "Teach_TUTU")},
            {GameLogicNew.RoleLogicNew.HeroType.TTFather, new RoleConfig(GameLogicNew.RoleLogicNew.HeroType.TTFather, "图图爸爸", "男子汉爸爸", ATLAS_TYPE.TUTORIAL_ATLAS, "Role_Dad 1")},
            {GameLogicNew.RoleLogicNew.HeroType.TTMother, new RoleConfig(GameLogicNew.RoleLogicNew.HeroType.TTMother, "图图妈妈", "精打细算钱多多", ATLAS_TYPE.TUTORIAL_ATLAS, "Role_Mum")},
            {GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, new RoleConfig(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, "壮壮", "我是小天才", ATLAS_TYPE.TUTORIAL_ATLAS, "Teach_Zhuangzhuang")},
            {GameLogicNew.RoleLogicNew.HeroType.ShuaZi, new RoleConfig(GameLogicNew.RoleLogicNew.HeroType.ShuaZi, "刷子", "爱恶作剧的时间操纵者", ATLAS_TYPE.TUTORIAL_ATLAS, "Teach_Shuazi")},
            {GameLogicNew.RoleLogicNew.HeroType.XiaoMei, new RoleConfig(GameLogicNew.RoleLogicNew.HeroType.XiaoMei, "小美", "刷分达人！", ATLAS_TYPE.TUTORIAL_ATLAS, "Teach_Xiaomei")}
        };

        // VIP levels 2 and 3 share the same icon.
        ViplevelTagMap = new Dictionary<int, string>()
        {
            {0, "Icon_Gold Vip"},
            {1, "Icon_Platinum Vip"},
            {2, "Icon_Diamonds Vip"},
            {3, "Icon_Diamonds Vip"}
        };

        // Each flag falls back to false (or 0 for CookBuff) when nothing is stored. These keys
        // must match the ones the setters below write.
        is6RMBGemBought = LocalInfoLogic.m_pIns.GetBool("FirstBuy6RMBGem", false);
        isGoddesPackageHasBuy = LocalInfoLogic.m_pIns.GetBool("GoddesPackageHasBuy", false);
        isMrRightPackageHasBuy = LocalInfoLogic.m_pIns.GetBool("MrRightPackageHasBuy", false);
        isKeNanPackageHasBuy = LocalInfoLogic.m_pIns.GetBool("KeNanPackageHasBuy", false);
        cookCanFailTutorial = LocalInfoLogic.m_pIns.GetBool("CookCanFail", false);
        cookChefHasBuffTutorial = LocalInfoLogic.m_pIns.GetInt("CookBuff", 0);
        beLightningTutorial = LocalInfoLogic.m_pIns.GetBool("BeLightningTutorial", false);
        isPlayboyHasBuy = LocalInfoLogic.m_pIns.GetBool("PlayboyHasBuy", false);
        isClownHasBuy = LocalInfoLogic.m_pIns.GetBool("ClownHasBuy", false);
        isMarsGiftHasBuy = LocalInfoLogic.m_pIns.GetBool("MarsGiftHasBuy", false);
        isMagicGiftHasBuy = LocalInfoLogic.m_pIns.GetBool("MagicGiftHasBuy", false);
    }

    #region Need Move ShowPosition
    /// <summary>
    /// This is true when the screen is at least twice as tall as it is wide. For example, 1080x2340
    /// gives 2.17, so true; 1080x1920 gives 1.78, so false. The float cast avoids integer division.
    /// </summary>
    public bool NeedMoveShowPos { get { return !(Screen.height / (float)Screen.width < 2f); } }
    #endregion

    #region Current PK Cloth Index Info
    public CLOTH_INDEX_TYPE PKClothIndexType4Role { get; private set; }
    public CLOTH_INDEX_TYPE PKClothIndexType4NPC { get; private set; }

    /// <summary>
    /// Records which cloth each PK side is wearing. A missing suit manager counts as
    /// CLOTH_INDEX_TYPE.FIRST.
    /// </summary>
    public void InitPKClothIndex(HeroSuitManager _npc, HeroSuitManager _role)
    {
        if (_npc != null)
        {
            PKClothIndexType4NPC = _npc.CurClothIndexType;
        }
        else
        {
            PKClothIndexType4NPC = CLOTH_INDEX_TYPE.FIRST;
        }
        if (_role != null)
        {
            PKClothIndexType4Role = _role.CurClothIndexType;
        }
        else
        {
            PKClothIndexType4Role = CLOTH_INDEX_TYPE.FIRST;
        }
    }
    #endregion

    public bool IsScoreComputed
    {
        get { return isScoreComputed; }
        set { isScoreComputed = value; }
    }

    /// <summary>
    /// Exact, case-sensitive match against the PK obstacle names.
    /// </summary>
    public bool Contains(string _tagStr)
    {
        return ObstacleTagLst.Contains(_tagStr);
    }

    #region Coin To Gem Info
    public IList<GemCoinExchangeInfo> GemCoinExchangeLst;

    /// <summary>
    /// Returns the first tier whose CoinCount covers _coinNeed, or the last tier if none does. When
    /// a later tier is reached, the previous tier's CoinCount is already below the need, so the
    /// first clause always holds. For example, 30000 skips 10000 and 25000 and returns index 2
    /// (55000), while 200000 falls through to index 3. Zero or a negative need returns index 0. An
    /// empty list throws InvalidOperationException at .Value.
    /// </summary>
    public GemCoinExchangeInfo ComputeGemCoinExchangeInfo(int _coinNeed)
    {
        GemCoinExchangeInfo? gemCoinExInfo = null;
        for (int index = 0; index < GemCoinExchangeLst.Count; index++)
        {
            if(((gemCoinExInfo.HasValue && _coinNeed > gemCoinExInfo.Value.CoinCount) || !gemCoinExInfo.HasValue) && 
                _coinNeed <= GemCoinExchangeLst[index].CoinCount)
            {
                return GemCoinExchangeLst[index];
            }
            gemCoinExInfo = GemCoinExchangeLst[index];
        }
        return gemCoinExInfo.Value;
    }

    /// <summary>
    /// Computes the tier and also stores it in ExchangeInfo for later readers.
    /// </summary>
    public GemCoinExchangeInfo SetGemCoinExchangeInfo(int _coinNeed)
    {
        ExchangeInfo = ComputeGemCoinExchangeInfo(_coinNeed);
        return ExchangeInfo;
    }

    public GemCoinExchangeInfo ExchangeInfo { get; protected set; }

    /// <summary>
    /// _index is a list position from 0 to 3. A value outside that range makes the list indexer
    /// throw.
    /// </summary>
    public void SetExchangeInfo(int _index)
    {
        ExchangeInfo = GemCoinExchangeLst[_index];
    }
    #endregion

    #region Check Is First Buy
    private bool is6RMBGemBought;
    public bool Is6RMBGemBought
    {
        get { return is6RMBGemBought; }
        // Only true is accepted. Assigning false is ignored, so once the first purchase is
        // recorded the flag stays set in memory and in storage.
        set
        {
            if (value)
            {
                is6RMBGemBought = value;
                LocalInfoLogic.m_pIns.SetBool("FirstBuy6RMBGem", is6RMBGemBought);
            }
        }
    }

    /// <summary>
    /// Every ShouldPigGift overload also requires that the 6-unit gem pack has not yet been bought.
    /// </summary>
    public bool ShouldPigGift(int _geemNeed)
    {
        return PayThreeNet.ShouldPigGift(_geemNeed) && !Is6RMBGemBought;
    }

    public bool ShouldPigGift(PayType _payType)
    {
        return PayThreeNet.ShouldPigGift(_payType) && !Is6RMBGemBought;
    }

    /// <summary>
    /// A price of exactly 6 already qualifies, because the check uses &gt;=.
    /// </summary>
    public bool ShouldPigGift(float _moneyNeed4Gem)
    {
        return _moneyNeed4Gem >= 6f && !Is6RMBGemBought;
    }

    public bool ShouldPigGift(float _moneyNeed, PayType _curPayType)
    {
        // Also requires that the current pay type is a gem purchase, according to
        // ExMethod.IsPay4Gem.
        return _moneyNeed >= 6f && !Is6RMBGemBought && ExMethod.IsPay4Gem(_curPayType);
    }
    #endregion

    #region Share Info
    protected bool enableShare;
    public bool EnableShare { get { return enableShare; } }

    protected int shareCode;
    public int ShareCode { get { return shareCode; } }

    /// <summary>
    /// int.Parse throws on null or non-numeric text. Any non-zero code enables sharing; for
    /// example, "3" sets ShareCode to 3 and EnableShare to true.
    /// </summary>
    public void InitShareInfo(string _shareStr)
    {
        shareCode = int.Parse(_shareStr);
        enableShare = (shareCode != 0);
    }
    #endregion
    #endregion

    #region Finish Info
    /// <summary>
    /// Maps a goal key from 1 to 5 to a function that returns (player value, NPC value) for that
    /// goal.
    /// </summary>
    private IDictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>> map;
    public int TotalCoin;
    public int TotalMonster;
    /// <summary>
    /// Int keeps its value in encrypted form in memory.
    /// </summary>
    protected Int totalFruit;
    protected Int totalNumber;
    public Int TotalDistance;
    public bool EnableMM;

    /// <summary>
    /// The map is built on first read. The lambdas read the totals and the NPC's statistics when
    /// they are invoked, not when they are built, so each call sees the current values. Key 1 is
    /// distance, 2 coins, 3 collected fruits, 4 collected numbers, 5 monster kills. An unknown key
    /// makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public IDictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>> Map
    {
        get
        {
            if (null == map)
            {
                map = new Dictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>>
                {
                    {1,(_npc) => {return new KeyValuePair<int, int>((int)TotalDistance, (int)_npc.CurStatisticsInfo.Length);}},
                    {2,(_npc) => {return new KeyValuePair<int, int>(TotalCoin, _npc.CurStatisticsInfo.Gold);}},
                    {3,(_npc) => 
                        {
                            // The player's count comes from the live running collection; the NPC's
                            // comes from its own collection map.
                            return new KeyValuePair<int, int>(StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),
                            StudyItemTool.GetCollectedFruitNum(_npc.CurCollectionInfo.CollectionMap));
                        }},
                    {4,(_npc) =>
                        {
                            return new KeyValuePair<int, int>(StudyItemTool.GetCollectedNumerNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),
                            StudyItemTool.GetCollectedNumerNum(_npc.CurCollectionInfo.CollectionMap));
                        }},
                    {5,(_npc) => {return new KeyValuePair<int, int>(TotalMonster, _npc.CurStatisticsInfo.MonsterKill);}}
                };
            }
            return map;
        }
    }

    public Int TotalFruit
    {
        get { return totalFruit; }
        // TotalFruit and TotalNumber raise the same event with only the new value, so a listener
        // cannot tell which of the two changed.
        set { totalFruit = value; if (null != OnGoalNumChangeEvent) { OnGoalNumChangeEvent(value); } }
    }

    public Int TotalNumber
    {
        get { return totalNumber; }
        set { totalNumber = value; if (null != OnGoalNumChangeEvent) { OnGoalNumChangeEvent(value); } }
    }

    public event Action<Int> OnGoalNumChangeEvent;
    #endregion

    #region Shop
    public IDictionary<int, SuitPayStru> SuitPayMap;
    /// <summary>
    /// Same selection as ComputeGemCoinExchangeInfo, but on CouldGetCandy. For example, 120 skips
    /// 20 and 100 and returns key 3 (150), while 300 falls through to key 4. An empty map throws at
    /// .Value.
    /// </summary>
    public SuitPayStru ComputeSuitPayStruInfo(int _gemNeed)
    {
        SuitPayStru? curSuitPayStru = null;
        foreach (var suit in SuitPayMap)
        {
            if (((curSuitPayStru.HasValue && _gemNeed > curSuitPayStru.Value.CouldGetCandy) || !curSuitPayStru.HasValue) &&
                _gemNeed <= suit.Value.CouldGetCandy)
            {
                return suit.Value;
            }
            curSuitPayStru = suit.Value;
        }
        return curSuitPayStru.Value;
    }

    //Package Buy Status
    protected bool isGoddesPackageHasBuy;
    public bool IsGoddesPackageHasBuy 
    { 
        get { return isGoddesPackageHasBuy; } 
        // Unlike Is6RMBGemBought, these package setters store every assignment, including false,
        // with no change check.
        set 
        { 
            isGoddesPackageHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("GoddesPackageHasBuy", isGoddesPackageHasBuy);
        } 
    }
    protected bool isMrRightPackageHasBuy;
    public bool IsMrRightPackageHasBuy 
    {
        get { return isMrRightPackageHasBuy; } 
        set
        { 
            isMrRightPackageHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("MrRightPackageHasBuy", isMrRightPackageHasBuy);
        }
    }
    protected bool isKeNanPackageHasBuy;
    public bool IsKeNanPackageHasBuy 
    {
        get { return isKeNanPackageHasBuy; }
        set
        {
            isKeNanPackageHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("KeNanPackageHasBuy", isKeNanPackageHasBuy);
        }
    }

    protected bool isPlayboyHasBuy;
    public bool IsPlayboyHasBuy
    {
        get { return isPlayboyHasBuy; }
        set
        {
            isPlayboyHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("PlayboyHasBuy", isPlayboyHasBuy);
        }
    }
    protected bool isClownHasBuy;
    public bool IsClownHasBuy
    {
        get { return isClownHasBuy; }
        set
        {
            isClownHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("ClownHasBuy", isClownHasBuy);
        }
    }
    protected bool isMarsGiftHasBuy;
    public bool IsMarsGiftHasBuy
    {
        get { return isMarsGiftHasBuy; }
        set
        {
            isMarsGiftHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("MarsGiftHasBuy", isMarsGiftHasBuy);
        }
    }
    protected bool isMagicGiftHasBuy;
    public bool IsMagicGiftHasBuy
    {
        get { return isMagicGiftHasBuy; }
        set
        {
            isMagicGiftHasBuy = value;
            LocalInfoLogic.m_pIns.SetBool("MagicGiftHasBuy", isMagicGiftHasBuy);
        }
    }
    #endregion

    #region Sound Info
    protected IAPSoundSO iapSoundData;
    /// <summary>
    /// Loads the asset, clones it with Instantiate, then unloads the loaded original. Callers
    /// always get the clone. If the resource is missing, Instantiate receives null and throws.
    /// </summary>
    public IAPSoundSO IAPSoundData
    {
        get
        {
            if(null == iapSoundData)
            {
                IAPSoundSO iapSoundSofData = Resources.Load<IAPSoundSO>("AudioConfig/IAPSoundSOInfo");
                iapSoundData = GameObject.Instantiate<IAPSoundSO>(iapSoundSofData);
                Resources.UnloadAsset(iapSoundSofData);
            }
            return iapSoundData;
        }
    }

    protected CommonSoundSO commonSoundData;
    public CommonSoundSO CommonSoundData 
    {
        get
        {
            if(null == commonSoundData)
            {
                CommonSoundSO commonSoundSofData = Resources.Load<CommonSoundSO>("AudioConfig/CommonSoundSOInfo");
                commonSoundData = GameObject.Instantiate<CommonSoundSO>(commonSoundSofData);
                Resources.UnloadAsset(commonSoundSofData);
            }
            return commonSoundData;
        }
    }

    protected IDictionary<int, RoleSoundSO> roleSoundSOMap;
    /// <summary>
    /// Loads from a path ending in the role number, so role 3 reads "AudioConfig/SoundSOInfo_3".
    /// Each role is cloned once and then served from roleSoundSOMap.
    /// </summary>
    public RoleSoundSO RoleSoundData(int _roleType)
    {
        if(!roleSoundSOMap.ContainsKey(_roleType))
        {
            RoleSoundSO roleSoundSOData = Resources.Load<RoleSoundSO>("AudioConfig/SoundSOInfo_" + _roleType);
            roleSoundSOMap.Add(_roleType, GameObject.Instantiate<RoleSoundSO>(roleSoundSOData));
            Resources.UnloadAsset(roleSoundSOData);
        }
        return roleSoundSOMap[_roleType];
    }
    #endregion

    #region Role Info
    public IDictionary<int, RoleConfig> RoleConfigMap;
    #endregion

    #region Tutorial Info
    protected bool cookCanFailTutorial;
    public bool CookCanFailTutorial
    {
        get { return cookCanFailTutorial; }
        // The tutorial setters write to storage only when the value actually changes.
        set 
        {
            if (cookCanFailTutorial != value)
            {
                cookCanFailTutorial = value;
                LocalInfoLogic.m_pIns.SetBool("CookCanFail", cookCanFailTutorial);
			}
        }
    }

    protected int cookChefHasBuffTutorial;
    public int CookChefHasBuffTutorial
    {
        get { return cookChefHasBuffTutorial; }
        set
        {
            if (cookChefHasBuffTutorial != value)
            {
                cookChefHasBuffTutorial = value;
                LocalInfoLogic.m_pIns.SetInt("CookBuff", cookChefHasBuffTutorial);
            }
        }
    }

    protected bool beLightningTutorial;
    public bool BeLightningTutorial
    {
        get { return beLightningTutorial; }
        set
        {
            if (beLightningTutorial != value)
            {
                beLightningTutorial = value;
                LocalInfoLogic.m_pIns.SetBool("BeLightningTutorial", beLightningTutorial);
            }
        }
    }
    #endregion

    #region 4th Suit
    /// <summary>
    /// True for four of the six configured heroes; TuTu and XiaoMei are the two excluded.
    /// </summary>
    public bool HasFourthSuit(int _heroType)
    {
        return _heroType == GameLogicNew.RoleLogicNew.HeroType.ShuaZi ||
            _heroType == GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang ||
            _heroType == GameLogicNew.RoleLogicNew.HeroType.TTFather ||
            _heroType == GameLogicNew.RoleLogicNew.HeroType.TTMother;
    }
    #endregion Info

    #region Vip Resource
    public IDictionary<int, string> ViplevelTagMap;
    #endregion Info
}
