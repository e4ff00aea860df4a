/*
 * Entry panel of the PK mode. It lists the rooms in RoomInfo, resumes an unfinished run from the
 * saved history, and hosts the archive, exit and exit-in-game tips, each registered through
 * PopPackageLogic on first use. Init loads the local progress archive before the rooms are set up
 * and before ShowPKProgress reads the history. A first-time forced visit to the PK lottery is
 * tracked by forceIntoLotery and a locally stored flag; while it is pending, the detail and return
 * buttons do nothing. Entering and leaving PK mode are handed to MainPanelLogic.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

public class PKEntrancePanelLogic : BaseWin
{
    private static PKEntrancePanelLogic _pIns = null;
    /// <summary>
    /// When no instance is assigned, registers the panel with UILogic before returning _pIns, which
    /// Awake sets.
    /// </summary>
    public static PKEntrancePanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKENTERANCEPANEL);
            }
            return _pIns;
        }
        private set { _pIns = value; }
    }

    public PKRoomInfo[] RoomInfo;

    /// <summary>
    /// True while the forced first visit to the PK lottery is pending; it blocks the detail and
    /// return buttons.
    /// </summary>
    public bool forceIntoLotery;

    void Awake()
    {
        m_pIns = this;
        // PK state is reset through MainPanelLogic as soon as the panel is created.
        PKReset();

        for (int i = 0; i < RoomInfo.Length; i++)
        {
            RoomInfo[i].ThemeIcon = MainPanelLogic.m_pIns.ThemeIcon;
        }
    }

    public void Init()
    {
        refreshPKLotteryBtnShow();
        PKSet();
        PKLogic.m_pIns.PKProgressInfoObj.LoadLocalArchive();
        for (int i = 0; i < RoomInfo.Length; i++)
        {
            // Rooms are numbered from 1, which matches the CurModelID - 1 indexing used elsewhere.
            RoomInfo[i].Init(i + 1);
        }
        ShowPKProgress();
        FingerAnimObj.gameObject.SetActive(false);
        forceIntoPKLottery();
    }

    private void forceIntoPKLottery()
    {
        // When the lottery is not allowed, the button is hidden and the forced visit is never
        // started.
        if (!Singleton<RoleGiftManager>.Instance.AllowShowPKLottery)
        {
            pkLotteryBtnObj.gameObject.SetActive(false);
            return;
        }
        pkLotteryBtnObj.gameObject.SetActive(true);
        // The forced visit is offered until HaveForceIntoPKLottery is stored as 1 on entering the
        // lottery.
        if (LocalInfoLogic.m_pIns.GetInt("HaveForceIntoPKLottery", 0) == 0)
        {
            forceIntoLotery = true;
            FingerAnimObj.gameObject.SetActive(true);
            FingerAnimObj.localPosition = new Vector3(211f, 265f);
        }
    }

    /// <summary>
    /// Initialises every room again, the same way Init does, without running Init's other steps.
    /// </summary>
    public void VipUpgradeRefreshFreeTimes()
    {
        for (int i = 0; i < RoomInfo.Length; i++)
        {
            RoomInfo[i].Init(i + 1);
        }
    }

    public void ShowPKProgress()
    {
        // Runs only when IsShowPKIF is false and some history exists. The smallest key is the
        // round the run reached, so a won final opens the champion panel. A won earlier turn
        // offers the next turn, and a lost turn offers that same turn; for example, a smallest key
        // of 3 marked successful offers turn 2.
        if (!PopPackageLogic.m_pIns.IsShowPKIF && PKLogic.m_pIns.PKHistoryInfo.HistoryMap.Count > 0)
        {
            int _turn = PKLogic.m_pIns.PKHistoryInfo.HistoryMap.GetMinKey();
            if (_turn == (int)PKTURNTYPE.Final)
            {
                if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[_turn].Success)
                {
                    UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
                    PKChampingPanel.m_pIns.InitShow();
                    return;
                }
            }
            if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[_turn].Success)
            {
                ShowArchivePop(_turn - 1);
            }
            else
            {
                ShowArchivePop(_turn);
            }
        }
    }







    void Start()
    {
        // Stores Model1LockState as 1 each time the panel starts.
        LocalInfoLogic.m_pIns.SetInt("Model1LockState", 1);
    }

    #region Archive Pop

    private PKArchiveTip _pkArchiveTipObj;
    /// <summary>
    /// Registered and initialised with this panel on first access, then cached.
    /// </summary>
    private PKArchiveTip pkArchiveTipObj
    {
        get
        {
            if (null == _pkArchiveTipObj)
            {
                _pkArchiveTipObj = PopPackageLogic.m_pIns.RegistTip<PKArchiveTip>("PKArchiveTip");
                _pkArchiveTipObj.Init(this);
            }
            return _pkArchiveTipObj;
        }
    }

    public void ShowArchivePop(int _turn)
    {
        pkArchiveTipObj.ShowArchivePop(_turn);
    }

    public void Invoke_ArchivePopContinue()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        pkArchiveTipObj.Show(false);
        // Marks the current room as having PK data; CurModelID is 1-based.
        RoomInfo[PKLogic.m_pIns.PKProgressInfoObj.CurModelID - 1].SetPKData(true);
    }

    public void Invoke_ArchivePopGiveUp()
    {
        pkArchiveTipObj.Show(false);
        int _turn = PKRunningLogic.m_pIns.TurnID;
        string[] _awardIndex;
        string[] _awardIndex01;
        // A won saved turn offers the true-flag awards of that turn and of the next one. A lost
        // turn offers that turn's false-flag and true-flag awards. The final's true-flag awards
        // are always the third list.
        if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[_turn].Success)
        {
            _awardIndex = PKLogic.m_pIns.GetAward(_turn, true);
            _awardIndex01 = PKLogic.m_pIns.GetAward(_turn - 1, true);
        }
        else
        {
            _awardIndex = PKLogic.m_pIns.GetAward(_turn, false);
            _awardIndex01 = PKLogic.m_pIns.GetAward(_turn, true);
        }
        string[] _awardIndex02 = PKLogic.m_pIns.GetAward((int)PKTURNTYPE.Final, true);
        UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
        PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(false, _awardIndex, _awardIndex01, _awardIndex02);

    }

    #endregion

    #region Exit Pop

    private PKExitTip _pkExitTipObj;
    private PKExitTip pkExitTipObj
    {
        get
        {
            if (null == _pkExitTipObj)
            {
                _pkExitTipObj = PopPackageLogic.m_pIns.RegistTip<PKExitTip>("PKExitTip");
                _pkExitTipObj.Init(this);
            }
            return _pkExitTipObj;
        }
    }

    public void ShowExitPKPop()
    {
        pkExitTipObj.Show(true);
    }

    public void Invoke_ExitPKPopOK()
    {
        pkExitTipObj.Show(false);
        // Leaving PK returns to the init panel and resets the NPCs and PK state; the in-game
        // variant below only goes back to the last panel and resets the NPCs.
        UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
        PKLogic.m_pIns.NPCReset(false);
        PKReset();
    }

    public void Invoke_ExitPKPopNO()
    {
        pkExitTipObj.Show(false);
    }

    #endregion

    #region Exit In Game Pop

    private PKExitInGameTip _pkExitInGameTipObj;
    private PKExitInGameTip pkExitInGameTipObj
    {
        get
        {
            if (null == _pkExitInGameTipObj)
            {
                _pkExitInGameTipObj = PopPackageLogic.m_pIns.RegistTip<PKExitInGameTip>("PKExitInGameTip");
                _pkExitInGameTipObj.Init(this);
            }
            return _pkExitInGameTipObj;
        }
    }

    public void ShowExitInGamePop()
    {
        pkExitInGameTipObj.Show(true);
    }

    public void Invoke_ExitInGamePopOK()
    {
        UILogic.m_pIns.BringLastPanelIn();
        pkExitInGameTipObj.Show(false);
        PKLogic.m_pIns.NPCReset(false);
    }

    public void Invoke_ExitInGamePopNO()
    {
        pkExitInGameTipObj.Show(false);
    }

    #endregion

    #region PK Detail

    public void PKSet() {

        MainPanelLogic.m_pIns.PKSet();
    }

    public void PKReset() {
        MainPanelLogic.m_pIns.PKReset();
    }

    #endregion

    #region lantern pk lottery

    [SerializeField]
    private GameObject enterPKLotteryBtnObj;
    public Transform FingerAnimObj;

    [SerializeField]
    private NGUIButton pkLotteryBtnObj;

    public void Invoke_EnterPKLottery()
    {
        // The forced visit is cleared for good here, even when the activity is closed and the
        // lottery does not open.
        if (forceIntoLotery)
        {
            forceIntoLotery = false;
            FingerAnimObj.gameObject.SetActive(false);
            LocalInfoLogic.m_pIns.SetInt("HaveForceIntoPKLottery", 1);
        }
        if (!Singleton<PKActivityManager>.Instance.IsActive())
        {
            PopPackageLogic.m_pIns.ShowRequestFail("PK活动暂未开启，请稍后再试！");
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PKLOTTERY_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        GameRunningData.m_pIns.RegistPKLottery();
        PKLotteryPanel.m_pIns.PlayLotterySound();
        PKLotteryPanel.m_pIns.Invoke_SwitchAuLottery();
    }

    private void refreshPKLotteryBtnShow()
    {
        // The entry button is shown only while the PK activity is active.
        enterPKLotteryBtnObj.SetActive(Singleton<PKActivityManager>.Instance.IsActive());
    }

    #endregion

    #region lantern pk detail

    public void Invoke_DetailBtn()
    {
        if (forceIntoLotery)
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PKDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        SoundController.m_pIns.PlaySoundByName("Button", false); 
    }

    #endregion

    /// <summary>
    /// Runs Init again, then shows the finger at the spot for the given ticket type; any other type
    /// leaves the finger where Init left it.
    /// </summary>
    public void ShowHowToGetTicket(TICKET_TYPE _ticket)
    {
        Init();
        FingerAnimObj.gameObject.SetActive(true);
        if (_ticket == TICKET_TYPE.Ag)
        {
            FingerAnimObj.localPosition = new Vector3(-83, -277, 0);
        }
        else if (_ticket == TICKET_TYPE.Au)
        {
            FingerAnimObj.localPosition = new Vector3(137, -277, 0);
        }
        else if (_ticket == TICKET_TYPE.Cu)
        {
            FingerAnimObj.localPosition = new Vector3(137, -27, 0);
        }
    }

    #region 返回键

    public void Invoke_Return()
    {
        if (forceIntoLotery)
        {
            return;
        }
        UILogic.m_pIns.BringLastPanelIn();
    }

    #endregion

    /// <summary>
    /// Whenever the panel is disabled, the finger is hidden and the banner ad is closed.
    /// </summary>
    void OnDisable()
    {
        FingerAnimObj.gameObject.SetActive(false);
        Singleton<ADStrategy>.Instance.closeBannerAdv();
    }
}
