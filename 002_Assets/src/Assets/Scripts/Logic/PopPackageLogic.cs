/*
 * Builds, caches and drives the game's pop-up tips and purchase dialogs from one scene-wide
 * MonoBehaviour reached through m_pIns. Each tip is created lazily the first time its property is
 * read: a prefab under Resources "Tip/" is instantiated, parented to UILogic's pop-up root and
 * cached, and RegistTip also records it in AllPackageParObjLst while LoadTip does not. Close
 * handlers act on pending-intent flags set elsewhere (ToBuyPayBox, ToOpenLevelBox,
 * NeedExchangeCoin, IsShowPKIF, and flags on SuitCharacterPanel and MainPanelLogic) and on the
 * shared one-shot callBack, and reset several of those flags after acting. Gift-code redemption,
 * gem-to-coin exchange, VIP daily awards and the weighted random hero-package pop all run through
 * this same instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameLogicNew;

public class PopPackageLogic : MonoBehaviour
{
    /// <summary>
    /// Backing field for m_pIns. Awake sets it, or a scene search sets it if m_pIns is read before
    /// any Awake has run.
    /// </summary>
    protected static PopPackageLogic _pIns = null;

    private WReceiveReward _panReceiveReward = null;         //成就完成后奖励获得

    private WAchieveUpgradeTip _panAchieveUpgradeTip = null; //升级面板

    private WAchieveArrive _panArrivedAchieve = null;        //个人成就到达指定等级后的面板

    private WPopUpBox _commonPopUpBox = null;                //同一的popup对话框

    [HideInInspector]
    public List<GameObject> AllPackageParObjLst = null;

    private RedeemGiftTip _redeemGiftTipObj = null;

    public int haveBuySpecialOfferPackage = 0;//0表示没买，1表示买了

    private int timesPlayGame = 0; //玩过游戏的次数（成功挑战的次数）

    /// <summary>
    /// One-shot action shared by three close handlers. Closing the all-hero success pop always
    /// fires it, closing the purchase-success tip fires it only when the last purchase index was 3,
    /// and closing the role-unlock tip fires it. Each handler clears it after running, so whichever
    /// closes first consumes it.
    /// </summary>
    public Action	callBack = null;

    public static PopPackageLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                // Fallback for when m_pIns is read before this component's Awake; it stays null if
                // no instance exists in the scene.
                _pIns = FindObjectOfType(typeof(PopPackageLogic)) as PopPackageLogic;
            }

            return _pIns;
        }
    }

    //Awake()方法
    void Awake()
    {
        if (_pIns == null)
        {
            _pIns = this;
        }
        // Subscribed once per instance and not removed in this class; the handler decides for each
        // event whether the arrived panel opens.
        Singleton<AchieveManager>.Instance.OnAchieveAcross += showArrivedPanel;
    }

    void showArrivedPanel(int _curStage,AchieveItem _item)
    {
        // Only a crossing whose reported stage equals the item's achievement stage opens the
        // panel; other stage crossings are ignored.
        if (_curStage == _item.GetAchievement().Stage)
        {
            // Started by name, so the item reaches the coroutine's single optional parameter.
            StartCoroutine("OpenAchieveArrivedWindow", _item);
        }
    }

    //成就完成后奖励获得面板
    protected WReceiveReward PanReceiveReward
    {
        get
        {
            // Each panel property builds its prefab with LoadTip on the first read and returns the
            // cached instance afterwards.
            if (null == _panReceiveReward)
            {
                _panReceiveReward = LoadTip<WReceiveReward>("panReceiveReward");
            }
            return _panReceiveReward;
        }
    }
    //提示解锁的升级面板
    public WAchieveUpgradeTip PanAchieveUpgradeTip
    {
        get
        {
            if (null == _panAchieveUpgradeTip)
            {
                _panAchieveUpgradeTip = LoadTip<WAchieveUpgradeTip>("panAchieveUpgradeTip");
            }
            return _panAchieveUpgradeTip;
        }
    }

    /// <summary>
    /// ConfirmCallBack is static on WAchieveUpgradeTip, so it is set before the panel activates,
    /// and a second call replaces an action that has not fired yet.
    /// </summary>
    public void OpenAchieveUpgradeTip(Action _action)
    {
        WAchieveUpgradeTip.ConfirmCallBack = _action;
        PanAchieveUpgradeTip.gameObject.SetActive(true);
    }

    public void OpenAchieveReceiveItems(System.Collections.Generic.List<ZRow<ChipType, int>> _ls, Action _action)
    {
        // The item list and the confirm action are handed to the panel through static fields on
        // WReceiveReward, which are assigned before the panel is activated.
        WReceiveReward.ls_Items = _ls;
        WReceiveReward.ConfirmCallBack = _action;
        PanReceiveReward.gameObject.SetActive(true);
    }


    //个人成就达到指定等级后的面板
    protected WAchieveArrive PanArrivedAchieve
    {
        get
        {
            if (null == _panArrivedAchieve)
            {
                _panArrivedAchieve = LoadTip<WAchieveArrive>("panAchieveArrive");
            }
            return _panArrivedAchieve;
        }
    }

    /// <summary>
    /// Waiting for the end of the frame means items enqueued by several calls in the same frame are
    /// all queued before the panel activates. Passing null just reopens the panel on whatever is
    /// already queued.
    /// </summary>
    public IEnumerator OpenAchieveArrivedWindow(AchieveItem _item = null)
    {
        if (_item != null)
        {
            PanArrivedAchieve.que_AchieveItems.Enqueue(_item);
        }
        yield return new WaitForEndOfFrame();
        PanArrivedAchieve.gameObject.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
    }
    //同一的popup对话框
    protected WPopUpBox commonPopUpBox
    {
        get
        {
            if (null == _commonPopUpBox)
            {
                _commonPopUpBox = LoadTip<WPopUpBox>("panPopUpBox");
            }
            return _commonPopUpBox;
        }
    }

    /// <summary>
    /// Reading commonPopUpBox instantiates the popup if it was never built, so closing can create
    /// it first.
    /// </summary>
    public void CloseCommonPupupBox()
    {
        commonPopUpBox.Close();
    }

    public bool IsCommonPopupShow()
    {
        // Uses the backing field, not the property, so asking whether the popup is showing never
        // instantiates it; a popup that was never built counts as hidden.
        if (_commonPopUpBox != null) return commonPopUpBox.gameObject.activeSelf;
        return false;
    }

    /// <summary>
    /// Every call reconfigures the single shared popup, so a new call overwrites the texts and
    /// handlers of a box that is already open.
    /// </summary>
    public void OpenCommonBox(Action _confirm, Action _cancel = null, string _content = "", string _title = "", string _confirmStr = "确定", string _cancelStr = "取消", int _contentFontSize = 22, NGUIText.Alignment _alignment = NGUIText.Alignment.Automatic, int _spaceX = 0, int _spaceY = 4)
    {
        // Without a cancel action the cancel button is hidden and confirm is centred at x 0. With
        // one, confirm moves to x 106 so it sits beside cancel.
        commonPopUpBox._btnCancle.Active = null != _cancel;

        if (null == _cancel)
        {
            commonPopUpBox._btnConfirm._t.localPosition = new Vector2(0, -158);
        }
        else
        {
            commonPopUpBox._btnConfirm._t.localPosition = new Vector2(106, -158);
        }

        commonPopUpBox._lblConfirm.Text = _confirmStr;
        commonPopUpBox._lblCancel.Text = _cancelStr;
        commonPopUpBox._lblTitle.Text = _title;
        // The title label is hidden when the title is null or empty.
        commonPopUpBox._lblTitle.Active = !string.IsNullOrEmpty(_title);
        commonPopUpBox._lblDes.Text = _content;
        commonPopUpBox._lblDes._label.fontSize = _contentFontSize;
        commonPopUpBox._lblDes._label.alignment = _alignment;
        commonPopUpBox._lblDes._label.spacingX = _spaceX;
        commonPopUpBox._lblDes._label.spacingY = _spaceY;
        commonPopUpBox.OnClickConfirm = _confirm;
        commonPopUpBox.OnClickCancel = _cancel;
        // Deactivating before activating makes the popup run its enable logic again even when it
        // was already open.
        commonPopUpBox.gameObject.SetActive(false);
        commonPopUpBox.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds a tip object to AllPackageParObjLst; the list has to exist before this is called.
    /// </summary>
    public void RegistTip(GameObject _tipObj)
    {
        AllPackageParObjLst.Add(_tipObj);
    }

    /// <summary>
    /// Loads the prefab at Tip/&lt;name&gt;, instantiates a copy, places it under UILogic's pop-up
    /// root and registers it. Each call makes a new copy, which is why every property caches the
    /// result. If the prefab is missing, the load returns null and Instantiate fails.
    /// </summary>
    public T RegistTip<T>(string _tipName) where T:MonoBehaviour
    {
        T tipObj = Resources.Load<T>("Tip/" + _tipName);
        T tipObj_1 = Instantiate<T>(tipObj);
        tipObj = null;
        // Setting transform.parent keeps the world transform, so the local position and scale are
        // reset afterwards to put the tip at the root's origin with unit scale.
        tipObj_1.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        tipObj_1.transform.localPosition = Vector3.zero;
        tipObj_1.transform.localScale = Vector3.one;

        RegistTip(tipObj_1.gameObject);

        return tipObj_1;
    }

    /// <summary>
    /// Builds the tip the same way as RegistTip&lt;T&gt; but does not add it to
    /// AllPackageParObjLst.
    /// </summary>
    public T LoadTip<T>(string _tipName) where T : MonoBehaviour
    {
        T tipObj = Resources.Load<T>("Tip/" + _tipName);
        T tipObj_1 = Instantiate<T>(tipObj);
        tipObj = null;
        tipObj_1.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        tipObj_1.transform.localPosition = Vector3.zero;
        tipObj_1.transform.localScale = Vector3.one;

        return tipObj_1;
    }

    public RedeemGiftTip redeemGiftTipObj
    {
        get
        {
            if (null == _redeemGiftTipObj)
            {
                _redeemGiftTipObj = RegistTip<RedeemGiftTip>("RedeemGiftTip");
                // Tips that call back into this object receive it through Init right after
                // creation and before their first use.
                _redeemGiftTipObj.Init(this);
            }
            return _redeemGiftTipObj;
        }
    }

    /// <summary>
    /// Turning the object off and then on reruns its disable and enable handlers, which refreshes
    /// what it shows.
    /// </summary>
    public void CallBack_RefreshUI(GameObject _obj)
    {
        _obj.SetActive(false);
        _obj.SetActive(true);
    }

    void Start()
    {
        //读取数据haveBuySpecialOfferPackage
        haveBuySpecialOfferPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0);
        // Like the purchase flag above, the play count defaults to 0 when nothing is stored under
        // its key.
        timesPlayGame = LocalInfoLogic.m_pIns.GetInt("TimesOfPlayGame", 0);
    }

    public void ShowSpecialOfferPackage(bool _autoPop = false)
    {
        // The first argument is always false here; _autoPop is passed through unchanged.
        SpecialOfferPackageTipObj.ShowSpecialOfferPackage(false, _autoPop);
		SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        //加载时载入一个成功购买全英雄的回调。
        if (null != callBack)
        {
            // The shared callback runs and is cleared before the pops are hidden, so it fires only
            // once.
            callBack();
            callBack = null;           
        }


        // Reading the success property builds that tip if needed, whereas the package tip is
        // hidden only if it was ever built, which is checked through its backing field.
        allHeroPackageSuccessTipObj.Show(false,null);
        if(_allHeroPackageTipObj!=null)
        {
            _allHeroPackageTipObj.Show(false);
        }

		SoundController.m_pIns.PlaySoundByName("Button");
    }
    //热英雄满级后弹出购买成功tip
    public void ShowMaxLevel()
    {
        // The tip index is the hero type minus one, while the name lookup uses the hero type
        // itself; for example, hero type 3 shows index 2 with hero 3's name.
        maxLvTipObj.ShowMaxLevel(GameRunningData.m_pIns.CurHeroType - 1, RolePropertyManager.m_pIns.GetRoleName(GameRunningData.m_pIns.CurHeroType));
		SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void Invoke_CloseMaxLevel()
    {
		SoundController.m_pIns.PlaySoundByName("Button");
        // The entrance effect plays only when the character panel is the current panel; elsewhere,
        // closing just plays the button sound.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            RoleModel.m_pIns.ShowSpecialEffect();//播放满级的入场动画
        }
    }
    MaxLevelTip _maxLvTipObj = null;
    MaxLevelTip maxLvTipObj
    {
        get
        {
            if (null == _maxLvTipObj)
            {
                _maxLvTipObj = RegistTip<MaxLevelTip>("MaxLevelTip");
            }
            return _maxLvTipObj;
        }
    }

    SuccessPayTip _successPayTipObj = null;
    protected SuccessPayTip successPayTipObj
    {
        get
        {
            if (null == _successPayTipObj)
            {
                _successPayTipObj = RegistTip<SuccessPayTip>("SuccessPayTip");
                _successPayTipObj.Init(this);
            }

            return _successPayTipObj;
        }
    }

    /// <summary>
    /// Last purchase index passed to ShowSuccessBuy or ShowSuccessInVideoAdv.
    /// Invoke_CloseSuccessBuy fires callBack only when this is 3.
    /// </summary>
    int tIndex= -1;

    public bool ToBuyPayBox = false;          //在ipay界面挑战下个21关时，钻石购买后自动购买大礼包

    public bool ToOpenLevelBox=false;     //金币购买后，打开宝箱
    // 显示购买成功
    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        // Recorded before branching, so purchases routed to the suit panel still update it.
        tIndex = _index;

        // A pending exchange takes priority over the generic success tip. A role exchange
        // continues on the suit panel unless the open-box panel is current, in which case nothing
        // is shown at all. A suit purchase resumes and clears its flag. The success tip opens only
        // when neither is pending.
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.OPENBOX_PANEL)
            {
                SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
            }
        }

        else if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }

        else
        {
            successPayTipObj.ShowSuccessBuy(_type, _number, _index);
        }
    }

    // 显示激励性广告购买成功
    public void ShowSuccessInVideoAdv(CURRENCY_TYPE _type, int _number, int _index) {
        // The video-reward path skips the suit-panel checks of ShowSuccessBuy but still records
        // the index.
        tIndex = _index;
        successPayTipObj.ShowSuccessInVideoAdv (_type, _number, _index);
    }

    //关闭购买成功提示框
    public void Invoke_CloseSuccessBuy()
    {
        //兑换赠送英雄钻石购买成功
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            // Closing replays deferred actions in a fixed order: role exchange, hiding the tip,
            // PayManager's role notice, the in-run item purchase, the question chance, callBack
            // for index 3, the candy purchase, the suit purchase, the rank button refresh, and
            // finally the pay box and level box. Buy2ExchangeRole and m_bIsBuying are not reset
            // here.
            PANEL_NAME tPanelName = UILogic.m_pIns.CurPanelName;
            if (tPanelName != PANEL_NAME.OPENBOX_PANEL)
            {
                SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
            }
        }

        successPayTipObj.Show(false);

        SoundController.m_pIns.PlaySoundByName("Button");

        PayManager.m_pIns.ShowBuyRoleSuccess();

        // buyItemIndex selects the in-run item: 1 buys dash, 2 buys shield and any other value
        // buys the heal. buyItem is cleared afterwards, so the purchase runs only once.
        if (MainPanelLogic.m_pIns.buyItem)
        {
            if (MainPanelLogic.m_pIns.buyItemIndex == 1)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPDash();  //两边按钮中的加速
            }

            else if (MainPanelLogic.m_pIns.buyItemIndex == 2)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPShield();//两边按钮中的护盾
            }

            else
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPHealHP();//复活
            }
            MainPanelLogic.m_pIns.buyItem = false;
        }         

        //看动画获得问题提示体力100
        if (QuestionPanelLogic.m_pIns != null && QuestionPanelLogic.m_pIns.BuyQuesChance)
        {
            // The question panel instance is null-checked before its flag is read, and the flag is
            // cleared after the extra chance is granted.
            QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
            QuestionPanelLogic.m_pIns.BuyQuesChance=false;
        }
        
        // callBack fires here only for purchase index 3; for any other index it stays pending for
        // another close handler.
        if (tIndex == 3 && callBack != null)
        {
            callBack();
            callBack = null;
        }

        if (SuitCharacterPanel.m_pInstance.m_bIsBuying)  //当从角色界面，点击new按钮购买时
        {
            SuitCharacterPanel.m_pInstance.Invoke_CandyNotEnoughBuyBtn();
        }

        if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            // Only the rank detail panel that is currently shown refreshes its buttons.
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
        else if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKDETAIL_PANEL)
        {
            FunnyRankDetailPanel.m_pIns.RefreshBtnShow();
        }

        if (ToBuyPayBox)         //大礼包购买
        {
            // Each flag is cleared right after its action, so a later close does not repeat the
            // pay-box purchase or the box opening.
            AutioBuyPayBox();
            ToBuyPayBox = false;
        }

        if(ToOpenLevelBox)       //挑战关卡失败后打开宝箱
        {
            LevelChoicePanelLogic.m_pIns.AutoOpenBox();
            ToOpenLevelBox = false;
        }
    }


    NeedMoreCoinCandyTip _needMoreCoinCandyTipObj = null;
    public NeedMoreCoinCandyTip needMoreCoinCandyTipObj
    {
        get
        {
            if (null == _needMoreCoinCandyTipObj)
            {
                _needMoreCoinCandyTipObj = RegistTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip");
                _needMoreCoinCandyTipObj.Init(this);
            }
            return _needMoreCoinCandyTipObj;
        }
    }

    [HideInInspector]
    public PayType curBuyIndex;
    //是否需要兑换金币
    bool needExchangeCoin = false;
    //是否需要兑换金币
    public bool NeedExchangeCoin
    {
        get
        {
            return needExchangeCoin;
        }
        set
        {
            needExchangeCoin = value;
        }
    }
    //金币兑换提示
    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type,int _curCost)
    {
        // GameRunningInfo computes the gem and coin amounts for this cost, and they are shown in
        // the tip. The Invoke_GemExCoin handlers later read GameRunningInfo.ExchangeInfo when the
        // player accepts.
        GemCoinExchangeInfo tCoinExchangeInfo = Singleton<GameRunningInfo>.Instance.SetGemCoinExchangeInfo(_curCost);
        needMoreCoinCandyTipObj.ShowNeedMoreCoinCandy(_type, _curCost, tCoinExchangeInfo.GemCount, tCoinExchangeInfo.CoinCount);

    }

    public void Invoke_GemExCoin()
    {
        // Set before the exchange. ExchangeSuccess clears it again, so it stays true only when the
        // gem check failed and no exchange happened.
        NeedExchangeCoin = true;
        GemExchangeCoin(Singleton<GameRunningInfo>.Instance.ExchangeInfo);
        needMoreCoinCandyTipObj.Show(false);
		SoundController.m_pIns.PlaySoundByName("Button");        
    }

    public void Invoke_GemExCoin4Suit()
    {
        // Goes through GemExchangeCoin4SuitAbout and its IsGemEnoughNoPop check. Unlike
        // Invoke_GemExCoin, it neither sets NeedExchangeCoin nor hides the need-more tip.
        GemExCoin4Suit(Singleton<GameRunningInfo>.Instance.ExchangeInfo);
    }

    public void GemExCoin4Suit(GemCoinExchangeInfo _exchangeInfo)
    {
        GemExchangeCoin4SuitAbout(_exchangeInfo);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_GetMoreCoinCandyYES()
    {
        // Purchases whatever PayType curBuyIndex holds at the moment of the click.
        GetMoreCoinCandyYES(curBuyIndex);
    }

    public void GetMoreCoinCandyYES(PayType _payType)
    {
        needMoreCoinCandyTipObj.Show(false);
		SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(_payType,null,null);
        
    }


    public void Invoke_GetMoreCoinCandyNO()
    {
        SoundController.m_pIns.PlaySoundByName("Button");

        // Declining clears every pending purchase intent, so later close handlers will not resume
        // the abandoned role exchange, pay-box purchase or box opening.
        SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;

        NeedExchangeCoin = false;

        ToOpenLevelBox = false;
        ToBuyPayBox = false;
        needMoreCoinCandyTipObj.Show(false);
    }

    public void Invoke_GetMoreCoinCandyAdv(IncentiveVideoAdvId id)
    {
        SoundController.m_pIns.PlaySoundByName("Button");

        SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;

        NeedExchangeCoin = false;

        ToOpenLevelBox = false;
        ToBuyPayBox = false;
        needMoreCoinCandyTipObj.Show(false);

        // Applies the same clearing as declining, then requests the chosen rewarded video by its
        // integer id.
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv((int)id);
    }

    UnlockSuccessTip _unlockSuccessTipObj = null;
    UnlockSuccessTip unlockSuccessTipObj
    {
        get
        {
            if (null == _unlockSuccessTipObj)
            {
                _unlockSuccessTipObj = RegistTip<UnlockSuccessTip>("UnlockSuccessTip");
            }
            return _unlockSuccessTipObj;
        }
    }

	//购买角色替换角色
	public void HandRoleSucesss(int _index, CLOTH_INDEX_TYPE _suitIndex = CLOTH_INDEX_TYPE.FIRST)
    {
        unlockSuccessTipObj.HandRoleSucesss(_index, RolePropertyManager.m_pIns.GetRoleName(_index), _suitIndex);
        // The character panel's update and unlock states are refreshed as soon as the unlock tip
        // opens.
        CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }

        // IsShowPKIF is acted on only when the PK entrance panel is current: it is then cleared
        // and PK progress is shown. On any other panel the flag stays set. The KeNan and Playboy
        // close handlers run the same check.
        if(IsShowPKIF==true)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
            {
                IsShowPKIF = false;
                PKEntrancePanelLogic.m_pIns.ShowPKProgress();
            }
        }

		SoundController.m_pIns.PlaySoundByName("Button");

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }else if(UILogic.m_pIns.CurPanelName==PANEL_NAME.FUNNYRANKDETAIL_PANEL)
        {
            FunnyRankDetailPanel.m_pIns.RefreshBtnShow();
        }

    }

    public void Invoke_CloseConnectPanel()
    {
        // Closing the connection panel ends the application.
        Application.Quit();
    }
  
	RequestFailTip _requestFailTipObj = null;
    public RequestFailTip requestFailTipObj
    {
        get
        {
            if (null == _requestFailTipObj)
            {
				_requestFailTipObj = RegistTip<RequestFailTip>("RequestFailTip");
				_requestFailTipObj.Init(this);
            }
            return _requestFailTipObj;
        }
    }

    public void ShowRequestFailTip()
    {
		requestFailTipObj.Show(true);
	}

	public void Invoke_CloseRequestFailTip()	
	{
		requestFailTipObj.Show(false);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

    RedeemGiftFailedTip _redeemGiftFailedTipObj = null;
    public RedeemGiftFailedTip redeemGiftFailedTipObj
    {
        get
        {
            if (_redeemGiftFailedTipObj == null)
            {
                _redeemGiftFailedTipObj = RegistTip<RedeemGiftFailedTip>("RedeemGiftFailedTip");
                _redeemGiftFailedTipObj.Init(this);
            }
            return _redeemGiftFailedTipObj;
        }
    }

    RedeemGiftNetFailedTip _redeemGiftNetFailedTipObj = null;
    public RedeemGiftNetFailedTip redeemGiftNetFailedTipObj
    {
        get
        {
            if (_redeemGiftNetFailedTipObj == null)
            {
                _redeemGiftNetFailedTipObj = RegistTip<RedeemGiftNetFailedTip>("RedeemGiftNetFailedTip");
                _redeemGiftNetFailedTipObj.Init(this);
            }
            return _redeemGiftNetFailedTipObj;
        }
    }

    GiftAwardLogic _giftAwardLogic = null;
    private GiftAwardLogic giftAwardLogic
    {
        get
        {
            if (_giftAwardLogic == null)
            {
                _giftAwardLogic = redeemGiftSuccessTipObj.GetComponent<GiftAwardLogic>();
            }
            return _giftAwardLogic;
        }
    }

    RedeemGiftSuccessTip _redeemGiftSuccessTipObj = null;
    public RedeemGiftSuccessTip redeemGiftSuccessTipObj
    {
        get
        {
            if (_redeemGiftSuccessTipObj == null)
            {
                _redeemGiftSuccessTipObj = RegistTip<RedeemGiftSuccessTip>("RedeemGiftSuccessTip");
                _redeemGiftSuccessTipObj.Init(this);
            }
            return _redeemGiftSuccessTipObj;
        }
    }
    public void Invoke_OpenRedeemPanel()
    {
        redeemGiftTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The input field is cleared each time the panel opens, so a reopened panel never keeps
        // the last code.
        redeemGiftTipObj.CDK.value = string.Empty;
    }
    public void Invoke_CloseRedeemPanel()
    {
        redeemGiftTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// True while a redemption request is outstanding. Both server callbacks reset it, and
    /// Invoke_Submit ignores presses while it is set.
    /// </summary>
    bool bInGiftRedeem = false;
    string cdKey = string.Empty;

    //提交激活码：服务器回复 "1|{award}" 兑奖，"0|{errcode}" 转为 "Error|错误码"，其余为网络失败
    public void Invoke_Submit()
    {
        cdKey = redeemGiftTipObj.CDK.value.Trim();
        // Input that is only whitespace trims to empty and is ignored, as are presses while a
        // request is pending; neither case plays the button sound.
        if (bInGiftRedeem || cdKey.Equals(string.Empty))
        {
            return;
        }
        bInGiftRedeem = true;
        SoundController.m_pIns.PlaySoundByName("Button");
        // Substring(2) drops the two-character status prefix before the JSON is parsed. On
        // success, the text in the award field is what getAwardMap and AnalyseGift later parse. On
        // failure, a "0|" reply becomes "Error|" plus the errcode value, and any other reply is
        // passed through unchanged.
        Singleton<ServerLogic>.Instance.RedeemGift(UserAccount.Instance.UID, cdKey,
            _msg => OnRedeemGiftSuccess(LitJson.JsonMapper.ToObject(_msg.Substring(2))["award"].ToString()),
            _msg => OnRedeemGiftFailed(_msg.StartsWith("0|") ? "Error|" + LitJson.JsonMapper.ToObject(_msg.Substring(2))["errcode"] : _msg));
    }

    public void PopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        // Reading giftAwardLogic builds the redeem-success tip if needed, because the component
        // lives on that tip.
        giftAwardLogic.Bind(_map);
        giftAwardLogic.InitShow(_flag);
    }

    public void SetAndPopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        // Binds the map and then shows the success tip; PopGiftAwardTip alone binds without
        // showing.
        this.PopGiftAwardTip(_map, _flag);
        redeemGiftSuccessTipObj.Show(true);
    }
    /// <summary>
    /// 1:1;2:2
    /// </summary>
    /// <param name="_msg"></param>
    /// <returns></returns>
    IDictionary<ChipType, int> getAwardMap(string _msg)
    {
        // Parses "id:count" pairs separated by ';'; for example, "3:100;5:2;" yields {3:100, 5:2}.
        // Empty segments, such as the one after a trailing ';', and segments without exactly one
        // ':' are skipped. A non-numeric part makes int.Parse throw, and a repeated id makes
        // Dictionary.Add throw.
        IDictionary<ChipType, int> p_map = new Dictionary<ChipType, int>();
        string[] p_chips = _msg.Split(';');
        for (int _i = 0; _i < p_chips.Length; _i++)
        {
            if (p_chips[_i].Equals(string.Empty))
            {
                continue;
            }
            string[] p_chipStrArray = p_chips[_i].Split(':');
            if (p_chipStrArray.Length == 2)
            {
                p_map.Add((ChipType)int.Parse(p_chipStrArray[0]), int.Parse(p_chipStrArray[1]));
            }
        }
        return p_map;
    }
    //if msg is not empty, start anlysegift ,真正加入到游戏数据里面
    void AnalyseGift(string msg)
    {
        // Uses the same "id:count;..." format as getAwardMap, but the segments first pass through
        // PKLogic's CorrectAward and ids are converted with Convert2EnumType. Each surviving pair
        // is granted through AcceptReward, so a repeated id is granted once per occurrence.
        string[] AwardStrList = msg.Split(';');
        AwardStrList = PKLogic.m_pIns.CorrectAward(AwardStrList);
        for (int i = 0; i < AwardStrList.Length; i++)
        {
            if (AwardStrList[i].Equals(string.Empty))
            {
                continue;
            }
            string[] tempList = AwardStrList[i].Split(':');
            if (tempList.Length == 2)
            {
                GameRunningData.m_pIns.AcceptReward(tempList[0].Convert2EnumType<ChipType>(), int.Parse(tempList[1]));
            }
        }
    }

    private void OnRedeemGiftSuccess(string msg)
    {
        bInGiftRedeem = false;
        // The displayed map and the granted rewards are parsed separately from the same text, and
        // each is corrected by PKLogic. The tip is bound before the rewards are granted, and the
        // input panel closes before the success tip opens.
        PopGiftAwardTip(PKLogic.m_pIns.CorrectAward(this.getAwardMap(msg)), true);
        this.AnalyseGift(msg);
        redeemGiftTipObj.Show(false);
        redeemGiftSuccessTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    private void OnRedeemGiftFailed(string msg)
    {
        bInGiftRedeem = false;
        redeemGiftTipObj.Show(false);
        if (msg.StartsWith("Error"))
        {
            // Here msg has the form "Error|<code>" built in Invoke_Submit. A code of -103 selects
            // the limit-reached text, and any other code selects the invalid-code text.
            int _error = int.Parse(msg.Split('|')[1]);
            if (_error == -103)
            {
                redeemGiftFailedTipObj.Show(true, "[713915]本次活动中的激活码\r\n已达到领取上限[-]");
            }
            else
            {
                redeemGiftFailedTipObj.Show(true, "[713915]输入的[-][b32200]验证码无效[-][713915]╮(╯3╰)╭ \r\n请检查后重新输入[-]");
            }
        }
        else
        {
            // Any failure text that does not start with "Error" is shown as a network failure,
            // with no message passed.
            redeemGiftNetFailedTipObj.Show(true, null);
        }
    }

    #region 12.12限时活动
    AllHeroPackageTip _allHeroPackageTipObj = null;
    AllHeroPackageTip allHeroPackageTipObj
    {
        get
        {
            if (null == _allHeroPackageTipObj)
            {
                _allHeroPackageTipObj = RegistTip<AllHeroPackageTip>("AllHeroPackageTip");
                _allHeroPackageTipObj.Init(this);
            }
            return _allHeroPackageTipObj;
        }
    }

    AllHeroPackageSuccessTip _allHeroPackageSuccessTipObj = null;
    AllHeroPackageSuccessTip allHeroPackageSuccessTipObj
    {
        get
        {
            if (null == _allHeroPackageSuccessTipObj)
            {
                _allHeroPackageSuccessTipObj = RegistTip<AllHeroPackageSuccessTip>("AllHeroPackageSuccessTip");
                _allHeroPackageSuccessTipObj.Init(this);
            }
            return _allHeroPackageSuccessTipObj;
        }
    }

    NewYearPackageTip _newYearPackageTipObj = null;

    NewYearPackageTip newYearPackageTipObj
    {
        get
        {
            if (null == _newYearPackageTipObj)
            {
                _newYearPackageTipObj = RegistTip<NewYearPackageTip>("NewYearPackageTip");
            }
            return _newYearPackageTipObj;
        }
    }
    public void HideNewYearPackage()
    {
        newYearPackageTipObj.Hide();
    }
    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        // The tip's counter is updated first; only when _isOver is true is the tip then hidden.
        newYearPackageTipObj.RefreshNewYearPackageNum(_isOver, _showNum);
        if (_isOver)//当倒计时结束时
        {
            HideNewYearPackage();
        }
    }

    public void Invoke_OpenIconFacePackage()
    {
        newYearPackageTipObj.Show(true);
        // Opening the tip also starts the package count-down on TimeLimitActivityColdDown.
        TimeLimitActivityColdDown.instance.StartPackageNumDown();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void BuyPreferencePackageSuccess()
    {
        //关闭限时大礼包弹出框
        newYearPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // After purchase the entry icon is hidden and the countdown is marked over, so the package
        // can no longer be opened from the icon.
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;
    }
    #endregion

    #region 12.26新功能
    LimitActivityTip _limitActivityTipObj = null;
    LimitActivityTip limitActivityTipObj
    {
        get
        {
            if (null == _limitActivityTipObj)
            {
                _limitActivityTipObj = RegistTip<LimitActivityTip>("LimitActivityTip");
            }

            return _limitActivityTipObj;
        }
    }

    public void Invoke_OpenLimitActivityIntro()
    {
        // Nothing opens unless activity ticking is enabled, the view allows entry, and both the
        // weekly list and the flash-award list hold at least one entry.
        if (!ActivityLogic.m_pIns.TickEnable || !TimeLimitView.instance.AllowEnter)
        {
            return;
        }

        if (ActivityLogic.m_pIns.WeeklyInfoLst.Count == 0 || ActivityLogic.m_pIns.FlashAwardInfoLst.Count == 0)
        {
            return;
        }
        else
        {
            limitActivityTipObj.OpenLimitActivityTip(ActivityLogic.m_pIns);
        }
    }
    #endregion
    #region SVIP
    VipTip _vipTipObj = null;
    VipTip vipTipObj
    {
        get
        {
            if (_vipTipObj == null)
            {
                _vipTipObj = LoadTip<VipTip>("VipTip");
                _vipTipObj.Init(this);
            }
            return _vipTipObj;
        }
    }

    public void DisplayVipTip(bool _state)
    {
        vipTipObj.Show(_state);
    }

    VipUpgradeSuccessTip _vipUpgradeSuccessTipObj = null;
    VipUpgradeSuccessTip vipUpgradeSuccessTipObj
    {
        get
        {
            if (_vipUpgradeSuccessTipObj == null)
            {
                _vipUpgradeSuccessTipObj = RegistTip<VipUpgradeSuccessTip>("VipUpgradeSuccessTip");
                _vipUpgradeSuccessTipObj.Init(this);
            }
            return _vipUpgradeSuccessTipObj;
        }
    }

    VipDailyGetAwardTip _vipDailyGetAwardTipObj = null;
    VipDailyGetAwardTip vipDailyGetAwardTipObj
    {
        get
        {
            if (_vipDailyGetAwardTipObj == null)
            {
                _vipDailyGetAwardTipObj = RegistTip<VipDailyGetAwardTip>("VipDailyGetAwardTip");
                _vipDailyGetAwardTipObj.Init(this);
            }
            return _vipDailyGetAwardTipObj;
        }
    }

    /// <summary>
    /// Last buff type that got past the panel checks in ShowCurVipTipInfo; ShowVipUpgradeSuccess
    /// reuses it.
    /// </summary>
    VipBuffType curType = VipBuffType.CoinAddition;
    public void ShowCurVipTipInfo(VipBuffType _tType, bool isShowOthersAdv = true)
    {
        // With the default isShowOthersAdv = true, only the banner ad is shown and no VIP tip; a
        // caller must pass false to reach the tip.
        if (isShowOthersAdv)
        {
            Singleton<ADStrategy>.Instance.Invoke_ShowBanner();
            return;
        }
        if (VipSystemPanelLogic.m_pIns != null && VipSystemPanelLogic.m_pIns.m_bIsVipInfoPanel)
        {
            return;
        }
        //如果是在选关关界面，则不弹框
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL) {
            return;
        }
        //如果是在某关暂停界面，则不弹框
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.LEVELPAUSE_PANEL)
        {
            return;
        }

        // Stored before the tutorial check, so curType changes even when the tutorial then
        // suppresses the tip.
        curType = _tType;
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        int _curVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        // The level-1 info is passed whatever the current level is.
        Vip _curVipInfo = Singleton<VipRunningData>.Instance.GetVipInfo(1);

        // The current level must be one of the keys 0 to 3 in ViplevelTagMap for the icon lookup
        // to succeed.
        vipTipObj.ShowCurVipTipInfo(_tType, ViplevelTagMap[_curVipLevel], _curVipLevel, _curVipInfo);
    }

    /// <summary>
    /// Maps a VIP level to an icon sprite name; levels 2 and 3 share the same name.
    /// </summary>
    IDictionary<int, string> ViplevelTagMap = new Dictionary<int, string>() { { 0, "Icon_Gold Vip" }, { 1, "Icon_Platinum Vip" }, { 2, "Icon_Diamonds Vip" }, { 3, "Icon_Diamonds Vip" } };
    public void ShowVipUpgradeSuccess()
    {
        // Clearing the flag lets acceptVipAward grant a fresh daily award at the new level once
        // the upgrade panel closes.
        this.hasAcceptThisDayVipAward = false;
        // Looks up the icon for CurVipLevel - 1; for example, right after level 2 is reached it
        // shows the icon stored under key 1.
        vipUpgradeSuccessTipObj.ShowVipUpgradeSuccess(ViplevelTagMap[Singleton<VipRunningData>.Instance.CurVipLevel - 1]);
        // Called with the default flag, so this shows the banner ad rather than the VIP tip.
        ShowCurVipTipInfo(curType);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        vipUpgradeSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        // Closing the upgrade panel continues into acceptVipAward with GetAwardstate set to false.
        this.ShowDailyGetAwardPanel(false);
    }

    public void ShowDailyGetAwardPanel(bool _state = false)
    {
        // GetAwardstate on DailyLogLogic is set before acceptVipAward runs.
        Singleton<DailyLogLogic>.Instance.GetAwardstate = _state;
        this.acceptVipAward();
    }

    VipGoldEXAwardTip _vipGoldEXAwardTipObj = null;
    VipGoldEXAwardTip vipGoldEXAwardTipObj
    {
        get
        {
            if (_vipGoldEXAwardTipObj == null)
            {
                _vipGoldEXAwardTipObj = RegistTip<VipGoldEXAwardTip>("VipGoldEXAwardTip");
                _vipGoldEXAwardTipObj.Init(this);
            }
            return _vipGoldEXAwardTipObj;
        }
    }

    public void Invoke_CloseDailyGetAwardPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        Singleton<DailyLogLogic>.Instance.PopAddUpLogAward();
    }

    public void Invoke_ButtomVipTipBuy(Action _callback = null)
    {
        // At the maximum VIP level the button does nothing, not even the sound.
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            return;
        }
        else
        {
            this.buyVip(_callback);
            SoundController.m_pIns.PlaySoundByName("Button");

        }
    }

    private void buyVip(Action _callback)
    {
        // The PayType is chosen from the current level. Any level other than 0, 1 or 2 only logs
        // an error and buys nothing.
        switch (Singleton<VipRunningData>.Instance.CurVipLevel)
        {
            case 0: //0====1
                PayManager.m_pIns.callPluginPurchase(PayType.Item14,_callback);
                break;
            case 1: //1===2
                PayManager.m_pIns.callPluginPurchase(PayType.Item15,_callback);
                break;
            case 2: //2===3
                PayManager.m_pIns.callPluginPurchase(PayType.Item16,_callback);
                break;
            default:
                Debug.LogError("vip Upgrade Error!!!");
                break;
        }
    }
    #endregion


    RequestCacheAnim _requestCacheAnimObj = null;
    public RequestCacheAnim requestCacheAnimObj
    {
        get
        {
            if (_requestCacheAnimObj == null)
            {
                _requestCacheAnimObj = LoadTip<RequestCacheAnim>("RequestCacheAnim");
            }
            return _requestCacheAnimObj;
        }
    }

    /// <summary>
    /// Mirrors the last state passed to ShowRequestCacheAnim and is true before the first call.
    /// </summary>
    public bool IsCacheAnimShow = true;
    public bool IsCaching = true;
    public void ShowRequestCacheAnim(bool _state, bool _needMask = false)
    {
        IsCacheAnimShow = _state;
        requestCacheAnimObj.ShowRequestCacheAnim(_state, _needMask);
        // The button sound plays on every call, whether the animation is being shown or hidden.
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    RequestFailNewTip _requestFailNewTipObj = null;
    RequestFailNewTip requestFailNewTipObj
    {
        get
        {
            if (_requestFailNewTipObj == null)
            {
                _requestFailNewTipObj = RegistTip<RequestFailNewTip>("RequestFailNewTip");
                _requestFailNewTipObj.Init(this);
            }
            return _requestFailNewTipObj;
        }
    }

    /// <summary>
    /// Same tip type as requestFailNewTipObj but built from the Tip_FunnyRankNotOpen prefab and
    /// never passed to Init.
    /// </summary>
    RequestFailNewTip funnyFailNewTipObj
    {
        get
        {
            if (null == _funnyFailNewTipObj)
            {
                _funnyFailNewTipObj = RegistTip<RequestFailNewTip>("Tip_FunnyRankNotOpen");
            }
            return _funnyFailNewTipObj;
        }
    }

    public void ShowFunnyFailTip()
    {
        funnyFailNewTipObj.Show(true);
    }
    public void ShowRequestFail(string _str)
    {
        // The content is set before the tip is shown, so it opens with the new text.
        requestFailNewTipObj.SetContent(_str);
        requestFailNewTipObj.Show(true);
    }
    RequestFailNewTip _funnyFailNewTipObj = null;

    FailTip _requestFailEndlessTip = null;
    FailTip requestFailEndlessTip
    {
        get
        {
            if (_requestFailEndlessTip == null)
            {
                _requestFailEndlessTip = RegistTip<FailTip>("RequestFailEndlessTip");
                _requestFailEndlessTip.Init(this);
            }
            return _requestFailEndlessTip;
        }
    }

    public void ShowFailTip(string _tip, string _content, string _btn1Content, string _btn2Content, string _btn1Tip, string _btn2Tip, Action _btn1CallBack = null, Action _btn2CallBack = null, FullBoxWarningTip _fullBoxWarningTip = null)
    {
        // All texts and up to two button callbacks go to one shared FailTip, replacing whatever an
        // earlier call set.
        requestFailEndlessTip.InitContent(_tip, _content, _btn1Content, _btn2Content, _btn1Tip, _btn2Tip, _btn1CallBack, _btn2CallBack, _fullBoxWarningTip);
        requestFailEndlessTip.Show(true);
    }

    /// <summary>
    /// Assigned in the inspector; the mask methods below activate these objects directly.
    /// </summary>
    [SerializeField]
    GameObject blackLastRankMask = null;

    [SerializeField]
    GameObject blackLastFunnyRankMask = null;
    public void ShowBlackLastRankMask(bool _state)
    {
        blackLastRankMask.SetActive(_state);
    }
    public void ShowBlackLastFunnyRankMask(bool _state)
    {
        blackLastFunnyRankMask.SetActive(_state);
    }
    #region daily addlogin award
    //为了能每日获取登录返利
    bool hasAcceptThisDayVipAward = false;
    /// <summary>
    /// The date-change event is static, so the handler is removed on disable; otherwise a disabled
    /// or destroyed object would keep receiving it.
    /// </summary>
    void OnEnable()
    {
        ServerTimeManager.OnDateChangeEvent += this.onDateChangeGetDailyAwardEventHandler;
    }

    void OnDisable()
    {
        ServerTimeManager.OnDateChangeEvent -= this.onDateChangeGetDailyAwardEventHandler;
    }

    private void onDateChangeGetDailyAwardEventHandler(System.DateTime _newDate)
    {
        //每到0点时，重置登录返利标记==》每日登录返利一次
        this.hasAcceptThisDayVipAward = false;
        // Clearing the flag first makes acceptVipAward grant the new day's award instead of only
        // popping the add-up log award.
        this.acceptVipAward();
    }

    private void acceptVipAward()
    {
        // A player at VIP level 0 receives neither the suit nor the daily award.
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 0)
        {
            return;
        }

        #region 职业装处理
        ChipType _curSuitType;

        // The suit for the current tier sits at index CurVipLevel - 1; for example, level 1 reads
        // index 0.
        _curSuitType = Singleton<VipRunningData>.Instance.GetVipClothInfo(Singleton<VipRunningData>.Instance.CurVipLevel - 1);
        if (_curSuitType.IsCloth())
        {
            //divide the clothType into roleType and clothIndexType
            int roleType = GameLogicNew.RoleLogicNew.HeroType.GetRoleTypeByClothType(_curSuitType);
            CLOTH_INDEX_TYPE clothIndexType = Singleton<SuitManager>.Instance.GetClothIndexType(_curSuitType);
            // The suit is unlocked only if it is still locked. The model is re-skinned only when
            // the main panel is not current and the current hero matches, and the change is
            // wrapped in BeforeBillingSuit and AfterBillingSuit while a dash is running.
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(roleType, clothIndexType))
            {
                Singleton<SuitManager>.Instance.UnlockOneSuit(roleType, clothIndexType, false);
                //如果在英雄预览界面时，则刷新模型
                if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL && GameRunningData.m_pIns.CurHeroType == roleType)
                {
                    SwitchRoleTextureLogic.m_pIns.BeforeDash();
                    if (RoleControl.m_pIns.m_bDash)//如果加速中要注意倍速问题
                        SpeedManager.m_pIns.BeforeBillingSuit();
                    RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(clothIndexType, false, true);
                    RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
                    if (RoleControl.m_pIns.m_bDash)//如果加速中要注意倍速问题
                        SpeedManager.m_pIns.AfterBillingSuit();
                }
            }
        }
        #endregion

        // If the award was already granted today, only the add-up log award pops. Otherwise the
        // flag is set before granting, so a second call on the same day cannot grant twice.
        if (this.hasAcceptThisDayVipAward)
        {
            Singleton<DailyLogLogic>.Instance.PopAddUpLogAward();
            return;
        }

        hasAcceptThisDayVipAward = true;
        // Each entry of the award map is shown in the tip and then added through AcceptReward.
        IDictionary<ChipType, int> _awardMap = Singleton<VipManager>.Instance.GetVipAward(Singleton<VipRunningData>.Instance.GetVipInfo());

        vipDailyGetAwardTipObj.ShowVipAward(_awardMap);

        foreach (KeyValuePair<ChipType, int> _pair in _awardMap)
        {
            GameRunningData.m_pIns.AcceptReward(_pair);
        }
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }
    #endregion

    #region Hands PayManager(GoddessPackage、MrRightPackage、PlayboyPackage、Magic、Mars)
    /// <summary>
    /// Each Bind method shows its package tip and hands it the action for a successful payment. No
    /// hero-unlock check is made here, unlike the Show methods below.
    /// </summary>
    public void BindGoddesPackage(Action _callbaclWhenSuccessPay) {
        goddesPackageTipObj.Show(true, _callbaclWhenSuccessPay);
    }
    public void BindMrRightPackage(Action _callbaclWhenSuccessPay)
    {
        mrRightPackageTipObj.Show(true, _callbaclWhenSuccessPay);
    }
    public void BindKeNanPackageTip(Action _callbaclWhenSuccessPay)
    {
        KeNanPackageTipObj.Show(true, _callbaclWhenSuccessPay);
    }
    public void BindPlayboyPackageTip(Action _callbaclWhenSuccessPay)
    {
        playboyTipObj.Show(true, _callbaclWhenSuccessPay);
    }
    public void BindClownPackageTip(Action _callbaclWhenSuccessPay)
    {
        clownTipObj.Show(true, _callbaclWhenSuccessPay);
    }
    public void BindMagicPackage(Action _callbaclWhenSuccessPay) {
        magicTipObj.Show(true, _callbaclWhenSuccessPay);
    }
    public void BindMarsPackage(Action _callbaclWhenSuccessPay) {
        marsTipObj.Show(true, _callbaclWhenSuccessPay);
    }

    #region GoddessPackageTipObj

    GoddesPackageTip _goddesPackageTipObj = null;
    GoddesPackageTip goddesPackageTipObj {
        get {
            if (_goddesPackageTipObj == null) {
                _goddesPackageTipObj = RegistTip<GoddesPackageTip>("GoddesPackageTip");
            }
            return _goddesPackageTipObj;
        }
    }
    #endregion


    #region MrRightPackageTipObj

    MrRightPackageTip _mrRightPackageTipObj = null;
    MrRightPackageTip mrRightPackageTipObj
    {
        get
        {
            if (_mrRightPackageTipObj == null)
            {
                _mrRightPackageTipObj = RegistTip<MrRightPackageTip>("MrRightPackageTip");
            }
            return _mrRightPackageTipObj;
        }
    }
    #endregion

    #region KeNanPackageTipObj

    KeNanPackageTip _keNanPackageTipObj = null;
    public KeNanPackageTip KeNanPackageTipObj
    {
        get
        {
            if (_keNanPackageTipObj == null)
            {
                _keNanPackageTipObj = RegistTip<KeNanPackageTip>("KeNanPackageTip");
                _keNanPackageTipObj.Init(this);
                // Initialised and deactivated right after creation, so the first access never
                // leaves the tip visible; ShowKeNanPackage opens it explicitly.
                _keNanPackageTipObj.gameObject.SetActive(false);
            }
            return _keNanPackageTipObj;
        }
    }
    #endregion

    #region PlayboyTipObj

    PlayboyTip _playboyTipObj = null;
    PlayboyTip playboyTipObj
    {
        get
        {
            if (_playboyTipObj == null)
            {
                _playboyTipObj = RegistTip<PlayboyTip>("PlayboyTip");
            }
            return _playboyTipObj;
        }
    }
    #endregion

    #region ClownTipObj

    ClownTip _clownTipObj = null;
    ClownTip clownTipObj
    {
        get
        {
            if (_clownTipObj == null)
            {
                _clownTipObj = RegistTip<ClownTip>("ClownTip");
            }
            return _clownTipObj;
        }
    }
    #endregion

    #region MarsTipObj

    MarsTip _marsTipObj = null;
    MarsTip marsTipObj
    {
        get
        {
            if (_marsTipObj == null)
            {
                _marsTipObj = RegistTip<MarsTip>("MarsTip");
            }
            return _marsTipObj;
        }
    }
    #endregion

    #region MagicTipObj

    MagicTip _magicTipObj = null;
    MagicTip magicTipObj
    {
        get
        {
            if (_magicTipObj == null)
            {
                _magicTipObj = RegistTip<MagicTip>("MagicTip");
            }
            return _magicTipObj;
        }
    }
    #endregion

    #region KeNanPackageTipObj
    public bool ShowKeNanPackage(bool _autoPop = false)
    {
        // Returns whatever the tip's ShowPackage reports.
        return KeNanPackageTipObj.ShowPackage(_autoPop);
    }

    public void Invoke_CloseKeNanPackage()
    {
        // Hidden by deactivating its GameObject directly rather than through a Show method.
        KeNanPackageTipObj.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        if (IsShowPKIF == true)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
            {
                IsShowPKIF = false;
                PKEntrancePanelLogic.m_pIns.ShowPKProgress();
            }
        }
    }

    #endregion

    

    #region GoddessPackage、MrRightPackage、PlayboyPackage、Magic、Mars
    public void ShowGodGoddesPackage(bool _autoPop = false) {
        // Slots 0 to 3 pair a hero with a gift: TTMother with Magic, TTFather with Mars,
        // ZhuangZhuang with Playboy, and ShuaZi with Clown. A slot is eligible when its hero is
        // unlocked and its gift state is not X.
        showStateLst[0] = GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && !(Singleton<RoleGiftManager>.Instance.EnableMagicGift == GIFT_STATE_TYPE.X);
        showStateLst[1] = GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTFather].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && !(Singleton<RoleGiftManager>.Instance.EnableMarsGift == GIFT_STATE_TYPE.X);
        showStateLst[2] = GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && !(Singleton<RoleGiftManager>.Instance.EnablePlayboyGift == GIFT_STATE_TYPE.X);
        showStateLst[3] = GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ShuaZi].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && !(Singleton<RoleGiftManager>.Instance.EnableClownGift == GIFT_STATE_TYPE.X);
        int totalRate = 0;        
        // Sums popRate over the eligible slots; with all four eligible the total is 1+1+2+2 = 6. A
        // total of zero means no slot qualifies, and nothing is shown.
        totalRate += (showStateLst[0] ? popRate[0] : 0) + (showStateLst[1] ? popRate[1] : 0) + (showStateLst[2] ? popRate[2] : 0)+ (showStateLst[3] ? popRate[3] : 0);
        if (totalRate!=0)
        {//count
            int showResult = 0;
            // The int overload of Range excludes its maximum, so the draw falls in 0..totalRate-1
            // and always lands inside some eligible slot's share.
            int _randRate = UnityEngine.Random.Range(0, totalRate);
            int _tmpRate = 0;
            // Walks the cumulative weights of eligible slots only. With all four eligible the
            // bounds are 1, 2, 4 and 6, so a draw of 0 picks Magic, 1 picks Mars, 2-3 pick Playboy
            // and 4-5 pick Clown. With only slots 1 and 3 eligible the total is 3, so 0 picks Mars
            // and 1-2 pick Clown.
            for (int i = 0; i < popRate.Count; i++)
            {
                if (showStateLst[i])
                {
                    _tmpRate += popRate[i];
                    if (_randRate < _tmpRate)
                    {
                        showResult = i;
                        break;
                    }
                }
            }
            // The chosen Show method repeats its own unlock check and returns false if it fails;
            // that result is not used here.
            if (showResult==0)
            {
                this.ShowMagic(_autoPop);
            }
            else if (showResult==1)
            {
                this.ShowMars(_autoPop);
            }
            else if (showResult==2)
            {
                this.ShowPlayboy(_autoPop);
            }
            else
            {
                this.ShowClown(_autoPop);
            }

        }
    }

    /// <summary>
    /// Relative pop weights per slot. The loop indexes showStateLst by popRate.Count, so both lists
    /// must have the same length.
    /// </summary>
    private IList<int> popRate = new List<int>() { 1, 1,2,2 };
    /// <summary>
    /// Recomputed on every ShowGodGoddesPackage call and holds only the latest eligibility result.
    /// </summary>
    private IList<bool> showStateLst = new List<bool>() { false, false, false, false };
    #region  触发该礼包
    public bool ShowMrRightPackage(bool _autoPop = false) {
        // Checks the same hero as ShowMars and returns whether the tip was shown.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTFather].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            mrRightPackageTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    public void CloseMrRightPackage()
    {
        mrRightPackageTipObj.Show(false, false);
    }

    public bool ShowGoddesPackage(bool _autoPop = false) {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK) {
            goddesPackageTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    public void CloseGoddesPackage() {
        goddesPackageTipObj.Show(false, false);
    }

    public bool ShowPlayboy(bool _autoPop = false)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK) {
            playboyTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    public void ClosePlayboy() {
        playboyTipObj.Show(false, false);
        SoundController.m_pIns.PlaySoundByName("Button");

        if (IsShowPKIF == true)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
            {
                IsShowPKIF = false;
                PKEntrancePanelLogic.m_pIns.ShowPKProgress();
            }
        }
    }
    /// <summary>
    /// Pending request to show PK progress. No code in this class sets it to true; the role-unlock,
    /// KeNan and Playboy close handlers consume it only while the PK entrance panel is current.
    /// </summary>
    public bool IsShowPKIF = false;

    public bool ShowClown(bool _autoPop = false)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ShuaZi].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            clownTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    public void CloseClown()
    {
        clownTipObj.Show(false, false);
    }

    public bool ShowMars(bool _autoPop = false) {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTFather].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK) {
            marsTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    public void CloseMars() {
        marsTipObj.Show(false, false);
    }
    public bool ShowMagic(bool _autoPop = false)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            magicTipObj.Show(true, _autoPop);
            return true;
        }
        return false;
    }

    public void CloseMagic()
    {
        magicTipObj.Show(false, false);
    }
    #endregion

    #endregion





    #endregion

    #region 夏日礼包
    SummerPackageTip _summerPackageTipObj = null;
    SummerPackageTip summerPackageTipObj
    {
        get
        {
            if (_summerPackageTipObj == null)
            {
                _summerPackageTipObj = RegistTip<SummerPackageTip>("SummerPackageTip");
            }

            return _summerPackageTipObj;
        }
    }

    public void ShowSummerPackage()
    {
        summerPackageTipObj.Show(true);
    }
    public void CloseSummerPackage()
    {
        summerPackageTipObj.Show(false);
    }

    public void UpdatePackageNumber(string _numStr)
    {
        summerPackageTipObj.UpdatePackageNumber(_numStr);
    }

    int gameTimes4Summer = 0;
    public int GameTimes4Summer
    {
        get
        {
            return gameTimes4Summer;
        }
        set
        {
            // The counter wraps at 5: storing 5 or more resets it to 0 and clears
            // CharacterPanelLogic's HaveShowSummerPack. For example, incrementing from 4 stores 0,
            // not 5. Lower values, negatives included, are stored as given.
            if (value >= 5)
            {
                gameTimes4Summer = 0;
                CharacterPanelLogic.m_pIns.HaveShowSummerPack = false;
            }
            else
            {
                gameTimes4Summer = value;
            }
        }
    }
    #endregion


    #region 排行榜结束弹出框/新排行榜开启
    RankEndTip _rankEndTipObj = null;
    public RankEndTip RankEndTipObj
    {
        get
        {
            if (null == _rankEndTipObj)
            {
                // Built from the LastEndPop prefab, whose name differs from the type name.
                _rankEndTipObj = RegistTip<RankEndTip>("LastEndPop");
            }

            return _rankEndTipObj;
        }
    }

    NewRankOpenTip _newRankOpenTipObj = null;
    public NewRankOpenTip NewRankOpenTipObj
    {
        get
        {
            if (null == _newRankOpenTipObj)
            {
                _newRankOpenTipObj = RegistTip<NewRankOpenTip>("NewRankOpenTip");
            }

            return _newRankOpenTipObj;
        }
    }
    #endregion

    #region 金币兑换

    ExchangeCoinSuccessTip exchangeCoinSuccessTipObj = null;
    public ExchangeCoinSuccessTip ExchangeCoinSuccessTipObj
    {
        get
        {
            if (null == exchangeCoinSuccessTipObj)
            {
                exchangeCoinSuccessTipObj = RegistTip<ExchangeCoinSuccessTip>("ExchangeCoinSuccessTip");
                exchangeCoinSuccessTipObj.Init(this);
            }

            return exchangeCoinSuccessTipObj;
        }
    }

    //兑换成功
    public void ExchangeSuccess(GemCoinExchangeInfo _exchangeInfo)
    {
        //扣除钻石数量，同时刷新
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(_exchangeInfo.GemCount);
        //添加金币数量，同时刷新
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_exchangeInfo.CoinCount);

        // Gems are deducted before coins are added. The sufficiency check is made by the callers,
        // GemExchangeCoin and GemExchangeCoin4SuitAbout, not here.
        ExchangeCoinSuccessTipObj.ExchangeSuccess(_exchangeInfo.Index, _exchangeInfo.CoinCount);
		SoundController.m_pIns.PlaySoundByName("LevelUp");
        // Clearing this tells any reader of NeedExchangeCoin that the exchange is done.
        NeedExchangeCoin = false;
    }

    //获取兑换的数量进行处理
    public void GemExchangeCoin(GemCoinExchangeInfo _exchangeInfo)
    {
        // When gems are short, this only logs an error and leaves NeedExchangeCoin unchanged; when
        // there are enough, the exchange completes.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsGemEnough(_exchangeInfo.GemCount))//钻石购买
        {
            Debug.LogError("Currency Not Enough!!!,index:" + _exchangeInfo.Index);
            return;
        }
        else
        {
            ExchangeSuccess(_exchangeInfo);
            return;
        }
    }

    public void GemExchangeCoin4SuitAbout(GemCoinExchangeInfo _exchangeInfo)
    {
        // Identical to GemExchangeCoin except that the check uses IsGemEnoughNoPop.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsGemEnoughNoPop(_exchangeInfo.GemCount))//钻石购买
        {
            Debug.LogError("Currency Not Enough!!!,index:" + _exchangeInfo.Index);
            return;
        }
        else
        {
            ExchangeSuccess(_exchangeInfo);
            return;
        }
    }

    public void Invoke_CloseExchangeSuccessPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");

        // Resumes a pending suit purchase and clears its flag. A pending role exchange also
        // resumes, but its flag is left set here.
        if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }

        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
        }
    }
    #endregion

	#region IOS大礼包（checkpaybox）



    CheckPayBoxTip _checkPayBoxTip = null;
    CheckPayBoxTip checkPayBoxTipObj
    {
        get
        {
            if (null == _checkPayBoxTip)
            {
                _checkPayBoxTip = RegistTip<CheckPayBoxTip>("CheckPayBoxTip");
            }

            return _checkPayBoxTip;
        }
    }




    public void ShowCheckPayBoxPop(BOX_TYPE _type, int _levelProgress, PayBox _box)
    {
        checkPayBoxTipObj.Show(_type, _levelProgress, _box);
    }
        

    //自动购买大礼包
    public void AutioBuyPayBox()
    {
        // Called from Invoke_CloseSuccessBuy when ToBuyPayBox is set, and runs the pay-box tip's
        // own purchase handler.
        checkPayBoxTipObj.Invoke_PurchasePayBox();
        return;   
    }

	#endregion

    #region PK的炫耀皇冠提示三角
    public bool HideHighScoreShareTip()
    {
        // Checks the backing field so no tip is built just to be hidden; returns true only when a
        // visible tip was hidden.
        if (_highScoreShareTipObj != null && _highScoreShareTipObj.gameObject.activeSelf)
        {
            _highScoreShareTipObj.Hide();
            return true;
        }
        return false;
    }
    HighScoreShareTip _highScoreShareTipObj = null;
    public HighScoreShareTip HighScoreShareTipObj
    {
        get
        {
            if (null == _highScoreShareTipObj)
            {
                _highScoreShareTipObj = RegistTip<HighScoreShareTip>("HighScoreShareTip");
            }

            return _highScoreShareTipObj;
        }
    }
    #endregion


    #region 19关排名弹出
    RankAwardTip rankAwardTipObj = null;
    public RankAwardTip RankAwardTipObj {
        get {
            if (null == rankAwardTipObj) {
                rankAwardTipObj = RegistTip<RankAwardTip>("RankAwardTip");
            }
            return rankAwardTipObj;
        }
    }
    #endregion

    #region 购买今日特惠礼包

    SpecialOfferPackageTip _specialOfferPackageTipObj = null;
    public SpecialOfferPackageTip SpecialOfferPackageTipObj
    {
        get
        {
            if (null == _specialOfferPackageTipObj)
            {
                // Built from the SpecialOffer_Package prefab; ShowSpecialOfferPackage reaches it
                // through this property.
                _specialOfferPackageTipObj = RegistTip<SpecialOfferPackageTip>("SpecialOffer_Package");
            }
            return _specialOfferPackageTipObj;
        }
    } 
    #endregion

    #region 签到系统
    CommonExchangeAwardSuccessTip commonSuccessTip = null;
    public CommonExchangeAwardSuccessTip CommonSuccessTip
    {
        get
        {
            if (null == commonSuccessTip)
            {
                commonSuccessTip = RegistTip<CommonExchangeAwardSuccessTip>("CommonExchangeAwardSuccessTip");
            }

            return commonSuccessTip;
        }
    }

    CommonExchangeAwardFailTip commonFailTip = null;
    public CommonExchangeAwardFailTip CommonFailTip
    {
        get
        {
            if (null == commonFailTip)
            {
                commonFailTip = RegistTip<CommonExchangeAwardFailTip>("CommonExchangeAwardFailTip");
            }

            return commonFailTip;
        }
    }
    #endregion

    #region 观看广告弹出奖励

    ADAwardTip adAwardTipObj = null;
    public ADAwardTip ADAwardTipObj
    {
        get
        {
            if (null == adAwardTipObj)
            {
                adAwardTipObj = RegistTip<ADAwardTip>("ADAwardTip");
            }

            return adAwardTipObj;
        }
    }
    #endregion
}
