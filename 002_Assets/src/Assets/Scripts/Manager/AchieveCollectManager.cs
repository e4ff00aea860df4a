/*
 * Turns game events into achievement progress by looking up every target registered for an
 * achievement type in the AchieveManager singleton and pushing new values to it. Init subscribes
 * to currency and food-coin events and, once per saved profile, runs initMonitor to back-fill
 * progress from existing save data. BindStatisFunction hooks the per-run statistics object so that
 * single-run records flow through the four-argument UpdateItem. The public Monitor methods are
 * entry points for gameplay code, and each maps its argument, often through a lazily built
 * dictionary, to one or more achievement types. Every update path shares the same loop: fetch the
 * target ids for a type, get each item, then decide how its Current value changes.
 */
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchieveCollectManager
{
    /// <summary>
    /// Shared instance served by the generic Singleton holder; the AchieveManager property below is
    /// reached the same way.
    /// </summary>
    public static AchieveCollectManager Instance { get { return Singleton<AchieveCollectManager>.Instance; } }
    private AchieveCollectManager()
    {
    }

    //获取存储接口
    public static AchieveManager AchieveManager
    {
        // Storage backend for all progress; every update in this class goes through its
        // GetTarget2sByType, GetItemByType and Update calls.
        get
        {
            return Singleton<AchieveManager>.Instance;
        }
    }

    //绑定监听
    public void Init()
    {
        //金币
        GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].OnCountChangeEvent += (_val)
            => UpdateItem(AchieveType.Achieve_FoodCoin_Number, _val, false);

        // Food-coin changes above are written as an absolute value (_needItemCurrent false), while
        // these currency handlers add each delta to the stored Current. Gem spending deltas are
        // made positive with Mathf.Abs before being added.
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyObtainEvent += (_delta)//获得水晶
            => UpdateItem(AchieveType.Achieve_Obtain_Gem, _delta);

        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyExpendEvent += (_delta)//消耗水晶
            => UpdateItem(AchieveType.Achieve_Expend_Gem, Mathf.Abs(_delta));

        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyObtainEvent += (_delta)//获得金币
            => UpdateItem(AchieveType.Achieve_Obtain_Coin, _delta);

        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyExpendEvent += (_delta)//消耗金币
            => UpdateItem(AchieveType.Achieve_Expend_Coin, _delta);

        // The back-fill scan runs only while the persisted flag is still 0. The flag is set to 1
        // before the scan, so the scan is attempted at most once for the saved profile, while the
        // event subscriptions above are added on every Init call.
        if (isInit == 0)
        {
            isInit = 1;
            initMonitor();
        }
    }

    /// <summary>
    /// -1 means the flag has not been read from local storage yet; any other value is the cached
    /// persisted value.
    /// </summary>
    private int _isInit = -1;
    private int isInit
    {
        get
        {
            if (_isInit == -1)
            {
                // The first read loads the stored flag under key AchieveInit, defaulting to 0 when
                // nothing was saved.
                _isInit = LocalInfoLogic.m_pIns.GetInt("AchieveInit", 0);
            }
            return _isInit;
        }
        set
        {
            // Writes to local storage only when the value actually changes, so assigning the same
            // value again does nothing.
            if (_isInit != value)
            {
                _isInit = value;
                LocalInfoLogic.m_pIns.SetInt("AchieveInit", _isInit);
            }
        }
    }

    public void BindStatisFunction()
    {
        // Each per-run statistic handler passes 1 as the first value and the current run count as
        // the second. The four-argument UpdateItem only touches targets whose id is at most that
        // count, and because these type names contain Single, only items of the current stage are
        // updated.
        GameRunningData.m_pIns.CurAchieveStatis.OnGoldChanged += _val => UpdateItem(AchieveType.Achieve_Collect_Coin_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnYellowStarChanged += _val => UpdateItem(AchieveType.Achieve_Collect_YellowStar_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnColorfulStarChanged += _val => UpdateItem(AchieveType.Achieve_Collect_ColorfulStar_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnTriggerBounce += _val => UpdateItem(AchieveType.Achieve_Trigger_Bounce_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnTriggerAccelerate += _val => UpdateItem(AchieveType.Achieve_Trigger_Accelerate_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnTriggerDecelerate += _val => UpdateItem(AchieveType.Achieve_Trigger_Decelerate_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnCrashObstacle += _val => UpdateItem(AchieveType.Achieve_Crash_Obstacle_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnCollectFoodMat += _val => UpdateItem(AchieveType.Achieve_Collect_FoodMat_Single, 1, _val, true);

        GameRunningData.m_pIns.CurAchieveStatis.OnUseDash += _val => UpdateItem(AchieveType.Achieve_Use_Prop_Dash_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnUseHealth += _val => UpdateItem(AchieveType.Achieve_Use_Prop_Health_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnUseJump += _val => UpdateItem(AchieveType.Achieve_Use_Prop_Jump_Single, 1, _val, true);

        GameRunningData.m_pIns.CurAchieveStatis.OnKillHen += _val => UpdateItem(AchieveType.Achieve_kill_Hen_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnKillRabbit += _val => UpdateItem(AchieveType.Achieve_kill_Rabbit_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnKillFly += _val => UpdateItem(AchieveType.Achieve_kill_Fly_Single, 1, _val, true);

        GameRunningData.m_pIns.CurAchieveStatis.OnFingerLeftMove += _val => UpdateItem(AchieveType.Achieve_Finger_Left_Control_Single, 1, _val, true);
        GameRunningData.m_pIns.CurAchieveStatis.OnFingerRightMove += _val => UpdateItem(AchieveType.Achieve_Finger_Right_Control_Single, 1, _val, true);
    }

    //统一更新
    public void UpdateItem(AchieveType _type, int _val, bool _needItemCurrent = true)
    {
        // Applies a value to every target of the type. With _needItemCurrent true the value is
        // added to Current; with false it is taken as the new total. Either way the write happens
        // only when the result is larger than Current, so progress never drops: with Current 30,
        // an additive 5 gives 35, while an absolute 20 is ignored. An additive value of zero or
        // less is therefore also ignored.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item)
            {
                int newVal = _val;
                if (_needItemCurrent) 
                {
                    newVal = item.Current + _val; 
                }
                if (newVal > item.Current)
                {
                    AchieveManager.Update(_type, ids[i], newVal);
                }
            }
        }
    }

    public void UpdateLevelItem(AchieveType _type, int _val)
    {
        // Unlike UpdateItem, this writes the given value to every target without comparing it to
        // Current, so it can also lower progress.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveManager.Update(_type, ids[i], _val);
        }
    }

    public void UpdateItem(AchieveType _type)
    {
        // Adds one to every target of the type. Simple event counters such as box openings, prop
        // purchases and unlocks use this overload.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item)
            {
                AchieveManager.Update(_type, ids[i], item.Current + 1);
            }
        }
    }

    /// <summary>
    /// 检查等于更新
    /// </summary>
    public void CheckEqualAndUpdateItem(AchieveType _type, int _param)
    {
        // Only the target whose id equals _param gains one; all others are left alone.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item && _param == ids[i])
            {
                AchieveManager.Update(_type, ids[i], item.Current + 1);
            }
        }
    }

    /// <summary>
    /// 检查大于等于更新
    /// </summary>
    public void CheckLargeAndUpdateItem(AchieveType _type, int _param)
    {
        // Every target whose id is at or below _param gains one. For a level of 7 with targets 5
        // and 10, only target 5 is incremented. initRole and initItems call this once per role or
        // item, so each qualifying role or item adds one to the thresholds it meets.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item && _param >= ids[i])
            {
                AchieveManager.Update(_type, ids[i], item.Current + 1);
            }
        }
    }
    /// <summary>
    /// 检查小于等于更新
    /// </summary>
    public void CheckSmallAndUpdateItem(AchieveType _type, int _param)
    {
        // Mirror of the check above: targets whose id is at or above _param gain one. For example,
        // _param 3 with targets 2 and 5 increments only target 5.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item && _param <= ids[i])
            {
                AchieveManager.Update(_type, ids[i], item.Current + 1);
            }
        }
    }

    /// <summary>
    /// 特殊type
    /// </summary>
    public void UpdateItem(AchieveType _type, int _v1, int _v2, bool _arrive)
    {
        // Forwards both values and the _arrive flag to the four-argument Update for every target
        // whose id is at most _v2. Types whose enum name contains single, in any letter case, are
        // limited to items whose achievement belongs to AchieveManager.CurStage; other types
        // update regardless of stage.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item && _v2 >= ids[i])
            {
                String name = Enum.GetName(typeof(AchieveType), _type);
                if (name.ToLower().Contains("single"))
                {
                    if (item.GetAchievement().Stage == Singleton<AchieveManager>.Instance.CurStage)
                    {
                        AchieveManager.Update(_type, ids[i], _v1, _v2, _arrive);
                    }
                }
                else
                {
                    AchieveManager.Update(_type, ids[i], _v1, _v2, _arrive);
                }
            }
        }
    }

    //监听打开箱子
    public void MonitorOpenBox(BOX_TYPE _type)
    {
        // Each box kind maps to its own open counter; unlisted kinds are ignored.
        switch (_type)
        {
            case BOX_TYPE.WOOD:
                UpdateItem(AchieveType.Achieve_Open_Box_Wood);
                break;
            case BOX_TYPE.SILVER:
                UpdateItem(AchieveType.Achieve_Open_Box_Silver);
                break;
            case BOX_TYPE.GOLD:
                UpdateItem(AchieveType.Achieve_Open_Box_Gold);
                break;
            case BOX_TYPE.JEWEL:
                UpdateItem(AchieveType.Achieve_Open_Box_Jewel);
                break;
            default:
                break;
        }
    }

    public void MonitorBuyBox(BOX_TYPE _type)
    {
        // Only gold and jewel boxes have purchase achievements; other kinds are ignored.
        switch (_type)
        {
            case BOX_TYPE.GOLD:
                UpdateItem(AchieveType.Achieve_Buy_Box_Gold);
                break;
            case BOX_TYPE.JEWEL:
                UpdateItem(AchieveType.Achieve_Buy_Box_Jewel);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Map from item id to purchase achievement, built on first access and reused afterwards.
    /// </summary>
    IDictionary<int, AchieveType> _propBuyAchieveMap;
    protected IDictionary<int, AchieveType> propBuyAchieveMap
    {
        get
        {
            if (null == _propBuyAchieveMap)
            {
                _propBuyAchieveMap = new Dictionary<int, AchieveType>
                {
                    {0, AchieveType.Achieve_Buy_Prop_IBExHP},
                    {1, AchieveType.Achieve_Buy_Prop_IBExScore},
                    {2, AchieveType.Achieve_Buy_Prop_IBExCoin},
                    {ItemType.IBDash, AchieveType.Achieve_Buy_Prop_IBDash},
                    {ItemType.IBMoreHP, AchieveType.Achieve_Buy_Prop_IBMoreHP},
                    {ItemType.IBPlane, AchieveType.Achieve_Buy_Prop_IBPlane},
                    {ItemType.IPDash, AchieveType.Achieve_Buy_Prop_IPDash},
                    {ItemType.IPHealHP, AchieveType.Achieve_Buy_Prop_IPHealHP},
                    {ItemType.IPJump, AchieveType.Achieve_Buy_Prop_IPJump}
                };
            }
            return _propBuyAchieveMap;
        }
    }

    /// <summary>
    /// Uses the same keys as the purchase map, but points to the use achievements.
    /// </summary>
    IDictionary<int, AchieveType> _propUseAchieveMap;
    protected IDictionary<int, AchieveType> propUseAchieveMap
    {
        get
        {
            if (null == _propUseAchieveMap)
            {
                _propUseAchieveMap = new Dictionary<int, AchieveType>
                {
                    {0, AchieveType.Achieve_Use_Prop_IBExHP},
                    {1, AchieveType.Achieve_Use_Prop_IBExScore},
                    {2, AchieveType.Achieve_Use_Prop_IBExCoin},
                    {ItemType.IBDash, AchieveType.Achieve_Use_Prop_IBDash},
                    {ItemType.IBMoreHP, AchieveType.Achieve_Use_Prop_IBMoreHP},
                    {ItemType.IBPlane, AchieveType.Achieve_Use_Prop_IBPlane},
                    {ItemType.IPDash, AchieveType.Achieve_Use_Prop_IPDash},
                    {ItemType.IPHealHP, AchieveType.Achieve_Use_Prop_IPHealHP},
                    {ItemType.IPJump, AchieveType.Achieve_Use_Prop_IPJump}
                };
            }
            return _propUseAchieveMap;
        }
    }
    /// <summary>
    /// 监听购买道具
    /// </summary>
    public void MonitorBuyProp(int _type, bool _use = false)
    {
        // With _use true the call counts a use; otherwise it counts a purchase. Item ids absent
        // from the relevant map change nothing.
        if (_use)
        {
            if (propUseAchieveMap.ContainsKey(_type))
            {
                UpdateItem(propUseAchieveMap[_type]);
                // Besides the achievement counter, the three in-run props also bump their own
                // per-run statistic on CurAchieveStatis.
                if (_type == ItemType.IPDash)
                {
                    GameRunningData.m_pIns.CurAchieveStatis.UseDashNumber++;
                }
                else if (_type == ItemType.IPHealHP)
                {
                    GameRunningData.m_pIns.CurAchieveStatis.UseHealthNumber++;
                }
                else if (_type == ItemType.IPJump)
                {
                    GameRunningData.m_pIns.CurAchieveStatis.UseJumpNumber++;
                }
            }
        }
        else if (propBuyAchieveMap.ContainsKey(_type))
        {
            UpdateItem(propBuyAchieveMap[_type]);
        }
    }

    /// <summary>
    /// Maps upgradeable item ids to their upgrade achievements. initProp back-fills the same nine
    /// pairs from saved levels.
    /// </summary>
    IDictionary<int, AchieveType> _itemUpgradeAchieveMap;
    protected IDictionary<int, AchieveType> itemUpgradeAchieveMap
    {
        get
        {
            if (null == _itemUpgradeAchieveMap)
            {
                _itemUpgradeAchieveMap = new Dictionary<int, AchieveType>
                {
                    { ItemType.ICPMagnet, AchieveType.Achieve_Upgrade_Prop_ICPMagnet },// 磁铁
                    { ItemType.ICPDash, AchieveType.Achieve_Upgrade_Prop_Dash },// 冲刺
                    { ItemType.ICPJump, AchieveType.Achieve_Upgrade_Prop_Jump },// 飘浮
                    { ItemType.ICPPlane, AchieveType.Achieve_Upgrade_Prop_Plane },// 穿越天际
                    { ItemType.ICPHealHP, AchieveType.Achieve_Upgrade_Prop_Health },// 恢复生命
                    { ItemType.ICPLottery, AchieveType.Achieve_Upgrade_Prop_Lottery },// 彩妍礼物
                    { ItemType.ICPShield, AchieveType.Achieve_Upgrade_Prop_Protection },// 守护罩
                    { ItemType.IBDash, AchieveType.Achieve_Upgrade_Prop_IBDash },// 特殊宝箱之限时道具箱
                    { ItemType.IBPlane, AchieveType.Achieve_Upgrade_Prop_IBPlane }// 特殊宝箱之彩妍礼物箱
                };
            }
            return _itemUpgradeAchieveMap;
        }
    }

    public void MonitorUpgradeProp(int _type)
    {
        // Item ids without an upgrade achievement are ignored.
        if (itemUpgradeAchieveMap.ContainsKey(_type))
        {
            UpdateItem(itemUpgradeAchieveMap[_type]);
        }
    }

    /// <summary>
    /// 监听路边物体
    /// </summary>
    public void MonitorKillMonster(RoadSideMonsterType _type)
    {
        // Hens and rabbits raise both a lifetime counter and a per-run statistic; ladybirds raise
        // only the per-run statistic.
        switch (_type)
        {
            case RoadSideMonsterType.HEN:
                UpdateItem(AchieveType.Achieve_kill_Hen);
                GameRunningData.m_pIns.CurAchieveStatis.KillHenNumber++;
                break;
            case RoadSideMonsterType.RABBIT:
                UpdateItem(AchieveType.Achieve_kill_Rabbit);
                GameRunningData.m_pIns.CurAchieveStatis.KillRabbitNumber++;
                break;
            case RoadSideMonsterType.LadyBird:
                GameRunningData.m_pIns.CurAchieveStatis.KillFlyNumber++;
                break;
            default:
                break;
        }
        // Runs for every monster type, including ones the switch ignores, so the overall kill
        // count rises on each call.
        UpdateItem(AchieveType.Achieve_kill_Monster);
    }

    public void MonitorUnlockCloth(int _role, CLOTH_INDEX_TYPE _index)
    {
        // A TuTu unlock counts toward TuTu's outfit total, and the THIRD slot also counts for the
        // monkey-cloth achievement. Every unlock, for any role, counts toward the overall cloth
        // total.
        if (_role == HeroType.TuTu)
        {
            if (_index == CLOTH_INDEX_TYPE.THIRD)//百合套装
            {
                UpdateItem(AchieveType.Achieve_Unlock_TuTu_MonkeyCloth);
            }
            UpdateItem(AchieveType.Achieve_Unlock_TuTu_Cloth);
        }
        UpdateItem(AchieveType.Achieve_Unlock_Cloth_Number);
    }
    /// <summary>
    /// Maps five hero types to their individual unlock achievements; other heroes only count toward
    /// the overall total.
    /// </summary>
    IDictionary<int, AchieveType> _roleUnlockAchieveMap;
    protected IDictionary<int, AchieveType> roleUnlockAchieveMap
    {
        get
        {
            if(null == _roleUnlockAchieveMap)
            {
                _roleUnlockAchieveMap = new Dictionary<int, AchieveType>
                {
                    { HeroType.TTFather, AchieveType.Achieve_Unlock_Role_Father }, { HeroType.TTMother, AchieveType.Achieve_Unlock_Role_Mum }, { HeroType.ZhuangZhuang, AchieveType.Achieve_Unlock_Role_ZhuangZhuang }, { HeroType.ShuaZi, AchieveType.Achieve_Unlock_Role_ShuaZi }, { HeroType.XiaoMei, AchieveType.Achieve_Unlock_Role_XiaoMei }
                };
            }
            return _roleUnlockAchieveMap;
        }
    }

    public void MonitorUnclockRole(int _roleType)
    {
        // The overall role count rises on every call, before the per-hero lookup.
        UpdateItem(AchieveType.Achieve_Unlock_Role_Number);
        if (roleUnlockAchieveMap.ContainsKey(_roleType))
        {
            UpdateItem(roleUnlockAchieveMap[_roleType]);
        }
    }

    /// <summary>
    /// 进入游戏时初始化
    /// </summary>
    private void initMonitor()
    {
        //进度
        UpdateItem(AchieveType.Achieve_Cross_Level, (int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress, false);
        //星星
        int num = 0;
        // Adds up the value ExchangeType returns for each saved level's LevelStar, then writes the
        // sum as an absolute total.
        foreach (var item in Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap) 
        {
            num += LevelRunningInfoManager.ExchangeType(item.Value.LevelStar);
        }
        // Every value in this scan is passed with _needItemCurrent false, so it replaces stored
        // progress only when it is larger.
        UpdateItem(AchieveType.Achieve_All_Level_Star, num, false);
        //牛奶
        UpdateItem(AchieveType.Achieve_Material_Milk, Singleton<CookRunDataManager>.Instance.MatMap[CK_Material.Milk], false);
        //厨师等级
        UpdateItem(AchieveType.Achieve_Cook_Level, Singleton<CookRunDataManager>.Instance.CookLevel, false);
        //金币
        UpdateItem(AchieveType.Achieve_FoodCoin_Number, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount, false);
        //角色
        initRole();
        //道具
        initProp();
        //套装
        initCloth();
        //配方
        initCookMenu();
        //加成上限
        initRoleFoodAddtion();
        //道具
        initItems();
    }

    /// <summary>
    /// 初始化道具
    /// </summary>
    void initItems() 
    {
        // Walks item ids from ICPMagnet up to but not including ICPLightning, then IBDash through
        // IBPlane inclusive, so these id ranges must be contiguous. Each item's current level
        // counts once toward every upgrade threshold it meets.
        for (int i = ItemType.ICPMagnet; i < ItemType.ICPLightning; i++)
        {
            int curLv = ItemClassManager.m_pIns.GetCurLevel(i);
            CheckLargeAndUpdateItem(AchieveType.Achieve_Upgrade_Prop, curLv);
        }
        for (int i = ItemType.IBDash; i <= ItemType.IBPlane; i++)
        {
            int curLv = ItemClassManager.m_pIns.GetCurLevel(i);
            CheckLargeAndUpdateItem(AchieveType.Achieve_Upgrade_Prop, curLv);
        }
    }

    /// <summary>
    /// 初始化角色相关
    /// </summary>
    void initRole() 
    {
        // Indexes the hero map with 1 through Count, so it relies on hero keys being consecutive
        // integers starting at 1.
        ICollection<int> keys = GameRunningData.m_pIns.LoadedHeroInfoMap.Keys;
        for(int i = 1; i <= keys.Count; i++)
        {
            HeroInfoBase baseInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[i];
            // The HP property level serves as the role's level in the threshold check below.
            int currentLv = baseInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
            // A nonzero HeroState counts as unlocked.
            if (baseInfo.RoleRunningInfoObj.HeroState != 0) 
            {
                UpdateItem(AchieveType.Achieve_Unlock_Role_Number);
            }
            //角色最高等级
            CheckLargeAndUpdateItem(AchieveType.Achieve_Role_Level_Num, currentLv);
            //角色满级
            if (GameRunningData.m_pIns.RoleLevelMax(baseInfo.ThisRoleType))
            {
                UpdateItem(AchieveType.Achieve_Role_FullLevel);
            }
            // These five checks match the pairs in roleUnlockAchieveMap, which MonitorUnclockRole
            // uses for live unlocks.
            if (HeroType.TTFather == baseInfo.ThisRoleType && baseInfo.RoleRunningInfoObj.HeroState != 0)
            {
                UpdateItem(AchieveType.Achieve_Unlock_Role_Father);
            }
            if (HeroType.TTMother == baseInfo.ThisRoleType && baseInfo.RoleRunningInfoObj.HeroState != 0)
            {
                UpdateItem(AchieveType.Achieve_Unlock_Role_Mum);
            }
            if (HeroType.ZhuangZhuang == baseInfo.ThisRoleType && baseInfo.RoleRunningInfoObj.HeroState != 0)
            {
                UpdateItem(AchieveType.Achieve_Unlock_Role_ZhuangZhuang);
            }
            if (HeroType.ShuaZi == baseInfo.ThisRoleType && baseInfo.RoleRunningInfoObj.HeroState != 0)
            {
                UpdateItem(AchieveType.Achieve_Unlock_Role_ShuaZi);
            }
            if (HeroType.XiaoMei == baseInfo.ThisRoleType && baseInfo.RoleRunningInfoObj.HeroState != 0)
            {
                UpdateItem(AchieveType.Achieve_Unlock_Role_XiaoMei);
            }
        }
    }

    /// <summary>
    /// 初始化道具相关
    /// </summary>
    void initProp() 
    {
        // Uses the same nine pairs as itemUpgradeAchieveMap, so live upgrades and the back-fill
        // touch the same achievements.
        updateProp(AchieveType.Achieve_Upgrade_Prop_ICPMagnet, ItemType.ICPMagnet);
        updateProp(AchieveType.Achieve_Upgrade_Prop_Dash, ItemType.ICPDash);
        updateProp(AchieveType.Achieve_Upgrade_Prop_Jump, ItemType.ICPJump);
        updateProp(AchieveType.Achieve_Upgrade_Prop_Plane, ItemType.ICPPlane);
        updateProp(AchieveType.Achieve_Upgrade_Prop_Health, ItemType.ICPHealHP);
        updateProp(AchieveType.Achieve_Upgrade_Prop_Lottery, ItemType.ICPLottery);
        updateProp(AchieveType.Achieve_Upgrade_Prop_Protection, ItemType.ICPShield);
        updateProp(AchieveType.Achieve_Upgrade_Prop_IBDash, ItemType.IBDash);
        updateProp(AchieveType.Achieve_Upgrade_Prop_IBPlane, ItemType.IBPlane);
    }

    void updateProp(AchieveType _propType, int _itemType) 
    {
        // For each target, adds one for every level the item has gained above the achievement's
        // Default level. With a saved level of 5 and Default 1 the loop runs four times; a level
        // at or below Default adds nothing.
        var ids = AchieveManager.GetTarget2sByType(_propType);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_propType, ids[i]);
            if (null != item)
            {
                for (int j = 0; j < Singleton<ItemRunning>.Instance.ItemTypeLevelMap[_itemType] - item.GetAchievement().Default; j++)
                {
                    // The item is fetched again on each pass so that every step builds on the
                    // value written by the previous Update.
                    AchieveManager.Update(_propType, ids[i], AchieveManager.GetItemByType(_propType, ids[i]).Current + 1);
                }
            }
        }
    }

    /// <summary>
    /// 初始化套装相关
    /// </summary>
    void initCloth()
    {
        //套装成就
        int num = 0;
        // Suit ids 1 through 6 are summed into the total cloth count.
        for (int i = 1; i <= 6; i++)
        {
            HeroSuit suit = Singleton<SuitManager>.Instance.GetHeroSuitInfo(i);
            num += suit.NowUnlockNumber();
        }

        UpdateItem(AchieveType.Achieve_Unlock_Cloth_Number, num, false);

        // Here the monkey cloth is detected through its chip id, while live unlocks use TuTu's
        // THIRD slot.
        if (Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.SonCloth_A))
        {
            UpdateItem(AchieveType.Achieve_Unlock_TuTu_MonkeyCloth);
        }
        // TuTu's suit is looked up with the hero type as its id.
        HeroSuit tutuSuit = Singleton<SuitManager>.Instance.GetHeroSuitInfo(HeroType.TuTu);
        int unLockNum = tutuSuit.NowUnlockNumber();

        UpdateItem(AchieveType.Achieve_Unlock_TuTu_Cloth, unLockNum, false);
    }

    /// <summary>
    /// 初始化菜谱相关
    /// </summary>
    void initCookMenu()
    {
        // Counts recipes whose flag in FoodMenuMap is true and writes that number as the unlocked
        // total.
        int num = 0;
        foreach (var item in Singleton<CookRunDataManager>.Instance.FoodMenuMap)
        {
            if (item.Value)
            {
                num++;
            }
        }

        UpdateItem(AchieveType.Achieve_Unlock_CookMenu, num, false);
    }

    /// <summary>
    /// 初始化角色加成上限
    /// </summary>
    void initRoleFoodAddtion()
    {
        // For each hero from TuTu through XiaoMei, counts one if that hero's attack bonus already
        // meets the AddAtk limit; the limit lookup is the same for every hero.
        for (int i = HeroType.TuTu; i <= HeroType.XiaoMei; i++)
        {
            NFoodEffect _effect = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(i);
            FoodEffectLimit effectLimit = ExMethod.GetValueByKey<CK_Effect, FoodEffectLimit>(Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap, CK_Effect.AddAtk, null);
            if (_effect.AttackAdd >= effectLimit.EffectLimit)
            {
                UpdateItem(AchieveType.Achieve_Addition_Limit_AddAtk);
            }
        }
    }

    public void MonitorTotalDistance(StatisticsInfoBase _info)
    {
        // Only ranked mode counts distance.
        if (!Singleton<GameModeControl>.Instance.IsInRankMode())
        {
            return;
        }
        int length = (int)_info.Length;
        if (Singleton<GameModeControl>.Instance.IsInRankMode() && length > 0)
        {
            // Adds 100 whenever the integer length is an exact multiple of 100: a length of 300
            // adds 100, while 350 adds nothing. Progress therefore rises only on calls that land
            // on such a length.
            if (length % 100 == 0)
            {
                UpdateItem(AchieveType.Achieve_Rank_Distance, 100);
            }
        }
    }

    /// <summary>
    /// 监听天梯赛更新
    /// </summary>
    public void MonitorPkSystem(PKProgressInfo _info)
    {
        // The model and turn always go to the ladder step achievement; the first-place
        // achievements below apply only when the turn id is 1.
        UpdateItem4PK(AchieveType.Achieve_Pk_Step, _info.CurModelID, _info.CurTurnID);
        if (_info.CurTurnID == 1)//赛季首次
        {
            if (_info.CurModelID == 1)//初级
            {
                UpdateItem(AchieveType.Achieve_Pk_Primary_First);
            }
            if (_info.CurModelID == 2)//中级
            {
                UpdateItem(AchieveType.Achieve_Pk_Middle_First);
            }
            if (_info.CurModelID == 3)//高级
            {
                UpdateItem(AchieveType.Achieve_Pk_Advance_First);
            }
            if (_info.CurModelID == 4)//巅峰
            {
                UpdateItem(AchieveType.Achieve_Pk_Top_First);
            }
            // Counts for any model once the turn id is 1.
            UpdateItem(AchieveType.Achieve_Pk_Become_First);
        }
    }

    /// <summary>
    /// 天梯type
    /// </summary>
    public void UpdateItem4PK(AchieveType _type, int _param1, int _v2)
    {
        // An item whose Target1 equals _param1 and whose Target2 equals _v2 is updated with 1 and
        // arrive true. Otherwise, an item whose Target2 is at or below _v2 is updated with 0 and
        // arrive false. Both branches pass Target2 as the item id and use the same single-name
        // stage filter as the four-argument UpdateItem.
        var ids = AchieveManager.GetTarget2sByType(_type);
        for (int i = 0; i < ids.Count; i++)
        {
            AchieveItem item = AchieveManager.GetItemByType(_type, ids[i]);
            if (null != item)
            {
                if (_param1 == item.GetAchievement().Target1 && _v2 == item.GetAchievement().Target2)
                {
                    String name = Enum.GetName(typeof(AchieveType), _type);
                    if (name.ToLower().Contains("single"))
                    {
                        if (AchieveManager.GetItemByType(_type, ids[i]).GetAchievement().Stage == Singleton<AchieveManager>.Instance.CurStage)
                        {
                            AchieveManager.Update(_type, item.GetAchievement().Target2,1, _v2, true);
                        }
                    }
                    else
                    {
                        AchieveManager.Update(_type,item.GetAchievement().Target2, 1, _v2, true);
                    }
                }
                else if (_v2 >= item.GetAchievement().Target2)
                {
                    String name = Enum.GetName(typeof(AchieveType), _type);
                    if (name.ToLower().Contains("single"))
                    {
                        if (AchieveManager.GetItemByType(_type, ids[i]).GetAchievement().Stage == Singleton<AchieveManager>.Instance.CurStage)
                        {
                            AchieveManager.Update(_type, item.GetAchievement().Target2, 0, _v2, false);
                        }
                    }
                    else
                    {
                        AchieveManager.Update(_type, item.GetAchievement().Target2, 0, _v2, false);
                    }
                }
            }
        }
    }

    public void MonitorCollectStar(StudyItemType _type)
    {
        switch (_type)
        {
            // Each star kind raises its lifetime counter and its per-run statistic; other item
            // types are ignored.
            case StudyItemType.YellowStar:
                UpdateItem(AchieveType.Achieve_Collect_YellowStar);
                GameRunningData.m_pIns.CurAchieveStatis.YellowStar++;
                break;
            case StudyItemType.RainbowStar:
                UpdateItem(AchieveType.Achieve_Collect_ColorfulStar);
                GameRunningData.m_pIns.CurAchieveStatis.ColorfulStar++;
                break;
            default:
                break;
        }
    }

    public void MonitorFoodCreate(CookDelicious _deli)
    {
        // A failed dish counts only as a failure. Any other quality counts as a success, and
        // perfect and good dishes are also counted separately.
        if (_deli.Quality == CK_FoodQuality.Faild)
        {
            UpdateItem(AchieveType.Achieve_Create_Food_Faild);
        }
        else
        {
            if (_deli.Quality == CK_FoodQuality.Perfect)
            {
                UpdateItem(AchieveType.Achieve_Create_Food_Perfect);
            }
            else if (_deli.Quality == CK_FoodQuality.Good)
            {
                UpdateItem(AchieveType.Achieve_Create_Food_Good);
            }
            UpdateItem(AchieveType.Achieve_Create_SuccessFood);
        }
    }

    /// <summary>
    /// Ten materials map to purchase achievements; the sell map below uses the same keys.
    /// </summary>
    IDictionary<CK_Material, AchieveType> _buyFoodMatAchieveMap;
    protected IDictionary<CK_Material, AchieveType> buyFoodMatAchieveMap
    {
        get
        {
            if (null == _buyFoodMatAchieveMap)
            {
                _buyFoodMatAchieveMap = new Dictionary<CK_Material, AchieveType>
                {
                    {CK_Material.Veget, AchieveType.Achieve_Buy_Veget},
                    {CK_Material.Meat, AchieveType.Achieve_Buy_Meat},
                    {CK_Material.Egg, AchieveType.Achieve_Buy_Egg},
                    {CK_Material.Milk, AchieveType.Achieve_Buy_Milk},
                    {CK_Material.Chicken, AchieveType.Achieve_Buy_Chicken},
                    {CK_Material.Fruit, AchieveType.Achieve_Buy_Fruit},
                    {CK_Material.Fish, AchieveType.Achieve_Buy_Fish},
                    {CK_Material.Lobster, AchieveType.Achieve_Buy_Lobster},
                    {CK_Material.Turkey, AchieveType.Achieve_Buy_Turkey},
                    {CK_Material.Beef, AchieveType.Achieve_Buy_Beef},
                };
            }
            return _buyFoodMatAchieveMap;
        }
    }

    IDictionary<CK_Material, AchieveType> _sellFoodMatAchieveMap;
    protected IDictionary<CK_Material, AchieveType> sellFoodMatAchieveMap
    {
        get
        {
            if (null == _sellFoodMatAchieveMap)
            {
                _sellFoodMatAchieveMap = new Dictionary<CK_Material, AchieveType>
                {
                    {CK_Material.Veget, AchieveType.Achieve_Sell_Veget},
                    {CK_Material.Meat, AchieveType.Achieve_Sell_Meat},
                    {CK_Material.Egg, AchieveType.Achieve_Sell_Egg},
                    {CK_Material.Milk, AchieveType.Achieve_Sell_Milk},
                    {CK_Material.Chicken, AchieveType.Achieve_Sell_Chicken},
                    {CK_Material.Fruit, AchieveType.Achieve_Sell_Fruit},
                    {CK_Material.Fish, AchieveType.Achieve_Sell_Fish},
                    {CK_Material.Lobster, AchieveType.Achieve_Sell_Lobster},
                    {CK_Material.Turkey, AchieveType.Achieve_Sell_Turkey},
                    {CK_Material.Beef, AchieveType.Achieve_Sell_Beef},
                };
            }
            return _sellFoodMatAchieveMap;
        }
    }

    public void MonitorBuyFoodMat(CK_Material _type, bool _sell = false)
    {
        // The overall material count rises on every call, whether buying or selling.
        UpdateItem(AchieveType.Achieve_Buy_FoodMaterial);
        if (_sell)
        {
            if (sellFoodMatAchieveMap.ContainsKey(_type))
            {
                UpdateItem(sellFoodMatAchieveMap[_type]);
            }
        } 
        else if (buyFoodMatAchieveMap.ContainsKey(_type))
        {
            UpdateItem(buyFoodMatAchieveMap[_type]);
        }
    }

    public void MonitorEatFood(int _roleId, CookDelicious _food)
    {
        // Reads the role's current bonuses before the food is applied.
        NFoodEffect _effect = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(_roleId);

        FoodEffectLimit effectLimit = ExMethod.GetValueByKey<CK_Effect, FoodEffectLimit>(Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap, _food.Type1, null);
        // A missing limit entry is treated as 0.
        int effectLimitValue = effectLimit == null ? 0 : effectLimit.EffectLimit;

        switch (_food.Type1)
        {
            case CK_Effect.None:
                int val = 0;
                break;
            case CK_Effect.AddAtk:
                val = _effect.AttackAdd;
                // Counts only when this food moves the attack bonus from below the limit to at or
                // above it. With a limit of 50, a bonus of 45 and N1 of 10 counts; a bonus already
                // at 50 does not.
                if(val + _food.N1 >= effectLimitValue && val < effectLimitValue)
                {
                    UpdateItem(AchieveType.Achieve_Addition_Limit_AddAtk);
                } 
                break;
            case CK_Effect.AddScore:
                val = _effect.ScoreAdd;
                break;
            default:
                break;
        }

        // The second effect slot is checked the same way using N2.
        effectLimit = ExMethod.GetValueByKey<CK_Effect, FoodEffectLimit>(Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap, _food.Type2, null);
        effectLimitValue = effectLimit == null ? 0 : effectLimit.EffectLimit;
        switch (_food.Type2)
        {
            case CK_Effect.None:
                int val = 0;
                break;
            case CK_Effect.AddAtk:
                val = _effect.AttackAdd;
                if (val + _food.N2 >= effectLimitValue && val < effectLimitValue)
                {
                    UpdateItem(AchieveType.Achieve_Addition_Limit_AddAtk);
                }
                break;
            case CK_Effect.AddScore:
                val = _effect.ScoreAdd;
                break;
            default:
                break;
        }
    }

    public void MonitorThroughRainbowRoad()
    {
        // Passing the rainbow road counts only in the OutSpace scene.
        if (ConditionController.m_pIns.CurSceneType == SceneType.OutSpace)
        {
            UpdateItem(AchieveType.Achieve_Through_Rainbow);
        }
    }

    public void MonitorFoodMaterial(CK_Material _type, int _num, bool _isCollect = false)
    {
        switch (_type)
        {
            case CK_Material.Milk:
                // Collected milk is added to progress, while other calls pass the stock amount as
                // an absolute total.
                if (_isCollect)
                {
                    UpdateItem(AchieveType.Achieve_Collect_Milk, _num);
                }
                else
                {
                    UpdateItem(AchieveType.Achieve_Material_Milk, _num, false);
                }
                break;
            default:
                break;
        }

        // Every collected material, not only milk, adds its amount to the per-run statistic.
        if (_isCollect)
        {
            GameRunningData.m_pIns.CurAchieveStatis.CollectFoodMatNumber += _num;
        }
    }

    public void MonitorCreateFood(CK_MenuType _type)
    {
        // The total dish count rises on every call, and three menu types also have their own
        // counters.
        UpdateItem(AchieveType.Achieve_Create_Food_TotalNumber);
        switch (_type)
        {
            case CK_MenuType.MeatBall:
                UpdateItem(AchieveType.Achieve_Create_MeatBall);
                break;
            case CK_MenuType.EggTomatoes:
                UpdateItem(AchieveType.Achieve_Create_EggTomatoes);
                break;
            case CK_MenuType.Fruiter:
                UpdateItem(AchieveType.Achieve_Create_Fruiter);
                break;
            default:
                break;
        }
    }
}
