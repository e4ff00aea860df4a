/*
 * Presents the outcome of a finished cooking attempt and lets the player eat or sell the dish. The
 * static ShowFinishedWindow stores the dish, its recipe and an auto flag in static fields and then
 * brings in the panel. The panel's refresh draws the result and credits recipe experience. Eating
 * takes one of two paths, chosen by the dish's IsAddition result. Addition dishes open a chef
 * grid: the player picks and confirms a chef, that role's food effect is applied, and before/after
 * stats are shown. Other dishes replace the single current food effect, after a warning when an
 * effect already exists. Selling grants coin and returns to the kitchen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WCookFinished : BaseWin
{
    #region ui widget

    public UI_Con _conDispose;
    public UI_Con _conEat;
    public UI_Con _conEatFinish;
    public UI_Con _conModel;
    public UI_Ico _icoIocn;
    public UI_Ico _icoMenuSelBG;
    public UI_Ico _icoArrow;
    public UI_Label _lblCookName;
    public UI_Label _lblDelis;
    public UI_Label _lblEffect;
    public UI_Label _lblEffect_Failure;
    public UI_Label _lblSell;
    public UI_Label _lblEff;

    public UI_Con _conShowEffRoot;
    public UI_Label _lblShowEff;
    public UI_Label _lblShowEffAfter;

    public UI_Btn _btnEat;
    public UI_Btn _btnSell;

    public UI_Btn _btnConfirm;
    public UI_Btn _btnCancel;

    public UI_Btn _btnConfirm2;

    public UI_Grid _griRoles;
    public GameObject Pre_ItemRole;
    #endregion

    /// <summary>
    /// These are static so the static ShowFinishedWindow can pass them to the window instance.
    /// Refresh and every click handler read them, so they always describe the last dish passed in.
    /// </summary>
    static CookDelicious food = null;
    static CookBook menu = null;
    static bool isAuto = false;

    public override void InitData()
    {
        // Each widget is fetched by its object name from the NWindow maps, so renaming a child
        // object means changing the matching key here.
        NWindow _window = new NWindow(_t);
        _conDispose = _window.dic_Obj["_conDispose"];
        _conEat = _window.dic_Obj["_conEat"];
        _conEatFinish = _window.dic_Obj["_conEatFinish"];
        _conModel = _window.dic_Obj["_conModel"];
        _icoArrow = _window.dic_Icon["_icoArrow"];
        _icoIocn = _window.dic_Icon["_icoIocn"];
        _icoMenuSelBG = _window.dic_Icon["_icoMenuSelBG"];
        _lblCookName = _window.dic_Label["_lblCookName"];
        _lblDelis = _window.dic_Label["_lblDelis"];
        _lblEffect = _window.dic_Label["_lblEffect"];
        _lblEffect_Failure = _window.dic_Label["_lblEffect_Failure"];
        _lblSell = _window.dic_Label["_lblSell"];
        _lblEff = _window.dic_Label["_lblEff"];

        _conShowEffRoot = _window.dic_Obj["_conShowEffRoot"];
        _lblShowEff = _window.dic_Label["_lblShowEff"];
        _lblShowEffAfter = _window.dic_Label["_lblShowEffAfter"];

        _btnEat = _window.dic_Button["_btnEat"];
        _btnEat.OnClick += btnEatOnClick;
        _btnSell = _window.dic_Button["_btnSell"];
        _btnSell.OnClick += btnSellOnClick;
        _btnConfirm = _window.dic_Button["_btnConfirm"];
        _btnConfirm.OnClick += btnConfirmOnClick;
        _btnCancel = _window.dic_Button["_btnCancel"];
        _btnCancel.OnClick += btnCancelOnClick;
        _btnConfirm2 = _window.dic_Button["_btnConfirm2"];
        _btnConfirm2.OnClick += btnConfirm2OnClick;

        _griRoles = _window.dic_Grid["_griRoles"];
        // The grid's prefab is set here so that AddChild in onOpenRoleEatFood instantiates chef
        // entries from Pre_ItemRole.
        _griRoles._prefab = Pre_ItemRole;
    }

    //show finish window(void)
    public static void ShowFinishedWindow(CookDelicious _food, System.Action _func = null, bool auto = false)
    {
        food = _food;
        // The recipe is looked up by the dish's menu before BringIn so that refresh finds both
        // fields set. The optional callback runs only after the panel has been brought in.
        menu = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[food.Menu];
        isAuto = auto;
        UILogic.m_pIns.BringIn(PANEL_NAME.PANCOOKFINISHED);
        if (_func != null)
        {
            _func();
        }
    }

    public override void OnWindow_Create()
    {

    }

    public override void OnWindow_Refresh()
    {
        // Recipe experience is added on every refresh, but only for dishes that were not
        // auto-cooked.
        if (!isAuto)
        {
            Singleton<CookRunDataManager>.Instance.CookExp += menu.Exp;
        }

        // A failed dish gets a fixed failure icon and title with a purple gradient. Its effect
        // labels are hidden and only the failure text is shown.
        if (food.Quality == CK_FoodQuality.Faild)
        {
            //失败
            _icoIocn.SetIcon(ATLAS_TYPE.FOOD_ATLAS, "Failure", true);
            _icoIocn.Snap();
            _lblCookName._label.gradientTop = new Color(0.9f, 0.89f, 0.9255f);
            _lblCookName._label.gradientBottom = new Color(0.5255f, 0.498f, 0.663f);
            _lblCookName._label.effectColor = new Color(0.27f, 0.125f, 0.537f);
            _lblCookName.Text = "烹饪失败";
            _lblEffect_Failure._g.SetActive(true);
            _lblEff._g.SetActive(false);
            _lblEffect._g.SetActive(false);
            SoundController.m_pIns.PlaySoundByName("Cookfail", false);
        }
        else
        {
            _icoIocn.SetIcon(ATLAS_TYPE.FOOD_ATLAS, CKCommon.GetMenuIconName(menu), true);
            _icoIocn.Snap();
            // This default is kept for any quality outside the three cases below.
            string soundName = "FoodOver01";
            switch(food.Quality)
            {
                case CK_FoodQuality.Normal:
                    _lblCookName._label.gradientTop = new Color(0.765f, 0.965f, 0.455f);
                    _lblCookName._label.gradientBottom = new Color(0.31765f, 0.95f, 0.25f);
                    _lblCookName._label.effectColor = new Color(0.0353f, 0.52f, 0.16863f);
                    soundName = "FoodOver01";
                    break;
                    
                case CK_FoodQuality.Good:
                    _lblCookName._label.gradientTop = new Color(0.596f, 1f, 0.975f);
                    _lblCookName._label.gradientBottom = new Color(0.2551f, 0.7765f, 0.95f);
                    _lblCookName._label.effectColor = new Color(0.114f, 0.353f, 0.843f);
                    soundName = "FoodOver02";
                    break;

                case CK_FoodQuality.Perfect:
                    _lblCookName._label.gradientTop = new Color(1f, 1f, 0.741f);
                    _lblCookName._label.gradientBottom = new Color(0.95f, 0.855f, 0.25f);
                    _lblCookName._label.effectColor = new Color(0.843f, 0.33f, 0.114f);
                    soundName = "FoodOver03";
                    break;
            }
            // The title joins the enum descriptions of the quality and the menu.
            _lblCookName.Text = EnumTool.GetDesc(food.Quality) + EnumTool.GetDesc(food.Menu);
            _lblEffect_Failure._g.SetActive(false);
            // The effect text is cached in curEffString because the overwrite warning and the
            // effect tip shown after eating reuse it.
            curEffString = Singleton<CookConfigDataManager>.Instance.GetFoodEffectStr(menu, food);
            _lblEffect.Text = curEffString;
            _lblEff._g.SetActive(true);
            _lblEffect._g.SetActive(true);
            SoundController.m_pIns.PlaySoundByName(soundName, false);
        }
        _lblDelis.Text = "美味值:" + food.DN.ToString();
        _lblSell.Text = "X" + food.Price.ToString();

        // A failed dish cannot be eaten, but the sell button stays available.
        _btnEat.Active = (food.Quality == CK_FoodQuality.Faild) ? false : true;
    }

    /// <summary>
    /// Closing makes the dispose container the visible one again, so the next opening starts at the
    /// eat-or-sell choice. It also clears the unlock callback so a late role-state change cannot
    /// touch this window.
    /// </summary>
    public override void OnWindow_Disable()
    {
        base.OnWindow_Disable();
        _conEat._g.SetActive(false);
        _conDispose._g.SetActive(true);
        _conEatFinish._g.SetActive(false);

        if (Singleton<CookRunDataManager>.Instance.CurCookStove.Chef != null)
        {
            WKitchen.Instance.ShowModel((int)Singleton<CookRunDataManager>.Instance.CurCookStove.Chef.ChefType);
        }

        if (roleRunningInfo != null)
        {
            roleRunningInfo.m_OnRoleStateChange = null;
        }
    }

    void btnConfirm2OnClick(UI_Btn btn)
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
    }

    void btnConfirmOnClick(UI_Btn obj)
    {
        // curSelectRole starts at 1 and btnEat_Onclick updates it only for unlocked chefs. The
        // unlock check is repeated here before any effect is applied.
        int roleType = curSelectRole;
        if (!CKCommon.ChefIsUnlock(Singleton<CookConfigDataManager>.Instance.CookChefDataMap[(CK_ChefType)roleType]))
        {
            PopPackageLogic.m_pIns.CommonFailTip.ShowExPanel("角色尚未解锁!", null);
            PopPackageLogic.m_pIns.CommonFailTip.HideTitleSprite();
            return;
        }
        onEatFood(roleType);
        SoundController.m_pIns.PlaySoundByName("LevelUP", false);
    }

    void btnCancelOnClick(UI_Btn obj)
    {
        _conEat._g.SetActive(false);
        _conDispose._g.SetActive(true);
        _conEatFinish._g.SetActive(false);
    }

    /// <summary>
    /// In the pair returned by IsLimit, Key marks the dish's Type1 attribute as capped and Value
    /// marks Type2. When either is capped, a confirm box names the capped attribute (Type1 wins
    /// when both are capped). Only the continue button goes on to stillEat.
    /// </summary>
    void onEatFood(int roleType)
    {
        NFoodEffect eff = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(roleType);
        KeyValuePair<bool, bool> kv = eff.IsLimit(food);
        if (kv.Key || kv.Value)
        {
            string attr = null;
            if (kv.Key)
            {
                attr = getBuffStr(food.Type1);
            }
            else
            {
                attr = getBuffStr(food.Type2);
            }
            PopPackageLogic.m_pIns.OpenCommonBox(
                () =>
                {
                    stillEat(eff, roleType);
                    PopPackageLogic.m_pIns.CloseCommonPupupBox();
                },
                () =>
                {
                    PopPackageLogic.m_pIns.CloseCommonPupupBox();
                },
                "[984015]" + attr + "已达上限，食用美食将无法继续提升，确定还要吃么[-]",
                "属性已满", "继续吃", "取消");
        }
        else
        {
            stillEat(eff, roleType);
        }
    }

    /// <summary>
    /// Maps the four effect kinds to display names; any other value yields an empty string.
    /// </summary>
    string getBuffStr(CK_Effect _eff)
    {
        if (_eff == CK_Effect.AddAtk)
        {
            return "攻击力";
        }
        else if (_eff == CK_Effect.AddScore)
        {
            return "分数加成";
        }
        else if (_eff == CK_Effect.AddCoin)
        {
            return "金币加成";
        }
        else if (_eff == CK_Effect.AddScoreLv)
        {
            return "分数等级";
        }
        return string.Empty;
    }

    /// <summary>
    /// Switches to the eat-finished container and shows the chosen chef. It then reads the role's
    /// property table at the level of its HP property.
    /// </summary>
    void stillEat(NFoodEffect eff, int roleType)
    {
        _conEat._g.SetActive(false);
        _conDispose._g.SetActive(false);
        _conEatFinish._g.SetActive(true);
        ShowModel(roleType);

        GameLogicNew.RoleLogicNew.RoleRunningInfoBase roleInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[roleType].RoleRunningInfoObj;
        int roleLv = roleInfo.GetPropertyCurLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP);
        IDictionary<int, float> dic = Singleton<RolePropertyManager>.Instance.GetHeroPropertyLevelMapByLevel(roleType, roleLv);
        float atk = dic[GameLogicNew.RoleLogicNew.RolePropertyType.Attack];
        int atkBuff = (int)dic[GameLogicNew.RoleLogicNew.RolePropertyType.ScoreBuff];
        int goldBuff = (int)dic[GameLogicNew.RoleLogicNew.RolePropertyType.CoinBuff];
        int scoreRatingTimes = (int)dic[GameLogicNew.RoleLogicNew.RolePropertyType.ScoreRatingTimes];

        // The "before" sums use the effect's additions as they stand before EatFood. The "after"
        // sums repeat the same sums once EatFood has run, so they show whatever EatFood changed.
        // Example: base attack 100 with AttackAdd 5 before and 8 after displays 105 then 108.
        int before_atk = (int)atk + eff.AttackAdd;
        int before_atkBuff = atkBuff + eff.ScoreAdd;
        int before_goldBuff= goldBuff + eff.CoinAdd;
        int before_scoreRatingTimes = scoreRatingTimes + eff.ScoreLevel;

        KeyValuePair<bool, bool> kv = eff.EatFood(food);

        int after_atk = (int)atk + eff.AttackAdd;
        int after_atkBuff = atkBuff + eff.ScoreAdd;
        int after_goldBuff = goldBuff + eff.CoinAdd;
        int after_scoreRatingTimes = scoreRatingTimes + eff.ScoreLevel;

        // The position is reset on every eat and shifted 39 units left only when Type1 is capped.
        _conShowEffRoot._t.localPosition = Vector3.zero;
        if (kv.Key)
        {
            _conShowEffRoot._t.localPosition = new Vector3(-39f, 0f, 0f);
        }
        // The Type1 switch sets both labels, and the Type2 switch appends a second line to each.
        // The cap marker follows kv.Key for Type1 and kv.Value for Type2; when there is no cap,
        // the null concatenates as nothing. An effect type outside the four cases leaves the
        // labels unchanged.
        string attr = getBuffStr(food.Type1);
        switch (food.Type1)
        {
            case CK_Effect.AddAtk:
                _lblShowEff.Text = attr + ": " + before_atk;
                _lblShowEffAfter.Text = after_atk + ((kv.Key) ? "(上限)" : null);
                break;
            case CK_Effect.AddScore:
                _lblShowEff.Text = attr + ": " + before_atkBuff + "%";
                _lblShowEffAfter.Text = after_atkBuff + "%" + ((kv.Key) ? "(上限)" : null);
                break;
            case CK_Effect.AddCoin:
                _lblShowEff.Text = attr + ": " + before_goldBuff + "%";
                _lblShowEffAfter.Text = after_goldBuff + "%" + ((kv.Key) ? "(上限)" : null);
                break;
            case CK_Effect.AddScoreLv:
                _lblShowEff.Text = attr + ": " + before_scoreRatingTimes;
                _lblShowEffAfter.Text = after_scoreRatingTimes + ((kv.Key) ? "(上限)" : null);
                break;
        }
        attr = getBuffStr(food.Type2);
        switch (food.Type2)
        {
            case CK_Effect.AddAtk:
                _lblShowEff.Text += "\n" + attr + ": " + before_atk;
                _lblShowEffAfter.Text += "\n" + after_atk + ((kv.Value) ? "(上限)" : null);
                break;
            case CK_Effect.AddScore:
                _lblShowEff.Text += "\n" + attr + ": " + before_atkBuff + "%";
                _lblShowEffAfter.Text += "\n" + after_atkBuff + "%" + ((kv.Value) ? "(上限)" : null);
                break;
            case CK_Effect.AddCoin:
                _lblShowEff.Text += "\n" + attr + ": " + before_goldBuff + "%";
                _lblShowEffAfter.Text += "\n" + after_goldBuff + "%" + ((kv.Value) ? "(上限)" : null);
                break;
            case CK_Effect.AddScoreLv:
                _lblShowEff.Text += "\n" + attr + ": " + before_scoreRatingTimes;
                _lblShowEffAfter.Text += "\n" + after_scoreRatingTimes + ((kv.Value) ? "(上限)" : null);
                break;
        }

        // The eaten dish is recorded together with the name of the chef who ate it.
        Singleton<CollectManager>.Instance.EatFood(food, Singleton<GameRunningInfo>.Instance.RoleConfigMap[roleType].RoleName);
    }

    void ShowModel(int roleType)
    {
        // The model is parented under the model container with a per-role scale and position from
        // dic_KitModlesInfo. It is then turned 180 degrees about Y, set to loop its Idle clip, and
        // shown with its wing hidden.
        GameObject go = CKCommon.ShowModelWithType((int)roleType, 13);
        go.transform.parent = _conModel._t;
        go.transform.localScale = Vector3.one * CKCommon.dic_KitModlesInfo[(int)roleType].FoodAddtionScale;
        go.transform.localPosition = CKCommon.dic_KitModlesInfo[(int)roleType].FoodAddtionPos;
        go.transform.rotation = Quaternion.Euler(0, -180, 0);
        Animation anim = go.GetComponent<Animation>();
        anim["Idle"].wrapMode = WrapMode.Loop;
        anim.Play("Idle");
        go.GetComponent<Hero>().HideHeroWing();
    }

    void btnEatOnClick(UI_Btn _btn)
    {
        // Addition dishes go to chef selection, and all others go to the current-effect overwrite
        // flow.
        bool isAdd = food.IsAddition();
        if (isAdd)
        {
            _conDispose._g.SetActive(false);
            _conEat._g.SetActive(true);

            onOpenRoleEatFood();
        }
        else
        {
            eatUnAdditionFoodWarning();

            //引导点击
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
                DialogManager.m_pIns.ForceClick(new Vector3(-126f,460f,0f),"FingerAnim",null,1f);
            }
        }
        //chengjiu
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Role_Eat_Food);
    }

    void eatUnAdditionFoodWarning()
    {
        // When an effect is already active, the box shows its text next to the new effect, and
        // only continue applies the new one. With no active effect, the dish is applied directly.
        CookDelicious effectfood = Singleton<NRoleFoodEffMgr>.Instance.CurFoodEffect;

        if (effectfood!=null)
        {
            string str = Singleton<CookConfigDataManager>.Instance.GetFoodEffectStr(menu, effectfood);
            str = "[94411A]当前已有美食效果：\n" + str + "\n\n食用后将有美食效果：\n" + curEffString + "[-]" + "[B16C4E]\n\n食用会覆盖当前效果!!\n是否继续食用呢？[-]";
            PopPackageLogic.m_pIns.OpenCommonBox(
                () =>
                {
                    PopPackageLogic.m_pIns.CloseCommonPupupBox();
                    onEatUnAdditionFood();
                },
                () =>
                {
                    PopPackageLogic.m_pIns.CloseCommonPupupBox();
                },
                str, "注意!");
        }
        else
        {
            onEatUnAdditionFood();
        }
    }

    WGetFoodEffectTip _panGetFoodEffectTipObj;
    /// <summary>
    /// The tip is registered and initialised on first access only, and the same instance is reused
    /// afterwards.
    /// </summary>
    WGetFoodEffectTip panGetFoodEffectTipObj
    {
        get
        {
            if (null == _panGetFoodEffectTipObj)
            {
                _panGetFoodEffectTipObj = PopPackageLogic.m_pIns.RegistTip<WGetFoodEffectTip>("panGetFoodEffectTip");
                _panGetFoodEffectTipObj.Init(this);
            }
            return _panGetFoodEffectTipObj;
        }
    }

    void onEatUnAdditionFood()
    {
        // The effect text is read before applying the dish and is then bound to the tip that is
        // shown.
        string str = curEffString;
        eatUnAdditionFood();

        panGetFoodEffectTipObj.Bind(str);
        panGetFoodEffectTipObj.gameObject.SetActive(true);
    }


    /// <summary>
    /// UpdateCurrentEffect swaps in this dish as the current effect. The collection record uses
    /// "None" in place of a role name because this effect is not tied to a chef.
    /// </summary>
    void eatUnAdditionFood()
    {
        Singleton<NRoleFoodEffMgr>.Instance.UpdateCurrentEffect(food);
        PopPackageLogic.m_pIns.CloseCommonPupupBox();

        Singleton<CollectManager>.Instance.EatFood(food, "None");
    }

    List<UI_Item> ls_Roles;
    /// <summary>
    /// The first call builds one entry per chef, numbered 1 to Count, and looks each one up as
    /// (CK_ChefType)i, so chef types must run contiguously from 1. Later calls only rebind the
    /// existing entries, which refreshes their lock icons.
    /// </summary>
    void onOpenRoleEatFood()
    {
        if (null == ls_Roles)
        {
            ls_Roles = new List<UI_Item>();
            for (int i=1;i<=Singleton<CookConfigDataManager>.Instance.CookChefDataMap.Count;i++)
            {
                UI_Item tItem = _griRoles.AddChild(_griRoles._t);
                tItem._num = i;
                tItem._data = Singleton<CookConfigDataManager>.Instance.CookChefDataMap[(CK_ChefType)i];

                BindItemInfo(tItem);

                ls_Roles.Add(tItem);
            }
            _griRoles.RePosition();
        }
        else
        {
            for (int i = 0; i < ls_Roles.Count; i++)
            {
                BindItemInfo(ls_Roles[i]);
            }
        }
    }

    void BindItemInfo(UI_Item item)
    {
        CookChef data = item._data as CookChef;
        UI_Ico _icoRole;
        UI_Btn _btnEat;
        UI_Ico _icoLock;
        NWindow _window1 = new NWindow(item._t);
        _icoRole = _window1.dic_Icon["_icoRole"];
        _btnEat = _window1.dic_Button["_btnEat"];
        _icoLock = _window1.dic_Icon["_icoLock"];

        // Removing the handler before adding it keeps exactly one subscription when an entry is
        // bound again.
        _btnEat.OnClick -= btnEat_Onclick;
        _btnEat.OnClick += btnEat_Onclick;
        _btnEat._num = item._num;
        _icoLock.Active = !CKCommon.ChefIsUnlock(data);
        // The icon name is "Role" followed by the chef type's integer value.
        _icoRole.SetIcon("Role" + (int)data.ChefType);
    }

    void btnSellOnClick(UI_Btn _btn)
    {
        // Selling is ignored while the tutorial is active.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.DelicacyCoin, food.Price);

        //chengjiu
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Sell_Food);

        WKitchen.Instance.CreateAddFoodCoinEffect();
        UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
    }

    /// <summary>
    /// curSelectRole holds the chef number that confirm will use. curEffString holds the new effect
    /// text set during refresh.
    /// </summary>
    int curSelectRole = 1;
    string curEffString = string.Empty;
    /// <summary>
    /// For a locked chef, any earlier callback is replaced by one that selects this chef and
    /// rebinds the grid when the role's state changes. An unlock popup then opens, with
    /// ZhuangZhuang using a separate popup. An unlocked chef is selected at once, and the highlight
    /// is moved under the button's parent.
    /// </summary>
    void btnEat_Onclick(UI_Btn btn)
    {
        CookChef chef = Singleton<CookConfigDataManager>.Instance.CookChefDataMap[(CK_ChefType)btn._num];
        if (!CKCommon.ChefIsUnlock(chef))
        {
            if (roleRunningInfo != null)
            {
                roleRunningInfo.m_OnRoleStateChange = null;
            }
            roleRunningInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[(int)chef.ChefType].RoleRunningInfoObj;
            roleRunningInfo.m_OnRoleStateChange += () =>
                {
                    curSelectRole = btn._num;
                    _icoMenuSelBG._t.transform.parent = btn._t.parent;
                    _icoMenuSelBG._t.localPosition = Vector3.zero;

                    onOpenRoleEatFood();
                    
                };
            if (chef.ChefType == CK_ChefType.ZhuangZhuang)
            {
                PopPackageLogic.m_pIns.ShowPlayboy(false);
            }
            else
            {
                SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop((int)chef.ChefType);
            }
            return;
        }

        curSelectRole = btn._num;
        _icoMenuSelBG._t.transform.parent = btn._t.parent;
        _icoMenuSelBG._t.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The role whose state-change callback is currently attached; it is cleared on close and when
    /// another locked chef is chosen.
    /// </summary>
    public GameLogicNew.RoleLogicNew.RoleRunningInfoBase roleRunningInfo;
    static System.Action sc = null;
}
