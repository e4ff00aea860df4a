/*
 * Base for progress trackers: it holds a Condition and a ProgressValue whose setter raises
 * OnProgressValueChangeEvent only when the value really changes. IsEnd is not virtual, so subclass
 * versions hide it and a call made through a ProgressBase reference returns false.
 */
using System;
using UnityEngine;

[Serializable]
public class ProgressBase
{
	public float Condition { get; private set; }

	float progressValue;
	public float ProgressValue { 
		get {
			return progressValue;
		} 
		protected set {
			if (progressValue != value) {
				progressValue = value;
				if (null != OnProgressValueChangeEvent) {
					OnProgressValueChangeEvent (value);
				}
			}
		}
	}

	public event Action<float> OnProgressValueChangeEvent;

	public ProgressBase (float _condition)
	{
		Condition = _condition;
		ProgressValue = 0;
	}

	public void Reset (float _condition)
	{
		Condition = _condition;
		ProgressValue = 0;
	}

	public void AddCondition (float _deltaCondition)
	{
		Condition += _deltaCondition;
	}

	/// <summary>
	/// 是否结束；通用类型直接返回FALSE
	/// </summary>
	public bool IsEnd ()
	{
		return false;
	}
}
