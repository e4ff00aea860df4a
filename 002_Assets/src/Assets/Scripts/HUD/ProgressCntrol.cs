/*
 * Drives one HUD power-up bar for an item type, advanced either by elapsed time (two-argument
 * constructor) or by distance (three-argument constructor). Both constructors go through
 * commonFunc, which makes sure the ProgressManager panel exists, attaches the matching bar and
 * subscribes to the progress value event. Each event updates the bar when there is one and calls
 * Finish once the value reaches 1. The owner calls Update each frame, passing the current length
 * when the progress is distance-based.
 */
using UnityEngine;
using System;

[Serializable]
public class ProgressCntrol
{
	private bool isTimeProgress;

	private ProgressBase progressObj;

	private ProgressItem progressItem;

	private TimeProgress timeProgress;

	private DistanceProgress distanceProgress;

	public int m_ItemType
	{
		get;
		private set;
	}

	public ProgressCntrol(int _itemType, float _condition)
	{
		progressObj = new TimeProgress(_condition);
		timeProgress = (TimeProgress)progressObj;
		isTimeProgress = true;
		commonFunc(_itemType);
	}

	public ProgressCntrol(int _itemType, float _condition, float _curLength)
	{
		progressObj = new DistanceProgress(_condition, _curLength);
		distanceProgress = (DistanceProgress)progressObj;
		commonFunc(_itemType);
	}

	private void commonFunc(int _itemType)
	{
		m_ItemType = _itemType;
		if (null == ProgressManager.m_pIns)
		{
			GameObject gameObject = UILogic.m_pIns.LoadPanel("ProgressRoot");
			gameObject.transform.localPosition = new Vector3(-61.21f, -176.69f, 0f);
		}
		// Null when the item type maps to no bar, which is why the handler checks it before
		// setting a value.
		progressItem = ProgressManager.m_pIns.AttachChild(m_ItemType);
		progressObj.OnProgressValueChangeEvent += delegate(float obj)
		{
			if (progressItem != null)
			{
				progressItem.SetValue(obj);
			}
			if (obj >= 1f)
			{
				Finish();
			}
		};
	}

	public void Finish()
	{
		if (progressObj != null)
		{
			// Clearing progressObj makes Finish run only once and stops Update, while AddCondition
			// and IsEnd keep using the typed fields.
			progressObj = null;
			progressItem = null;
			ProgressManager.m_pIns.DetachChild(m_ItemType);
		}
	}

	public bool IsFinish()
	{
		return progressItem == null;
	}

	public void Update(float _value = 0f)
	{
		if (progressObj != null)
		{
			if (isTimeProgress)
			{
				timeProgress.CallUpdate();
			}
			else
			{
				distanceProgress.CurValue = _value;
			}
		}
	}

	public void AddCondition(float _deltaCondition)
	{
		if (isTimeProgress)
		{
			timeProgress.AddCondition(_deltaCondition);
		}
		else
		{
			distanceProgress.AddCondition(_deltaCondition);
		}
	}

	public bool IsEnd()
	{
		if (isTimeProgress)
		{
			return timeProgress.IsEnd();
		}
		return distanceProgress.IsEnd();
	}
}
