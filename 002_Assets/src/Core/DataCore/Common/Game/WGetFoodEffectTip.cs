/*
 * Popup shown after cooking that displays a food effect and offers routes onward: PK, level
 * choice, ranked mode or back to the kitchen. Init must receive the cooking finished panel before
 * this tip is ever disabled, since OnDisable hides that panel. While the tutorial is enabled, PK,
 * rank and cancel do nothing, and the level route also finishes the forced tutorial step.
 */
using UnityEngine;

public class WGetFoodEffectTip : BaseWin
{
    [UnityEngine.SerializeField]
    UILabel effectDesLabel;
    [UnityEngine.SerializeField]
    UILabel netDesLabel;
    protected WCookFinished cookFinishPanel;

    private IRank _curRankLogic;


    public void Init(WCookFinished _cookFinish)
    {
        cookFinishPanel = _cookFinish;
    }
    void OnDisable()
    {
        // Whenever this tip is disabled, by any route, the finished-cooking panel is hidden with
        // it.
        cookFinishPanel.gameObject.SetActive(false);
    }
    public void Bind(string _effectDes)
    {
        effectDesLabel.text = _effectDes;
        // Resets the hint text, which Invoke_Rank may have replaced with a network notice.
        netDesLabel.text = "快去酷跑吧~";
    }
    public void Invoke_PK()
    {
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            InitPanelLogic.m_pIns.Invoke_ShowPK();
            this.gameObject.SetActive(false);
        }
    }
    public void Invoke_Level()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            DialogManager.m_pIns.ResetForceClick();
            Singleton<UpgradeTutorial>.Instance.FinishForceTutorial(false);
        }
        // Pushes the kitchen panel before bringing in level choice.
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAN_KITCHEN);
        UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button", false);
        this.gameObject.SetActive(false);
    }

    public void Invoke_Rank()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            // When offline, the tip stays open and only the hint text changes.
            netDesLabel.text = "大奖赛需联网进行，请确保网络良好并重试";
        }
        else
        {
            // The mode changes only when EnterRankModel returns true.
            if (InitPanelLogic.m_pIns.EnterRankModel())
            {
                this.gameObject.SetActive(false);
                SoundController.m_pIns.PlaySoundByName("Button", false);

                resetGameMode(GAME_MODE.RANK_MODE);
            }

        }
    }

    private void resetGameMode(GAME_MODE _mode)
    {
        // The previous mode is saved before it is overwritten.
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = _mode;
    }

    /// <summary>
    /// An EnterRankLogic is created on the first read and reused after that.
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

    public void Invoke_Cancel()
    {
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
            this.gameObject.SetActive(false);
        }
    }
}
