/*
 * Measures distance run since a recorded start as a fraction of Condition: ProgressValue =
 * (CurValue - RecordDistance) / Condition. Example: Condition 100 and RecordDistance 250 with
 * CurValue 300 give 0.5. IsEnd turns true at 1 or more. AddCondition does not recompute
 * ProgressValue; that happens on the next CurValue assignment.
 */
using System;
using UnityEngine;

[Serializable]
public class DistanceProgress:ProgressBase
{
	public float RecordDistance { get; private set; }

	float curValue;
	
	public float CurValue{
		get{ return curValue; }
		set { 
			curValue = value;
			ProgressValue = (curValue - RecordDistance) / Condition;
		}
	}

	/// <summary>
	/// 构造
	/// </summary>
	/// <param name="_condition">条件跑完的距离</param>
	/// <param name="_recordDis">记录跑过的距离(不止_condition)</param>
	public DistanceProgress (float _condition, float _recordDis):base(_condition)
	{
		RecordDistance = _recordDis;
		CurValue = _recordDis;
	}

	/// <summary>
	/// 重置
	/// </summary>
	/// <param name="_condition">条件跑完的距离</param>
	/// <param name="_recordDis">记录跑过的距离(不止_condition)</param>
	public void Reset (float _condition, float _recordDis)
	{
		Reset (_condition);
		RecordDistance = _recordDis;
		// Setting CurValue equal to the record makes progress start again at 0.
		CurValue = _recordDis;
	}

	/// <summary>
	/// 叠加(叠加条件，不是记录距离)
	/// </summary>
	public void AddCondition (float _deltaCondition)
	{
		base.AddCondition (_deltaCondition);
	}
	
	/// <summary>
	/// 是否结束；distance距离到下次_conditionLevel【距离】整数倍即为TRUE
	/// </summary>
	public bool IsEnd ()
	{
		return ProgressValue >= 1;
	}
}
