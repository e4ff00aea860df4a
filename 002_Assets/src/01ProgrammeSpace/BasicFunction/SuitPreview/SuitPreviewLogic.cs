/*
 * Drives the suit preview on the character screen. DressThisSuit updates the hero's suit record
 * and the character UI, and re-skins the running model only for an unlocked suit. It then calls
 * UpdateSuitAboutShow, which sets the unlock, condition and ad-unlock boxes and re-inits every
 * suit button. When the previewed suit is locked, its Cloth is cached in curClothInfo, and
 * Invoke_GoToGetCloth later reads that to route by the Cloth's IntoPanel. The ad-unlock path
 * stores the hero in HeroClothesIndex so Invoke_AdvUnlockAchieve knows which fourth-suit chip to
 * grant.
 */
using UnityEngine;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;
public class SuitPreviewLogic : MonoBehaviour {
    /// <summary>
    /// Set to this component in Awake and used as a static handle to it.
    /// </summary>
    public static SuitPreviewLogic m_pIns = null;

    public GameObject UnlockIconFaceBoxObj;
    public GameObject UnlockBoxObj;

    public GameObject SuitAccessConditionObj;
    public GameObject AdvUnlockObj;

    public UILabel AdvTimesAndMax;
    public UISprite AdvProgressBar;
    public GameObject AdvUnlockAchieveBtn;
    public UILabel SuitAccessConditionTxt;

    public UILabel SuitCandyPriceNum;
    public GameObject SuitAccessUseLantObj;
    public UILabel SuitAccessUseLantTxt;
    public UISprite CurrencyIcon;
    /// <summary>
    /// Cloth of the suit last shown as locked in preview, or the one passed to
    /// Invoke_FromFittingToGet. enterLevel and Invoke_GoToGetCloth read it, so it stays null until
    /// one of those paths has run.
    /// </summary>
    private Cloth curClothInfo;

    /// <summary>
    /// Holds a hero id, not a cloth index. CanAdvUnlockClothes writes it and
    /// Invoke_AdvUnlockAchieve reads it to pick the chip to grant.
    /// </summary>
    private int HeroClothesIndex;

    [SerializeField]
    private SuitButtonItem[] suitButtonItem;
   
    void Awake()
    {
        m_pIns = this;
    }
    LevelNotGoTip _levelNotGoTipObj;
    /// <summary>
    /// Registered with PopPackageLogic on first access, then cached and reused.
    /// </summary>
    private LevelNotGoTip levelNotGoTipObj
    {
        get
        {
            if (null == _levelNotGoTipObj)
            {
                _levelNotGoTipObj = PopPackageLogic.m_pIns.RegistTip<LevelNotGoTip>("LevelNotGoTip");
            }
            return _levelNotGoTipObj;
        }
    }

    /// <summary>
    /// Caches the Cloth for this hero and suit, then hides the lantern-use box and fills in the
    /// condition text and price. A GEM price gets the Store_Gem sprite; any other currency gets
    /// Store_Gold.
    /// </summary>
    private void updateSuitAccessCondition(int _hero = 1,CLOTH_INDEX_TYPE _index=CLOTH_INDEX_TYPE.FIRST)
    {
        Cloth suitAccessInfo = ClothInfo.Instance.GetClothInfo(_hero,_index);
        curClothInfo = suitAccessInfo;
        SuitAccessUseLantObj.SetActive(false);
        SuitAccessConditionTxt.SetText( suitAccessInfo.GetCondition);
        CurrencyIcon.SetSpriteDynamic(ATLAS_TYPE.NONE, suitAccessInfo.PriceType == CURRENCY_TYPE.GEM ? "Store_Gem" : "Store_Gold", false);
        SuitCandyPriceNum.SetText(suitAccessInfo.PriceValue);
    }

    /// <summary>
    /// 穿戴按钮
    /// </summary>
    /// <param name="_hero"></param>
    /// <param name="_index"></param>
    public void DressThisSuit(int _hero, CLOTH_INDEX_TYPE _index)
    {
        //在人物身上替换衣服
        CLOTH_INDEX_TYPE _suit = (CLOTH_INDEX_TYPE)(1 << (_index.GetSuitIndex() - 1));
        // The _suit value above turns GetSuitIndex value n into the single bit n-1 (for example,
        // index 3 gives 1 << 2 = 4) before it is passed to ChangeThisSuit. The hero's suit record
        // changes here whether or not the suit is unlocked.
        SuitManager.Instance.GetHeroSuitInfo(_hero).DressOneSuit(_index);
        //更新角色的皮肤控制UI
        CharacterManager.m_pIns.ChangeThisSuit(_hero, _suit);
        //更换当前玩家衣服
        if (SuitManager.Instance.SuitIsUnlock(_hero, _index))
        {
            // The running model is re-skinned only for an unlocked suit on a hero whose state is
            // not UNLOCK. Otherwise only the preview data and the UI change.
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
            {
                RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(_index, false, true);
                RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
            }
        }
        UpdateSuitAboutShow(_hero,_index);
    }


    /// <summary>
    /// Sets visibility in two passes. The first goes by hero: ZhuangZhuang shows the icon-face box
    /// where other heroes show UnlockBoxObj, each only when the hero state is UNLOCK. The second,
    /// for the suit the hero is previewing while it is locked, overrides the first by hiding both
    /// unlock boxes in favour of the condition box, so the order of the passes matters.
    /// </summary>
    public void UpdateSuitAboutShow(int _hero, CLOTH_INDEX_TYPE _index)
    {
        //更新是否应该显示购买解锁按钮
        if (_hero != RoleLogicNew.HeroType.ZhuangZhuang)
        {
            UnlockBoxObj.SetActive(GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK ? true : false);
            UnlockIconFaceBoxObj.SetActive(false);
            AdvUnlockObj.SetActive(false);
        }
        else
        {
            AdvUnlockObj.SetActive(false);
            UnlockBoxObj.SetActive(false);
            UnlockIconFaceBoxObj.SetActive(GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK?true:false);
        }

        //显示解锁条件
        if (SuitManager.Instance.PreviewSuit(_hero)==_index)
        {
            // For a locked preview the condition box is shown first, and CanAdvUnlockClothes may
            // then swap it for the ad-unlock box.
            if (!SuitManager.Instance.SuitIsUnlock(_hero, _index))
            {
                UnlockBoxObj.SetActive(false);
                UnlockIconFaceBoxObj.SetActive(false);
                SuitAccessConditionObj.SetActive(true);
                AdvUnlockObj.SetActive(false);
                updateSuitAccessCondition(_hero,_index);
                CanAdvUnlockClothes(_hero, _index);
            }else
                SuitAccessConditionObj.SetActive(false);
        }
        else
        {
            SuitAccessConditionObj.SetActive(false);
        }
        // The button refresh runs on every path, including when neither unlock box applies.
        UpdateSuitButton();
    }


    /// <summary>
    /// 第四套服装检查是否可以广告解锁
    /// </summary>
    private void CanAdvUnlockClothes(int _hero, CLOTH_INDEX_TYPE _index)
    {
        // Stored even when no branch below matches, so Invoke_AdvUnlockAchieve uses the hero from
        // the most recent locked preview.
        HeroClothesIndex = _hero;
        // Only fourth suits have an ad route, and each hero needs a different count of successful
        // video ads: TTFather 50, TTMother 100, ZhuangZhuang 150, ShuaZi 200. Any other hero or
        // suit leaves the boxes as UpdateSuitAboutShow set them.
        if (_hero == RoleLogicNew.HeroType.TTFather && _index == CLOTH_INDEX_TYPE.FOURTH)
        {
            refeshAdvUnlockDisplay(50);           
        }
        else if(_hero == RoleLogicNew.HeroType.TTMother && _index == CLOTH_INDEX_TYPE.FOURTH)
        {
            refeshAdvUnlockDisplay(100);
        }
        else if (_hero == RoleLogicNew.HeroType.ZhuangZhuang && _index == CLOTH_INDEX_TYPE.FOURTH)
        {
            refeshAdvUnlockDisplay(150);         
        }
        else if (_hero == RoleLogicNew.HeroType.ShuaZi && _index == CLOTH_INDEX_TYPE.FOURTH)
        {
            refeshAdvUnlockDisplay(200);
        }
    }


    /// <summary>
    /// 刷新广告解锁界面
    /// </summary>
    /// <param name="advTimeMax"></param>
    private void refeshAdvUnlockDisplay(int advTimeMax)
    {
        // When isVideoRevive is false, the plain condition box is shown instead, and the counter
        // and bar are left as they were.
        if (ADStrategy.Instance.isVideoRevive())
        {
            SuitAccessConditionObj.SetActive(false);
            AdvUnlockObj.SetActive(true);
        }
        else
        {
            SuitAccessConditionObj.SetActive(true);
            AdvUnlockObj.SetActive(false);
            return;
        }
        // The count is capped at the max for the bar and the claim button only; the label shows
        // the raw total. For example, 130 against 100 shows "130 / 100", enables the button and
        // sets the width to 100*100/100 = 100. By contrast, 30 against 150 gives 3000/150 = 20.
        int curTimes = PGIAPManager.sharedInstance.AllVideoAdvSuccessTime;
        if (curTimes >= advTimeMax)
        {
            AdvUnlockAchieveBtn.SetActive(true);
            curTimes = advTimeMax;
        }
        else
        {
            AdvUnlockAchieveBtn.SetActive(false);
        }
        AdvTimesAndMax.text = (PGIAPManager.sharedInstance.AllVideoAdvSuccessTime) + " / " + advTimeMax;
        AdvProgressBar.width = 100 * curTimes / advTimeMax;
    }

    /// <summary>
    /// 点击广告解锁完成
    /// </summary>
    public void Invoke_AdvUnlockAchieve()
    {
        // Grants one chip of the stored hero's fourth-suit type and hides the ad box. A
        // HeroClothesIndex matching none of the four heroes grants nothing.
        if (HeroClothesIndex == RoleLogicNew.HeroType.TTFather)
        {
            GameRunningData.m_pIns.AcceptReward(ChipType.BHFatherCloth_S, 1); //八皇造型
            AdvUnlockObj.SetActive(false);
        }          
        else if (HeroClothesIndex == RoleLogicNew.HeroType.TTMother)
        {
            GameRunningData.m_pIns.AcceptReward(ChipType.MotherCloth_S, 1);
            AdvUnlockObj.SetActive(false);
        }  
        else if (HeroClothesIndex == RoleLogicNew.HeroType.ZhuangZhuang)
        {
            GameRunningData.m_pIns.AcceptReward(ChipType.SuagrCloth_S, 1);
            AdvUnlockObj.SetActive(false);
        }
        else if (HeroClothesIndex == RoleLogicNew.HeroType.ShuaZi)
        {
            GameRunningData.m_pIns.AcceptReward(ChipType.XiaoMingCloth_S, 1);
            AdvUnlockObj.SetActive(false);
        }
    }


    /// <summary>
    /// 更新服装按键显示状态（刷新显示）
    /// </summary>
    public void UpdateSuitButton()
    {
        // Calls Init on each serialized suit button in array order.
        for (int i = 0;i<this.suitButtonItem.Length;i++)
        {         
            suitButtonItem[i].Init();
        }
    }

    /// <summary>
    /// 自动预览，每次购买碎片回到角色界面
    /// </summary>
    /// <param name="_type"></param>
    public void AutomaticPreview(CLOTH_INDEX_TYPE _type)
    {
        // The button array index is GetSuitIndex minus 2, so suit index 2 maps to element 0. This
        // means the type passed in needs a suit index of at least 2.
        suitButtonItem[(_type.GetSuitIndex() - 2)].Invoke_ClickSuitBtn();
    }

    /// <summary>
    /// Sets up the level named by curClothInfo.LevelID in GameRunningData, the road config and the
    /// finish logic. It takes the first road type from that level's box-content info, then opens
    /// the level-info panel.
    /// </summary>
    void enterLevel()
    {
        int lvla = curClothInfo.LevelID;
        GameRunningData.m_pIns.InitLevelInfo(lvla);
        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(lvla);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance.GetLevelInfo(lvla).InitSceneType;
        UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
    }

    /// <summary>
    /// Lets the fitting screen supply the Cloth directly instead of relying on an earlier preview,
    /// then routes as Invoke_GoToGetCloth does.
    /// </summary>
    public void Invoke_FromFittingToGet(Cloth _cloth, PANEL_NAME _panelName = PANEL_NAME.CHARACTER_PANEL)
    {
        curClothInfo = _cloth;
        Invoke_GoToGetCloth(_panelName);
    }

    /// <summary>
    /// Routes the player to where the cached cloth is obtained, branching on its IntoPanel: level
    /// choice, PK lottery, lantern shop, VIP or character panel. An IntoPanel matching none of
    /// these only hides the NPC.
    /// </summary>
    public void Invoke_GoToGetCloth(PANEL_NAME _panelName = PANEL_NAME.CHARACTER_PANEL)
    {
        PKLogic.m_pIns.HideNpc();

        if (curClothInfo.IntoPanel == PANEL_NAME.CHOICELEVEL_PANEL)
        {
            int _level = curClothInfo.LevelID;
            // A negative LevelID stops here before any panel changes.
            if(_level < 0) { return; }
       
            // Automatic map positioning is turned off before FixMapPos(_level) places the map on
            // the cloth's level.
            GameRunningData.m_pIns.AutoFixMapPos = false;
            UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            LevelChoicePanelLogic.m_pIns.FixMapPos(_level);
        }
        else if (curClothInfo.IntoPanel == PANEL_NAME.PKLOTTERY_PANEL)
        {
            // An inactive PK activity shows an error. An unregistered user is sent to
            // registration, titled for PK entry with a random name filled in. Otherwise the
            // lottery panel opens.
            if (!PKActivityManager.Instance.IsActive())
            {
                PopPackageLogic.m_pIns.ShowRequestFail("PK活动暂未开启，请稍后再试！");
                return;
            }
            if (!UserAccount.Instance.IsRegisted)
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
                RegistPanel.m_pIns.InitTitle("加入PK赛", PANEL_NAME.PKENTERANCEPANEL);
                RegistPanel.m_pIns.Invoke_RndUserName();
                return;
            }
            else
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.PKLOTTERY_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
                GameRunningData.m_pIns.RegistPKLottery();
                PKLotteryPanel.m_pIns.PlayLotterySound();
                // TicketType 2 selects Au and 0 selects Cu; 1 and any other value select Ag.
                if(curClothInfo.TicketType == 1)
                {
                    PKLotteryPanel.m_pIns.Invoke_SwitchAgLottery();
                }
                else if(curClothInfo.TicketType == 2)
                {
                    PKLotteryPanel.m_pIns.Invoke_SwitchAuLottery();
                }
                else if(curClothInfo.TicketType == 0)
                {
                    PKLotteryPanel.m_pIns.Invoke_SwitchCuLottery();
                }
                else
                {
                    PKLotteryPanel.m_pIns.Invoke_SwitchAgLottery();
                }               
                return;
            }
        }
        else if (curClothInfo.IntoPanel == PANEL_NAME.LANTERNSHOPPANEL)
        {
            CharacterPanelLogic.m_pIns.Invoke_EnterLanternShop();
        }
        else if (curClothInfo.IntoPanel == PANEL_NAME.VIPSYSTEM_PANEL)
        {
            CharacterPanelLogic.m_pIns.Invoke_EnterVipSystemPanel();
        }
        else if (curClothInfo.IntoPanel == PANEL_NAME.CHARACTER_PANEL)
        {
            // For each fourth-suit chip: if its hero's state is not UNLOCK, the buy popup for that
            // hero's fourth suit opens; otherwise a hero-specific popup is shown with false. Any
            // other ClothType does nothing here.
            if (curClothInfo.ClothType == ChipType.BHFatherCloth_S)
            {
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.TTFather].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
                {
                    SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(RoleLogicNew.HeroType.TTFather, CLOTH_INDEX_TYPE.FOURTH);
                }
                else
                {
                    PopPackageLogic.m_pIns.ShowMars(false);
                }
            }
            else if (curClothInfo.ClothType == ChipType.MotherCloth_S)
            {             
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
                {
                    SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(RoleLogicNew.HeroType.TTMother, CLOTH_INDEX_TYPE.FOURTH);
                }
                else
                {
                    PopPackageLogic.m_pIns.ShowMagic(false);
                }
            }
            else if (curClothInfo.ClothType == ChipType.SuagrCloth_S)
            {            
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
                {
                    SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(RoleLogicNew.HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.FOURTH);
                }
                else
                {
                    PopPackageLogic.m_pIns.ShowPlayboy(false);
                }
            }
            else if (curClothInfo.ClothType == ChipType.XiaoMingCloth_S)
            {      
                if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.ShuaZi].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
                {
                    SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(RoleLogicNew.HeroType.ShuaZi, CLOTH_INDEX_TYPE.FOURTH);
                }
                else
                {
                    PopPackageLogic.m_pIns.ShowClown(false);
                }
            }
        }
    }
}
