/*
 * Keeps the score and coin multipliers won from the lottery, each with an on/off flag, and stores
 * all four values in local storage under fixed keys. The setters write to storage only when the
 * value actually changes. Winning a buff sets the stored, pending values. ResetBuffFlag moves
 * those pending values into the Running properties and then clears them. A buff won now therefore
 * takes effect only after the next reset, and it stays in effect until the reset after that.
 */
using UnityEngine;

/// <summary>
/// 抽奖随机增益（分数/金币）
/// 角色本次所有游戏生存期间生效（直到角色死亡）
/// 发放给玩家的随机增益（分数/金币）可以“累加”
/// 这一特性同时适用于：
/// （1）非联机（飞机模式）游戏玩法
/// （2）会议室（多人飞机模式）游戏玩法
/// （3）排行赛（无尽跑酷）游戏玩法
/// </summary>
public class LotteryBuff
{
	private bool scoreBuffFlag;
	private bool coinBuffFlag;
	private float scoreBuff;
	private float coinBuff;

	public LotteryBuff()
	{
		// Restores the pending flags and rates saved by an earlier session.
		loadBuffFlag();
	}

	public bool ScoreBuffFlag
	{
		get
		{
			return scoreBuffFlag;
		}
		private set
		{
			if(scoreBuffFlag != value)
			{
				scoreBuffFlag = value;
				LocalInfoLogic.m_pIns.SetInt("ScoreBuffFlag", (value == true ? 1 : 0));
			}
		}
	}

	public bool CoinBuffFlag
	{
		get
		{
			return coinBuffFlag;
		}
		private set
		{
			if(coinBuffFlag != value)
			{
				coinBuffFlag = value;
				LocalInfoLogic.m_pIns.SetInt("CoinBuffFlag", (value == true ? 1 : 0));
			}
		}
	}

	private void loadBuffFlag()
	{
		// The flags are written straight to the fields, so loading does not write them back to
		// storage.
		scoreBuffFlag = LocalInfoLogic.m_pIns.GetInt("ScoreBuffFlag", 0) == 0 ? false : true;
		coinBuffFlag = LocalInfoLogic.m_pIns.GetInt("CoinBuffFlag", 0) == 0 ? false : true;
		ScoreBuff = LocalInfoLogic.m_pIns.GetFloat("ScoreBuff", 0);
		CoinBuff = LocalInfoLogic.m_pIns.GetFloat("CoinBuff", 0);
	}

	public void ResetBuffFlag()
	{
		RunningScoreBuffFlag = ScoreBuffFlag;
		RunningCoinBuffFlag = CoinBuffFlag;
		RunningScoreBuff = ScoreBuff;
		RunningCoinBuff = CoinBuff;
		// These must run after the Running copies are taken; clearing first would make every
		// running buff false and 0.
		ScoreBuffFlag = false;
		CoinBuffFlag = false;
		ScoreBuff = 0f;
		CoinBuff = 0f;
	}

	/// <summary>
	/// Overwrites any earlier rate instead of adding to it.
	/// </summary>
	public void ActiveScoreBuffFlag(float _rate = 1)
	{
		ScoreBuffFlag = true;
		ScoreBuff = _rate;
	}

	public void ActiveCoinBuffFlag(float _rate = 1)
	{
		CoinBuffFlag = true;
		CoinBuff = _rate;
	}

	/// <summary>
	/// These are not persisted: they start as false and 0 and change only in ResetBuffFlag.
	/// </summary>
	public bool RunningScoreBuffFlag{ get; private set; }
	public bool RunningCoinBuffFlag{ get; private set; }

	public float ScoreBuff
	{
		get
		{
			return scoreBuff;
		}
		private set
		{
			if(scoreBuff != value)
			{
				scoreBuff = value;
				LocalInfoLogic.m_pIns.SetFloat("ScoreBuff", value);
			}
		}
	}

	public float CoinBuff
	{
		get
		{
			return coinBuff;
		}
		private set
		{
			if(coinBuff != value)
			{
				coinBuff = value;
				LocalInfoLogic.m_pIns.SetFloat("CoinBuff", value);
			}
		}
	}

	public float RunningScoreBuff
	{
		get;
		private set;
	}

	public float RunningCoinBuff
	{
		get;
		private set;
	}
}
