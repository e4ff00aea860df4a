/*
 * Drives the end-of-run results panel. ShowNewRecord is the entry point: it calls UpdateData,
 * which sums the buff fractions set earlier through SetEachScoreBuffValue and
 * SetEachCoinBuffValue, settles today's and all-time best scores in laterSettlement, then
 * multiplies the run's gems and gold and passes them to GameRunningData. With a max-level hero, an
 * active activity award or a VIP level, that multiplication is deferred to the RoleMaxReward
 * coroutine, which reveals each bonus badge in turn. OnEnable and OnDisable subscribe and
 * unsubscribe the handlers that keep the coin, score, distance and kill labels live, and
 * reconfigure buttons per game mode. The couldExitFinishPanel flag gates most button handlers
 * until settlement has run.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;
using UnityEngine;
using static MyDebug;

public class FinishPanelLogic : BaseWin
{
    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;
    [SerializeField]
    private GameObject[] qinZiShowArr;
    [SerializeField]
    private GameObject[] qinZiHideArr;
    public UILabel CoinNumText, JewelNumText, TotalScoreText, DistanceText, GhostKillText;
    [SerializeField]
    private UISprite ghostKillIcon;
    [SerializeField]
    private UILabel ghostKillDesc;
    /// <summary>
    /// Starts false and is set false again by ShowSpecialEffect. It becomes true two seconds after
    /// UpdateData through setCouldExit, or at once in ShowNewRecord for tutorial and PK runs. The
    /// Invoke_ handlers check it before doing anything.
    /// </summary>
    protected bool couldExitFinishPanel;
    public UISprite StarSprite;
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private GameObject refreshRoot;
    float starRotSpeed = 0.8f;
    float timer;
    int index;
    float scoreNumber;
    float coinNumber;
    float gemRate;
    float coinRate;
    public float nextPlayTimer = 1f;
    /// <summary>
    /// One slot per score bonus source, filled by SetEachScoreBuffValue as fractions, so 0.1 means
    /// +10%. UpdateData only sums these slots for the displayed percentage; they never multiply
    /// anything here.
    /// </summary>
    float[] scoreBuffPreNumber = new float[6];
    /// <summary>
    /// Coin bonus fractions from SetEachCoinBuffValue. Unlike the score slots, these feed the gold
    /// multiplier: as (sum + 1) in UpdateData, or added onto coinRate in RoleMaxReward.
    /// </summary>
    float[] coinBuffPreNumber = new float[5];
    /// <summary>
    /// Holds the coin, score and VIP buff objects, filled in Awake, so that playTween can restart
    /// their scale and alpha tweens on every show.
    /// </summary>
    List<GameObject> BuffObjLst = new List<GameObject>();
    public GameObject NewRecord;
    public UILabel text_highRecord;

    public GameObject highRecordTitle, RecordTitle;

    public UISprite pic_theResults;
    public Animation theResultAnim;

    public bool newHisRecord;

    int toDayScore;
    public bool toDayBestScore;
    public GameObject ShareAwardTipObj;
    public GameObject SharaBtnObj;
    ShareSuccessAwardTip _shareSuccessAwardTipObj;

    public GameObject CoinBuffObj;
    public GameObject ScoreBuffObj;
    public GameObject RoleMaxBuffObj;
    public GameObject ActivityAwardBuffObj;

    public GameObject VipAwardBuffObj;
    public Animation ScoreEffectAnim;
    public Animation CoinEffectAnim;
    public Animation CandyEffectAnim;
    public GameObject AnimaObj1, AnimaObj2;
    public Animation anim_1, anim_2;
    public UILabel GemAddition_lab, CoinAddition_lab;
    public Animation[] BuffAnim;
    public UILabel ScoreBuffNumber, CoinBuffNumber;

    private static FinishPanelLogic _pIns = null;


    /// <summary>
    /// Lazy panel accessor. When no instance has run Awake yet, it asks UILogic to register the
    /// finish panel first. The private setter is only called from Awake, so the returned value is
    /// still null unless that registration led to this component's Awake running.
    /// </summary>
    public static FinishPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.FINISH_PANEL);
            }

            return _pIns;
        }

        private set
        {
            _pIns = value;
        }
    }

    /// <summary>
    /// Assigns the static instance before anything else, so that code reached during the rest of
    /// Awake sees a non-null m_pIns.
    /// </summary>
    protected void Awake()
    {
		m_pIns = this;

        RoleRunLogic.m_pIns.BindFinishPanel(this);

        // Null entries in the serialized close-tween array are skipped, so gaps left in the
        // inspector are tolerated.
        for (int _i = 0; _i < forceColseTweenArr.Length; _i++)
        {
            if (forceColseTweenArr[_i] != null)
            {
                Singleton<InitPanelData>.Instance.RegistTween(forceColseTweenArr[_i]);
            }
        }

        InitFinishPanel();

        // Requires a TweenPosition on this same GameObject; GetComponent returning null would
        // throw here. Each time that tween finishes, PopPackageLogic refreshes the UI under
        // refreshRoot.
        EventDelegate.Set(GetComponent<TweenPosition>().onFinished, delegate
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
        });

        // Subscribed once for the component's lifetime, not per enable. OnEnable also calls the
        // handler directly so the badge is correct even if no change event has fired since the
        // last show.
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;

        BuffObjLst.Add(CoinBuffObj);
        BuffObjLst.Add(ScoreBuffObj);
        BuffObjLst.Add(VipAwardBuffObj);

        // Assigned with '=', not '+=', so this handler takes the place of whatever GameRunningData
        // stored before rather than being added alongside it.
        GameRunningData.m_pIns.OnForceSeeRankStateChangeEvent = onForceSeeRankStateChangeHandler;
    }


    /// <summary>
    /// Relabels the restart button when forced rank viewing switches on or off, and hides the
    /// return button while it is on. This matches Invoke_RestartGame, which sends the player to the
    /// rank panel instead of restarting while ForceSeeRank is set.
    /// </summary>
    void onForceSeeRankStateChangeHandler(bool _state)
    {
        if (_state)
        {
            restartGameTxt.SetText("继续");
            returnBtn.gameObject.SetActive(false);
        }
        else
        {
            restartGameTxt.SetText("重新开始");
            returnBtn.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Shows the QinZi-only objects and hides their counterparts when _state is true, and the
    /// reverse when false. Every entry must be non-null.
    /// </summary>
    void refreshQinZi(bool _state)
    {
        for (int _i = 0; _i < qinZiHideArr.Length; _i++)
        {
            qinZiHideArr[_i].SetActive(!_state);
        }

        for (int _i = 0; _i < qinZiShowArr.Length; _i++)
        {
            qinZiShowArr[_i].SetActive(_state);
        }
    }

    /// <summary>
    /// Finalises the score display after currencies have been multiplied. It is called
    /// synchronously from UpdateData on the plain path, or at the end of RoleMaxReward on the bonus
    /// path.
    /// </summary>
    void refresh()
    {
        // In QinZi mode the displayed result depends on the child's current goal. HIGHERSCORE uses
        // the totalScore field from SetTotalScore; the other goals read run totals from
        // GameRunningInfo, truncating fruit and number counts to int. A goal not listed in the
        // switch leaves the result at 0. ShowNewRecord writes a goal-specific label after
        // UpdateData returns, so which text remains depends on whether this ran synchronously or
        // later from RoleMaxReward.
        if (Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            ScoreBuffObj.SetActive(false);

            int totalScore = 0;
            switch (QinZiLogic.m_pIns.ChildInfo.CurGoal)
            {
                case QinZiGameTarget.HIGHERSCORE:
                    totalScore = this.totalScore;
                    break;
                case QinZiGameTarget.MORECOINS:
                    totalScore = Singleton<GameRunningInfo>.Instance.TotalCoin;
                    break;
                case QinZiGameTarget.MOREFRUIT:
                    totalScore = (int)Singleton<GameRunningInfo>.Instance.TotalFruit;
                    break;
                case QinZiGameTarget.MOREMONSTER:
                    totalScore = Singleton<GameRunningInfo>.Instance.TotalMonster;
                    break;
                case QinZiGameTarget.MORENUMBER:
                    totalScore = (int)Singleton<GameRunningInfo>.Instance.TotalNumber;
                    break;
            }

            QinZiLogic.m_pIns.CurrentGameResult = (Int)totalScore;

            TotalScoreText.SetText("本局成绩：" + totalScore);
        }
        else
        {
            // PK runs get no score effect. Other non-QinZi runs play the score effect 1.5 seconds
            // later through InvokeManager.
            if (!Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                Singleton<InvokeManager>.Instance.Invoke(1.5f, showTotalScore);
            }
        }
    }

    /// <summary>
    /// Core settlement. It must run after SetTotalScore and the two SetEach…BuffValue calls,
    /// because it reads the values they store. The record flags are cleared first so that
    /// laterSettlement can set them fresh for this run.
    /// </summary>
    public void UpdateData()
    {
        scoreNumber = 0;
        coinNumber = 0;
        newHisRecord=false;
        toDayBestScore=false;

        for (int _i = 0; _i < scoreBuffPreNumber.Length; _i++)
        {
            scoreNumber += scoreBuffPreNumber[_i];
        }
        for (int _i = 0; _i < coinBuffPreNumber.Length; _i++)
        {
            coinNumber += coinBuffPreNumber[_i];
        }

        // A badge is shown only when its buff sum is non-zero. The percentage is the fraction
        // times 100 with no decimals: a coin sum of 0.25 shows as 25%.
        if (scoreNumber != 0)
        {
            ScoreBuffObj.SetActive(true);
            ScoreBuffNumber.SetText((scoreNumber * 100).ToString("#.") + "%");
        }
        if (coinNumber != 0)
        {
            CoinBuffObj.SetActive(true);
            CoinBuffNumber.SetText((coinNumber * 100).ToString("#.") + "%");
        }

        // Unlocks the exit buttons after a fixed two seconds, independent of how long the reward
        // coroutine's waits take.
        Singleton<InvokeManager>.Instance.Invoke(2.0f, setCouldExit);


        // Tutorial runs skip writing the score and updating totals. Ranking updates are further
        // limited to modes other than QinZi, rank and PK.
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Score = totalScore;

            if (!Singleton<GameModeControl>.Instance.IsInQinZiMode()
                && !Singleton<GameModeControl>.Instance.IsInRankMode()
                && !Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                RankPanelLogic.m_pIns.UpdatePlayerScore();

                RankLogic.m_pIns.WhetherRankingRise();
            }

            GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        }

        // Runs before any currency multiplication, so the best-score checks use
        // CurStatisticsInfo.Score, which was just set from totalScore outside the tutorial.
        laterSettlement();

        // Any of max hero level, an active activity award or a VIP level above 0 sends the
        // multiplication to the RoleMaxReward coroutine. StartCoroutine is given the method name
        // as a string, so renaming RoleMaxReward breaks this call silently.
        if ((GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) || GameRunningData.m_pIns.m_bIsActivityAwared) || Singleton<VipRunningData>.Instance.CurVipLevel > 0)
        {
            StartCoroutine("RoleMaxReward");
        }
        else
        {
            // Plain path. Gems are scaled by 1 plus any ExGem food buff percentage, and that buff
            // is consumed. Gold is scaled by 1 plus the coin buff sum. Example: ExGem value 50
            // gives 1.5, so 40 gems become 60; a coin sum of 0.3 turns 100 gold into 130. The int
            // casts truncate.
            float extraGemRate = 1f;

            ZRow<CK_Effect, int> buff = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExGem);
            if (buff.K == CK_Effect.ExGem)
            {
                extraGemRate += buff.V / 100f;
                Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExGem);
            }

            RoleRunLogic.m_pIns.CurStatisticsInfo.Gem = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gem * extraGemRate);
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gold * (coinNumber + 1));
            GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
            refresh();
        }

        // Leaves every buff animation inactive whichever path was taken.
        for (int _i = 0; _i < BuffAnim.Length; _i++)
        {
            BuffAnim[_i].gameObject.SetActive(false);
        }
    }

    void showTotalScore()
    {
        ScoreEffectAnim.gameObject.SetActive(true);
        ScoreEffectAnim.Play();
    }

    /// <summary>
    /// Resets the coin and score buff objects to full scale before unlocking the panel's buttons.
    /// </summary>
    void setCouldExit()
    {
        CoinBuffObj.transform.localScale = Vector3.one;
        ScoreBuffObj.transform.localScale = Vector3.one;
        couldExitFinishPanel = true;
    }

    /// <summary>
    /// Bonus path of settlement. Each branch shows a badge for about 0.3 seconds before the next
    /// step. It is started from UpdateData only when at least one of max level, activity award or
    /// VIP applies, so the final else branch there is reached only for a VIP-only player.
    /// </summary>
    IEnumerator RoleMaxReward()
    {
        yield return new WaitForSeconds(1f);

        float tGemRate = ActivityLogic.m_pIns.GemRate;
        float tCoinRate = ActivityLogic.m_pIns.CoinRate;

        // Max level plus activity award: a base of 2 plus the activity rates. The activity part is
        // zeroed outside rank and endless modes. Example: GemRate 1 in endless mode gives X3; the
        // same player in another mode gets X2.
        if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            if (!Singleton<GameModeControl>.Instance.IsInRankMode() && !Singleton<GameModeControl>.Instance.IsInEndlessMode())
            {
                tGemRate = 0;
                tCoinRate = 0;
            }

            gemRate = 2f + tGemRate;
            GemAddition_lab.SetText("X" + gemRate);
            coinRate = 2f + tCoinRate;
            CoinAddition_lab.SetText("X" + coinRate);
            RoleMaxBuffObj.SetActive(true);

            yield return new WaitForSeconds(.3f);
            RoleMaxBuffObj.SetActive(false);

            ActivityAwardBuffObj.SetActive(true);

            yield return new WaitForSeconds(.3f);
        }
        else if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && !GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            gemRate = 2f;
            coinRate = 2f;
            GemAddition_lab.SetText("X" + gemRate);
            CoinAddition_lab.SetText("X" + coinRate);
            RoleMaxBuffObj.SetActive(true);

            yield return new WaitForSeconds(.3f);
        }
        else if (!GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            if (!Singleton<GameModeControl>.Instance.IsInRankMode() && !Singleton<GameModeControl>.Instance.IsInEndlessMode())
            {
                tGemRate = 1;
                tCoinRate = 1;
            }

            gemRate = tGemRate;
            GemAddition_lab.SetText("X" + gemRate);
            coinRate = tCoinRate;

            RoleMaxBuffObj.SetActive(false);
            CoinAddition_lab.SetText("X" + coinRate);
            ActivityAwardBuffObj.SetActive(true);


            yield return new WaitForSeconds(.3f);
        }
        else
        {
            gemRate = 1;
            coinRate = 1;
        }

        // The VIP coin bonus is added in every branch. For a player with VIP level 0 it still adds
        // whatever UPCoinRate4Show returns, but the VIP badge is shown only for a non-zero level.
        coinRate += Singleton<VipRunningData>.Instance.GetVipInfo().UPCoinRate4Show;
        if (Singleton<VipRunningData>.Instance.CurVipLevel != 0)
        {
            RoleMaxBuffObj.SetActive(false);
            ActivityAwardBuffObj.SetActive(false);
            CoinAddition_lab.SetText("X" + coinRate);
            VipAwardBuffObj.SetActive(true);

            yield return new WaitForSeconds(.3f);
        }

        CandyEffectAnim.gameObject.SetActive(true);
        CandyEffectAnim.Play();

        CoinEffectAnim.gameObject.SetActive(true);
        CoinEffectAnim.Play();

        AnimaObj1.SetActive(true);
        AnimaObj2.SetActive(true);

        anim_1.gameObject.SetActive(true);
        anim_1.Play();

        anim_2.gameObject.SetActive(true);
        anim_2.Play();

        // Coin buff fractions are added straight onto the rate here, rather than as (1 + sum) as
        // on the plain path. Example: coinRate 2, VIP bonus 0.5 and buffs summing to 0.3 give 2.8,
        // so 100 gold becomes 280.
        for (int _i = 0; _i < coinBuffPreNumber.Length; _i++)
        {
            coinRate += coinBuffPreNumber[_i];
        }

        // The ExGem food buff is consumed here in the same way as on the plain path, so it applies
        // once whichever path runs.
        ZRow<CK_Effect, int> buff = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExGem);
        if (buff.K == CK_Effect.ExGem)
        {
            gemRate += buff.V / 100f;
            Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExGem);
        }

        RoleRunLogic.m_pIns.CurStatisticsInfo.Gem = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gem * gemRate);
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gold * coinRate);
        refresh();

        // Unlike the plain path, this path also pushes the multiplied statistics into the totals
        // again; UpdateData already pushed the unmultiplied ones outside the tutorial.
        GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);

        yield return new WaitForSeconds(anim_2.clip.length + CandyEffectAnim.clip.length);
    }

    /// <summary>
    /// During the tutorial this handler does nothing, because the second check returns whatever the
    /// exit flag holds. Outside the tutorial it requires couldExitFinishPanel.
    /// </summary>
    public void Invoke_RestartGame()
    {
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }


        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        else
        {
            // While forced rank viewing is on, the button leads to the rank panel instead of
            // restarting; the button's label is switched to match in
            // onForceSeeRankStateChangeHandler.
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && GameRunningData.m_pIns.ForceSeeRank)
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);

                RankPanelLogic.m_pIns.EnterRankPanel(this, true);
                return;
            }

            // Restart sequence: reset both camera setups and the role, start the game, then show
            // the main panel with the character and pause panels pushed onto UILogic. Finally the
            // buff and animation objects are hidden so they do not show on the next result screen.
            CameraController.m_pIns.MainPanelRoleSetCamera();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();

            RoleControl.m_pIns.Reset();

            GameUIController.m_pIns._invoke_StartGame();
            MainPanelLogic.m_pIns.surplusNumberInit();

            UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);

            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);

            SoundController.m_pIns.PlaySoundByName("Button");

            DisableSomeObj();
        }
    }

    /// <summary>
    /// Hides only part of what hideBuffObj hides; the activity and VIP badges and the score effect
    /// are left as they are.
    /// </summary>
    void DisableSomeObj()
    {
        ScoreBuffObj.SetActive(false);
        CoinBuffObj.SetActive(false);
        RoleMaxBuffObj.SetActive(false);
        AnimaObj1.SetActive(false);
        AnimaObj2.SetActive(false);
    }

    /// <summary>
    /// Shows the powerups panel on the prop tab and records the finish panel with PushPanel after
    /// bringing the powerups panel in.
    /// </summary>
    public void Invoke_PowerupItem()
    {
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_UpgradeRole()
    {
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        // Turns off the character panel's automatic role fixing and initialises it before the
        // upgrade panel is shown.
        CharacterPanelLogic.m_pIns.NeedAutoFixedRole = false;
        CharacterPanelLogic.m_pIns.Init(false);

        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

        UpgradePanelLogic.m_pIns.InitShow();
    }


    /// <summary>
    /// Called with true from OnEnable and with false from OnDisable. Each label is first set from
    /// the current value, then its named handler is added or removed; named methods are needed so
    /// that '-=' finds the same delegate that '+=' added.
    /// </summary>
    void bindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo, bool _flag)
    {
        onGoldChangeEventHandler(_curStatisticsInfo.Gold);

        if (_flag)
        {
            _curStatisticsInfo.OnGoldChangeEvent += onGoldChangeEventHandler;
        }
        else
        {
            _curStatisticsInfo.OnGoldChangeEvent -= onGoldChangeEventHandler;
        }

        JewelNumText.SetText(_curStatisticsInfo.Gem);
        // Subscribed on each call whatever _flag is, and never removed, since an anonymous
        // delegate cannot be matched by '-='.
        _curStatisticsInfo.OnGemChangeEvent += delegate (int obj)
        {
            JewelNumText.SetText(obj);
		};

        onScoreChangeEventHandler(_curStatisticsInfo.Score);

        if (_flag)
        {
            _curStatisticsInfo.OnScoreChangeEvent += onScoreChangeEventHandler;
        }
        else
        {
            _curStatisticsInfo.OnScoreChangeEvent -= onScoreChangeEventHandler;
        }

        onLengthChangeEventHandler((int)_curStatisticsInfo.Length);

        if (_flag)
        {
            _curStatisticsInfo.OnLengthChangeEvent += onLengthChangeEventHandler;
        }
        else
        {
            _curStatisticsInfo.OnLengthChangeEvent -= onLengthChangeEventHandler;
        }

        onMonsterKillChangeEventHandler(_curStatisticsInfo.MonsterKill);

        if (_flag)
        {
            _curStatisticsInfo.OnMonsterKillChangeEvent += onMonsterKillChangeEventHandler;
        }
        else
        {
            _curStatisticsInfo.OnMonsterKillChangeEvent -= onMonsterKillChangeEventHandler;
        }
    }

    void onGoldChangeEventHandler(int obj)
    {
        CoinNumText.SetText(obj);
    }

    /// <summary>
    /// In QinZi mode the score label shows a goal-specific total written by refresh or
    /// ShowNewRecord, so live score changes are not shown there.
    /// </summary>
    void onScoreChangeEventHandler(int obj)
    {
        if (!Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            TotalScoreText.SetText("本局成绩：" + obj);
        }
    }

    void onLengthChangeEventHandler(int obj)
    {
        DistanceText.SetText(obj);
    }

    void onMonsterKillChangeEventHandler(int obj)
    {
        GhostKillText.SetText(obj);
    }

    /// <summary>
    /// One-time reset from Awake: zeroes every label, sets up the share tip and button, hides all
    /// buff objects, and hides the item progress display.
    /// </summary>
    void InitFinishPanel()
    {
        CoinNumText.SetText("0");
        JewelNumText.SetText("0");
        TotalScoreText.SetText("0");
        DistanceText.SetText("0");
        GhostKillText.SetText("0");


        ShareAwardTipsInit();
        InitShareState(Singleton<GameRunningInfo>.Instance.EnableShare);
        hideBuffObj();

        UILogic.m_pIns.HideItemProgress();
    }

    /// <summary>
    /// Entry point when a run ends. Tutorial and PK runs skip settlement entirely and only unlock
    /// the exit buttons.
    /// </summary>
    public void ShowNewRecord()
    {
        hideBuffObj();

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            couldExitFinishPanel = true;
            return;
        }

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            couldExitFinishPanel = true;
            return;
        }

        // Puts back the ordinary score items before UpdateData, which may switch to the high-score
        // items through laterSettlement.
        ShowScoreItems(false);
        UpdateData();

        NewRecord.SetActive(false);

        theResultAnim.gameObject.SetActive(true);
        theResultAnim.Play();

        // Read after UpdateData, so it already includes any new record that laterSettlement
        // stored. The results image is then set to the ordinary one; only a stored high score of 0
        // switches it to the highest-score image below.
        int highScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        text_highRecord.SetText("历史最高分：" + highScore);

        pic_theResults.SetAtlas(ATLAS_TYPE.OTHER_ATLAS);
        pic_theResults.width = 196;
        pic_theResults.height = 56;
        pic_theResults.spriteName = "Text_Results";

        if (highScore == 0)
        {
            text_highRecord.SetText("历史最高分：" + 0);

            pic_theResults.SetAtlas(ATLAS_TYPE.TUTORIAL_ATLAS);
            pic_theResults.width = 196;
            pic_theResults.height = 88;
            pic_theResults.spriteName = "Text_The highest";

            ShowScoreItems(true);

            RankPanelLogic.m_pIns.UpdatePlayerScore();
        }

        if (Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            // The QinZi total is computed as in refresh, except that HIGHERSCORE reads
            // CurStatisticsInfo.Score rather than the totalScore field. If the goal has no entry
            // in GoalDescMap, an empty default GoalDesc is used for the label prefix.
            nextPlayTimer = 0;

            int totalScore = 0;
            switch (QinZiLogic.m_pIns.ChildInfo.CurGoal)
            {
                case QinZiGameTarget.HIGHERSCORE:
                    totalScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
                    break;
                case QinZiGameTarget.MORECOINS:
                    totalScore = Singleton<GameRunningInfo>.Instance.TotalCoin;
                    break;
                case QinZiGameTarget.MOREFRUIT:
                    totalScore = (int)Singleton<GameRunningInfo>.Instance.TotalFruit;
                    break;
                case QinZiGameTarget.MOREMONSTER:
                    totalScore = Singleton<GameRunningInfo>.Instance.TotalMonster;
                    break;
                case QinZiGameTarget.MORENUMBER:
                    totalScore = (int)Singleton<GameRunningInfo>.Instance.TotalNumber;
                    break;
            }

            QinZiLogic.m_pIns.CurrentGameResult = (Int)totalScore;

            TotalScoreText.SetText(QinZiConfig.GoalDescMap.GetValueByKey(QinZiLogic.m_pIns.ChildInfo.CurGoal, new QinZiConfig.GoalDesc()).FinishStr + "：" + totalScore);

            ShowScoreItems(false);
        }

        // The distance is cast to int before integer division, so it is passed in whole thousands:
        // a length of 2999.9 gives 2999 / 1000 = 2. The lookup in LoadedHeroInfoMap throws if the
        // current hero has no loaded entry.
        Singleton<CollectManager>.Instance.DistanceCollect(
            GameRunningData.m_pIns.CurHeroType,
            GameRunningData.m_pIns.LoadedHeroInfoMap[GameRunningData.m_pIns.CurHeroType].RoleRunningInfoObj.GetPropertyCurLevel(
                RoleLogicNew.RolePropertyType.HP
                ),
            (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length / 1000
            );
    }

    /// <summary>
    /// The score label and ordinary title are visible exactly when the high-record label and its
    /// title are hidden, and the reverse.
    /// </summary>
    void ShowScoreItems(bool _isHigh)
    {
        TotalScoreText.gameObject.SetActive(!_isHigh);
        RecordTitle.gameObject.SetActive(!_isHigh);

        text_highRecord.gameObject.SetActive(_isHigh);
        highRecordTitle.gameObject.SetActive(_isHigh);
    }

    /// <summary>
    /// 最高分计算
    /// </summary>
    protected void laterSettlement()
    {
        // Skipped in tutorial and QinZi runs, which leaves both record flags false from
        // UpdateData.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable || Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            return;
        }

        toDayScore = LocalInfoLogic.m_pIns.GetInt("TodayGameScore", 0);
        int curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int hisBestScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;

        // Ties count as today's best: with a stored today score of 500, a current score of 500
        // sets the flag and stores 500 again. The all-time record below needs a strictly greater
        // score. Example: with today 500 and best 800, a score of 900 sets both flags, while 600
        // sets only today's.
        if (curScore >= toDayScore)
        {
            toDayBestScore = true;

            LocalInfoLogic.m_pIns.SetInt("TodayGameScore", curScore);
        }
        else
        {
            toDayBestScore = false;
        }

        // On a new record, the best is written into SingleStatisticsInfo before
        // UpdateSingleStatisticsInfo runs. The current hero is also recorded as RankLogic's best
        // role.
        if (curScore > hisBestScore && !Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            GameRunningData.m_pIns.SingleStatisticsInfo.Score = curScore;

            newHisRecord = true;

            text_highRecord.SetText("历史最高分：" + curScore);

            pic_theResults.SetAtlas(ATLAS_TYPE.TUTORIAL_ATLAS);
            pic_theResults.width = 196;
            pic_theResults.height = 88;
            pic_theResults.spriteName = "Text_The highest";

            ShowScoreItems(true);

            RankPanelLogic.m_pIns.UpdatePlayerScore();

            RankLogic.m_pIns.BestRole = GameRunningData.m_pIns.CurHeroType;
        }
        else if (curScore <= hisBestScore && !Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            text_highRecord.SetText("历史最高分：" + hisBestScore);
        }

        GameRunningData.m_pIns.UpdateSingleStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
    }

    /// <summary>
    /// Created on first use by registering the tip with PopPackageLogic and initialising it with
    /// this panel. Later reads reuse the same object.
    /// </summary>
    private ShareSuccessAwardTip shareSuccessAwardTipObj
    {
        get
        {
            if (null == _shareSuccessAwardTipObj)
            {
                _shareSuccessAwardTipObj = PopPackageLogic.m_pIns.RegistTip<ShareSuccessAwardTip>("ShareSuccessAwardTip");
                _shareSuccessAwardTipObj.Init(this);
            }
            return _shareSuccessAwardTipObj;
        }
    }

    /// <summary>
    /// QinZi mode hides both the share button and the award tip, whatever the state is. When
    /// sharing is enabled only the button is shown; whether the tip shows is left to
    /// ShareAwardTipsInit.
    /// </summary>
    public void InitShareState(bool state)
    {
        if (QinZiLogic.m_pIns != null && Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            SharaBtnObj.SetActive(false);
            ShareAwardTipObj.SetActive(false);
        }
        else
        {
            if (state)
            {
                SharaBtnObj.SetActive(true);
            }
            else
            {
                SharaBtnObj.SetActive(false);
                ShareAwardTipObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Passes the record flags that laterSettlement computed, so it is only meaningful after
    /// UpdateData has run for this result.
    /// </summary>
    protected void shareHighScorePanelShow()
    {
        PopPackageLogic.m_pIns.HighScoreShareTipObj.ShareHighScorePanelShow(GameRunningData.m_pIns.CurHeroType, RoleRunLogic.m_pIns.CurStatisticsInfo.Score, Singleton<GameRunningInfo>.Instance.ShareCode, Singleton<GameModeControl>.Instance.IsInQinZiMode(), newHisRecord, toDayBestScore);
    }

    /// <summary>
    /// The award tip is shown while the local key TodayShareAwardGet is still 0, and hidden once it
    /// holds any other value. Reading shareSuccessAwardTipObj here creates the tip on first use.
    /// </summary>
    public void ShareAwardTipsInit()
    {
        shareSuccessAwardTipObj.Show(false);

        int tDidTodayShare = LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0);
        if (tDidTodayShare == 0)
        {
            ShareAwardTipObj.SetActive(true);
        }
        else
        {
            ShareAwardTipObj.SetActive(false);
        }
    }

    public void Invoke_CloseShareAwardPanel()
    {
        shareSuccessAwardTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Hides every buff badge, both animation holders and the score effect. It is used on first
    /// init and at the start of each ShowNewRecord.
    /// </summary>
    void hideBuffObj()
    {
        CoinBuffObj.SetActive(false);
        ScoreBuffObj.SetActive(false);
        RoleMaxBuffObj.SetActive(false);
        ActivityAwardBuffObj.SetActive(false);
        VipAwardBuffObj.SetActive(false);
        AnimaObj1.SetActive(false);
        AnimaObj2.SetActive(false);
        ScoreEffectAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Set through SetTotalScore before settlement. UpdateData copies it into
    /// CurStatisticsInfo.Score outside the tutorial, and refresh uses it as the QinZi HIGHERSCORE
    /// result.
    /// </summary>
    int totalScore;

    public void SetTotalScore(int _total)
    {
        totalScore = _total;

    }

    public void SetEachScoreBuffValue(float _tSScore, float _tProScoreBuff, float _tLScore, float _tMBScore, float _tSuitBuff, float _foodBuff)
    {
        scoreBuffPreNumber[0] = _tSScore;
        scoreBuffPreNumber[1] = _tProScoreBuff;
        scoreBuffPreNumber[2] = _tLScore;
        scoreBuffPreNumber[3] = _tMBScore;
        scoreBuffPreNumber[4] = _tSuitBuff;
        scoreBuffPreNumber[5] = _foodBuff;
    }

    public void SetEachCoinBuffValue(float _tSCoin, float _tProCoinBuff, float _tLCoin, float _tMBCoin, float _foodBuff)
    {
        coinBuffPreNumber[0] = _tSCoin;
        coinBuffPreNumber[1] = _tProCoinBuff;
        coinBuffPreNumber[2] = _tLCoin;
        coinBuffPreNumber[3] = _tMBCoin;
        coinBuffPreNumber[4] = _foodBuff;
    }

    public void ShowSpecialEffect()
    {
        couldExitFinishPanel = false;
    }

    public void Invoke_QinZiContinue()
    {
        MainPanelLogic.m_pIns.surplusNumberInit();
        SoundController.m_pIns.PlaySoundByName("Button");
        DisableSomeObj();
        QinZiLogic.m_pIns.RecordGrades();

        if (!QinZiLogic.m_pIns.QinZiHaveFinishTwoGame())
        {
            QinZiLogic.m_pIns.StartSecondGame();

            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZIRESULT_PANEL);
            QinZiLogic.m_pIns.GetFinallyResult();
        }
    }

    #region Rank
    /// <summary>
    /// A stored value of 1 for FirstEnterRankAsk1 means the player already accepted the rank
    /// prompt; Inovke_EnterRankYes writes that value.
    /// </summary>
    void Start()
    {
        int couldAsk = LocalInfoLogic.m_pIns.GetInt("FirstEnterRankAsk1", 0);
        if (couldAsk == 1)
        {
            couldEnterRank = true;
        }
    }

    RankAskTip _rankAskTypObj;

    /// <summary>
    /// Created on first use through PopPackageLogic, in the same way as the share tip.
    /// </summary>
    RankAskTip rankAskTypObj
    {
        get
        {
            if (null == _rankAskTypObj)
            {
                _rankAskTypObj = PopPackageLogic.m_pIns.RegistTip<RankAskTip>("RankAskTip");
                _rankAskTypObj.Init(this);
            }
            return _rankAskTypObj;
        }
    }

    /// <summary>
    /// Closes the prompt and stores acceptance, then opens the rank panel with this panel as the
    /// caller.
    /// </summary>
    public void Inovke_EnterRankYes()
    {
        rankAskTypObj.Show(false);
        LocalInfoLogic.m_pIns.SetInt("FirstEnterRankAsk1", 1);


        UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);

        RankPanelLogic.m_pIns.EnterRankPanel(this, true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// When forced rank viewing is on, declining brings back the previous panel instead of leaving
    /// the finish panel up.
    /// </summary>
    public void Invoke_EnterRankNo()
    {
        rankAskTypObj.Show(false);
        if (GameRunningData.m_pIns.ForceSeeRank)
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }

    /// <summary>
    /// Requires a non-tutorial run and an unlocked panel, then follows the same path as accepting
    /// the prompt, which also records acceptance.
    /// </summary>
    public void Invoke_EnterRank()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (!couldExitFinishPanel)
        {
            return;
        }

        Inovke_EnterRankYes();
    }

    bool couldEnterRank;

    [SerializeField]
    UILabel enterRankLstTxt, restartGameTxt;

    [SerializeField]
    NGUIButton invokeBtn, invokeBtnUp, returnBtn, rankBtn;

    /// <summary>
    /// Reconfigures the buttons on every enable. The return button is hidden in rank mode or while
    /// the local rank must be viewed, and the rank button shows only in endless mode. onClick is
    /// cleared before adding so that repeated enables do not stack handlers. EventDelegate binds by
    /// method name string, so renaming the Invoke_ targets breaks these bindings silently.
    /// </summary>
    void init(bool _isInEndlessModel, bool _isInRankModel, bool _forceSeeLocalRank)
    {
        enterRankLstTxt.gameObject.SetActive(_isInRankModel);
        restartGameTxt.gameObject.SetActive(!_isInRankModel);
        if (_forceSeeLocalRank || _isInRankModel)
        {
            returnBtn.gameObject.SetActive(false);
        }
        else
        {
            returnBtn.gameObject.SetActive(true);
        }
        rankBtn.gameObject.SetActive(_isInEndlessModel);

        invokeBtn.onClick.Clear();
        // In rank mode both buttons open the rank list, choosing the funny-rank list when the
        // player came from the funny-rank panel. invokeBtnUp is only rebound in this mode.
        if (_isInRankModel)
        {
            invokeBtn.onClick.Add(new EventDelegate(this, Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel ? "Invoke_EnterFunnyRankLstPanel" : "Invoke_EnterRankLstPanel"));
            invokeBtnUp.onClick.Clear();
            invokeBtnUp.onClick.Add(new EventDelegate(this, Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel ? "Invoke_EnterFunnyRankLstPanel" : "Invoke_EnterRankLstPanel"));
        }
        else
        {
            invokeBtn.onClick.Add(new EventDelegate(this, "Invoke_RestartGame"));
        }
    }

    public void Invoke_EnterRankLstPanel()
    {
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        curRankLogic.EnterRankLstPanel(PANEL_NAME.INIT_PANEL, true);
    }

    IRank _curRankLogic;
    /// <summary>
    /// Created once on first use and reused for later rank-list entries.
    /// </summary>
    IRank curRankLogic
    {
        get
        {
            if (_curRankLogic == null)
            {
                _curRankLogic = new EnterRankLogic();
            }

            return _curRankLogic;
        }
    }

    public void Invoke_EnterFunnyRankLstPanel()
    {
        if (!couldExitFinishPanel && !Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, true);
    }

    IFunnyRank _curFunnuyRankLogic;
    /// <summary>
    /// Created once on first use, like curRankLogic.
    /// </summary>
    IFunnyRank curFunnuyRankLogic
    {
        get
        {
            if (_curFunnuyRankLogic == null)
            {
                _curFunnuyRankLogic = new EnterFunnyRankLogic();
            }

            return _curFunnuyRankLogic;
        }
    }

    /// <summary>
    /// The ghost-kill description is made visible first because special funny-rank themes hide it
    /// below, and OnDisable does not restore it.
    /// </summary>
    void OnEnable()
    {
        ghostKillDesc.gameObject.SetActive(true);
        bindCurStatisticsInfoShow(RoleRunLogic.m_pIns.CurStatisticsInfo, true);
        refreshQinZi(Singleton<GameModeControl>.Instance.IsInQinZiMode());
        init(Singleton<GameModeControl>.Instance.IsInEndlessMode(), Singleton<GameModeControl>.Instance.IsInRankMode(), GameRunningData.m_pIns.ForceSeeRank);
        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);
        InitShareState(Singleton<GameRunningInfo>.Instance.EnableShare);
        playTween();
        // The funny-rank icon is shown only when server time ticking is enabled, a funny-rank
        // activity is running, the game is in rank mode and the season's DestGameMode includes the
        // RANK_MODE flag, tested bitwise. Every other case shows the default icon with the monster
        // kill count.
        if (!Singleton<ServerTimeManager>.Instance.TickEnable || !Singleton<FunnyRankLogic>.Instance.BInActivity)
        {
            ghostKillIcon.SetSpriteDynamicMax(ATLAS_TYPE.MAIN_ATLAS, "Icon_Hen", 68);
            ghostKillDesc.SetText("踢飞怪物x" + RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
        }
        else if (Singleton<GameModeControl>.Instance.IsInRankMode() && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.RANK_MODE) == GAME_MODE_TYPE.RANK_MODE)
        {
            FunnyRank tFunnyRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
            ghostKillIcon.SetSpriteDynamicMax(tFunnyRank.AtlasType, tFunnyRank.SpriteName, tFunnyRank.IconWidthInFinish);
            ghostKillDesc.SetText(tFunnyRank.FunnyRankTheme.GetDesc() + "x" + Singleton<FunnyRankData>.Instance.RunningSumCount4FinishPanel);
            // Themes in the inclusive range from SpecialFundnyStart to SpecialFundnyEnd keep the
            // icon but hide the count text.
            if (tFunnyRank.FunnyRankTheme >= FunnyRankTheme.SpecialFundnyStart && tFunnyRank.FunnyRankTheme <= FunnyRankTheme.SpecialFundnyEnd)
            {
                ghostKillDesc.gameObject.SetActive(false);
            }
        }
        else
        {
            ghostKillIcon.SetSpriteDynamicMax(ATLAS_TYPE.MAIN_ATLAS, "Icon_Hen", 68);
            ghostKillDesc.SetText("踢飞怪物x" + RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
        }
    }

    /// <summary>
    /// Deactivates the animation objects so that they start inactive on the next show, and removes
    /// the statistics handlers added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        theResultAnim.gameObject.SetActive(false);
        ScoreEffectAnim.gameObject.SetActive(false);
        CoinEffectAnim.gameObject.SetActive(false);
        CandyEffectAnim.gameObject.SetActive(false);
        for (int _i = 0; _i < BuffAnim.Length; _i++)
        {
            BuffAnim[_i].gameObject.SetActive(false);
        }
        anim_1.gameObject.SetActive(false);
        anim_2.gameObject.SetActive(false);
        bindCurStatisticsInfoShow(RoleRunLogic.m_pIns.CurStatisticsInfo, false);
    }

    [SerializeField]
    UILabel couldUpgradeNumTxt;

    /// <summary>
    /// A count of 0 hides the upgrade badge; any other value shows it with the number.
    /// </summary>
    void onCouldUpgradeNumChangeHandler(int _num)
    {
        if (_num == 0)
        {
            couldUpgradeNumTxt.gameObject.SetActive(false);
        }
        else
        {
            couldUpgradeNumTxt.gameObject.SetActive(true);
            couldUpgradeNumTxt.SetText(_num);
        }
    }

    public bool IsForceIntoUpgrade;

    /// <summary>
    /// Requires a non-tutorial run and an unlocked panel before the share panel opens.
    /// </summary>
    public void Invoke_Share()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (!couldExitFinishPanel)
        {
            return;
        }

        shareHighScorePanelShow();
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// Each object in BuffObjLst must carry both a TweenScale and a TweenAlpha, since GetComponent
    /// results are used without a null check. Both tweens are reset and played forward on every
    /// enable.
    /// </summary>
    private void playTween()
    {
        for (int _i = 0; _i < BuffObjLst.Count; _i++)
        {
            var ts = BuffObjLst[_i].GetComponent<TweenScale>();
            var ta = BuffObjLst[_i].GetComponent<TweenAlpha>();
            ts.ResetToBeginning();
            ta.ResetToBeginning();
            ts.PlayForward();
            ta.PlayForward();
        }
    }
    #endregion
}
