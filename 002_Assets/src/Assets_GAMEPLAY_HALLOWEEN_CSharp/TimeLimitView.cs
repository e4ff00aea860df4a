/*
 * Drives the character panel's countdown labels. Awake takes its labels and pictures from
 * InitPanelLogic.m_pIns, so that instance must exist first. It starts in a "please connect" state
 * with AllowEnter false. Callbacks then write the one-minute timer, forward the welfare-pack
 * countdown to PopPackageLogic, and show the timed-activity countdown, which sets AllowEnter true.
 * ActivityOver restores the starting state.
 */
using System;
using UnityEngine;

/// <summary>
/// 显示人物面板上的一分钟倒计时和限时活动倒计时
/// 
/// </summary>
public class TimeLimitView : MonoBehaviour 
{
    public static TimeLimitView instance=null;

    [HideInInspector]
    public GameObject IconFacePackageBtn_Obj;
    [HideInInspector]
    public UILabel OneMinCountDown_lab;
    [HideInInspector]
    public UILabel LimitPreActivity_lab;
    [HideInInspector]
    public UILabel LimitActivityNotStart_Lab;
    [HideInInspector]
    public GameObject Limit_Pic;
    [HideInInspector]
    public GameObject Active_Pic;

    public bool m_bIsCountDownOver=false;
    public bool m_bIsPackageNumCountDownOver = false;
    
    void Awake()
    {
        //bind 
        instance = this;

        OneMinCountDown_lab = InitPanelLogic.m_pIns.OneMinCountDown_lab;
        LimitPreActivity_lab = InitPanelLogic.m_pIns.LimitPreActivity_lab;
        LimitActivityNotStart_Lab = InitPanelLogic.m_pIns.LimitActivityNotStart_Lab;
        Limit_Pic = InitPanelLogic.m_pIns.Limit_Pic;
        Active_Pic = InitPanelLogic.m_pIns.Active_Pic;

        LimitPreActivity_lab.gameObject.SetActive(false);
        LimitActivityNotStart_Lab.SetText("请联网");
        LimitActivityNotStart_Lab.gameObject.SetActive(true);
        AllowEnter = false;
    }       

    /// <summary>
    /// 倒计时模块Update函数回调
    /// </summary>
    public void DisplayColdTime(bool _isover,int _time)
    {
        m_bIsCountDownOver = _isover;
        // Seconds are padded to two digits inside a colored span, so 7 shows as 00:07.
        OneMinCountDown_lab.SetText(string.Format("00:[ed3504]{0}[-]", _time.ToString("D2")));        
    }

    /// <summary>
    /// 购买福利包倒计时
    /// </summary>
    /// <param name="_isOver">是否结束</param>
    /// <param name="_showNum">显示数字</param>
    public void DiaplayPackNumDown(bool _isOver,int _showNum)
    {
        PopPackageLogic.m_pIns.RefreshNewYearPackageNum(_isOver, _showNum);

        // The flag latches: once true, nothing here clears it.
        if (_isOver)
        {
            m_bIsPackageNumCountDownOver = _isOver;
        }
    }

    /// <summary>
    /// 限时活动倒计时回调
    /// </summary>
    /// <param name="_countDown">倒计时秒数</param>
    /// <param name="_active">是否开始，是开始显示「后结束」，没开始显示「后开始」</param>
    public void DisPlayActivityCountDown( TimeSpan _countDown,bool _active)
    {
		// While the init panel is inactive nothing changes, AllowEnter included.
		if (!InitPanelLogic.m_pIns.gameObject.activeSelf)
			return;
        LimitActivityNotStart_Lab.gameObject.SetActive(false);
        LimitPreActivity_lab.gameObject.SetActive(true);

        Active_Pic.SetActive(_active);
        Limit_Pic.SetActive(!_active);

        // Days fold into hours, so 1 day 2 h 3 min 4 s shows as 26:03:04.
        string gemCount = string.Format("{0:00}:{1:00}:{2:00}", (_countDown.Hours + 24 * _countDown.Days),
                        _countDown.Minutes, _countDown.Seconds);

        if (_active)
        {
            LimitPreActivity_lab.SetText("[FFE954]" + gemCount + "后结束[-]");
        }
        else
        {
            LimitPreActivity_lab.SetText("[FFE954]" + gemCount + "后开启[-]");
        }

        AllowEnter = true;
    }

    /// <summary>
    /// 限时活动结束回调函数
    /// </summary>
    public void ActivityOver()
    {
        LimitActivityNotStart_Lab.gameObject.SetActive(true);
        LimitPreActivity_lab.gameObject.SetActive(false);

        Limit_Pic.SetActive(true);
        Active_Pic.SetActive(false);

        AllowEnter = false;
    }

    /// <summary>
    /// True only from a shown activity countdown until ActivityOver.
    /// </summary>
    public bool AllowEnter
    {
        get;
        private set;
    }
}
