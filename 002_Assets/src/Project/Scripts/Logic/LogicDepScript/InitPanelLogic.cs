using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 初始界面
/// </summary>
public class InitPanelLogic : BaseWin {
    /// <summary>
    /// Backing field for gameExitTipObj; it stays null until the exit tip is first needed, and
    /// IsGameExitTipShow relies on that.
    /// </summary>
    private GameExitTip _gameExitTipObj;
    public UISprite LastBG;
    public GameObject[] TutorHidQinZi;
    public GameObject Finger;
    public UIPlayTween[] InitPanelCloseTween;
    public GameObject ActivityBtn;
    /// <summary>
    /// Last value passed to ShowTutorHidQinZi; InitActivityCenter copies it onto ActivityBtn, so
    /// calling that before ShowTutorHidQinZi hides the button.
    /// </summary>
    private bool set = false;
    public GameObject MoreGameObj;
    public Animation startAnim;

    private static InitPanelLogic _pIns = null;
    /// <summary>
    /// _pIns is assigned only in Awake, so when it is still null the getter asks UILogic to
    /// register INIT_PANEL and then returns whatever _pIns holds; the result is non-null only once
    /// Awake has run.
    /// </summary>
    public static InitPanelLogic m_pIns {
        get {
            if (null == _pIns) {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.INIT_PANEL);
            }
            return _pIns;
        }
        private set { _pIns = value; }
    }

    public void Init() {
    }

    /// <summary>
    /// Loads the exit tip on first access and calls Init(this) exactly once, when it is created;
    /// later reads reuse the cached object.
    /// </summary>
    GameExitTip gameExitTipObj {
        get {
            if (null == _gameExitTipObj) {
                _gameExitTipObj = PopPackageLogic.m_pIns.LoadTip<GameExitTip>("GameExitTip");
                _gameExitTipObj.Init(this);
            }
            return _gameExitTipObj;
        }
    }

    /// <summary>
    /// Reads the backing field rather than the property, so asking whether the tip is showing never
    /// loads it; before the first load the answer is false.
    /// </summary>
    public bool IsGameExitTipShow() {
        if (_gameExitTipObj != null) {
            return _gameExitTipObj.gameObject.activeSelf;
        } else {
            return false;
        }
    }

    public void Awake() {
        m_pIns = this;
        PGCollectClient.Instance.DeviceActive();

        // Needs a TweenPosition on this same GameObject; each time that tween finishes,
        // PopPackageLogic refreshes the UI under freshRoot.
        EventDelegate.Add(this.GetComponent<TweenPosition>().onFinished, delegate () {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
        });


        Singleton<NRoleFoodEffMgr>.Instance.CheckOffLineFoodEffect();
        UIBackgroundFit.AdaptiveLastBG(LastBG, 488);
        //非强制版权选择
        if (Singleton<ProjectDataManager>.Instance.AllowIPTip) {
            PopPackageLogic.m_pIns.OpenCommonBox(new System.Action(PopPackageLogic.m_pIns.CloseCommonPupupBox), null, "[94411A]批准文号：[-][B16C4E]新广出审[2017]2394 号\r\n[-][94411A]出版物号：[-][B16C4E]ISBN 978-7-7979-5832-5\r\n[-][94411A]游戏著作权人：[-][B16C4E]示例互娱公司\r\n[-][94411A]出版服务单位：[-][B16C4E]示例出版公司[-]", "版权信息", "确定", "取消", 16, NGUIText.Alignment.Left, 0, 10);
        }

        // Runs last in Awake so the countdown flags are set before the first Update calls
        // RefeshAdvCountDown.
        haveVideoAdv();
    }

    private void haveVideoAdv() {
        // With no video ads both flags go false and both chests and timers are hidden, so
        // RefeshAdvCountDown skips both of its blocks from then on.
        if (!Singleton<ADStrategy>.Instance.isVideoRevive()) {//无广告情况下 关闭金币宝箱
            CountDownIng1 = false;
            AdvTimesOobj1.SetActive(false);
            TimeIcon1.SetActive(false);
            CountDownIng2 = false;
            AdvTimesOobj2.SetActive(false);
            TimeIcon2.SetActive(false);
        } else {
            // Setting both flags true makes the next refresh read the stored end times and decide
            // per chest whether a countdown is still running.
            CountDownIng1 = true;
            AdvTimesOobj1.SetActive(true);
            TimeIcon1.SetActive(true);
            CountDownIng2 = true;
            AdvTimesOobj2.SetActive(true);
            TimeIcon2.SetActive(true);
        }
    }

    /// <summary>
    /// 是否显示角色面板入口的特效
    /// </summary>
    /// <param name="_set"></param>
    public void ShowTutorHidQinZi(bool _set) {
        // Kept so that InitActivityCenter can later show the activity button in step with these
        // entry effects.
        set = _set;
        for (int i = 0; i < TutorHidQinZi.Length; i++)
            TutorHidQinZi[i].SetActive(_set);

        for (int i = 0; i < InitPanelCloseTween.Length; i++)
            InitPanelCloseTween[i].enabled = _set;

        // The finger is hidden first and re-shown only by the tutorial cases below. Before stage
        // LV_2 it shows when the effects are off (_set false). At LV_2 it shows only while the
        // dialog index is 0, whatever _set is.
        Finger.SetActive(false);
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            if (Singleton<TutorialControl>.Instance.TutorialProgress != TUTORIAL_STAGE.LV_2)
                Finger.SetActive(!_set);
            else if (LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 0)
                Finger.SetActive(true);
        }

    }

    /// <summary>
    /// Mirrors the flag last stored by ShowTutorHidQinZi.
    /// </summary>
    public void InitActivityCenter() {
        ActivityBtn.SetActive(set);
    }

    //进入角色选择面板
    public void Invoke_CharacterPanel() {
        //等待教程结束
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 &&
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex != 0)
            return;

        // Only reached outside the LV_2 tutorial step, or at its dialog index 0, the same case in
        // which ShowTutorHidQinZi shows the finger. The upgrade tutorial is given the finger and
        // enterCharacterPanel as its continuation, so it, not this method, decides when the panel
        // opens.
        Singleton<UpgradeTutorial>.Instance.CharacterPanelTutorial(Finger, enterCharacterPanel);

        Debug.LogError("Invoke_CharacterPanel!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");



        // Assumes payInfo is a PayThreeNet; the cast throws InvalidCastException for any other pay
        // implementation.
        if (GameRunningData.m_pIns.IsUseReplenish) {
            Debug.LogError("IsUseReplenish!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            PayThreeNet p3net =(PayThreeNet) PGIAPManager.sharedInstance.payInfo;
            p3net.ReplenishPay();
        }

    }

    /// <summary>
    /// Setting m_bIsStart before the panel change starts the limited-activity cooldown as the
    /// character panel opens.
    /// </summary>
    void enterCharacterPanel() {
        TimeLimitActivityColdDown.instance.m_bIsStart = true;
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        //角色面板 礼包
        if (Singleton<RoleGiftManager>.Instance.EnableGiftPop) {
            // High billing shows the god/goddess package and small billing shows the special
            // offer; any other billing type only logs an error.
            if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING) {
                PopPackageLogic.m_pIns.ShowGodGoddesPackage(true);
            } else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING) {
                PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
            } else {
                Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            }
        }

        // Called after the panel switch and any gift popup.
        UnLockCharacterWin.m_pInstance.OnExit();
    }

    //游戏设置
    public void Invoke_OptionsPanel() {
        // Brings in the options panel, pushes the menu for return, then registers the option data
        // and plays the click sound.
        UILogic.m_pIns.BringIn(PANEL_NAME.OPTIONS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        GameRunningData.m_pIns.RegistOption();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    //退出游戏
    public void Invoke_ShowExitGameTip() {
        // No exit during the tutorial. The Unity build uses its own exit tip, and other builds
        // hand exit to the PayThreeNet channel, which needs payInfo to be of that type.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        if (Singleton<GameRunningInfo>.Instance.IsUnityVersion) {
            DefaultExit();
        } else {
            PayThreeNet p3net = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
            p3net.Exit();
        }
    }

    /// <summary>
    /// Goes through the lazy property, so the first exit request loads and initialises the tip.
    /// </summary>
    public void DefaultExit() {
        gameExitTipObj.Show(true);
    }

    public void Invoke_ExitGameTipYes() {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        // Quit is requested first, and the exit upload still runs in the same call.
        Application.Quit();                    
        uploadUserInfoExit();
    }

    /// <summary>
    /// The gem balance is truncated to int before it is sent to the Android side together with the
    /// VIP level.
    /// </summary>
    void uploadUserInfoExit() {
        int vipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        int gem = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
        Debug.LogError("--------gem:" + gem + " ,vipLevel:" + vipLevel);
        // Any exception from the Android bridge is swallowed, so a failed upload never breaks the
        // exit path.
        try {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("uploadUserInfoExit", gem, vipLevel);
        } catch { }
    }

    public void Invoke_ExitGameTipNo() {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        gameExitTipObj.Show(false);
    }

    public void Invoke_MoreGame() {
        // The more-games action exists only on the three-net pay channel; the click sound plays on
        // every channel.
        if (Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_THREENET) {
            PayThreeNet p3net = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
            p3net.More();
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }


    //每日奖励
    public void Invoke_DailyRewards() {
        // Uses BringPanelIn rather than BringIn, then pushes the menu and asks the daily log panel
        // to show its entries.
        UILogic.m_pIns.BringPanelIn(PANEL_NAME.DAILYLOG_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        DailyLogPanel.m_pIns.ShowDailyLog();
    }

    void initMoreGameBtn() {
        // Called once from Start; the button is visible only on the Egame channel.
        MoreGameObj.SetActive(Singleton<ProjectDataManager>.Instance.IsEgameChannel);
    }

    bool havePlay = false;

    public void PlayIconAnim() {
        if (!havePlay) {
            havePlay = true;
        }
    }

    void delayPlayAnim() {
        // The animation's GameObject is activated before Play so that the LogoInitAnim clip can
        // run.
        startAnim.gameObject.SetActive(true);
        startAnim.Play("LogoInitAnim");
        SoundController.m_pIns.PlaySoundByName("LOGO", false);
    }

    void Update() {
        // Escape, which is also the Android back key, starts the same exit flow as the exit
        // button, including its tutorial block.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Invoke_ShowExitGameTip();
        }

        Singleton<DailyLogLogic>.Instance.Popup(true);

        // Throttles the countdown refresh; at 60 fps this runs about three times a second.
        if (Time.frameCount % 20 == 0)
            RefeshAdvCountDown();
    }

    /// <summary>
    /// True while the gold chest may still be cooling down; Invoke_InVideoAdv1 ignores taps while
    /// it is true. Nothing in this class sets it back to true after Awake.
    /// </summary>
    public bool CountDownIng1 = true;
    public UILabel OneMinCountDown_lab;
    public UILabel LimitPreActivity_lab;
    public UILabel LimitActivityNotStart_Lab;
    public GameObject Limit_Pic;
    public GameObject Active_Pic;

    [SerializeField]
    private GameObject complainBtn;
    private ComplainTip _complainTipObj;

    public GameObject TimeIcon1;

    public GameObject AdvTimesOobj1;
    public UILabel Time1;
    public UILabel AdvTimes1;
    public UILabel first1;
    public UILabel Second1;

    public GameObject TimeIcon2;

    public GameObject AdvTimesOobj2;
    public UILabel Time2;
    public UILabel AdvTimes2;
    public UILabel first2;
    public UILabel Second2;

    public bool CountDownIng2 = true;
    /// <summary>
    /// For each chest whose flag is set, reads the cooldown end time stored under its key. An empty
    /// string means the chest was never claimed, so the remaining-plays text is shown and the flag
    /// clears. Otherwise the stored string is parsed as a local DateTime; DateTime.Parse throws
    /// FormatException on a malformed value. If the end time is 90 seconds ahead, a TimeSpan of
    /// 1:30 goes to SetTimeStr; once it has passed, the timer hides and the flag clears, which
    /// stops further refreshes.
    /// </summary>
    private void RefeshAdvCountDown() {
        if (CountDownIng1) {
            string endTime = LocalInfoLogic.m_pIns.GetString("Gold1000_CD_EndTime", string.Empty);
            if (!endTime.Equals(string.Empty)) {
                Time1.gameObject.SetActive(true);
                AdvTimes1.gameObject.SetActive(false);
                DateTime nowTime = DateTime.Now;
                DateTime endTimeObj = DateTime.Parse(endTime);
                if (endTimeObj > nowTime) {
                    CountDownIng1 = true;
                    ExMethod.SetTimeStr(endTimeObj.Subtract(nowTime), ref Time1, ref first1, ref Second1);
                } else {
                    CountDownIng1 = false;
                    Time1.gameObject.SetActive(false);
                    AdvTimes1.gameObject.SetActive(true);
                    AdvTimes1.text = PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGold1000);
                }
            } else { // 为空说明没有领取过
                CountDownIng1 = false;
                Time1.gameObject.SetActive(false);
                AdvTimes1.gameObject.SetActive(true);
                AdvTimes1.text = PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGold1000);
            }
        }
        // Same steps as the gold chest, using the gem chest's key, labels and ad id.
        if (CountDownIng2) {
            string endTime = LocalInfoLogic.m_pIns.GetString("Gem5_CD_EndTime", string.Empty);
            if (!endTime.Equals(string.Empty)) {
                Time2.gameObject.SetActive(true);
                AdvTimes2.gameObject.SetActive(false);
                DateTime nowTime = DateTime.Now;
                DateTime endTimeObj = DateTime.Parse(endTime);
                if (endTimeObj > nowTime) {
                    CountDownIng2 = true;
                    ExMethod.SetTimeStr(endTimeObj.Subtract(nowTime), ref Time2, ref first2, ref Second2);
                } else {
                    CountDownIng2 = false;
                    Time2.gameObject.SetActive(false);
                    AdvTimes2.gameObject.SetActive(true);
                    AdvTimes2.text = PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGem5);
                }
            } else { // 为空说明没有领取过
                CountDownIng2 = false;
                Time2.gameObject.SetActive(false);
                AdvTimes2.gameObject.SetActive(true);
                AdvTimes2.text = PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGem5);
            }
        }
    }

    /// <summary>
    /// During the tutorial this hides back, daily-reward and settings and turns the entry effects
    /// off. The complain and mail buttons additionally need EnableComplain.
    /// </summary>
    public void InitRedeemBtn() {
        bool tutorial = Singleton<TutorialControl>.Instance.IsTutorialEnable;
        BackBtn.SetActive(!tutorial);
        DailyRewards.SetActive(!tutorial);
        SetBtn.SetActive(!tutorial);
        // Passing !tutorial also drives the finger logic in ShowTutorHidQinZi and updates the
        // stored flag.
        ShowTutorHidQinZi(!tutorial);

        complainBtn.SetActive(!tutorial && Singleton<RoleGiftManager>.Instance.EnableComplain);
        MailBtn.SetActive(!tutorial && Singleton<RoleGiftManager>.Instance.EnableComplain);
    }

    public GameObject BackBtn;
    public GameObject DailyRewards;
    public GameObject SetBtn;
    public GameObject MailBtn;
    public GameObject Btn_GoAchieve;

    //普通入口现况PK赛
    public void Invoke_ShowPK() {
        // The tutorial blocks PK. Registration is required only while the PK activity is active;
        // an inactive activity falls through to the entrance panel.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        if (Singleton<PKActivityManager>.Instance.IsActive() && !UserAccount.Instance.IsRegisted) {
            // Unregistered users get the register panel titled for PK, with PKENTERANCEPANEL as
            // the destination after registering, and a random name pre-filled.
            UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
            RegistPanel.m_pIns.InitTitle("加入PK赛", PANEL_NAME.PKENTERANCEPANEL);
            RegistPanel.m_pIns.Invoke_RndUserName();
        } else {
            //礼包弹出
            if (Singleton<RoleGiftManager>.Instance.EnableGiftPop) {
                if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING) {//神级套餐弹出
                    // The playboy gift is tried only when its state is not X, and IsShowPKIF is
                    // set only if ShowPlayboy reports that it actually showed.
                    if (Singleton<RoleGiftManager>.Instance.EnablePlayboyGift != GIFT_STATE_TYPE.X) {
                        if (PopPackageLogic.m_pIns.ShowPlayboy(true)) {
                            PopPackageLogic.m_pIns.IsShowPKIF = true;
                        }
                    }
                } else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING) {//小资套餐弹出
                    PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
                } else {
                    Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }

            // The entrance panel is initialised before it is brought in, whether or not a gift
            // popup appeared above it.
            PKEntrancePanelLogic.m_pIns.Init();
            UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
            SoundController.m_pIns.PlaySoundByName("Button", false);
        }
    }

    /// <summary>
    /// 打开邮箱面板
    /// </summary>
    public void Invoke_OpenMailPanel() {
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        Singleton<MailRefreshLogic>.Instance.RefreshMail();
    }

    public void Invoke_EnterEndlessMode() {
        // The public button entry; EnterEndlessModelFromLevel reaches the same steps but first
        // sets the offline-tip flag.
        enterEndlessModel();
    }

    private void enterEndlessModel() {
        // Switches the game to endless mode before opening the character panel, so that panel
        // opens in endless mode.
        Singleton<PrixLogic>.Instance.SwitchEndless();
        TimeLimitActivityColdDown.instance.m_bIsStart = true;
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        UnLockCharacterWin.m_pInstance.OnExit();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    bool isFirstNoNetTip = false;

    /// <summary>
    /// Sets isFirstNoNetTip, which IsFirstNoNetTip exposes; nothing in this class clears it again.
    /// </summary>
    public void EnterEndlessModelFromLevel() {
        // 第一次进无尽，弹出离线提示框
        isFirstNoNetTip = true;
        enterEndlessModel();
    }

    public bool IsFirstNoNetTip {
        get { return isFirstNoNetTip; }
    }

    public void Invoke_EnterRankModel() {
        EnterRankModel();
    }

    private IRank _curRankLogic;

    /// <summary>
    /// Returns false when the tutorial is active or the rank activity is closed, the closed case
    /// showing the fail tip. Returns true both when the user is sent to register and when the rank
    /// list opens. Unlike PK, high billing here shows no popup and logs nothing.
    /// </summary>
    public bool EnterRankModel() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return false;
        }
        if (!Singleton<ClientRankLogic>.Instance.BInActivity) {
            PopPackageLogic.m_pIns.ShowFunnyFailTip();
            return false;
        } else if (!UserAccount.Instance.IsRegisted) {
            UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
            RegistPanel.m_pIns.InitTitle("加入大奖赛", PANEL_NAME.RANKLST_PANEL);
            RegistPanel.m_pIns.Invoke_RndUserName();
        } else {
            //大奖赛礼包弹出
            if (Singleton<RoleGiftManager>.Instance.EnableGiftPop) {
                if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING) {//小资套餐弹出
                    PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
                } else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType != BILLING_TYPE.HIGH_BILLING) {
                    Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }

            curRankLogic.EnterRankLstPanel(PANEL_NAME.INIT_PANEL, false);
        }
        return true;
    }

    /// <summary>
    /// Creates an EnterRankLogic on first use and reuses it for every later entry.
    /// </summary>
    private IRank curRankLogic {
        get {
            if (_curRankLogic == null) {
                _curRankLogic = new EnterRankLogic();
            }
            return _curRankLogic;
        }
    }

    public void Invoke_EnterChooseRankModel() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        // The choose-model tip is registered and initialised with this panel on first access.
        ChooseModelTip.Show(true);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public ChooseModelTip ChooseModelTip {
        get {
            if (null == chooseModelTipObj) {
                // Uses RegistTip, while the exit tip is created with LoadTip.
                chooseModelTipObj = PopPackageLogic.m_pIns.RegistTip<ChooseModelTip>("ChooseModelTip");
                chooseModelTipObj.Init(this);
            }
            return chooseModelTipObj;
        }
    }

    private ChooseModelTip chooseModelTipObj;

    public GameObject Exclamation;
    private void showAchieveState() {
        // The achievement button appears only after the tutorial passes LV_2 or when the tutorial
        // is disabled; the exclamation mark shows when any achievement has arrived.
        Btn_GoAchieve.SetActive(Singleton<TutorialControl>.Instance.TutorialProgress > TUTORIAL_STAGE.LV_2 || GameRunningData.m_pIns.DisableTutorial);
        Exclamation.SetActive(WAchieveWindow.MonitorAnyArrived());
    }

    public void Invoke_GoAchieveSystem() {
        UILogic.m_pIns.BringIn(PANEL_NAME.PANACHIEVEWINDOW);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button", false);
        SoundController.m_pIns.PlaySoundByName("TT_Achievement", false);
    }

    /// <summary>
    /// Follows EnterRankModel's steps for the funny rank but returns nothing, and opens the funny
    /// rank list or registers toward FUNNYRANKLST_PANEL.
    /// </summary>
    public void Invoke_EnterFunnyRankModel() {
        //当前是新手引导，禁止点击
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        if (!Singleton<FunnyRankLogic>.Instance.BInActivity) {
            PopPackageLogic.m_pIns.ShowFunnyFailTip();
            return;
        } else if (!UserAccount.Instance.IsRegisted) {
            UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
            RegistPanel.m_pIns.InitTitle("加入趣味大奖赛", PANEL_NAME.FUNNYRANKLST_PANEL);
            RegistPanel.m_pIns.Invoke_RndUserName();

        } else {
            //趣味大奖赛礼包弹出
            if (Singleton<RoleGiftManager>.Instance.EnableGiftPop) {
                if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING) {//小资套餐弹出
                    PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
                } else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType != BILLING_TYPE.HIGH_BILLING) {
                    Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }

            curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, false);
        }
    }

    private IFunnyRank _curFunnuyRankLogic;

    /// <summary>
    /// Lazily creates a single EnterFunnyRankLogic and reuses it.
    /// </summary>
    private IFunnyRank curFunnuyRankLogic {
        get {
            if (_curFunnuyRankLogic == null) {
                _curFunnuyRankLogic = new EnterFunnyRankLogic();
            }
            return _curFunnuyRankLogic;
        }
    }

    //进入VIP系统面板
    public void Invoke_EnterVipSystemPanel() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        // Brings in the VIP panel, pushes the menu, then lets the VIP panel run its OnEnter with
        // null arguments and true.
        UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        VipSystemPanelLogic.m_pIns.OnEnter(null, null, true);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// False until the first OnEnable, which uses it to delay the first mail refresh and auto-cook
    /// check.
    /// </summary>
    private bool isFirstLoad = false;

    public GameObject GiveGemTips;

    [SerializeField]
    private UILabel mailNewCountTxt;

    [SerializeField]
    private GameObject freshRoot;

    /// <summary>
    /// Checks the stoves stored under keys 1 and 2; if either returns a non-empty auto-cook queue,
    /// the login-surprise panel is registered.
    /// </summary>
    private void CheckAutoCook() {
        var queueDelicious = Singleton<NStoveMgr>.Instance.dic_Stoves[1].CheckAutoCook();
        var queueCake = Singleton<NStoveMgr>.Instance.dic_Stoves[2].CheckAutoCook();
        if (queueDelicious.Count > 0 || queueCake.Count > 0) {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.PANLOGINSURPRISE);
        }
    }

    public void GoKitchen() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            // During the tutorial the kitchen opens only at stage LV_2 with dialog index 7; any
            // other tutorial point returns.
            if (Singleton<TutorialControl>.Instance.TutorialProgress != TUTORIAL_STAGE.LV_2 ||
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex != 7) {
                return;
            }
        }
        UILogic.m_pIns.SwitchLeaf(true, true);
        UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
    }

    void OnEnable() {
        // The ad-count interstitial is tried only outside the tutorial and on ad channels.
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel) {
            Singleton<ADStrategy>.Instance.Invoke_ShowChapingMainByTimes();
        }
        // Both the last and current game modes reset to NONE whenever the menu becomes active.
        Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.NONE;


        InitRedeemBtn();


        GiveGemTips.SetActive(Singleton<VipRunningData>.Instance.CurVipLevel == 0);

        // Later enables refresh mail at once. The first enable only schedules it, because the
        // block below sets isFirstLoad after this check.
        if (isFirstLoad) {
            refreshBGMail();
        }

        if (!isFirstLoad) {
            isFirstLoad = true;
            // MonoBehaviour.Invoke finds the method by its name string, so renaming refreshBGMail
            // breaks this call without a compile error.
            base.Invoke("refreshBGMail", 0.5f);
            Singleton<InvokeManager>.Instance.Invoke(0.5f,CheckAutoCook);
        }

        // Clears UILogic's panel history each time the menu shows.
        UILogic.m_pIns.ResetPanelHistory();

        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<RoleGiftManager>.Instance.AllowShowActivityCenter) {
            ActivityBtn.SetActive(true);//显示活动中心
        }

        Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel = false;

        // Also invoked by name, 0.3 s after enable, so renaming showAchieveState would silently
        // stop it.
        base.Invoke("showAchieveState", 0.3F);
    }

    void refreshBGMail() {
        // Passes initMailNewCount as the callback, so the badge updates after the background mail
        // refresh.
        Singleton<MailRefreshLogic>.Instance.RefreshBGMail(initMailNewCount);
    }

    void initMailNewCount() {
        // The badge hides when the new-mail count is 0 and shows the count otherwise.
        mailNewCountTxt.gameObject.SetActive(Singleton<MailManager>.Instance.MailNewCount > 0);
        ExMethod.SetText(mailNewCountTxt, Singleton<MailManager>.Instance.MailNewCount);
    }

    /// <summary>
    /// 进入活动中心
    /// </summary>
    public void Invoke_EnterActivityCenter() {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }

        // A second gate after the tutorial check: the activity center must be allowed for this
        // account.
        if (!Singleton<RoleGiftManager>.Instance.AllowShowActivityCenter) {
            return;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.ACTIVITYCENTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        ActivityViewManager.m_pIns.ShowMailInfo(Singleton<ActivityItemManager>.Instance.ItemLst);
        ActivityViewManager.m_pIns.RefreshShow();
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.ActivityCenter, false);

        //显示插屏广告
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel) {
            Singleton<ADStrategy>.Instance.Invoke_ShowMarsAdsInterstitial(100);
        }
    }

    public UILabel GetMailNewCountTxt() {
        return mailNewCountTxt;
    }

    void Start() {
        // Shows the current count straight away, before the delayed background refresh from
        // OnEnable updates it.
        initMailNewCount();

        if (ExMethod.IsNewDeviceUniqueId) {
            GameUIController.m_pIns.newDeviceTipObj.Show();
        }

        BackBtn.SetActive(BackBtn.activeSelf);
        // More-games visibility is set once here, not on each enable.
        initMoreGameBtn();
    }

    //钦字大师
    public void Invoke_StartQinZi() {
        // Forwards straight to the QinZi panel.
        QinZiPanelLogic.m_pIns.Invoke_StartQinZi();
    }
    
    //疑问按钮
    public void Invoke_QuestionButton() {
        UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        // Registers the question data, resets the panel to the rules view and updates the
        // remaining challenge count before the sounds play.
        GameRunningData.m_pIns.RegistQuestion();
        //初始状态设置
        QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
        //刷新挑战剩余次数
        QuestionPanelLogic.m_pIns.UpdateRemainChance();
        SoundController.m_pIns.PlaySoundByName("Button", false);
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.QuestionMode, false);
    }

    //限时开启的KO活动的介绍面板
    public void Invoke_OpenLimitActivityIntro() {
        // Forwards to PopPackageLogic, which owns the intro popup.
        PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro();
    }

    public void Invoke_ShowComplainTip() {
        ComplainTipObj.Show(true);
    }

    public ComplainTip ComplainTipObj {
        get {
            if (null == _complainTipObj) {
                // Registered on first access and cached, like the other tips.
                _complainTipObj = PopPackageLogic.m_pIns.RegistTip<ComplainTip>("ComplainTip");
            }
            return _complainTipObj;
        }
    }
    /// <summary>
    /// 广告奖励1
    /// </summary>
    public void Invoke_InVideoAdv1() {
        // Ignored while this chest's flag is true; once it is false, ad id 1 is distributed for
        // the gold chest.
        if (CountDownIng1) {
            return;
        }
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(1);
    }

    /// <summary>
    /// 广告奖励2
    /// </summary>
    public void Invoke_InVideoAdv2() {
        // Same rule for the gem chest, which uses ad id 2.
        if (CountDownIng2) {
            return;
        }
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(2);
    }

    [SerializeField]
    private float time = 0.8F;
}

/// <summary>
/// Keeps a list of UIPlayTween objects so all registered tweens can be enabled or disabled
/// together. The constructor is private, so only code inside this class can create an instance.
/// </summary>
public class InitPanelData {
    public void RegistTween(UIPlayTween _playTween) {
        // Duplicates are not checked, so a tween registered twice stays in the list twice.
        forceColseTweenLst.Add(_playTween);
    }

    public void OpenTween() {
        for (int i = 0; i < forceColseTweenLst.Count; i++) {
            forceColseTweenLst[i].enabled = true;
        }
    }

    public void DisableTween() {
        for (int i = 0; i < forceColseTweenLst.Count; i++) {
            forceColseTweenLst[i].enabled = false;
        }
    }

    private IList<UIPlayTween> forceColseTweenLst;

    /// <summary>
    /// The list is created here, so the Register, Open and Disable calls always work on an existing
    /// list.
    /// </summary>
    private InitPanelData() {
        if (null == forceColseTweenLst) {
            forceColseTweenLst = new List<UIPlayTween>();
        }
    }
}
