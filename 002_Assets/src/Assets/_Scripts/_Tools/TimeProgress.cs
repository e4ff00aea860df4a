/*
 * Counts frame time toward Condition seconds. Once progress passes 1, the counter and progress
 * drop to 0 and IsEnd stays true until Reset. Note that countEnd being true means counting is
 * still running. Example: with Condition 2, the frame that takes the total to 2.1 seconds gives
 * 1.05, then everything resets.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeProgress:ProgressBase
{
	float timeCounter;

	bool countEnd;

	/// <summary>
	/// 条件表示一次时间单元的时间
	/// </summary>
	public TimeProgress (float _conditionTime):base(_conditionTime)
	{
		timeCounter = 0;
		countEnd = true;
	}

	/// <summary>
	/// 仅PauseUpdate使用,无须重复使用;当ProgressValue为一段时间后置为0;防止监测到数据再次更新
	/// </summary>
	public void CallUpdate ()
	{
		// Skips frames while the game is paused and after the count has ended.
		if (GameUIController.m_pIns.m_PauseGame || !countEnd) {
			return;
		}
		timeCounter += Time.deltaTime;
		ProgressValue = timeCounter / Condition;
		if (ProgressValue > 1) {
			timeCounter = 0;
			ProgressValue = 0;
			countEnd = false;
		}
	}

	/// <summary>
	/// 重置
	/// </summary>
	public void Reset (float _condition)
	{
		base.Reset (_condition);
		timeCounter = 0;
		countEnd = true;
	}

	/// <summary>
	/// 叠加
	/// </summary>
	public void AddCondition (float _deltaCondition)
	{
		base.AddCondition (_deltaCondition);
	}

	/// <summary>
	/// 是否结束；count数量完毕则为TRUE
	/// </summary>
	public bool IsEnd ()
	{
		return !countEnd;
	}
}
