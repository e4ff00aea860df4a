/*
 * Drives the pre-run panel where the player toggles start items, sees the active food effect and
 * currency totals, and launches a run. Invoke_StartGame rechecks the version, loads the lantern
 * count and starts the QinZi logic. It then maps level mode back to the last mode and prepares PK
 * or non-PK road state. Finally it resets sound and camera, starts the game UI and switches to the
 * main panel. While enabled, the panel listens to its three item buttons and keeps the selected
 * item types in itemUseStateLst to drive the description label; disabling it unsubscribes and
 * closes the banner ad.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item begin panel logic.
/// </summary>
public class ItemBeginPanelLogic : BaseWin
{
	public static ItemBeginPanelLogic m_pIns = null;
    
	void Awake()
	{
		// m_pIns stays null until Awake runs and then refers to the most recently awoken instance.
		m_pIns = this;
	}

    #region game start method
    public void Invoke_StartGameAdv()
    {
        Invoke_StartGame();
    }

    /// <summary>
	/// This method will be called when you click the start game button
	/// </summary>
	public void Invoke_StartGame()
	{
        //检查版本
        ServerControl.m_pIns.ReCheckVersion();

        //init Running Lantern Nums
        Singleton<LanternLogic>.Instance.curRuningLanternNums = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap
                                                                    [StudyItemType.LANTERN].ItemCount;

        QinZiLogic.m_pIns.QinZiGameStart();
        // Only when launched from this panel: level mode is swapped back to whatever LastGameMode
        // holds, and the first road is forced to snow.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.ITEMBEGIN_PANEL)
        {
            if (Singleton<GameModeControl>.Instance.CurGameMode == GAME_MODE.LEVEL_MODE)
            {
                Singleton<GameModeControl>.Instance.CurGameMode = Singleton<GameModeControl>.Instance.LastGameMode;
                SceneBuilder.m_pIns.FirstRoadType = RoadShapeType.ROAD_SNOW;
            }
        }
        // PK setup runs road distance and road change count before the role's PK set and start,
        // then pairs the rival's HeroSuitManager, found by tag, with the one on the player's
        // current model.
        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            PKEntrancePanelLogic.m_pIns.PKSet();
            PKRunningLogic.m_pIns.SetRoadDistance();
            PKRunningLogic.m_pIns.SetRoadNum2Change();
            RoleControl.m_pIns.PKGameSet();
            RoleControl.m_pIns.PKGameStart();

            Singleton<GameRunningInfo>.Instance.InitPKClothIndex(GameObject.FindGameObjectWithTag(CommonStr.Instance.RivalStr).GetComponent<HeroSuitManager>(),
                RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>());
        }
        else
        {
            // Outside PK the road change count is restored, and the progress bar, which may not
            // exist in the scene, is reset for non-PK play.
            PKRunningLogic.m_pIns.RestoreRoadNum2Change();
            if(PKProgressbar.m_pIns != null)
            PKProgressbar.m_pIns.NonePKInit();
        }

        SoundPlayerController.m_pIns.FadeSoundByType(string.Empty);
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns._invoke_StartGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);

        CharacterManager.m_pIns.HideAll();
        MainPanelLogic.m_pIns.InitShow();
        SoundController.m_pIns.PlaySoundByName("Button", false);
	}
    #endregion

    public void InitShow()
    {
        // Each Init resets its button's UseThisItem to false, which fires OnItemUseState and so
        // removes that type from itemUseStateLst while the panel is subscribed.
        IBMoreHPInShop.Init();
        IBDashInShop.Init();
        IBPlaneInShop.Init();
    }

    #region item 
    public BeginItemInShop IBMoreHPInShop;
    public BeginItemInShop IBDashInShop;
    public BeginItemInShop IBPlaneInShop;

    public UILabel FoodName;
    public UILabel FoodDes;
    public UISprite FoodIcon;
    public GameObject ShowEff;
    public GameObject HideEff;

    [SerializeField]
    private UILabel itemDesc;

    void OnEnable()
    {
        // Clearing first drops selections left from the previous time the panel was shown; the
        // food detail is refreshed on every enable.
        itemUseStateLst.Clear();
        IBMoreHPInShop.OnItemUseState += onUseItemStateChange;
        IBDashInShop.OnItemUseState += onUseItemStateChange;
        IBPlaneInShop.OnItemUseState += onUseItemStateChange;

        showFoodDetail();
    }

    void OnDisable()
    {
        // Unsubscribing mirrors OnEnable; without it each re-enable would add another handler to
        // every button.
        IBMoreHPInShop.OnItemUseState -= onUseItemStateChange;
        IBDashInShop.OnItemUseState -= onUseItemStateChange;
        IBPlaneInShop.OnItemUseState -= onUseItemStateChange;

        Singleton<ADStrategy>.Instance.closeBannerAdv();
    }

    void showFoodDetail()
    {
        CookDelicious _cd = Singleton<NRoleFoodEffMgr>.Instance.CurFoodEffect;
        ShowEff.SetActive(_cd != null);
        HideEff.SetActive(_cd == null);
        if(_cd != null)
        {
            FoodName.SetText(EnumTool.GetDesc(_cd.Menu));
            FoodIcon.spriteName = _cd.Menu.ToString();
            FoodDes.SetText(CKCommon.GetEffectDes(_cd));
        }
    }

    public void Inovke_GoKitchen()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
        // The kitchen is brought in with this panel pushed, then this object is deactivated, which
        // runs OnDisable and closes the banner ad; in PK mode the NPC is also reset.
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);

        PopPackageLogic.m_pIns.DisplayVipTip(false);

        this.gameObject.SetActive(false);
        
        if (Singleton<GameModeControl>.Instance.CurGameMode == GAME_MODE.PK_MODE)
        {           
            PKLogic.m_pIns.NPCReset(false);
        }         
    }

    /// <summary>
    /// Item types currently selected, in selection order; Add appends even if the type is already
    /// present, and Remove drops only the first match.
    /// </summary>
    IList<int> itemUseStateLst = new List<int>();

    #endregion



    /// <summary>
    /// item逻辑改变状态控制
    /// </summary>
    /// <param name="_curType"></param>
    /// <param name="_state"></param>
    private void onUseItemStateChange(int _curType,bool _state)
    {
        if(_state)
        {
            itemUseStateLst.Add(_curType);                        
        }
        else
        {
            itemUseStateLst.Remove(_curType);
        }

        // The label describes the last entry: selecting HP then Dash shows Dash's text,
        // deselecting Dash falls back to HP's, and an empty list restores the generic tap-to-use
        // hint.
        if(itemUseStateLst.Count > 0)
        {
            itemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(itemUseStateLst[itemUseStateLst.Count-1]));
        }
        else
        {
            itemDesc.SetText("点击图标使用道具");
        }
    }

    [SerializeField]
    private GameObject goldObj;
    [SerializeField]
    private GameObject candyObj;


    #region currency
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;

    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // Both dictionary lookups throw if GOLD or GEM is missing, and each call adds a further
        // pair of change handlers that are never removed.
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) =>
            {
                TotalCoinsTxt.SetText(_currencyValue);
            };
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }

    /// <summary>
    /// InitPanel加+号购买金币
    /// </summary>
    public void Invoke_AddCoin()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow ();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem (OptionItem.Gold);
    }

    /// <summary>
    /// InitPanel加+号购买钻石
    /// </summary>
	public void Invoke_AddCandy()
	{
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow ();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
	}

    #endregion

    #region ItemBegin Click Item Invoke Method

    public void Invoke_BringLastPanelIn() {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_PrewarAnswer()
    {
        MagicBoxManager.m_pIns.Invoke_RandomMB();
    }
    #endregion
}
