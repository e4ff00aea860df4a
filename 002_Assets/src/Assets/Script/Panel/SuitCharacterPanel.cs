//服装、角色面板

using GameLogicNew.RoleLogicNew;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Framework;



/// <summary>
/// 服装、角色界面逻辑
/// </summary>
public class SuitCharacterPanel : MonoBehaviour
{
    /// <summary>
    /// Backing field for unlockNewRoleTip; it stays null until the property is first read.
    /// </summary>
    private UnlockNewRoleTip _unlockNewRoleTip;
    [HideInInspector]
    public CurrencyTypeValuePair[] buyTwoCurrency;

    /// <summary>
    /// On first read, the tip is registered with PopPackageLogic under "BuyNewHeroTip" and given
    /// this panel through Init. Later reads return the same instance.
    /// </summary>
    public UnlockNewRoleTip unlockNewRoleTip
    {
        get
        {
            if (null == _unlockNewRoleTip)
            {
                _unlockNewRoleTip = PopPackageLogic.m_pIns.RegistTip<UnlockNewRoleTip>("BuyNewHeroTip");
                _unlockNewRoleTip.Init(this);
            }

            return _unlockNewRoleTip;
        }
    }

    /// <summary>
    /// Pay product picked by GetCurrencyNotEnoughtStr for the combined role-and-suit purchase
    /// (_isBuyRole false). Invoke_CandyNotEnoughBuyBtn sends it to the store. It starts as Item6.
    /// </summary>
    PayType curBuyIndex2Two = PayType.Item6;

    /// <summary>
    /// Pay product picked by GetCurrencyNotEnoughtStr when _isBuyRole is true.
    /// Invoke_BuyNewRoleNotEnough either buys it directly or maps it to an exchange index.
    /// </summary>
    PayType curBuyIndex2Role = PayType.Item6;

    /// <summary>
    /// Cloth of the most recently shown popup. BuyNewSuitBtn prices the purchase from its PriceType
    /// and PriceValue, so ShowBuyNewSuitPop must have run first.
    /// </summary>
    Cloth clothInfo;

    /// <summary>
    /// Role that every buy handler works on. It is overwritten by SwitchRole, ShowUnlockNewRolePop
    /// and ShowBuyNewSuitPop, so the last of these calls decides which role a purchase affects.
    /// </summary>
    int role;

    bool enoughExchangTwo;

    /// <summary>
    /// Gold amount recorded for a role purchase. Invoke_BuyNewRoleNotEnough passes it to
    /// SetGemCoinExchangeInfo when owned gems can cover the exchange.
    /// </summary>
    int curNeedCoin4Role;

    /// <summary>
    /// Store product index for a suit. BuyNewSuitBtn casts it to PayType when the player cannot pay
    /// in game currency.
    /// </summary>
    public int curBuyIndex2Suit;

    /// <summary>
    /// Gold amount recorded for the combined purchase. Invoke_CandyNotEnoughBuyBtn converts it back
    /// into gem/coin exchange info.
    /// </summary>
    public int curNeedCoin4Two;

    /// <summary>
    /// Cleared whenever a shortage message is built and when the combined buy button is pressed. It
    /// is set to true only just before the combined purchase goes to the store.
    /// </summary>
    public bool m_bIsBuying = false;

    public static SuitCharacterPanel m_pInstance = null;

    void Awake()
    {
        // The static reference points at whichever instance ran Awake most recently.
        m_pInstance = this;
    }

    /// <summary>
    /// 记录当前选中的角色
    /// </summary>
    /// <param name="_roleType"></param>
    public void SwitchRole(int _roleType)
    {
        role = _roleType;
    }

    /// <summary>
    /// Set to true by both combined role-and-suit handlers and to false by both role-only handlers.
    /// </summary>
    public bool PurchaseBothRoleAndCloth;//是否同时购买角色和套装

    bool buy2ExchangeRole = false;

    /// <summary>
    /// Set to true only in Invoke_BuyNewRoleNotEnough; every other buy handler resets it to false.
    /// </summary>
    public bool Buy2ExchangeRole
    {
        get
        {
            return buy2ExchangeRole;
        }
        set
        {
            buy2ExchangeRole = value;           
        }
    }

    public void ShowUnlockNewRolePop(int _role)
    {
        role = _role;
        // The unlock popup always shows the role's SECOND suit, and that cloth also becomes
        // clothInfo.
        clothInfo = Singleton<ClothInfo>.Instance.GetClothInfo(_role, CLOTH_INDEX_TYPE.SECOND);

        unlockNewRoleTip.ShowUnlockNewRolePop(_role, Singleton<GameRunningInfo>.Instance.RoleConfigMap[_role].RoleName, clothInfo);
    }


    /// <summary>
    /// Set to true just before a suit purchase is handed to the store. No method here resets it.
    /// </summary>
    public bool BuySuitIAP = false;

    /// <summary>
    /// True when a gold shortfall for a role can be covered by exchanging gems the player already
    /// owns.
    /// </summary>
    public bool enoughToEx = false;

    /// <summary>
    /// Records whether the last shortage was in gold (true) or in another currency (false). Both
    /// NotEnough handlers branch on it.
    /// </summary>
    bool needExchange = false;

	/// <summary>
	/// Builds the shortage prompt and, as a side effect, stores the pay product, gold amount and
	/// exchange flags that the later button handlers read. _isBuyRole chooses which set of fields
	/// is written: the role fields or the combined role-and-suit fields.
	/// </summary>
	public string GetCurrencyNotEnoughtStr(CURRENCY_TYPE _curType, int _currency, bool _isBuyRole)
    {
		m_bIsBuying = false;
        int couldGetCandy = 0;
        int needMoney = 0;

        string stringNot = string.Empty;

        if (_curType == CURRENCY_TYPE.GOLD)
        {
            needExchange = true;

            if (_isBuyRole)
            {
                curNeedCoin4Role = _currency;
            }
            else
            {
                curNeedCoin4Two = _currency;
            }

            // The gold shortfall is first converted into the number of gems needed and the number
            // of coins that exchange yields.
            GemCoinExchangeInfo _gceInfo = Singleton<GameRunningInfo>.Instance.ComputeGemCoinExchangeInfo(_currency);

            int gemNeed = _gceInfo.GemCount;
            int coinEx = _gceInfo.CoinCount;

            // Owned gems are subtracted from the gems needed. Example: 30 gems needed with 50
            // owned gives -20, so the exchange alone is offered. With 10 owned the result is 20,
            // and only those 20 missing gems are priced below.
            int difference = (int)(gemNeed - GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

            if (difference <= 0)
            {
                if (_isBuyRole)
                {
                    enoughToEx = true;
                }
                else
                {
                    enoughExchangTwo = true;
                }

                stringNot = "金币不足，使用" + gemNeed + "宝石兑换" + coinEx + "金币";
            }
            else
            {

                // Only the missing gem difference is priced, not the full gemNeed.
                SuitPayStru _suitPayStru = Singleton<GameRunningInfo>.Instance.ComputeSuitPayStruInfo(difference);

                if (_isBuyRole)
                {
                    enoughToEx = false;
                    curBuyIndex2Role = _suitPayStru.ThePayType;
                }
                else
                {
                    enoughExchangTwo = false;
                    curBuyIndex2Two = _suitPayStru.ThePayType;
                }
                needMoney = _suitPayStru.NeedMoney;
                couldGetCandy = _suitPayStru.CouldGetCandy;


                stringNot = "金币不足，花费" + needMoney + "元购买" + couldGetCandy + "宝石，并兑换" + coinEx + "金币";

                #region 猜你想购买

                // Passes the gem count the selected package would give.
                Singleton<CollectManager>.Instance.GemNeedShow(couldGetCandy);
                #endregion
            }
        }
        else
        {
            needExchange = false;

            // For a non-gold currency the whole _currency amount is priced. Owned balance is not
            // subtracted here.
            SuitPayStru _suitPayStru = Singleton<GameRunningInfo>.Instance.ComputeSuitPayStruInfo(_currency);

            needMoney = _suitPayStru.NeedMoney;
            couldGetCandy = _suitPayStru.CouldGetCandy;


            if (_isBuyRole)
            {
                curBuyIndex2Role = _suitPayStru.ThePayType;
            }
            else
            {
                curBuyIndex2Two = _suitPayStru.ThePayType;
            }

            stringNot = "宝石不足，是否花费￥" + needMoney + " 购买;" + couldGetCandy;

            #region 猜你想购买
            Singleton<CollectManager>.Instance.GemNeedShow(couldGetCandy);
            #endregion

        }

        return stringNot;
    }


    /// <summary>
    /// Confirm handler for the combined role-and-suit prompt. If the last shortage was gold, gems
    /// are exchanged first and needExchange is cleared so a repeated press does not exchange again.
    /// The price is then checked again: if it is now affordable the purchase completes at once,
    /// otherwise the stored product goes to the store.
    /// </summary>
    public void Invoke_CandyNotEnoughBuyBtn()
    {
        PurchaseBothRoleAndCloth = true;
        Buy2ExchangeRole = false;
		m_bIsBuying = false;
        if (needExchange)
        {
            needExchange = false;
            PopPackageLogic.m_pIns.GemExchangeCoin4SuitAbout(Singleton<GameRunningInfo>.Instance.ComputeGemCoinExchangeInfo(curNeedCoin4Two));
        }

        // buyTwoCurrency must already hold the combined price; it is marked HideInInspector, so it
        // is not set in the inspector.
        if (ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency))
        {
            Invoke_CandyEnoughBuyBtn();
        }
        else
        {
			m_bIsBuying = true;
            PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two, null);

            SoundController.m_pIns.PlaySoundByName("Button", false);
        }
    }

    /// <summary>
    /// Completes the combined purchase: deducts buyTwoCurrency, activates and selects the role,
    /// then unlocks and dresses the SECOND suit.
    /// </summary>
    public void Invoke_CandyEnoughBuyBtn()
    {
        PurchaseBothRoleAndCloth = true;
        Buy2ExchangeRole = false;

        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency);

        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);

        //选中角色
        GameRunningData.m_pIns.ActiveHero(role);//激活

        // Success is reported with the FIRST suit, before the SECOND suit is unlocked below.
        PopPackageLogic.m_pIns.HandRoleSucesss(role, CLOTH_INDEX_TYPE.FIRST);

        #region 自动预览
        // Automatic preview is skipped when SECOND is already the preview suit.
        if (Singleton<SuitManager>.Instance.PreviewSuit(role) != CLOTH_INDEX_TYPE.SECOND)
        {
            SuitPreviewLogic.m_pIns.AutomaticPreview(CLOTH_INDEX_TYPE.SECOND);
        }
        #endregion

        //购买套装
        Singleton<SuitManager>.Instance.UnlockOneSuit(role, CLOTH_INDEX_TYPE.SECOND);

        // Dresses the current run model in SECOND and refreshes its render.
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(CLOTH_INDEX_TYPE.SECOND);
        RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, CLOTH_INDEX_TYPE.SECOND);
    }

    /// <summary>
    /// Completes a role purchase paid in game currency. The cost is taken from ComputeUnlockNeed
    /// rather than from the prompt's values.
    /// </summary>
    public void Invoke_BuyNewRoleEnough()
    {
        PurchaseBothRoleAndCloth = false;
        Buy2ExchangeRole = false;
        CurrencyTypeValuePair[] _tmpArr = GameRunningData.m_pIns.ComputeUnlockNeed(role);

        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _tmpArr);

        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);

        // Both this check and the next one test the same panel. Off the character panel the role
        // is unlocked but not made active.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            GameRunningData.m_pIns.ActiveHero(role);
        }

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CLOTH_INDEX_TYPE _previewSuit = Singleton<SuitManager>.Instance.PreviewSuit(role);

            // If the role's preview suit is still locked, the suit popup opens straight away.
            // ShowBuyNewSuitPop overwrites role, suit and clothInfo for the following
            // BuyNewSuitBtn.
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(role, _previewSuit))
            {
                CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
                SoundController.m_pIns.PlaySoundByName("GetProp", false);
                ShowBuyNewSuitPop(role, _previewSuit);
            }
            else
            {
                PopPackageLogic.m_pIns.HandRoleSucesss(role, _previewSuit);
            }
        }
        else
        {
            PopPackageLogic.m_pIns.HandRoleSucesss(role, CLOTH_INDEX_TYPE.FIRST);
        }

        Singleton<CollectManager>.Instance.RoleBuySuccess(role);
    }

    /// <summary>
    /// Confirm handler for a role the player cannot afford. There are three paths. A non-gold
    /// shortage buys the stored product. A gold shortage covered by owned gems exchanges and then
    /// finishes through Invoke_BuyNewRoleEnough. A gold shortage without enough gems hands the
    /// product to PopPackageLogic.
    /// </summary>
    public void Invoke_BuyNewRoleNotEnough()
    {
        PurchaseBothRoleAndCloth = false;
        Buy2ExchangeRole = true;
        // Records the role on UnLockCharacterWin so it can be used after the store purchase.
        UnLockCharacterWin.m_pInstance.curBuyRoleIndex = role;

        if (!needExchange)
        {
            PayManager.m_pIns.callPluginPurchase(curBuyIndex2Role, null);
        }
        else
        {
            if (enoughToEx)
            {
                Singleton<GameRunningInfo>.Instance.SetGemCoinExchangeInfo(curNeedCoin4Role);
                PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
                Invoke_BuyNewRoleEnough();
            }
            else
            {
                // Maps Item6 through Item9 to exchange indices 0 through 3. For any other pay type
                // SetExchangeInfo is not called.
                if (curBuyIndex2Role == PayType.Item6)
                {
                    Singleton<GameRunningInfo>.Instance.SetExchangeInfo(0);
                }
                else if (curBuyIndex2Role == PayType.Item7)
                {
                    Singleton<GameRunningInfo>.Instance.SetExchangeInfo(1);
                }
                else if (curBuyIndex2Role == PayType.Item8)
                {
                    Singleton<GameRunningInfo>.Instance.SetExchangeInfo(2);
                }
                else if (curBuyIndex2Role == PayType.Item9)
                {
                    Singleton<GameRunningInfo>.Instance.SetExchangeInfo(3);
                }
                PopPackageLogic.m_pIns.curBuyIndex = curBuyIndex2Role;
                PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();

            }
        }
    }


    private BuyNewSuitTip _buyNewSuitTipObj;

    /// <summary>
    /// Created lazily on first read, like unlockNewRoleTip, under the key "BuyNewSuitTip".
    /// </summary>
    protected BuyNewSuitTip buyNewSuitTipObj
    {
        get
        {
            if (null == _buyNewSuitTipObj)
            {
                _buyNewSuitTipObj = PopPackageLogic.m_pIns.RegistTip<BuyNewSuitTip>("BuyNewSuitTip");
                _buyNewSuitTipObj.Init(this);
            }

            return _buyNewSuitTipObj;
        }
    }

    /// <summary>
    /// Suit index of the most recently shown suit popup; BuyNewSuitBtn unlocks it for role.
    /// </summary>
    CLOTH_INDEX_TYPE suit;

    public void ShowBuyNewSuitPop(int _role, CLOTH_INDEX_TYPE _suit)
    {
        role = _role;
        suit = _suit;

        clothInfo = Singleton<ClothInfo>.Instance.GetClothInfo(_role, _suit);

        buyNewSuitTipObj.ShowBuyNewSuitPop(_role, _suit, Singleton<GameRunningInfo>.Instance.RoleConfigMap[_role].RoleName, clothInfo, GameRunningData.m_pIns.CurrencyInfoMap);
    }

    public void Invoke_BuyNewSuitBtn()
    {
        BuyNewSuitBtn();
    }

    /// <summary>
    /// If clothInfo's price is affordable, the currency is deducted, the suit is unlocked and the
    /// visible panels are refreshed, and then _callback runs synchronously. Otherwise _callback
    /// goes to the store purchase with curBuyIndex2Suit.
    /// </summary>
    public void BuyNewSuitBtn(System.Action _callback = null)
    {
        if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, clothInfo.PriceType, clothInfo.PriceValue))
        {
            PopPackageLogic.m_pIns.NeedExchangeCoin = false;
            ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, clothInfo.PriceType, clothInfo.PriceValue);

            Singleton<SuitManager>.Instance.UnlockOneSuit(role, suit);

            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            {
                MainPanelLogic.m_pIns.RefreshLockBtn();
            }

            Singleton<CollectManager>.Instance.SuitBuySuccess(role, suit);

            // On the rank detail panel the suit is unlocked but the model and character panel are
            // not touched.
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKDETAIL_PANEL)
            {
                // The model is re-dressed only when the role's state is anything other than
                // UNLOCK.
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
                {
                    SwitchRoleTextureLogic.m_pIns.BeforeDash();

                    // While dashing, the suit change is wrapped by BeforeBillingSuit and
                    // AfterBillingSuit on SpeedManager.
                    if (RoleControl.m_pIns.m_bDash)
                    {
                        SpeedManager.m_pIns.BeforeBillingSuit();
                    }

                    RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(suit, false, true);
                    RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();

                    if (RoleControl.m_pIns.m_bDash)
                    {
                        SpeedManager.m_pIns.AfterBillingSuit();
                    }
                }

                CharacterPanelLogic.m_pIns.AutoCancelFullSee();
                CharacterPanelLogic.m_pIns.ShowUnlockPanel(role);
                SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, suit);
            }

            if (null != _callback)
            {
                _callback();
            }
        }
        else
        {
            BuySuitIAP = true;
            PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex2Suit, _callback);
        }
    }

    /// <summary>
    /// Uses the role currently previewed on the character panel and that role's preview suit.
    /// </summary>
    public void Invoke_CharacterPanelBuySuitBtn()
    {
        int _roleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterPanelBuySuitBtn(_roleType, Singleton<SuitManager>.Instance.PreviewSuit(_roleType));
    }

    public void CharacterPanelBuySuitBtn(int _roleType, CLOTH_INDEX_TYPE _index)
    {
        // Clears the role-purchase flag on UnLockCharacterWin before the suit popup opens.
        UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        ShowBuyNewSuitPop(_roleType, _index);
    }

}

/// <summary>
/// 服装管理器
/// </summary>
public class SuitManager
{
    /// <summary>
    /// The constructor is private, so the shared instance is obtained through
    /// Singleton&lt;SuitManager&gt;.
    /// </summary>
    public static SuitManager Instance { get { return Singleton<SuitManager>.Instance; } }
    /// <summary>
    /// One HeroSuit per role number, created on demand.
    /// </summary>
    private IDictionary<int, HeroSuit> heroSuitMap;

    private SuitManager()
    {
        heroSuitMap = new Dictionary<int, HeroSuit>();
    }

    /// <summary>
    /// An unknown role gets a fresh HeroSuit added, so this never returns an empty result. Merely
    /// querying a role creates its entry.
    /// </summary>
    public HeroSuit GetHeroSuitInfo(int _hero)
    {
        if (!heroSuitMap.ContainsKey(_hero))
        {
            heroSuitMap.Add(_hero, new HeroSuit(_hero));
        }

        return heroSuitMap[_hero];
    }

    ExchangeClothSuccessTip _exchangeClothSuccessTipObj;

    /// <summary>
    /// Registered under "GetClothesSuccessPopTip" on first read. Its IsInited state decides which
    /// path UnlockOneSuit takes.
    /// </summary>
    private ExchangeClothSuccessTip exchangeClothSuccessTipObj
    {
        get
        {
            if (null == _exchangeClothSuccessTipObj)
            {
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
                _exchangeClothSuccessTipObj.Init();
            }

            return _exchangeClothSuccessTipObj;
        }
    }

    /// <summary>
    /// 判断服装是否解锁
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_type"></param>
    /// <returns></returns>
    public bool SuitIsUnlock(int _role, CLOTH_INDEX_TYPE _type)
    {
        // CLOTH_INDEX_TYPE is used as bit flags: true only if every bit of _type is set in
        // AllClothInfo. Example: with FIRST|SECOND unlocked, SECOND gives true and THIRD gives
        // false.
        return (GetHeroSuitInfo(_role).AllClothInfo & _type) == _type;
    }


    //增加购买新装扮后的回调，用于突破时装和当前时装不符的问题
    public event System.Action onUnlockOneSuitSuccess;

    /// <summary>
    /// 当穿上一个新的装备的时候
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_type"></param>
    /// <param name="_isDress"></param>
    public void UnlockOneSuit(int _role, CLOTH_INDEX_TYPE _type, bool _isDress = false)
    {
        // When the success tip is already initialised, the suit is unlocked right away,
        // UnlockOneSuit is registered as the tip's callback with the same arguments, and the
        // method returns. The level, event and achievement steps below are skipped on this pass.
        if (exchangeClothSuccessTipObj.IsInited)//省略带来的Bug修改
        {
            GetHeroSuitInfo(_role).UnlockOneSuit(_type);
            if (!_isDress)
            {
                GetHeroSuitInfo(_role).DressOneSuit(_type);
            }
            exchangeClothSuccessTipObj.RegistCallback(_role, _type, _isDress, UnlockOneSuit);
            return;
        }
        else
        {
            // The worn suit is read before the unlock because DressOneSuit changes NowDressSuit;
            // with _isDress this saved value is restored.
            CLOTH_INDEX_TYPE _oldSuit = GetHeroSuitInfo(_role).NowDressSuit();

            GetHeroSuitInfo(_role).UnlockOneSuit(_type).DressOneSuit(_type);

            if (_isDress)
            {
                //First.设置总表   //Second.设置更新表   //Third.设置实际当前穿的套装
                GetHeroSuitInfo(_role).DressOneSuit(_oldSuit);
            }



            // The success tip is not shown on the open-box panel, but the unlock still happens.
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.OPENBOX_PANEL)
            {
                exchangeClothSuccessTipObj.InitAndShow(_role, _type);
            }
        }


        // The key is the role number followed by "BuyMaxLevel", for example role 3 gives
        // "3BuyMaxLevel". Only a stored value of 1 triggers the HP update.
        if (GameRunningData.m_pIns.IsFullLevelForEver && LocalInfoLogic.m_pIns.GetInt(_role + "BuyMaxLevel") == 1)
        {
            int _curLevel = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(_role);

            int _lastType = GameRunningData.m_pIns.CurHeroType;

            // CurHeroType is switched to _role so that CurHeroInfo refers to that role, then
            // restored afterwards. Returning early in between would leave the wrong hero current.
            GameRunningData.m_pIns.CurHeroType = _role;
            GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(GameLogicNew.RoleLogicNew.RolePropertyType.HP, _curLevel);
            CharacterManager.m_pIns.UpdatePreviewSee();

            GameRunningData.m_pIns.CurHeroType = _lastType;
        }


        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();

        if (null != onUnlockOneSuitSuccess)
        {
            onUnlockOneSuitSuccess();
        }


        Singleton<AchieveCollectManager>.Instance.MonitorUnlockCloth(_role, _type);
        Singleton<CollectManager>.Instance.SuitUnlockSuccess(_role, _type);
    }

    public void DressOneSuit(int _role, CLOTH_INDEX_TYPE _type)
    {
        GetHeroSuitInfo(_role).DressOneSuit(_type);
    }

    /// <summary>
    /// Returns the current set when it equals the unlocked set or is a single suit. Otherwise it
    /// returns the current bits that are not unlocked, via (cur ^ all) &amp; cur. Example: cur
    /// SECOND|THIRD and all FIRST|SECOND gives FIRST|THIRD &amp; cur = THIRD.
    /// </summary>
    public CLOTH_INDEX_TYPE PreviewSuit(int _role)
    {
        HeroSuit _heroSuit = GetHeroSuitInfo(_role);

        if (_heroSuit.CurClothInfo == _heroSuit.AllClothInfo)
        {
            return _heroSuit.CurClothInfo;
        }

        if (_heroSuit.CurClothInfo == CLOTH_INDEX_TYPE.FIRST
            || _heroSuit.CurClothInfo == CLOTH_INDEX_TYPE.SECOND
            || _heroSuit.CurClothInfo == CLOTH_INDEX_TYPE.THIRD
            || _heroSuit.CurClothInfo == CLOTH_INDEX_TYPE.FOURTH)
        {
            return _heroSuit.CurClothInfo;
        }
        else
        {
            return (_heroSuit.CurClothInfo ^ _heroSuit.AllClothInfo) & _heroSuit.CurClothInfo;
        }
    }

    public int PreviewSuitIndex(int _role)
    {
        return PreviewSuit(_role).GetSuitIndex();
    }

    public CLOTH_INDEX_TYPE NowDressSuit(int _role)
    {
        return GetHeroSuitInfo(_role).NowDressSuit();
    }

    public int NowDressSuitIndex(int _role)
    {
        return GetHeroSuitInfo(_role).NowDressSuit().GetSuitIndex();
    }


    /// <summary>
    /// 配置套装类型和服装类型的对应关系
    /// </summary>
    static IDictionary<ChipType, CLOTH_INDEX_TYPE> chipSuitMap = new Dictionary<ChipType, CLOTH_INDEX_TYPE>()
    {
        {ChipType.SonCloth_B, CLOTH_INDEX_TYPE.SECOND},
        {ChipType.MotherCloth_B, CLOTH_INDEX_TYPE.SECOND},
        {ChipType.BHFatherCloth_B, CLOTH_INDEX_TYPE.SECOND},
        {ChipType.SuagrCloth_B, CLOTH_INDEX_TYPE.SECOND},
        {ChipType.XiaoMingCloth_B, CLOTH_INDEX_TYPE.SECOND},
        {ChipType.MeiXianCloth_B, CLOTH_INDEX_TYPE.SECOND},

        {ChipType.SonCloth_S, CLOTH_INDEX_TYPE.FOURTH},
        {ChipType.MotherCloth_S, CLOTH_INDEX_TYPE.FOURTH},
        {ChipType.BHFatherCloth_S, CLOTH_INDEX_TYPE.FOURTH},
        {ChipType.SuagrCloth_S, CLOTH_INDEX_TYPE.FOURTH},
        {ChipType.XiaoMingCloth_S, CLOTH_INDEX_TYPE.FOURTH},
        {ChipType.MeiXianCloth_S, CLOTH_INDEX_TYPE.FOURTH},

        {ChipType.SonCloth_A, CLOTH_INDEX_TYPE.THIRD},
        {ChipType.MotherCloth_A, CLOTH_INDEX_TYPE.THIRD},
        {ChipType.BHFatherCloth_A, CLOTH_INDEX_TYPE.THIRD},
        {ChipType.SuagrCloth_A, CLOTH_INDEX_TYPE.THIRD},
        {ChipType.XiaoMingCloth_A, CLOTH_INDEX_TYPE.THIRD},
        {ChipType.MeiXianCloth_A, CLOTH_INDEX_TYPE.THIRD}
    };

    /// <summary>
    /// 判断服装是否解锁
    /// </summary>
    /// <param name="_clothType"></param>
    /// <returns></returns>
    public bool SuitIsUnlock(ChipType _clothType)
    {
        // The role comes from the chip's cloth info and the suit slot from chipSuitMap; then the
        // role-based overload runs.
        return SuitIsUnlock(GetRoleTypeBySuitType(_clothType), chipSuitMap[_clothType]);
    }

    public int GetRoleTypeBySuitType(ChipType _clothType)
    {
        return Singleton<ClothInfo>.Instance.GetClothInfo(_clothType).RoleTypeName;
    }

    /// <summary>
    /// Forwards _isDress unchanged, so its meaning is the same as in UnlockOneSuit.
    /// </summary>
    public void UnlockRoleOneSuit(ChipType _clothType, bool _isDress = false)
    {
        int _role = GetRoleTypeBySuitType(_clothType);

        UnlockOneSuit(_role, chipSuitMap[_clothType], _isDress);
    }

    public CLOTH_INDEX_TYPE GetClothIndexType(ChipType _clothChip)
    {
        return chipSuitMap[_clothChip];
    }

    //根据角色和服装类型获取装扮类型
    public ChipType GetSuitType(int _roleType, CLOTH_INDEX_TYPE _indexType)
    {
        return Singleton<ClothInfo>.Instance.GetClothInfo(_roleType, _indexType).ClothType;
    }

    /// <summary>
    /// Walks role numbers from TuTu to XiaoMei inclusive as consecutive integers and stops at the
    /// first role with FOURTH unlocked. Each role checked gets a HeroSuit entry created.
    /// </summary>
    public bool HasOneSCloth()
    {
        for (int i = GameLogicNew.RoleLogicNew.HeroType.TuTu; i <= GameLogicNew.RoleLogicNew.HeroType.XiaoMei; i++)
        {
            if (SuitIsUnlock(i, CLOTH_INDEX_TYPE.FOURTH))
            {
                return true;
            }
        }

        return false;
    }

}
