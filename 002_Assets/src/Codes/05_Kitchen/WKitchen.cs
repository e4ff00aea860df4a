/*
 * Runs the kitchen window. It binds its widgets by name, shows one of two cooking stoves, and
 * counts down the dish cooking on the selected stove every frame. refreshState is the hub: it
 * reads the selected stove's food info and the server time, then sets Creating, the remaining
 * time, the progress bar and which idle, cooking or covered-pan widgets are visible. It is re-run
 * after every action that changes stove state. While cooking, taps on the speed-up button fill a
 * decaying bar, cut seconds from the countdown and may grant gold or gems, and the CookTouch tier
 * in curTouch changes as the bar fills, bursts and drains. Most buttons return early during
 * tutorials, while specific tutorial dialog steps are advanced from the refresh, speed-up, cover
 * and cook-new handlers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using System.Collections;

/// <summary>
/// 厨房界面
/// </summary>
public class WKitchen : BaseWin
{
    #region 引用参数

    #region Controller参数
    /// <summary>
    /// 烹制中界面
    /// </summary>
    public UI_Con _conCreating;
    /// <summary>
    /// 闲置界面
    /// </summary>
    public UI_Con _conIdle;
    /// <summary>
    /// 加速特效
    /// </summary>
    public UI_Con _conAddSpeedEff;
    /// <summary>
    /// Overlay that onConnectEnable shows when the server time manager is not ticking outside
    /// tutorials; while it is active, btnAddSppedOnClick ignores taps.
    /// </summary>
    public UI_Con _conNeedConnect;
    /// <summary>
    /// Finger hint root. fingerControl turns it off and on again to restart it whenever the
    /// selected stove's cover is visible, and SetPanAndCover moves it for each pan type.
    /// </summary>
    public UI_Con _conFingerRoot;
    /// <summary>
    /// Parent transform that ShowModel attaches the chef model to.
    /// </summary>
    public UI_Con _conModel;
    //两锅间的小手
    public UI_Con _conPan1;
    //两锅间的小手
    public UI_Con _conPan2;
    //问好动态图
    public UI_Con _conWenhao_Anim;
    /// <summary>
    /// 获得美食币特效
    /// </summary>
    public UI_Con _conAddFoodCoin;
    //暴启动画
    public UI_Con _conEFBaoqi;
    #endregion

    #region Icon参数
    /// <summary>
    /// 美食币
    /// </summary>
    public UI_Ico _icoFoodCoin;
    /// <summary>
    /// 点击时间条
    /// </summary>
    public UI_Ico _icoSpeedBar;
    /// <summary>
    /// 铃
    /// </summary>
    public UI_Ico _icoBell;
    /// <summary>
    /// 食物类型图标
    /// </summary>
    public UI_Ico _icoFoodType;
    /// <summary>
    /// 进度条
    /// </summary>
    public UI_Ico _icoBar;
    /// <summary>
    /// 完成的食物图标
    /// </summary>
    public UI_Ico _icoFinishFood;
    /// <summary>
    /// 锅
    /// </summary>
    public UI_Ico _icoPan;
    /// <summary>
    /// 第二个锅
    /// </summary>
    public UI_Ico _icoPan1;
    /// <summary>
    /// 点击时间条上的箭头
    /// </summary>
    public UI_Ico _icoSpeedTop;
    /// <summary>
    /// 状态1
    /// </summary>
    public UI_Ico _icoState1;
    /// <summary>
    /// 状态2
    /// </summary>
    public UI_Ico _icoState2;
    #endregion

    #region Label参数
    /// <summary>
    /// 金币
    /// </summary>
    public UI_Label _lblGold;
    /// <summary>
    /// 宝石
    /// </summary>
    public UI_Label _lblGem;
    /// <summary>
    /// 铃铛数量
    /// </summary>
    public UI_Label _lblLaternNum;
    /// <summary>
    /// 厨师技能等级
    /// </summary>
    public UI_Label _lblCookLevel;
    /// <summary>
    /// 花费数量
    /// </summary>
    public UI_Label _lblCostNum;
    /// <summary>
    /// 宝石数量
    /// </summary>
    public UI_Label _lblGemNum;
    /// <summary>
    /// 制作倒计时
    /// </summary>
    public UI_Label _lblTime;
    /// <summary>
    /// 提示
    /// </summary>
    public UI_Label _lblPrompt;
    /// <summary>
    /// 自动制作状态
    /// </summary>
    public UI_Label _lblAuto;
    /// <summary>
    /// 完成品类型
    /// </summary>
    public UI_Label _lblFinishFood;
    /// <summary>
    /// 小知识
    /// </summary>
    public UI_Label _lblLittleKnow;
    /// <summary>
    /// 锅名称
    /// </summary>
    public UI_Label _lblPanDes;
    /// <summary>
    /// 第2个锅名称
    /// </summary>
    public UI_Label _lblPanDes1;
    /// <summary>
    /// 正在制作的类型
    /// </summary>
    public UI_Label _lblCreatingType;
    /// <summary>
    /// 升级厨房文本
    /// </summary>
    public UI_Label _lblUpKitchen;
    #endregion

    #region Btn参数
    /// <summary>
    /// 添加金币按钮
    /// </summary>
    public UI_Btn _btnAddCoin;
    /// <summary>
    /// 添加宝石按钮
    /// </summary>
    public UI_Btn _btnAddGem;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public UI_Btn _btn_Return;
    /// <summary>
    /// 查看主厨按钮
    /// </summary>
    public UI_Btn _btnTouchChef;
    /// <summary>
    /// 厨师技能等级按钮
    /// </summary>
    public UI_Btn _btnCookLevel;
    /// <summary>
    /// 规则按钮
    /// </summary>
    public UI_Btn _btnRule;
    /// <summary>
    /// 前往食物小店按钮
    /// </summary>
    public UI_Btn _btnFoodShop;
    /// <summary>
    /// 立刻完成按钮
    /// </summary>
    public UI_Btn _btnNowFinish;
    /// <summary>
    /// 添加速度按钮
    /// </summary>
    public UI_Btn _btnAddSpeed;
    /// <summary>
    /// 升级厨房按钮
    /// </summary>
    public UI_Btn _btnUpKitchen;
    /// <summary>
    /// 制作新料理按钮
    /// </summary>
    public UI_Btn _btnCookNew;
    /// <summary>
    /// 更换锅按钮
    /// </summary>
    public UI_Btn _btnNextPan;
    /// <summary>
    /// 盖子按钮
    /// </summary>
    public UI_Btn _btnCover;
    /// <summary>
    /// 第2个盖子按钮
    /// </summary>
    public UI_Btn _btnCover1;
    /// <summary>
    /// 用空的锅
    /// </summary>
    public UI_Btn _btnEmptyStove;
    /// <summary>
    /// 用空的第2个锅
    /// </summary>
    public UI_Btn _btnEmptyStove1;
    /// <summary>
    /// 获得美食币按钮
    /// </summary>
    public UI_Btn _btnFoodCoin;
    #endregion

    #region 游戏物体
    /// <summary>
    /// 食物的父节点
    /// </summary>
    public GameObject FoodRoot;
    /// <summary>
    /// 做好的食物动画父节点
    /// </summary>
    public GameObject FoodAnimRoot;
    /// <summary>
    /// 食物图片
    /// </summary>
    public UISprite[] Food;
    /// <summary>
    /// Second-stove counterparts of FoodRoot, FoodAnimRoot and Food. SetPanAndCover lays them out
    /// exactly like the first set and writes three sprite names, so Food1 needs at least three
    /// entries.
    /// </summary>
    public GameObject FoodRoot1;
    public GameObject FoodAnimRoot1;
    public UISprite[] Food1;
    /// <summary>
    /// Effect root that SetPanAndCover moves down by 45 units for the Good pan type and returns to
    /// the origin for the other types.
    /// </summary>
    public GameObject EF_Root;
    /// <summary>
    /// 背景图片左
    /// </summary>
    [SerializeField]
    protected UISprite bgObjL;
    /// <summary>
    /// 背景图片右
    /// </summary>
    [SerializeField]
    protected UISprite bgObjR;
    #endregion

    #endregion

    #region 全局参数

    #region 公有的

    /// <summary>
    /// Points at the window most recently initialized by InitData, so other code can reach it
    /// without a reference.
    /// </summary>
    public static WKitchen Instance;
    /// <summary>
    /// 厨师的数据类
    /// </summary>
    private CookChef curChef;
    /// <summary>
    /// 是否在烹制
    /// </summary>
    [HideInInspector]
    public bool Creating;
    /// <summary>
    /// 烹制剩余的时间
    /// </summary>
    System.TimeSpan timeSpan;
    /// <summary>
    /// 正在制作的菜品
    /// </summary>
    private CookBook creatingType;
    /// <summary>
    /// 结束时间
    /// </summary>
    DateTime finishTime = DateTime.MinValue;

    #endregion

    #region 私有的

    /// <summary>
    /// 厨师的模型
    /// </summary>
    private GameObject modelRoot;
    /// <summary>
    /// Gathers frame time while cooking. Each time it reaches one second, OnWindow_Update takes one
    /// second off timeSpan and sets it back to zero.
    /// </summary>
    private float fTimer;
    /// <summary>
    /// totalTime and fTTtimer are set together in refreshState. Their ratio drives both the
    /// progress bar fill and the instant-finish price.
    /// </summary>
    private float totalTime;// 记录厨师制作此菜应有的时间  秒值
    private float fTTtimer; //实际菜肴剩下的制作时间

    /// <summary>
    /// 打开 第一次进来时允许机会显示手指层
    /// </summary>
    private bool firstGame = false;
    /// <summary>
    /// 加速条比例*
    /// </summary>
    private float _process;
    /// <summary>
    /// Pixels of bar height per point of process. Height is round(process × 1.88), so a full bar at
    /// 100 is 188 high and its arrow sits at y = 2 + 188 = 190.
    /// </summary>
    private float onceSetp = 1.88f;
    /// <summary>
    /// 当前玩家点击tab
    /// </summary>
    private CookTouch curTouch;
    /// <summary>
    /// 自动增加速度条的计时器
    /// </summary>
    private float speedTimer;
    /// <summary>
    /// 厨师小知识计时器
    /// </summary>
    private float littleKnowTimer;
    /// <summary>
    /// 玩家的厨师对象
    /// </summary>
    NChefCreate myChef;
    /// <summary>
    /// 第1个厨具
    /// </summary>
    NCookStove stove1;
    /// <summary>
    /// 第2个厨具
    /// </summary>
    NCookStove stove2;
    /// <summary>
    /// 服务器时间
    /// </summary>
    private ServerTimeManager serverTimeManager;
    /// <summary>
    /// 烹饪运行数据管理类
    /// </summary>
    private CookRunDataManager cookRunDataManager;
    /// <summary>
    /// 烹饪配置数据管理类
    /// </summary>
    private CookConfigDataManager cookConfigDataManager;
    /// <summary>
    /// 结束烹制的钻石
    /// </summary>
    int cookFinishFullCost;
    /// <summary>
    /// Current instant-finish price. OnWindow_Update recomputes it each cooking frame as a
    /// rounded-up fraction of cookFinishFullCost, and btnNowFinishOnClick charges it.
    /// </summary>
    int cookFinishCost;
    /// <summary>
    /// Filled on first use by the panAnim property.
    /// </summary>
    protected AnimControl4Pans _panAnim;
    /// <summary>
    /// 进度条是不是满了
    /// </summary>
    [HideInInspector]
    public bool BarIsFull = false;
    /// <summary>
    /// Last text written to _lblPrompt, so lblPromptText only touches the label when the text
    /// changes.
    /// </summary>
    private string _lblPromptText;
    /// <summary>
    /// Lets the tutorial step-11 branch in btnAddSppedOnClick run only once for this window
    /// instance.
    /// </summary>
    bool tutorialState = false;
    /// <summary>
    /// True for five seconds after an acceleration voice line starts, so rapid taps play that line
    /// at most once per five seconds.
    /// </summary>
    bool isPlayAccSound;
    /// <summary>
    /// 减速特效
    /// </summary>
    public GameObject _addSpeedEff;
    /// <summary>
    /// Pool of spawned "-Ns" time-cut effects. AddSpeedEffect reuses these objects, and
    /// DisvisbleSubtractPrefabs hides them on each show.
    /// </summary>
    List<GameObject> ls_SubtractPre = new List<GameObject>();
    static Action so;
    /// <summary>
    /// Resource path used both to borrow the food coin effect from PoolManager and as the key
    /// passed to the effect's Trigger call.
    /// </summary>
    string ef_GetFoodCoin_path = "Prefabs/Fx/panKitchen_EF_GetFoodCoin";
    #endregion

    #endregion

    #region 方法

    #region 初始化

    /// <summary>
    /// 初始化参数
    /// </summary>
    public override void InitData()
    {
        // Every widget field below is fetched by its exact name from the NWindow dictionaries, so
        // a widget missing from the prefab under that name throws KeyNotFoundException here.
        Instance = this;
        #region 参数声明
        NWindow window = new NWindow(_t);

        _conCreating = window.dic_Obj["_conCreating"];
        _conIdle = window.dic_Obj["_conIdle"];
        _conAddSpeedEff = window.dic_Obj["_conAddSpeedEff"];
        _conNeedConnect = window.dic_Obj["_conNeedConnect"];
        _conFingerRoot = window.dic_Obj["_conFingerRoot"];
        _conModel = window.dic_Obj["_conModel"];
        _conWenhao_Anim = window.dic_Obj["_conWenhao_Anim"];
        _conAddFoodCoin = window.dic_Obj["_conAddFoodCoin"];
        _conEFBaoqi = window.dic_Obj["_conEFBaoqi"];

        _icoFoodCoin = window.dic_Icon["_icoFoodCoin"];
        _icoSpeedBar = window.dic_Icon["_icoSpeedBar"];
        _icoBell = window.dic_Icon["_icoBell"];
        _icoFoodType = window.dic_Icon["_icoFoodType"];
        _icoBar = window.dic_Icon["_icoBar"];
        _icoFinishFood = window.dic_Icon["_icoFinishFood"];
        _icoPan = window.dic_Icon["_icoPan"];
        _icoPan1 = window.dic_Icon["_icoPan1"];
        _icoSpeedTop = window.dic_Icon["_icoSpeedTop"];
        _icoState1 = window.dic_Icon["_icoState1"];
        _icoState2 = window.dic_Icon["_icoState2"];

        _lblGold = window.dic_Label["_lblGold"];
        _lblGem = window.dic_Label["_lblGem"];
        _lblLaternNum = window.dic_Label["_lblLaternNum"];
        _lblCookLevel = window.dic_Label["_lblCookLevel"];
        _lblCostNum = window.dic_Label["_lblCostNum"];
        _lblGemNum = window.dic_Label["_lblGemNum"];
        _lblTime = window.dic_Label["_lblTime"];
        _lblPrompt = window.dic_Label["_lblPrompt"];
        _lblAuto = window.dic_Label["_lblAuto"];
        _lblFinishFood = window.dic_Label["_lblFinishFood"];
        _lblLittleKnow = window.dic_Label["_lblLittleKnow"];
        _lblPanDes = window.dic_Label["_lblPanDes"];
        _lblPanDes1 = window.dic_Label["_lblPanDes1"];
        _lblCreatingType = window.dic_Label["_lblCreatingType"];
        _lblUpKitchen = window.dic_Label["_lblUpKitchen"];

        _btnAddCoin = window.dic_Button["_btnAddCoin"];
        // Click handlers are attached with +=. Running InitData again on the same buttons would
        // make each handler fire once per attachment.
        _btnAddCoin.OnClick += btnAddCoinOnClick;
        _btnAddGem = window.dic_Button["_btnAddGem"];
        _btnAddGem.OnClick += btnAddGemOnClick;
        _btn_Return = window.dic_Button["_btn_Return"];
        _btn_Return.OnClick += btn_ReturnOnClick;
        _btnRule = window.dic_Button["_btnRule"];
        _btnRule.OnClick += btnRuleOnClick;
        _btnFoodShop = window.dic_Button["_btnFoodShop"];
        _btnFoodShop.OnClick += btnFoodShopOnClick;
        _btnNowFinish = window.dic_Button["_btnNowFinish"];
        _btnNowFinish.OnClick += btnNowFinishOnClick;
        _btnUpKitchen = window.dic_Button["_btnUpKitchen"];
        _btnUpKitchen.OnClick += btnUpKitchenOnClick;
        _btnCookNew = window.dic_Button["_btnCookNew"];
        _btnCookNew.OnClick += btnCookNewOnClick;
        _btnTouchChef = window.dic_Button["_btnTouchChef"];
        _btnTouchChef.OnClick += btnTouchChefOnclick;
        _btnEmptyStove = window.dic_Button["_btnEmptyStove"];
        _btnEmptyStove.OnClick += btnEmptyStoveClick;
        // Each empty-stove button's ID must equal its stove type's integer value.
        // btnEmptyStoveClick compares the two and ignores the button of the stove that is not
        // selected.
        _btnEmptyStove.ID = 1;
        _btnEmptyStove.AddEffect = false;
        _btnEmptyStove1 = window.dic_Button["_btnEmptyStove1"];
        _btnEmptyStove1.OnClick += btnEmptyStoveClick;
        _btnEmptyStove1.ID = 2;
        _btnEmptyStove1.AddEffect = false;
        _btnAddSpeed = window.dic_Button["_btnAddSpeed"];
        _btnAddSpeed.OnClick += btnAddSppedOnClick;
        _btnCover = window.dic_Button["_btnCover"];
        _btnCover.AddEffect = false;
        // _num does the same job for the covers: btnOpenCoverOnclick acts only when _num equals
        // the selected stove's type value.
        _btnCover._num = 1;
        _btnCover.OnClick += btnOpenCoverOnclick;
        _btnCover1 = window.dic_Button["_btnCover1"];
        _btnCover1.AddEffect = false;
        _btnCover1._num = 2;
        _btnCover1.OnClick += btnOpenCoverOnclick;
        _btnCookLevel = window.dic_Button["_btnCookLevel"];
        _btnCookLevel.OnClick += btnCookLevelOnclick;
        _btnNextPan = window.dic_Button["_btnNextPan"];
        _btnNextPan.OnClick += btnNextPanOnClick;
        _btnFoodCoin = window.dic_Button["_btnFoodCoin"];
        _btnFoodCoin.OnClick += btnFoodCoinOnClick;
        #endregion
        // Both background halves are fitted by UIBackgroundFit with the same argument.
        UIBackgroundFit.AdaptiveLastBG(bgObjL, 244);
        UIBackgroundFit.AdaptiveLastBG(bgObjR, 244);
    }
    /// <summary>
    /// Opens the cook level panel and pushes the kitchen onto the panel stack so the player can
    /// come back. It is blocked while the chef-buff tutorial is pending or any tutorial is enabled,
    /// the same pair of guards most handlers here start with.
    /// </summary>
    private void btnCookLevelOnclick(UI_Btn obj)
    {
        // The chef-buff tutorial counts as pending when CookChefHasBuffTutorial is not -1 and
        // ShouldTutorialCookChefHasBuff is set. OnWindow_Refresh sets both flags.
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 没有腰果技能界面
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PANCOOKLEVEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
    }
    /// <summary>
    /// 进度条进度
    /// </summary>
    private float process
    {
        get { return _process; }
        set
        {
            _process = value;
            // Any assignment of zero or less also ends a full-bar burst: BarIsFull clears, the
            // full-buff pan animation stops and the burst effect hides. This runs for the resets
            // in OnWindow_Refresh, initAddBar and onTimerFinished as well as for decay.
            if (_process <= 0)
            {
                BarIsFull = false;
                panAnim.PlayCookBuffFullAnim(false, curTouch);
                _conEFBaoqi.Active = false;
            }
        }
    }

    #endregion

    #region 窗口显示时

    /// <summary>
    /// 窗口创建时
    /// </summary>
    public override void OnWindow_Create()
    {
        // refreshState and OnWindow_Update use these cached managers, so they need this method to
        // have run first.
        cookConfigDataManager = Singleton<CookConfigDataManager>.Instance;
        serverTimeManager = Singleton<ServerTimeManager>.Instance;
        cookRunDataManager = Singleton<CookRunDataManager>.Instance;
        // 绑定时间控制器
        serverTimeManager.OnConnectNetEvent += (_state) =>
        {
            // Any change in connection state re-runs refreshState, which recomputes the countdown
            // from server time.
            refreshState();
        };
        // 绑定钻石金币信息改变事件
        BindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
        // 绑定第一次登陆时重置点击奖励计数的事件
        cookRunDataManager.FirstLoginEvent = () =>
        {
            // Zeroes the four counters that cap tap rewards and full-bar rewards in
            // btnAddSppedOnClick.
            cookRunDataManager.GetCoinNumber = 0;
            cookRunDataManager.GetGemNumber = 0;
            cookRunDataManager.FullGemNumber = 0;
            cookRunDataManager.FullCoinNumber = 0;
        };

        // 检查是否为初次登陆
        bool isFirstLogin = cookRunDataManager.FirstLoginGame;
        // 初始化厨具
        stove1 = Singleton<NStoveMgr>.Instance.dic_Stoves[1];
        // Stoves are keyed 1 and 2 in the stove manager. Creating the window always selects stove
        // 1 first.
        stove2 = Singleton<NStoveMgr>.Instance.dic_Stoves[2];

        // 设置当前绑定的厨具
        cookRunDataManager.CurCookStove = stove1;

        // 初始化小知识
        int random = UnityEngine.Random.Range(1, cookConfigDataManager.CookTipsMap.Count + 1);
        // Random.Range with int arguments excludes the upper bound, so this picks a key from 1 to
        // Count. The tips map therefore needs contiguous keys from 1; for example, three tips must
        // be keyed 1, 2 and 3.
        _lblLittleKnow.Text = cookConfigDataManager.CookTipsMap[random].Tips;

        // 禁止动画 并且将动画每个对象的位置还原
        panAnim.ResetAnim();
    }

    /// <summary>
    /// 窗口显示时
    /// </summary>
    public override void OnWindow_Refresh()
    {
        // The pan swap animation and the pan and cover sprites are reset for the selected stove
        // before refreshState, which then drives the pan animations from stove state.
        panAnim.ResetAnim_ExchangePan(Singleton<CookRunDataManager>.Instance.CurCookStove.StoveType);
        SetPanAndCover();

        ConditionController.m_pIns.SetRoleLightOnPannelIn(PANEL_NAME.PAN_KITCHEN);
        if (cookRunDataManager.CurCookStove.Chef != null)
            ShowModel((int)cookRunDataManager.CurCookStove.Chef.ChefType);
        // The chef wrapper is rebuilt on every show from the selected stove's chef, so the menu
        // time refreshState reads reflects the chef currently assigned.
        myChef = new NChefCreate(cookRunDataManager.CurCookStove.Chef);
        // The tap tier starts at CookTouchMap[1] on first show and otherwise keeps whatever tier
        // it last had.
        if (curTouch == null)
        {
            curTouch = Singleton<CookConfigDataManager>.Instance.CookTouchMap[1];
        }
        if (cookRunDataManager.CurCookStove.Chef != null)
        {
            int chefType = (int)cookRunDataManager.CurCookStove.Chef.ChefType;
            CharacterManager.m_pIns.ShowCurHeroModel((int)chefType, false);
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
                RoleSoundSO roleInfo = Singleton<GameRunningInfo>.Instance.RoleSoundData(chefType);
                // Range(0, 2) yields 0 or 1, so one of two greeting clips plays with even odds. No
                // greeting plays during a tutorial.
                SoundController.m_pIns.PlaySoundByName(UnityEngine.Random.Range(0, 2) == 0 ? roleInfo.KitchenPanel : roleInfo.KitchenPanelEx, false);
            }
        }

        // Hides "-Ns" effects left over from the previous visit.
        DisvisbleSubtractPrefabs();

        _lblGold.Text = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue.ToString();
        _lblGem.Text = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue.ToString();
        _lblLaternNum.Text = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount.ToString();

        // 初始加速条位置
        if (!BarIsFull)
        {
            // Only a bar that is not full is reset on show, so a running burst survives reopening.
            // Fill 0.06 with the arrow at y 2 is the empty look used here.
            process = 0;
            _icoSpeedBar._sp.fillAmount = 0.06f;
            _icoSpeedTop._t.localPosition = new Vector3(0, 2);
        }
        // Both stoves may start auto cooking before the display is rebuilt, so refreshState sees
        // their current state.
        stove1.CheckAutoCook();
        stove2.CheckAutoCook();
        // 第2个锅的显示
        _icoPan1.Active = stove2.Unlock;
        refreshState();

        // 教学
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 7)
        {
            // Tutorial stage LV_2 advances here when the kitchen is shown: dialog 7 moves on to 8,
            // and dialog 10 moves on to 11.
            DialogManager.m_pIns.ResetForceClick();
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(8);
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 10)
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(11);
        }

        // The chef-buff tutorial only starts on an idle kitchen, with nothing cooking and no cover
        // waiting on either stove.
        if (Creating == true
            || _btnCover.Active == true || _btnCover1.Active == true)
        {
            return;
        }

        // 厨具说话引导
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1)
        {
            // Counts loaded heroes whose HeroState is nonzero. With two or more, dialog 8 and its
            // voice play, CookChefHasBuffTutorial becomes 0 and the pending flag is set, which
            // locks most buttons until btnCookNewOnClick moves the tutorial on.
            int heroStar2Num = 0;
            foreach (var info in GameRunningData.m_pIns.LoadedHeroInfoMap)
            {
                if (info.Value.RoleRunningInfoObj.HeroState != 0)
                {
                    ++heroStar2Num;
                }
            }
            if (heroStar2Num >= 2)
            {
                PKTutorialDialogManager.m_pIns.TutorialDialogLogic(8, null);
                SoundController.m_pIns.PlaySoundByName("Dad_CFTutorial2");
                Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial = 0;
                GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff = true;
            }
        }
    }

    #endregion

    #region 窗口刷新

    /// <summary>
    /// 更新时
    /// </summary>
    public override void OnWindow_Update()
    {
        base.OnWindow_Update();

        // The need-connect overlay is re-evaluated every frame from the server time manager's tick
        // flag.
        onConnectEnable(serverTimeManager.TickEnable);

        #region 闲置

        if (_conIdle.Active)
        {
            /// 小知识计时
            littleKnowTimer += Time.deltaTime;
            // Rotates the tip text every five seconds while the idle panel is visible, drawing
            // from the same key range as OnWindow_Create.
            if (littleKnowTimer >= 5)
            {
                littleKnowTimer = 0;
                int random = UnityEngine.Random.Range(1, cookConfigDataManager.CookTipsMap.Count + 1);
                _lblLittleKnow.Text = cookConfigDataManager.CookTipsMap[random].Tips;
            }
        }

        #endregion

        #region 制作时

        if (Creating == true)
        {
            // 加速条更新
            addSpeedBarUpdate();

            // The countdown moves in whole seconds. fTimer gathers frame time and one second comes
            // off timeSpan per full second, so the display can trail real time by up to a second.
            if (fTimer >= 1)
            {
                timeSpan = timeSpan.Subtract(new TimeSpan(0, 0, 1));
                fTimer = 0;
                // The 0.1 s threshold also catches a span that taps have already cut to zero.
                // onTimerFinished clears Creating, so this block stops until refreshState finds a
                // dish cooking again.
                if (timeSpan.TotalSeconds <= 0.1f)
                {
                    onTimerFinished();
                }
            }
            _lblTime.Text = timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
            fTimer += Time.deltaTime;

            // 进度条更新
            fTTtimer -= Time.deltaTime;
            // The bar shows the remaining fraction. With totalTime 600 s and 150 s left, the fill
            // is 0.25. Clamping covers fTTtimer dropping below zero after taps.
            float fMetal1 = fTTtimer / totalTime;
            fMetal1 = Mathf.Clamp01(fMetal1);
            _icoBar._sp.fillAmount = fMetal1;

            // The instant-finish price scales with remaining time and rounds up. A full cost of 10
            // at fill 0.25 gives ceil(2.5) = 3 gems, and the price stays at least 1 until the fill
            // reaches 0.
            cookFinishCost = (int)Math.Ceiling(cookFinishFullCost * fMetal1);
            _lblGemNum.Text = "x" + cookFinishCost;
        }

        #endregion

    }

    /// <summary>
    /// Hides the overlay while any tutorial runs, while _b (the tick flag) is true, or while the
    /// chef-buff tutorial is pending; otherwise it shows the overlay.
    /// </summary>
    void onConnectEnable(bool _b)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable || _b || (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff))
        {
            _conNeedConnect._g.SetActive(false);
        }
        else
        {
            _conNeedConnect.Active = true;
        }
    }

    /// <summary>
    /// 绑定玩家统计信息的显示事件（包括钻石金币等显示、获得大锅列表）
    /// </summary>
    /// <param name="_currencyInfoMap"></param>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // 初始化显示文本
        _lblGem.Text = _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue.ToString();
        // 变更钻石显示数
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) =>
        {
            // Each call adds new change handlers for gems, gold and the delicacy coin count
            // without removing earlier ones. OnWindow_Create calls it once per window creation.
            _lblGem.Text = _currencyValue.ToString();
        };

        _lblGold.Text = _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue.ToString();
        // 变更金币显示数
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) =>
        {
            _lblGold.Text = _currencyValue.ToString();
        };

        // 初始化显示文本
        _lblLaternNum.Text = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount.ToString();
        // 变更精彩币显示数
        GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.DelicacyCoin].OnCountChangeEvent += (int _currencyValue) =>
        {
            _lblLaternNum.Text = _currencyValue.ToString();
        }; 
        
    }

    /// <summary>
    /// 刷新界面显示
    /// </summary>
    private void refreshState()
    {
        // 检查是否需要显示第2个厨具
        checkSecondStove();

        // 界面类型文本
        _lblPanDes.Text = cookConfigDataManager.CookPanDataMap[cookRunDataManager.CurKitchenwareLevel].PanName;
        // Both stoves share one kitchenware level, so both name labels always show the same pan
        // name.
        _lblPanDes1.Text = cookConfigDataManager.CookPanDataMap[cookRunDataManager.CurKitchenwareLevel].PanName;
        // 厨师等级文本
        _lblCookLevel.Text = cookRunDataManager.CookLevel + "";

        _btnAddSpeed._num = 0;
        // Status lights are red while a stove is cooking and green otherwise, for both stoves
        // whichever one is selected.
        _icoState1.SetIcon(stove1.Creating ? "Kitchen_Light Red" : "Kitchen_Light Green");
        _icoState2.SetIcon(stove2.Creating ? "Kitchen_Light Red" : "Kitchen_Light Green");

        // Only the selected stove's food info drives the countdown, bar and prices below. The
        // other stove is reflected only through its light, cover and pan animation.
        NFoodInfo cooking = cookRunDataManager.GetCreateFoodInfo(cookRunDataManager.CurCookStove);
        if (cooking != null)
        {
            creatingType = cooking.Menu;
            // The full instant-finish cost comes from the expedite table by dish rank.
            // OnWindow_Update then charges a shrinking fraction of it.
            cookFinishFullCost = cookConfigDataManager.CookExpediteDataMap[creatingType.Rank].CookFinshCost;
            _lblGemNum.Text = "x" + cookFinishFullCost;

            // Builds the chef wrapper if no show has created one yet.
            if (myChef == null)
                myChef = new NChefCreate(cookRunDataManager.CurCookStove.Chef);
            DateTime serverTime = serverTimeManager.CurTime;
            // GetMenuTime is in minutes and converts to seconds below. For example, 10 minutes
            // gives totalTime 600.
            float minutes = myChef.GetMenuTime(creatingType);
            finishTime = cooking.GetFinishTime();
            if (serverTime < finishTime)
            {
                // 有菜在烹制，接着计时
                totalTime = minutes * 60f;
                // Remaining time is taken from server time, not the device clock. A finish four
                // minutes after server now gives timeSpan 00:04:00 and fTTtimer 240, so a 600 s
                // dish starts at fill 0.4.
                timeSpan = finishTime - serverTime;
                fTTtimer = (float)timeSpan.TotalSeconds;
                Creating = true;
                _btnAddSpeed._Btn.enabled = true;
                _icoFoodType.SetIcon(ATLAS_TYPE.FOOD_ATLAS, CKCommon.GetMenuIconName(creatingType), false);//美食类型图标
                _icoFoodType.Snap(new Vector2(150, 99), 1);
                _lblCreatingType.Text = EnumTool.GetDesc(creatingType.Menu);
            }
            else
            {
                // 已经制作完成
                Creating = false;
                // A dish whose finish time has already passed is treated as done: the countdown
                // stops, speed-up is disabled and the bar is reset.
                fTTtimer = 0;
                _btnAddSpeed._Btn.enabled = false;
                initAddBar();
            }

        }
        else
        {
            // 没有烹制任务
            Creating = false;
            fTTtimer = 0;
            _btnAddSpeed._Btn.enabled = false;
        }
        if (cooking == null)
        {
            firstGame = true;
        }
        else
        {
            firstGame = false;
            _lblAuto.Active = cookRunDataManager.CurCookStove.Idle;
        }

        // Each stove shows its cover when it is not cooking and either of its received flags is 0.
        // Opening the cover calls ReceiveFood.
        _btnCover.Active = (stove1.HandHasReceived == 0 || stove1.AutoHasReceived == 0) && !stove1.Creating;
        _btnCover1.Active = (stove2.HandHasReceived == 0 || stove2.AutoHasReceived == 0) && !stove2.Creating;
        // The empty-pan colliders are off while their stove is cooking, so those taps cannot reach
        // the create-food panel.
        ExUnity5.Collider(_btnEmptyStove._g).enabled = !stove1.Creating;
        ExUnity5.Collider(_btnEmptyStove1._g).enabled = !stove2.Creating;
        // 制作中
        _conCreating._g.SetActive(cookRunDataManager.CurCookStove.Creating);
        // 闲置
        if (cookRunDataManager.CurCookStove.Idle == true)
        {
            _btnCookNew.Active = true;
            _btnUpKitchen.Active = true;
            _conIdle.Active = true;
            // Final visibility of the upgrade and create-new buttons is set here. They show only
            // when both received flags equal 1.
            _btnUpKitchen.Active = cookRunDataManager.CurCookStove.HandHasReceived == 1 && cookRunDataManager.CurCookStove.AutoHasReceived == 1;
            _btnCookNew.Active = _btnUpKitchen.Active;
            // While a hand-made dish has HandHasReceived 0, the idle view shows that dish's icon
            // and name with the completed text and hides both buttons. Otherwise it shows the
            // bored-chef prompt, a placeholder sprite and the question-mark animation.
            if (cookRunDataManager.CurCookStove.HandHasReceived == 0)
            {
                CK_MenuType menuType = cookRunDataManager.CurCookStove.CurrentHandType;
                _icoFinishFood.SetIcon(ATLAS_TYPE.FOOD_ATLAS, CKCommon.GetMenuIconName(cookConfigDataManager.CookBookDataMap[cookRunDataManager.CurCookStove.CurrentHandType]), false);
                _icoFinishFood.Snap(new Vector2(150, 90), 1);
                _conWenhao_Anim._g.SetActive(false);
                _lblFinishFood.Text = EnumTool.GetDesc(menuType);
                _lblAuto.Text = "已完成";
                _btnCookNew.Active = false;
                _btnUpKitchen.Active = false;
            }
            else
            {
                _lblAuto.Text = "厨师很无聊哦\n快去制作新菜吧";
                _lblFinishFood.Text = string.Empty;
                _icoFinishFood.SetIcon(ATLAS_TYPE.At_COOKKITCHEN_ATLAS, "Store_Bg01", true);
                _icoFinishFood.SetSize(150, 90);
                _conWenhao_Anim._g.SetActive(true);
            }


        }
        else
        {
            _btnCookNew.Active = false;
            _btnUpKitchen.Active = false;
            _conIdle.Active = false;
        }

        // Shows the model of the selected stove's chef; with no chef assigned, no model is placed.
        if (cookRunDataManager.CurCookStove.Chef != null)
            ShowModel((int)cookRunDataManager.CurCookStove.Chef.ChefType);

        // 动画控制
        animControl(Creating);

        // 提示是否显示
        _lblPrompt.Active = Creating;
        // 手指是否显示
        fingerControl(cookRunDataManager.CurCookStove);

        // 处理锅动画
        panAnim.UpdatePansAnim(stove1, stove2, cookRunDataManager.CurCookStove);

        // 判断当前是否到达最大等级
        _lblUpKitchen.Text = Singleton<CookRunDataManager>.Instance.IsKwareMaxLv ? "厨房信息" : "升级厨房";
    }

    /// <summary>
    /// Lazily finds AnimControl4Pans on the grandparent of the first pan icon and caches it. That
    /// component must stay at this spot in the hierarchy.
    /// </summary>
    protected AnimControl4Pans panAnim
    {
        get
        {
            if (null == _panAnim)
            {
                _panAnim = _icoPan._g.transform.parent.parent.GetComponent<AnimControl4Pans>();
            }
            return _panAnim;
        }
    }

    /// <summary>
    /// 烹制光波动画和音乐控制
    /// </summary>
    /// <param name="b"></param>
    private void animControl(bool b)
    {
        // The cooking branch reads the chef without a null check, so any stove that is cooking
        // must have a chef assigned.
        if (b)
        {
            CKCommon.ChangeModleAnim((int)cookRunDataManager.CurCookStove.Chef.ChefType, CommonStr.Instance.str_Cooking);
            SoundController.m_pIns.PlaySoundByName("Pan01", true);
        }
        else
        {
            if (cookRunDataManager.CurCookStove.Chef != null)
                CKCommon.ChangeModleAnim((int)cookRunDataManager.CurCookStove.Chef.ChefType, CommonStr.Instance.str_Idle);
            // Pan01 loops while cooking. It is stopped here on idle and again in OnWindow_Disable.
            SoundController.m_pIns.StopSound("Pan01");
        }
    }
    /// <summary>
    /// One-time unlock announcement. The flag is cleared before the popup opens, so it appears only
    /// once; confirming switches to the other stove and closes the box.
    /// </summary>
    void checkSecondStove()
    {
        if (Singleton<CookRunDataManager>.Instance.FirstShowGetLevel5)
        {
            Singleton<CookRunDataManager>.Instance.FirstShowGetLevel5 = false;
            PopPackageLogic.m_pIns.OpenCommonBox(() =>
            {
                ExchangeStove();
                PopPackageLogic.m_pIns.CloseCommonPupupBox();
            }, null, "[984015]你可以使用第2个厨具制作美食了！[-]", "恭喜！", "确定", "取消", 22, NGUIText.Alignment.Automatic, 0, 4);
            _icoPan1.Active = stove2.Unlock;
        }
    }

    /// <summary>
    /// 设置当前界面的盘子和盖子  /* 还有一些其他方面的数值 如 食物显示层 */
    /// </summary>
    public void SetPanAndCover()
    {
        // All six pan sprites are named by a prefix plus the pan type's integer value. For
        // example, value 2 selects Stove2, Cover2 and Pan2 for both stoves.
        CookPan pan = cookConfigDataManager.CookPanDataMap[cookRunDataManager.CurKitchenwareLevel];
        // 不同盘子显示
        _icoPan.SetIcon("Stove" + (int)pan.PanType);
        _btnCover.SetIcon("Cover" + (int)pan.PanType);
        _btnEmptyStove.SetIcon("Pan" + (int)pan.PanType);
        _icoPan1.SetIcon("Stove" + (int)pan.PanType);
        _btnCover1.SetIcon("Cover" + (int)pan.PanType);
        _btnEmptyStove1.SetIcon("Pan" + (int)pan.PanType);
        _lblPanDes.Text = cookConfigDataManager.CookPanDataMap[cookRunDataManager.CurKitchenwareLevel].PanName;
        _lblPanDes1.Text = cookConfigDataManager.CookPanDataMap[cookRunDataManager.CurKitchenwareLevel].PanName;
        // Each case lays out both stoves identically, with offsets, sizes and food frames matched
        // to that pan type's art.
        switch (pan.PanType)
        {
            // 普通
            case CK_PanType.Normal:
                EF_Root.transform.localPosition = Vector3.zero;
                _conFingerRoot._t.localPosition = new Vector3(0, 50, -500);
                _icoPan.SetSize(182, 84);
                _icoPan._sp.enabled = true;
                FoodRoot.transform.localPosition = Vector3.zero;
                _btnEmptyStove._sp.MakePixelPerfect();
                FoodAnimRoot.transform.localPosition = Vector3.zero;
                FoodAnimRoot.transform.localScale = Vector3.one;
                _btnCover._t.localPosition = new Vector2(-11, 18.3f);
                _btnCover._sp.width = 162;
                _btnCover._sp.height = 62;
                _lblPanDes._t.localPosition = new Vector2(0, -23);
                _icoState1._t.localPosition = new Vector2(-67.6f, -22.5f);
                _lblPanDes._g.transform.parent = _icoPan._g.transform;
                _icoState1._g.transform.parent = _icoPan._g.transform;
                // Food and Food1 each need at least three sprites, which receive frames
                // Kitchen_CookAnim01 to 03.
                for (int i = 0; i < 3; i++)
                {
                    Food[i].spriteName = "Kitchen_CookAnim0" + (i + 1);
                }

                _icoPan1.SetSize(182, 84);
                _icoPan1._sp.enabled = true;
                FoodRoot1.transform.localPosition = Vector3.zero;
                _btnEmptyStove1._sp.MakePixelPerfect();
                FoodAnimRoot1.transform.localPosition = Vector3.zero;
                FoodAnimRoot1.transform.localScale = Vector3.one;
                _btnCover1._t.localPosition = new Vector2(-11, 18.3f);
                _btnCover1._sp.width = 162;
                _btnCover1._sp.height = 62;
                _lblPanDes1._t.localPosition = new Vector2(0, -23);
                _icoState2._t.localPosition = new Vector2(-67.6f, -22.5f);
                _lblPanDes1._g.transform.parent = _icoPan1._g.transform;
                _icoState2._g.transform.parent = _icoPan1._g.transform;
                for (int i = 0; i < 3; i++)
                {
                    Food1[i].spriteName = "Kitchen_CookAnim0" + (i + 1);
                }

                break;
            // 良好
            case CK_PanType.Good:
                EF_Root.transform.localPosition = new Vector3(0, -45, 0);
                _conFingerRoot._t.localPosition = new Vector3(0, 10, -500);
                _icoPan.SetSize(220, 110);
                // For Good, the stove sprite is hidden, the name label and status light are moved
                // under the empty-stove button, and the food frames use their B variants.
                _icoPan._sp.enabled = false;
                FoodRoot.transform.localPosition = new Vector3(-13, -44, 0);
                _btnEmptyStove._sp.MakePixelPerfect();
                FoodAnimRoot.transform.localPosition = new Vector3(9, 6.5f, 0);
                FoodAnimRoot.transform.localScale = Vector3.one;
                _btnCover._t.localPosition = new Vector2(0, 23);
                _btnCover._sp.width = 158;
                _btnCover._sp.height = 60;
                _lblPanDes._t.localPosition = new Vector2(0, -40);
                _icoState1._t.localPosition = new Vector2(0, -22.5f);
                _lblPanDes._g.transform.parent = _btnEmptyStove._g.transform;
                _icoState1._g.transform.parent = _btnEmptyStove._g.transform;
                for (int i = 0; i < 3; i++)
                {
                    Food[i].spriteName = "Kitchen_CookAnim0" + (i + 1) + "B";
                }

                _icoPan1.SetSize(220, 110);
                _icoPan1._sp.enabled = false;
                FoodRoot1.transform.localPosition = new Vector3(-13, -44, 0);
                _btnEmptyStove1._sp.MakePixelPerfect();
                FoodAnimRoot1.transform.localPosition = new Vector3(9, 6.5f, 0);
                FoodAnimRoot1.transform.localScale = Vector3.one;
                _btnCover1._t.localPosition = new Vector2(0, 23);
                _btnCover1._sp.width = 158;
                _btnCover1._sp.height = 60;
                _lblPanDes1._t.localPosition = new Vector2(0, -40);
                _icoState2._t.localPosition = new Vector2(0, -22.5f);
                _lblPanDes1._g.transform.parent = _btnEmptyStove1._g.transform;
                _icoState2._g.transform.parent = _btnEmptyStove1._g.transform;
                for (int i = 0; i < 3; i++)
                {
                    Food1[i].spriteName = "Kitchen_CookAnim0" + (i + 1) + "B";
                }


                break;
            // 最佳
            case CK_PanType.Best:
                EF_Root.transform.localPosition = Vector3.zero;
                _conFingerRoot._t.localPosition = new Vector3(0, 65, -500);
                _icoPan.SetSize(176, 82);
                _icoPan._sp.enabled = true;
                FoodRoot.transform.localPosition = new Vector3(-8.73f, 0, 0);
                _btnEmptyStove._sp.MakePixelPerfect();
                FoodAnimRoot.transform.localPosition = new Vector3(8, 7.7f, 0);
                // Best uses the normal frames but scales the finished-food animation to 90
                // percent.
                FoodAnimRoot.transform.localScale = Vector3.one * 0.9f;
                _btnCover._t.localPosition = new Vector2(-1.4f, 27.83f);
                _btnCover._sp.width = 152;
                _btnCover._sp.height = 64;
                _lblPanDes._t.localPosition = new Vector2(0, -20);
                _icoState1._t.localPosition = new Vector2(-56, -19);
                _lblPanDes._g.transform.parent = _icoPan._g.transform;
                _icoState1._g.transform.parent = _icoPan._g.transform;
                for (int i = 0; i < 3; i++)
                {
                    Food[i].spriteName = "Kitchen_CookAnim0" + (i + 1);
                }

                _icoPan1.SetSize(176, 82);
                _icoPan1._sp.enabled = true;
                FoodRoot1.transform.localPosition = new Vector3(-8.73f, 0, 0);
                _btnEmptyStove1._sp.MakePixelPerfect();
                FoodAnimRoot1.transform.localPosition = new Vector3(8, 7.7f, 0);
                FoodAnimRoot1.transform.localScale = Vector3.one * 0.9f;
                _btnCover1._t.localPosition = new Vector2(-1.4f, 27.83f);
                _btnCover1._sp.width = 152;
                _btnCover1._sp.height = 64;
                _lblPanDes1._t.localPosition = new Vector2(0, -20);
                _icoState2._t.localPosition = new Vector2(-56, -19);
                _lblPanDes1._g.transform.parent = _icoPan1._g.transform;
                _icoState2._g.transform.parent = _icoPan1._g.transform;
                for (int i = 0; i < 3; i++)
                {
                    Food1[i].spriteName = "Kitchen_CookAnim0" + (i + 1);
                }

                break;
            // Any other pan type leaves the previous layout untouched.
            default:
                break;
        }
    }
    //小手控制
    private void fingerControl(NCookStove stove)
    {
        // The finger follows the selected stove's cover. Toggling it off and on restarts its
        // animation.
        if (stove.StoveType == CK_Stove.One)
        { 
            if (_btnCover.Active)
            {
                _conFingerRoot._g.SetActive(false);
                _conFingerRoot._g.SetActive(true);
            }
            else
            { 
                _conFingerRoot._g.SetActive(false);
            }
        }
        else if (stove.StoveType == CK_Stove.Two)
        { 
            if (_btnCover1.Active)
            {
                _conFingerRoot._g.SetActive(false);
                _conFingerRoot._g.SetActive(true);
            }
            else
            { 
                _conFingerRoot._g.SetActive(false);
            }
        }

        // A visible finger clears any forced tutorial click so the two hints don't overlap.
        if (_conFingerRoot._g.activeSelf)
        {
            DialogManager.m_pIns.ResetForceClick();
        }
    }

    /// <summary>
    /// 完成菜肴的烹制( 时间倒数完毕后的刷新界面用，我为了加速条目需要放在这边的，且在update里对这个方法的调用要是频繁调用所以我加了布尔判断让他只走一次)
    /// </summary>
    private void onTimerFinished()
    {
        // Ends the countdown for the selected stove in this order: StartAutoCreateFood is called,
        // the food info fetched after that is completed immediately, refreshState rebuilds the
        // view and the bar is reset.
        Creating = false;
        _conCreating._g.SetActive(Creating);
        cookRunDataManager.StartAutoCreateFood(cookRunDataManager.CurCookStove);

        NFoodInfo cooking = Singleton<CookRunDataManager>.Instance.GetCreateFoodInfo(Singleton<CookRunDataManager>.Instance.CurCookStove);

        cookRunDataManager.CompleteImmediately(cooking);

        refreshState();
        // initAddBar and the next line both zero process, and the setter ends any running burst.
        initAddBar();
        process = 0;
        _icoSpeedBar._sp.fillAmount = 0.06f;
    }

    /// <summary>
    /// Write-only wrapper that skips the label update when the text is unchanged. addSpeedBarUpdate
    /// assigns it every 0.1 s.
    /// </summary>
    protected string lblPromptText
    {
        set
        {
            if (value != _lblPromptText)
            {
                _lblPromptText = value;
                _lblPrompt.Text = value;
            }
        }
    }

    #region  加速条

    /// <summary>
    /// 添加速度条
    /// </summary>
    private void addSpeedBarUpdate()
    {
        // The bar decays in 0.1 s steps by Decay/10, so Decay is the loss per second. With Decay
        // 20, a bar at 100 empties in 5 seconds.
        speedTimer += Time.deltaTime;
        if (speedTimer >= 0.1f)
        {
            speedTimer = 0;
            process -= curTouch.Decay / 10f;
            // Clamping keeps process between 0 and 100 and trims any overshoot left by taps at the
            // next step.
            process = UnityEngine.Mathf.Clamp(process, 0, 100);
            _icoSpeedBar._sp.height = UnityEngine.Mathf.RoundToInt(process * onceSetp);
            _icoSpeedTop._t.localPosition = new Vector3(0, 2 + process * onceSetp);
            // A drained bar drops back to tier 1 and shows the tap hint. From 15 upward, the hint
            // reports the reward cap only when the bar is full and both tap counters are at their
            // limits.
            if (process <= 0)
            {
                curTouch = Singleton<CookConfigDataManager>.Instance.CookTouchMap[1];
                lblPromptText = "点击可以加速制作哦!";
                _lblPrompt.Active = true;
            }
            else if (process >= 15)
            {
                if (BarIsFull && cookRunDataManager.GetCoinNumber >= curTouch.CoinLimit && cookRunDataManager.GetGemNumber >= curTouch.GemLimit)
                {
                    lblPromptText = "今日点击获得金币宝石已达上限!";
                }
                else
                {
                    lblPromptText = "继续点击会获得金币宝石哦!";
                }
            }
        }
    }

    /// <summary>
    /// 初始化加速条
    /// </summary>
    private void initAddBar()
    {
        // Resets through the process setter, so a burst also ends. This empty look (height 2,
        // arrow at zero) differs from the fill 0.06 and y 2 used in OnWindow_Refresh.
        process = 0;
        _icoSpeedBar._sp.height = 2;
        _icoSpeedTop._t.localPosition = Vector3.zero;
    }

    #endregion

    #endregion

    #region 点击

    #region 顶层

    /// <summary>
    /// Opens the powerups panel showing only the gold option, with the kitchen pushed for the
    /// return trip.
    /// </summary>
    private void btnAddCoinOnClick(UI_Btn _btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 没有添加金币宝石按钮
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    /// <summary>
    /// Opens the food shop from the delicacy coin button under the same guards as
    /// btnFoodShopOnClick.
    /// </summary>
    private void btnFoodCoinOnClick(UI_Btn btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 没有添加金币宝石按钮
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOP);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
    }

    /// <summary>
    /// Same as the gold button but shows the Candy option.
    /// </summary>
    private void btnAddGemOnClick(UI_Btn _btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 没有添加金币宝石按钮
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="btn"></param>
    private void btn_ReturnOnClick(UI_Btn btn)
    {
        // Leaves the kitchen: SwitchLeaf runs, then the previous panel is brought back instead of
        // pushing the kitchen.
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        UILogic.m_pIns.SwitchLeaf(true, false);
        UILogic.m_pIns.BringLastPanelIn();
    }

    #endregion

    #region 大厨默认界面
    /// <summary>
    /// 规则界面
    /// </summary>
    /// <param name="btn"></param>
    private void btnRuleOnClick(UI_Btn btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PANKICHENRULE);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
    }

    private void btnTouchChefOnclick(UI_Btn btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 不可操作点击厨师
        {
            return;
        }
        //点击厨师 跳转界面显示
        if (cookRunDataManager.CurCookStove.Chef == null || cookRunDataManager.CurCookStove.HandHasReceived == 0 || cookRunDataManager.CurCookStove.AutoHasReceived == 0)
        {
            return;
        }
        // Reached only with a chef assigned and neither received flag at 0. It opens the
        // create-food panel and then shows its chef object.
        UILogic.m_pIns.BringIn(PANEL_NAME.PANCREATEFOOD);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
        WCreateFood.Instance.SetChefObjActive();
    }

    private void btnFoodShopOnClick(UI_Btn btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 不可操作前往食物商店
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOP);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
    }

    #region 关闭盖子

    private void btnOpenCoverOnclick(UI_Btn btn)
    {
        // During a tutorial, only LV_2 dialog 12 may open a cover. That state is captured here for
        // the delayed OpenCover call.
        bool tTutorialState = false;
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 不可操作打开盖子
        {
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 12)
            {
                tTutorialState = true;
            }
            else
            {
                return;
            }
        }
        // Only the selected stove's cover reacts; a tap on the other stove's cover does nothing.
        if ((int)cookRunDataManager.CurCookStove.StoveType != btn._num)
            return;

        panAnim.OpenCoverOnclick(cookRunDataManager.CurCookStove.StoveType);
        SoundController.m_pIns.PlaySoundByName("Sound_LevelPointL");

        // Collection waits one second after the lid animation and sound start.
        Singleton<InvokeManager>.Instance.Invoke(1f, () =>
        {
            OpenCover(tTutorialState);
        });
    }

    private void OpenCover(bool _isTutorial = false)
    {
        // ReceiveFood returns the dish in K and a flag in V that is passed on to the finished
        // window. A null K means nothing is shown or recorded.
        ZRow<CookDelicious, bool> openCoverResult = cookRunDataManager.CurCookStove.ReceiveFood();
        if (openCoverResult.K != null)
        {
            // 美食收藏检查
            Singleton<AchieveCollectManager>.Instance.MonitorFoodCreate(openCoverResult.K);

            // refreshState is handed to the finished window as its callback.
            WCookFinished.ShowFinishedWindow(openCoverResult.K, refreshState, openCoverResult.V);
            if (_isTutorial)
            {
                // The tutorial shows a forced click where normal play requests an interstitial ad.
                DialogManager.m_pIns.ForceClick(new Vector3(-87, 452), "FingerAnim", null, 1f);
            }
            else
            {
                Singleton<ADStrategy>.Instance.Invoke_ShowChapingAdv(100);
            }
        }
    }

    #endregion

    private void btnNowFinishOnClick(UI_Btn btn)
    {
        // Follows the same tutorial rule as the cover, and passing the tutorial check makes the
        // finish free.
        bool isTutorial = false;
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 12)
            {
                isTutorial = true;
            }
            else
            {
                return;
            }
        }
        // The charge is cookFinishCost from the last cooking frame, not the full cost. The
        // tutorial case skips both the gem check and the charge.
        if (isTutorial || ExMethod.IsGemEnough(GameRunningData.m_pIns.CurrencyInfoMap, cookFinishCost))
        {
            if (isTutorial != true) // 引导的话不扣钱直接加
                GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(cookFinishCost);
            NFoodInfo cooking = Singleton<CookRunDataManager>.Instance.GetCreateFoodInfo(Singleton<CookRunDataManager>.Instance.CurCookStove);

            cookRunDataManager.CompleteImmediately(cooking);

            initAddBar();
            _lblCookLevel.Text = cookRunDataManager.CookLevel + "";
            // Setting HandHasReceived to 0 makes refreshState show the cover, so the dish is then
            // collected by opening it.
            cookRunDataManager.CurCookStove.HandHasReceived = 0;
            refreshState();
        }
    }

    private void btnUpKitchenOnClick(UI_Btn btn)
    { 
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 不可操作升级厨房
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PANKITCHENUPGRADE);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
    }

    /// <summary>
    /// No guard here, so this is the one button usable while the chef-buff tutorial is pending; it
    /// moves that tutorial to state 1 with a forced click.
    /// </summary>
    private void btnCookNewOnClick(UI_Btn btn)
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.PANCREATEFOOD);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);

        // At LV_2 dialog 8, opening the create-food panel advances to dialog 9 with an arrow hint.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 8)
        {
            DialogManager.m_pIns.ResetForceClick();
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(9);
            DialogManager.m_pIns.ArrowTip(new Vector3(100, 730), new Vector3(0, 0, -146), "TuturialArrow");
        }
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial = 1;
            DialogManager.m_pIns.ForceClick(new Vector3(168, 548), "FingerAnim", null, 1f);
        }
    }

    private void btnNextPanOnClick(UI_Btn btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 不可操作切换厨具
        {
            return;
        }
        // The second stove opens at cook level 5. Below that level the player gets a tip and stays
        // on the current stove.
        if (Singleton<CookRunDataManager>.Instance.CookLevel < 5)//小于5级 第2个厨具未开启
        {
            PopPackageLogic.m_pIns.CommonFailTip.ShowExPanel("将厨艺等级升到5级时解锁", null);
            PopPackageLogic.m_pIns.CommonFailTip.HideTitleSprite();
            return;
        }
        ExchangeStove();
    }

    /// <summary>
    /// 点击开始制餐条目
    /// </summary>
    /// <param name="btn"></param>
    private void btnEmptyStoveClick(UI_Btn btn)
    {
        if (Singleton<GameRunningInfo>.Instance.CookChefHasBuffTutorial != -1 && GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)//教学中 不可操作空的盘子
        {
            return;
        }
        // Only the selected stove's empty pan responds, and only while the idle view and the
        // create-new button are shown, which refreshState allows when both received flags equal 1.
        if (btn.ID != (int)Singleton<CookRunDataManager>.Instance.CurCookStove.StoveType || _conIdle.Active == false || _btnCookNew.Active == false)
        {
            return;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.PANCREATEFOOD);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
    }

    #endregion

    #region 精彩界面

    /// <summary>
    /// 添加速度
    /// </summary>
    /// <param name="btn"></param>
    private void btnAddSppedOnClick(UI_Btn btn)
    {
        // Taps count only while cooking and while the need-connect overlay is hidden.
        if (_conNeedConnect.Active || Creating == false)
        {
            return;
        }

        #region 教学特殊处理
        // 厨师第二次点击太快
        if (tutorialState == false && Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 11)
        {
            // The first tap at LV_2 dialog 11 schedules dialog 12 and a forced click 2.5 s later.
            // tutorialState stops later taps from scheduling it again.
            tutorialState = true;
            Singleton<InvokeManager>.Instance.Invoke(2.5f, () =>
            {
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(12);
                DialogManager.m_pIns.ForceClick(new Vector3(148, 236), "FingerAnim", null, 1f);
            });
        }
        #endregion

        // process is not clamped here, only at the next decay step. At process 50, the bar is 94
        // high and the arrow sits at y 96.
        process += curTouch.AddOnce;
        _icoSpeedBar._sp.height = UnityEngine.Mathf.RoundToInt(process * onceSetp);
        _icoSpeedTop._t.localPosition = new Vector3(0, 2 + process * onceSetp);

        // The first time the bar reaches 100, the tier becomes 3. Full-bar gold and gems are
        // granted only when both running totals stay within their upper limits after adding; for
        // example, FullCoinNumber 90 plus FullCoin 10 with FullCoinUpLimit 100 passes.
        if (process >= 100 && BarIsFull == false)
        {
            BarIsFull = true;
            curTouch = Singleton<CookConfigDataManager>.Instance.CookTouchMap[3];

            bool caozuo = true;
            if (cookRunDataManager.FullCoinNumber + curTouch.FullCoin <= curTouch.FullCoinUpLimit)
            {
                caozuo = false;
            }
            if (caozuo == false && cookRunDataManager.FullGemNumber + curTouch.FullGem <= curTouch.FullGemUpLimit)
            {
                GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(curTouch.FullCoin);
                cookRunDataManager.FullCoinNumber += curTouch.FullCoin;
                GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(curTouch.FullGem);
                cookRunDataManager.FullGemNumber += curTouch.FullGem;
            }
            else
            {
                caozuo = true;
            }
            // The burst effect and 2.5x cooking animation run for FullTime seconds. The delayed
            // call then sets tier 2 and restores normal speed; a bar that drains first has already
            // hidden the effect through the setter.
            _conEFBaoqi.Active = true;
            int fullChefType = (int)cookRunDataManager.CurCookStove.Chef.ChefType;
            CKCommon.ChangeAnimSpeed(fullChefType, CommonStr.Instance.str_Cooking, 2.5f);
            Singleton<InvokeManager>.Instance.Invoke(curTouch.FullTime, () =>
            {
                curTouch = Singleton<CookConfigDataManager>.Instance.CookTouchMap[2];
                _conEFBaoqi.Active = false;
                CKCommon.ChangeAnimSpeed(fullChefType, CommonStr.Instance.str_Cooking, 1);
            });

            // The full-buff animation and crit voice play only when the full-bar reward was
            // granted.
            if (!caozuo)
            {
                panAnim.PlayCookBuffFullAnim(true, curTouch);
                RoleSoundSO roleInfo = Singleton<GameRunningInfo>.Instance.RoleSoundData((int)cookRunDataManager.CurCookStove.Chef.ChefType);
                SoundController.m_pIns.PlaySoundByName(roleInfo.FullCrit);
            }
        }

        // Throttles the acceleration voice line to at most once per five seconds.
        if (!isPlayAccSound)
        {
            isPlayAccSound = true;
            Singleton<InvokeManager>.Instance.Invoke(5f, () =>
            {
                isPlayAccSound = false;
            });
            RoleSoundSO roleInfo = Singleton<GameRunningInfo>.Instance.RoleSoundData((int)cookRunDataManager.CurCookStove.Chef.ChefType);
            SoundController.m_pIns.PlaySoundByName(roleInfo.AccCook);
        }

        #region 获得奖励
        // Range(0, 100) rolls 0 to 99. With CoinPro 20 and GemPro 10, rolls 0 to 20 try gold, 21
        // to 30 try gems, and higher rolls give nothing. Amounts run from Min to Max inclusive. A
        // limit is checked before adding, so a counter can end above its limit by part of one
        // award.
        int tempRanNum = UnityEngine.Random.Range(0, 100);
        int tempNum = 0;
        int type = -1;
        if (tempRanNum <= curTouch.CoinPro)
        {
            //获得金币
            if (cookRunDataManager.GetCoinNumber < curTouch.CoinLimit)
            {
                tempNum = UnityEngine.Random.Range(curTouch.CoinMin, curTouch.CoinMax + 1);
                GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(tempNum);
                cookRunDataManager.GetCoinNumber += tempNum;
                type = 1;
            }
        }
        else if (tempRanNum <= curTouch.CoinPro + curTouch.GemPro)
        {
            //获得宝石
            if (cookRunDataManager.GetGemNumber < curTouch.GemLimit)
            {
                tempNum = UnityEngine.Random.Range(curTouch.GemMin, curTouch.GemMax + 1);
                GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(tempNum);
                cookRunDataManager.GetGemNumber += tempNum;
                type = 2;
            }
        }
        #endregion

        // Each tap cuts curTouch.Second from the local countdown (floored at zero), the finish
        // time, the stored cook time and the bar timer, which keeps the display and the data in
        // step. A finish reached this way is caught at the next whole-second tick in
        // OnWindow_Update.
        timeSpan = timeSpan.Subtract(new TimeSpan(0, 0, curTouch.Second));
        if (timeSpan.TotalSeconds < 0)
            timeSpan = TimeSpan.Zero;

        finishTime = finishTime.Subtract(new TimeSpan(0, 0, curTouch.Second));

        cookRunDataManager.CookTimeAddOneSecond(curTouch.Second);
        fTTtimer -= curTouch.Second;

        // type is 1 for gold, 2 for gems and -1 when no reward was given, with tempNum being the
        // amount.
        AddSpeedEffect(tempNum, type);
        panAnim.PlayAddSpeedAnim(tempNum, type);
    }
    #endregion

    /// <summary>
    /// 切换另一个小锅
    /// </summary>
    public void ExchangeStove()
    {
        // Toggles between the two stoves. Switching to stove 2 without a chef still switches, but
        // shows a warning and hides all role models.
        if (cookRunDataManager.CurCookStove.StoveType == CK_Stove.One)
        {
            cookRunDataManager.CurCookStove = stove2;
            if (cookRunDataManager.CurCookStove.Chef == null)
            {
                PopPackageLogic.m_pIns.CommonFailTip.ShowExPanel("当前尚未配置厨师!",null);
                PopPackageLogic.m_pIns.CommonFailTip.HideTitleSprite();
                CKCommon.HideAllRole();
            }
        }
        else if (cookRunDataManager.CurCookStove.StoveType == CK_Stove.Two)
        {
            cookRunDataManager.CurCookStove = stove1;
        }
        
        // Plays the pan swap animation for the newly selected stove, then refreshState rebuilds
        // the whole view for it.
        panAnim.InvokeAnim_ExchangePan(cookRunDataManager.CurCookStove.StoveType);
        refreshState(); // 用于动画切换	 
    }
    /// <summary>
    /// 增加速度特效
    /// </summary>
    /// <param name="num"></param>
    private void AddSpeedEffect(int num, int type)
    {
        // Reuses the first pooled effect whose Label child is inactive: it moves the effect just
        // above the bell, toggles it to replay and returns. Only when no pooled effect is free
        // does it spawn _addSpeedEff under _conAddSpeedEff and pool it. The text is minus the
        // tier's Second, so Second 3 shows -3S.
        Transform aTran = null;
        UI_Label aLabel = null;
        // 判断是否存在特效物体
        for (int i = 0; i < ls_SubtractPre.Count; i++)
        {
            Transform t = ls_SubtractPre[i].transform.Find("Label");
            if (t.gameObject.activeSelf == false)
            {
                ls_SubtractPre[i].transform.position = _icoBell._t.position + new Vector3(0, 0.05f);
                ls_SubtractPre[i].SetActive(false);
                ls_SubtractPre[i].SetActive(true);
                aLabel = new UI_Label(t.transform);
                aLabel.Text = "-" + curTouch.Second + "S";
                return;
            }
        }

        // 不存在则创建
        if (!aTran)
        {
            GameObject temp = NGUITools.AddChild(_conAddSpeedEff._g, _addSpeedEff);
            Transform t = temp.transform.Find("Label");
            ls_SubtractPre.Add(temp);
            temp.transform.position = _icoBell._t.position + new Vector3(0, 0.05f);
            aLabel = new UI_Label(temp.transform);
            aLabel.Text = "-" + curTouch.Second + "S";
        }
    }
    /// <summary>
    /// Stops the looping pan sound when the window is disabled, since animControl only stops it
    /// when the stove goes idle.
    /// </summary>
    public override void OnWindow_Disable()
    {
        base.OnWindow_Disable();
        SoundController.m_pIns.StopSound("Pan01");
    }

    /// <summary>
    /// 不显示减速特效物体
    /// </summary>
    void DisvisbleSubtractPrefabs()
    {
        for (int i = 0; i < ls_SubtractPre.Count; i++)
        {
            ls_SubtractPre[i].SetActive(false);
        }
    }
    public void ShowModel(int roleType)
    {
        // Places the model under _conModel with the role's scale and position from
        // dic_KitModlesInfo, turns it 180 degrees about Y, sets it to idle and hides its wing. The
        // role needs an entry in that map, and the model needs a Hero component.
        GameObject model = CKCommon.ShowModelWithType(roleType, 12);
        model.transform.parent = _conModel._t;
        model.transform.localScale = Vector3.one * CKCommon.dic_KitModlesInfo[roleType].KitScale;
        model.transform.localPosition = CKCommon.dic_KitModlesInfo[roleType].KitPos;
        model.transform.rotation = Quaternion.Euler(0, -180, 0);
        CKCommon.ChangeModleAnim(roleType, CommonStr.Instance.str_Idle);

        Hero hero = model.GetComponent<Hero>();
        hero.HideHeroWing();
    }

    public void CreateAddFoodCoinEffect()
    {
        // Borrows the food coin effect from the pool, parents it to this window at unit scale, and
        // triggers it to travel from _conAddFoodCoin to the food coin icon.
        TweenTriggler effectObj = PoolManager.Instance.BorrowResource(ef_GetFoodCoin_path, true).GetComponent<TweenTriggler>();
        effectObj.gameObject.transform.parent = transform;
        effectObj.gameObject.transform.localScale = Vector3.one;
        effectObj.Trigger(ef_GetFoodCoin_path, _conAddFoodCoin._t.position, _icoFoodCoin._t.position);
    }
    #endregion
    #endregion
}
