/*
 * Ranking panel that switches between the current-season list and the previous-season list,
 * reading lists, own entries and season info from the ClientRankLogic singleton.
 * Invoke_ShowCurRankLst and Invoke_ShowLastRankLst toggle the same widgets in opposite ways and
 * record the choice in CurShowCurRank, which OnEnable uses to restore the dark mask. While
 * enabled, the panel listens to ClientRankLogic.OnRankChangeEvent and opens the rank-up panel or a
 * drop tip. Update rewrites the season countdown every frame.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;


/// <summary>
/// 排行榜
/// </summary>
public class RankPanel : BaseWin
{
    /// <summary>
    /// Set in Awake; RankUpPanel uses it to redisplay a list after it closes.
    /// </summary>
    public static RankPanel m_pIns = null;

    //*******************作用：每次刷新时需要刷新的根节点
    //*******************规则：当前不允许为空  
    [SerializeField]
    protected GameObject refreshRootObj;  

    //界面底端的文本
    [SerializeField]
    protected UILabel bottomDescTxt;

    //当前UID用户的排名信息
    [SerializeField]
    protected RankViewItem ownRankInfoObj;

    //赛季结算
    [SerializeField]
    protected GameObject lastRankResultRoot;

    //赛季结算排名
    [SerializeField]
    protected UILabel lastRankTxt;

    //赛季结算未达到榜单显示
    [SerializeField]
    protected GameObject lastRankNoneObj;

    /// <summary>
    /// Shown in the current-season view and hidden in the previous-season view.
    /// </summary>
    [SerializeField]
    protected NGUIButton attendRankBtn;

    /// <summary>
    /// Toggled opposite to clickLastRankResultShowObj by index in both list methods, so that array
    /// needs at least as many entries as this one.
    /// </summary>
    [SerializeField]
    protected GameObject[] clickCurRankResultShowObj;

    [SerializeField]
    protected GameObject[] clickLastRankResultShowObj;

    [SerializeField]
    protected GameObject scrollBar;

    //掉榜提示
    [SerializeField]
    protected GameObject rankDownwardTip;
    //上一届伯爵榜排名
    [SerializeField]
    protected UILabel lastRankTipTxt;
    //本届伯爵榜排名
    [SerializeField]
    protected UILabel curRankTipTxt;

    [SerializeField]
    protected UILabel themeName;
    [SerializeField]
    protected UILabel themeDesc;
    [SerializeField]
    protected UISprite themeIcon;

    //记录当前正在显示当前赛季还是过气赛季
    protected bool CurShowCurRank = true;
    

    private void Awake()
    {
        m_pIns = this;
        // Each time this panel's TweenPosition finishes, PopPackageLogic refreshes refreshRootObj.
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRootObj);
        });
    }

    private void Start()
    {
        // Starts in the current-season state; the list view is refreshed only while the season is
        // running.
        attendRankBtn.gameObject.SetActive(true);
        lastRankResultRoot.SetActive(false);
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
        if (Singleton<ClientRankLogic>.Instance.BInActivity)
            RankViewManager.m_pIns.RefreshShow();
    }
    /// <summary>
    /// 预设置显示内容
    /// </summary>
    public void PreSet()
    {
        ExMethod.SetText(themeName,string.Empty);
        if (Singleton<ClientRankLogic>.Instance.OwnCurRankInfo != null)
            ownRankInfoObj.Init(Singleton<ClientRankLogic>.Instance.OwnCurRankInfo);
    }
    public void Invoke_ShowCurRankLst()
    {
        // Both guards return silently, unlike Invoke_AttendRank, whose checkNetTip shows a dialog.
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
            return;
        if (!Singleton<ClientRankLogic>.Instance.BInActivity)
            return;
        if (!scrollBar.gameObject.activeSelf)
            scrollBar.gameObject.SetActive(true);
        if (Singleton<ClientRankLogic>.Instance.CanNewRankStartTipShow())
        {
            PopPackageLogic.m_pIns.NewRankOpenTipObj.Show(true);
            // Random.Range(0, 2) on ints yields 0 or 1, so each of the two start sounds is picked
            // about half the time.
            SoundController.m_pIns.PlaySoundByName(UnityEngine.Random.Range(0, 2) == 0 ? Singleton<GameRunningInfo>.Instance.CommonSoundData.StartRank1 : Singleton<GameRunningInfo>.Instance.CommonSoundData.StartRank2);
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.RankTrad);
        }
            
        RankViewManager.m_pIns.ShowMailInfo(Singleton<ClientRankLogic>.Instance.CurRankManager.ItemLst);
        ownRankInfoObj.Init(Singleton<ClientRankLogic>.Instance.OwnCurRankInfo);
        attendRankBtn.gameObject.SetActive(true);
        lastRankResultRoot.SetActive(false);
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
        for (int i = 0; i < clickCurRankResultShowObj.Length; i++)
        {
            clickCurRankResultShowObj[i].SetActive(false);
            clickLastRankResultShowObj[i].SetActive(true);
        }
        // OnEnable reads this to decide whether the dark mask comes back.
        CurShowCurRank = true;

        // Update writes the countdown only while this label is active; the previous-season view
        // hides it.
        bottomDescTxt.gameObject.SetActive(true);
        ExMethod.SetText(themeName, Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.RankName);
        ExMethod.SetText(themeDesc, "大奖赛单局中[5df5ff]获得最高分[-]");
        ExMethod.SetSpriteDynamicMax(themeIcon, ATLAS_TYPE.EXTRA_ATLAS, "ICON_Fraction", ICONMAX.BIG_ICON_MAX);
    }

    /// <summary>
    /// Has no network or season-running guard, so the previous season can still be viewed after the
    /// season ends.
    /// </summary>
    public void Invoke_ShowLastRankLst()
    {
        if (scrollBar.gameObject.activeSelf)
            scrollBar.gameObject.SetActive(false);
        if (Singleton<ClientRankLogic>.Instance.CanLastRankEndTipShow())
            PopPackageLogic.m_pIns.RankEndTipObj.Show(true);
        // With no previous-season manager, the list view keeps what it showed before, while the
        // own entry and result labels still update.
        if (Singleton<ClientRankLogic>.Instance.LastRankManager != null)
            RankViewManager.m_pIns.ShowMailInfo(Singleton<ClientRankLogic>.Instance.LastRankManager.ItemLst);
        ownRankInfoObj.Init(Singleton<ClientRankLogic>.Instance.OwnLastRankInfo);
        attendRankBtn.gameObject.SetActive(false);
        int lastRank = Singleton<ClientRankLogic>.Instance.OwnLastRankInfo.CurRank;
        // A negative own rank means the player did not place, so the none object replaces the rank
        // label.
        if (lastRank < 0)
        {
            lastRankTxt.gameObject.SetActive(false);
            lastRankNoneObj.SetActive(true);
        }
        else
        {
            lastRankNoneObj.SetActive(false);
            lastRankTxt.gameObject.SetActive(true);
            ExMethod.SetText(lastRankTxt, lastRank);
        }

        lastRankResultRoot.SetActive(true);
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(true);
        for (int i = 0; i < clickCurRankResultShowObj.Length; i++)
        {
            clickCurRankResultShowObj[i].SetActive(true);
            clickLastRankResultShowObj[i].SetActive(false);
        }
        CurShowCurRank = false;


        PopPackageLogic.m_pIns.ShowBlackLastRankMask(true);

        bottomDescTxt.gameObject.SetActive(false);
        // When the previous season info is missing, the method stops after all the widget toggles,
        // so the theme labels keep their earlier text.
        if (Singleton<ClientRankLogic>.Instance.LastRankSeasonInfo == null)
        {
            Debug.LogError("todo:\t\tLastRankSeasonInfo is NULL !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            return;
        }
        ExMethod.SetText(themeName, Singleton<ClientRankLogic>.Instance.LastRankSeasonInfo.RankName);
        ExMethod.SetText(themeDesc, "大奖赛单局中[5df5ff]获得最高分[-]");
        ExMethod.SetSpriteDynamicMax(themeIcon, ATLAS_TYPE.EXTRA_ATLAS, "ICON_Fraction", ICONMAX.BIG_ICON_MAX_EX);
    }
    //参加当前赛季
    public void Invoke_AttendRank()
    {
        // checkNetTip shows its own dialog on failure. On success, the game starts in rank mode
        // and the character panel opens with this panel pushed, so returning comes back here.
        if (!checkNetTip())
            return;
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
        Singleton<PrixLogic>.Instance.GameStart_Rank();
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Checks the network first and then whether the season is running, opening a notice dialog for
    /// the first failure before returning false.
    /// </summary>
    private bool checkNetTip()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(PopPackageLogic.m_pIns.CloseCommonPupupBox, null, 
                CKCommon.strEff_Brown + "当前网络异常，请确保网络通畅后重新进入游戏！[-]",
                "网络异常",
                "确定","取消",22);
            return false;
        }
        if (!Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(PopPackageLogic.m_pIns.CloseCommonPupupBox, null,
                CKCommon.strEff_Brown + "本期大奖赛已结束，请期待下一期比赛！[-]",
                "活动结束",
                "确定", "取消", 22);
            return false;
        }
        return true;
    }

	// Update is called once per frame
	void Update ()
    {
        // When the clock is synced, the season is running and the label is shown, the label gets
        // the time left until the current season ends; otherwise it is cleared.
        if (Singleton<ServerTimeManager>.Instance.TickEnable 
            && Singleton<ClientRankLogic>.Instance.BInActivity
            && bottomDescTxt.gameObject.activeSelf)
        {
            ExMethod.SetText(bottomDescTxt, getCountDownTimeStr(Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.EndTime,Singleton<ServerTimeManager>.Instance.CurTime));
        }
        else
        {
            ExMethod.SetText(bottomDescTxt, string.Empty);
        }
	}
    /// <summary>
    /// Builds the prefix, then adds days, hours, minutes and seconds, each only when above zero.
    /// With 1 day, 0 hours, 5 minutes and 30 seconds left, the result is the prefix followed by
    /// 1天5分钟30秒. With under one second left, it is the prefix alone; once the end is reached or
    /// passed, it is empty.
    /// </summary>
    protected virtual string getCountDownTimeStr(DateTime _endTime,DateTime _curTime)
    {
        string retTimeStr = string.Empty;
        if (_endTime.CompareTo(_curTime) > 0)
        {
            retTimeStr += "剩余时间：";
            TimeSpan ts = _endTime.Subtract(_curTime);
            if (ts.Days > 0)
                retTimeStr += ts.Days + "天";
            if (ts.Hours > 0)
                retTimeStr += ts.Hours + "小时";
            if (ts.Minutes > 0)
                retTimeStr += ts.Minutes + "分钟";
            if (ts.Seconds > 0)
                retTimeStr += ts.Seconds + "秒";
        }
        return retTimeStr;
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
    }
    public void Invoke_RankRule()
    {
        // Pushing this panel after BringIn lets the rule panel return here; RefreshShow is called
        // only after the rule panel has been brought in.
        UILogic.m_pIns.BringIn(PANEL_NAME.CURRANKRULE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        CurRankRulePanelLogic.m_pIns.RefreshShow();
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static event from reaching a
        // disabled panel; the mask is set to match the list shown last.
        ClientRankLogic.OnRankChangeEvent+=onRankChangeHandler;
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(!CurShowCurRank);
        Singleton<FunnyRankLogic>.Instance.IsFromFunnyRankPanel = false;
    }

    private void OnDisable()
    {
        ClientRankLogic.OnRankChangeEvent -= onRankChangeHandler;
        PopPackageLogic.m_pIns.ShowBlackLastRankMask(false);
    }

    /// <summary>
    /// _status true is a rise: it is ignored unless _curOtherRankInfo and _curRankInfo share a
    /// season, and otherwise the rank-up panel opens on top of this one. False is a drop: it is
    /// ignored unless _lastRankInfo and _curRankInfo share a season, and otherwise the tip shows
    /// the old and new rank.
    /// </summary>
    private void onRankChangeHandler(RankItem _lastRankInfo, RankItem _curRankInfo, RankItem _curOtherRankInfo, bool _status)
    {
        if (_status)
        {
            if (_curOtherRankInfo.CurSeasonID != _curRankInfo.CurSeasonID)
                return;
            UILogic.m_pIns.BringIn(PANEL_NAME.RANKUP_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
            RankUpPanel.m_pIns.Init(_lastRankInfo, _curRankInfo, _curOtherRankInfo);
            SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
        }
        else
        {
            if (_lastRankInfo.CurSeasonID != _curRankInfo.CurSeasonID)
                return;
            rankDownwardTip.SetActive(true);
            ExMethod.SetText(lastRankTipTxt, _lastRankInfo.CurRank);
            ExMethod.SetText(curRankTipTxt, _curRankInfo.CurRank);
            // Adds the new rank minus the old rank to the drop total; falling from 5 to 12 adds 7.
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Rank_Down_TotalNumber,_curRankInfo.CurRank - _lastRankInfo.CurRank,true);
        }
    }

    public void Invoke_CloseRankDownwardTip()
    {
        rankDownwardTip.SetActive(false);
    }

    public void Invoke_RankDownGoToGame()
    {
        rankDownwardTip.SetActive(false);
        // Closes the tip and starts a game through the same checks as the attend button.
        Invoke_AttendRank();
    }
}
