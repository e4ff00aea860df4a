/// <summary>
/// Routes gameplay events to an analytics sink (an ICollectApplication) as plain strings. It is a
/// singleton: `Instance` and `m_pIns` both return `Singleton&lt;CollectManager&gt;.Instance`.
/// `Init` must supply the sink before any event is reported, since the field is null until then and
/// every helper dereferences it. Each public method forwards to a private lower-case helper that
/// does the conversion. Role type ids become role names through `GameRunningInfo.RoleConfigMap`,
/// suits become cloth names through `ClothInfo`, and enums become their `EnumTool.GetDesc` text.
/// Booleans become fixed labels, and numbers are sent in their decimal `ToString` form.
/// </summary>
public class CollectManager
{
    public static CollectManager Instance { get { return Singleton<CollectManager>.Instance; } }
    public static CollectManager m_pIns { get { return Singleton<CollectManager>.Instance; } }
    protected ICollectApplication collectInfoManager;

    /// <summary>
    /// Private so that outside code cannot create a second manager with new; callers go through
    /// `Instance` or `m_pIns`.
    /// </summary>
    private CollectManager()
    {
    }

    public void Init(ICollectApplication _collectInfoManager)
    {
        // Calling Init again replaces the sink, and later events go only to the new one.
        collectInfoManager = _collectInfoManager;
    }

    public void UserLogin()
    {
        userLogin();
    }

    public void GuideFinish(int _index)
    {
        guideFinish(_index);
    }

    public void EffectiveUser()
    {
        effectiveUser();
    }

    public void BoxOpen(BOX_TYPE _boxType)
    {
        boxOpen(_boxType);
    }

	public void QuestionClick(bool _isFree) {
		questionClick (_isFree);
	}

    /// <summary>
    /// Integer item types are named through `ItemClassManager`, while the `LEVEL_IB_ITEM` overload
    /// below uses the enum's description instead.
    /// </summary>
    public void ItemBuy(int _itemType)
    {
        itemBuy(_itemType);
    }

    public void ItemBuy(LEVEL_IB_ITEM _itemType)
    {
        itemBuy(_itemType);
    }

    //! person open new role success
    public void RoleUnlockSuccess(string _roleName)
    {
        roleUnlockSuccess(_roleName);
    }

    //! person pay for new roel success.
    public void RoleBuySuccess(int _roleType)
    {
        roleBuySuccess(_roleType);
    }

    public void BoxGet(BOX_TYPE _boxType)
    {
        boxGet(_boxType);
    }

    public void FirstPassLevel(int _levelId, int _starCount)
    {
        firstPassLevel(_levelId, _starCount);
    }

    public void LevelComplete(int _levelId, int _starCount)
    {
        levelComplete(_levelId, _starCount);
    }

    public void LevelFailed(int _levelId, int _roleType, int _roleLevel)
    {
        levelFailed(_levelId, _roleType, _roleLevel);
    }

    /// <summary>
    /// Only reports when the game is in rank or endless mode; a run in any other mode sends
    /// nothing.
    /// </summary>
    public void DistanceCollect(int _roleType, int _level, int _length)
    {
        distanceCollect(_roleType, _level, _length);
    }

    public void CollectInfo (TICKET_TYPE tTy)
    {
        collectInfo(tTy);
    }

    //! person pay for box success
    public void BoxBuy(BOX_TYPE _boxType)
    {
        boxBuy(_boxType);
    }

    public void BoxPayOpen(BOX_TYPE _boxType)
    {
        boxPayOpen(_boxType);
    }

    /// <summary>
    /// The room index is replaced by a fixed room label from `getPKRoomInfo` before sending,
    /// whereas `PKReplay` sends its raw ids.
    /// </summary>
    public void PKChampion(int _roomIndex)
    {
        pkChampion(_roomIndex);
    }


    public void PKStart(int _curRoomId)
    {
        pkStart(_curRoomId);
    }

    public void PKReplay(int _curRoomId, int _turnId)
    {
        pkReplay(_curRoomId, _turnId);
    }

    public void RoleUpgradeSuccess(int _roleType, int _roleLevel)
    {
        roleUpgradeSuccess(_roleType, _roleLevel);
    }

    public void SuitBuySuccess(int _roleType, CLOTH_INDEX_TYPE _suit)
    {
        suitBuySuccess(_roleType, _suit);
    }

    public void SuitUnlockSuccess(int _roleType, CLOTH_INDEX_TYPE _suit)
    {
        suitUnlockSuccess(_roleType, _suit);
    }

    /// <summary>
    /// Both values arrive already as strings and are passed through without lookup.
    /// </summary>
    public void ItemUpgrade(string _itemName, string _itemLv)
    {
        itemUpgrade(_itemName, _itemLv);
    }

	public void RegisteredUser()
	{
		registerdUser ();
	}

    //! 增加打开兑换道具点击率的统计
    public void SuitIceExchange(ChipType _suitType)
    {
        suitIceExchange(_suitType);
    }

    public void QuestionDone(bool _isRight)
    {
        questionDone(_isRight);
    }

    //! 美食-开始制作美食
    public void StartCookFood(NFoodInfo _foodInfo)
    {
        startCookFood(_foodInfo);
    }
    //! 美食-完成制作美食
    public void FinishCookFood(CookDelicious _foodInfo)
    {
        finishCookFood(_foodInfo);
    }
    //! 美食-成功食用美食
    public void EatFood(CookDelicious _foodInfo, string _roleName)
    {
        eatFood(_foodInfo, _roleName);
    }

    //! 美食-完成自动制作美食
    public void FinishAutoCookFood(CookDelicious _foodInfo)
    {
        finishAutoCookFood(_foodInfo);
    }

    //! 美食-锅升级
    public void FoodPanUpgrade(int _lv)
    {
        foodPanUpgrade(_lv);
    }

    //! 美食-材料
    public void FoodMaterial(CK_Material _materialType, bool _isPurchase)
    {
        foodMaterial(_materialType, _isPurchase);
    }

    public void EndlessStart()
    {
        endlessStart();
    }

    //! 冠军赛-开始
    public void ChampionshipStart()
    {
        championshipStart();
    }

    //! 亲子游-开始
    public void QinziStart()
    {
        qinziStart();
    }

    //! 亲子游-插槽修建成功
    public void QinziSlot(bool _isChild)
    {
        qinziSlot(_isChild);
    }

    //! 冰箱-兑换碎片成功
    public void SuitBoxUnlockSuccess(ChipType _suitType)
    {
        suitBoxUnlockSuccess(_suitType);
    }

    //! 关卡失败： 消耗宝石复活成功
    public void LevelReviveSuccess(int _levelId)
    {
        levelReviveSuccess(_levelId);
    }

    //! 关卡-宝石提示弹出界面
    public void GemNeedShow(int _gem)
    {
        gemNeedShow(_gem);
    }

    //! IAP-界面展示
    public void IAPShow(TD_GIFT_TYPE _giftType)
    {
        iapShow(_giftType);
    }

    //! 销售点-角色展示
    public void RoleDisplay(int _heroType)
    {
        roleDisplay(_heroType);
    }


    //! 销售点-时装展示
    public void SuitDisplay(int _heroType, ChipType _suitType)
    {
        suitDisplay(_heroType, _suitType);
    }

    //! vip展示
    public void VipDisplay(int _vipLevel)
    {
        vipDisplay(_vipLevel);
    }

    //! IAP-点击
    public void ClickIAP(string _payName)
    {
        clickIAP(_payName);
    }

    //! IAP-购买完成
    public void FinishIAP(string _payName)
    {
        finishIAP(_payName);
    }


    //! 成就-完成情况
    public void AchComplete(int _level)
    {
        achComplete(_level);
    }


    //! 成就-单项目完成情况
    public void AchSingleComplete(int _level, AchieveTargetType _target)
    {
        achSingleComplete(_level, _target);
    }

    //!  函数化
    private void roleUnlockSuccess(string _roleName)
    {
        collectInfoManager.RoleUnlockSuccess(_roleName);
    }

    //! 角色金币购买
    private void roleBuySuccess(int _roleType)
    {
        // The role type is the key into `RoleConfigMap`, and the role's name is reported rather
        // than the number.
        collectInfoManager.RoleBuySuccess(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName);
    }

    //! 角色装扮成功
    private void suitUnlockSuccess(int _roleType, CLOTH_INDEX_TYPE _suit)
    {
        
        // Sends two names: the role name from `RoleConfigMap` and the cloth name from `ClothInfo`,
        // which is looked up by the same role type together with the suit index.
        collectInfoManager.SuitUnlockSuccess(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName
            , Singleton<ClothInfo>.Instance.GetClothInfo(_roleType, _suit).ClothName);
    }

    //! 宝箱
    private void boxGet(BOX_TYPE _boxType)
    {
        // The box enum is reported as its `EnumTool.GetDesc` text, not its numeric value.
        collectInfoManager.BoxGet( EnumTool.GetDesc(_boxType));
    }

    //! 第一次通过关卡
    private void firstPassLevel(int _levelId, int _starCount)
    {
        // Level id and star count are sent as decimal strings, so level 12 with 3 stars arrives as
        // "12" and "3".
        collectInfoManager.FirstPassLevel(_levelId.ToString(), _starCount.ToString());
    }

    //! 通过关卡
    private void levelComplete(int _levelId, int _starCount)
    {
        collectInfoManager.LevelComplete(_levelId.ToString(), _starCount.ToString()); 
    }

    //! 游戏关卡失败
    private void levelFailed(int _levelId, int _roleType, int _roleLevel)
    {
        // The role type is turned into the role's name, while the level id and role level stay as
        // decimal strings.
        collectInfoManager.LevelFailed(_levelId.ToString(), Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName, _roleLevel.ToString());
    }

    //! 跑酷距离
    private void distanceCollect(int _roleType, int _level, int _length)
    {
        // Rank mode is checked before endless mode, so if both checks were true only the
        // championship distance would be sent; role name, level and length go out in the same
        // order either way.
        if (Singleton<GameModeControl>.Instance.IsInRankMode())
        {
            collectInfoManager.ChampionshipRunDistance(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName, _level.ToString(), _length.ToString());
        }
        else if (Singleton<GameModeControl>.Instance.IsInEndlessMode())
        {
            collectInfoManager.EndlessRunDistance(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName, _level.ToString(), _length.ToString());
        }
    }

    private void collectInfo(TICKET_TYPE tTy)
    {
        // A ticket event is reported to the sink's `PKSlot` call, using the ticket enum's
        // description.
        collectInfoManager.PKSlot(EnumTool.GetDesc(tTy));
    }

    //! 宝箱打开购买成功
    private void boxBuy(BOX_TYPE _boxType)
    {
        collectInfoManager.BoxBuySuccess(EnumTool.GetDesc(_boxType));
    }

    private void boxPayOpen(BOX_TYPE _boxType)
    {
        collectInfoManager.BoxPayOpen(EnumTool.GetDesc(_boxType));
    }

    private void pkChampion(int _roomIndex)
    {
        collectInfoManager.PKChampion(getPKRoomInfo(_roomIndex));
    }

    private void pkStart(int _curRoomId)
    {
        collectInfoManager.PKStart(getPKRoomInfo(_curRoomId));
    }


    /// <summary>
    /// Maps room ids 1, 2 and 3 to their own labels. Every other value, including 0, negatives and
    /// anything above 3, falls through to the last label, so room 4 and room 0 are reported alike.
    /// </summary>
    protected string getPKRoomInfo(int _curRoomId)
    {
        if(_curRoomId == 1)
        {
            return "初级厨艺赛";
        }
        else if(_curRoomId == 2)
        {
            return "中级厨师赛";
        }
        else if (_curRoomId == 3 )
        {
            return "高级大师赛";
        }

        return "顶级厨神赛";
    }


    private void pkReplay(int _curRoomId, int _turnId)
    {
        // Unlike start and champion events, replays send the numeric room id and turn id as
        // strings.
        collectInfoManager.PKReplay(_curRoomId.ToString(), _turnId.ToString());
    }

    private void roleUpgradeSuccess(int _roleType, int _roleLevel)
    {
        collectInfoManager.RoleUpgradeSuccess(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName, _roleLevel.ToString());
    }

    private void suitBuySuccess(int _roleType, CLOTH_INDEX_TYPE _suit)
    {
        collectInfoManager.SuitBuySuccess(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_roleType].RoleName
            , Singleton<ClothInfo>.Instance.GetClothInfo(_roleType, _suit).ClothName);
    }

    private void itemBuy(int _itemType)
    {
        // The integer item type is resolved to a display name by `ItemClassManager` before
        // sending.
        collectInfoManager.ItemBuy(ItemClassManager.m_pIns.GetItemName(_itemType));
    }

    private void itemBuy(LEVEL_IB_ITEM _itemType)
    {
        collectInfoManager.ItemBuy(EnumTool.GetDesc(_itemType));
    }

    private void boxOpen(BOX_TYPE _boxType)
    {
        collectInfoManager.BoxOpen(EnumTool.GetDesc(_boxType));
    }

	private void questionClick(bool _isFree){
		// Reports "Free" when `_isFree` is true and "Pay" otherwise.
		collectInfoManager.QuestionClick (_isFree ? "Free" : "Pay");
	}

	private void registerdUser()
	{
		collectInfoManager.RegisteredUser ();
	}

    private void userLogin()
    {
        collectInfoManager.UserLogin();
    }

    private void guideFinish(int _index)
    {
        // Indexes 1 to 4 each map to their own guide call. Any other index is silently ignored, so
        // no event is recorded for it.
        if(_index == 1)
        {
            collectInfoManager.Guide1Finish();
        }
        else if(_index == 2)
        {
            collectInfoManager.Guide2Finish();
        }
        else if(_index == 3)
        {
            collectInfoManager.Guide3Finish();
        }
        else if(_index == 4)
        {
            collectInfoManager.Guide4Finish();
        }
    }

    private void effectiveUser()
    {
        collectInfoManager.EffectiveUser();
    }

    private void itemUpgrade(string _itemName, string _itemLv)
    {
        collectInfoManager.ItemUpgrade(_itemName, _itemLv);
    }

    //! 增加打开兑换道具点击率的统计
    private void suitIceExchange(ChipType _suitType)
    {
        // Uses the `ChipType` overload of `GetClothInfo`, so only the suit type is needed to find
        // the cloth name.
        collectInfoManager.SuitIceExchange(Singleton<ClothInfo>.Instance.GetClothInfo(_suitType).ClothName);
    }

    private void questionDone(bool _isRight)
    {
        // Reports "Right" when `_isRight` is true and "Wrong" otherwise.
        collectInfoManager.QuestionDone(_isRight ? "Right" : "Wrong");
    }

    //! 美食-开始制作美食
    private void startCookFood(NFoodInfo _foodInfo)
    {
        // Sends the chef type and the menu nested inside the food's `Menu` object, both as enum
        // descriptions.
        collectInfoManager.StartCookFood(EnumTool.GetDesc(_foodInfo.ChefType), EnumTool.GetDesc(_foodInfo.Menu.Menu));
    }
    //! 美食-完成制作美食
    private void finishCookFood(CookDelicious _foodInfo)
    {
        // Menu and quality are both enum descriptions; the eat and auto-cook helpers below send
        // the same pair.
        collectInfoManager.FinishCookFood(EnumTool.GetDesc(_foodInfo.Menu), EnumTool.GetDesc(_foodInfo.Quality));
    }
    //! 美食-成功食用美食
    private void eatFood(CookDelicious _foodInfo, string _roleName)
    {
        collectInfoManager.EatFood(EnumTool.GetDesc(_foodInfo.Menu), EnumTool.GetDesc(_foodInfo.Quality), _roleName);
    }

    //! 美食-完成自动制作美食
    private void finishAutoCookFood(CookDelicious _foodInfo)
    {
        collectInfoManager.FinishAutoCookFood(EnumTool.GetDesc(_foodInfo.Menu), EnumTool.GetDesc(_foodInfo.Quality));
    }

    //! 美食-锅升级
    private void foodPanUpgrade(int _lv)
    {
        collectInfoManager.FoodPanUpgrade(_lv.ToString());
    }

    //! 美食-材料
    private void foodMaterial(CK_Material _materialType, bool _isPurchase)
    {
        // Purchases are tagged "B" and every other material event is tagged "S".
        collectInfoManager.FoodMaterial(EnumTool.GetDesc(_materialType) ,_isPurchase ? "B" : "S");
    }

    private void endlessStart()
    {
        collectInfoManager.EndlessStart();
    }

    //! 冠军赛-开始
    private void championshipStart()
    {
        collectInfoManager.ChampionshipStart();
    }

    //! 亲子游-开始
    private void qinziStart()
    {
        collectInfoManager.QinziStart();
    }

    //! 亲子游-插槽修建成功
    private void qinziSlot(bool _isChild)
    {
        // Reports "Child" when `_isChild` is true and "Parents" otherwise.
        collectInfoManager.QinziSlot(_isChild ? "Child" : "Parents");
    }

    //! 冰箱-兑换碎片成功
    private void suitBoxUnlockSuccess(ChipType _suitType)
    {
        collectInfoManager.SuitBoxUnlockSuccess(Singleton<ClothInfo>.Instance.GetClothInfo(_suitType).ClothName);
    }

    //! 关卡失败： 消耗宝石复活成功
    private void levelReviveSuccess(int _levelId)
    {
        collectInfoManager.LevelReviveSuccess(_levelId.ToString());
    }

    //! 关卡-宝石提示弹出界面
    private void gemNeedShow(int _gem)
    {
        // The gem count is concatenated with a fixed text suffix, so 50 gems become "50" followed
        // by that text.
        collectInfoManager.GemNeedShow(_gem + "宝石");
    }

    //! IAP-界面展示
    private void iapShow(TD_GIFT_TYPE _giftType)
    {
        collectInfoManager.GemNeedShow(EnumTool.GetDesc(_giftType));
    }

    //! 销售点-角色展示
    private void roleDisplay(int _heroType)
    {
        collectInfoManager.RoleDisplay(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_heroType].RoleName);
    }


    //! 销售点-时装展示
    private void suitDisplay(int _heroType, ChipType _suitType)
    {
        collectInfoManager.SuitDisplay(Singleton<GameRunningInfo>.Instance.RoleConfigMap[_heroType].RoleName, 
            EnumTool.GetDesc(_suitType));
    }

    //! vip展示
    private void vipDisplay(int _vipLevel)
    {
        // Only `VPT_FIRST` and `VPT_SECOND` get their own labels; any other level, including 0, is
        // reported with the third label.
        if (_vipLevel == (int)VIP_PASS_TYPE.VPT_FIRST)
        {
            collectInfoManager.VipDisplay("黄金");
        }
        else if( _vipLevel == (int)VIP_PASS_TYPE.VPT_SECOND)
        {
            collectInfoManager.VipDisplay("白金");
        }
        else
        {
            collectInfoManager.VipDisplay("钻石");
        }
    }

    //! IAP-点击
    private void clickIAP(string _payName){
        collectInfoManager.IAP_Click (_payName);
    }

    //! IAP-购买完成
    private void finishIAP(string _payName){
        collectInfoManager.IAP_Finish (_payName);
    }


    //! 成就-完成情况
    private void achComplete(int _level)
    {
        collectInfoManager.AchComplete(_level.ToString());
    }


    //! 成就-单项目完成情况
    private void achSingleComplete(int _level, AchieveTargetType _target)
    {
        // Builds one key from the level, an underscore and the target's description; level 3
        // yields "3_" followed by that description.
        collectInfoManager.AchSingleComplete(_level + "_" + EnumTool.GetDesc(_target));
    }
}
