/*
 * Mode-choice tip on the level-choice panel. Each button checks its preconditions (tutorial step,
 * network, activity window, registration) and then shows a message, sends the player to
 * registration, or opens the mode's panel and records the game mode. Most paths end by hiding the
 * tip and the finger hint through the logic set in Init, while early returns leave the tip open.
 */
using System;
using UnityEngine;

/// <summary>
/// 全部开宝箱提示
/// </summary>
public class FullBoxWarningTip : MonoBehaviour
{
	private LevelChoicePanelLogic curLevelChoicePanelLogic;
	private Action yesCallBack;
	private IRank _curRankLogic;
	private IFunnyRank _curFunnuyRankLogic;
	[SerializeField]
	private GameObject mask;

	/// <summary>
	/// 当前排行榜逻辑：防止数据发生变化
	/// </summary>
	/// <value>The current rank logic.</value>
	private IRank curRankLogic
	{
		get
		{
			// Created on first use and reused, so every rank entry from this tip goes through one
			// object.
			if (_curRankLogic == null)
			{
				_curRankLogic = new EnterRankLogic();
			}
			return _curRankLogic;
		}
	}

	/// <summary>
	/// 当前趣味排行榜逻辑：防止数据发生变化
	/// </summary>
	/// <value>The curr funnuy rank logic.</value>
	private IFunnyRank curFunnuyRankLogic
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
	/// 初始化
	/// </summary>
	/// <param name="_levelChoicePanelLogic">Level choice panel logic.</param>
	public void Init(LevelChoicePanelLogic _levelChoicePanelLogic)
	{
		curLevelChoicePanelLogic = _levelChoicePanelLogic;
	}

	/// <summary>
	/// 显示该提示
	/// </summary>
	/// <param name="_callback">Callback.</param>
	public void Show(Action _callback)
	{
		yesCallBack = _callback;
		gameObject.SetActive(true);
		resetMaskScale();
	}

	/// <summary>
	/// 关闭该提示
	/// </summary>
	public void Invoke_Yes()
	{
		gameObject.SetActive(false);
		curLevelChoicePanelLogic.HideFingerTip();
	}




	/// <summary>
	/// Records the previous mode and then sets the new one. From the character panel, LastGameMode
	/// becomes NONE, so entering RANK_MODE there gives NONE and RANK_MODE.
	/// </summary>
	private void resetGameMode(GAME_MODE _mode)
	{
		//如果当前是角色界面进的选关界面，那么当前游戏模式不变
		Singleton<GameModeControl>.Instance.LastGameMode = UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL ? GAME_MODE.NONE : Singleton<GameModeControl>.Instance.CurGameMode;
		Singleton<GameModeControl>.Instance.CurGameMode = _mode;
	}

	/// <summary>
	/// 调用沁子模式
	/// </summary>
	public void Invoke_QinZi()
	{
		// While the tutorial is on, the button only works at the LV_2 stage on dialog step 7.
		// Otherwise the click is ignored and the tip stays open.
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable && !(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 7))
		{
			return;
		}

		UILogic.m_pIns.SwitchLeaf(true, true);
		UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);

		gameObject.SetActive(false);
		curLevelChoicePanelLogic.HideFingerTip();
	}

	/// <summary>
	/// 调用排行榜模式
	/// </summary>
	public void Invoke_Rank()
	{
		//无网络，网络连接不通，则提示无法开启
		if (!Singleton<ServerTimeManager>.Instance.TickEnable)
		{
			// When IsFirstNoNetTip is false a dialog is shown. Otherwise the tip is hidden,
			// endless mode is recorded and endless mode starts directly.
			if (!InitPanelLogic.m_pIns.IsFirstNoNetTip)
			{
				// The trailing arguments line up with FailTip.InitContent: a left-button callback
				// that enters endless mode, and this tip so that button hides it too.
				PopPackageLogic.m_pIns.ShowFailTip("网络无法连接！", "大奖赛需联网进行，请确保网络良好", "单机模式", "退出", "进入无尽模式",
					string.Empty, InitPanelLogic.m_pIns.EnterEndlessModelFromLevel, null, this);
			}
			else
			{
				if (gameObject)
				{
					gameObject.SetActive(false);
				}
				resetGameMode(GAME_MODE.ENDLESS_MODE);
				InitPanelLogic.m_pIns.EnterEndlessModelFromLevel();
			}
			// Returns before the common hide at the end, which is why the direct branch hides the
			// tip itself.
			return;
		}

		//不在活动期间
		if (!Singleton<ClientRankLogic>.Instance.BInActivity)
		{
			//弹出未开始提示
			PopPackageLogic.m_pIns.ShowFunnyFailTip();
			return;
		}
		else
		{
			//如果没有登录，则跳转到注册界面
			if (!UserAccount.Instance.IsRegisted)
			{
				UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
				UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
				RegistPanel.m_pIns.FromLevelChoicePanel = true;
				// Registration gets the rank title and the rank list as its target panel, after
				// PushPanel records the level-choice panel.
				RegistPanel.m_pIns.InitTitle("加入大奖赛", PANEL_NAME.RANKLST_PANEL);
				RegistPanel.m_pIns.Invoke_RndUserName();
			}
			else
			{
				//跳转至排行榜界面
				curRankLogic.EnterRankLstPanel(UILogic.m_pIns.CurPanelName);
				resetGameMode(GAME_MODE.RANK_MODE);
			}
		}

		gameObject.SetActive(false);
		curLevelChoicePanelLogic.HideFingerTip();
	}

	/// <summary>
	/// 调用趣味排行榜
	/// </summary>
	public void Invoke_FunnyRank()
	{
		//无网络，网络连接不通，则提示无法开启
		if (!Singleton<ServerTimeManager>.Instance.TickEnable)
		{
			if (!InitPanelLogic.m_pIns.IsFirstNoNetTip)
			{
				PopPackageLogic.m_pIns.ShowFailTip("网络无法连接！", "趣味大奖赛需联网进行，请确保网络良好", "单机模式", "退出", "进入无尽模式",
					string.Empty, InitPanelLogic.m_pIns.EnterEndlessModelFromLevel);
			}
			else
			{
				resetGameMode(GAME_MODE.ENDLESS_MODE);
				InitPanelLogic.m_pIns.EnterEndlessModelFromLevel();
			}
			// Returns before the hide at the end, so this tip keeps its visibility on these paths.
			return;
		}

		//不在活动期间
		if (!Singleton<FunnyRankLogic>.Instance.BInActivity)
		{
			//弹出未开始提示
			PopPackageLogic.m_pIns.ShowFunnyFailTip();
			return;
		}
		else
		{
			//如果没有登录，则跳转到注册界面
			if (!UserAccount.Instance.IsRegisted)
			{
				UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
				UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
				RegistPanel.m_pIns.FromLevelChoicePanel = true;
				RegistPanel.m_pIns.InitTitle("加入趣味大奖赛", PANEL_NAME.FUNNYRANKLST_PANEL);
				RegistPanel.m_pIns.Invoke_RndUserName();
			}
			else
			{
				//跳转至趣味排行榜界面
				curFunnuyRankLogic.EnterFunnyRankLstPanel(UILogic.m_pIns.CurPanelName);
				resetGameMode(GAME_MODE.RANK_MODE);
			}
		}

		gameObject.SetActive(false);
		curLevelChoicePanelLogic.HideFingerTip();
	}

	/// <summary>
	/// 调用PK模式
	/// </summary>
	public void Invoke_PK()
	{
		//PK开启且没有登录帐号，则跳转至登录界面
		if (Singleton<PKActivityManager>.Instance.IsActive() && !UserAccount.Instance.IsRegisted)
		{
			// Registration is required only while the PK activity is active; otherwise the gift
			// check and the PK entrance below run even for unregistered players.
			UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
			RegistPanel.m_pIns.FromLevelChoicePanel = true;
			RegistPanel.m_pIns.InitTitle("加入PK赛", PANEL_NAME.PKENTERANCEPANEL);
		}
		else
		{

            // With gift pops enabled, the billing type picks the offer. High billing tries the
            // playboy gift unless its state is X and sets IsShowPKIF when it shows, small billing
            // shows the special offer, and any other type only logs.
            if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
            {
                if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING)
                {
                    if (Singleton<RoleGiftManager>.Instance.EnablePlayboyGift != GIFT_STATE_TYPE.X)
                    {
                        var tmpState = PopPackageLogic.m_pIns.ShowPlayboy(false);
                        if (tmpState)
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
                {
                    Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }
            //跳转到PK界面
            PKEntrancePanelLogic.m_pIns.Init();
            UILogic.m_pIns.PushPanel(UILogic.m_pIns.CurPanelName);
            UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
			SoundController.m_pIns.PlaySoundByName("Button");
		}
		// Reached from both branches, so the tip closes whether the player goes to registration or
		// to PK.
		gameObject.SetActive(false);
		curLevelChoicePanelLogic.HideFingerTip();
	}

	/// <summary>
	/// 改变遮罩的scale
	/// </summary>
	public void ChangeMaskScale()
	{
		curLevelChoicePanelLogic.ChangeTipMaskScale(mask, new Vector3(10, 10, 0));
	}

	private void resetMaskScale()
	{
		curLevelChoicePanelLogic.ChangeTipMaskScale(mask, Vector3.one);
	}
}
