/*
 * Drives a three-page cooking window (recipes, ingredients, chefs) for the kitchen stove currently
 * chosen in CookRunDataManager. InitData pulls the named widgets out of the window hierarchy and
 * wires the buttons. The myCurType setter swaps the visible page and (re)builds that page's grid.
 * Clicks on grid items then select one entry, whose details are drawn in the side panel. The
 * current recipe, material and chef are kept in fields so that the action buttons work on whatever
 * was last selected. Those buttons cook, buy, sell, assign a chef or route to another panel. Most
 * buttons do nothing while either of the two tutorial guards is active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window class; InitData publishes the live window through the static Instance so other panels can
/// reach it.
/// </summary>
public class WCreateFood : BaseWin {
    /// <summary>
    /// Set at the end of InitData, so it stays null until the window has been initialised once.
    /// </summary>
    public static WCreateFood Instance;
    public UI_Con _conMenu;
    public UI_Con _conMatrial;
    public UI_Con _conChef;
    public UI_Con _conModel;
    public UI_Ico _icoMenu;
    public UI_Ico _icoMenuSelBG;
    public UI_Ico _icoGold;
    public UI_Ico _icoGem;
    public UI_Ico _icoMatrial;
    public UI_Ico _icoBg;
    public UI_Ico _icoFace;
    public UI_Ico _icoAddFoodCoin;
    public UI_Ico _icoFoodCoin;
    public UI_Label _lblChefEff;
    public UI_Label _lblMenu;
    public UI_Label _lblBag;
    public UI_Label _lblChef;
    public UI_Label _lblMenuDes;
    public UI_Label _lblMenuName;
    public UI_Label _lblEatEffect;
    public UI_Label _lblFoodType;
    public UI_Label _lblTimer;
    public UI_Label _lblPlus;
    public UI_Label _lblMatDes;
    public UI_Label _lblMatName;
    public UI_Label _lblMatSell;
    public UI_Label _lblMatBuy;
    public UI_Label _lblMatPathType;
    public UI_Label _lblMatPathDes;
    public UI_Label _lblGem;
    public UI_Label _lblGold;
    public UI_Label _lblPolishMat;
    public UI_Label _lblSucced;
    public UI_Label _lblCreateDes;
    public UI_Label _lblLaternNum;
    public UI_Btn _btnMenu;
    public UI_Btn _btnBag;
    public UI_Btn _btnChef;
    public UI_Btn _btnLeft;
    public UI_Btn _btnRight;
    public UI_Btn _btnCreateFood;
    public UI_Btn _btnSell;
    public UI_Btn _btnBuy;
    public UI_Btn _btnAddGem;
    public UI_Btn _btnAddGold;
    public UI_Btn _btnAddFoodGold;
    public UI_Btn _btn_Return;
    public UI_Btn _btnSetChef;
    public UI_Btn _btnGoToGet;
    public UI_Grid _griItems;
    public UI_Grid _griMaterialItems;
    public UI_Grid _griNeedMats;
    public UI_Grid _griChef;
    public UI_Btn _btnFoodCoin;
    public GameObject _matPrefab;
    public GameObject _menuPrefab;
    public GameObject _needMatPrefab;
    public GameObject _chefPrefab;
    /// <summary>
    /// Stove cached when the window is created; the cook handler reads CurCookStove again instead
    /// of using this copy.
    /// </summary>
    private NCookStove curStove;
    /// <summary>
    /// Recipe currently shown in the side panel, taken from the selected menu grid item's _data.
    /// </summary>
    private CookBook curCookMenu;
    /// <summary>
    /// Position of curCookMenu within the current food-type list, so the cook handler can redraw
    /// the same entry after a gem top-up.
    /// </summary>
    private int curCookIndex;
    private CookMaterial curMaterial;
    /// <summary>
    /// Chef whose stats drive curChefCreate; replaced only when a chef is actually assigned, not
    /// when one is merely viewed.
    /// </summary>
    private CookChef curChef;
    /// <summary>
    /// Grid items for each page, created once on first open and then reused by overwriting _data,
    /// so their counts are fixed by the first list shown.
    /// </summary>
    private List<UI_Item> ls_Items;
    private List<UI_Item> ls_NeedMats;
    private List<UI_Item> ls_Mats;
    private List<UI_Item> ls_Chefs;
    /// <summary>
    /// Calculator built from curChef, used for material sufficiency, cook time and the finished
    /// dish; it must be rebuilt whenever curChef changes.
    /// </summary>
    private NChefCreate curChefCreate;
    /// <summary>
    /// Chef currently highlighted on the chef page, which may differ from curChef until the
    /// set-chef button assigns it.
    /// </summary>
    private CookChef tempChef;
    /// <summary>
    /// Role info of a locked chef that the unlock popup subscribed to; OnWindow_Disable clears its
    /// change callback.
    /// </summary>
    private GameLogicNew.RoleLogicNew.RoleRunningInfoBase roleRunningInfo;
    /// <summary>
    /// Starts at Meat, the lowest type; the left and right arrows step through the enum between
    /// Meat and Snack.
    /// </summary>
    private CK_FoodType curFoodType = CK_FoodType.Meat;
    private enum curPageType {
        Menu,
        Matrial,
        Chef
    }
    /// <summary>
    /// Starts on Matrial, so the first assignment of Menu in OnWindow_Refresh counts as a change
    /// and runs onTypeChange.
    /// </summary>
    private WCreateFood.curPageType _myCurType = WCreateFood.curPageType.Matrial;

    /// <summary>
    /// Looks every widget up by its exact object name in the NWindow dictionaries, so renaming a
    /// child in the prefab throws KeyNotFoundException here.
    /// </summary>
    public override void InitData() {

        NWindow r = new NWindow(_t);
        _conMenu = r.dic_Obj["_conMenu"];
        _conMatrial = r.dic_Obj["_conMatrial"];
        _conChef = r.dic_Obj["_conChef"];
        _conModel = r.dic_Obj["_conModel"];
        _icoMenu = r.dic_Icon["_icoMenu"];
        _icoMenuSelBG = r.dic_Icon["_icoMenuSelBG"];
        _icoBg = r.dic_Icon["_icoBg"];
        _icoFace = r.dic_Icon["_icoFace"];
        _icoGold = r.dic_Icon["_icoGold"];
        _icoGem = r.dic_Icon["_icoGem"];
        _icoMatrial = r.dic_Icon["_icoMatrial"];
        _icoAddFoodCoin = r.dic_Icon["_icoAddFoodCoin"];
        _icoFoodCoin = r.dic_Icon["_icoFoodCoin"];
        _lblMenu = r.dic_Label["_lblMenu"];
        _lblBag = r.dic_Label["_lblBag"];
        _lblChef = r.dic_Label["_lblChef"];
        _lblMenuDes = r.dic_Label["_lblMenuDes"];
        _lblEatEffect = r.dic_Label["_lblEatEffect"];
        _lblFoodType = r.dic_Label["_lblFoodType"];
        _lblTimer = r.dic_Label["_lblTimer"];
        _lblPlus = r.dic_Label["_lblPlus"];
        _lblMatDes = r.dic_Label["_lblMatDes"];
        _lblMatSell = r.dic_Label["_lblMatSell"];
        _lblMatBuy = r.dic_Label["_lblMatBuy"];
        _lblMatPathType = r.dic_Label["_lblMatPathType"];
        _lblMatPathDes = r.dic_Label["_lblMatPathDes"];
        _lblGem = r.dic_Label["_lblGem"];
        _lblGold = r.dic_Label["_lblGold"];
        _lblPolishMat = r.dic_Label["_lblPolishMat"];
        _lblChefEff = r.dic_Label["_lblChefEff"];
        _lblSucced = r.dic_Label["_lblSucced"];
        _lblMenuName = r.dic_Label["_lblMenuName"];
        _lblMatName = r.dic_Label["_lblMatName"];
        _lblCreateDes = r.dic_Label["_lblCreateDes"];
        _lblLaternNum = r.dic_Label["_lblLaternNum"];
        _btnMenu = r.dic_Button["_btnMenu"];
        _btnMenu.OnClick += btnMenuOnClick;
        _btnBag = r.dic_Button["_btnBag"];
        _btnBag.OnClick += btnBagOnClick;
        _btnChef = r.dic_Button["_btnChef"];
        _btnChef.OnClick += btnChefOnClick;
        _btnLeft = r.dic_Button["_btnLeft"];
        _btnLeft.OnClick += btnLeftOnClick;
        _btnRight = r.dic_Button["_btnRight"];
        _btnRight.OnClick += btnRightOnClick;
        _btnCreateFood = r.dic_Button["_btnCreateFood"];
        _btnCreateFood.OnClick += btnCreateFoodOnClick;
        _btnSell = r.dic_Button["_btnSell"];
        _btnSell.OnClick += btnSellOnClick;
        _btnBuy = r.dic_Button["_btnBuy"];
        _btnBuy.OnClick += btnBuyOnClick;
        _btnAddGem = r.dic_Button["_btnAddGem"];
        _btnAddGem.OnClick += btnAddGemOnClick;
        _btnAddGold = r.dic_Button["_btnAddGold"];
        _btnAddGold.OnClick += btnAddGoldOnClick;
        _btnAddFoodGold = r.dic_Button["_btnAddFoodGold"];
        _btn_Return = r.dic_Button["_btn_Return"];
        _btn_Return.OnClick += btn_ReturnOnClick;
        _btnSetChef = r.dic_Button["_btnSetChef"];
        _btnSetChef.OnClick += btn_btnSetChef;
        _btnGoToGet = r.dic_Button["_btnGoToGet"];
        _btnGoToGet.OnClick += btn_GoToGet;
        _griNeedMats = r.dic_Grid["_griNeedMats"];
        _griItems = r.dic_Grid["_griItems"];
        _griMaterialItems = r.dic_Grid["_griMaterialItems"];
        _griChef = r.dic_Grid["_griChef"];
        _btnFoodCoin = r.dic_Button["_btnFoodCoin"];
        _btnFoodCoin.OnClick += btnFoodCoinOnClick;
        // Prefabs must be assigned before any AddChild call on these grids, which first happens
        // when a page opens.
        _griChef._prefab = _chefPrefab;
        _griItems._prefab = _menuPrefab;
        _griMaterialItems._prefab = _matPrefab;
        _griNeedMats._prefab = _needMatPrefab;
        Instance = this;
    }

    /// <summary>
    /// Binds the currency labels once per creation; curStove is a snapshot and is not refreshed
    /// later.
    /// </summary>
    public override void OnWindow_Create() {
        base.OnWindow_Create();
        curStove = Singleton<CookRunDataManager>.Instance.CurCookStove;
        BindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
    }

    public override void OnWindow_Disable() {
        base.OnWindow_Disable();
        // Assigning null removes every handler on this delegate, including the refreshChefPanel
        // subscription added by the unlock popup.
        if (roleRunningInfo != null) {
            roleRunningInfo.m_OnRoleStateChange = null;
        }
    }

    /// <summary>
    /// Setting the type relabels the arrows and header, then rebinds the menu grid to that type's
    /// recipes and selects its first entry.
    /// </summary>
    public CK_FoodType CurFoodType {
        get {
            return curFoodType;
        }
        set {
            curFoodType = value;
            OnFoodTypeChange();
            onOpenMenu();
        }
    }

    /// <summary>
    /// Reloads the chef from the stove and rebuilds the calculator before switching pages, because
    /// chooseAnyMenu (reached through myCurType) calls curChefCreate.
    /// </summary>
    public override void OnWindow_Refresh() {
        curChef = Singleton<CookRunDataManager>.Instance.CurCookStove.Chef;
        curChefCreate = new NChefCreate(curChef);
        RefreshCurrency();
        // Always lands on the recipe page; the setter also reselects the last cooked recipe even
        // when the page was already Menu.
        myCurType = WCreateFood.curPageType.Menu;
    }

    /// <summary>
    /// Public hook that opens the chef page, running onOpenChef if the page actually changes.
    /// </summary>
    public void SetChefObjActive() {
        myCurType = WCreateFood.curPageType.Chef;
    }

    /// <summary>
    /// Redraws gold, gem and DelicacyCoin counts and, once the material page has been built, the
    /// owned count of the selected material.
    /// </summary>
    public void RefreshCurrency() {
        _lblGold.Text = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue.ToString();
        _lblGem.Text = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue.ToString();
        _lblLaternNum.Text = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount.ToString();
        if (ls_Mats != null && curMaterial != null) {
            _lblPlus.Text = "拥有数量:" + Singleton<CookRunDataManager>.Instance.GetMaterialNum(curMaterial.Name);
            // Material items are indexed by enum value minus one, e.g. a material whose Name value
            // is 4 is redrawn from ls_Mats[3]; the material list order must match the enum.
            bindMatInfo(ls_Mats[(int)curMaterial.Name - 1]);
        }
    }

    /// <summary>
    /// Setter only rebuilds pages on a real change, but choosing Menu always calls selectLastFood
    /// afterwards, so the last cooked recipe wins over onOpenMenu's default of index 0.
    /// </summary>
    private WCreateFood.curPageType myCurType {
        get {
            return _myCurType;
        }
        set {
            if (_myCurType != value) {
                _myCurType = value;
                onTypeChange();
            }
            if (value == WCreateFood.curPageType.Menu) {
                selectLastFood();
            }
        }
    }

    /// <summary>
    /// Shows exactly one page container and hides the shared background on the chef page. It opens
    /// the new page, which reparents _icoMenuSelBG onto one of its items, then resizes that
    /// highlight to fit the page's item size.
    /// </summary>
    private void onTypeChange() {
        _conChef._g.SetActive(myCurType == WCreateFood.curPageType.Chef);
        _conMatrial._g.SetActive(myCurType == WCreateFood.curPageType.Matrial);
        _conMenu._g.SetActive(myCurType == WCreateFood.curPageType.Menu);
        // The background icon is visible for Menu and Matrial and hidden only for Chef.
        _icoBg._g.SetActive(myCurType != WCreateFood.curPageType.Chef);
        switch (myCurType) {
        case WCreateFood.curPageType.Menu:
            onOpenMenu();
            _icoMenuSelBG.SetSize(96, 96);
            break;
        case WCreateFood.curPageType.Matrial:
            onOpenMaterial();
            _icoMenuSelBG.SetSize(68, 68);
            break;
        case WCreateFood.curPageType.Chef:
            _icoMenuSelBG.SetSize(95, 95);
            onOpenChef();
            break;
        }
        btnEffect();
    }

    /// <summary>
    /// Restyles the three tabs. The active tab gets the check sprite, a 155x86 size, depth -1 to
    /// draw over the others at -4, and a raised, larger label. Inactive tabs shrink to 122x44.
    /// </summary>
    private void btnEffect() {
        _btnMenu._sp.spriteName = myCurType == WCreateFood.curPageType.Menu ? "Btn_check" : "Btn_uncheck";
        _btnMenu._sp.width = (myCurType == WCreateFood.curPageType.Menu ? 155 : 122);
        _btnMenu._sp.height = (myCurType == WCreateFood.curPageType.Menu ? 86 : 44);
        _btnMenu._sp.depth = (myCurType == WCreateFood.curPageType.Menu ? -1 : -4);
        _btnMenu._t.localPosition = (myCurType == WCreateFood.curPageType.Menu ? new Vector3(-126, -78) : new Vector3(-136, -56));
        _lblMenu._t.localPosition = (myCurType == WCreateFood.curPageType.Menu ? new Vector3(0, 10) : new Vector3(0, -3));
        _lblMenu._label.fontSize = (myCurType == WCreateFood.curPageType.Menu ? 29 : 23);
        _btnBag._sp.spriteName = myCurType == WCreateFood.curPageType.Matrial ? "Btn_check" : "Btn_uncheck";
        _btnBag._sp.width = (myCurType == WCreateFood.curPageType.Matrial ? 155 : 122);
        _btnBag._sp.height = (myCurType == WCreateFood.curPageType.Matrial ? 86 : 44);
        _btnBag._sp.depth = (myCurType == WCreateFood.curPageType.Matrial ? -1 : -4);
        _lblBag._t.localPosition = (myCurType == WCreateFood.curPageType.Matrial ? new Vector3(0, 10) : new Vector3(0, -3));
        _lblBag._label.fontSize = (myCurType == WCreateFood.curPageType.Matrial ? 29 : 23);
        _btnChef._sp.spriteName = myCurType == WCreateFood.curPageType.Chef ? "Btn_check" : "Btn_uncheck";
        _btnChef._sp.width = (myCurType == WCreateFood.curPageType.Chef ? 155 : 122);
        _btnChef._sp.height = (myCurType == WCreateFood.curPageType.Chef ? 86 : 44);
        _btnChef._sp.depth = (myCurType == WCreateFood.curPageType.Chef ? -1 : -4);
        _btnChef._t.localPosition = (myCurType == WCreateFood.curPageType.Chef ? new Vector3(125, -78) : new Vector3(139, -56));
        _lblChef._t.localPosition = (myCurType == WCreateFood.curPageType.Chef ? new Vector3(0, 10) : new Vector3(0, -3));
        _lblChef._label.fontSize = (myCurType == WCreateFood.curPageType.Chef ? 29 : 23);
        // The middle tab's position depends on which side grew: it shifts to -12 when Chef is
        // active, sits at 0 lower when itself active, and shifts to 15 when Menu is active.
        if (myCurType == WCreateFood.curPageType.Chef) {
            _btnBag._t.localPosition = new Vector3(-12, -56);
        } else if (myCurType == WCreateFood.curPageType.Matrial) {
            _btnBag._t.localPosition = new Vector3(0, -78);
        } else {
            _btnBag._t.localPosition = new Vector3(15, -56);
        }
    }

    /// <summary>
    /// Restores the recipe recorded by the last successful cook. Setting CurFoodType first rebuilds
    /// the grid for that recipe's type, so the index search below runs over the same list the grid
    /// shows.
    /// </summary>
    private void selectLastFood() {
        CK_MenuType curCookMenuType = Singleton<CookLocalData>.Instance.LastCookMenuNum;
        // Throws if LastCookMenuNum is not a key in CookBookDataMap.
        CurFoodType = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[curCookMenuType].FoodType;
        List<CookBook> lastCookMenuList = Singleton<CookConfigDataManager>.Instance.GetLsByFoodType(CurFoodType);
        int index = 0;
        // Linear search for the recorded recipe; if it is absent, index stays 0. Example: list [A,
        // B, C] with C recorded gives index 2.
        for (int i = 0; i < lastCookMenuList.Count; i++) {
            if (lastCookMenuList[i].Menu == curCookMenuType) {
                index = i;
                break;
            }
        }
        chooseAnyMenu(index);
    }

    /// <summary>
    /// Rebinds the recipe grid to CurFoodType's list and selects entry 0. Callers that want a
    /// different entry, such as selectLastFood, select again afterwards.
    /// </summary>
    private void onOpenMenu() {
        OnFoodTypeChange();
        List<CookBook> openMenulist = Singleton<CookConfigDataManager>.Instance.GetLsByFoodType(CurFoodType);
        // First call creates one item per recipe, numbering them 0..n-1 so the click handler can
        // pass _num straight to chooseAnyMenu.
        if (ls_Items == null) {
            ls_Items = new List<UI_Item>();
            for (int i = 0; i < openMenulist.Count; i++) {
                UI_Item item = _griItems.AddChild(_griItems._t);
                item._num = i;
                item._window = new NWindow(item._t);
                item._data = openMenulist[i];
                bindMenuInfo(item);
                ls_Items.Add(item);
            }
        } else {
            // Reuse loop runs over the existing item count and indexes the new list by it, so
            // every food type must have at least as many recipes as the first type displayed.
            for (int j = 0; j < ls_Items.Count; j++) {
                ls_Items[j]._data = openMenulist[j];
                bindMenuInfo(ls_Items[j]);
            }
        }
        // Selection comes before RePosition; chooseAnyMenu needs ls_Items filled but not laid out.
        chooseAnyMenu(0);
        _griItems.RePosition();
    }

    /// <summary>
    /// Same build-once, rebind-later pattern as the menu grid, over all materials; it ends by
    /// selecting material 0.
    /// </summary>
    private void onOpenMaterial() {
        List<CookMaterial> openMatList = Singleton<CookConfigDataManager>.Instance.GetAllCookMats();
        if (ls_Mats == null) {
            ls_Mats = new List<UI_Item>();
            for (int i = 0; i < openMatList.Count; i++) {
                UI_Item m_item = _griMaterialItems.AddChild(_griMaterialItems._t);
                m_item._num = i;
                m_item._window = new NWindow(m_item._t);
                m_item._data = openMatList[i];
                bindMatInfo(m_item);
                ls_Mats.Add(m_item);
            }
        } else {
            // This loop runs over the new list's length, so the material list must not grow past
            // the number of items created on first open.
            for (int j = 0; j < openMatList.Count; j++) {
                ls_Mats[j]._data = openMatList[j];
                bindMatInfo(ls_Mats[j]);
            }
        }
        _griMaterialItems.RePosition();
        ChooseAMaterial(0);
    }

    /// <summary>
    /// Chef list order comes from enumerating CookChefDataMap, and item positions are assumed to
    /// match ChefType minus one below.
    /// </summary>
    private void onOpenChef() {
        List<CookChef> openChefList = new List<CookChef>();
        foreach (KeyValuePair<CK_ChefType, CookChef> t in Singleton<CookConfigDataManager>.Instance.CookChefDataMap) {
            openChefList.Add(t.Value);
        }
        if (ls_Chefs == null) {
            ls_Chefs = new List<UI_Item>();
            for (int i = 0; i < openChefList.Count; i++) {
                UI_Item item = _griChef.AddChild(_griChef._t);
                item._num = i;
                item._window = new NWindow(item._t);
                item._data = openChefList[i];
                bindChefInfo(item);
                ls_Chefs.Add(item);
            }
        } else {
            for (int j = 0; j < openChefList.Count; j++) {
                ls_Chefs[j]._data = openChefList[j];
                bindChefInfo(ls_Chefs[j]);
            }
        }
        _griChef.RePosition();
        // With no chef on the current stove the first chef is highlighted. Otherwise the stove's
        // chef is, e.g. a ChefType value of 3 selects item 2.
        if (Singleton<CookRunDataManager>.Instance.CurCookStove.Chef == null) {
            ChooseAChef(0);
        } else {
            ChooseAChef((int)Singleton<CookRunDataManager>.Instance.CurCookStove.Chef.ChefType - 1);
        }
    }

    /// <summary>
    /// Holds the ChefType value (not a list index) of the chef whose unlock is pending;
    /// refreshChefPanel subtracts one.
    /// </summary>
    private int selectChefIndex = 0;

    /// <summary>
    /// Draws one chef cell: a lock when not unlocked, a stove number when that chef sits on stove 1
    /// or 2, and the role head icon.
    /// </summary>
    private void bindChefInfo(UI_Item item) {
        CookChef _chef = item._data as CookChef;
        UI_Ico _icoIcon = item._window.dic_Icon["_icoIcon"];
        UI_Ico _icoLock = item._window.dic_Icon["_icoLock"];
        UI_Label _lblName = item._window.dic_Label["_lblName"];
        UI_Label _lblStove = item._window.dic_Label["_lblStove"];
        UI_Btn _btnChooseMenu = item._window.dic_Button["_btnChooseMenu"];
        _icoLock.Active = !CKCommon.ChefIsUnlock(_chef);
        _lblName.Text = EnumTool.GetDesc(_chef.ChefType);
        Dictionary<int, NCookStove> dic_Stoves = Singleton<NStoveMgr>.Instance.dic_Stoves;
        // Stove 1's chef is dereferenced without a check, so stove 1 must always have a chef;
        // stove 2's chef may be null.
        _lblStove.Active = (_chef.ChefType == dic_Stoves[1].Chef.ChefType) || (dic_Stoves[2].Chef != null && _chef.ChefType == dic_Stoves[2].Chef.ChefType);
        if (_lblStove.Active) {
            if (_chef.ChefType == dic_Stoves[1].Chef.ChefType) {
                _lblStove.Text = "1";
            } else {
                _lblStove.Text = "2";
            }
        }
        _btnChooseMenu._num = item._num;
        // Removing before adding keeps exactly one click handler per button across repeated
        // rebinds.
        _btnChooseMenu.OnClick -= btnChooseAnyChef;
        _btnChooseMenu.OnClick += btnChooseAnyChef;
        _btnChooseMenu._data = _chef;
        _icoIcon.SetIcon(IconTool.GetRoleHeadName((int)_chef.ChefType, string.Empty));
    }

    /// <summary>
    /// Hides the left arrow on Meat and the right arrow on Snack, which keeps the ±1 enum stepping
    /// inside the type range.
    /// </summary>
    private void OnFoodTypeChange() {
        _lblFoodType.Text = EnumTool.GetDesc(CurFoodType) + "类";
        _btnLeft.Active = (CurFoodType != CK_FoodType.Meat);
        _btnRight.Active = (CurFoodType != CK_FoodType.Snack);
    }

    /// <summary>
    /// Draws one material cell with its atlas icon, owned count and name; the count label is looked
    /// up under the key "_lblName".
    /// </summary>
    private void bindMatInfo(UI_Item item) {
        CookMaterial _mat = item._data as CookMaterial;
        UI_Ico _icoIcon = item._window.dic_Icon["_icoIcon"];
        UI_Label _lblNum = item._window.dic_Label["_lblName"];
        UI_Label _lblMatName = item._window.dic_Label["_lblMatName"];
        UI_Btn _btnChooseMenu = item._window.dic_Button["_btnChooseMenu"];
        _btnChooseMenu._num = item._num;
        _btnChooseMenu.OnClick += btnChooseAnyMaterial;
        _btnChooseMenu._data = _mat;
        _icoIcon.SetIcon(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS, CKCommon.GetFoodMatIconName(_mat), false);
        // Owned count is read live from CookRunDataManager, so rebinding after a buy or sell
        // updates the cell.
        _lblNum.Text = Singleton<CookRunDataManager>.Instance.GetMaterialNum(_mat.Name).ToString();
        _lblMatName.Text = EnumTool.GetDesc(_mat.Name);
    }

    /// <summary>
    /// Makes ls_Items[index] the current recipe and fills the whole side panel from it: exp tag,
    /// face, highlight, create caption, timer, polish cost, effect, icon, text and the four
    /// ingredient slots.
    /// </summary>
    private void chooseAnyMenu(int index) {
        curCookIndex = index;
        curCookMenu = (ls_Items[index]._data as CookBook);
        for (int i = 0; i < ls_Items.Count; i++) {
            UI_Label _lblExp = ls_Items[i]._window.dic_Label["_lblExp"];
            // The exp tag appears only on the selected item and only when the recipe is owned;
            // every item's text is set to the selected recipe's exp.
            _lblExp.Active = (CKCommon.HasMenu(curCookMenu) && ls_Items[i]._num == index);
            _lblExp.Text = string.Format("+{0}", curCookMenu.Exp);
        }
        bool curCookMenuExist = CKCommon.HasMenu(curCookMenu);
        _icoFace.Active = curCookMenuExist;
        // Reparenting the shared highlight onto the chosen item and zeroing its local position
        // centres it there.
        _icoMenuSelBG._t.parent = ls_Items[index]._t;
        _icoMenuSelBG._t.localPosition = Vector3.zero;
        // Sufficiency is judged by curChefCreate, so it reflects the chef assigned in
        // OnWindow_Refresh or btn_btnSetChef.
        bool curCookMenuIsEnough = curChefCreate.IsMaterialEnough(curCookMenu.Menu);
        _lblPolishMat.Active = (!curCookMenuIsEnough);
        // Owned recipes show one of two create captions depending on materials. Unowned ones show
        // the go-get caption and the recipe's From text in the success label, with the polish cost
        // hidden.
        if (curCookMenuExist) {
            _lblCreateDes.Text = curCookMenuIsEnough ? "开始制作" : "补齐食材";
            _lblSucced._label.spacingX = 0;
            _lblSucced.Text = "[984015ff]成功几率[-]";
            _lblSucced._label.fontSize = 20;
        } else {
            _lblSucced._label.fontSize = 15;
            _lblPolishMat.Active = false;
            _lblSucced._label.spacingX = 0;
            _lblCreateDes.Text = "前往获取";
            _lblSucced.Text = curCookMenu.From;
        }
        float menuTime = curChefCreate.GetMenuTime(curCookMenu);
        // menuTime is in minutes. A fractional value of 1 or more shows minutes and seconds (2.5
        // gives 2分30秒), below 1 shows seconds only (0.25 gives 15秒), and a whole number shows
        // minutes (3 gives 3分钟).
        _lblTimer.Text = ((menuTime - (int)menuTime > 0f) ? ((menuTime >= 1f) ? ((int)menuTime + "分" + (int)((menuTime - (int)menuTime) * 60f) + "秒") : ((int)((menuTime - (int)menuTime) * 60f) + "秒")) : (menuTime + "分钟"));
        // Gem cost to make up missing materials, from the same PolishMatrialNeed call with false
        // that the cook handler uses before charging.
        _lblPolishMat.Text = "x" + Singleton<CookRunDataManager>.Instance.PolishMatrialNeed(curCookMenu, curChef, false);
        CookDelicious curCookFinishFood = curChefCreate.GetFinishFood(curCookMenu, false, false);
        // Face icon name is the quality value plus one, e.g. quality 0 selects sprite "1".
        setFace(curCookFinishFood.Quality);
        _lblEatEffect.Text = CKCommon.GetEffectDes(Singleton<CookConfigDataManager>.Instance.CookDeliciousDataMap[curCookMenu.Menu][2]);
        _icoMenu.SetIcon(ATLAS_TYPE.FOOD_ATLAS, CKCommon.GetMenuIconName(curCookMenu), false);
        _icoMenu.Snap(new Vector2(125f, 125f), 1f);
        _lblMenuName.Text = EnumTool.GetDesc(curCookMenu.Menu);
        _lblMenuDes.Text = curCookMenu.Des;
        // Exactly four ingredient slots are created once, numbered 1 to 4 to match M1..M4; later
        // selections only swap the recipe in _data.
        if (ls_NeedMats == null) {
            ls_NeedMats = new List<UI_Item>();
            for (int j = 0; j < 4; j++) {
                UI_Item item = _griNeedMats.AddChild(_griNeedMats._t);
                item._data = curCookMenu;
                item._num = j + 1;
                item._window = new NWindow(item._t);
                bindMenuNeedMat(item);
                ls_NeedMats.Add(item);
            }
        } else {
            for (int k = 0; k < ls_NeedMats.Count; k++) {
                ls_NeedMats[k]._data = curCookMenu;
                bindMenuNeedMat(ls_NeedMats[k]);
            }
        }
        _griNeedMats.RePosition();
    }

    private void setFace(CK_FoodQuality qua) {
        _icoFace.SetIcon(((int)qua + 1).ToString());
    }

    /// <summary>
    /// Draws one ingredient slot of _book. _num picks which of M1..M4 and which required count in
    /// materialNum (index _num - 1) to show.
    /// </summary>
    private void bindMenuNeedMat(UI_Item item) {
        CookBook _book = item._data as CookBook;
        // materialNum holds the chef-adjusted required counts for M1..M4 in order, so the array
        // must have four entries.
        int[] materialNum = curChefCreate.GetFoodMaterialsNum(_book);
        UI_Ico _icoIcon = item._window.dic_Icon["_icoIcon"];
        UI_Ico _icoPlusIcon = item._window.dic_Icon["_icoPlusIcon"];
        UI_Label _lblNum = item._window.dic_Label["_lblNum"];
        UI_Btn _btnMatchMat = item._window.dic_Button["_btnSelectMat"];
        _btnMatchMat.OnClick -= Btn_SelectMatOnClick;
        _btnMatchMat.OnClick += Btn_SelectMatOnClick;
        string color = "[fc540a]";
        string colorOk = "[76c737]";
        string colorStr = "[ba7c5d]";
        int num = 0;
        // Slots with a material of None are hidden, so recipes with fewer than four ingredients
        // leave empty positions invisible.
        if (item._num == 1) {
            _icoIcon.SetIcon(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS, CKCommon.GetFoodMatIconName(_book.M1), false);
            item.Active = (_book.M1 != CK_Material.None);
            num = Singleton<CookRunDataManager>.Instance.GetMaterialNum(_book.M1);
            // Label reads owned/needed in NGUI colour tags: the owned part uses [fc540a] when
            // short and [76c737] when enough. For example, owning 2 of 5 gives
            // [fc540a]2[-][ba7c5d]/5[-] and shows the plus icon.
            _lblNum.Text = ((num < materialNum[0]) ? string.Format(color + num + "[-]" + colorStr + "/" + materialNum[0] + "[-]") : string.Format(colorOk + num + "[-]" + colorStr + "/" + materialNum[0] + "[-]"));
            // The button carries the material's enum value, which Btn_SelectMatOnClick converts to
            // a material-grid index by subtracting one.
            _btnMatchMat._num = (int)_book.M1;
            _icoPlusIcon._g.SetActive(num < materialNum[0]);
        } else if (item._num == 2) {
            _icoIcon.SetIcon(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS, CKCommon.GetFoodMatIconName(_book.M2), false);
            item.Active = (_book.M2 != CK_Material.None);
            num = Singleton<CookRunDataManager>.Instance.GetMaterialNum(_book.M2);
            _lblNum.Text = ((num < materialNum[1]) ? string.Format(color + num + "[-]" + colorStr + "/" + materialNum[1] + "[-]") : string.Format(colorOk + num + "[-]" + colorStr + "/" + materialNum[1] + "[-]"));
            _btnMatchMat._num = (int)_book.M2;
            _icoPlusIcon._g.SetActive(num < materialNum[1]);
        } else if (item._num == 3) {
            _icoIcon.SetIcon(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS, CKCommon.GetFoodMatIconName(_book.M3), false);
            item.Active = (_book.M3 != CK_Material.None);
            num = Singleton<CookRunDataManager>.Instance.GetMaterialNum(_book.M3);
            _lblNum.Text = ((num < materialNum[2]) ? string.Format(color + num + "[-]" + colorStr + "/" + materialNum[2] + "[-]") : string.Format(colorOk + num + "[-]" + colorStr + "/" + materialNum[2] + "[-]"));
            _btnMatchMat._num = (int)_book.M3;
            _icoPlusIcon._g.SetActive(num < materialNum[2]);
        } else {
            _icoIcon.SetIcon(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS, CKCommon.GetFoodMatIconName(_book.M4), false);
            item.Active = (_book.M4 != CK_Material.None);
            num = Singleton<CookRunDataManager>.Instance.GetMaterialNum(_book.M4);
            _lblNum.Text = ((num < materialNum[3]) ? string.Format(color + num + "[-]" + colorStr + "/" + materialNum[3] + "[-]") : string.Format(colorOk + num + "[-]" + colorStr + "/" + materialNum[3] + "[-]"));
            _btnMatchMat._num = (int)_book.M4;
            _icoPlusIcon._g.SetActive(num < materialNum[3]);
        }
    }

    /// <summary>
    /// Jumps from an ingredient slot to that material's detail on the material page. Both tutorial
    /// guards block it.
    /// </summary>
    private void Btn_SelectMatOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        // Switching page runs onOpenMaterial, which selects material 0, so the specific material
        // must be chosen after this line.
        myCurType = WCreateFood.curPageType.Matrial;
        // Enum value minus one, e.g. M2 with value 7 selects ls_Mats[6]; this relies on material
        // list order matching the enum.
        ChooseAMaterial(btn._num - 1);
    }

    /// <summary>
    /// Draws one recipe cell: a lock when the recipe is not owned, a marker when it is owned but
    /// has never been cooked, and its icon and name.
    /// </summary>
    private void bindMenuInfo(UI_Item item) {
        CookBook _book = item._data as CookBook;
        UI_Ico _icoIcon = item._window.dic_Icon["_icoIcon"];
        UI_Ico _igoLock = item._window.dic_Icon["_icoLock"];
        UI_Ico _icoCooked = item._window.dic_Icon["_icoCooked"];
        UI_Label _lblName = item._window.dic_Label["_lblName"];
        UI_Btn _btnChooseMenu = item._window.dic_Button["_btnChooseMenu"];
        _btnChooseMenu.OnClick -= btnChooseMenuOnClick;
        _btnChooseMenu.OnClick += btnChooseMenuOnClick;
        bool cookMenuExist = CKCommon.HasMenu(_book);
        _icoIcon.SetIcon(CKCommon.GetMenuIconName(_book));
        _icoIcon.Snap(new Vector2(94f, 94f), 0.8f);
        _igoLock.Active = !cookMenuExist;
        // The marker shows for owned recipes that HasMenuCooked reports as not yet cooked.
        _icoCooked.Active = (CKCommon.HasMenu(_book) && !CKCommon.HasMenuCooked(_book));
        _lblName.Text = EnumTool.GetDesc(_book.Menu);
        _btnChooseMenu._num = item._num;
    }

    /// <summary>
    /// Switches to the recipe page with no tutorial check. The sprite is set directly because
    /// btnEffect only runs when the page actually changes.
    /// </summary>
    private void btnMenuOnClick(UI_Btn btn) {
        myCurType = WCreateFood.curPageType.Menu;
        _btnMenu._sp.spriteName = "Btn_check";
    }

    /// <summary>
    /// Opens the material page unless a tutorial guard is active.
    /// </summary>
    private void btnBagOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        myCurType = WCreateFood.curPageType.Matrial;
        _btnBag._sp.spriteName = "Btn_check";
    }

    /// <summary>
    /// During the chef-buff tutorial this click advances that tutorial to step 2 and shows its
    /// arrow, dialog and voice. Unlike the other handlers, it still continues to the chef page
    /// unless the general tutorial is enabled.
    /// </summary>
    private void btnChefOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial = 2;
            DialogManager.m_pIns.ArrowTip(new Vector3(100f, 768f, 0f), new Vector3(0f, 0f, 133f), "TuturialArrow");
            DialogManager.m_pIns.ResetForceClick();
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(9, null);
            SoundController.m_pIns.PlaySoundByName("Dad_CFTutorial", false);
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        myCurType = WCreateFood.curPageType.Chef;
        _btnChef._sp.spriteName = "Btn_check";
    }

    /// <summary>
    /// Steps the food type down by one enum value; the button is hidden at Meat, so the value never
    /// drops below the first type.
    /// </summary>
    private void btnLeftOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        CurFoodType = CurFoodType - 1;
    }

    /// <summary>
    /// Steps the food type up by one; hidden at Snack.
    /// </summary>
    private void btnRightOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        CurFoodType = CurFoodType + 1;
    }
    
    /// <summary>
    /// Writes the current gem, gold and DelicacyCoin values and subscribes anonymous handlers that
    /// keep the labels in step. Anonymous delegates cannot be removed by -=, and each call adds
    /// another set.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap) {
        _lblGem.Text = _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue.ToString();
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += delegate (int _currencyValue) {
            _lblGem.Text = _currencyValue.ToString();
        };
        _lblGold.Text = _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue.ToString();
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += delegate (int _currencyValue) {
            _lblGold.Text = _currencyValue.ToString();
        };
        _lblLaternNum.Text = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount.ToString();
        GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].OnCountChangeEvent += delegate (int _currencyValue) {
            _lblLaternNum.Text = _currencyValue.ToString();
        };
    }

    /// <summary>
    /// Resource path of the pooled coin fly effect borrowed by CreateAddFoodCoinEffect.
    /// </summary>
    string ef_GetFoodCoin_path = "Prefabs/Fx/panKitchen_EF_GetFoodCoin";
    /// <summary>
    /// Main action button. Depending on state it routes to where an unowned recipe is obtained,
    /// asks for a chef, starts cooking, or spends gems to cover missing materials.
    /// </summary>
    private void btnCreateFoodOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        // While the general tutorial runs, the click passes only at level-2 tutorial dialog 9. It
        // then advances to dialog 10, forces the next click and flags the upgrade tutorial as
        // finished, and falls through to cook.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 9) {
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(10);
                DialogManager.m_pIns.ForceClick(new Vector3(35f, 755f, 0f), "FingerAnim", null, 2f);
                Singleton<UpgradeTutorial>.Instance.ForceFinishTutorialFlag = true;
            } else {
                return;
            }
        }
        // Ownership is checked through CookRunDataManager here, while the side panel used
        // CKCommon.HasMenu.
        bool isUnlock = Singleton<CookRunDataManager>.Instance.HasMenu(curCookMenu.Menu);
        if (!isUnlock) {
            GotoPanel(isUnlock);
        } else {
            // Reads the stove fresh rather than the cached field, so a stove switch since creation
            // is honoured.
            NCookStove curStove = Singleton<CookRunDataManager>.Instance.CurCookStove;
            // Without a chef nothing is cooked; confirming the popup opens the chef page.
            if (curStove.Chef == null) {
                PopPackageLogic.m_pIns.OpenCommonBox(delegate {
                    myCurType = WCreateFood.curPageType.Chef;
                    PopPackageLogic.m_pIns.CloseCommonPupupBox();
                }, null, "[984015]当前暂未配置厨师！请前往配置[-]", string.Empty, "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
                return;
            }
            bool curCookMenuIsEnough = curChefCreate.IsMaterialEnough(curCookMenu.Menu);
            CookDelicious curCookFinishFood = curChefCreate.GetFinishFood(curCookMenu, false, false);
            NFoodInfo curCreateFoodInfo = Singleton<CookRunDataManager>.Instance.GetCreateFoodInfo(curStove);
            if (curCookMenuIsEnough) {
                curCreateFoodInfo = Singleton<CookRunDataManager>.Instance.GetCreateFoodInfo(curStove);
                if (curCreateFoodInfo != null) {
                    // An existing job blocks a new one until server time reaches its finish time;
                    // otherwise a busy popup is shown.
                    if (Singleton<ServerTimeManager>.Instance.CurTime >= curCreateFoodInfo.GetFinishTime()) {
                        NFoodInfo tempCreateFood = new NFoodInfo((int)curStove.StoveType, curCookMenu, curChef.ChefType, Singleton<ServerTimeManager>.Instance.CurTime);
                        if (Singleton<CookRunDataManager>.Instance.StartCreateFood(tempCreateFood, curCookFinishFood, null) == true) {
                            Singleton<AchieveCollectManager>.Instance.MonitorCreateFood(tempCreateFood.Menu.Menu);
                            Singleton<CookRunDataManager>.Instance.StartAutoCreateFood(curCookMenu.Menu, null);
                            // Only after StartCreateFood returns true is the stove's received
                            // count reset and the kitchen panel brought in.
                            curStove.HandHasReceived = 0;
                            UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
                            // This path also resets the stove's AddCount and the kitchen bar, and
                            // records the recipe for selectLastFood.
                            Singleton<CookRunDataManager>.Instance.CurCookStove.AddCount = 0;
                            WKitchen.Instance.BarIsFull = false;
                            Singleton<CookLocalData>.Instance.LastCookMenuNum = tempCreateFood.Menu.Menu;
                        }
                    } else {
                        PopPackageLogic.m_pIns.OpenCommonBox(delegate {
                            PopPackageLogic.m_pIns.CloseCommonPupupBox();
                        }, null, "当前正在进行其他动作!", string.Empty, "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
                    }
                } else {
                    // With no food info on the stove, cooking starts immediately with the same
                    // start sequence but without the extra resets.
                    NFoodInfo tempCreateFood2 = new NFoodInfo((int)curStove.StoveType, curCookMenu, curChef.ChefType, Singleton<ServerTimeManager>.Instance.CurTime);
                    if (Singleton<CookRunDataManager>.Instance.StartCreateFood(tempCreateFood2, curCookFinishFood, null) == true) {
                        Singleton<AchieveCollectManager>.Instance.MonitorCreateFood(tempCreateFood2.Menu.Menu);
                        Singleton<CookRunDataManager>.Instance.StartAutoCreateFood(curCookMenu.Menu, null);
                        curStove.HandHasReceived = 0;
                        UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
                    }
                }
            } else {
                // Short on materials: the gem price is read first, and gems are taken only if
                // enough are held.
                int curFoodMatNeed = Singleton<CookRunDataManager>.Instance.PolishMatrialNeed(curCookMenu, curChef, false);
                if (ExMethod.IsGemEnough(GameRunningData.m_pIns.CurrencyInfoMap, curFoodMatNeed)) {
                    // The second call passes true after the gem check; the gem charge follows, and
                    // chooseAnyMenu then redraws counts and captions.
                    Singleton<CookRunDataManager>.Instance.PolishMatrialNeed(curCookMenu, curChef, true);
                    GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(curFoodMatNeed);
                    chooseAnyMenu(curCookIndex);
                }
                // Currency labels are redrawn whether or not the top-up happened.
                RefreshCurrency();
            }
        }
    }

    /// <summary>
    /// Acts only for an unowned recipe, routing by its IntoPanel; any panel other than the three
    /// handled does nothing.
    /// </summary>
    private void GotoPanel(bool unclock) {
        if (unclock == false) {
            if (curCookMenu.IntoPanel == PANEL_NAME.CHOICELEVEL_PANEL) {
                gotoLevelPanel(curCookMenu.LevelID, false);
            } else if (curCookMenu.IntoPanel == PANEL_NAME.PANFOODSHOP) {
                UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOP);
                // Pushing this window after bringing in the shop lets the shop return here.
                UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
            } else if (curCookMenu.IntoPanel == PANEL_NAME.PKLOTTERY_PANEL) {
                gotoLotteryPanel(curCookMenu.TicketType);
            }
        }
    }

    /// <summary>
    /// Material counterpart of GotoPanel. It uses ParamID both as the level id and as the lottery
    /// ticket type, and needs curMaterial, which is set once the material page has opened.
    /// </summary>
    private void btn_GoToGet(UI_Btn _btn) {
        if (curMaterial.IntoPanel == PANEL_NAME.CHOICELEVEL_PANEL) {
            gotoLevelPanel(curMaterial.ParamID, true);
        } else if (curMaterial.IntoPanel == PANEL_NAME.PANFOODSHOP) {
            UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOP);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
        } else if (curMaterial.IntoPanel == PANEL_NAME.PKLOTTERY_PANEL) {
            gotoLotteryPanel(curMaterial.ParamID);
        }
    }

    /// <summary>
    /// Opens the PK lottery only when the activity is active, showing is allowed and the account is
    /// registered. An unregistered account is sent to registration instead.
    /// </summary>
    private void gotoLotteryPanel(int _ticketType) {
        if (!Singleton<PKActivityManager>.Instance.IsActive()) {
            PopPackageLogic.m_pIns.OpenCommonBox(delegate {
                PopPackageLogic.m_pIns.CloseCommonPupupBox();
            }, null, CKCommon.strEff_Brown + "PK活动暂未开启,请稍后再试~", "活动暂未开启", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
        } else if (!Singleton<RoleGiftManager>.Instance.AllowShowPKLottery) {
            PopPackageLogic.m_pIns.OpenCommonBox(delegate {
                PopPackageLogic.m_pIns.CloseCommonPupupBox();
            }, null, CKCommon.strEff_Brown + "PK活动暂未开启,请稍后再试~", "活动暂未开启", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
        } else if (UserAccount.Instance.IsRegisted == false) {
            // Registration panel is titled for joining PK and pre-filled with a random user name.
            UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
            RegistPanel.m_pIns.InitTitle("加入PK赛", PANEL_NAME.PKENTERANCEPANEL);
            RegistPanel.m_pIns.Invoke_RndUserName();
        } else {
            UILogic.m_pIns.BringIn(PANEL_NAME.PKLOTTERY_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
            GameRunningData.m_pIns.RegistPKLottery();
            PKLotteryPanel.m_pIns.PlayLotterySound();
            // Ticket types 0, 1 and 2 switch to the Cu, Ag and Au lotteries; other values leave
            // the lottery on its current tab.
            if (_ticketType == 0) {
                PKLotteryPanel.m_pIns.Invoke_SwitchCuLottery();
            } else if (_ticketType == 1) {
                PKLotteryPanel.m_pIns.Invoke_SwitchAgLottery();
            } else if (_ticketType == 2) {
                PKLotteryPanel.m_pIns.Invoke_SwitchAuLottery();
            }
        }
    }

    /// <summary>
    /// Negative ids mean no level route and return without changing panels.
    /// </summary>
    private void gotoLevelPanel(int _levelID, bool _isMaterial = false) {
        if (_levelID < 0) {
            return;
        }
        // Automatic map positioning is turned off before the panel opens so FixMapPos can centre
        // the map on the given level.
        GameRunningData.m_pIns.AutoFixMapPos = false;
        UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
        LevelChoicePanelLogic.m_pIns.FixMapPos(_levelID);
    }

    private void enterMenuLevel() {
        enterCommonLevel(curCookMenu.LevelID);
    }

    private void enterMaterialLevel() {
        enterCommonLevel(curMaterial.ParamID);
    }

    /// <summary>
    /// Prepares level state in GameRunningData, LevelRoadConfigManager and LevelFinishLogic and
    /// sets the first road type from the level info. It then opens the level info panel with the
    /// choice panel pushed underneath.
    /// </summary>
    private void enterCommonLevel(int _levelID) {
        GameRunningData.m_pIns.InitLevelInfo(_levelID);
        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(_levelID);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelID).InitSceneType;
        UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
    }

    private void btnChooseAnyMaterial(UI_Btn btn) {
        ChooseAMaterial(btn._num);
    }

    /// <summary>
    /// Makes ls_Mats[index] current and fills the detail panel with prices, owned count, text,
    /// source and icon.
    /// </summary>
    private void ChooseAMaterial(int index) {
        curMaterial = (ls_Mats[index]._data as CookMaterial);
        // Moves the shared highlight onto the chosen material cell.
        _icoMenuSelBG._t.parent = ls_Mats[index]._t;
        _icoMenuSelBG._t.localPosition = Vector3.zero;
        _lblMatSell.Text = "x" + curMaterial.Sell + "卖出";
        _lblMatBuy.Text = "x" + curMaterial.Buy + "购买";
        _lblPlus.Text = "拥有数量:" + Singleton<CookRunDataManager>.Instance.GetMaterialNum(curMaterial.Name);
        _lblMatDes.Text = curMaterial.Des;
        _lblMatName.Text = EnumTool.GetDesc(curMaterial.Name);
        _lblMatPathType.Text = curMaterial.PathType;
        // Config text stores line breaks as a literal backslash-n pair, turned into real newlines
        // for display.
        _lblMatPathDes.Text = curMaterial.PathDes.Replace("\\n", "\n");
        // Exactly one currency icon shows when CurType is Coin or Gem; any other type shows
        // neither.
        _icoGold.Active = (curMaterial.CurType == ChipType.Coin);
        _icoGem.Active = (curMaterial.CurType == ChipType.Gem);
        _icoMatrial.SetIcon(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS, CKCommon.GetFoodMatIconName(curMaterial), false);
        _icoMatrial.Snap(new Vector2(153f, 130f), 1f);
    }

    private void btnChooseAnyChef(UI_Btn btn) {
        ChooseAChef(btn._num);
    }

    /// <summary>
    /// Highlights ls_Chefs[index] and shows its model and description without assigning it;
    /// assignment waits for the set-chef button.
    /// </summary>
    private void ChooseAChef(int index) {
        CookChef _chef = ls_Chefs[index]._data as CookChef;
        tempChef = _chef;
        ShowModel((int)_chef.ChefType);
        // The set button is hidden when this chef already sits on stove 1 or 2; stove 1 must have
        // a chef for this check.
        bool isHasSetChef = (Singleton<NStoveMgr>.Instance.dic_Stoves[1].Chef.ChefType == _chef.ChefType) || (Singleton<NStoveMgr>.Instance.dic_Stoves[2].Chef != null && Singleton<NStoveMgr>.Instance.dic_Stoves[2].Chef.ChefType == _chef.ChefType);
        _btnSetChef.Active = !isHasSetChef;
        _lblChefEff.Text = _chef.Des;
        _icoMenuSelBG._t.parent = ls_Chefs[index]._t;
        _icoMenuSelBG._t.localPosition = Vector3.zero;
    }

    private void btnChooseMenuOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        chooseAnyMenu(btn._num);
    }

    /// <summary>
    /// Sells one unit of the current material for Sell DelicacyCoins, e.g. Sell 5 turns one unit
    /// into 5 coins. With none owned, a popup is shown instead.
    /// </summary>
    private void btnSellOnClick(UI_Btn btn) {
        int curMatNum = Singleton<CookRunDataManager>.Instance.GetMaterialNum(curMaterial.Name);
        if (curMatNum == 0) {
            PopPackageLogic.m_pIns.OpenCommonBox(delegate {
                PopPackageLogic.m_pIns.CloseCommonPupupBox();
            }, null, string.Format("{0}食材数量不足！快去收集食材吧~[-]", CKCommon.strEff_Brown), "食材不足", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
            return;
        }
        // Count is lowered before RefreshCurrency so the rebind shows the new value.
        Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(curMaterial.Name, -1);
        GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.DelicacyCoin, curMaterial.Sell);
        RefreshCurrency();
        CreateAddFoodCoinEffect();
        Singleton<CollectManager>.Instance.FoodMaterial(curMaterial.Name, false);
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Sell_FoodMaterial);
        Singleton<AchieveCollectManager>.Instance.MonitorBuyFoodMat(curMaterial.Name, true);
    }

    /// <summary>
    /// Borrows the coin effect from the pool, attaches it to this window and flies it from the
    /// add-coin icon to the coin counter.
    /// </summary>
    private void CreateAddFoodCoinEffect() {
        TweenTriggler tween = PoolManager.Instance.BorrowResource(ef_GetFoodCoin_path, true).GetComponent<TweenTriggler>();
        tween.gameObject.transform.parent = base.transform;
        // Scale is reset after reparenting so the effect does not inherit a leftover scale.
        tween.gameObject.transform.localScale = Vector3.one;
        tween.Trigger(ef_GetFoodCoin_path, _icoAddFoodCoin._t.position, this._icoFoodCoin._t.position);
    }

    /// <summary>
    /// Buys one unit of the current material at Buy per unit, paid in gold for Coin materials and
    /// gems otherwise.
    /// </summary>
    private void btnBuyOnClick(UI_Btn btn) {
        ChipType curMatType = curMaterial.CurType;
        // An unaffordable purchase returns without a message.
        if ((curMatType == ChipType.Coin && !ExMethod.IsCoinEnough(GameRunningData.m_pIns.CurrencyInfoMap, curMaterial.Buy))
            || (curMatType == ChipType.Gem && !ExMethod.IsGemEnough(GameRunningData.m_pIns.CurrencyInfoMap, curMaterial.Buy))) {
            return;
        }
        Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(curMaterial.Name, 1);
        GameRunningData.m_pIns.CurrencyInfoMap[(curMatType == ChipType.Coin ? CURRENCY_TYPE.GOLD : CURRENCY_TYPE.GEM)].UseCurrency(curMaterial.Buy);
        RefreshCurrency();
        Singleton<CollectManager>.Instance.FoodMaterial(curMaterial.Name, true);
        Singleton<AchieveCollectManager>.Instance.MonitorBuyFoodMat(curMaterial.Name, false);
    }

    /// <summary>
    /// Assigns the highlighted chef to the current stove. A locked chef gets a popup offering the
    /// unlock flow instead.
    /// </summary>
    private void btn_btnSetChef(UI_Btn btn) {
        if (!CKCommon.ChefIsUnlock(tempChef)) {
            PopPackageLogic.m_pIns.OpenCommonBox(delegate {
                // Confirming subscribes refreshChefPanel to the role's state change, removing it
                // first so repeated confirms keep a single handler.
                roleRunningInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[(int)tempChef.ChefType].RoleRunningInfoObj;
                roleRunningInfo.m_OnRoleStateChange -= refreshChefPanel;
                roleRunningInfo.m_OnRoleStateChange += refreshChefPanel;
                // ChefType value remembered so refreshChefPanel can highlight this chef again once
                // its state changes.
                selectChefIndex = (int)tempChef.ChefType;
                int roleType = (int)tempChef.ChefType;
                if (roleType == GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang) {
                    PopPackageLogic.m_pIns.ShowPlayboy(false);
                } else {
                    SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(roleType);
                }
                PopPackageLogic.m_pIns.CloseCommonPupupBox();
            }, null, CKCommon.strEff_Brown + "请先解锁角色！[-]", "角色未解锁", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
            return;
        }
        // The calculator is rebuilt so recipe times and material needs use the new chef.
        curChef = tempChef;
        curChefCreate = new NChefCreate(curChef);
        Singleton<CookRunDataManager>.Instance.CurCookStove.Chef = curChef;
        _btnSetChef.Active = false;
        List<CookChef> openChefList = new List<CookChef>();
        foreach (KeyValuePair<CK_ChefType, CookChef> t in Singleton<CookConfigDataManager>.Instance.CookChefDataMap) {
            openChefList.Add(t.Value);
        }
        // Rebinds every chef cell so stove numbers move to the newly assigned chef; ls_Chefs must
        // already exist from onOpenChef.
        for (int j = 0; j < openChefList.Count; j++) {
            ls_Chefs[j]._data = openChefList[j];
            bindChefInfo(ls_Chefs[j]);
        }
    }

    /// <summary>
    /// Rebuilds the chef page after an unlock and re-highlights the pending chef, ChefType value
    /// minus one as list index, overriding onOpenChef's default choice.
    /// </summary>
    private void refreshChefPanel() {
        onOpenChef();
        ChooseAChef(selectChefIndex - 1);
    }

    /// <summary>
    /// Opens the power-ups panel on the Candy option with this window pushed for return.
    /// </summary>
    private void btnAddGemOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    /// <summary>
    /// Opens the food shop with this window pushed for return.
    /// </summary>
    private void btnFoodCoinOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOP);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
    }

    /// <summary>
    /// Opens the power-ups panel on the Gold option.
    /// </summary>
    private void btnAddGoldOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANCREATEFOOD);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    /// <summary>
    /// Returns to the kitchen panel.
    /// </summary>
    private void btn_ReturnOnClick(UI_Btn btn) {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff) {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
    }

    /// <summary>
    /// Places the chef model under _conModel, scaled and positioned from dic_KitModlesInfo for that
    /// role, turned 180 degrees about Y, looping Idle with wings hidden.
    /// </summary>
    private void ShowModel(int roleType) {
        GameObject Model = CKCommon.ShowModelWithType(roleType, 12);
        Model.transform.parent = _conModel._t;
        Model.transform.localScale = Vector3.one * CKCommon.dic_KitModlesInfo[roleType].ChefScale;
        Model.transform.localPosition = CKCommon.dic_KitModlesInfo[roleType].ChefPos;
        Model.transform.rotation = Quaternion.Euler(0, -180, 0);
        Animation _ani = Model.GetComponent<Animation>();
        _ani["Idle"].wrapMode = WrapMode.Loop;
        _ani.Play("Idle");
        Model.GetComponent<Hero>().HideHeroWing();
    }

    /// <summary>
    /// Public entry for selecting a recipe by its index in the current food-type list; the recipe
    /// grid must already be built.
    /// </summary>
    public void LocationAnyMenu(int _index) {
        chooseAnyMenu(_index);
    }
}
