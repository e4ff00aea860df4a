/*
 * Counter for one prop type whose count is kept only in encoded form. After each successful
 * change, the count is persisted under the type's name and reported through OnPropNumChange.
 */
using System;
using UnityEngine;

public class PropBase
{
	private int _PropNum;

	public PROP_TYPE PropType
	{
		get;
		private set;
	}

	public int m_PropNum
	{
		get
		{
			return _PropNum.IntDecry();
		}
		private set
		{
			_PropNum = value.IntEncry();
		}
	}

	/// <summary>
	/// Starts as an empty delegate so it can be invoked without a null check.
	/// </summary>
	public Action<int> OnPropNumChange = delegate(int a)
	{
	};

	/// <summary>
	/// The initial count is neither saved nor announced.
	/// </summary>
	public PropBase(PROP_TYPE _propType, int _propNum = 0)
	{
		PropType = _propType;
		m_PropNum = _propNum;
	}

	public virtual bool UseProp()
	{
		if (m_PropNum > 0)
		{
			m_PropNum--;
			LocalInfoLogic.m_pIns.SetInt(PropType.ToString(), m_PropNum);
			OnPropNumChange(m_PropNum);
			return true;
		}
		Debug.LogError("Prop Num None!!");
		return false;
	}

	public virtual bool GetProp(int _delta = 1)
	{
		int num = m_PropNum + _delta;
		if (num <= 2147483647)
		{
			m_PropNum = num;
			LocalInfoLogic.m_pIns.SetInt(PropType.ToString(), m_PropNum);
			OnPropNumChange(m_PropNum);
			return true;
		}
		Debug.LogError("Prop Num Max!!");
		return false;
	}
}
