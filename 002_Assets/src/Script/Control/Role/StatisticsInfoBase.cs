/*
 * Holds a run's counters behind properties that raise their own event only when the stored value
 * actually changes. Subclasses supply hit point handling through GetHP and ComputeHP.
 */
using System;

// 一局的统计：金币、点券、积分、击杀、距离、复活次数，数值改变时发事件
public abstract class StatisticsInfoBase
{
	public event Action<int> OnGoldChangeEvent;
	public event Action<int> OnGemChangeEvent;
	public event Action<int> OnScoreChangeEvent;
	public event Action<int> OnMonsterKillChangeEvent;
	public event Action<int> OnLengthChangeEvent;
	public event Action<int> OnReviveCountChangeEvent;

	private int gold, gem, score, monsterKill, reviveCount;
	private float length;

	protected StatisticsInfoBase(int _gold, int _gem, int _score, int _monsterKill, float _length, int _reviveCount)
	{
		gold = _gold;
		gem = _gem;
		score = _score;
		monsterKill = _monsterKill;
		length = _length;
		reviveCount = _reviveCount;
	}

	public int Gold { get { return gold; } set { Change(ref gold, value, OnGoldChangeEvent); } }
	public int Gem { get { return gem; } set { Change(ref gem, value, OnGemChangeEvent); } }
	public int Score { get { return score; } set { Change(ref score, value, OnScoreChangeEvent); } }
	public int MonsterKill { get { return monsterKill; } set { Change(ref monsterKill, value, OnMonsterKillChangeEvent); } }
	public int ReviveCount { get { return reviveCount; } set { Change(ref reviveCount, value, OnReviveCountChangeEvent); } }

	public float Length
	{
		get { return length; }
		set
		{
			if (length == value)
				return;
			length = value;
			if (OnLengthChangeEvent != null)
				OnLengthChangeEvent((int)value);
		}
	}

	public abstract int GetHP();

	// 加减血量，返回是否还活着
	public abstract bool ComputeHP(int _delta);

	protected static void Change(ref int _field, int _value, Action<int> _event)
	{
		// Setting the same value does nothing and raises no event.
		if (_field == _value)
			return;
		_field = _value;
		if (_event != null)
			_event(_value);
	}

	protected void ResetRecord()
	{
		// Each setter runs in turn, so only counters that were nonzero fire their events with 0.
		Gold = Gem = Score = MonsterKill = ReviveCount = 0;
		Length = 0;
	}
}
