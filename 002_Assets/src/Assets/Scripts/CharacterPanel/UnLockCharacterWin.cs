/*
 * Drives the role-unlock popup. OnEnter works out what a locked role costs, fills the fragment and
 * price labels, and then does one of three things: it shows a confirm layout when the balance
 * covers the cost, shows a purchase or gem-to-coin exchange prompt when it does not, or spends at
 * once when a purchase is pending and the balance now suffices. Invoke_IAPBuy and
 * Invoke_LockRoleByCurrency act on the fields OnEnter leaves behind, so OnEnter must run first.
 */
using GameLogicNew;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnLockCharacterWin : BaseWin
{

    private static UnLockCharacterWin _pInstance = null;

    /// <summary>
    /// Both role indices start at -1, meaning no role is chosen. OnEnter indexes ChipTypeNameMap by
    /// role type and StudyItemTypeNameMap by the role's chip item type. A role without an entry in
    /// these five throws KeyNotFoundException there.
    /// </summary>
    public UnLockCharacterWin()
    {
        this.curBuyRoleIndex = -1;
        this.gameBuyRoleIndex = -1;

        var chipNMap = new Dictionary<int, string>();
        chipNMap.Add(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, "Fragment_Mianhuatang");
        chipNMap.Add(GameLogicNew.RoleLogicNew.HeroType.XiaoMei, "Fragment_Meixian");
        chipNMap.Add(GameLogicNew.RoleLogicNew.HeroType.TTFather, "Fragment_Dad");
        chipNMap.Add(GameLogicNew.RoleLogicNew.HeroType.TTMother, "Fragment_Mum");
        chipNMap.Add(GameLogicNew.RoleLogicNew.HeroType.ShuaZi, "Fragment_Xiaoming");

        this.ChipTypeNameMap = chipNMap;

        var studyItemTypeN = new Dictionary<StudyItemType, string>();
        studyItemTypeN.Add(StudyItemType.SugarChip, "壮壮");
        studyItemTypeN.Add(StudyItemType.MeiXianChip, "小美");
        studyItemTypeN.Add(StudyItemType.FatherChip, "图图爸爸");
        studyItemTypeN.Add(StudyItemType.MotherChip, "图图妈妈");
        studyItemTypeN.Add(StudyItemType.XiaoMingChip, "刷子");

        this.StudyItemTypeNameMap = studyItemTypeN;
    }

    /// <summary>
    /// When no instance is registered, this loads the "Pop_Handnew" panel. It relies on that
    /// panel's Awake to set the backing field before the field is returned.
    /// </summary>
    public static UnLockCharacterWin m_pInstance
    {
        get
        {
            if (_pInstance == null)
            {
                UILogic.m_pIns.LoadPanel("Pop_Handnew");
            }
            return _pInstance;
        }
        private set
        {
            _pInstance = value;
        }
    }

    public GameObject IAPDecaPar;
    public GameObject BuyBtn;
    public GameObject ComfirmBtn;

    public GameObject GemSpr;
    public GameObject GoldSpr;

    public UILabel TipInfoLabel;
    public UILabel BuyPriceLabel;
    public UISprite RoleIconSprite;

    //购买角色还需花费的数值
    public UILabel BuyRoleNameLabel;
    //当前角色碎片余额
    public UILabel CurRoleChipNumLabel;
    //当前角色碎片所需
    public UILabel NeedRoleChipNumLabel;


    public UILabel UnlockCostLabel;
    public TweenScale PopTween;

    /// <summary>
    /// Currency of the unlock cost, taken from the last pair OnEnter reads. It picks the gem or
    /// gold icon and the purchase path that follows.
    /// </summary>
    public CURRENCY_TYPE cType;

    private int m_nNeedCurrency;
    private string m_sCurrencyType;
    private int m_nCostNum;
    private float m_fCostPrice;
    private string m_curBuyRoleName;

    private int m_CurRoleChipNum;
    private int m_NeedChipNum;

    private int m_nCurBuyIAPIndex;

    public int curBuyRoleIndex;
    /// <summary>
    /// Set true once OnEnter has taken the purchase path, and also by Invoke_IAPBuy. While it is
    /// true, OnEnter skips the confirm layout even when the balance is enough.
    /// </summary>
    public bool buyRoleIAP;

    public bool gameBuyRole;
    public int gameBuyRoleIndex;

    /// <summary>
    /// Used in the gold path: true when the gems owned cover the exchange, so Invoke_IAPBuy
    /// exchanges directly instead of buying gems.
    /// </summary>
    private bool enoughToEx;
    /// <summary>
    /// False for a gem cost and true for a gold cost; it selects the branch in Invoke_IAPBuy.
    /// </summary>
    private bool needExchange;
    //标记玩家顶掉钻石购买换成金币，当成功时，走购买流程
    public bool BuyCandyExchangRole;

    public IDictionary<int, string> ChipTypeNameMap;
    public IDictionary<StudyItemType, string> StudyItemTypeNameMap;

    int tNeedCurrency;

    private void Awake()
    {
        m_pInstance = this;
    }

    /// <summary>
    /// InitPos shows the buy button and hides confirm. The purchase panel and both icons are then
    /// hidden again so OnEnter can turn on only the one that applies. The scale tween is rewound so
    /// it replays from the start on each open.
    /// </summary>
    private void someInit()
    {
        InitPos();
        gameBuyRole = false;
        gameBuyRoleIndex = -1;
        base.gameObject.SetActive(true);

        PopTween.ResetToBeginning();
        PopTween.PlayForward();

        //设置弹出底面板的位置表现
        base.gameObject.GetComponent<TweenPosition>().PlayForward();

        SoundController.m_pIns.PlaySoundByName("Button", false);

        IAPDecaPar.SetActive(false);
        GemSpr.SetActive(false);
        GoldSpr.SetActive(false);
    }

    public void OnEnter(int _roleType)
    {
        // ZhuangZhuang is handed to PopPackageLogic and leaves every field of this window
        // untouched.
        if (_roleType == GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang)
        {
            //如果是最开始的漫画糖解锁，则不进入到解锁判断流程
            PopPackageLogic.m_pIns.ShowPlayboy(false);
            return;
        }

        this.curBuyRoleIndex = _roleType;

        SuitCharacterPanel.m_pInstance.SwitchRole(_roleType);

        someInit();

        CurrencyTypeValuePair[] _needCurrencys = GameRunningData.m_pIns.ComputeUnlockNeed(_roleType);

        // Only the last pair survives this loop. With an empty array, cType and m_nNeedCurrency
        // keep the values from the previous call.
        for (int i = 0; i < _needCurrencys.Length; i++)
        {
            cType = _needCurrencys[i].CurrencyType;
            m_nNeedCurrency = (int)_needCurrencys[i].CurrencyValue;
        }

        if (cType.Equals(CURRENCY_TYPE.GEM))
        {
            GemSpr.SetActive(true);
        }
        else
        {
            GoldSpr.SetActive(true);
        }
        ExMethod.SetText(UnlockCostLabel, (object)m_nNeedCurrency);

        //解锁角色虚拟币不够，缺多少虚拟币
        Int _needCurrencyTemp = (Int)m_nNeedCurrency -
            GameRunningData.m_pIns.CurrencyInfoMap[cType].CurrencyValue;
        // The shortfall is cost minus balance: 300 gold needed with 120 owned gives 180. It is
        // negative when the balance already covers the cost.
        int _needCurrencyCountTemp = (int)_needCurrencyTemp;

        //显示解锁新角色的碎片图标及说明
        StudyItemType _chipType = RolePropertyManager.m_pIns.GetRoleConfig(_roleType).RoleChip;
        m_curBuyRoleName = StudyItemTypeNameMap[_chipType];

        RoleIconSprite.spriteName = ChipTypeNameMap[_roleType];
        m_CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_chipType].ItemCount;
        m_NeedChipNum = RolePropertyManager.m_pIns.GetRoleConfig(_roleType).ChipCountNeed;

        ExMethod.SetText(CurRoleChipNumLabel, (object)m_CurRoleChipNum);
        ExMethod.SetText(NeedRoleChipNumLabel, (object)("/" + m_NeedChipNum));

        // Needing 30 fragments while holding 12 gives 18. The value is not clamped, so holding
        // more than needed gives a negative count.
        int leftChipCount = m_NeedChipNum - m_CurRoleChipNum;

        ExMethod.SetText(BuyRoleNameLabel, (object)("还需" + leftChipCount + "个碎片才能解锁" + m_curBuyRoleName));

        int _curOwnCurrency = (int)GameRunningData.m_pIns.CurrencyInfoMap[cType].CurrencyValue;

        // The confirm layout appears only when no purchase is pending and the balance covers the
        // cost; nothing is spent here in that case.
        if (!buyRoleIAP
            && _curOwnCurrency >= m_nNeedCurrency)
        {
            this.canLockRolePos();
        }
        else
        {
            // For a gem cost, a pack is sized for the shortfall. Its gem count, price and pay type
            // are kept for the labels below and for Invoke_IAPBuy.
            if (cType.Equals(CURRENCY_TYPE.GEM))
            {
                needExchange = false;
                m_sCurrencyType = "宝石";
                SuitPayStru _sPayStru =
                Singleton<GameRunningInfo>.Instance.ComputeSuitPayStruInfo(_needCurrencyCountTemp);
                m_nCostNum = _sPayStru.CouldGetCandy;
                m_fCostPrice = _sPayStru.NeedMoney;
                m_nCurBuyIAPIndex = _sPayStru.PayTypeNum;
            }
            else
            {
                // For a gold cost, this finds how many gems convert into the missing coins, then
                // how many of those gems the player still lacks.
                needExchange = true;
                GemCoinExchangeInfo _tmpExInfo = Singleton<GameRunningInfo>.Instance.ComputeGemCoinExchangeInfo(_needCurrencyCountTemp);
                int _needGemCount = _tmpExInfo.GemCount;
                int _needCoinCount = _tmpExInfo.CoinCount;

                int _needGemCountTemp = (int)((Int)_needGemCount -
                    GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

                // With enough gems, the tip offers a plain exchange with no price. Otherwise a
                // pack covering the gem shortfall is priced and its pay type is stored.
                if (ExMethod.IsGemEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, _needGemCount))
                {
                    ExMethod.SetText(this.TipInfoLabel, "金币不足，使用" + _needGemCount + "宝石兑换" + _needCoinCount + "金币");
                    ExMethod.SetText(this.BuyPriceLabel, string.Empty);
                    enoughToEx = true;
                }
                else
                {
                    int price = 0;
                    int gem = 0;
                    var _suitPayStru = Singleton<GameRunningInfo>.Instance.ComputeSuitPayStruInfo(_needGemCountTemp);
                    price = _suitPayStru.NeedMoney;
                    m_nCurBuyIAPIndex = _suitPayStru.PayTypeNum;
                    gem = _suitPayStru.CouldGetCandy;
                    ExMethod.SetText(this.TipInfoLabel, "金币不足，是否购买" + gem + "宝石，并兑换" + _needCoinCount + "金币");
                    ExMethod.SetText(this.BuyPriceLabel, "仅需￥" + price);
                    enoughToEx = false;
                    Singleton<CollectManager>.Instance.GemNeedShow(gem);

                }
            }
            this.buyRoleIAP = true;

            if (_needCurrencys == null)
            {
                return;
            }

            //虚拟币不够的情况下
            if (!ExMethod.IsCurrencyEnoughForDT(
            GameRunningData.m_pIns.CurrencyInfoMap, _needCurrencys))
            {
                // Still short, so the purchase panel is shown. The gem case rewrites the tip and
                // formats the price with two decimals, so 6 becomes "6.00". The gold case keeps
                // the exchange text set above.
                this.IAPDecaPar.SetActive(true);
                if (cType.Equals(CURRENCY_TYPE.GEM))
                {
                    ExMethod.SetText(
                        this.TipInfoLabel, m_sCurrencyType + "不足,是否购买"
                        + m_nCostNum + m_sCurrencyType + "?");
                    ExMethod.SetText(this.BuyPriceLabel, "仅需￥" + m_fCostPrice.ToString("f2"));
                    Singleton<CollectManager>.Instance.GemNeedShow(m_nCostNum);
                }
            }
            else //虚拟币足够的情况下
            {

                // The balance now covers the cost, so the window closes, the cost is deducted and
                // the hero is activated. Outside the character panel, gameBuyRole and
                // gameBuyRoleIndex record the unlock.
                this.gameObject.SetActive(false);
                ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _needCurrencys);

                if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
                {
                    GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                    GameRunningData.m_pIns.ActiveHero(_roleType);
                    PopPackageLogic.m_pIns.HandRoleSucesss(_roleType, CLOTH_INDEX_TYPE.FIRST);
                }
                else
                {
                    GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                    PopPackageLogic.m_pIns.HandRoleSucesss(_roleType, CLOTH_INDEX_TYPE.FIRST);
                    gameBuyRole = true;
                    gameBuyRoleIndex = _roleType;
                }

                if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
                {
                    MainPanelLogic.m_pIns.RefreshLockBtn();
                }
            }
        }
    }

    /// <summary>
    /// Acts on needExchange, enoughToEx and m_nCurBuyIAPIndex as the last OnEnter left them.
    /// </summary>
    public void Invoke_IAPBuy()
    {
        if (!needExchange)
        {
            this.buyRoleIAP = true;

            PayManager.m_pIns.callPluginPurchase((PayType)this.m_nCurBuyIAPIndex);
        }
        else
        {
            // Buy2ExchangeRole is set in both gold cases. When gems must be bought first,
            // BuyCandyExchangRole is also set so the role exchange can follow the purchase.
            if (enoughToEx)
            {
                SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = true;
                PopPackageLogic.m_pIns.Invoke_GemExCoin();
            }
            else
            {
                //标记解锁角色跳转到顶掉到购买界面时购买结束后，兑换角色
                SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = true;
                this.BuyCandyExchangRole = true;

                PopPackageLogic.m_pIns.GetMoreCoinCandyYES((PayType)this.m_nCurBuyIAPIndex);
            }
        }

        base.gameObject.SetActive(false);

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// Clearing buyRoleIAP lets the next OnEnter show the confirm layout again.
    /// </summary>
    public void OnExit()
    {
        this.buyRoleIAP = false;
        base.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    private void InitPos()
    {
        IAPDecaPar.SetActive(true);
        BuyBtn.SetActive(true);
        ComfirmBtn.SetActive(false);
    }

    private void canLockRolePos()
    {
        IAPDecaPar.SetActive(false);
        BuyBtn.SetActive(false);
        ComfirmBtn.SetActive(true);
    }

    /// <summary>
    /// The cost is recomputed from curBuyRoleIndex rather than read from OnEnter's fields.
    /// curBuyRoleIndex must have been set by OnEnter first, or -1 is looked up as a role.
    /// </summary>
    public void Invoke_LockRoleByCurrency()
    {
        base.gameObject.SetActive(false);
        CurrencyTypeValuePair[] _needCurrencys = GameRunningData.m_pIns.ComputeUnlockNeed(this.curBuyRoleIndex);
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _needCurrencys);
        GameRunningData.m_pIns.LoadedHeroInfoMap[this.curBuyRoleIndex].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        PopPackageLogic.m_pIns.HandRoleSucesss(this.curBuyRoleIndex, CLOTH_INDEX_TYPE.FIRST);

        for (int i = 0; i < _needCurrencys.Length; i++)
        {
            tNeedCurrency = (int)_needCurrencys[i].CurrencyValue;
        }
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            MainPanelLogic.m_pIns.RefreshLockBtn();
        }
        else
        {
            GameRunningData.m_pIns.ActiveHero(this.curBuyRoleIndex);
        }
    }
}
