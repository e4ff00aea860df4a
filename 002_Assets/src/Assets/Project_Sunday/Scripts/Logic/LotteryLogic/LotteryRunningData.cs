/*
 * Holds the current lottery level and the number of stored draws. The parameterless constructor
 * loads them from local storage with defaults of level 1 and 0 draws; the other constructor takes
 * them as arguments. A change event fires whenever either value actually changes. Use and Get save
 * the count, and Upgrade saves the level.
 */
using UnityEngine;
using System;

public class LotteryRunningData
{
	private Int _lotteryLevel;

	private Int _lotteryCount;

	public LotteryRunningData()
	{
		LotteryLevel = LocalInfoLogic.m_pIns.GetInt("CurLotteryLevel", 1);
		LotteryCount = LocalInfoLogic.m_pIns.GetInt("CurLotteryCount", 0);
	}

	/// <summary>
	/// This constructor does not read storage, but later calls to Use, Get and Upgrade still write
	/// to it.
	/// </summary>
	public LotteryRunningData(int _level, int _count)
	{
		LotteryLevel = _level;
		LotteryCount = _count;
	}

	public Int LotteryLevel
	{
		get{ return _lotteryLevel; }
		private set
		{
			// Assignments made in a constructor raise no events, because no handler can have
			// subscribed yet.
			if(_lotteryLevel != value)
			{
				_lotteryLevel = value;

				if(OnLotteryLevelChangeEvent != null)
				{
					OnLotteryLevelChangeEvent(value);
				}
			}
		}
	}

	public event Action<int> OnLotteryLevelChangeEvent;

	public Int LotteryCount
	{
		get{ return _lotteryCount; }
		private set
		{
			if(_lotteryCount != value)
			{
				_lotteryCount = value;

				if (OnLotteryCountChangeEvent != null)
				{
					OnLotteryCountChangeEvent(value);
				}
			}
		}
	}

	public event Action<int> OnLotteryCountChangeEvent;

	/// <summary>
	/// 抽奖次数--
	/// </summary>
	/// <param name="_count">消耗个数 默认1</param>
	public bool Use(int _count = 1)
	{
		// When the count is short, nothing changes and false is returned.
		if(LotteryCount < _count)
		{
			MyDebug.LogError("Lottery Count Not Enough!!");
			return false;
		}
		LotteryCount -= _count;
		saveCount2Local();
		return true;
	}

	/// <summary>
	/// 抽奖次数++
	/// </summary>
	/// <param name="_count">获得个数 默认1</param>
	public void Get(int _count = 1)
	{
		// No cap is checked here; LotteryManager.Get checks it.
		LotteryCount += _count;
		saveCount2Local();
	}

	public void Upgrade()
	{
		++LotteryLevel;
		LocalInfoLogic.m_pIns.SetInt("CurLotteryLevel", LotteryLevel);
	}

	private void saveCount2Local()
	{
		LocalInfoLogic.m_pIns.SetInt("CurLotteryCount", LotteryCount);
	}
}
