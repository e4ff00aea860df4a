/*
 * Models a daily box that accumulates up to CacheNum boxes, one every MinutesInterval minutes
 * counted from LastClickTime. A pooled BoxTimer counts to the next slot. When it ends, the box
 * moves to the next state and the timer restarts for the following slot, until all slots are full
 * and the timer goes back to the pool. AcceptOnce moves LastClickTime forward by one slot and
 * opens the box panel. Subclasses load LastClickTime and set EndTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class DailyBoxBase : ITestBoxTimer
{
    public BOX_TYPE CurBoxType{ get; private set;}

	private DateTime lastClickTime;

    private DateTime endTime;

    protected TreatureBox curTreatureBox;

    protected BoxTimer curTimer;
	protected BoxTimerFactory boxTimerFactory;

	private DAILY_BOX_STATE curBoxState;
	public DAILY_BOX_STATE CurBoxState 
	{
		get
		{
			return curBoxState;
		}
		protected set
		{
			// CollectManager records a box only on the transitions TIMING to ACCEPT1 and ACCEPT1
			// to ACCEPT2. The event fires on every assignment, even when the value is unchanged.
			if( curBoxState == DAILY_BOX_STATE.TIMING && value == DAILY_BOX_STATE.COLLECT_ACCEPT1 ||
				curBoxState == DAILY_BOX_STATE.COLLECT_ACCEPT1 && value == DAILY_BOX_STATE.COLLECT_ACCEPT2)
			{
				Singleton<CollectManager>.Instance.BoxGet(CurBoxType);
			}

			curBoxState = value;
			if(OnStateChangeEvent != null)
			{
				OnStateChangeEvent(curBoxState);
			}
		}
	}

	public event Action<DAILY_BOX_STATE> OnStateChangeEvent;

    public int MinutesInterval { get; private set;}

	public int CacheNum{ get; private set;}

	protected bool isInited;

    public DailyBoxBase(BOX_TYPE _boxType)
	{
        CurBoxType = _boxType;
	}

	public System.DateTime LastClickTime
	{
		get{
			return lastClickTime;
		}
		set{
			lastClickTime = value;
		}
	}
	
	public string LastClickTimeStr
	{
		get{
			return LastClickTime.ToString();
		}
	}
	
	public System.DateTime EndTime
	{
		get{
			return endTime;
		}
		set{
			endTime = value;
		}
	}
	
	public string EndTimeStr
	{
		get{
			return EndTime.ToString();
		}
	}

	public virtual void Init(DateTime _curTime, TreatureBox _treasureBox, BoxTimerFactory _boxTimerFactory)
	{
        MinutesInterval = _treasureBox.BoxUnlockTime;
		CacheNum = _treasureBox.BoxUnlockPer;
		curTreatureBox = _treasureBox;

		curTimer = _boxTimerFactory.GetOneBoxTimer();
		boxTimerFactory = _boxTimerFactory;


		isInited = true;
	}

	public virtual void DriveTick(DateTime _curTime, int _length)
	{
		if(curTimer == null)
		{
			return;
		}
        curTimer.DriveUpdate(_curTime);
        
        // Checked again because the callback inside DriveUpdate may have recycled the timer and
        // set it to null.
        TimeLeftStr = (curTimer == null ? string.Empty : curTimer.GetTimeLeftStr(MinutesInterval, _length));
    }

    public string TimeLeftStr{ get; private set;}

    /// <summary>
    /// Requires a non-null curTimer. Init and AcceptOnce supply one.
    /// </summary>
    protected void boxTimerReset(int _cacheNum)
	{
        curTimer = curTimer.Reset(LastClickTime, LastClickTime.AddMinutes(MinutesInterval * _cacheNum), () => {

			// The slot count is cast directly to the state, so the enum's numeric values must
			// match counts. For example, interval 60, CacheNum 2, last click 10:00 and now 12:30:
			// the first tick ends the 11:00 timer and the state becomes 1. The next tick ends the
			// 12:00 timer, the state becomes 2, and the timer is recycled.
			CurBoxState = (DAILY_BOX_STATE)_cacheNum;
			if(_cacheNum + 1 <= CacheNum)
			{
				boxTimerReset(_cacheNum + 1);
			}
			else
			{
				boxTimerFactory.RecycleBoxTimer(curTimer);
				curTimer = null;
			}
		});
		if(curTimer != null)
		{
			curTimer.StartCount();
		}
	}

	/// <summary>
	/// Does not check CurBoxState; callers decide whether a box is available.
	/// </summary>
	public virtual void AcceptOnce(DateTime _curTime)
	{
		if(_curTime.Subtract(LastClickTime).TotalMinutes >= MinutesInterval * CacheNum)
		{
            // If every slot is full, time beyond the last slot is dropped and CacheNum-1 boxes
            // remain ready. For example, interval 60, CacheNum 2, last click 08:00 and now 12:00:
            // 240 ≥ 120, so the last click becomes 11:00, slot 1 at 12:00 is ready and slot 2
            // falls at 13:00.
            LastClickTime = _curTime.AddMinutes(-MinutesInterval * (CacheNum - 1));
		}
		else
		{
            // Otherwise one slot is consumed. For example, a last click of 10:00 becomes 11:00, so
            // the next slot moves from 11:00 to 12:00.
            LastClickTime = LastClickTime.AddMinutes(MinutesInterval);
        }

        CurBoxState = DAILY_BOX_STATE.TIMING;
        if(curTimer == null)
		{
			curTimer = boxTimerFactory.GetOneBoxTimer();
		}
		boxTimerReset(1);

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        }
        IDictionary<ChipType, int> boxContentMap = Singleton<BoxContentManager>.Instance.RndDailyBoxContent(Singleton<BoxContentManager>.Instance.GetDailyBox((int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress, CurBoxType));
        OpenBoxPanelLogic.m_pIns.InitShow(boxContentMap, CurBoxType, false);
    }

    /// <summary>
    /// Moves only the running timer's end. LastClickTime and EndTime are unchanged, so the next
    /// boxTimerReset works from LastClickTime without the reduction.
    /// </summary>
    public void ReduceTime(int _minutes)
    {
        if(curTimer != null)
        {
            curTimer.ReduceTime(_minutes);
        }
    }

    /// <summary>
    /// Lists the minutes from now to each future slot up to EndTime, truncated to whole minutes.
    /// For example, last click 10:00, interval 60 and EndTime 12:00 with now at 10:30 gives [30,
    /// 90]. The list is empty before Init.
    /// </summary>
    public virtual IList<int> GetPushTimeLst(DateTime _now)
    {
		IList<int> pushTimeLst = new List<int>();

        if(!isInited)
        {
            return pushTimeLst;
        }

        int times = 1;
		DateTime curTime = LastClickTime.AddMinutes(MinutesInterval * times);
		while(curTime <= EndTime)
		{
			if(curTime.CompareTo(_now) > 0)
			{
				int intervalMinutes = (int)curTime.Subtract(_now).TotalMinutes;
				pushTimeLst.Add(intervalMinutes);
			}

			times ++;
			curTime = LastClickTime.AddMinutes(MinutesInterval * times);
		}

		return pushTimeLst;
	}
}
