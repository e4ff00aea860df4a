/*
 * Runs the in-game HUD panel and routes what the player does on it. Bind methods hook change
 * events on the run statistics and currency maps, so labels, HP sprites and the score boxes for
 * the QinZi and PK modes refresh as values change. Awake stores the singleton and fills the QinZi
 * show and hide lists. Start and OnEnable subscribe to star and revive-count events and reset the
 * item, HP and level-goal widgets. Update polls every frame to finish a pending revive or billing,
 * detect a new record and show or hide the item buttons. The resurrect, return and item-use
 * handlers decide among pausing, reviving, opening the shop or handing off to the lottery, finish,
 * PK or level panels.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;

public class MainPanelLogic : BaseWin
{
    /// <summary>
    /// Backing field for the singleton. Only Awake assigns it, through the private setter.
    /// </summary>
    private static MainPanelLogic _pIns;
    public static MainPanelLogic m_pIns
    {
        get
        {
            // With no stored instance, the getter asks UILogic to register the main panel and then
            // returns whatever _pIns holds. The field becomes non-null only once this class's
            // Awake has run.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.MAIN_PANEL);
            }
            return _pIns;
        }
        private set { _pIns = value; }
    }

    /// <summary>
    /// Tweens handed to InitPanelData in Awake. Null slots are skipped there, so the array may have
    /// gaps.
    /// </summary>
    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;

    public UIWidget GameContainer;

    public UISprite HPSprite;
    public GameObject HPReduceObj;
    public GameObject HPAddObj;
    public Animation HardAnim;
    /// <summary>
    /// Cache for the mAnimation property, filled on first read.
    /// </summary>
    private Animation _mAnimation;

    /// <summary>
    /// The ab-prefixed widgets mirror the plain ones and sit under abnormalRoot, which PreInit
    /// shows instead of normalRoot when the activity targets the QinZi mode. The score and name
    /// setters below write both copies, so whichever root is visible stays current.
    /// </summary>
    [SerializeField]
    private GameObject abnormalRoot;
    [SerializeField]
    private UILabel abFormerScore;
    [SerializeField]
    private UILabel abLatterScore;
    [SerializeField]
    private UISprite abFormerName;
    [SerializeField]
    private UISprite abLatterName;
    [SerializeField]
    private UILabel destQZNumTxt;
    [SerializeField]
    private UISprite destQZIcon;
    [SerializeField]
    private GameObject abFormerDesc;
    [SerializeField]
    private GameObject abQZ_DestRoot;
    [SerializeField]
    private UISprite abGameIcon;
    [SerializeField]
    private GameObject normalRoot;
    public UILabel FormerScore;
    public UILabel LatterScore;
    public UISprite FormerName;
    public UISprite LatterName;
    public UISprite ExceedPic;
    public GameObject FormerDesc;
    public UISprite GameIcon;
    public Animation ExceedAnim;
    [SerializeField]
    private UISprite abThemeIcon;
    public UISprite ThemeIcon;
    [SerializeField]
    private GameObject[] qinZiShowArr;
    [SerializeField]
    private GameObject[] qinZiHideArr;
    /// <summary>
    /// Runtime hide list. Besides qinZiHideArr it also holds Coin_Txt and Score_Txt, so
    /// refreshQinZi(true) hides those two labels as well.
    /// </summary>
    private IList<GameObject> qinZiHideObjLst = new List<GameObject>();
    private IList<GameObject> qinZiShowObjLst = new List<GameObject>();

    /// <summary>
    /// PKSet turns PKHideObj off and PKShowObj on, and PKReset does the reverse. GameStart turns
    /// both lists off in the QinZi mode.
    /// </summary>
    public GameObject[] PKHideObj;
    public GameObject[] PKShowObj;

    public UILabel GoldTxt;
    public UILabel GemTxt;
    public UILabel Coin_Txt;
    public UILabel Gem_Txt;
    public UILabel Score_Txt;
    public UILabel Length_Txt;
    public UILabel MonsterKill_Txt;
    public UILabel ReviveCount_Txt;
    /// <summary>
    /// Cast to PayType in Invoke_MoreCandyYes. No member of this class reassigns it, so that
    /// purchase uses the value 6 unless it is changed from outside.
    /// </summary>
    private int curBuyIndex = 6;
    private PKEndTip _pkEndTipObj;
    /// <summary>
    /// Set by ForceRevive. While it is true, Invoke_ResurrectYesSuper, Invoke_ResurrectNoReturn and
    /// Return exit early. Only Invoke_ResurrectYesGoOn clears it again.
    /// </summary>
    public bool IsForceRevive;
    public Animation ShowTips;
    public UILabel TipDistance;
    public GameObject[] GoodTxt;
    public UILabel HPTxt;
    public UILabel HPMaxTxt;

    /// <summary>
    /// One sprite per HP point, in order. updateMaxHPDisplay hides those past the max, and
    /// UpdateHPDisplay colours the first curHP of them as full.
    /// </summary>
    [SerializeField]
    private UISprite[] hpSpr;
    /// <summary>
    /// Its width comes from hpMaskLengthMap, keyed by max HP.
    /// </summary>
    [SerializeField]
    private UISprite hpMaskSpr;
    /// <summary>
    /// Tracks whether the item buttons are on. Update shows or hides them only when this disagrees
    /// with the wanted state, so the toggling is not repeated every frame.
    /// </summary>
    private bool haveShowItemBtn = true;

    /// <summary>
    /// Mask width for each max HP from 1 to 10. For example, a max HP of 4 gives width 145. Any
    /// other max HP has no entry, and the dictionary lookup throws KeyNotFoundException.
    /// </summary>
    private static readonly IDictionary<int, int> hpMaskLengthMap = new Dictionary<int, int>()
    {
        {1, 45},
        {2, 75},
        {3, 110},
        {4, 145},
        {5, 175},
        {6, 210},
        {7, 240},
        {8, 275},
        {9, 322},
        {10, 355}
    };

    //购买返回标识
    public bool b_mIsVipRelive = false;
    /// <summary>
    /// Parent for the resurrect tip that ShowResurrectTipReal creates on first use.
    /// </summary>
    [SerializeField]
    private Transform rescurrectRootTrans;
    private ResurrectTip rescurrectTipObj = null;
    /// <summary>
    /// Set by RefreshLockBtn when it hides a visible resurrect tip. Update turns it into one
    /// Invoke_ResurrectYesSuper call once no package popup is open, then clears it.
    /// </summary>
    protected bool needRevive = false;

    public GameObject GameNewRecord = null;
    /// <summary>
    /// Score seen on the previous NewRecord call. It is used to fire the record effect only on the
    /// frame the score first passes the best.
    /// </summary>
    private int lastScore;

    /// <summary>
    /// Lazily fetches the Animation component on this object and keeps it in _mAnimation.
    /// </summary>
    private Animation mAnimation
    {
        get
        {
            if (null == _mAnimation)
            {
                _mAnimation = GetComponent<Animation>();
            }
            return _mAnimation;
        }
    }

    private void Awake()
    {
        // Assigned first, so any later m_pIns access, including any made during
        // InitPanelLogic.Init below, finds this object instead of registering the panel again.
        m_pIns = this;
        
        for (int index = 0; index < qinZiShowArr.Length; ++index)
        {
            registQinZiShow(qinZiShowArr[index]);
        }
        for (int index = 0; index < qinZiHideArr.Length; ++index)
        {
            registQinZiHide(qinZiHideArr[index]);
        }
        // The coin and score labels join the hide list, so they disappear in the QinZi mode and
        // return in the other modes.
        registQinZiHide(Coin_Txt.gameObject);
        registQinZiHide(Score_Txt.gameObject);

        for (int index = 0; index < forceColseTweenArr.Length; ++index)
        {
            if (forceColseTweenArr[index] != null)
            {
                Singleton<InitPanelData>.Instance.RegistTween(forceColseTweenArr[index]);
            }
        }
        InitPanelLogic.m_pIns.Init();
        // Plain assignment, not +=, so this handler replaces whatever FunnyRankData held before.
        Singleton<FunnyRankData>.Instance.OnRunningSumCountChange = onRunningSumCountChangeHandler;
    }

    private void registQinZiHide(GameObject _obj)
    {
        qinZiHideObjLst.Add(_obj);
    }

    private void registQinZiShow(GameObject _obj)
    {
        qinZiShowObjLst.Add(_obj);
    }


    /// <summary>
    /// Passing true shows the show list and hides the hide list. Passing false does the opposite.
    /// GameStart passes whether the QinZi mode is active.
    /// </summary>
    private void refreshQinZi(bool _state)
    {
        for (int i = 0; i < qinZiHideObjLst.Count; ++i)
        {
            qinZiHideObjLst[i].SetActive(!_state);
        }
        for (int i = 0; i < qinZiShowObjLst.Count; ++i)
        {
            qinZiShowObjLst[i].SetActive(_state);
        }
    }

    /// <summary>
    /// Switches the HUD to the PK layout. PKReset below restores the default.
    /// </summary>
    public void PKSet()
    {
        for (int index = 0; index < PKHideObj.Length; ++index)
        {
            PKHideObj[index].SetActive(false);
        }

        for (int index = 0; index < PKShowObj.Length; ++index)
        {
            PKShowObj[index].SetActive(true);
        }
    }

    public void PKReset()
    {
        for (int index = 0; index < PKHideObj.Length; ++index)
        {
            PKHideObj[index].SetActive(true);
        }

        for (int index = 0; index < PKShowObj.Length; ++index)
        {
            PKShowObj[index].SetActive(false);
        }
    }

    /// <summary>
    /// Copies the plain theme icon into its ab counterpart. PreInit may overwrite abThemeIcon later
    /// when the activity targets the PK mode.
    /// </summary>
    private void Start()
    {
        abThemeIcon.spriteName = ThemeIcon.spriteName;        

        // Star changes from LevelStatistic are routed to onStateChangeEventHandler, which maps the
        // star flags onto the three star slots.
        LevelStatistic.m_pIns.OnLevelStarChangeEvent += onStateChangeEventHandler;
    }

    /// <summary>
    /// Uses = rather than +=. Calling it replaces any OnCurrencyNumChange handlers already on the
    /// GOLD and GEM entries, including those added by the other BindCurStatisticsInfoShow overload.
    /// Both keys must exist in the map, or the indexer throws.
    /// </summary>
    public void BindCurrencyValueShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange = (int _currencyValue) =>
        {
            GoldTxt.SetText(_currencyValue);
        };

        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange = (int _currencyValue) =>
        {
            GemTxt.SetText(_currencyValue);
        };
    }

    /// <summary>
    /// Subscribes with +=, so calling it twice on the same statistics object makes each change
    /// update the labels twice.
    /// </summary>
    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
    {
        // The coin handler updates both coin labels and refreshes the run score only while the
        // main panel is current. It stores the total in GameRunningInfo. When the QinZi goal is
        // coins, the count goes to the latter score box; in PK theme 2 it becomes the player
        // score.
        _curStatisticsInfo.OnGoldChangeEvent += (int obj) =>
        {
            Coin_Txt.SetText(obj);
            coinNumTxt.SetText(obj);
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            {
                RoleRunLogic.m_pIns.UpdateScore();
            }
            Singleton<GameRunningInfo>.Instance.TotalCoin = obj;

            if (Singleton<GameModeControl>.Instance.IsInQinZiMode()
                && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.MORECOINS)
            {
                UpdateLatterScoreView(obj);

                // Only the second QinZi game compares the live value with the first game's result.
                // The first game just displays it.
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    QinZiLogic.m_pIns.WhetherExceed(obj);
                }
            }
            else if (Singleton<GameModeControl>.Instance.IsInPKMode()
                && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 2)
            {
                UpdatePlayerScore(obj);
            }
        };

        _curStatisticsInfo.OnGemChangeEvent += (int obj) =>
        {
            Gem_Txt.SetText(obj);
        };

        // The raw score is run through the multiplier in setScoreTxt. The multiplied value, not
        // the raw one, is what the QinZi HIGHERSCORE comparison uses.
        _curStatisticsInfo.OnScoreChangeEvent += (int obj) =>
        {
            int mulScore = setScoreTxt(obj);

            //添加亲子赛画面
            if (Singleton<GameModeControl>.Instance.IsInQinZiMode()
                && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.HIGHERSCORE)
            {
                UpdateLatterScoreView(mulScore);

                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    QinZiLogic.m_pIns.WhetherExceed(mulScore);
                }
            }
        };

        // The distance handler feeds the lantern skill when the role has it and stores the total
        // distance. In PK theme 1, distance is the player score.
        _curStatisticsInfo.OnLengthChangeEvent += (int obj) =>
        {
            RoleRunLogic.m_pIns.UpdateScore();

            //回合制动画吹灭蜡烛
            if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.EndlessAddLantern) == true)
            {
                // The skill is fetched by type and cast directly. The IsContainSkillType check
                // above guards that GetRoleSkill finds an entry for the type.
                SkillAddLantern tSkill = (SkillAddLantern)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.EndlessAddLantern);
                tSkill.UseLanternSkill(obj);
            }
            Singleton<GameRunningInfo>.Instance.TotalDistance = obj;

            if (Singleton<GameModeControl>.Instance.IsInPKMode()
                && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 1)
            {
                UpdatePlayerScore(obj);
            }
        };

        // Monster kills feed the QinZi MOREMONSTER comparison or, in PK theme 5, the player score,
        // following the same pattern as the coin handler.
        _curStatisticsInfo.OnMonsterKillChangeEvent += (int obj) =>
        {
            RoleRunLogic.m_pIns.UpdateScore();
            Singleton<GameRunningInfo>.Instance.TotalMonster = obj;

            if (Singleton<GameModeControl>.Instance.IsInQinZiMode()
                && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.MOREMONSTER)
            {
                UpdateLatterScoreView(obj);
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    QinZiLogic.m_pIns.WhetherExceed(obj);
                }
            }
            else if (Singleton<GameModeControl>.Instance.IsInPKMode()
                && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 5)
            {
                UpdatePlayerScore(obj);
            }
        };

        _curStatisticsInfo.OnReviveCountChangeEvent += (int obj) =>
        {
            ReviveCount_Txt.SetText(obj);
        };

        _curStatisticsInfo.OnHPChangeEvent += (int obj) =>
        {
            UpdateHPDisplay(obj);
        };

        // Routes a max-HP change to the int overload, which rebuilds the HP bar and then repaints
        // the current HP from RoleRunLogic.
        _curStatisticsInfo.OnMaxHPChangeEvent += (int obj) =>
        {
            updateMaxHPDisplay(obj);
        };
    }

    /// <summary>
    /// Looked up from UILogic on every access rather than cached. It can therefore be null before
    /// the lottery panel is registered, which HidLotteryPanel checks for.
    /// </summary>
    public BaseWin LotteryPanel
    {
        get { return UILogic.m_pIns.GetPanel(PANEL_NAME.LOTTERY_PANEL); }
    }

    //临界点再复活了一次，复活次数归0
    public void Invoke_ResurrectYesSuper()
    {
        PopPackageLogic.m_pIns.DisplayVipTip(false);
        GameUIController.m_pIns.haveShowResurrect = false;
        // In a forced revive, only the VIP tip and the resurrect-shown flag are reset. The revive
        // itself is left to Invoke_ResurrectYesGoOn, the one handler that clears IsForceRevive.
        if (IsForceRevive)
        {
            return;
        }
        //第二次复活，恢复所有的ProbTicket
        Singleton<PrixLogic>.Instance.Revive();

        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        // Revives at MaxReviveHP and then marks SuperReviveFlag. Coin absorption is switched back
        // on before the tip and mask are removed and the UI closes for play.
        GameUIController.m_pIns.Revive(GameRunningData.m_pIns.MaxReviveHP, false);
        GameRunningData.m_pIns.SuperReviveFlag = true;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
        hideResurrectTip();
        Mask.SetActive(false);
        UILogic.m_pIns.GameStartCloseUI();
    }

    //勇往直前,去掉复活后的设置
    public void Invoke_ResurrectYesGoOn()
    {
        PopPackageLogic.m_pIns.DisplayVipTip(false);
        // Unlike the super path, this one spends a free VIP revive and goes ahead even during a
        // forced revive.
        Singleton<VipRunningData>.Instance.FreeRevive();

        //第二次复活，恢复所有的ProbTicket
        Singleton<PrixLogic>.Instance.Revive();
        GameUIController.m_pIns.haveShowResurrect = false;
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns.Revive(GameRunningData.m_pIns.MaxReviveHP, false);
        hideResurrectTip();
        Mask.SetActive(false);
        // A forced revive ends by releasing the forced click and clearing the flag instead of
        // closing the UI through GameStartCloseUI.
        if (IsForceRevive)
        {
            DialogManager.m_pIns.ResetForceClick();
            IsForceRevive = false;
        }
        else
        {
            UILogic.m_pIns.GameStartCloseUI();
        }

        //第二次复活再次开启关卡计时
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            Singleton<LevelFinishLogic>.Instance.ResurrectReset();
        }
    }
    //死亡返回
    public void Invoke_ResurrectNoReturn()
    {
        // Ignored during a forced revive, so the forced flow cannot be abandoned from here.
        if (IsForceRevive)
        {
            return;
        }
        // Lottery coins are recorded from the current statistics before the panel decides between
        // the lottery and the normal end flow, so the lottery sees this run's coins.
        GameRunningData.m_pIns.UpdateLotteryCoinCount(RoleRunLogic.m_pIns.CurStatisticsInfo);

        //Boss复活，死亡返回，隐藏Boss的血条
        BossViewLogic.m_pIns.HideHP();
        this.PKEndTipObj.gameObject.SetActive(false);

        GameUIController.m_pIns.haveShowResurrect = false;
        //临界点复活后放弃仍可以进入抽奖界面
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable == false && LotteryManager.m_pIns.LRunningData.LotteryCount > 0
            && (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            if (Singleton<GameModeControl>.Instance.IsInRankMode() == true)
            {
                GameUIController.m_pIns.EndGame();
            }
            // Register, show, then push. showLotteryPanel hides this panel, and the panel is
            // pushed so it can be brought back later.
            UILogic.m_pIns.RegistPanel(PANEL_NAME.LOTTERY_PANEL);
            showLotteryPanel();
            UILogic.m_pIns.PushPanel(PANEL_NAME.LOTTERY_PANEL);
        }
        else
        {
            Return();
        }
        hideResurrectTip();
        Mask.SetActive(false);
    }

    /// <summary>
    /// Created through PopPackageLogic on first access and reused afterwards.
    /// Invoke_ResurrectNoReturn reads it, so it is created there if no PK end tip was shown before.
    /// </summary>
    public PKEndTip PKEndTipObj
    {
        get
        {
            if (null == _pkEndTipObj)
            {
                _pkEndTipObj = PopPackageLogic.m_pIns.RegistTip<PKEndTip>("PKEndTip");
            }
            return _pkEndTipObj;
        }
    }

    public void ShowPKGameOver(PKEND_TYPE _type)
    {
        PKEndTipObj.ShowPKGameOver(_type);
    }

    /// <summary>
    /// Ends the run and picks the result panel by mode. PK goes to the contrast panel with
    /// ComputeScore(true). Level marks the level failed, shows the level finish panel and uses
    /// ComputeScore(false). Every other mode shows the finish panel. Only the PK and level branches
    /// call ExPanel before BringIn.
    /// </summary>
    public void Return()
    {
        //死了之后往下滑的情况
        if (IsForceRevive)
        {
            return;
        }

        // The lottery panel is hidden and EndGame is called before the mode branch, so each result
        // panel opens over a finished game.
        Singleton<UpgradeTutorial>.Instance.LevelLoseTutorial();
        HidLotteryPanel();
        GameUIController.m_pIns.EndGame();
        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            GameUIController.m_pIns.RealDeath();
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.BringIn(PANEL_NAME.PKCONTRASTPANEL);
            PKContrastPanelLogic.m_pIns.InitShow(GameUIController.m_pIns.CurPKGameEndType);
            GameUIController.m_pIns.ComputeScore(true);
        }
        else if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelFinishPanel.m_pIns.Init(false);
            Singleton<LevelRunningInfoManager>.Instance.FailLevel(LevelStatistic.m_pIns.CurLevelRunningInfo);
            GameUIController.m_pIns.RealDeath();
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.BringIn(PANEL_NAME.LEVELFINISH_PANEL);
            GameUIController.m_pIns.ComputeScore(false);
        }
        else
        {
            GameUIController.m_pIns.RealDeath();
            UILogic.m_pIns.BringIn(PANEL_NAME.FINISH_PANEL);
            GameUIController.m_pIns.ComputeScore(true);
        }

        GameRunningData.m_pIns.m_BIsAnswerRound = false;
        MusicController.m_pIns.PlayMusicByIndex(4);
    }

    public void Invoke_RoleUpgrade()
    {
        // The character panel is initialised before the upgrade panel is brought in. The main
        // panel is pushed so the game can come back to it afterwards.
        CharacterPanelLogic.m_pIns.Init(true);
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.MAIN_PANEL);
    }

    /// <summary>
    /// Sets the flag before starting the forced click, so the resurrect and return handlers already
    /// ignore input while the finger animation runs.
    /// </summary>
    public void ForceRevive()
    {
        IsForceRevive = true;
        DialogManager.m_pIns.ForceClick(new Vector3(20, 430), "FingerAnim", null, 1f);
    }

    /// <summary>
    /// Hides this panel itself while the lottery is visible. HidLotteryPanel(true) is the call that
    /// brings it back.
    /// </summary>
    private void showLotteryPanel()
    {
        gameObject.SetActive(false);
        LotteryPanel.gameObject.SetActive(true);
        PopPackageLogic.m_pIns.DisplayVipTip(false);
    }

    /// <summary>
    /// The reward list is switched back on whether or not the lottery panel exists. The main panel
    /// is re-shown only when asked, so Return, which uses the default false, leaves it as it is.
    /// </summary>
    public void HidLotteryPanel(bool _showMainPanel = false)
    {
        LotteryManager.m_pIns.ShowOrHideRewardList(true);
        if (LotteryPanel != null)
        {
            LotteryPanel.gameObject.SetActive(false);
        }
        if (_showMainPanel)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Writes the distance, then shows one of the first three GoodTxt entries at random. The
    /// integer form of Random.Range excludes its upper bound, so the index is 0, 1 or 2 and GoodTxt
    /// needs at least three entries.
    /// </summary>
    public void ShowDistanceTips(int _inMeter)
    {
        TipDistance.SetText(_inMeter);
        for (int i = 0; i < GoodTxt.Length; i++)
        {
            GoodTxt[i].SetActive(false);
        }
        int GoodTxtIndex = UnityEngine.Random.Range(0, 3);
        GoodTxt[GoodTxtIndex].SetActive(true);
        ShowTips.gameObject.SetActive(true);
        ShowTips.Play();

        // Along with the tip, the role collects its weapon, looks back and plays the current
        // hero's cheer sound.
        RoleControl.m_pIns.ImmeCollectWeapon();
        RoleLookBack.m_pIns.LookBack();
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetCheerSoundName());
    }

    public void Init()
    {
        bInLimitDash = false;
    }

    /// <summary>
    /// Negative HP leaves the sprites unchanged. Otherwise the first curHP sprites get the full
    /// icon and the rest the empty one. For example, HP 2 with five sprites gives full, full,
    /// empty, empty, empty.
    /// </summary>
    public void UpdateHPDisplay(int _curHP)
    {
        if (_curHP >= 0)
        {
            for (int index = 0; index < hpSpr.Length; ++index)
            {
                if (index < _curHP)
                {
                    hpSpr[index].spriteName = "Icon_Blood1";
                }
                else
                {
                    hpSpr[index].spriteName = "Icon_Blood2";
                }
            }
        }
    }

    /// <summary>
    /// Shows the first MaxHP sprites as empty and hides the rest. It then sizes the mask from
    /// hpMaskLengthMap, writes the max label and repaints current HP on top. With MaxHP 3 and HP 2:
    /// sprites 0 to 2 are visible, the mask width is 110, and sprites 0 and 1 turn full.
    /// </summary>
    private void updateMaxHPDisplay(CurStatistics _curInfo)
    {
        for (int index = 0; index < hpSpr.Length; ++index)
        {
            if (index < _curInfo.MaxHP)
            {
                hpSpr[index].gameObject.SetActive(true);
                hpSpr[index].spriteName = "Icon_Blood2";
            }
            else
            {
                hpSpr[index].gameObject.SetActive(false);
            }
        }
        hpMaskSpr.width = hpMaskLengthMap[_curInfo.MaxHP];
        HPMaxTxt.SetText(_curInfo.MaxHP);
        UpdateHPDisplay(_curInfo.HP);
    }

    /// <summary>
    /// Same rebuild as the CurStatistics overload. It takes the max from the event and the current
    /// HP from RoleRunLogic, so RoleRunLogic.m_pIns must exist when a max-HP change fires.
    /// </summary>
    private void updateMaxHPDisplay(int _maxHP)
    {
        for (int index = 0; index < hpSpr.Length; ++index)
        {
            if (index < _maxHP)
            {
                hpSpr[index].gameObject.SetActive(true);
                hpSpr[index].spriteName = "Icon_Blood2";
            }
            else
            {
                hpSpr[index].gameObject.SetActive(false);
            }
        }
        hpMaskSpr.width = hpMaskLengthMap[_maxHP];
        HPMaxTxt.SetText(_maxHP);
        UpdateHPDisplay(RoleRunLogic.m_pIns.CurStatisticsInfo.HP);
    }

    /// <summary>
    /// Prepares the HUD for a new run. It hides the resurrect tip and mask and zeroes both PK
    /// scores. haveShowItemBtn is set to true so the first Update before the real start hides the
    /// item buttons. The mode branches below pick the PK and QinZi layouts.
    /// </summary>
    public void GameStart()
    {
        hideResurrectTip();
        Mask.SetActive(false);
        haveShowItemBtn = true;
        UpdatePlayerScore(0);
        UpdateNPCScore(0);

        // Outside the PK and QinZi modes the default layout is restored. In the PK mode the PK
        // objects are left as they are. In the QinZi mode both PK lists are switched off.
        if (!Singleton<GameModeControl>.Instance.IsInPKMode() && !Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            PKReset();
        }
        if (Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            for (int index = 0; index < PKHideObj.Length; ++index)
            {
                PKHideObj[index].SetActive(false);
            }

            for (int index = 0; index < PKShowObj.Length; ++index)
            {
                PKShowObj[index].SetActive(false);
            }
        }
        refreshQinZi(Singleton<GameModeControl>.Instance.IsInQinZiMode());
    }

    private void hideResurrectTip()
    {
        if (null != rescurrectTipObj)
        {
            rescurrectTipObj.Hide();
        }
    }

    /// <summary>
    /// On first use, the tip is loaded from Resources, parented under rescurrectRootTrans at local
    /// height 129 with unit scale, and its tweens are registered once. Later calls reuse the same
    /// instance.
    /// </summary>
    public void ShowResurrectTipReal()
    {
        if (null == rescurrectTipObj)
        {
            rescurrectTipObj = Instantiate(Resources.Load<ResurrectTip>("Tip/ResurrectTip"));
            rescurrectTipObj.transform.parent = rescurrectRootTrans;
            rescurrectTipObj.transform.localPosition = new Vector3(0, 129, 0);
            rescurrectTipObj.transform.localScale = Vector3.one;
			//add for load tween from dedicated prefab
			rescurrectTipObj.RegistTween();
        }
        rescurrectTipObj.ShowResurrectTipReal();
    }

    /// <summary>
    /// Refreshes the tip's lock button. If the tip is on screen, it zeroes the stored answer
    /// chance, hides the tip and leaves needRevive for Update, which performs the super revive once
    /// no package popup is open.
    /// </summary>
    public void RefreshLockBtn()
    {
        if (rescurrectTipObj != null)
        {
            rescurrectTipObj.RefreshLockBtn();
            if (rescurrectTipObj.gameObject.activeSelf == true)
            {
                needRevive = true;
                GamePlayerPrefsData.Instance.SetReviveAnswerChanceValue(0);
                rescurrectTipObj.Hide();
            }
        }
    }

    /// <summary>
    /// Reads the tip without a null check, so it needs ShowResurrectTipReal to have created the tip
    /// first. GetCurUnlockRole is the null-tolerant variant.
    /// </summary>
    public bool IsXiaoMing()
    {
        return rescurrectTipObj.showRoleIndex == (int)HeroType.ShuaZi;
    }

    /// <summary>
    /// Returns -1 when no resurrect tip exists yet, otherwise the role index the tip shows.
    /// </summary>
    public int GetCurUnlockRole()
    {
        if (rescurrectTipObj != null)
        {
            return rescurrectTipObj.showRoleIndex;
        }

        return -1;
    }

    /// <summary>
    /// Shows and plays the record animation with its sound. It spawns an effect under GameNewRecord
    /// and destroys it after one second, then hides GameNewRecord once the clip length has passed.
    /// The effect is parented to GameNewRecord whatever object is passed in.
    /// </summary>
    private void playNewRecordAnim(GameObject _newRecordAnimObj)
    {
        _newRecordAnimObj.SetActive(true);
        _newRecordAnimObj.GetComponent<Animation>().Play();
        RoleRunLogic.m_pIns.PlayHeroSound("RecordBreak");
        GameObject _recordFallEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MYSTERIOUSBOX, false);
        _recordFallEffect.transform.parent = GameNewRecord.transform;
        _recordFallEffect.transform.localPosition = Vector3.zero;
        Destroy(_recordFallEffect, 1);
        Singleton<InvokeManager>.Instance.Invoke(
            _newRecordAnimObj.GetComponent<Animation>().clip.length,
            resetNewRecord);
    }

    private void resetNewRecord()
    {
        GameNewRecord.SetActive(false);
    }

    /// <summary>
    /// Fires once per crossing. It needs a positive best score, a last score at or below the best,
    /// and a current score above it. For example, best 500, last 498 and current 503 fire. On the
    /// next frame last is 503, which is above 500, so nothing repeats.
    /// </summary>
    public void NewRecord()
    {
        int curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int singleScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        if (singleScore > 0 && lastScore <= singleScore && curScore > singleScore)
        {
            SoundController.m_pIns.PlaySoundByName("Highscore");
            playNewRecordAnim(GameNewRecord);
        }
        lastScore = curScore;
    }

    private void Update()
    {
        // needRevive and BillingFromMainPanel wait until every package popup is closed. The loop
        // stops at the first active one.
        if (needRevive || GameRunningData.m_pIns.BillingFromMainPanel)
        {
            bool _tBIsOpendPop = false;
            for (int i = 0; i < PopPackageLogic.m_pIns.AllPackageParObjLst.Count; ++i)
            {
                if (PopPackageLogic.m_pIns.AllPackageParObjLst[i].activeSelf == true)
                {
                    _tBIsOpendPop = true;
                    break;
                }
            }
            if (_tBIsOpendPop == false)
            {
                // A pending revive wins over billing. If both are set, billing is cleared and the
                // game unpaused on a later frame.
                if (needRevive)
                {
                    Invoke_ResurrectYesSuper();
                    needRevive = false;
                }
                else
                {
                    GameRunningData.m_pIns.BillingFromMainPanel = false;
                    GameUIController.m_pIns.PauseGame(false);
                }
            }
        }

        // Record checks run only while the main panel is current in the endless or rank modes.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL
            && (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            NewRecord();
        }

        // At zero HP the buttons are hidden every frame, and haveShowItemBtn becomes false. This
        // lets the show branch bring them back once HP is above zero again.
        if (RoleRunLogic.m_pIns.HPPercent() == 0)
        {
            HideAllBtn();
        }
        // Before the run really starts the buttons are hidden once. After the start they are shown
        // once the camera has chased, the tutorial is off and HP is not zero.
        if (!CameraFocus.GameStartTruly && haveShowItemBtn)
        {
            HideAllBtn();
        }
        else if (CameraFocus.GameStartTruly
            && !haveShowItemBtn
            && CameraFocus.m_pIns.m_HaveChased == true
            && Singleton<TutorialControl>.Instance.IsTutorialEnable == false
            && RoleRunLogic.m_pIns.HPPercent() != 0)
        {
            ShowAllBtn();
        }

        // The QinZi target box sits at local height 300 while FormerDesc is hidden, as in the
        // first game. It moves to 240 once ShowSecondGame turns the former result on.
        SetDestPos(abQZ_DestRoot, new Vector3(-188.02f, 300, 0), new Vector3(-188.02f, 240, 0), FormerDesc.activeSelf == false);
    }

    /// <summary>
    /// Writes the same running count to the normal, QinZi and PK target labels, so whichever root
    /// PreInit made visible shows it.
    /// </summary>
    private void onRunningSumCountChangeHandler(Int _param)
    {
        destNumTxt.SetText(_param);
        destQZNumTxt.SetText(_param);
        pkNumTxt.SetText(_param);
    }

    /// <summary>
    /// Sets up the first QinZi game. The goal icon comes from GoalIconMap, with null when the goal
    /// is missing. The latter box is labelled for whoever is playing, and the former result is
    /// hidden because no earlier result exists yet.
    /// </summary>
    public void ShowFirstGame(QinZiLogic.QinZiInfo _childInfo)
    {
        GameIcon.spriteName = QinZiConfig.GoalIconMap.GetValueByKey(_childInfo.CurGoal, null);
        abGameIcon.spriteName = GameIcon.spriteName;
        if (_childInfo.IsChild)
        {
            LatterName.spriteName = "Text_Baby Results";
            abLatterName.spriteName = "Text_Baby Results";
        }
        else
        {
            LatterName.spriteName = "Text_FatherResults";
            abLatterName.spriteName = "Text_FatherResults";
        }

        FormerDesc.SetActive(false);
        abFormerDesc.SetActive(false);
    }

    /// <summary>
    /// Sets up the second game. The latter score is zeroed. The former box shows the first game's
    /// result: the child's result when _childInfo.IsChild, otherwise the parent's. The latter label
    /// and exceed picture name the other side.
    /// </summary>
    public void ShowSecondGame(QinZiLogic.QinZiInfo _parentInfo, QinZiLogic.QinZiInfo _childInfo)
    {
        UpdateLatterScoreView("0");

        if (_childInfo.IsChild)
        {
            FormerScore.SetText(_childInfo.Result);
            abFormerScore.SetText(_childInfo.Result);
            FormerName.spriteName = "Text_Baby Results1";
            abFormerName.spriteName = "Text_Baby Results1";
            LatterName.spriteName = "Text_FatherResults";
            abLatterName.spriteName = "Text_FatherResults";
            ExceedPic.spriteName = "Text_More than Baby";
        }
        else
        {
            FormerScore.SetText(_parentInfo.Result);
            abFormerScore.SetText(_parentInfo.Result);
            FormerName.spriteName = "Text_FatherResults1";
            abFormerName.spriteName = "Text_FatherResults1";
            LatterName.spriteName = "Text_Baby Results";
            abLatterName.spriteName = "Text_Baby Results";
            ExceedPic.spriteName = "Text_More than parents";
        }

        FormerDesc.SetActive(true);
        abFormerDesc.SetActive(true);
    }

    /// <summary>
    /// Zeroes both score boxes and hides the exceed picture without changing names, icons or the
    /// former description.
    /// </summary>
    public void ResetMainPanelShow()
    {
        FormerScore.SetText("0");
        abFormerScore.SetText("0");
        UpdateLatterScoreView("0");
        ExceedPic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the exceed picture and animation with the high-score sound. Only the picture is hidden
    /// after three seconds; the animation object stays active until HideExceedAnim.
    /// </summary>
    public void LatterExceedFormer()
    {
        ExceedPic.gameObject.SetActive(true);
        ExceedAnim.gameObject.SetActive(true);
        ExceedAnim.Play();
        SoundController.m_pIns.PlaySoundByName("Highscore");
        Singleton<InvokeManager>.Instance.Invoke(3f, hideExceed);
    }

    private void hideExceed()
    {
        ExceedPic.gameObject.SetActive(false);
    }

    public void HideExceedAnim()
    {
        if (ExceedAnim != null)
        {
            ExceedAnim.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes object so both int counts and the "0" strings pass through. Both the plain and ab
    /// labels are written.
    /// </summary>
    public void UpdateLatterScoreView(object _src)
    {
        LatterScore.SetText(_src);
        abLatterScore.SetText(_src);
    }

    /// <summary>
    /// Picks _v1 when _b is true and _v2 otherwise, writing a local position.
    /// </summary>
    void SetDestPos(GameObject _obj, Vector3 _v1, Vector3 _v2, bool _b)
    {
        if (_b)
        {
            _obj.transform.localPosition = _v1;
        }
        else
        {
            _obj.transform.localPosition = _v2;
        }
    }
    
    /// <summary>
    /// Forwards an update tick to the three shop item widgets. Nothing in this class calls it, so
    /// the caller sets how often it runs.
    /// </summary>
    public void DriveUpdate()
    {
        IPDashInShop.CallUpdate();
        IPHealHPInShop.CallUpdate();
        IPShieldInShop.CallUpdate();
    }

    /// <summary>
    /// Fetches the label by its component type name on each call, writes the coins, and plays the
    /// tip. After the clip length the tip object is turned off again through ResetRewardCoinTip.
    /// </summary>
    public void ShowRewardCoinTip(int _coins)
    {
        UILabel _timeLabel = (UILabel)RewardCoinTipObj.GetComponent("UILabel");
        _timeLabel.SetText(_coins);
        RewardCoinTipObj.SetActive(true);
        RewardCoinTipObj.GetComponent<Animation>().Play();

        Singleton<InvokeManager>.Instance.Invoke(RewardCoinTipObj.GetComponent<Animation>().clip.length, ResetRewardCoinTip);
        SoundController.m_pIns.PlaySoundByName("RewardCoins");
    }

    void ResetRewardCoinTip()
    {
        RewardCoinTipObj.SetActive(false);
    }


    /// <summary>
    /// Seeds the total labels with the current GOLD and GEM values, then adds handlers with +=. An
    /// existing handler stays unless BindCurrencyValueShow later reassigns the delegate.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {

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
    public GameObject RewardCoinTipObj;
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    public ItemInMainPanelShop IPDashInShop;
    public ItemInMainPanelShop IPHealHPInShop;
    public ItemInMainPanelShop IPShieldInShop;
    /// <summary>
    /// Item count labels by slot: 0 for dash, 1 for shield (the IPJump item type) and 2 for heal.
    /// buyIAPTips uses the same order.
    /// </summary>
    public UILabel[] MainSurplusNumber;
    public GameObject[] buyIAPTips;

    public bool buyItem;
    public TweenPosition ShopTween;
    /// <summary>
    /// Covers the HUD while the shop dialog is open. PauseAndShowShop turns it on, and
    /// Invoke_ReturnFromShop and the resurrect paths turn it off.
    /// </summary>
    public GameObject Mask;
    /// <summary>
    /// Item button objects. InitItemBtn, ShowAllBtn and HideAllBtn switch them as one group.
    /// </summary>
    public GameObject[] IPItemBtnObj;

    /// <summary>
    /// Chooses the normal or activity version of the target counter for the current mode. With
    /// ticking off or no activity running, only the normal roots appear, each for its own mode.
    /// Otherwise each mode checks its flag in DestGameMode. For example, with RANK_MODE | PK_MODE
    /// while in rank mode, the funny rank counter shows.
    /// </summary>
    public void PreInit()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable || !Singleton<FunnyRankLogic>.Instance.BInActivity)
        {
            numberRoot4RankModelFunny.SetActive(false);
            numberRoot4RankModelNormal.SetActive(Singleton<GameModeControl>.Instance.IsInRankMode() || Singleton<GameModeControl>.Instance.IsInLevelMode() || Singleton<GameModeControl>.Instance.IsInEndlessMode());
            abnormalRoot.SetActive(false);
            normalRoot.SetActive(Singleton<GameModeControl>.Instance.IsInQinZiMode());
            abnormalPKRoot.SetActive(false);
            normalPKRoot.SetActive(Singleton<GameModeControl>.Instance.IsInPKMode());
        }
        else
        {
            // DestGameMode is tested as a bit set. The bitwise AND keeps the mode's bit only when
            // the season includes that mode.
            bool isInFunnyRank = Singleton<GameModeControl>.Instance.IsInRankMode() && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.RANK_MODE) == GAME_MODE_TYPE.RANK_MODE;
            bool isInFunnyLevel = Singleton<GameModeControl>.Instance.IsInLevelMode() && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.LEVEL_MODE) == GAME_MODE_TYPE.LEVEL_MODE;
            if (isInFunnyRank || isInFunnyLevel)
            {
                numberRoot4RankModelFunny.SetActive(true);
                numberRoot4RankModelNormal.SetActive(false);
                FunnyRank funnyRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
                destIcon.SetSpriteDynamicMax(funnyRank.AtlasType, funnyRank.SpriteName, funnyRank.IconWidthInMain);
            }
            else
            {
                numberRoot4RankModelFunny.SetActive(false);
                numberRoot4RankModelNormal.SetActive(Singleton<GameModeControl>.Instance.IsInRankMode() || Singleton<GameModeControl>.Instance.IsInLevelMode() || Singleton<GameModeControl>.Instance.IsInEndlessMode());
            }

            bool isInFunnQinZi = Singleton<GameModeControl>.Instance.IsInQinZiMode() && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.QINZI_MODE) == GAME_MODE_TYPE.QINZI_MODE;
            if (isInFunnQinZi)
            {
                abnormalRoot.SetActive(true);
                normalRoot.SetActive(false);
                FunnyRank funnyRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
                destQZIcon.SetSpriteDynamicMax(funnyRank.AtlasType, funnyRank.SpriteName, funnyRank.IconWidthInMain);
            }
            else
            {
                abnormalRoot.SetActive(false);
                normalRoot.SetActive(Singleton<GameModeControl>.Instance.IsInQinZiMode());
            }

            bool isInFunnyPK = Singleton<GameModeControl>.Instance.IsInPKMode() && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.PK_MODE) == GAME_MODE_TYPE.PK_MODE;
            if (isInFunnyPK)
            {
                abnormalPKRoot.SetActive(true);
                normalPKRoot.SetActive(false);
                FunnyRank funnyRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
                pkIcon.SetSpriteDynamicMax(funnyRank.AtlasType, funnyRank.SpriteName, funnyRank.IconWidthInMain);
                // In the activity PK layout, the theme icon comes from the running PK theme and
                // replaces the copy Start made.
                abThemeIcon.spriteName = IconTool.GetGoalIconName(PKRunningLogic.m_pIns.ThemeID);
            }
            else
            {
                abnormalPKRoot.SetActive(false);
                normalPKRoot.SetActive(Singleton<GameModeControl>.Instance.IsInPKMode());
            }
        }
    }
    
    /// <summary>
    /// Initialises the three shop items, then reads the stock counts into the labels and closes any
    /// shop dialog. The HP label is set last from the current statistics.
    /// </summary>
    public void InitShow()
    {
        IPDashInShop.Init();
        IPHealHPInShop.Init();
        IPShieldInShop.Init();

        surplusNumberInit();
        HideAllBuyDialog();

        HPTxt.SetText(RoleRunLogic.m_pIns.CurStatisticsInfo.GetHP());
    }

    public GameObject[] ItemDescParObj;

    public Animation HPFull;

    /// <summary>
    /// Records the last item used: 1 for dash, 2 for shield, 3 for heal. It starts at -1 before any
    /// use.
    /// </summary>
    public int buyItemIndex = -1;

    /// <summary>
    /// Invoke_BuyBeginItem returns the new count. A positive count closes the shop, uses the dash
    /// at once and updates slot 0. Otherwise a purchase of PayType.Item6 starts and the shop stays
    /// open.
    /// </summary>
    public void Invoke_BuyIPDash()
    {
        int curItemCount = IPDashInShop.Invoke_BuyBeginItem();
        if (curItemCount > 0)
        {
            MainSurplusNumber[0].SetText(curItemCount);
            Invoke_ReturnFromShop();
            Invoke_UseIPDash();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            PayManager.m_pIns.callPluginPurchase(PayType.Item6);
        }
    }

    /// <summary>
    /// Requests rewarded video 3. The matching _Success method grants one dash and uses it.
    /// </summary>
    public void Invoke_BuyIPDash_Adv()
    {
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(3);
    }

    /// <summary>
    /// Grants one dash, closes the shop and uses the item straight away. The count label is updated
    /// inside Invoke_UseIPDash.
    /// </summary>
    public void Invoke_BuyIPDash_Adv_Success()
    {
        GameRunningData.m_pIns.AcceptReward(ChipType.IPDash, 1);
        Invoke_ReturnFromShop();
        Invoke_UseIPDash();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// Same flow as the dash purchase for the shield, using slot 1.
    /// </summary>
    public void Invoke_BuyIPShield()
    {
        int curItemCount = IPShieldInShop.Invoke_BuyBeginItem();
        if (curItemCount > 0)
        {
            MainSurplusNumber[1].SetText(curItemCount);
            Invoke_ReturnFromShop();
            Invoke_UseIPShield();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            PayManager.m_pIns.callPluginPurchase(PayType.Item6);
        }
    }

    public void Invoke_BuyIPShield_Adv()
    {
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(5);
    }

    /// <summary>
    /// The shield reward is granted as ChipType.IPJump, the same type surplusNumberInit reads for
    /// slot 1.
    /// </summary>
    public void Invoke_BuyIPShield_Adv_Success()
    {
        GameRunningData.m_pIns.AcceptReward(ChipType.IPJump, 1);
        Invoke_ReturnFromShop();
        Invoke_UseIPShield();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// Same flow for heal, using slot 2.
    /// </summary>
    public void Invoke_BuyIPHealHP()
    {
        int curItemCount = IPHealHPInShop.Invoke_BuyBeginItem();
        if (curItemCount > 0)
        {
            MainSurplusNumber[2].SetText(curItemCount);
            Invoke_ReturnFromShop();
            Invoke_UseIPHealHP();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            PayManager.m_pIns.callPluginPurchase(PayType.Item6);
        }
    }

    public void Invoke_BuyIPHeal_Adv()
    {
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(6);
    }

    public void Invoke_BuyIPHeal_Adv_Success()
    {
        GameRunningData.m_pIns.AcceptReward(ChipType.IPHealHP, 1);
        Invoke_ReturnFromShop();
        Invoke_UseIPHealHP();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_MoreCandyYes()
    {
        PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex);
    }

    #region Buy IAP
    [SerializeField]
    protected BillingStrategy billingView;
    #endregion
    /// <summary>
    /// Turns on every item button. The billing view appears only outside the tutorial, when
    /// RoleGiftManager enables it, and in the level or rank modes. It is initialised with the
    /// current hero each time it is shown.
    /// </summary>
    private void ShowAllBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(true);
        }
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable
            && Singleton<RoleGiftManager>.Instance.EnableBillingView
            && (Singleton<GameModeControl>.Instance.IsInLevelMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            billingView.Init((int)GameRunningData.m_pIns.CurHeroType);
            billingView.gameObject.SetActive(true);
        }
        else
        {
            billingView.gameObject.SetActive(false);
        }



        haveShowItemBtn = true;
    }

    /// <summary>
    /// Hides the item buttons and the billing view and records the hidden state for Update.
    /// </summary>
    public void HideAllBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(false);
        }
        billingView.gameObject.SetActive(false);
        haveShowItemBtn = false;
    }

    /// <summary>
    /// Acts only while a billing started from the main panel is pending. It uses the same tutorial,
    /// gift and mode test as ShowAllBtn to refresh or hide the view.
    /// </summary>
    public void RefreshBilling()
    {
        if (GameRunningData.m_pIns.BillingFromMainPanel)
        {
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable
                && Singleton<RoleGiftManager>.Instance.EnableBillingView
                && (Singleton<GameModeControl>.Instance.IsInLevelMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
            {
                billingView.Refresh();
            }
            else
            {
                billingView.gameObject.SetActive(false);
            }

        }
    }

    [SerializeField]
    private GameObject pauseBtn;

    /// <summary>
    /// Turns off the item buttons and the pause button but leaves haveShowItemBtn unchanged, so
    /// Update decides when the buttons come back.
    /// </summary>
    public void InitItemBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(false);
        }
        pauseBtn.SetActive(false);
    }

    /// <summary>
    /// Shows the pause button. A rewarded video 9 is requested only when the ad strategy allows the
    /// start-game slot and video revive is on.
    /// </summary>
    public void ShowPauseBtn()
    {
        pauseBtn.SetActive(true);

        Debug.Log("random videoAdv:" + GameUIController.startGameAdv);
        if (Singleton<ADStrategy>.Instance.isEnabelInvoke(GameUIController.startGameAdv)
            && Singleton<ADStrategy>.Instance.isVideoRevive())
        {
            Debug.Log(name + ":StartGame video");
            PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(9);
        }
    }

    /// <summary>
    /// Losing focus freezes time, and regaining focus sets timeScale to 1 whatever value it held
    /// before.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Closes all three shop dialogs. It is used by InitShow and Invoke_ReturnFromShop.
    /// </summary>
    public void HideAllBuyDialog()
    {
        IPDashInShop.Show(false);
        IPHealHPInShop.Show(false);
        IPShieldInShop.Show(false);
    }

    /// <summary>
    /// Reads each item's remaining stock into the slot labels, using the same 0, 1, 2 order as
    /// MainSurplusNumber.
    /// </summary>
    public void surplusNumberInit()
    {
        MainSurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPDash));
        MainSurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPJump));
        MainSurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPHealHP));
    }
    
    /// <summary>
    /// Blocked once a level has its win flag set. Otherwise it records the index and hides the IAP
    /// tip. In the tutorial nothing more happens. It then goes through the tutorial gates, the
    /// boss-animation block and the dash-running block before spending an item.
    /// </summary>
    public void Invoke_UseIPDash()
    {
    	//临界状态，不是用物品
    	if (Singleton < GameModeControl >.Instance.IsInLevelMode() && Singleton < LevelFinishLogic > .Instance.RoleWinFlag != 0 )
    	{
    		return;
    	}
        buyItemIndex = 1;//冲刺
        buyIAPTips[0].SetActive(false);
        ItemDescParObj[0].transform.localPosition = new Vector3(0, -35, 0);

        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            // These gates apply only in the level mode while the tutorial-use flag is 0. Level 3
            // at stage LV_3 blocks use. At stage LV_5 a forced-use prompt spends a dash directly
            // and sets the flag to 1, so later calls skip this gate.
            if (Singleton<GameModeControl>.Instance.IsInLevelMode() && tutorialUseIPDash == 0)
            {
                if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_3 && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3)
                {
                    return;
                }
                //强制使用道具引导
                else if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5 && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3)
                {
                    if (Singleton<UpgradeTutorial>.Instance.IsForceUseItem && tutorialUseIPDash == 0)
                    {
                        DialogManager.m_pIns.ResetForceClick();
                        Singleton<UpgradeTutorial>.Instance.IsForceUseItem = false;
                        tutorialUseIPDash = 1;

                        int _leftItemCnt = IPDashInShop.UseBeginItem();
                        if (_leftItemCnt >= 0)
                        {
                            MainSurplusNumber[0].SetText(_leftItemCnt);
                        }
                        GameUIController.m_pIns.PauseGame(false);
                    }
                    else if (tutorialUseIPDash == 0)
                    {
                        return;
                    }
                }
            }
            //BOSS巨人跳过吃道具动画
            if (CameraFocus.BossAnimStart)
            {
                return;
            }
            //有只剩10s的BUG，已经修改。加入这个判断。
            if (RoleControl.m_pIns.m_bDash)
            {
                return;
            }
            // UseBeginItem returns the count left, or -1 when no stock is left. With no stock the
            // shop dialog opens, the game pauses under the mask and the label shows 0. Below two
            // gems, the IAP tip shows and the description moves to y 0.
            int curItemCount = IPDashInShop.UseBeginItem();
            if (curItemCount == -1)
            {
                IPDashInShop.Show(true);
                PauseAndShowShop();
                curItemCount = 0;
                buyItem = true;

                int cml = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
                if (cml < 2)
                {
                    buyIAPTips[0].SetActive(true);
                    ItemDescParObj[0].transform.localPosition = new Vector3(0, 0, 0);
                }
            }

            if (curItemCount >= 0)
            {
                MainSurplusNumber[0].SetText(curItemCount);
            }
        }
    }

    /// <summary>
    /// -1 means the value has not been read yet. The getter loads the stored int once. The setter
    /// writes through to LocalInfoLogic only when the value changes.
    /// </summary>
    private int _tutorialUseIPDash = -1;
    protected int tutorialUseIPDash
    {
        get
        {
            if (_tutorialUseIPDash == -1)
            {
                _tutorialUseIPDash = LocalInfoLogic.m_pIns.GetInt("TutorialUseIPDash");
            }
            return _tutorialUseIPDash;
        }
        set
        {
            if (_tutorialUseIPDash != value)
            {
                _tutorialUseIPDash = value;
                LocalInfoLogic.m_pIns.SetInt("TutorialUseIPDash", _tutorialUseIPDash);
            }
        }
    }

    /// <summary>
    /// Same gating as dash, except that LV_5 at level 3 simply blocks. A high jump in progress also
    /// refuses the item and logs an error before any stock is spent.
    /// </summary>
    public void Invoke_UseIPShield()
    {
    	//临界状态，不是用物品
    	if (Singleton < GameModeControl >.Instance.IsInLevelMode() && Singleton < LevelFinishLogic > .Instance.RoleWinFlag != 0 )
    	{
    		return;
    	}
        buyItemIndex = 2;//护盾
        buyIAPTips[1].SetActive(false);
        // The shield description lives in ItemDescParObj slot 2, while its count and IAP tip use
        // slot 1.
        ItemDescParObj[2].transform.localPosition = new Vector3(0, -35, 0);
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            if (Singleton<GameModeControl>.Instance.IsInLevelMode() && tutorialUseIPDash == 0)
            {
                if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_3 && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3)
                {
                    return;
                }
                //强制使用道具引导
                else if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5 && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3)
                {
                    return;
                }
            }
            //BOSS巨人跳过吃道具动画
            if (CameraFocus.BossAnimStart)
            {
                return;
            }
            //start jump but if picked by attract
            if (RoleRunLogic.m_pIns.BeInJumpHigh)
            {
                MyDebug.LogError("Can Not Purchase Now!!");
                return;
            }

            int curItemCount = IPShieldInShop.UseBeginItem();
            if (curItemCount == -1)
            {
                IPShieldInShop.Show(true);
                PauseAndShowShop();
                curItemCount = 0;
                buyItem = true;

                int cml = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
                if (cml < 2)
                {
                    buyIAPTips[1].SetActive(true);
                    ItemDescParObj[2].transform.localPosition = new Vector3(0, 0, 0);
                }
            }

            if (curItemCount >= 0)
            {
                MainSurplusNumber[1].SetText(curItemCount);
            }
        }
    }

    public void ResetShieldProgress()
    {
        IPShieldInShop.ResetEffectProgress();
    }

    /// <summary>
    /// Resets the effect progress of all three items and turns off the boss countdown animation and
    /// both failure marks. Clearing playingBoss20Anim lets UpdateBossTime start that animation
    /// again.
    /// </summary>
    public void Reset()
    {
        IPShieldInShop.ResetEffectProgress();
        IPDashInShop.ResetEffectProgress();
        IPHealHPInShop.ResetEffectProgress();

        setBoss20Anim(false);
        playingBoss20Anim = false;
        bossCouldPlayFailX = false;
        bossFailStar1.SetActive(false);
        bossFailStar2.SetActive(false);
    }

    /// <summary>
    /// Same gating as shield. At full HP it plays the full-HP animation and spends nothing.
    /// Otherwise a successful use plays the heal sound, and no stock opens the shop as for dash and
    /// shield. The heal description uses ItemDescParObj slot 1.
    /// </summary>
    public void Invoke_UseIPHealHP()
    {
    	//临界状态，不是用物品
    	if (Singleton < GameModeControl >.Instance.IsInLevelMode() && Singleton < LevelFinishLogic > .Instance.RoleWinFlag != 0 )
    	{
    		return;
    	}
        buyIAPTips[2].SetActive(false);
        buyItemIndex = 3;//救赎
        ItemDescParObj[1].transform.localPosition = new Vector3(0, -35, 0);
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            if (Singleton<GameModeControl>.Instance.IsInLevelMode() && tutorialUseIPDash == 0)
            {
                if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_3 && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3)
                {
                    return;
                }
                //强制使用道具引导
                else if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5 && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3)
                {
                    return;
                }
            }
            //BOSS巨人跳过吃道具动画
            if (CameraFocus.BossAnimStart)
            {
                return;
            }

            int curItemCount;
            if (RoleRunLogic.m_pIns.IsMaxHP())
            {
                HPFull.gameObject.SetActive(true);
                HPFull.Play();
            }
            else
            {
                curItemCount = IPHealHPInShop.UseBeginItem();
                if (curItemCount == -1)
                {
                    IPHealHPInShop.Show(true);
                    PauseAndShowShop();
                    curItemCount = 0;
                    buyItem = true;
                    int cml = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
                    if (cml < 2)
                    {
                        buyIAPTips[2].SetActive(true);
                        ItemDescParObj[1].transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
                else if (curItemCount >= 0)
                {
                    SoundController.m_pIns.PlaySoundByName("AddBlood");
                }

                if (curItemCount >= 0)
                {
                    MainSurplusNumber[2].SetText(curItemCount);
                }
            }
        }
    }

    /// <summary>
    /// Pauses through GameUIController and shows the mask. Invoke_ReturnFromShop undoes both,
    /// clears buyItem and closes the dialogs.
    /// </summary>
    private void PauseAndShowShop()
    {
        GameUIController.m_pIns.PauseGame(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        Mask.SetActive(true);
    }

    public void Invoke_ReturnFromShop()
    {
        GameUIController.m_pIns.PauseGame(false);
        Mask.SetActive(false);
        buyItem = false;
        HideAllBuyDialog();
    }

    #region 限时冲刺BUFF处理
    public GameObject LimitDash;
    private bool bInLimitDash;
    /// <summary>
    /// bInLimitDash follows the visibility of LimitDash. Init clears it at the start of a run.
    /// </summary>
    public void ShowLimitDash()
    {
        bInLimitDash = true;
        LimitDash.SetActive(true);
    }

    public void HideLimitDash()
    {
        bInLimitDash = false;
        LimitDash.SetActive(false);
    }
    #endregion

    #region 三倍金币和三倍积分处理
    public GameObject CoinBuffAnimPrefab;
    public GameObject ScoreBuffAnimPrefab;

    public Transform CoinBuffAnimRoot;
    public Transform ScoreBuffAnimRoot;
    /// <summary>
    /// Pools of finished buff tips. An animation takes the first pooled tip or instantiates a
    /// prefab. After the tip's AnimLength it is turned off and added back, so each pool grows only
    /// to the most tips alive at once.
    /// </summary>
    protected IList<BuffTipAnim> CoinBuffLst = new List<BuffTipAnim>();
    protected IList<BuffTipAnim> ScoreBuffLst = new List<BuffTipAnim>();
    /// <summary>
    /// Exits while the boss-death flag is set. Otherwise it shows a pooled or new tip with the
    /// value and spawns a multiplier effect. The effect is placed under ScoreBuffAnimRoot and then
    /// detached; Unity keeps the world position when the parent changes, so it stays where it was
    /// placed.
    /// </summary>
    public void CoinBuffAnim(int _buffValue)
    {
        if (BossLogic.bossDeadth)
        {
            return;
        }
        BuffTipAnim _tBuffTipAnim;
        if (CoinBuffLst.Count > 0)
        {
            _tBuffTipAnim = CoinBuffLst[0];
            _tBuffTipAnim.gameObject.SetActive(true);
            CoinBuffLst.RemoveAt(0);
        }
        else
        {
            GameObject _tObj = GameObject.Instantiate<GameObject>(CoinBuffAnimPrefab);
            _tObj.transform.parent = CoinBuffAnimRoot;
            _tBuffTipAnim = _tObj.GetComponent<BuffTipAnim>();
        }
        _tBuffTipAnim.transform.localScale = BossLogic.bossDeadth ? new Vector3(1.3f, 1.3f, 1.3f) : Vector3.one;
        _tBuffTipAnim.transform.localPosition = BossLogic.bossDeadth ? new Vector3(160f, 353f, 0f) : Vector3.zero;
        _tBuffTipAnim.SetBuff(_buffValue);
        _tBuffTipAnim.GetComponent<Animation>().Play();

        GameObject _tCoinBuffEff;
        if (BossLogic.bossDeadth)
        {
            SoundController.m_pIns.PlaySoundByName("cashenerguo");
            _tCoinBuffEff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO, true);
        }
        else
        {
            _tCoinBuffEff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE1, true);
        }
        _tCoinBuffEff.transform.parent = ScoreBuffAnimRoot.transform;
        _tCoinBuffEff.transform.localPosition = new Vector3(18, -50, 0);
        if (BossLogic.bossDeadth)
        {
            _tCoinBuffEff.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            _tCoinBuffEff.transform.localPosition = new Vector3(160f, 353f, 0f);
        }
        _tCoinBuffEff.transform.parent = null;
        Singleton<InvokeManager>.Instance.Invoke(_tBuffTipAnim.AnimLength, () =>
        {
            _tBuffTipAnim.gameObject.SetActive(false);
            CoinBuffLst.Add(_tBuffTipAnim);
        });

        BossLogic.bossDeadth = false;
    }

    public Animation BossCoinAnim;
    public UILabel BossCoinNum;
    /// <summary>
    /// Shows the boss coin bonus as "+value" and clears the boss-death flag. The effect is
    /// positioned under BossCoinAnim and then detached so it stays where it was placed.
    /// </summary>
    public void BossCoinBuffAnim(int _buffValue)
    {
        BossCoinAnim.gameObject.SetActive(true);
        BossCoinNum.SetText("+" + _buffValue);
        BossCoinAnim.Play();
        BossLogic.bossDeadth = false;

        SoundController.m_pIns.PlaySoundByName("cashenerguo");
        GameObject _tCoinBuffEff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO, true);
        _tCoinBuffEff.transform.parent = BossCoinAnim.transform;
        _tCoinBuffEff.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        _tCoinBuffEff.transform.localPosition = new Vector3(160f, 353f, 0f);
        _tCoinBuffEff.transform.parent = null;
    }

    /// <summary>
    /// Same pooling as coin buffs, with no boss handling. New tips are placed at the root's origin
    /// with unit scale.
    /// </summary>
    public void ScoreBuffAnim(int _buffValue)
    {
        BuffTipAnim _tBuffTipAnim;
        if (ScoreBuffLst.Count > 0)
        {
            _tBuffTipAnim = ScoreBuffLst[0];
            _tBuffTipAnim.gameObject.SetActive(true);
            ScoreBuffLst.RemoveAt(0);
        }
        else
        {
            GameObject _tObj = GameObject.Instantiate<GameObject>(ScoreBuffAnimPrefab);
            _tObj.transform.parent = ScoreBuffAnimRoot;
            _tObj.transform.localPosition = Vector3.zero;
            _tObj.transform.localScale = Vector3.one;
            _tBuffTipAnim = _tObj.GetComponent<BuffTipAnim>();
        }
        _tBuffTipAnim.SetBuff(_buffValue);
        _tBuffTipAnim.GetComponent<Animation>().Play();
        GameObject _tCoinBuffEff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE1, true);
        _tCoinBuffEff.transform.parent = ScoreBuffAnimRoot.transform;
        _tCoinBuffEff.transform.localPosition = new Vector3(20, -10, 0);
        _tCoinBuffEff.transform.parent = null;
        Singleton<InvokeManager>.Instance.Invoke(_tBuffTipAnim.AnimLength, () =>
        {
            _tBuffTipAnim.gameObject.SetActive(false);
            ScoreBuffLst.Add(_tBuffTipAnim);
        });
    }
    #endregion

    #region 巨人大招
    public Animation TiTanAnim;
    public Animation CaShenAnim;
    /// <summary>
    /// The effect is parented to the animation and destroyed after one second.
    /// </summary>
    public void PlayTiTanAnim()
    {
        TiTanAnim.gameObject.SetActive(true);
        TiTanAnim.Play();
        GameObject _tJuRenEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUREN, false);
        _tJuRenEffect.transform.parent = TiTanAnim.transform;
        _tJuRenEffect.transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Destroy(_tJuRenEffect, 1);
    }

    public void PlayCaShenAnim()
    {
        CaShenAnim.gameObject.SetActive(true);
        CaShenAnim.Play();
        SoundController.m_pIns.PlaySoundByName("cashenerguo");
        GameObject _tCaShenEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO, false);
        _tCaShenEffect.transform.parent = CaShenAnim.transform;
        _tCaShenEffect.transform.localPosition = new Vector3(0, 0, 0);
    }
    #endregion

    /// <summary>
    /// Set by setScoreTxt to the multiplied score minus CurStatisticsInfo.Score at that moment. For
    /// example, a multiplied 300 against a stored 100 gives 200.
    /// </summary>
    public int SumDeltaScore = 0;

    /// <summary>
    /// Applies the multiplier system to the raw score and writes the result to both score labels.
    /// In rank mode it also feeds the single-run score achievement. The multiplied value is
    /// returned for the QinZi comparison.
    /// </summary>
    private int setScoreTxt(int _baseScore)
    {
        int tMultipleScore = Singleton<MultipleSystem>.Instance.ComputeMultipleScore(_baseScore);
        Score_Txt.SetText(tMultipleScore);
        if (Singleton<GameModeControl>.Instance.IsInRankMode())
        {
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Rank_Socre_Single, 1, tMultipleScore, true);
        }

        scoreNumTxt.SetText(tMultipleScore);

        SumDeltaScore = tMultipleScore - RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        return tMultipleScore;
    }

    [SerializeField]
    private UILabel abPlayerScoreTxt;
    [SerializeField]
    private UILabel abNPCScoreTxt;
    [SerializeField]
    private UILabel pkNumTxt;
    [SerializeField]
    private UISprite pkIcon;
    [SerializeField]
    private GameObject abnormalPKRoot;
    [SerializeField]
    private GameObject normalPKRoot;
    public UILabel PlayerScoreTxt;
    public UILabel NPCScoreTxt;
    /// <summary>
    /// Writes both the plain and ab player labels, so the normal and activity PK layouts both stay
    /// current.
    /// </summary>
    public void UpdatePlayerScore(int _score)
    {
        PlayerScoreTxt.SetText(_score);
        abPlayerScoreTxt.SetText(_score);
    }

    public void UpdateNPCScore(int _score)
    {
        NPCScoreTxt.SetText(_score);
        abNPCScoreTxt.SetText(_score);
    }

    /// <summary>
    /// Plays the revive skill animation and the role's revive effect. OnDisable hides the animation
    /// object again.
    /// </summary>
    public void PlayReviveAnim()
    {
        ReviveSkillAnim.gameObject.SetActive(true);
        ReviveSkillAnim.Play();
        RoleRunLogic.m_pIns.SkillReviveEff();
    }

    /// <summary>
    /// Skipped in the tutorial, as is the gem animation below.
    /// </summary>
    public void PlayLanternAnim()
    {
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            AddLanternAnim.gameObject.SetActive(true);
            AddLanternAnim.Play();
        }
    }

    public void PlayGemAnim()
    {
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            AddGemAnim.gameObject.SetActive(true);
            AddGemAnim.Play();
        }
    }

    public void PlayStartFlyAnim()
    {
        StartFlyAnim.gameObject.SetActive(true);
        StartFlyAnim.Play();
    }


    public Animation ReviveSkillAnim, AddLanternAnim, AddGemAnim, StartFlyAnim;

    /// <summary>
    /// Subscribes to revive-count changes and marks the run as running. It resets item progress
    /// unless the panel is coming back from a pause or VIP screen, then prepares the level widgets,
    /// HP bar and billing view for this enable.
    /// </summary>
    private void OnEnable()
    {
        PrixLogic.OnReviveCountChangeEvent += refreshLeftReviveCount;
        if (GameRunningData.m_pIns != null)
        {
            GameRunningData.m_pIns.InRunning = true;
        }

        initLevelObj(Singleton<GameModeControl>.Instance.IsInLevelMode());

        //临界状态，不重置物品
        if(UILogic.m_pIns.LastPanelName == PANEL_NAME.PAUSE_PANEL
            || UILogic.m_pIns.LastPanelName == PANEL_NAME.VIPSYSTEM_PANEL
            || UILogic.m_pIns.LastPanelName == PANEL_NAME.LEVELPAUSE_PANEL
            || UILogic.m_pIns.CurPanelName == PANEL_NAME.VIPSYSTEM_PANEL
            || UILogic.m_pIns.CurPanelName == PANEL_NAME.LEVELPAUSE_PANEL)
        {
        }
        else
        {
            IPDashInShop.ResetProgress();
            IPHealHPInShop.ResetProgress();
            IPShieldInShop.ResetProgress();
        }
        if(Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            progressAnimReset();
        }
        
        onLevelEneble();
        // RoleRunLogic may not exist yet on the first enable, so the HP rebuild is skipped until
        // it does.
        if (RoleRunLogic.m_pIns != null)
        {
            updateMaxHPDisplay(RoleRunLogic.m_pIns.CurStatisticsInfo);
        }

        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable
           && Singleton<RoleGiftManager>.Instance.EnableBillingView
           && (Singleton<GameModeControl>.Instance.IsInLevelMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            billingView.Refresh();
        }
        else
        {
            billingView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the running flag and unsubscribes from revive counts. It turns off every one-shot
    /// animation and tip, so none shows mid-play the next time the panel is enabled.
    /// </summary>
    private void OnDisable()
    {
        GameRunningData.m_pIns.InRunning = false;
        PrixLogic.OnReviveCountChangeEvent -= refreshLeftReviveCount;
        AddLanternAnim.gameObject.SetActive(false);
        AddGemAnim.gameObject.SetActive(false);
        StartFlyAnim.gameObject.SetActive(false);
        ReviveSkillAnim.gameObject.SetActive(false);
        TiTanAnim.gameObject.SetActive(false);
        CaShenAnim.gameObject.SetActive(false);
        BossCoinAnim.gameObject.SetActive(false);
        HPFull.gameObject.SetActive(false);
        RewardCoinTipObj.SetActive(false);
        GameNewRecord.SetActive(false);
        ShowTips.gameObject.SetActive(false);

        HardAnim.gameObject.SetActive(false);
        HPTipManager.m_pIns.Reset();
    }

    /// <summary>
    /// Shows the revives left as the limit minus the count used. For example, a limit of 3 with 1
    /// used shows "2". Nothing happens while no resurrect tip exists.
    /// </summary>
    private void refreshLeftReviveCount(int _reviveCount)
    {
        if (rescurrectTipObj != null)
        {
            rescurrectTipObj.SetReviveCount((Singleton<RankConfigManager>.Instance.LimitReviveCount - _reviveCount).ToString());
        }
    }

    #region 暂停返回

    /// <summary>
    /// Going back is blocked once a level is won, while the game is paused, or while a tip is
    /// showing. Otherwise UILogic brings the previous panel back in.
    /// </summary>
    public void Invoke_Return()
    {        
        if (Singleton<GameModeControl>.Instance.IsInLevelMode() && Singleton<LevelFinishLogic>.Instance.RoleWinFlag != 0 )
    	{
    		return;
    	}
    	
        if (GameUIController.m_pIns.m_PauseGame == true
            || GameUIController.m_pIns.BeInTipShowing == true)
        {
            return;
        }
        else
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }
    #endregion

    #region 关卡相关
    [SerializeField]
    private UISprite[] starSpr;
    [SerializeField]
    private UILabel[] starDescTxt;

    [SerializeField]
    private GameObject levelStateObj;
    [SerializeField]
    private UISprite levelGoalIcon;
    [SerializeField]
    private GameObject bossTxtObj;
    [SerializeField]
    private UILabel goalDescTxt;
    [SerializeField]
    private GameObject bossTimeObj;
    [SerializeField]
    private UILabel bossTimeTxt;
    [SerializeField]
    private Animation bossTimeAnim;
    [SerializeField]
    private NGUIProgressBar levelProgressBar;
    [SerializeField]
    private NGUIProgressBar levelNpcProgressBar;
    [SerializeField]
    private UISprite roleIcon;
    [SerializeField]
    private UISprite npcIcon;

    [SerializeField]
    private GameObject[] starAnimEff;

    [SerializeField]
    private GameObject bossFailStar1;
    [SerializeField]
    private GameObject bossFailStar2;

    /// <summary>
    /// The level state block shows only in the level mode, and the boss timer is switched off
    /// outside it. In the level mode the timer stays as it was until UpdateBossTime or setGoalIcon
    /// changes it.
    /// </summary>
    private void initLevelObj(bool _isLevel)
    {
        levelStateObj.SetActive(_isLevel);
        if (!_isLevel)
        {
            bossTimeObj.SetActive(false);
        }
    }

    /// <summary>
    /// One-shot guards for the star 1 and star 2 gain effects. Losing the star clears its guard, so
    /// regaining it plays the effect again.
    /// </summary>
    bool firstHasPlay = false;
    bool secondHasPlay = false;
    bool bossCouldPlayFailX = false;//从条件二开始接受失败显示
    /// <summary>
    /// Index of the star effect that restStarAnim turns off 0.6 s later. A second gain within that
    /// time retargets it.
    /// </summary>
    int starAnimIndex = 0;
    private bool curGoalIsBoss;
    private float totalLength;
    /// <summary>
    /// Indices are 1-based slots in starSpr. For a boss goal, a failed slot 2 or 3 shows its
    /// failure mark and a miss sound, but only after some slot has been won. For other goals,
    /// winning slot 1 or 2 plays a sound and a short effect once, and winning slot 3 reveals
    /// starProgBar1.
    /// </summary>
    private void updateStarState(int _index, bool _state)
    {
        if (curGoalIsBoss)
        {
            starSpr[_index - 1].spriteName = _state ? "Icon_Star" : "icon_Checkpoint Star2";
            if (!_state && bossCouldPlayFailX)
            {
                if (_index == 2)
                {
                    bossFailStar1.SetActive(true);
                }
                else if (_index == 3)
                {
                    bossFailStar2.SetActive(true);
                }
                SoundController.m_pIns.PlaySoundByName("Sound_MissTarget");
            }
            else if (_state)
            {
                bossCouldPlayFailX = true;
                if (_index == 2)
                {
                    bossFailStar1.SetActive(false);
                }
                else if (_index == 3)
                {
                    bossFailStar2.SetActive(false);
                }
            }
        }
        else
        {
            starSpr[_index - 1].spriteName = _state ? "icon_Checkpoint Star1" : "icon_Checkpoint Star2";
            if (_state)
            {
               SoundController.m_pIns.PlaySoundByName("Sound_GetTarget");
               if (_index == 1 && !firstHasPlay)
               {
                   starAnimEff[0].SetActive(true);
                   starAnimIndex = 0;
                   Singleton<InvokeManager>.Instance.Invoke(0.6f, restStarAnim);
                   firstHasPlay = true;
               }
               else if (_index == 2 && !secondHasPlay)
               {
                   starAnimEff[1].SetActive(true);
                   starAnimIndex = 1;
                   Singleton<InvokeManager>.Instance.Invoke(0.6f, restStarAnim);
                   secondHasPlay = true;
               }
            }
            else if (_index == 1)
            {
                firstHasPlay = false;
            }
            else if (_index == 2)
            {
                secondHasPlay = false;
            }
        }

        if (!curGoalIsBoss && _index == 3 && _state == true)
        {
            starProgBar1.SetActive(true);
        }
    }

    private void restStarAnim()
    {
        starAnimEff[starAnimIndex].SetActive(false);
    }
    private void showGoalDesc(int _index, string _desc)
    {
        starDescTxt[_index - 1].SetText(_desc);
    }
    /// <summary>
    /// Resets the goal area to the normal progress layout, then picks an icon by goal type. Food
    /// goals switch to the cooking atlas at 50 by 50. Boss goals hide the progress bar and show the
    /// boss bar and text. An unmatched type logs and falls back to a default icon.
    /// </summary>
    private void setGoalIcon(LEVEL_GOAL_TYPE _type)
    {
        bossTxtObj.SetActive(false);
        bossTimeObj.SetActive(false);
        levelProgressBar.gameObject.SetActive(true);
        levelProgressBar.value = 0;
        starProgBar1.SetActive(false);
        bossBar.SetActive(false);
        starProgBar2.value = 0;
        starProgBar3.value = 0;
        levelGoalIcon.transform.localPosition = Vector3.zero;
        levelGoalIcon.SetAtlas(ATLAS_TYPE.At_GAME_ATLAS);

        if (_type.IsFoodMaterial())
        {
            levelGoalIcon.SetAtlas(ATLAS_TYPE.AT_COOKMATERIAL_ATLAS);
            levelGoalIcon.spriteName = IconTool.GetGoalIconName(_type);
            levelGoalIcon.width = 50;
            levelGoalIcon.height = 50;
        }
        else if (_type == LEVEL_GOAL_TYPE.COLLECT_YELLOWSTAR)
        {
            levelGoalIcon.transform.localPosition = new Vector3(0, -2, 0);
            levelGoalIcon.spriteName = "Icon_YellowStar";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type == LEVEL_GOAL_TYPE.COLLECT_RAINBOWSTAR)
        {
            levelGoalIcon.transform.localPosition = new Vector3(0, -2, 0);
            levelGoalIcon.spriteName = "Icon_ColorStar";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type == LEVEL_GOAL_TYPE.TRIGGER_ACCE)
        {
            levelGoalIcon.transform.localPosition = new Vector3(0, 6, 0);
            levelGoalIcon.spriteName = "Icon_Jiasu";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type == LEVEL_GOAL_TYPE.TRIGGER_BOUNCE
                || _type == LEVEL_GOAL_TYPE.TRIGGER_DEBOUNCE)
        {
            levelGoalIcon.spriteName = "Icon_JUmp";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type == LEVEL_GOAL_TYPE.SORB_COIN_ALL
                || _type == LEVEL_GOAL_TYPE.SORB_COIN_MAGNET)
        {
            levelGoalIcon.spriteName = "Icon_Gold";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type == LEVEL_GOAL_TYPE.ATTACK_ALL_MONSTER
                || _type.IsMonster())
        {
            levelGoalIcon.spriteName = "Icon_Hen";
            levelGoalIcon.width = 48;
            levelGoalIcon.height = 47;
        }
        else if (_type == LEVEL_GOAL_TYPE.REACH_DEST_SCORE)
        {
            levelGoalIcon.transform.localPosition = new Vector3(1, 2, 0);
            levelGoalIcon.spriteName = "ICON_Fraction";
            levelGoalIcon.width = 44;
            levelGoalIcon.height = 44;
        }
        else if (_type.IsNum()||_type == LEVEL_GOAL_TYPE.COLLECT_ALL_NUM)
        {
            levelGoalIcon.transform.localPosition = new Vector3(1, 2, 0);
            levelGoalIcon.spriteName = "Icon_NUM";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type == LEVEL_GOAL_TYPE.DESTROY_OBSTACLE_NUM)
        {
            levelGoalIcon.transform.localPosition = new Vector3(-5, 0, 0);
            levelGoalIcon.spriteName = "Icon_Zhangai";
            levelGoalIcon.MakePixelPerfect();
        }
        else if (_type.IsBoss())
        {
            levelGoalIcon.transform.localPosition = new Vector3(-1, 0, 0);
            levelGoalIcon.spriteName = "Icon_KuLou";
            levelGoalIcon.MakePixelPerfect();
            bossTxtObj.SetActive(true);
            goalDescTxt.SetText(string.Empty);
            levelProgressBar.gameObject.SetActive(false);
            bossBar.SetActive(true);
        }
        else
        {
            Debug.Log("error !! set goal icon but not set this type :" + _type);
            levelGoalIcon.spriteName = "Icon_Friut";
        }
    }

    /// <summary>
    /// Maps star flags to slots. Boss goals map STAR_1, STAR_2 and STAR_3 to slots 1, 3 and 2;
    /// other goals map them to 3, 1 and 2. These match the slots onLevelEneble fills with the major
    /// and minor goals. Slot 1 goes first, so a won STAR_1 on a boss level enables failure marks
    /// before slots 3 and 2 are checked.
    /// </summary>
    private void onStateChangeEventHandler(STAR_TYPE _type)
    {
        if (curGoalIsBoss)
        {
            updateStarState(1, (_type & STAR_TYPE.STAR_1) == STAR_TYPE.STAR_1);            
            updateStarState(3, (_type & STAR_TYPE.STAR_2) == STAR_TYPE.STAR_2);
            updateStarState(2, (_type & STAR_TYPE.STAR_3) == STAR_TYPE.STAR_3);
        }
        else
        {
            updateStarState(3, (_type & STAR_TYPE.STAR_1) == STAR_TYPE.STAR_1);            
            updateStarState(1, (_type & STAR_TYPE.STAR_2) == STAR_TYPE.STAR_2);     
            updateStarState(2, (_type & STAR_TYPE.STAR_3) == STAR_TYPE.STAR_3);
        }

    }

    /// <summary>
    /// Runs only in the level mode before the real start. Boss goals show their three values as
    /// seconds. Other goals keep FinishDis for the progress bars and fill the major description by
    /// replacing every "X", so MajorParam 30 puts 30 in place of each X. Minor values get their
    /// configured unit.
    /// </summary>
    private void onLevelEneble()
    {
        if (Singleton<GameModeControl>.Instance.IsInLevelMode() && !CameraFocus.GameStartTruly)
        {
            LevelConfig _tLevelInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            if (_tLevelInfo.MajorGoal.IsBoss())
            {
                curGoalIsBoss = true;
                showGoalDesc(1, _tLevelInfo.MajorParam.ToString() + "S");
                showGoalDesc(3, _tLevelInfo.MinorParam1.ToString() + "S");
                showGoalDesc(2, _tLevelInfo.MinorParam2.ToString() + "S");
            }
            else
            {
                curGoalIsBoss = false;
                totalLength = _tLevelInfo.FinishDis;
                showGoalDesc(3, Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(_tLevelInfo.MajorGoal).GoalDesc.Replace("X", _tLevelInfo.MajorParam.ToString()));
                showGoalDesc(1, _tLevelInfo.MinorParam1.ToString() + Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(_tLevelInfo.MinorGoal1).Unit);
                showGoalDesc(2, _tLevelInfo.MinorParam2.ToString() + Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(_tLevelInfo.MinorGoal2).Unit);
            }

            // An NPC major goal shows the NPC bar from zero, and all other goals hide it.
            if (_tLevelInfo.MajorGoal.IsNpc())
            {
                levelNpcProgressBar.gameObject.SetActive(true);
                levelNpcProgressBar.value = 0;
            }
            else
            {
                levelNpcProgressBar.gameObject.SetActive(false);
            }

            goalDescTxt.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(_tLevelInfo.MinorGoal1).ShowDesc);
            // NPC and plain reach-destination goals take their icon from the first minor goal, and
            // all other goals from the major goal.
            if (_tLevelInfo.MajorGoal.IsNpc() || _tLevelInfo.MajorGoal == LEVEL_GOAL_TYPE.REACH_DEST_NORMAL)
            {
                setGoalIcon(_tLevelInfo.MinorGoal1);
            }
            else
            {
                setGoalIcon(_tLevelInfo.MajorGoal);
            }
            // Replays the current star status, so the slots match the level state even when the
            // panel is enabled mid-level.
            onStateChangeEventHandler(LevelStatistic.m_pIns.CurLevelStarStatus);

            int _tHeroIndex = GameRunningData.m_pIns.CurHeroType;
            roleIcon.spriteName = HeroManager.Instance.GetHeroInfo(_tHeroIndex).NameIcon;
            // The icon size comes from heroIconMap, which covers hero types 1 to 6. Any other type
            // throws KeyNotFoundException.
            roleIcon.width = (int)heroIconMap[_tHeroIndex].x;
            roleIcon.height = (int)heroIconMap[_tHeroIndex].y;
        }
    }

    /// <summary>
    /// Icon width and height per hero type. The entries are written as Vector3 and converted
    /// implicitly to Vector2, keeping x and y.
    /// </summary>
    private static readonly IDictionary<int, Vector2> heroIconMap = new Dictionary<int, Vector2>()
    {
        {1, new Vector3(40, 40)},
        {2, new Vector3(37, 37)},
        {3, new Vector3(38, 38)},
        {4, new Vector3(38, 38)},
        {5, new Vector3(38, 38)},
        {6, new Vector3(38, 38)}
    };

    /// <summary>
    /// Sizes the NPC icon from the same map as the role icon, so the hero id must be 1 to 6.
    /// </summary>
    public void SetLevelNpcIcon(int _hero)
    {
        npcIcon.spriteName = IconTool.GetRoleHeadName(_hero);
        npcIcon.width = (int)heroIconMap[_hero].x;
        npcIcon.height = (int)heroIconMap[_hero].y;
    }

    [SerializeField]
    private Animation npcHurtAnim;
    [SerializeField]
    private Animation roleHurtAnim;
    [SerializeField]
    private GameObject npcLightEff;
    [SerializeField]
    private GameObject roleLightEff;
    /// <summary>
    /// A light hit shows the side's light effect, and lightReset turns off both sides after 0.5 s.
    /// Other hits play that side's hurt animation, which stays active until progressAnimReset.
    /// </summary>
    public void LevelProgressHurtAnim(bool _isRole, bool _isLight)
    {
        if (_isLight)
        {
            if (_isRole)
            {
                roleLightEff.SetActive(true);
            }
            else
            {
                npcLightEff.SetActive(true);
            }
            Singleton<InvokeManager>.Instance.Invoke(0.5f, lightReset);
        }
        else
        {
            if (_isRole)
            {
                roleHurtAnim.gameObject.SetActive(true);
                roleHurtAnim.Play();
            }
            else
            {
                npcHurtAnim.gameObject.SetActive(true);
                npcHurtAnim.Play();
            }
        }
        
    }

    private void lightReset()
    {
        roleLightEff.SetActive(false);
        npcLightEff.SetActive(false);
    }

    private void progressAnimReset()
    {
        lightReset();
        roleHurtAnim.gameObject.SetActive(false);
        npcHurtAnim.gameObject.SetActive(false);
    }

    [SerializeField]
    private Animation levelBossWarning;
    /// <summary>
    /// Mutes the music and plays the warning with its sound. closeWarning hides the warning and
    /// sets the music volume to 0.35 after the clip length. The boss tutorial hook runs straight
    /// away.
    /// </summary>
    public void PlayLevelBossWarnAnim()
    {
        GameRunningData.m_pIns.UpdateMusicVolume(0.0f);
        SoundController.m_pIns.PlaySoundByName("Sound_Warning");
        levelBossWarning.gameObject.SetActive(true);
        levelBossWarning.Play();
        Singleton<InvokeManager>.Instance.Invoke(levelBossWarning.clip.length, closeWarning);
        Singleton<UpgradeTutorial>.Instance.BossNearTutorial();
    }

    private void closeWarning()
    {
        levelBossWarning.gameObject.SetActive(false);
        GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
    }
    /// <summary>
    /// Last boss time shown. Repeated values are ignored, so the colours and sounds change only
    /// when the whole second changes.
    /// </summary>
    int curTime = 0;
    bool playingBoss20Anim = false;
    [SerializeField]
    private GameObject Boss20Anim;
    /// <summary>
    /// Ignores negative and unchanged times. At 10 s or less, the label turns to the warm gradient,
    /// the pulse plays with the close sound, and the boss countdown animation starts once until
    /// Reset. Above 10 s it uses the cool gradient and the plain tick sound. For example, 11 gives
    /// cool, then 10 gives warm.
    /// </summary>
    public void UpdateBossTime(int _useTime)
    {
        if (_useTime < 0)
        {
            return;
        }
        if (curTime == _useTime)
        {
            return;
        }
        curTime = _useTime;
        if (!bossTimeObj.activeSelf)
        {
            bossTimeObj.SetActive(true);
        }
        bossTimeTxt.SetText(_useTime + "s");

        if (_useTime <= 10) 
        {
            bossTimeTxt.gradientTop = new Color(0.99f, 0.95f, 0.42f);
            bossTimeTxt.gradientBottom = new Color(0.99f, 0.2f, 0f);
            bossTimeTxt.effectColor = new Color(0.75f, 0.06f, 0.07f);
            bossTimeAnim.Play();
            if (!playingBoss20Anim)
            {
                setBoss20Anim(true);
                playingBoss20Anim = true;
            }
            SoundController.m_pIns.PlaySoundByName("Close to boss");
        }
        else
        {
            bossTimeTxt.gradientTop = new Color(0.44f, 1f, 0.98f);
            bossTimeTxt.gradientBottom = new Color(0f, 0.58f, 0.98f);
            bossTimeTxt.effectColor = new Color(0.15f, 0.06f, 0.75f);
            SoundController.m_pIns.PlaySoundByName("Time");
        }
    }

    private void setBoss20Anim(bool _play)
    {
        Boss20Anim.SetActive(_play);
    }

    /// <summary>
    /// Fraction of the run covered, with 76.5 added to the total. For example, totalLength 923.5
    /// and _cur 500 give 500 / 1000 = 0.5.
    /// </summary>
    public void UpdateProgressBar(float _cur)
    {
        levelProgressBar.value = _cur / (totalLength + 76.5f);
    }

    /// <summary>
    /// Adds the same 76.5 to both parts, so the NPC bar starts above zero. For example, _cur 0 with
    /// totalLength 923.5 gives 0.0765.
    /// </summary>
    public void UpdateNPCProgressBar(float _cur)
    {
        levelNpcProgressBar.value = (_cur + 76.5f) / (totalLength + 76.5f);
    }

    /// <summary>
    /// Values go straight to the star 2 and star 3 progress bars. setGoalIcon zeroes both for each
    /// new goal.
    /// </summary>
    public void UpdateStar2(float _value)
    {
        starProgBar2.value = _value;
    }

    public void UpdateStar3(float _value)
    {
        starProgBar3.value = _value;
    }

    [SerializeField]
    private NGUIProgressBar starProgBar2;
    [SerializeField]
    private NGUIProgressBar starProgBar3;
    [SerializeField]
    private GameObject starProgBar1;
    [SerializeField]
    private GameObject bossBar;
    #endregion

    #region 趣味活动
    /// <summary>
    /// Normal and activity versions of the rank, level and endless target counter, toggled by
    /// PreInit. coinNumTxt and scoreNumTxt are written by the coin handler and by setScoreTxt.
    /// </summary>
    [SerializeField]
    private GameObject numberRoot4RankModelFunny;
    [SerializeField]
    private GameObject numberRoot4RankModelNormal;
    [SerializeField]
    private UISprite destIcon;
    [SerializeField]
    private UILabel destNumTxt;
    [SerializeField]
    private UILabel coinNumTxt;
    [SerializeField]
    private UILabel scoreNumTxt;
    #endregion
}
