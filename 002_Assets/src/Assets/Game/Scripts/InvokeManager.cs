/*
 * Runs callbacks once Time.time reaches their due time, polled every frame by a hidden
 * InvokeDriver that the first Invoke creates and scene loads keep. Items sit in a flat list.
 * CancelInvoke matches them by delegate equality, so a fresh delegate for the same method and
 * object cancels it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 延时调用：Invoke(延时, 回调) 到时调用，CancelInvoke 取消并返回取消的个数；由常驻的 InvokeDriver 每帧驱动
public class InvokeManager
{
	private class Item
	{
		public float Time;
		public Action Act;
	}

	public static InvokeManager Instance
	{
		get { return Singleton<InvokeManager>.Instance; }
	}

	private readonly List<Item> itemLst = new List<Item>();
	private InvokeDriver driver;

	public void Invoke(float _delay, Action _act)
	{
		driver = InvokeDriver.Create(driver, tick);
		itemLst.Add(new Item { Time = Time.time + _delay, Act = _act });
	}

	// _all 为 false 时只取消最早的一个
	public int CancelInvoke(Action _act, bool _all = true)
	{
		int count = 0;
		for (int i = 0; i < itemLst.Count; )
		{
			if (itemLst[i].Act == _act && (_all || count == 0))
			{
				itemLst.RemoveAt(i);
				count++;
			}
			else
				i++;
		}
		return count;
	}

	private void tick()
	{
		int index;
		// Each pass runs the first due item in list order and then rescans, so an Invoke(0, ...)
		// made inside a callback runs in the same frame.
		while ((index = itemLst.FindIndex(_item => _item.Time <= Time.time)) >= 0)
		{
			Action act = itemLst[index].Act;
			// Removed before the call so the callback can reschedule or cancel without finding
			// itself still queued.
			itemLst.RemoveAt(index);
			act();
		}
	}
}

// 常驻隐藏对象，每帧驱动延时调用
public class InvokeDriver : MonoBehaviour
{
	private Action onUpdate;

	public static InvokeDriver Create(InvokeDriver _driver, Action _onUpdate)
	{
		if (_driver != null)
			return _driver;
		GameObject obj = new GameObject("InvokeDriver");
		DontDestroyOnLoad(obj);
		_driver = obj.AddComponent<InvokeDriver>();
		_driver.onUpdate = _onUpdate;
		return _driver;
	}

	void Update()
	{
		onUpdate();
	}
}
