/*
 * Shared state and gating for the daily sign-in popup. `DayilyLoginLogic` sets `NeedPopup`,
 * `HasAcceptAward` and `IsSuccessGetDate` from the server date. `Popup` shows the sign-in panel
 * only when the caller's condition, `NeedPopup` and `WhetherShowDailyLog` all hold.
 * `PopAddUpLogAward` runs the cumulative-reward step once after `GetAwardstate` has been set.
 */
using UnityEngine;


public class DailyLogLogic
{
    /// <summary>
    /// Private, so callers reach it through `Singleton&lt;DailyLogLogic&gt;`. Both flags start
    /// false, so nothing can be shown before a server date arrives.
    /// </summary>
    private DailyLogLogic() 
    {
        HasAcceptAward = false;
        IsSuccessGetDate = false;
    }


    bool needPopup;
    public bool NeedPopup
    {
        get
        {
            return this.needPopup;
        }
        set
        {
            this.needPopup = value;
        }
    }
    public void Popup( bool _condition )
    {
        if( !_condition )
        {
            return;
        }

        if(!this.NeedPopup)
        {
            return;
        }

        if(!this.WhetherShowDailyLog)
        {
            return;
        }

        // Cleared before the tutorial check, so if the tutorial is still running the popup is
        // dropped until the next server time result sets `NeedPopup` again.
        this.NeedPopup = false;
        
        //新手教程结束后才能弹出
        if ( !Singleton<TutorialControl>.Instance.IsTutorialEnable )
        {
            // 显示每日签到
            this.ShowDailyLog();
        }
        
    }


    //是否可以显示每日签到
    //已经领取奖励 或者无法获取日期成功
    public bool HasAcceptAward;
    public bool IsSuccessGetDate;
    //是否需要显示本日签到
    public bool WhetherShowDailyLog
    {
        get
        {
            // Shown only when today's reward is untaken and the server date was received.
            return (!HasAcceptAward) && IsSuccessGetDate;
        }
    }



    //   重载使用的版本
    public void ShowDailyLog(){
          // Opens the sign-in panel, then hands `INIT_PANEL` to `UILogic.PushPanel` before the
          // panel fills in its contents.
          UILogic.m_pIns.BringPanelIn( PANEL_NAME.DAILYLOG_PANEL );
          UILogic.m_pIns.PushPanel( PANEL_NAME.INIT_PANEL );

          DailyLogPanel.m_pIns.ShowDailyLog();
    }
    
    // 累积登陆7天额外奖励
    // 领取签到奖励成功，获取累积奖励成功
    bool getAwardstate;
    public bool GetAwardstate 
    {
        get
        {
            return this.getAwardstate;
        }
        set
        {
            this.getAwardstate = value;
        }
    }
    // Pop the add up log award.
    public void PopAddUpLogAward()
    {
        // Acts once per setting of the flag, which is reset at the end.
        if (this.getAwardstate)
        {
			UILogic.m_pIns.RegistPanel( PANEL_NAME.DAILYLOG_PANEL);
            // 连续登陆天数额外奖励
            if ( DailyLogPanel.m_pIns.ShowAddUpLogAwardPop() )
            {
                InitPanelLogic.m_pIns.Invoke_EnterActivityCenter();
            }

            this.getAwardstate = false;
        }
    
    }

}
