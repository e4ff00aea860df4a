/*
 * Holds the player's revive and lottery-ticket counts, stored internally through Encrypt and read
 * back through Decrypt. Each private setter compares encrypted values, and on a change it calls
 * the plain delegate, raises the event and saves the plain value through LocalInfoLogic. The
 * constructor assigns through those setters, so starting values go through the same
 * notify-and-save path. The Add and Use methods check their arguments and the balance and return
 * false, after logging, when a request is rejected.
 */
using System;

public class PlayerInfo
{
	/// <summary>
	/// 复活币数量
	/// </summary>
	private int reviveCount;
	/// <summary>
	/// 抽奖券数量
	/// </summary>
	private int slotCount;

	/// <summary>
	/// 复活币数量更改回调
	/// </summary>
	public Action<int> OnReviveCountChange = _count => {
	};
	/// <summary>
	/// 复活币数量更改回调
	/// </summary>
	public event Action<int> OnReviveCountChangeEvent;
	/// <summary>
	/// 抽奖券数量更改回调
	/// </summary>
	public Action<int> OnSlotCountChange = _count => {
	};
	/// <summary>
	/// 抽奖券数量更改回调
	/// </summary>
	public event Action<int> OnSlotCountChangeEvent;

	public PlayerInfo (int _reviveCount = 0, int _slotCount = 0)
	{
		ReviveCount = _reviveCount;
		SlotCount = _slotCount;
	}

	/// <summary>
	/// 复活币数量
	/// </summary>
	public int ReviveCount {
		get {
			return reviveCount.Decrypt ();
		}
		private set {
			if (reviveCount != value.Encrypt ()) {
				reviveCount = value.Encrypt ();
				OnReviveCountChange (value);
				if (null != OnReviveCountChangeEvent)
					OnReviveCountChangeEvent (value);
				SaveReviveCount (value);
			}
		}
	}

	public void SaveReviveCount (int _reviveCount)
	{
		LocalInfoLogic.m_pIns.SetInt ("Own_ReviveCount", _reviveCount);
	}

	/// <summary>
	/// 抽奖券数量
	/// </summary>
	public int SlotCount {
		get {
			return slotCount.Decrypt ();
		}
		private set {
			if (slotCount != value.Encrypt ()) {
				slotCount = value.Encrypt ();
				OnSlotCountChange (value);
				if (null != OnSlotCountChangeEvent)
					OnSlotCountChangeEvent (value);
				SaveSlotCount (value);
			}
		}
	}

	public void SaveSlotCount (int _slotCount)
	{
		LocalInfoLogic.m_pIns.SetInt ("Own_SlotCount", _slotCount);
	}

	/// <summary>
	/// 添加复活币
	/// </summary>
	/// <param name="_reviveCount">数量</param>
	/// <returns>是否添加成功</returns>
	public bool AddReviveCount (int _reviveCount = 1)
	{
		// Zero or negative amounts are rejected.
		if (_reviveCount <= 0) {
			MyDebug.LogError ("Error Param!!");
			return false;
		}
		if (ReviveCount < int.MaxValue) {
			ReviveCount += _reviveCount;
			return true;
		}
		MyDebug.LogError ("Revive Count Overflow!!");
		return false;
	}

	/// <summary>
	/// 使用复活币
	/// </summary>
	/// <returns>是否使用成功</returns>
	public bool UseRevive ()
	{
		if (ReviveCount > 0) {
			// Decrements only when at least one is owned; otherwise it logs and returns false.
			ReviveCount--;
			return true;
		}
		MyDebug.LogError ("Revive Count Not Enough!!");
		return false;
	}

	/// <summary>
	/// 添加抽奖券
	/// </summary>
	/// <param name="_slotCount">数量</param>
	/// <returns>是否添加成功</returns>
	public bool AddSlotCount (int _slotCount = 1)
	{
		// Only negative amounts are rejected: zero returns true and leaves the count unchanged, so
		// no callback or save happens.
		if (_slotCount < 0) {
			MyDebug.LogError ("Error Param!!");
			return false;
		}
		if (SlotCount < int.MaxValue) {
			SlotCount += _slotCount;
			return true;
		}
		MyDebug.LogError ("Slot Count Overflow!!");
		return false;
	}

	/// <summary>
	/// 使用抽奖券
	/// </summary>
	/// <param name="_useSlotCount">使用数量</param>
	/// <returns>是否使用成功</returns>
	public bool UseSlot (int _useSlotCount = 1)
	{
		if (_useSlotCount <= 0) {
			MyDebug.LogError ("Error Param!!");
			return false;
		}
		// Example: with SlotCount 3, UseSlot(2) leaves 1 and returns true; a second UseSlot(2)
		// returns false and the count stays 1.
		if (SlotCount >= _useSlotCount) {
			SlotCount -= _useSlotCount;
			return true;
		}
		MyDebug.LogError ("Slot Count Not Enough!!");
		return false;
	}
}
