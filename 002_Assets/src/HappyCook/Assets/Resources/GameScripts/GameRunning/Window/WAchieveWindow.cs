/*
 * Shows one achievement stage at a time as nine buttons, each placed in a slot by its
 * achievement's Location, and lets the player claim rewards, claim the stage reward and page
 * between stages. InitData must run before OnWindow_Create, because OnWindow_Create reads arr_btns
 * to cache each button's Animation, and Refresh needs both. OnWindow_Refresh loads the manager's
 * current stage into curStage, then Refresh rebuilds every button, counts claimed items into
 * completeNum, picks the normal or upgrade container and re-selects curIndex through
 * OnClick_Select, which sets curItem. Claiming goes through AchieveManager.ReceiveRewards, whose
 * callback spawns a pooled fly-to-counter effect from the path held in ef_GetCoin_path. Page
 * changes are throttled by a 0.75 second timer advanced in OnWindow_Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

/// <summary>
/// A BaseWin whose public widget fields are filled by InitData from the window's name-keyed lookup
/// tables, not by the inspector.
/// </summary>
public class WAchieveWindow : BaseWin
{
    #region UI_Type

    #region 父容器
    /// <summary>
    /// _conButtons carries the Animation played on page change; Refresh always shows exactly one of
    /// _conNormal and _conUpgrade, since their two conditions are complements.
    /// </summary>
    public UI_Con _conButtons;
    public UI_Con _conNormal;
    public UI_Con _conUpgrade;
    #endregion

    #region 图片
    /// <summary>
    /// _icoReward shows the selected item's reward, _icoHintReward and _icoUpgradeReward the stage
    /// reward, and _icoGold and _icoCandy are the end points of the flying reward effect.
    /// </summary>
    public UI_Ico _icoReward;
    public UI_Ico _icoHintReward;
    public UI_Ico _icoSelect;
    public UI_Ico _icoUpgradeReward;
    public UI_Ico _icoGold;
    public UI_Ico _icoCandy;
    
    #endregion

    #region 标签
    public UI_Label _lblAchTitle;
    public UI_Label _lblGemNum;
    public UI_Label _lblGoldNum;
    public UI_Label _lblHaveAward;
    public UI_Label _lblNum;
    public UI_Label _lblTarget;
    public UI_Label _lblTitle;
    public UI_Label _lblHint;
    public UI_Label _lblHintNum;
    public UI_Label _lblUpgradeNum;
    #endregion

    #region 按钮控件
    public UI_Btn _btnGem;
    public UI_Btn _btnGold;

    /// <summary>
    /// Button N stands for AchieveTargetType N; Refresh writes index N-1 into the button's _num.
    /// </summary>
    public UI_Btn _btnAch1;
    public UI_Btn _btnAch2;
    public UI_Btn _btnAch3;
    public UI_Btn _btnAch4;
    public UI_Btn _btnAch5;
    public UI_Btn _btnAch6;
    public UI_Btn _btnAch7;
    public UI_Btn _btnAch8;
    public UI_Btn _btnAch9;
    public UI_Btn _btnBack;
    public UI_Btn _btnGoto;
    public UI_Btn _btnUpgrade;
    public UI_Btn _btnLeft;
    public UI_Btn _btnRight;
    public UI_Btn _btnHint;
    public UI_Btn _btnReceive;
    public UI_Btn _btnFinish;
    #endregion

    #endregion

    #region State_Property

    /// <summary>
    /// Array order fixes each button's _num, which also indexes arr_Animations and arr_Effects.
    /// </summary>
    private UI_Btn[] arr_btns;

    /// <summary>
    /// Shown only while the prop or running target is reached but unclaimed on the manager's
    /// current stage.
    /// </summary>
    [SerializeField]
    private GameObject plane_Prop;
    [SerializeField]
    private GameObject plane_Running;
    /// <summary>
    /// Parked far out of view on refresh and moved to local origin just before it plays.
    /// </summary>
    [SerializeField]
    private ParticleSystem rewardEffect;

    /// <summary>
    /// Slot transforms indexed by Location - 1 when placing buttons, and by curIndex as the start
    /// point of the reward fly effect.
    /// </summary>
    public Transform[] arr_ButtonsPos;
    /// <summary>
    /// Built in OnWindow_Create with one entry per button, in arr_btns order; arr_Effects is
    /// indexed in step with it.
    /// </summary>
    private Animation[] arr_Animations;
    public GameObject[] arr_Effects;
    
    /// <summary>
    /// Item of the last selected button; the receive and goto handlers act on it.
    /// </summary>
    AchieveItem curItem;
    /// <summary>
    /// Claimed items on the shown stage: reset in Refresh, then incremented by each BindInfo call
    /// that sees a completed item.
    /// </summary>
    int completeNum = 0;
    /// <summary>
    /// The stage on screen, which can differ from AchieveManager.CurStage while the player pages.
    /// </summary>
    AchieveStage curStage;
    /// <summary>
    /// Kept across refreshes so the selection survives them; the back button resets it to 0.
    /// </summary>
    int curIndex = 0;
    /// <summary>
    /// -1 means the stored value has not been read yet; see the AchieveFinish property.
    /// </summary>
    int achieveFinish = -1;                                                 //成就是否全部完成
    /// <summary>
    /// canChangePage and timer throttle paging: a page change clears the flag, and OnWindow_Update
    /// sets it again after 0.75 s.
    /// </summary>
    bool canChangePage = false;
    float timer = 0f;
    Animation changePageAnim;
    private bool canReceive = true;

    #endregion

    /// <summary>
    /// Set in InitData; the achievement callback in OnWindow_Create checks this instance's active
    /// state through it.
    /// </summary>
    public static WAchieveWindow m_pIns;

    /// <summary>
    /// Written just before each CreateAddFoodCoinEffect call, which borrows and triggers the effect
    /// from this path.
    /// </summary>
    private string ef_GetCoin_path;

    //成就类型和厨房按钮的类型的映射关系
    Dictionary<CK_MenuType, AchieveType> dic_CookMenuMap = new Dictionary<CK_MenuType, AchieveType>()
    {
        {CK_MenuType.EggTomatoes,AchieveType.Achieve_Create_EggTomatoes},
        {CK_MenuType.Fruiter,AchieveType.Achieve_Create_Fruiter}
    };

    /// <summary>
    /// Each widget is looked up by its object name. All nine achievement buttons share
    /// OnClick_Select, which tells them apart by the _num that Refresh assigns.
    /// </summary>
    public override void InitData()
    {
        NWindow pWin = new NWindow(_t);

        _conButtons = pWin.dic_Obj["_conButtons"];
        _conNormal = pWin.dic_Obj["_conNormal"];
        _conUpgrade = pWin.dic_Obj["_conUpgrade"];

        _icoReward = pWin.dic_Icon["_icoReward"];
        _icoHintReward = pWin.dic_Icon["_icoHintReward"];
        _icoSelect = pWin.dic_Icon["_icoSelect"];
        _lblAchTitle = pWin.dic_Label["_lblAchTitle"];
        _lblHaveAward = pWin.dic_Label["_lblHaveAward"];
        _lblGemNum = pWin.dic_Label["_lblGemNum"];
        _lblGoldNum = pWin.dic_Label["_lblGoldNum"];
        _lblNum = pWin.dic_Label["_lblNum"];
        _lblTarget = pWin.dic_Label["_lblTarget"];
        _lblTitle = pWin.dic_Label["_lblTitle"];
        _lblHint = pWin.dic_Label["_lblHint"];
        _lblHintNum = pWin.dic_Label["_lblHintNum"];
        _lblUpgradeNum = pWin.dic_Label["_lblUpgradeNum"];
        _icoUpgradeReward = pWin.dic_Icon["_icoUpgradeReward"];
        _icoGold = pWin.dic_Icon["_icoGold"];
        _icoCandy = pWin.dic_Icon["_icoCandy"];

        _btnAch1 = pWin.dic_Button["_btnAch1"];
        _btnAch1.OnClick += OnClick_Select;
        _btnAch2 = pWin.dic_Button["_btnAch2"];
        _btnAch2.OnClick += OnClick_Select;
        _btnAch3 = pWin.dic_Button["_btnAch3"];
        _btnAch3.OnClick += OnClick_Select;
        _btnAch4 = pWin.dic_Button["_btnAch4"];
        _btnAch4.OnClick += OnClick_Select;
        _btnAch5 = pWin.dic_Button["_btnAch5"];
        _btnAch5.OnClick += OnClick_Select;
        _btnAch6 = pWin.dic_Button["_btnAch6"];
        _btnAch6.OnClick += OnClick_Select;
        _btnAch7 = pWin.dic_Button["_btnAch7"];
        _btnAch7.OnClick += OnClick_Select;
        _btnAch8 = pWin.dic_Button["_btnAch8"];
        _btnAch8.OnClick += OnClick_Select;
        _btnAch9 = pWin.dic_Button["_btnAch9"];
        _btnAch9.OnClick += OnClick_Select;
        _btnHint = pWin.dic_Button["_btnHint"];
        _btnHint.OnClick += OnClick_btnHint;
        _btnReceive = pWin.dic_Button["_btnReceive"];
        _btnReceive.OnClick += OnClick_btnReceive;
        _btnFinish = pWin.dic_Button["_btnFinish"];
        _btnFinish.OnClick += btnFinish_OnClick;

        _btnGoto = pWin.dic_Button["_btnGoto"];
        _btnGoto.OnClick += OnClick_btnGoto;
        _btnBack = pWin.dic_Button["_btnBack"];
        _btnBack.OnClick += OnClick_btnBack;
        _btnUpgrade = pWin.dic_Button["_btnUpgrade"];
        _btnUpgrade.OnClick += OnClick_btnUpgrade;
        _btnLeft = pWin.dic_Button["_btnLeft"];
        _btnLeft.OnClick += OnClick_btnLeft;
        _btnRight = pWin.dic_Button["_btnRight"];
        _btnRight.OnClick += OnClick_btnRight;

        _btnGem = pWin.dic_Button["_btnGem"];
        _btnGem.OnClick += OnClick_btnGem;
        _btnGold = pWin.dic_Button["_btnGold"];
        _btnGold.OnClick += OnClick_btnGold;

        arr_btns = new UI_Btn[] { _btnAch1, _btnAch2, _btnAch3, _btnAch4, _btnAch5, _btnAch6, _btnAch7, _btnAch8, _btnAch9 };

        // Must run before OnWindow_Create registers callbacks that read m_pIns.
        m_pIns = this;
    }

    /// <summary>
    /// Lazily reads the stored AchieveFinish value (default 0) once, then serves the cached field.
    /// OnClick_btnUpgrade sets it to 1 when the last stage's reward is claimed, which keeps the
    /// normal container showing from then on.
    /// </summary>
    int AchieveFinish
    {
        get
        {
            if (achieveFinish == -1)
            {
                achieveFinish = LocalInfoLogic.m_pIns.GetInt("AchieveFinish", 0);
            }
            return achieveFinish;
        }
        set
        {
            // The setter writes the cache and the stored value together so they stay in step.
            achieveFinish = value;
            LocalInfoLogic.m_pIns.SetInt("AchieveFinish", value);
        }
    }

    /// <summary>
    /// Needs curStage set and arr_Animations built. It stops looping effects first, then redraws
    /// stage info and all nine buttons, and finally re-selects the current button so the detail
    /// pane matches the new data.
    /// </summary>
    public void Refresh( )
    {
        stopAllAnimationsAndEffect();

        // Paging stops at levels 1 and 9, so the stage map is expected to hold levels 1 through 9.
        _btnLeft.Active = curStage.Level == 1 ? false : true;
        _btnRight.Active = curStage.Level == 9 ? false : true;

        MailAwardIconTools.m_pIns.SetSprite(ref _icoUpgradeReward._sp, curStage.RewardType, ATTACHICON_TYPE.MAIN);
        _icoUpgradeReward.Snap(new Vector2(45, 45), 0.9f);
        _lblUpgradeNum.Text = "x" + curStage.RewardNum;

        MailAwardIconTools.m_pIns.SetSprite(ref _icoHintReward._sp, curStage.RewardType, ATTACHICON_TYPE.MAIN);
        _icoHintReward.Snap(new Vector2(28.0f, 28.0f), 0.9f);
        _lblHintNum.Text = "x" + curStage.RewardNum;
        _lblAchTitle.Text = curStage.Tittle;

        // Must be reset before the loop, because BindInfo only ever adds to it.
        completeNum = 0;
        for (int i = 0; i < arr_btns.Length; i++)
        {
            arr_btns[i]._num = i;

            // For i = 0 this fetches the item for target type 1 on the shown stage.
            AchieveItem pItem = AchieveCollectManager.AchieveManager.GetItemByTargetType((AchieveTargetType)(i + 1), curStage.Level);
            arr_btns[i]._data = pItem;
            // Example: an achievement with Location 4 puts its button in arr_ButtonsPos[3], at
            // that slot's origin.
            arr_btns[i]._t.parent = arr_ButtonsPos[pItem.GetAchievement().Location - 1];
            arr_btns[i]._t.localPosition = Vector2.zero;

            changeRailColor(arr_btns[i]);
            BindInfo(arr_btns[i]);
        }

        //判断中间成就按钮是否全部领取，领取完成，则切换到升级界面，否则，显示成就界面
        int count = Singleton<CookConfigDataManager>.Instance.AchieveStageMap.Count;
        // Example: with all 9 claimed and AchieveFinish 0, only the upgrade container shows; once
        // AchieveFinish is 1, the normal one shows again.
        _conNormal.Active = (completeNum < arr_btns.Length || AchieveFinish == 1);
        _conUpgrade.Active = (completeNum >= arr_btns.Length && AchieveFinish != 1);


        //判断是否完成全部阶段的成就，则显示领取,否则，显示升级
        if (_conUpgrade.Active && Singleton<AchieveManager>.Instance.CurStage == count)
        {
            // On the final stage the upgrade button's child label text is replaced, because that
            // click grants the reward without moving up a stage.
            UI_Label label = new UI_Label(_btnUpgrade._t.Find("lblUp"));
            label.Text = "领取";
        }

        _lblHint.Text = string.Format("完成{0}的全部任务将获得", curStage.Tittle);

        // Re-selecting refreshes the detail pane from the item just rebound to that button.
        OnClick_Select(arr_btns[curIndex]);
    }

    /// <summary>
    /// Styles a button by its row: Location 1-3 uses the 01 sprite set, 4-6 the 02 set, and
    /// anything higher the 03 set, each with its own label color.
    /// </summary>
    private void changeRailColor(UI_Btn _btn)
    {
        AchieveItem _item = _btn._data as AchieveItem;


        UI_Ico im_rail = new UI_Ico(_btn._t.Find("icoRail"));
        UI_Label lbl_type = new UI_Label(_btn._t.Find("lblType"));

        if (_item.GetAchievement().Location <= 3)
        {
            _btn._sp.spriteName = "CJ_BG01";
            im_rail.SetIcon("CJ_CD01");

            lbl_type._label.color = new Color(0.46666667f, 0.02745098f, 0.52156866f);
        }
        else if (_item.GetAchievement().Location <= 6)
        {
            _btn._sp.spriteName = "CJ_BG02";
            im_rail.SetIcon("CJ_CD02");

            lbl_type._label.color = new Color(0.0f, 0.28235295f, 0.52156866f);
        }
        else
        {
            _btn._sp.spriteName = "CJ_BG03";
            im_rail.SetIcon("CJ_CD03");

            lbl_type._label.color = new Color(0.61960787f, 0.105882354f, 0.14509805f);
        }

    }

    /// <summary>
    /// Binds one button's look relative to the manager's progress. On the current or a future stage
    /// it colors by progress, starts the claim animation, sets lock and gray, and counts claims. On
    /// a past stage every button reads as completed and ungrayed.
    /// </summary>
    void BindInfo(UI_Btn _btn)
    {
        AchieveItem item = _btn._data as AchieveItem;
        UI_Label lbl_type = new UI_Label(_btn._t.Find("lblType"));
        UI_Ico icoLock = new UI_Ico(_btn._t.Find("icoLock"));
        if (AchieveCollectManager.AchieveManager.CurStage <= curStage.Level)
        {
            if (item.Arrived)
            {
                //已达成条件但未领取
                _btn._sp.color = new Color(0f, 1f, 0.21568628f);
                // The animation, effect and extra plane start only for unclaimed items on the
                // manager's current stage, never on future pages.
                if (!item.Complete && AchieveCollectManager.AchieveManager.CurStage == curStage.Level)
                {
                    // _num indexes the animation and effect for this button.
                    arr_Animations[_btn._num].Play();
                    arr_Effects[_btn._num].SetActive(true);


                    AchieveTargetType enumType = (AchieveTargetType)(_btn._num + 1);
                    if (enumType == AchieveTargetType.Achieve_Target_Prop)
                    {
                        plane_Prop.SetActive(true);
                    }
                    if (enumType == AchieveTargetType.Achieve_Target_Running)
                    {
                        plane_Running.SetActive(true);
                    }
                }
            }
            else
            {
                //未达成条件
                _btn._sp.color = Color.white;

            }
            // Completed items show the completed text; others show their target type's
            // description.
            lbl_type.Text = item.Complete ? "已完成" : EnumTool.GetDesc(item.GetAchievement().TargetType);
            //已完成数
            if (item.Complete) completeNum++;
            // Locked when the achievement belongs to a stage above the manager's current one.
            icoLock.Active = item.GetAchievement().Stage > Singleton<AchieveManager>.Instance.CurStage;
            // Grayed when locked or not yet reached, so reached items stay full color.
            setChildGray(icoLock.Active || !item.Arrived, _btn._t);
        }
        else
        {
            // Past stages are fully claimed, so no count or progress check is needed.
            lbl_type.Text = "已完成";
            icoLock.Active = false;
            setChildGray(icoLock.Active, _btn._t);
        }
    }

    //置灰或展开孩子容器
    private void setChildGray(bool _gray, Transform _tra)
    {
        UISprite[] sps = _tra.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sps.Length; i++)
        {
            if (sps[i].name != "icoLock" && sps[i].name != "_icoSelect")
            {
                sps[i].color = _gray ? UnityEngine.Color.gray : UnityEngine.Color.white;
            }
        }
    }

    #region 生命周期
    /// <summary>
    /// Hooks the manager's events and caches the button animations; arr_btns must already exist
    /// from InitData.
    /// </summary>
    public override void OnWindow_Create()
    {
        //成就时的回调
        Singleton<AchieveManager>.Instance.OnAchieveAcross += delegate (int _achieveValue, AchieveItem _item)
        {
            // Refreshes only while the window's object is active; the next OnWindow_Refresh
            // catches up otherwise.
            if (m_pIns._g.activeSelf)
            {
                Refresh();
            }
        };
        changePageAnim = _conButtons._g.GetComponent<Animation>();
        //等级的回调
        Singleton<AchieveManager>.Instance.OnStageChanged += delegate (int stage)
        {
            // A stage change jumps the view back to the manager's current stage.
            OnWindow_Refresh();
        };

        //记录下所有的成就按钮的动画
        arr_Animations = new Animation[9];

        // Currency labels are bound once here and then follow change events.
        BindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);

        for (int i = 0; i < arr_btns.Length; i++)
        {
            arr_Animations[i] = arr_btns[i]._g.GetComponent<Animation>();
        }


    }


    /// <summary>
    /// Moves the reward effect far out of view, shows the manager's current stage and locks paging
    /// for 0.75 s.
    /// </summary>
    public override void OnWindow_Refresh()
    {
        rewardEffect.transform.position = new Vector3(0, 10000);
        curStage = Singleton<CookConfigData>.Instance.AchieveStageMap[Singleton<AchieveManager>.Instance.CurStage];
        canChangePage = false;
        timer = 0f;
        Refresh();

    }

    /// <summary>
    /// Example: at 60 fps the timer passes 0.75 after about 45 frames, then paging is allowed and
    /// the timer restarts at 0.
    /// </summary>
    public override void OnWindow_Update()
    {
        if (!canChangePage)
        {
            timer += Time.deltaTime;
            if (timer >= 0.75f)
            {
                canChangePage = true;
                timer = 0f;
            }
        }
    }


    /// <summary>
    /// Needs GEM and GOLD entries. It sets the labels now and subscribes handlers that keep them
    /// current.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        _lblGemNum.Text = _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue.ToString();
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) =>
        {
            _lblGemNum.Text = _currencyValue.ToString();
        };

        _lblGoldNum.Text = _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue.ToString();
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) =>
        {
            _lblGoldNum.Text = _currencyValue.ToString();
        };
    }

    /// <summary>
    /// Resets the selection so the next opening starts on the first button.
    /// </summary>
    private void OnClick_btnBack(UI_Btn btn)
    {
        curIndex = 0;
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// Needs a stage keyed Level - 1; the button is hidden at level 1.
    /// </summary>
    private void OnClick_btnLeft(UI_Btn btn)
    {
        if (!canChangePage)
            return;

        canChangePage = false;

        curStage = Singleton<CookConfigData>.Instance.AchieveStageMap[curStage.Level - 1];
        // Both directions play the same clip.
        changePageAnim.Play("Achievements_IN");
        Refresh();
    }

    private void OnClick_btnRight(UI_Btn btn)
    {

        if (!canChangePage)
            return;

        canChangePage = false;

        curStage = Singleton<CookConfigData>.Instance.AchieveStageMap[curStage.Level + 1];
        changePageAnim.Play("Achievements_IN");
        Refresh();
    }

    /// <summary>
    /// The flag is cleared here and set again inside delayReceive before it returns.
    /// </summary>
    private void OnClick_btnReceive(UI_Btn btn)
    {

        if (canReceive)
        {
            rewardEffect.transform.localPosition = Vector3.zero;
            rewardEffect.Play();
            canReceive = false;
            delayReceive();
        }
    }

    /// <summary>
    /// Updates just the claimed button and the two containers instead of a full Refresh. BindInfo
    /// adds the newly claimed item to completeNum, which can switch the view to the upgrade
    /// container.
    /// </summary>
    private void delayReceive()
    {
        canReceive = true;
        SoundController.m_pIns.PlaySoundByName("Pumping", false);
        // playAwardAnim is handed over as a callback and receives the reward's chip type.
        Singleton<AchieveManager>.Instance.ReceiveRewards(curItem.m_Type, curItem.GetAchievement().Target2,playAwardAnim);
        _lblHaveAward.Active = curItem.Complete;
        _btnGoto.Active = !curItem.Complete;
        _btnReceive.Active = false;
        BindInfo(arr_btns[curIndex]);
        _conNormal.Active = (completeNum < arr_btns.Length || AchieveFinish == 1);
        _conUpgrade.Active = (completeNum >= arr_btns.Length && AchieveFinish != 1);
        // Switching to Once lets the looping clip end after its current cycle;
        // stopAllAnimationsAndEffect sets Loop again.
        arr_Animations[curIndex]["Achievements0" + (curIndex + 1)].wrapMode = WrapMode.Once;
        arr_Effects[curIndex].SetActive(false);

        //判断是否完成全部阶段的成就，则显示领取,否则，显示升级
        if (_conUpgrade.Active && Singleton<AchieveManager>.Instance.CurStage == Singleton<CookConfigDataManager>.Instance.AchieveStageMap.Count)
        {
            UI_Label label = new UI_Label(_btnUpgrade._t.Find("lblUp"));
            label.Text = "领取";
        }

        // Hides the extra plane that BindInfo showed for the prop or running target.
        AchieveTargetType enumType = (AchieveTargetType)(curIndex + 1);
        if (enumType == AchieveTargetType.Achieve_Target_Prop)
        {
            plane_Prop.SetActive(false);
        }
        else if (enumType == AchieveTargetType.Achieve_Target_Running)
        {

            plane_Running.SetActive(false);
        }
    }

    /// <summary>
    /// Gem rewards fly to the candy counter and coin rewards to the gold counter, starting from the
    /// selected slot; other chip types play nothing.
    /// </summary>
    private void playAwardAnim(ChipType _type)
    {
        if (_type == ChipType.Gem)
        {
            ef_GetCoin_path = "Prefabs/Fx/Achievement_EF_GetGem";
            CreateAddFoodCoinEffect(arr_ButtonsPos[curIndex].position, _icoCandy._t.position);
        }
        else if (_type == ChipType.Coin)
        {
            ef_GetCoin_path = "Prefabs/Fx/Achievement_EF_GetCoin";
            CreateAddFoodCoinEffect(arr_ButtonsPos[curIndex].position, _icoGold._t.position);
        }
    }

    /// <summary>
    /// 添加食物或者金币的逻辑
    /// </summary>
    /// <param name="_startPos"></param>
    /// <param name="_targetPos"></param>
    public void CreateAddFoodCoinEffect(Vector3 _startPos, Vector3 _targetPos)
    {
        // Borrows a pooled instance by path. Reparenting under this window keeps its world scale,
        // so the local scale is reset to one.
        GameObject tmpEffectGO = PoolManager.Instance.BorrowResource(ef_GetCoin_path, true);
        TweenTriggler4Coin tweenTriggler4CoinCom = tmpEffectGO.GetComponent<TweenTriggler4Coin>();
        tweenTriggler4CoinCom.gameObject.transform.parent = this.transform;

        tweenTriggler4CoinCom.gameObject.transform.localScale = Vector3.one;

        tweenTriggler4CoinCom.Trigger(ef_GetCoin_path, _startPos, _targetPos);
    }

    /// <summary>
    /// Sends the player to the panel that the selected item's achievement names.
    /// </summary>
    private void OnClick_btnGoto(UI_Btn btn)
    {
        GoToModule(curItem.GetAchievement());
    }

    /// <summary>
    /// Grants the shown stage's reward, then reloads curStage before the increment: with CurStage 3
    /// of 9, curStage becomes stage 3 while the manager moves to 4. On the last stage it sets
    /// AchieveFinish instead, which keeps the normal container after the Refresh.
    /// </summary>
    private void OnClick_btnUpgrade(UI_Btn btn)
    {

        GameRunningData.m_pIns.AcceptReward(curStage.RewardType, curStage.RewardNum);
        Singleton<CollectManager>.Instance.AchComplete(curStage.Level);
        curStage = Singleton<CookConfigData>.Instance.AchieveStageMap[Singleton<AchieveManager>.Instance.CurStage];
        if (Singleton<AchieveManager>.Instance.CurStage != Singleton<CookConfigDataManager>.Instance.AchieveStageMap.Count)
        {
            Singleton<AchieveManager>.Instance.CurStage++;

            rewardEffect.transform.localPosition = Vector3.zero;
            rewardEffect.Play();
            SoundController.m_pIns.PlaySoundByName("Pumping", false);

            // The gem effect flies from the upgrade button only after the tip's callback runs.
            PopPackageLogic.m_pIns.OpenAchieveUpgradeTip(delegate
            {
                ef_GetCoin_path = "Prefabs/Fx/Achievement_EF_GetGem";
                CreateAddFoodCoinEffect(_btnUpgrade._t.position, _icoCandy._t.position);
            });
        }
        else
        {
            AchieveFinish = 1;
        }

        Refresh();
    }

    private void OnClick_btnGem(UI_Btn btn)
    {
        // This window is pushed first so the player can come back to it from the powerups panel.
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANACHIEVEWINDOW);
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    private void OnClick_btnGold(UI_Btn btn)
    {
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANACHIEVEWINDOW);
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }
    /// <summary>
    /// Opens the rule panel and pushes this window so back returns here.
    /// </summary>
    private void OnClick_btnHint(UI_Btn obj)
    {
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANACHIEVEWINDOW);
        UILogic.m_pIns.BringIn(PANEL_NAME.PANACHIEVERULE);
    }

    /// <summary>
    /// Also called by Refresh. It moves the selection frame onto the button, fills the detail text
    /// and reward, and picks which action control to show by comparing the manager's stage with the
    /// shown one.
    /// </summary>
    public void OnClick_Select(UI_Btn _btn)
    {
        curIndex = _btn._num;
        AchieveItem item = _btn._data as AchieveItem;
        _icoSelect._t.parent = _btn._t;
        _icoSelect._t.localPosition = Vector2.zero;
        _icoSelect._t.localScale = Vector3.one;
        curItem = item;
        UI_Label lblGo = new UI_Label(_btnGoto._t.Find("Label"));
        _lblTitle.Text = EnumTool.GetDesc(item.GetAchievement().TargetType);
        // The bracketed codes are NGUI color tags around the description and the Current/Target
        // progress.
        _lblTarget.Text = string.Format("[b87859]任务: {0}([00ae00]{1}[-]/{2})[-]", item.GetAchievement().Des, item.Current, item.Target);

        MailAwardIconTools.m_pIns.SetSprite(ref _icoReward._sp, item.GetAchievement().Reward1Type, ATTACHICON_TYPE.MAIN);
        _icoReward.Snap(new Vector2(60, 60), 0.9f);

        _lblNum.Text = "x" + item.GetAchievement().Reward1Num;
        lblGo.Text = item.Arrived ? "领奖" : "前往";

        // Past stage: show the claimed label only. Future stage: show no action.
        if (AchieveCollectManager.AchieveManager.CurStage > curStage.Level)
        {
            //已达成该成就等级，按钮显示已领取

            _btnGoto.Active = false;
            _lblHaveAward.Active = true;
            _btnReceive.Active = false;
        }
        else if (AchieveCollectManager.AchieveManager.CurStage < curStage.Level)
        {
            _btnGoto.Active = false;
            _lblHaveAward.Active = false;
            _btnReceive.Active = false;
        }
        else
        {

            // Current stage: go-to for unreached items, receive for reached but unclaimed items,
            // and the claimed label for completed ones.
            _btnGoto.Active = !curItem.Complete && !curItem.Arrived && curStage.Level == Singleton<AchieveManager>.Instance.CurStage;
            _btnReceive.Active = !curItem.Complete && curItem.Arrived;
            _lblHaveAward.Active = curItem.Complete;
        }

    }
    /// <summary>
    /// Fills each of the manager's current-stage items to its Target1 through Update, then redraws.
    /// </summary>
    private void btnFinish_OnClick(UI_Btn _btn)
    {
        for (int i = 0; i < 9; i++)
        {
            AchieveItem item = AchieveCollectManager.AchieveManager.GetItemByTargetType((AchieveTargetType)(i + 1), Singleton<AchieveManager>.Instance.CurStage);
            item.Update(item.GetAchievement().Target1);
        }
        Refresh();
    }


    /// <summary>
    /// Dispatches on the achievement's IntoPanel; unknown panels do nothing. This window is pushed
    /// after every case, including the ones where the target refuses to open.
    /// </summary>
    public void GoToModule(Achievement _item)
    {
        switch (_item.IntoPanel)
        {
            case PANEL_NAME.CHOICELEVEL_PANEL:
                Goto_Level();
                break;
            case PANEL_NAME.RANK_PANEL:
                Goto_Rank();
                break;
            case PANEL_NAME.QUESTION_PANEL:
                InitPanelLogic.m_pIns.Invoke_QuestionButton();

                break;
            case PANEL_NAME.PKTREEVIEWPANEL:
                Goto_PK();
                break;
            case PANEL_NAME.CHARACTER_PANEL:
                Goto_Character(_item);
                break;
            case PANEL_NAME.PAN_KITCHEN:
                Goto_Kitchen(_item);
                break;
            case PANEL_NAME.INIT_PANEL:
                InitPanelLogic.m_pIns.Invoke_EnterEndlessMode();
                break;
            case PANEL_NAME.POWERUPS_PANEL:
                Goto_Prop(_item);      //道具
                break;
            default:
                break;
        }

        UILogic.m_pIns.PushPanel(PANEL_NAME.PANACHIEVEWINDOW);
    }

    #region 根据成就前往不同的界面
    /// <summary>
    /// Opens the Prop tab by default; gem and box-purchase achievements open Candy, and the coin
    /// achievement opens Gold.
    /// </summary>
    public void Goto_Prop(Achievement _item)
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        OptionItem tmpOptionItem = OptionItem.Prop;
        if (_item.AchievementType == AchieveType.Achieve_Obtain_Gem || _item.AchievementType == AchieveType.Achieve_Buy_Box_Gold
            || _item.AchievementType == AchieveType.Achieve_Buy_Box_Jewel)
        {
            tmpOptionItem = OptionItem.Candy;
        }
        else if (_item.AchievementType == AchieveType.Achieve_Obtain_Coin)
        {
            tmpOptionItem = OptionItem.Gold;
        }
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(tmpOptionItem);
    }

    /// <summary>
    /// During the tutorial it continues only at stage LV_2, dialog 7. A stove that is already
    /// cooking goes straight to the kitchen. Otherwise it needs a live server tick, opens the food
    /// panel and, for mapped menus, scrolls to that menu's index.
    /// </summary>
    public void Goto_Kitchen(Achievement _item)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
			if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 &&
			    LevelTutorialManager.m_pIns.GetCurLevelTutorial(Singleton<TutorialControl>.Instance.TutorialProgress).DialogIndex == 7)//烹饪指引阶段允许从成就里面跳转
			{

			}
			else 
			{
				return;
			}
        }

        if (Singleton<CookRunDataManager>.Instance.CurCookStove.Creating)
        {
            UILogic.m_pIns.SwitchLeaf(true, true);
            UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
            return;
        }

        //检查制作食物时，网络连接状态
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(PopPackageLogic.m_pIns.CloseCommonPupupBox, null, CKCommon.strEff_Brown + "当前网络异常，请确保网络通畅后重新进入游戏！[-]", "网络异常", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
            return;
        }


        UILogic.m_pIns.SwitchLeaf(true, true);
        UILogic.m_pIns.BringIn(PANEL_NAME.PANCREATEFOOD);
        if (dic_CookMenuMap.ContainsValue(_item.AchievementType))
        {
            CK_MenuType key = ExMethod.GetKeyByValue(dic_CookMenuMap, _item.AchievementType);
            CookBook cookMenu = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[key];
            WCreateFood.Instance.CurFoodType = cookMenu.FoodType;
            // The index is the menu's position among menus of the same food type.
            int index = Singleton<CookConfigDataManager>.Instance.GetLsByFoodType(cookMenu.FoodType).FindIndex(a => a.Menu == cookMenu.Menu);
            WCreateFood.Instance.LocationAnyMenu(index);
        }

    }

    /// <summary>
    /// Does nothing while the tutorial is running.
    /// </summary>
    public void Goto_PK()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        //-------以下为不进行指引情况下，需要执行的逻辑--------
        InitPanelLogic.m_pIns.Invoke_ShowPK();
    }

    /// <summary>
    /// While the tutorial runs it clears the forced click and ends the forced tutorial before
    /// opening level choice.
    /// </summary>
    public void Goto_Level()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            DialogManager.m_pIns.ResetForceClick();
            Singleton<UpgradeTutorial>.Instance.FinishForceTutorial(false);
        }

        GameRunningData.m_pIns.AutoFixMapPos = true;
        UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
    }
    /// <summary>
    /// 从成就进入进入换装界面
    /// </summary>
    public void Goto_Character(Achievement _achieve = null)
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);


        if (_achieve != null)
        {
            AchieveType tmpAchieveType = _achieve.AchievementType;
            if (tmpAchieveType == AchieveType.Achieve_Unlock_TuTu_Cloth)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.TuTu, CLOTH_INDEX_TYPE.FIRST);
            }
            else if (tmpAchieveType == AchieveType.Achieve_Unlock_TuTu_MonkeyCloth)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD);
            }
            else if (tmpAchieveType == AchieveType.Achieve_Unlock_Role_Father)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.TTFather, CLOTH_INDEX_TYPE.FIRST);
            }
            else if (tmpAchieveType == AchieveType.Achieve_Unlock_Role_Mum)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.TTMother, CLOTH_INDEX_TYPE.FIRST);
            }
            else if (tmpAchieveType == AchieveType.Achieve_Unlock_Role_ZhuangZhuang)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.FIRST);
            }
            else if (tmpAchieveType == AchieveType.Achieve_Unlock_Role_ShuaZi)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.ShuaZi, CLOTH_INDEX_TYPE.FIRST);
            }
            else if (tmpAchieveType == AchieveType.Achieve_Unlock_Role_XiaoMei)
            {
                CharacterPanelLogic.m_pIns.ShowAssignRole(GameLogicNew.RoleLogicNew.HeroType.XiaoMei, CLOTH_INDEX_TYPE.FIRST);
            }
        }
    }

    /// <summary>
    /// Blocked during the tutorial or without a server tick. The window hides and the mode switches
    /// only if EnterRankModel returns true.
    /// </summary>
    public void Goto_Rank()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        //检查网络连接状态
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(PopPackageLogic.m_pIns.CloseCommonPupupBox, null, CKCommon.strEff_Brown + "当前网络异常，请确保网络通畅后重新进入游戏！[-]", "网络异常", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
            return;
        }

        if (InitPanelLogic.m_pIns.EnterRankModel())
        {
            this.gameObject.SetActive(false);
            SoundController.m_pIns.PlaySoundByName("Button", false);
            resetGameMode(GAME_MODE.RANK_MODE);

        }
    }

    void resetGameMode(GAME_MODE _mode)
    {
        // The current mode must be saved before it is overwritten.
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = _mode;
    }
    #endregion
    #endregion

    /// <summary>
    /// Clip names are built from the index, "Achievements01" to "Achievements09", so
    /// arr_Animations, arr_Effects and the clips must line up.
    /// </summary>
    void stopAllAnimationsAndEffect()
    {
        for (int i = 0; i < arr_Animations.Length; i++)
        {
            arr_Animations[i].Stop();
            arr_Effects[i].SetActive(false);
            arr_Animations[i]["Achievements0" + (i + 1)].wrapMode = WrapMode.Loop;
        }

        plane_Prop.SetActive(false);
        plane_Running.SetActive(false);
    }

    /// <summary>
    /// Static check for any reached but unclaimed item, using the lookup without a stage argument.
    /// It casts i + 1, so it visits values 1 through the enum's member count, and it returns false
    /// when the item table is null.
    /// </summary>
    public static bool MonitorAnyArrived()
    {
        int TargetTypeCount = Enum.GetValues(typeof(AchieveTargetType)).Length;
        if (AchieveCollectManager.AchieveManager.dic_ItemsByTaget == null) return false;
        for (int i = 0; i < TargetTypeCount; i++)
        {
            AchieveItem item = AchieveCollectManager.AchieveManager.GetItemByTargetType((AchieveTargetType)(i + 1));
            if (item.Arrived && !item.Complete)
            {
                return true;
            }
        }

        return false;
    }
}
