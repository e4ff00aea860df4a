/*
 * Countdown timers that run a callback once a given end time is reached, and a pool that hands
 * them out and takes them back. A timer advances only when the current time is passed into
 * DriveUpdate. After construction or Reset it stays paused until StartCount clears IsFinish.
 * Recycling marks a timer finished, so an old callback cannot fire while it sits in the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxTimer : ITestBoxTimer
{
	/// <summary>
	/// Acts as a pause flag: while it is true, DriveUpdate returns at once. Completion is tracked
	/// separately in finishState.
	/// </summary>
	public bool IsFinish{ get; private set;}

	private DateTime startTime;
	private DateTime endTime;
	private Action callBack;

	private TimeSpan timeLeft;

	private bool finishState;

	public BoxTimer()
	{

	}

	public BoxTimer(DateTime _startTime, DateTime _endTime, Action _callBack = null)
	{
		startTime = _startTime;
		endTime = _endTime;
		callBack = _callBack;

		finishState = false;
		IsFinish = true;
	}

	public void DriveUpdate(DateTime _curTime)
	{
		if(finishState || IsFinish)
		{
			return;
		}

		// The callback runs at most once, because finishState then blocks later updates. timeLeft
		// keeps its last computed value.
		if(_curTime >= endTime)
		{
			finishState = true;
			if(callBack != null)
			{
				callBack();
			}
		}
		else
		{
			timeLeft = endTime.Subtract(_curTime);
		}
	}

	public string GetTimeLeftStr(int _length)
	{
		if(finishState)
		{
			return string.Empty;
		}
		return timeLeft.GetTimeStr(_length, true);
	}
    public string GetTimeLeftStr(int _minutesInterval, int _length)
    {
        if (finishState)
        {
            return string.Empty;
        }
        // Shows only the remainder within one interval. For example, 9000 s left with a 60-minute
        // interval gives 9000 % 3600 = 1800 s, which is 30 minutes. A zero interval makes the
        // modulo throw.
        return new TimeSpan(0, 0, 0, (int)timeLeft.TotalSeconds % (_minutesInterval * 60)).GetTimeStr(_length, true);
    }
    public void SetTimeLeftStr(ref UILabel _desc, ref UILabel _first, ref UILabel _second)
    {
        if (finishState)
        {
            return;
        }
        timeLeft.SetTimeStr(ref _desc, ref _first, ref _second);
    }


	public BoxTimer Reset(DateTime _startTime, DateTime _endTime, Action _callBack = null)
	{
		startTime = _startTime;
		endTime = _endTime;
		// A null callback keeps the previous one, so a reused timer may still call an older
		// callback.
		if(_callBack != null)
		{
			callBack = _callBack;
		}

		finishState = false;
		IsFinish = true;

		return this;
	}
	
	public void FinishCount()
	{
		finishState = true;
	}

	public void PauseCount(bool _state)
	{
		IsFinish = _state;
	}

	public void StartCount()
	{
		IsFinish = false;
	}

	public void ReduceTime(int _minutes)
	{
        endTime = endTime.Subtract(new TimeSpan(0, 0, _minutes, 0));
	}
}

public class BoxTimerFactory
{
	private IList<BoxTimer> boxTimerLst;

	private BoxTimerFactory()
	{

	}

	public BoxTimer GetOneBoxTimer(DateTime _startTime, DateTime _endTime, Action _callback = null)
	{
		BoxTimer timer;
		if(boxTimerLst != null && boxTimerLst.Count > 0)
		{
			timer = boxTimerLst[0].Reset(_startTime, _endTime, _callback);
			boxTimerLst.RemoveAt(0);
		}
		else
		{
			timer = new BoxTimer(_startTime, _endTime, _callback);
		}
		return timer;
	}

	public BoxTimer GetOneBoxTimer()
	{
		BoxTimer timer;
		if(boxTimerLst != null && boxTimerLst.Count > 0)
		{
			// This timer is returned without a Reset and is still marked finished. The caller must
			// Reset it before it counts.
			timer = boxTimerLst[0];
			boxTimerLst.RemoveAt(0);
		}
		else
		{
			timer = new BoxTimer();
		}
		return timer;
	}

	public void RecycleBoxTimer(BoxTimer _timer)
	{
		if(_timer != null)
		{
			if(boxTimerLst == null)
			{
				boxTimerLst = new List<BoxTimer>();
			}

			_timer.FinishCount();

			boxTimerLst.Add(_timer);
		}
	}
}
