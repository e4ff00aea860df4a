/*
 * Keeps the best single-run values. Each setter stores the value, writes it to local storage under
 * a key built from its name and raises its event. Update compares a finished run's statistics
 * field by field and writes only the values that beat the stored best.
 */
using System;

// 单局最佳记录，每项存档为 "Single_<属性名>"（GameRunningData 读回）
public class SingleStatistics
{
	public event Action<int> OnGoldChangeEvent;
	public event Action<int> OnGemChangeEvent;
	public event Action<int> OnScoreChangeEvent;
	public event Action<int> OnLengthChangeEvent;
	public event Action<int> OnMonsterKillChangeEvent;
	public event Action<int> OnReviveCountChangeEvent;

	private int gold, gem, score, length, monsterKill, reviveCount;

	/// <summary>
	/// Fields are set directly, so loading saved values neither rewrites storage nor raises events.
	/// </summary>
	public SingleStatistics(int _gold, int _gem, int _score, int _length, int _monsterKill, int _reviveCount)
	{
		gold = _gold;
		gem = _gem;
		score = _score;
		length = _length;
		monsterKill = _monsterKill;
		reviveCount = _reviveCount;
	}

	public int Gold { get { return gold; } set { save(ref gold, value, "Gold", OnGoldChangeEvent); } }
	public int Gem { get { return gem; } set { save(ref gem, value, "Gem", OnGemChangeEvent); } }
	public int Score { get { return score; } set { save(ref score, value, "Score", OnScoreChangeEvent); } }
	public int Length { get { return length; } set { save(ref length, value, "Length", OnLengthChangeEvent); } }
	public int MonsterKill { get { return monsterKill; } set { save(ref monsterKill, value, "MonsterKill", OnMonsterKillChangeEvent); } }
	public int ReviveCount { get { return reviveCount; } set { save(ref reviveCount, value, "ReviveCount", OnReviveCountChangeEvent); } }

	// 一局结束：刷新各项最高记录
	public void Update(StatisticsInfoBase _info)
	{
		if (_info.Gold > Gold) Gold = _info.Gold;
		if (_info.Gem > Gem) Gem = _info.Gem;
		if (_info.Score > Score) Score = _info.Score;
		// Length is truncated to int before the comparison. For example, 120.9 becomes 120 and
		// beats only a record below 120.
		if ((int)_info.Length > Length) Length = (int)_info.Length;
		if (_info.MonsterKill > MonsterKill) MonsterKill = _info.MonsterKill;
		if (_info.ReviveCount > ReviveCount) ReviveCount = _info.ReviveCount;
	}

	private static void save(ref int _field, int _value, string _name, Action<int> _event)
	{
		// There is no equality check, so every set writes storage and notifies listeners, even
		// when the value is unchanged.
		_field = _value;
		LocalInfoLogic.m_pIns.SetInt("Single_" + _name, _value);
		if (_event != null)
			_event(_value);
	}
}
