/*
 * Drives the QinZi mode panel: its rules, goal and result sub-views, its entry and exit
 * navigation, and the hand-off of in-game display to MainPanelLogic. Awake borrows the result
 * widgets from QinZiResultPanelLogic, so ShowResult writes straight into that panel's labels and
 * objects before also calling that panel's own ShowResult. ChangeQinZiStateShow switches the
 * visible sub-view and records curQinZiState. Together with QinZiLogic.CurrentGameNum, that state
 * decides what the return button does. Entry goes through Invoke_StartQinZi and then
 * Invoke_StartQinZiGame. Leaving mid-game goes through a lazily created QinZiExitTip confirmation.
 */
using UnityEngine;

using GameLogicNew;

using NewSlotGameAnalytics;

/// <summary>
/// 亲子 PanelLogic
/// </summary>
public class QinZiPanelLogic : BaseWin
{
	private static QinZiPanelLogic _pIns = null;
	
	/// <summary>
	/// When no instance exists, the getter registers the panel and relies on that panel's Awake to
	/// assign _pIns.
	/// </summary>
	public static QinZiPanelLogic m_pIns
	{
		get
		{
			if(_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZI_PANEL);
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}
    /// <summary>
    /// One-shot guard for the exceed prompt: once set, LatterExceedFormer does nothing until hide
    /// is cleared again.
    /// </summary>
    public bool hide = false;

    public GameObject[] QinZiTreeStateObj;
    public UILabel RegulationTxt;
    public Animation ShowGoalAnim;
    public UILabel GameNumberTxt;
    public UILabel GoalTxt;
    public UILabel ParentOrChildTxt;
    public UILabel ParentOrChildTxt2;

    /// <summary>
    /// These fields are filled in Awake with references to QinZiResultPanelLogic's members. Arrays
    /// are shared, not copied, so changes made here show on that panel.
    /// </summary>
    private UILabel[] GameGoalContext;
    private UILabel[] ResultName;
    private UILabel FormerResultNumber;
    private UILabel LatterResultNumber;
    private GameObject[] FormerPicObj;
    private GameObject[] LatterPicObj;
    private GameObject[] FormerNamePic;
    private GameObject[] LatterNamePic;
    private UILabel FormerRoleName;
    private UILabel LatterRoleName;
    private Animation GameResultAnim;
    private Animation[] WinAnim;
    private GameObject[] TimeShort;
    public UILabel AwardAbide;
    private Animation[] ScoreAnim;
    private UISprite[] GoalIcon;

	#region Private Mothed

	/// <summary>
	/// 开始第一个亲子游戏
	/// 设置MainPanel的亲子显示状态
	/// 目的：告诉玩家现在正在第一Part pk
	/// </summary>
	public void ShowFirstGame( QinZiLogic.QinZiInfo _childInfo  )
	{
        MainPanelLogic.m_pIns.ShowFirstGame(_childInfo);
	}

	/// <summary>
	/// 开始第二个游戏
	/// 同上亲子显示
	/// 目的:告诉玩家正在第二Part pk
	/// </summary>
	/// <param name="_parentInfo"></param>
	/// <param name="_childInfo"></param>
    public void ShowSecondGame(QinZiLogic.QinZiInfo _parentInfo, QinZiLogic.QinZiInfo _childInfo)
	{
        MainPanelLogic.m_pIns.ShowSecondGame(_parentInfo, _childInfo);
	}
	/// <summary>
	/// 退出游戏时回复主界面亲子显示
	/// 对应上两个函数
	/// </summary>
	public void ResetMainPanelShow()
	{
        MainPanelLogic.m_pIns.ResetMainPanelShow();
	}
    //接上，一旦超越对手马上提示
    public void LatterExceedFormer()
    {
        if (hide == true)
        {
            return;
        }
        hide = true;
        MainPanelLogic.m_pIns.LatterExceedFormer();
    }
    void OnDisable(){
        // Hides the exceed animation whenever this panel is disabled.
        MainPanelLogic.m_pIns.HideExceedAnim();
    }

	/// <summary>
	/// The sub-view currently shown; Invoke_QinZiReturnBtn branches on it.
	/// </summary>
	private QinZiState curQinZiState = QinZiState.REGULATION;

    private void Awake()
    {
        m_pIns = this;
        // Requires QinZiResultPanelLogic.m_pIns to be available when this Awake runs.
        GameGoalContext = QinZiResultPanelLogic.m_pIns.GameGoalContext;
        ResultName = QinZiResultPanelLogic.m_pIns.ResultName;
        FormerResultNumber = QinZiResultPanelLogic.m_pIns.FormerResultNumber;
        LatterResultNumber = QinZiResultPanelLogic.m_pIns.LatterResultNumber;
        FormerPicObj = QinZiResultPanelLogic.m_pIns.FormerPicObj;
        LatterPicObj = QinZiResultPanelLogic.m_pIns.LatterPicObj;
        FormerNamePic = QinZiResultPanelLogic.m_pIns.FormerNamePic;
        LatterNamePic = QinZiResultPanelLogic.m_pIns.LatterNamePic;
        FormerRoleName = QinZiResultPanelLogic.m_pIns.FormerRoleName;
        LatterRoleName = QinZiResultPanelLogic.m_pIns.LatterRoleName;
        GameResultAnim = QinZiResultPanelLogic.m_pIns.GameResultAnim;
        WinAnim = QinZiResultPanelLogic.m_pIns.WinAnim;
        TimeShort = QinZiResultPanelLogic.m_pIns.TimeShort;
        ScoreAnim = QinZiResultPanelLogic.m_pIns.ScoreAnim;
        GoalIcon = QinZiResultPanelLogic.m_pIns.GoalIcon;
		// Paired with the unsubscribe in OnDestroy, so a destroyed panel stops receiving goal
		// updates.
		Singleton<GameRunningInfo>.Instance.OnGoalNumChangeEvent += onGoalNumChangeEvenTHandler;

	}

	private void OnDestroy()
	{
		Singleton<GameRunningInfo>.Instance.OnGoalNumChangeEvent -= onGoalNumChangeEvenTHandler;
	}

	private void onGoalNumChangeEvenTHandler(Int obj)
	{
        MainPanelLogic.m_pIns.UpdateLatterScoreView(obj);
	}

	/// <summary>
	/// 改变亲子界面状态：规则-目标-结算
	/// </summary>
	/// <param name="_state"></param>
	public void ChangeQinZiStateShow(QinZiState _state)
	{
		for (int i = 0; i < QinZiTreeStateObj.Length; i++)
		{
			QinZiTreeStateObj[i].SetActive( false );
		}
		
		curQinZiState = _state;
		
		// State values map to objects by value minus one, so the state whose value is 1 shows the
		// first object.
		QinZiTreeStateObj[(int)_state-1].SetActive( true );

        if (_state == QinZiState.GOAL)
        {
            ShowGoalAnim.Play();
        }
	}

    /// <summary>
    /// 启动抽抽抽游戏
    /// </summary>
	public void Invoke_StartQinZi()
	{
        // Entering is blocked entirely while the tutorial is active.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            return;
		QinZiLogic.m_pIns.CurrentGameNum = 0;
        ShowTimeShort(false);
		Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.QINZI_MODE;
        ChangeQinZiStateShow(QinZiState.REGULATION);
        // Records the panel to return to. LevelSeeQinZi marks entry from level choice and is
        // cleared again when the game starts.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
        {
            LevelSeeQinZi = true;
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);

        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	public void Invoke_StartQinZiGame()
	{
        LevelSeeQinZi = false;
        TimeLimitActivityColdDown.instance.m_bIsStart = true;
		QinZiLogic.m_pIns.StartQinZiGame();    //进入第一轮的相关内容
		ChangeQinZiStateShow( QinZiState.GOAL );
		ExMethod.SetText( GameNumberTxt , "第一局" );
		SoundController.m_pIns.PlaySoundByName("Button", false); 
	}

	/// <summary>
	/// 第二个亲子游戏:文字提示
	/// </summary>
	public void StartSecondQinZiGame()
	{
		ExMethod.SetText( GameNumberTxt , "第二局" );
	}

	/// <summary>
	/// 设置亲子显示界面的目标
	/// </summary>
	public void UpdateGoalShow( string _goal , string _whitchOne , string _WhitchDesc)
	{
		ExMethod.SetText( GoalTxt , _goal );
		ExMethod.SetText( ParentOrChildTxt , _whitchOne );
        ExMethod.SetText( ParentOrChildTxt2, _WhitchDesc);
	}

	public void UpdateGoalShow( QinZiLogic.QinZiInfo _qinziInfo , bool _state )
	{
        QinZiConfig.GoalDescUp goalDescUp;
		// When _state is true, the description for the info's own side is used; when it is false,
		// the description for the other side is used. For example, a child's info with false shows
		// the non-child description.
		if(_state)
            goalDescUp = QinZiConfig.WitchPlayDesMap[_qinziInfo.IsChild];
		else
            goalDescUp = QinZiConfig.WitchPlayDesMap[!_qinziInfo.IsChild];
        // These map indexers throw on a missing key, unlike ShowResult, which reads the same map
        // with a default.
        UpdateGoalShow(QinZiConfig.GoalDescMap[_qinziInfo.CurGoal].GoalStr, goalDescUp.Desc1, goalDescUp.Desc2);
	}

    public void Invoke_ContinueIntoQinZiGame()
    {
		UILogic.m_pIns.BringIn( PANEL_NAME.CHARACTER_PANEL );
		UILogic.m_pIns.PushPanel( PANEL_NAME.QINZI_PANEL );

		UnLockCharacterWin.m_pInstance.OnExit();
		SoundController.m_pIns.PlaySoundByName("Button", false);
    }

	public void ExitQinZiReset()
	{
	}
	#endregion


	#region 亲子结算界面
	
	/// <summary>
	/// 提供角色类别 返回角色名字
	/// </summary>
	/// <param name="_roleType"></param>
	/// <returns></returns>
	private string getRoleName( int _roleType )
	{
		return RolePropertyManager.m_pIns.GetRoleName(_roleType);
	}

	/// <summary>
	/// 显示亲子结果
	/// </summary>
	/// <param name="_childWin"></param>
	/// <param name="_childInfo"></param>
	/// <param name="_parentInfo"></param>
	public void ShowResult( bool _childWin , QinZiLogic.QinZiInfo _childInfo , QinZiLogic.QinZiInfo _parentInfo )
	{
		//Steps:
		// 设置目标
		// 得分显示 设置头像
		// 角色名字
        showGoalIcon(_childInfo.CurGoal);
		// Every goal and result label receives the same goal text.
		for (int i = 0; i < GameGoalContext.Length; i++)
		{
				ExMethod.SetText( GameGoalContext[i] , ExMethod.GetValueByKey(QinZiConfig.GoalDescMap, _childInfo.CurGoal, new QinZiConfig.GoalDesc()).GoalStr );
				ExMethod.SetText( ResultName[i] , ExMethod.GetValueByKey(QinZiConfig.GoalDescMap, _childInfo.CurGoal, new QinZiConfig.GoalDesc()).FinishStr );
		}
		
		// The info whose IsChild is true goes in the former column. When _childInfo is not
		// actually the child, the parent fills the former column and the win flag is negated. For
		// example, _childWin true with IsChild false calls showLoseOrWinPic(false), marking the
		// latter column as the winner.
		if( _childInfo.IsChild )
		{
			ExMethod.SetText( FormerResultNumber , _childInfo.Result );
			ExMethod.SetText( LatterResultNumber , _parentInfo.Result );
			// This call must come before the name pictures are enabled, because it switches all of
			// them off.
			showLoseOrWinPic(_childWin);

			FormerNamePic[0].SetActive(true);
			LatterNamePic[1].SetActive(true);

			ExMethod.SetText(FormerRoleName,  getRoleName( _childInfo.RoleType));
			ExMethod.SetText(LatterRoleName, getRoleName(_parentInfo.RoleType));
		}
		else
		{
			ExMethod.SetText( FormerResultNumber , _parentInfo.Result );
			ExMethod.SetText( LatterResultNumber , _childInfo.Result );
			showLoseOrWinPic(!_childWin);

			FormerNamePic[1].SetActive(true);
			LatterNamePic[0].SetActive(true);
			ExMethod.SetText(FormerRoleName, getRoleName(_parentInfo.RoleType));
			ExMethod.SetText(LatterRoleName,  getRoleName(_childInfo.RoleType));
		}
        QinZiResultPanelLogic.m_pIns.ShowResult(_childWin, _childInfo, _parentInfo);
		GameResultAnim.Play();
        // 遵守规则结果
        ExMethod.SetText(AwardAbide, ExMethod.GetValueByKey(QinZiConfig.IsChildWinAbideMap, _childWin, null));
	}
#endregion
	
#region 亲子目标提示
	/// <summary>
	/// 亲子界面显示
	/// 加载亲子结算界面中的输赢动画
	/// </summary>
	/// <param name="_formerWin"></param>
	private void showLoseOrWinPic( bool _formerWin )
	{
        ScoreAnim[0].Stop();
        ScoreAnim[1].Stop();
        // The loop bound comes from FormerPicObj, but the loop also indexes the other three
        // arrays, so each must be at least as long. A win for the former column shows index 1 for
        // former and index 0 for latter; a loss shows the reverse.
        for (int i = 0; i < FormerPicObj.Length; i++)
    {
        FormerPicObj[i].SetActive(false);
        LatterPicObj[i].SetActive(false);
        FormerNamePic[i].SetActive(false);
        LatterNamePic[i].SetActive(false);
    }
		if(_formerWin)
		{
			FormerPicObj[1].SetActive(true);
			LatterPicObj[0].SetActive(true);
			WinAnim[0].Play();
            ScoreAnim[0].Play();
		}
		else
		{
			FormerPicObj[0].SetActive(true);
			LatterPicObj[1].SetActive(true);
			WinAnim[1].Play();
            ScoreAnim[1].Play();
		}
	}
	private void showGoalIcon (QinZiGameTarget _target)
	{
		for (int i = 0; i < GoalIcon.Length; i++)
		{
            // Every goal icon is given the same sprite for the target, or null if the target has
            // no mapping.
            GoalIcon[i].spriteName = ExMethod.GetValueByKey(QinZiConfig.GoalIconMap, _target, null);
        }
	}
#endregion

	#region EXPLAIN SLOT MACHINE

	/// <summary>
	/// 彩蛋结束
	/// </summary>
	public GameObject QZSlot
	{
		get
		{
            // Fetched from UILogic on every access rather than cached.
            return UILogic.m_pIns.GetQZLotteryPanel();
		}
	}
	public UILabel LottoryResultTxt;

	/// <summary>
	/// 各部显示
	/// </summary>
	/// <param name="_resultString"></param>
	public void ShowLottoryResult( string _resultString )
	{
		ExMethod.SetText( LottoryResultTxt , _resultString );
		ChangeQinZiStateShow( QinZiState.RESULT );

		// Hides the lottery panel once the result view has taken over.
		QZSlot.SetActive( false );

		UILogic.m_pIns.BringIn( PANEL_NAME.QINZI_PANEL );
		UILogic.m_pIns.PushPanel( PANEL_NAME.INIT_PANEL );
	}

	#endregion

	#region													游戏时间临近显示Logic控制
	/// <summary>
	/// 显示游戏时间紧张提示效果
    /// Called by GameUIController.Update 用来连接 GameUI 和 QinZiPanel
	/// </summary>
	/// <param name="_show"></param>
	public void ShowTimeShort( bool _show )
	{
		for (int i = 0; i < TimeShort.Length; i++)
		{
			TimeShort[i].SetActive( _show );
		}

		if(_show)
		{
            // The sound is delayed 0.8 seconds and scheduled only when showing; hiding schedules
            // nothing.
            Singleton<InvokeManager>.Instance.Invoke(0.8f, timeShortSound);
		}
	}
	
	/// <summary>
	/// 时间快到啦  声音提示
	/// </summary>
	private void timeShortSound()
	{
		SoundController.m_pIns.PlaySoundByName("Time Short", false);
	}
	#endregion
	
	#region QinZi Exit Tip

	private QinZiExitTip _qinZiExitTipObj = null;

	private QinZiExitTip qinZiExitTipObj
	{
		get
		{
			if ( null == _qinZiExitTipObj )
			{
				// Created and initialised on first use; later accesses reuse the same tip.
				_qinZiExitTipObj = PopPackageLogic.m_pIns.RegistTip<QinZiExitTip>("QinZiExitTip");
				_qinZiExitTipObj.Init( this );
			}

			return _qinZiExitTipObj;
		}
	}

    // 退出游戏弹框，结果在另一个弹框
    public void Invoke_QinZiReturnBtn()
    {
		// The branch order matters: a finished second game also has CurrentGameNum above 0, so it
		// must be caught first to go back instead of asking for confirmation. With no game
		// started, the rules view goes back and the goal view steps back to the rules.
		if ( QinZiLogic.m_pIns.CurrentGameNum == 2 && curQinZiState == QinZiState.RESULT )
		{
			UILogic.m_pIns.BringLastPanelIn();
		}
		else
		if(QinZiLogic.m_pIns.CurrentGameNum > 0 )
		{
			ExitInPlayQinZiGame();
			SoundController.m_pIns.PlaySoundByName("Button", false);
		}
		else
		if(curQinZiState == QinZiState.REGULATION)
		{
			UILogic.m_pIns.BringLastPanelIn();
		}
		else
		if(curQinZiState == QinZiState.GOAL)
		{
			ChangeQinZiStateShow(QinZiState.REGULATION);
			SoundController.m_pIns.PlaySoundByName("Button", false);
		}
		else
		{
			Debug.LogError("Errorrrrrrrrrrrrrrrrrrrrrrrrrr!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			UILogic.m_pIns.BringLastPanelIn();
		}
    }

	/// <summary>
	/// 退出亲子确认
	/// </summary>
	public void Invoke_QinZiExitYes()
	{
		Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.NONE;
		qinZiExitTipObj.Show( false );

        // Flags an exit made from the pause or finish panel before navigating back.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.PAUSE_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.FINISH_PANEL)
        {
            QinZiExitFromGame = true;
        }
        UILogic.m_pIns.BringLastPanelIn();
		ExitQinZiReset();
	}

	/// <summary>
	/// 退出亲子取消
	/// </summary>
	public void InvokeQinZiExitNo()
	{
		qinZiExitTipObj.Show( false );
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}

	/// <summary>
	/// 游戏中退出
	/// </summary>
	public void ExitInPlayQinZiGame()
	{
		qinZiExitTipObj.Show( true );
	}

	#endregion

    /// <summary>
    /// Set when an exit is confirmed from the pause or finish panel.
    /// </summary>
    public bool QinZiExitFromGame = false;
    /// <summary>
    /// True while the mode was opened from level choice and the game has not yet started.
    /// </summary>
    public bool LevelSeeQinZi = false;
}
