/*
 * Drives the lantern exchange shop window: tabbed pages for suits, gifts and a physical-item
 * exchange, plus the lantern balance and the pop-up tips. OnEnable opens the suits tab, hides
 * suits already unlocked and one-time gifts already taken, and picks which tab row to show from
 * the EntityInfoManager flags. Update then checks those flags every frame and switches rows when
 * the activity starts, ends or is announced. Showing the entity tab fetches data from the server
 * first. Tips are created lazily through PopPackageLogic and reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LanternShopPanelLogic : BaseWin
{
    public UILabel lanternNumText;

    [SerializeField]
    private UISprite BG;

    [SerializeField]
    private GameObject refreshRoot;

    /// <summary>
    /// Last seen activity flags; Update compares them with EntityInfoManager each frame, so the tab
    /// row is rebuilt only when a flag changes.
    /// </summary>
    private bool lastStateCur;
    private bool lastStateNext;

    public GameObject[] OptionItems;
    public UISprite[] OptionCards;
    public GameObject[] OptionNamesLabel;
    public GameObject[] OptionNamesPic;

    private IList<NGUIButton> _cachedOptionCardBtn;
    /// <summary>
    /// Built once on first use from OptionCards, so later changes to the array are not picked up;
    /// an entry is null where a card has no NGUIButton.
    /// </summary>
    private IList<NGUIButton> cachedOptionCardBtn
    {
        get
        {
            if (null == _cachedOptionCardBtn)
            {
                _cachedOptionCardBtn = new List<NGUIButton>();

                for (int i = 0; i < OptionCards.Length; ++i)
                {
                    _cachedOptionCardBtn.Add(OptionCards[i].gameObject.GetComponent<NGUIButton>());
                }
            }
            return _cachedOptionCardBtn;
        }
    }

    private IList<UIScrollView> _cachedOptionItemSV;
    /// <summary>
    /// Same lazy cache for OptionItems; an entry is null when the item has no UIScrollView, which
    /// ShowOneOptionItem checks for.
    /// </summary>
    private IList<UIScrollView> cachedOptionItemSV
    {
        get
        {
            if (null == _cachedOptionItemSV)
            {
                _cachedOptionItemSV = new List<UIScrollView>();

                for (int i = 0; i < OptionItems.Length; ++i)
                {
                    _cachedOptionItemSV.Add(OptionItems[i].gameObject.GetComponent<UIScrollView>());
                }
            }
            return _cachedOptionItemSV;
        }
    }

    public SuitItemInLanternShop[] SuitItemInLanternShop;

    [SerializeField]
    private UIGrid clothesGrid;

    public GameObject NewSuitIsMakeObj;

    public GiftInLanternShop[] GiftItemInLanternShop;

    [SerializeField]
    private UIGrid giftGrid;

    private ExchangeAwardFailTip _exchangeFailTipObj;

    private ExchangeAwardSuccessTip _exchangeAwardSuccessTipObj;

    private void Awake()
    {
        for (int i = 0; i < SuitItemInLanternShop.Length; ++i)
        {
            SuitItemInLanternShop[i].InitSuitShow(this, Singleton<LanternLogic>.Instance, i);
        }

        for (int j = 0; j < GiftItemInLanternShop.Length; ++j)
        {
            GiftItemInLanternShop[j].InitGiftShow(this, j);
        }

        // When the panel's slide-in tween finishes, the pop-up layer refreshes the area under
        // refreshRoot.
        EventDelegate.Set(GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
        });
    }
    private void OnEnable()
    {
        // Opening always starts on the suits tab; OnEnable does not fetch entity data even when it
        // shows the entity row below.
        Invoke_NewClothes();
        RefreshLanternNum();
        ClothesExchangeStateInit();
        GiftsExchangeStateInit();

        lastStateCur = Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop && Singleton<EntityInfoManager>.Instance.IsInEntityActivity;
        lastStateNext = Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop && Singleton<EntityInfoManager>.Instance.IsNext7Activity;

        // Only one of the two rows is visible; OptionArr[1] shows while an entity exchange is
        // running or upcoming. The label gets the ending countdown text while the activity runs
        // and the opening countdown text when it is upcoming.
        bool isEntityActive = lastStateCur || lastStateNext;
        OptionArr[0].SetActive(!isEntityActive);
        OptionArr[1].SetActive(isEntityActive);
        entityDateTxt.SetText(lastStateCur ? "距离兑换结束还有" : "距离兑换开启还有");
    }

    /// <summary>
    /// Three transitions are checked in order: the running activity ended (move to the upcoming row
    /// if one is scheduled, else back to the suits tab), an activity started, and an upcoming
    /// activity was newly announced. Each switch calls Invoke_ShowEntity, which sends a server
    /// request, so the flags keep that from happening every frame.
    /// </summary>
    private void Update()
    {
        // 状态为个人实体活动，但是现在活动结束了
        if (lastStateCur && !Singleton<EntityInfoManager>.Instance.IsInEntityActivity)
        {
            lastStateCur = false;

            // Example: the current activity ends while IsNext7Activity is true; the entity row
            // stays and the label changes to the opening countdown text.
            if (Singleton<EntityInfoManager>.Instance.IsNext7Activity && Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop)
            {
                OptionArr[0].SetActive(false);
                OptionArr[1].SetActive(true);

                Invoke_ShowEntity();
                entityDateTxt.SetText("距离兑换开启还有");
            }
            else
            {
                OptionArr[0].SetActive(true);
                OptionArr[1].SetActive(false);
                ShowOneOptionItem(LanTernOptionItems.NewClothes);
            }
        }
        // 状态为灯笼活动，但是需要开启实体活动
        else if (!lastStateCur && Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop && Singleton<EntityInfoManager>.Instance.IsInEntityActivity)
        {
            lastStateCur = true;

            OptionArr[0].SetActive(false);
            OptionArr[1].SetActive(true);

            Invoke_ShowEntity();
            entityDateTxt.SetText("距离兑换结束还有");
        }
        else if (!lastStateCur && !lastStateNext && Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop && Singleton<EntityInfoManager>.Instance.IsNext7Activity)
        {
            // Reached only when neither flag was set. Update never clears lastStateNext, so this
            // branch runs at most once until OnEnable recomputes the flags.
            lastStateNext = true;

            OptionArr[0].SetActive(false);
            OptionArr[1].SetActive(true);

            Invoke_ShowEntity();
            entityDateTxt.SetText("距离兑换开启还有");
        }

        // 活动倒计时线
        entityTxt.SetText(Singleton<EntityInfoManager>.Instance.GetEntityTimeLeftStr(ActivityLogic.m_pIns.CurServerTime));
    }

    public void Invoke_NewClothes()
    {
        ShowOneOptionItem(LanTernOptionItems.NewClothes);
    }

    public void Invoke_SpringFestivalGift()
    {
        ShowOneOptionItem(LanTernOptionItems.Gift);
    }

    /// <summary>
    /// Resets every tab to the unchecked look, then checks the tab whose enum value matches its
    /// index. LanTernOptionItems values must therefore match positions in OptionItems, OptionCards,
    /// OptionNamesPic and OptionNamesLabel. Those arrays need at least as many entries as
    /// OptionItems.
    /// </summary>
    public void ShowOneOptionItem(LanTernOptionItems _option)
    {
        for (int i = 0; i < OptionItems.Length; ++i)
        {
            OptionItems[i].SetActive(false);
            OptionNamesPic[i].SetActive(false);
            OptionNamesLabel[i].SetActive(true);
            OptionCards[i].spriteName = "Btn_uncheck";
            cachedOptionCardBtn[i].normalSprite = "Btn_uncheck";
            // Unchecked cards sit at depth -1 and the checked card at 1, so the checked card draws
            // over its neighbours.
            OptionCards[i].depth = -1;

            // 下面为增加的位于banner内部的选项卡
            if (option2Cards.Length > i)
            {
                // The inner tab row may have fewer cards than OptionItems, which is why the length
                // is checked. Unchecked cards are 132 wide with a 24-point label at y 20; the
                // checked card is 188 wide with a 28-point label at y 15.
                option2Cards[i].width = 132;
                option2NamesLabel[i].transform.localPosition = new Vector3(0, 20);
                option2NamesLabel[i].fontSize = 24;
                option2Cards[i].depth = 0;
                option2Cards[i].spriteName = "Btn_uncheck";
                cachedOption2CardBtn[i].normalSprite = "Btn_uncheck";
            }
        }

        int index = (int)_option;

        OptionItems[index].SetActive(true);
        OptionNamesPic[index].SetActive(true);
        OptionNamesLabel[index].SetActive(false);
        OptionCards[index].spriteName = "Btn_check";
        OptionCards[index].depth = 1;
        cachedOptionCardBtn[index].normalSprite = "Btn_check";

        if (null != cachedOptionItemSV[index])
        {
            // Scrolls the newly shown page back to the top; pages without a UIScrollView are
            // skipped.
            cachedOptionItemSV[index].verticalScrollBar.value = 0.0f;
        }

        // 下面为增加的位于banner内部的选项卡
        if (option2Cards.Length > index)
        {
            option2Cards[index].width = 188;
            option2NamesLabel[index].transform.localPosition = new Vector3(0, 15);
            option2NamesLabel[index].fontSize = 28;
            option2Cards[index].depth = 1;
            option2Cards[index].spriteName = "Btn_check";
            cachedOption2CardBtn[index].normalSprite = "Btn_check";
        }

        // The click sound plays on every call, including the automatic tab changes from OnEnable
        // and Update.
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// Hides the suit slot of each suit already unlocked, matching shop list entries to
    /// SuitItemInLanternShop by position, so the list must not be longer than the array. Slots are
    /// only hidden here, never shown again.
    /// </summary>
    public void ClothesExchangeStateInit()
    {
        int buyOutNumber = 0;
        var theClothesLst = Singleton<LanternShopInfo>.Instance.GetLanternShopClothLst();
        for (int i = 0; i < theClothesLst.Count; ++i)
        {
            if (Singleton<SuitManager>.Instance.SuitIsUnlock(theClothesLst[i].GiftContent1))
            {
                SuitItemInLanternShop[i].gameObject.SetActive(false);
                buyOutNumber++;
            }
        }

        clothesGrid.repositionNow = true;
        // Example: with three suit slots and all three suits unlocked, buyOutNumber is 3 and the
        // all-owned notice appears; with two unlocked it stays hidden.
        NewSuitIsMakeObj.SetActive(buyOutNumber == SuitItemInLanternShop.Length);
    }

    private ExchangeAwardFailTip exchangeFailTipObj
    {
        get
        {
            if (null == _exchangeFailTipObj)
            {
                // Registered on first use through PopPackageLogic and kept for later calls.
                _exchangeFailTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardFailTip>("ExchangeFailTip");
            }

            return _exchangeFailTipObj;
        }
    }

    public void ShowExPanel(string _desc = "")
    {
        exchangeFailTipObj.ShowExPanel(_desc);
    }

    private ExchangeAwardSuccessTip exchangeAwardSuccessTipObj
    {
        get
        {
            if (null == _exchangeAwardSuccessTipObj)
            {
                _exchangeAwardSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardSuccessTip>("ExchangeAwardSuccessTip");
                // Links the tip back to this panel once, right after registration.
                _exchangeAwardSuccessTipObj.Init(this);
            }

            return _exchangeAwardSuccessTipObj;
        }
    }

    public void Bind(IDictionary<ChipType, int> _awardMap)
    {
        exchangeAwardSuccessTipObj.Bind(_awardMap);
    }

    /// <summary>
    /// Reading either property creates that tip if it does not exist yet, so closing can register a
    /// tip that was never shown.
    /// </summary>
    public void Invoke_CloseExPanel()
    {
        exchangeFailTipObj.Close();
        exchangeAwardSuccessTipObj.Close();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// For each index in ExOneTimesGift, hides that gift slot when the local int stored under the
    /// fixed key "Gifts5" equals 1. With the default list {4}, only slot 4 can be hidden.
    /// </summary>
    public void GiftsExchangeStateInit()
    {
        for (int i = 0; i < Singleton<LanternLogic>.Instance.ExOneTimesGift.Count; ++i)
        {
            string _exchangeKey = "Gifts5";
            if (LocalInfoLogic.m_pIns.GetInt(_exchangeKey, 0) == 1)
            {
                GiftItemInLanternShop[Singleton<LanternLogic>.Instance.ExOneTimesGift[i]].gameObject.SetActive(false);
            }
        }

        giftGrid.repositionNow = true;
    }

    public void RefreshLanternNum()
    {
        // Updates the exchange count on the character panel before this panel's own label.
        CharacterPanelLogic.m_pIns.RefeshExChangeNum();

        // The balance is read from the persistent collection map under StudyItemType.LANTERN.
        lanternNumText.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }

    public void Invoke_GetLantern()
    {
        Singleton<WebView>.Instance.OpenUrl(Singleton<LanternLogic>.Instance.LanternActivityUrl);
    }

    /// <summary>
    /// Suits whose role type is below 6 use ADD2_ATLAS and all others use ADD1_ATLAS. Example: role
    /// type 5 gives ADD2 and role type 6 gives ADD1.
    /// </summary>
    public void SetAtlas(ref UISprite _sprite, ChipType _type)
    {
        if (Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(_type) < 6)
        {
            _sprite.SetAtlas(ATLAS_TYPE.ADD2_ATLAS);
        }
        else
        {
            _sprite.SetAtlas(ATLAS_TYPE.ADD1_ATLAS);
        }
    }

    public void Invoke_ShowEntity()
    {
        // Shows the request animation; both the success and the failure callback hide it again.
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);

        Singleton<ServerLogic>.Instance.GetEntityInfo(getEntitySuccess, getEntityFail);
    }
    /// <summary>
    /// The entity tab is shown before the response is parsed. Only the text between the first and
    /// second '|' is read as JSON: for "a|{...}" that is "{...}". A response without '|' throws.
    /// </summary>
    private void getEntitySuccess(string _param)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false);
        ShowOneOptionItem(LanTernOptionItems.Entity);

        Debug.LogError("getEntitySuccess\t\t" + _param);

        JsonData jData = JsonMapper.ToObject(_param.Split('|')[1]);

        RefreshEntityInfo(jData);
    }


    [SerializeField]
    private EntityInLanternShop[] EntityInLanternShopArr;
    /// <summary>
    /// Reloads EntityDetailInfoManager, then fills slots in order until it returns null for an
    /// index; later slots keep their old content. Example: with 4 slots and 2 entries, only slots 0
    /// and 1 are refreshed.
    /// </summary>
    public void RefreshEntityInfo(JsonData _data)
    {
        Singleton<EntityDetailInfoManager>.Instance.Init(_data);

        for (int i = 0; i < EntityInLanternShopArr.Length; ++i)
        {
            EntityDetailData _curItem = Singleton<EntityDetailInfoManager>.Instance.GetEntityInfo(i);

            if (_curItem == null)
            {
                break;
            }

            EntityInLanternShopArr[i].InitShow(this, _curItem);
        }
    }

    private void getEntityFail(string _param)
    {
        // Hides the request animation and shows a network-failure message; the current tab stays
        // as it was.
        Debug.LogError("getEntityFail\t\t" + _param);

        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false);
        PopPackageLogic.m_pIns.ShowRequestFail("网络请求失败，请稍后重试！");
    }

    [SerializeField]
    private UISprite[] option2Cards;

    [SerializeField]
    private UILabel[] option2NamesLabel;

    [SerializeField]
    private GameObject[] option2NamesPic;
    private IList<NGUIButton> _cachedOption2CardBtn;
    /// <summary>
    /// Lazy cache of the option2Cards buttons, built the same way as cachedOptionCardBtn.
    /// </summary>
    private IList<NGUIButton> cachedOption2CardBtn
    {
        get
        {
            if (null == _cachedOption2CardBtn)
            {
                _cachedOption2CardBtn = new List<NGUIButton>();

                for (int i = 0; i < option2Cards.Length; ++i)
                {
                    _cachedOption2CardBtn.Add(option2Cards[i].gameObject.GetComponent<NGUIButton>());
                }
            }
            return _cachedOption2CardBtn;
        }
    }

    [SerializeField]
    private GameObject[] OptionArr;

    [SerializeField]
    private UILabel entityDateTxt;

    /// <summary>
    /// Countdown text, refreshed every frame from the server time.
    /// </summary>
    [SerializeField]
    private UILabel entityTxt;

    private ExchangeEntitySuccessTip _exchangeEntitySuccessTipObj;
    private ExchangeEntitySuccessTip exchangeEntitySuccessTipObj
    {
        get
        {
            if (null == _exchangeEntitySuccessTipObj)
            {
                _exchangeEntitySuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeEntitySuccessTip>("ExchangeEntitySuccessTip");
                // Links the tip back to this panel once, before its first use.
                _exchangeEntitySuccessTipObj.InitCurPanel(this);
            }
            return _exchangeEntitySuccessTipObj;
        }
    }
    public void ShowExchangeEntitySuccessTip(ChipType _entityType)
    {
        exchangeEntitySuccessTipObj.InitShow(_entityType);
    }

    private IMail _curMailLogic;
    /// <summary>
    /// Mail logic created on first use and reused after that.
    /// </summary>
    private IMail curMailLogic
    {
        get
        {
            if (_curMailLogic == null)
            {
                _curMailLogic = new EnterMailLogic();
            }
            return _curMailLogic;
        }
    }
    public void Invoke_GotoMail()
    {
        curMailLogic.EnterMail(true, PANEL_NAME.LANTERNSHOPPANEL);
    }

    /// <summary>
    /// This panel is pushed after the rule panel is brought in, so the rule panel's return can
    /// bring it back. RefreshShow goes through LanternShopRuleLogic.m_pIns, which that class's
    /// Awake sets.
    /// </summary>
    public void Invoke_OpenRule()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.LANTERNSHOPRULE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.LANTERNSHOPPANEL);
        LanternShopRuleLogic.m_pIns.RefreshShow();
    }
        
}
