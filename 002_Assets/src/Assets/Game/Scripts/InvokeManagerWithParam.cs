/*
 * Uses InvokeManager's polling scheme, but each item also stores two arguments, and each instance
 * owns its own InvokeDriver. take pulls matching items out of the list; CancelInvoke only counts
 * them, and InvokeRightNow calls them at once whatever their due time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 带两个参数的延时调用；InvokeRightNow 立即执行尚未到时的调用
public class InvokeManagerWithParam<T1, T2>
{
	private class Item
	{
		public float Time;
		public Action<T1, T2> Act;
		public T1 P1;
		public T2 P2;
	}

	private readonly List<Item> itemLst = new List<Item>();
	private InvokeDriver driver;

	public void Invoke(float _delay, Action<T1, T2> _act, T1 _p1, T2 _p2)
	{
		driver = InvokeDriver.Create(driver, tick);
		itemLst.Add(new Item { Time = Time.time + _delay, Act = _act, P1 = _p1, P2 = _p2 });
	}

	public int CancelInvoke(Action<T1, T2> _act, bool _all = true)
	{
		return take(_act, _all).Count;
	}

	public int InvokeRightNow(Action<T1, T2> _act, bool _all = true)
	{
		List<Item> items = take(_act, _all);
		foreach (Item item in items)
			item.Act(item.P1, item.P2);
		return items.Count;
	}

	private List<Item> take(Action<T1, T2> _act, bool _all)
	{
		List<Item> items = itemLst.FindAll(_item => _item.Act == _act);
		// With _all false, only the first match in list order (the earliest scheduled) is taken;
		// the rest stay queued.
		if (!_all && items.Count > 1)
			items.RemoveRange(1, items.Count - 1);
		foreach (Item item in items)
			itemLst.Remove(item);
		return items;
	}

	private void tick()
	{
		int index;
		while ((index = itemLst.FindIndex(_item => _item.Time <= Time.time)) >= 0)
		{
			Item item = itemLst[index];
			itemLst.RemoveAt(index);
			item.Act(item.P1, item.P2);
		}
	}
}
