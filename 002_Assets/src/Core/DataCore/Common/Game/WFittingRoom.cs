/*
 * Runs the outfit fitting window for the shown hero. It lists that role's cloths in a grid, marks
 * the dressed one, and shows details of the current cloth. Awake wires the named widgets through
 * InitData, creates two grid items, mirrors the gem and gold counts, and re-runs RefreshWindow on
 * every suit unlock. RefreshWindow caches the role's HeroSuitManager and passes the dressed cloth,
 * or null for the FIRST index, to onClothChanged, which rebuilds the grid and the info panel.
 * Choosing an item dresses or undresses it, and switching role refreshes the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
public class WFittingRoom : BaseWin
{
    public UI_Con _conShowInfo;

    public UI_Ico _icoClothLevel;
    public UI_Ico _icoCloth;
    public UI_Ico _icoGem;
    public UI_Label _lblGemNum;
    public UI_Label _lblGoldNum;

    public UI_Label _lblDefault;
    public UI_Label _lblClothName;
    public UI_Label _lblClothFrom;
    public UI_Label _lblPrice;
    public UI_Label _lblCurState;
    public UI_Label _lblEffect;

    public UI_Btn _btnGem;
    public UI_Btn _btnGold;
    public UI_Btn _btnBack;
    public UI_Btn _btnNext;
    public UI_Btn _btnLast;
    public UI_Btn _btnGoToGet;
    public UI_Btn _btnBuy;

    public UI_Grid _griCloths;
    public GameObject ClothPrefab;


    /// <summary>
    /// Pooled grid items reused on each refresh. The pool only grows; items past the current role's
    /// cloth count are hidden.
    /// </summary>
    private List<UI_Item> ls_Items;
    /// <summary>
    /// Set by RefreshWindow and read by bindItemInfo and OnClick_ChooseCloth, so RefreshWindow must
    /// run before either of them.
    /// </summary>
    private HeroSuitManager curSuitManager;


    /// <summary>
    /// The cloth last passed to onClothChanged. It is null while the FIRST (default) index is
    /// dressed.
    /// </summary>
    private Cloth curUsingCloth;
    private void Awake()
    {
        // InitData fills the widget fields and the grid prefab, so it must run before the grid and
        // labels are touched below.
        InitData();

        // Starts with two items. onClothChanged adds more when a role has more cloths than that.
        ls_Items = _griCloths.AddChild<UI_Item>(2);
        BindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);

        // Any suit unlock re-runs RefreshWindow, so the lock markers and state text follow the new
        // unlock.
        Singleton<SuitManager>.Instance.onUnlockOneSuitSuccess += RefreshWindow;
    }

    public void InitData()
    {
        NWindow window = new NWindow(transform);
        _conShowInfo = window.dic_Obj["_conShowInfo"];

        _icoClothLevel = window.dic_Icon["_icoClothLevel"];
        _icoCloth = window.dic_Icon["_icoCloth"];
        _icoGem = window.dic_Icon["_icoGem"];

        _lblGemNum = window.dic_Label["_lblGemNum"];
        _lblGoldNum = window.dic_Label["_lblGoldNum"];
        _lblDefault = window.dic_Label["_lblDefault"];
        _lblClothName = window.dic_Label["_lblClothName"];
        _lblClothFrom = window.dic_Label["_lblClothFrom"];
        _lblPrice = window.dic_Label["_lblPrice"];
        _lblCurState = window.dic_Label["_lblCurState"];
        _lblEffect = window.dic_Label["_lblEffect"];

        _btnGem = window.dic_Button["_btnGem"];
        _btnGem.OnClick += this.OnClick_btnGem;
        _btnGold = window.dic_Button["_btnGold"];
        _btnGold.OnClick += this.OnClick_btnGold;

        _btnBack = window.dic_Button["_btnBack"];
        _btnBack.OnClick += this.OnClick_btnBack;
        _btnNext = window.dic_Button["_btnNext"];
        _btnNext.OnClick += this.OnClick_btnNext;
        _btnLast = window.dic_Button["_btnLast"];
        _btnLast.OnClick += this.OnClick_btnLast;
        _btnGoToGet = window.dic_Button["_btnGoToGet"];
        _btnGoToGet.OnClick += this.OnClick_btnGoToGet;
        _btnBuy = window.dic_Button["_btnBuy"];
        _btnBuy.OnClick += this.OnClick_btnBuy;

        _griCloths = window.dic_Grid["_griCloths"];
        // The prefab is set here, before the AddChild call in Awake and any later growth in
        // onClothChanged.
        _griCloths._prefab = ClothPrefab;

    }

    private void OnEnable()
    {
        // Each time the window is enabled, it refreshes first and then shows the hero model,
        // dresses the previewed suit and plays that role's entry sound.
        RefreshWindow();
        CharacterManager.m_pIns.ShowCurHeroModel(CharacterPanelLogic.m_pIns.PreSeeRoleType, false);

        SuitPreviewLogic.m_pIns.DressThisSuit(CharacterPanelLogic.m_pIns.PreSeeRoleType, Singleton<SuitManager>.Instance.PreviewSuit(CharacterPanelLogic.m_pIns.PreSeeRoleType));
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.RoleSoundData(CharacterPanelLogic.m_pIns.PreSeeRoleType).EnterClothPanel, false);
    }

    public void RefreshWindow()
    {
        // HeroSuitLst is indexed from zero, while the role type starts at one. For example, role
        // type 1 reads element 0.
        curSuitManager = CharacterManager.m_pIns.HeroSuitLst[CharacterManager.m_pIns.CurShowRoleType - 1];

        refreshButton(CharacterManager.m_pIns.CurShowRoleType);
        // FIRST means no cloth is chosen. onClothChanged then gets null and shows the default
        // outfit.
        if (curSuitManager.CurClothIndexType != CLOTH_INDEX_TYPE.FIRST)
        {
            Cloth cloth = Singleton<ClothInfo>.Instance.GetClothInfo(CharacterManager.m_pIns.CurShowRoleType, curSuitManager.CurClothIndexType);
            onClothChanged(cloth);
        }
        else
        {
            onClothChanged(null);
        }
    }
    /// <summary>
    /// 绑定本局流程的数值显示
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        _lblGemNum.Text = _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue.ToString();
        // The label is set once now and then kept current by this handler on every later change.
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += _currencyValue =>
        {
            _lblGemNum.Text = _currencyValue.ToString();
        };
        _lblGoldNum.Text = _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue.ToString();
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += _currencyValue =>
        {
            _lblGoldNum.Text = _currencyValue.ToString();
        };
    }

    void bindItemInfo(UI_Item it)
    {
        NWindow window = it._window;
        UI_Ico _icoDressing = window.dic_Icon["_icoDressing"];
        UI_Ico _icoCloth = window.dic_Icon["_icoCloth"];
        UI_Btn _btnChooseCloth = window.dic_Button["_btnChooseCloth"];
        // Removing the handler before adding it keeps exactly one handler, even though the same
        // item is rebound on every refresh.
        _btnChooseCloth.OnClick -= OnClick_ChooseCloth;
        _btnChooseCloth.OnClick += OnClick_ChooseCloth;
        Cloth cloth = it._data as Cloth;
        _btnChooseCloth._data = cloth;

        // The sprite name is built from the role name and suit index. For example, RoleTypeName
        // "A" and SuitIndex 3 give "SuitA_3".
        _icoCloth.SetIcon("Suit" + cloth.RoleTypeName + "_" + cloth.SuitIndex);

        _icoCloth.Snap(new Vector2(100, 100), 0.8f);
        UISpriteData spData = _icoCloth._sp.GetAtlasSprite();
        // The item is shown only when the atlas has a sprite by that name, so a cloth without art
        // stays hidden.
        it.Active = (spData != null);
        bool dressing = (curSuitManager.CurClothIndexType.GetSuitIndex() == cloth.SuitIndex);

        // The dressed cloth always gets the cancel marker, because clicking it again undresses it.
        // Other cloths get the on marker if unlocked and the try marker if locked.
        if (CKCommon.IsUnlock(cloth))
        {
            _icoDressing.SetIcon(dressing ? "Character_LabelCancel" : "Icon_On");
        }
        else
        {
            _icoDressing.SetIcon(dressing ? "Character_LabelCancel" : "Icon_Try");
        }
    }
    private void onClothChanged(Cloth _cloth)
    {
        curUsingCloth = _cloth;
        List<Cloth> clothLst = Singleton<ClothInfo>.Instance.GetClothByRole(CharacterManager.m_pIns.CurShowRoleType);
        // Grows the pool by the shortfall. For example, 2 items and 5 cloths add 3 new items.
        if (ls_Items.Count < clothLst.Count)
        {
            ls_Items.AddRange(_griCloths.AddChild<UI_Item>(clothLst.Count - ls_Items.Count));
        }
        for (int i = 0; i < clothLst.Count; i++)
        {
            // _data must be set before bindItemInfo, which reads the cloth from it.
            ls_Items[i]._num = clothLst[i].SuitIndex;
            ls_Items[i]._data = clothLst[i];
            bindItemInfo(ls_Items[i]);
        }
        // Hides items left over from a role that had more cloths.
        for (int i = clothLst.Count; i < ls_Items.Count; i++)
        {
            ls_Items[i].Active = false;
        }

        _conShowInfo.Active = !(_cloth == null);
        // Stays true when the cloth is null, so the default outfit always takes the unlocked
        // branch below.
        bool _clothIsUnlock = true;
        _lblDefault.Active = !_conShowInfo.Active;
        if (_cloth != null)
        {
            _clothIsUnlock = Singleton<SuitManager>.Instance.SuitIsUnlock(_cloth.ClothType);
			_lblClothName.Text = _cloth.ClothName;
            _lblClothFrom.Text = _cloth.GetCondition;

            _icoGem.SetIcon(_cloth.PriceType == CURRENCY_TYPE.GEM ? "Store_Gem" : "Store_Gold");
            _lblPrice.Text = "x" + _cloth.PriceValue;

            _icoClothLevel.SetIcon("Character_" + _cloth.ClothStart);
            _lblEffect.Text = _cloth.ClothDesc;

            // An unlocked cloth gets the wearing text, and a locked one gets the trying-on text.
            _lblCurState.Text = CKCommon.IsUnlock(_cloth) ? "穿着中" : "试穿中";
            _icoCloth.SetIcon(getClothSpriteByCloth(curUsingCloth));
            _icoCloth.Snap(new Vector2(72, 68), 0.9f);

        }
        else
        {
            _icoClothLevel.SetIcon("Character_C");
            _lblCurState.Text = "穿着中";
            // The default icon is suit 1 of the previewed role.
            _icoCloth.SetIcon("Suit" + (CharacterPanelLogic.m_pIns.PreSeeRoleType.ToString()) + "_1");
            _icoCloth.Snap(new Vector2(72, 68), 0.9f);
        }

        // For an unlocked cloth or the default outfit, the detail container is hidden again and
        // only the name shows. Price and source therefore appear only for locked cloths.
        if (_clothIsUnlock)
        {
            _conShowInfo.Active = false;
            _lblDefault.Text = (_cloth == null ? "默认服装" : _cloth.ClothName);
            _lblDefault.Active = true;
        }
    }

    string getClothSpriteByCloth(Cloth _cloth)
    {
        return "Suit" + (_cloth.RoleTypeName) + "_" + _cloth.SuitIndex;
    }
    void refreshButton(int _type)
    {
        // The previous button is hidden for HeroType.TuTu, and the next button is hidden for
        // HeroType.XiaoMei.
        _btnLast.Active = (_type != HeroType.TuTu);
        _btnNext.Active = (_type != HeroType.XiaoMei);
    }

    /// <summary>
    /// Toggles the clicked cloth. If it is already dressed, the index falls back to FIRST, the
    /// default outfit. The suit state and preview are updated first, and RefreshWindow runs last so
    /// it rereads the role's suit state after the change.
    /// </summary>
    void OnClick_ChooseCloth(UI_Btn btn)
    {
        Cloth cloth = btn._data as Cloth;
        CLOTH_INDEX_TYPE _type = Singleton<SuitManager>.Instance.GetClothIndexType(cloth.ClothType);
        if (_type == curSuitManager.CurClothIndexType)
        {
            _type = CLOTH_INDEX_TYPE.FIRST;
        }
        Singleton<SuitManager>.Instance.GetHeroSuitInfo(CharacterPanelLogic.m_pIns.PreSeeRoleType).DressOneSuit(_type);
        SuitPreviewLogic.m_pIns.DressThisSuit(CharacterPanelLogic.m_pIns.PreSeeRoleType, _type);
        SuitPreviewLogic.m_pIns.UpdateSuitButton();

        CharacterManager.m_pIns.UpdatePreviewSee();
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        RefreshWindow();

    }
    void OnClick_btnBack(UI_Btn btn)
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
    void OnClick_btnNext(UI_Btn btn)
    {
        // Switches role, plays the new role's entry sound, then refreshes the grid and buttons for
        // that role.
        CharacterPanelLogic.m_pIns.NextPresentShowRole(false);
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.RoleSoundData(CharacterPanelLogic.m_pIns.PreSeeRoleType).EnterClothPanel, false);
        RefreshWindow();
    }
    void OnClick_btnLast(UI_Btn btn)
    {
        CharacterPanelLogic.m_pIns.LastPresentShowRole(false);
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.RoleSoundData(CharacterPanelLogic.m_pIns.PreSeeRoleType).EnterClothPanel, false);
        RefreshWindow();
    }

    void OnClick_btnBuy(UI_Btn btn)
    {
        // Buying is passed on to the suit character panel.
        SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
    }
    void OnClick_btnGoToGet(UI_Btn btn)
    {
        // Sends the current cloth and its IntoPanel value to the preview logic to open its source.
        SuitPreviewLogic.m_pIns.Invoke_FromFittingToGet(curUsingCloth, curUsingCloth.IntoPanel);
    }

    void OnClick_btnGem(UI_Btn btn)
    {
        // Opens the powerups panel, reinitialises it and focuses the Candy option.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }
    void OnClick_btnGold(UI_Btn btn)
    {
        // Same flow as the gem button, but focused on the Gold option.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

}
