/*
 * Displays the fun-ranking panel and switches it between the current season's leaderboard and the
 * previous season's results. Both views take their data from the FunnyRankLogic singleton and fill
 * the theme name, description and icon from the FunnyRankData config. The action button is rewired
 * for each theme, to a question flow, a PK entrance or a direct game start. The panel writes
 * IsCurFunnyRankLst and IsFromFunnyRankPanel back to FunnyRankLogic, toggles a mask through
 * PopPackageLogic, and updates a countdown every frame. While it is enabled, it listens to
 * FunnyRankLogic.OnRankChangeEvent and opens either the rank-up panel or a rank-down tip.
 */
using System;
using UnityEngine;

public class FunnyRankPanel : RankPanel
{
    /// <summary>
    /// Row that shows the player's own entry. Each view switch re-initialises it with the
    /// current-season or the last-season entry.
    /// </summary>
    [SerializeField]
    protected FunnyRankViewItem ownFunnyRankInfoObj;
    /// <summary>
    /// Button caption. Invoke_ShowCurRankLst replaces it with the current theme's BtnWord.
    /// </summary>
    [SerializeField]
    private UILabel btnWord;
    /// <summary>
    /// Action button. Invoke_ShowCurRankLst replaces its onClick handler for each theme.
    /// </summary>
    [SerializeField]
    private NGUIButton btnEvent;

    #region 初始化
    #region Unity API
    /// <summary>
    /// 单例模式
    /// </summary>
    public static FunnyRankPanel m_pIns = null;

    private void Awake()
    {
        // Static instance through which FunnyRankUpPanel and FunnyRankLogic call back into this
        // panel. It is only set once Awake has run.
        m_pIns = this;
        // Each time the slide-in tween finishes, PopPackageLogic refreshes refreshRootObj.
        EventDelegate.Add(this.GetComponent<TweenPosition>().onFinished, () => { PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRootObj); });
    }

    /// <summary>
    /// 每次开启脚本Start
    /// </summary>
    private void Start()
    {
        // Starts in the current-season layout with the mask hidden. The list is refreshed only
        // while a season is running.
        attendRankBtn.gameObject.SetActive(true);
        lastRankResultRoot.SetActive(false);
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(false);
        if (Singleton<FunnyRankLogic>.Instance.BInActivity)
        {
            FunnyRankViewManager.m_pIns.RefreshShow();
        }
    }
    #endregion
    /// <summary>
    /// Clears the theme texts and icon so the previous show's values are not visible. The own row
    /// is filled only when OwnCurRankInfo exists, which needs FunnyRankLogic.Init to have seen a
    /// cur_rank rank_info.
    /// </summary>
    public void PreSet()
    {
        themeDesc.SetText(string.Empty);
        themeIcon.spriteName = string.Empty;
        themeName.SetText(string.Empty);
        if (Singleton<FunnyRankLogic>.Instance.OwnCurRankInfo != null)
        {
            Singleton<FunnyRankLogic>.Instance.IsCurFunnyRankLst = true;
            ownFunnyRankInfoObj.Init(Singleton<FunnyRankLogic>.Instance.OwnCurRankInfo);
        }
    }
    #endregion

    #region 更新
    #region 显示当前期排行榜
    /// <summary>
    /// 显示当前期排行榜
    /// </summary>
    public void Invoke_ShowCurRankLst()
    {
        // Both guards return silently and leave the panel as it was. Button handlers use
        // checkNetTip instead, which explains the failure in a message box.
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            return;
        }
        if (!Singleton<FunnyRankLogic>.Instance.BInActivity)
        {
            return;
        }
        // Invoke_ShowLastRankLst hides the scroll bar, so it is turned back on here.
        if (!scrollBar.gameObject.activeSelf)
        {
            scrollBar.gameObject.SetActive(true);
        }
        Singleton<FunnyRankLogic>.Instance.IsCurFunnyRankLst = true;
        // CanNewRankStartTipShow also stores the season ID, so the new-season tip plays at most
        // once per season. When it plays, the theme sound is skipped. Random.Range(0, 2) on ints
        // returns 0 or 1, which picks one of the two start sounds evenly.
        if (Singleton<FunnyRankLogic>.Instance.CanNewRankStartTipShow())
        {
            PopPackageLogic.m_pIns.NewRankOpenTipObj.Show(true);
            SoundController.m_pIns.PlaySoundByName(UnityEngine.Random.Range(0, 2) == 0 ? Singleton<GameRunningInfo>.Instance.CommonSoundData.StartRank1 : Singleton<GameRunningInfo>.Instance.CommonSoundData.StartRank2);
        }
        else if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.ANSWER_QUESTION)
        {
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.RankAnswer);
        }
        else if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme >= FUNNY_RANK_THEME.COLLECT_VEGET && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme <= FUNNY_RANK_THEME.COLLECT_FISH)
        {
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.RankCookMaterial);
        }
        else if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.COLLECT_NUM)
        {
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.RankNumber);
        }
        else if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.COLLECT_RAINBOWSTAR||
            Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.COLLECT_YELLOWSTAR)
        {
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.RankStar);
        }
        else if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.ATTACK_MONSTER)
        {
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.RankAnimal);
        }
        FunnyRankViewManager.m_pIns.ShowMailInfo(Singleton<FunnyRankLogic>.Instance.CurRankManager.ItemLst);
        ownFunnyRankInfoObj.Init(Singleton<FunnyRankLogic>.Instance.OwnCurRankInfo);
        attendRankBtn.gameObject.SetActive(true);
        lastRankResultRoot.SetActive(false);
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(false);
        // The two toggle arrays are indexed together, so clickLastRankResultShowObj needs at least
        // as many entries as clickCurRankResultShowObj. In this view the "show last season"
        // toggles are visible.
        for (int i = 0; i < clickCurRankResultShowObj.Length; ++i) { clickCurRankResultShowObj[i].SetActive(false); clickLastRankResultShowObj[i].SetActive(true); }
        // OnEnable reads this flag to restore the mask to the view that was last shown.
        CurShowCurRank = true;
        // Only this view shows the countdown text. Update fills it while the text is active.
        bottomDescTxt.gameObject.SetActive(true);

        themeName.SetText(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.RankName);
        // Looks up the static config for the theme: description, icon atlas, sprite, width and
        // button caption.
        FunnyRank comRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
        themeDesc.SetText(comRank.FunnyRankDesc);
        themeIcon.SetSpriteDynamicMax(comRank.AtlasType, comRank.SpriteName, comRank.IconWidth);

        btnWord.SetText(comRank.BtnWord);

        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.ANSWER_QUESTION)
        {
            // EventDelegate.Set replaces the previous handler, so calling this method repeatedly
            // never stacks click handlers.
            EventDelegate.Set(btnEvent.onClick, () =>
            {
                if (!checkNetTip()) { return; }
                UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
                // Every navigation from this panel calls BringIn and then
                // PushPanel(FUNNYRANKLST_PANEL), recording this list panel with UILogic.
                UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
                GameRunningData.m_pIns.RegistQuestion();
                QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
                QuestionPanelLogic.m_pIns.UpdateRemainChance();
                SoundController.m_pIns.PlaySoundByName("Button");
            });
        }
        else if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme >= FUNNY_RANK_THEME.PK_CHAMPION &&
            Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme <= FUNNY_RANK_THEME.DEFEAT_NPC_PANDA)
        {
            // Covers every PK theme from PK_CHAMPION through DEFEAT_NPC_PANDA, inclusive.
            EventDelegate.Set(btnEvent.onClick, () =>
            {
                if (!checkNetTip()) { return; }
                //popui
                if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
                {
                    if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING)
                    {
                        if ((int)Singleton<RoleGiftManager>.Instance.EnablePlayboyGift != 0)
                        {
                            if (PopPackageLogic.m_pIns.ShowPlayboy(true))
                            {
                                PopPackageLogic.m_pIns.IsShowPKIF = true;
                            }
                        }
                    }
                    else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING)
                    {
                        PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
                    }
                    else
                        Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
                PKEntrancePanelLogic.m_pIns.Init();
                UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
                SoundController.m_pIns.PlaySoundByName("Button");
            });
        }
        else
        {
            // All remaining themes start a ranked game directly.
            EventDelegate.Set(btnEvent.onClick, Invoke_AttendRank);
        }
    }
    #endregion
    #region  参加活动
    /// <summary>
    /// 参加趣味大奖赛
    /// </summary>
    public void Invoke_AttendRank()
    {
        if (!checkNetTip()) { return; }
        // Marks that the ranked game started from this panel. It is set before GameStart_Rank
        // runs.
        Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel = true;
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(false);
        Singleton<PrixLogic>.Instance.GameStart_Rank();
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Returns true only when the server clock is ticking and a season is running. Otherwise it
    /// shows a message box and returns false. The network check comes first, so when both fail only
    /// the network box appears.
    /// </summary>
    private bool checkNetTip()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(
                            PopPackageLogic.m_pIns.CloseCommonPupupBox,
                            null,
                            CKCommon.strEff_Brown + "当前网络异常，请确保网络通畅后重新进入游戏！[-]",
                            "网络异常", "确定", "取消", 22);
            return false;
        }
        if (!Singleton<FunnyRankLogic>.Instance.BInActivity)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(
                                PopPackageLogic.m_pIns.CloseCommonPupupBox,
                                null,
                                CKCommon.strEff_Brown + "本期趣味大奖赛已结束，请期待下一期比赛！[-]",
                                "活动结束", "确定", "取消", 22);
            return false;
        }
        return true;
    }
    #endregion
    #region 参看上期
    public void Invoke_ShowLastRankLst()
    {
        // Switches to the previous-season view, the reverse of Invoke_ShowCurRankLst.
        Singleton<FunnyRankLogic>.Instance.IsCurFunnyRankLst = false;
        if (scrollBar.gameObject.activeSelf)
        {
            scrollBar.gameObject.SetActive(false);
        }
        // CanLastRankEndTipShow also stores the last season ID, so the season-end tip shows once
        // per ended season.
        if (Singleton<FunnyRankLogic>.Instance.CanLastRankEndTipShow())
        {
            PopPackageLogic.m_pIns.RankEndTipObj.Show(true);
        }
        // The list and the own row are refreshed only when previous-season data exists. Otherwise
        // they keep their earlier contents.
        if (Singleton<FunnyRankLogic>.Instance.LastRankManager != null)
        {
            FunnyRankViewManager.m_pIns.ShowMailInfo(Singleton<FunnyRankLogic>.Instance.LastRankManager.ItemLst);
        }
        if (Singleton<FunnyRankLogic>.Instance.LastRankSeasonInfo != null)
            ownFunnyRankInfoObj.Init(Singleton<FunnyRankLogic>.Instance.OwnLastRankInfo);
        attendRankBtn.gameObject.SetActive(false);
        int rankNum = Singleton<FunnyRankLogic>.Instance.OwnLastRankInfo.CurRank;
        // A negative rank means unplaced; RegistSuccess and UpdateCurRankLst use -1 for this.
        // Unplaced shows lastRankNoneObj, while a rank of 5 shows the text "5".
        if (rankNum < 0)
        {
            lastRankTxt.gameObject.SetActive(false);
            lastRankNoneObj.SetActive(true);
        }
        else
        {
            lastRankNoneObj.SetActive(false);
            lastRankTxt.gameObject.SetActive(true);
            lastRankTxt.SetText(rankNum.ToString());
        }
        lastRankResultRoot.SetActive(true);

        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(true);
        // The toggles are the reverse of the current view: here the "show current season" objects
        // are visible.
        for (int i = 0; i < clickCurRankResultShowObj.Length; ++i) { clickCurRankResultShowObj[i].SetActive(true); clickLastRankResultShowObj[i].SetActive(false); }
        CurShowCurRank = false;
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(true);

        // Hiding the countdown text makes Update clear it instead of counting down.
        bottomDescTxt.gameObject.SetActive(false);

        // Without previous-season info, the method logs and returns, and the theme fields keep
        // whatever they held before.
        if (Singleton<FunnyRankLogic>.Instance.LastRankSeasonInfo == null) { Debug.LogError("todo:\t\tLastRankSeasonInfo is NULL !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!"); return; }

        themeName.SetText(Singleton<FunnyRankLogic>.Instance.LastRankSeasonInfo.RankName);
        FunnyRank comRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.LastRankSeasonInfo.FunnyRankTheme);
        themeDesc.SetText(comRank.FunnyRankDesc);
        themeIcon.SetSpriteDynamicMax(comRank.AtlasType, comRank.SpriteName, comRank.IconWidth);
    }
    #endregion

    private void Update()
    {
        // The countdown needs a ticking clock, a running season and visible text. In any other
        // state the text is cleared every frame.
        if (Singleton<ServerTimeManager>.Instance.TickEnable && Singleton<FunnyRankLogic>.Instance.BInActivity && bottomDescTxt.gameObject.activeSelf)
        {
            bottomDescTxt.SetText(getCountDownTimeStr(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.EndTime, Singleton<ServerTimeManager>.Instance.CurTime));
        }
        else
        {
            bottomDescTxt.SetText(string.Empty);
        }
    }

    /// <summary>
    /// Builds the remaining-time text and skips zero units. For example, 1 day, 0 hours, 5 minutes
    /// and 3 seconds left gives "剩余时间：1天5分钟3秒". When the end time is not after the current time,
    /// the result is an empty string.
    /// </summary>
    protected override string getCountDownTimeStr(DateTime _endTime, DateTime _curTime)
    {
        string resultStr = string.Empty;
        if (_endTime.CompareTo(_curTime) > 0)
        {
            resultStr += "剩余时间：";
            TimeSpan timeRes = _endTime.Subtract(_curTime);
            if (timeRes.Days > 0)
            {
                resultStr += timeRes.Days + "天";
            }
            if (timeRes.Hours > 0)
            {
                resultStr += timeRes.Hours + "小时";
            }
            if (timeRes.Minutes > 0)
            {
                resultStr += timeRes.Minutes + "分钟";
            }
            if (timeRes.Seconds > 0)
            {
                resultStr += timeRes.Seconds + "秒";
            }
        }
        return resultStr;
    }
    #endregion

    #region UI事件
    public void Invoke_Return()
    {
        // Goes back to the previous panel and hides the mask, which the last-season view leaves
        // on.
        UILogic.m_pIns.BringLastPanelIn();
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(false);
    }
    public void Invoke_RankRule()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.CURFUNNYRANKRULE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
        // The rule panel is brought in before RefreshShow is called on its instance.
        CurFunnyRankRuleLogic.m_pIns.RefreshShow();
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(false);
    }
    #region 委托处理
    private void OnEnable()
    {
        // The static event is subscribed only while the panel is enabled. The mask is restored to
        // match the view that was last shown: it is on for the last-season view.
        FunnyRankLogic.OnRankChangeEvent += onRankChangeHandler;
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(!CurShowCurRank);
    }
    private void OnDisable()
    {
        // Unsubscribing stops the static event from calling this panel while it is disabled.
        FunnyRankLogic.OnRankChangeEvent -= onRankChangeHandler;
        PopPackageLogic.m_pIns.ShowBlackLastFunnyRankMask(false);
    }

    /// <summary>
    /// _status is true when the rank number dropped, meaning the player moved up; for example,
    /// FunnyRankLogic goes from 8 to 5 and passes true. The rank-up panel opens only when the next
    /// player's entry is in the same season as the player's own. The rank-down tip shows only when
    /// the earlier snapshot is in that same season.
    /// </summary>
    private void onRankChangeHandler(FunnyRankItem _lastRankInfo, FunnyRankItem _curRankInfo, FunnyRankItem _curOtherRankInfo, bool _status)
    {
        if (_status)
        {//上升
            if (_curOtherRankInfo.CurSeasonID != _curRankInfo.CurSeasonID) { return; }
            UILogic.m_pIns.BringIn(PANEL_NAME.FUNNYRANKUP_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
            FunnyRankUpPanel.m_pIns.Init(_lastRankInfo, _curRankInfo, _curOtherRankInfo);
            SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
        }
        else
        {//下降提示
            if (_lastRankInfo.CurSeasonID != _curRankInfo.CurSeasonID) { return; }
            rankDownwardTip.SetActive(true);
            lastRankTipTxt.SetText(_lastRankInfo.CurRank);
            curRankTipTxt.SetText(_curRankInfo.CurRank);
        }
    }
    #endregion
    #region 排名下降提示事件
    public void Invoke_CloseRankDownwardTip()
    {
        rankDownwardTip.SetActive(false);
    }
    public void Invoke_RankDownGoToGame()
    {
        rankDownwardTip.SetActive(false);
        // Closes the tip and re-enters the game through the same checks as the attend button.
        Invoke_AttendRank();
    }
    #endregion
    #endregion
}
