/*
 * Keeps all-time totals. Every setter stores the value, writes it to local storage under a key
 * built from its name and raises its event. Add sums one run into six of the totals; GamePlayCount
 * is not touched there and changes only through its own setter.
 */
using System;

// 历史累计统计，每项存档为 "Total_<属性名>"（GameRunningData 读回）
public class TotalStatistics
{
	public event Action<int> OnGoldChangeEvent;
	public event Action<int> OnGemChangeEvent;
	public event Action<int> OnScoreChangeEvent;
	public event Action<int> OnLengthChangeEvent;
	public event Action<int> OnMonsterKillChangeEvent;
	public event Action<int> OnReviveCountChangeEvent;
	public event Action<int> OnGamePlayCountChangeEvent;

	private int gold, gem, score, length, monsterKill, reviveCount, gamePlayCount;

	/// <summary>
	/// Fields are set directly, so restoring saved totals writes no storage and raises no events.
	/// </summary>
	public TotalStatistics(int _gold, int _gem, int _score, int _length, int _monsterKill, int _reviveCount, int _gamePlayCount)
	{
		gold = _gold;
		gem = _gem;
		score = _score;
		length = _length;
		monsterKill = _monsterKill;
		reviveCount = _reviveCount;
		gamePlayCount = _gamePlayCount;
	}

	public int Gold { get { return gold; } set { save(ref gold, value, "Gold", OnGoldChangeEvent); } }
	public int Gem { get { return gem; } set { save(ref gem, value, "Gem", OnGemChangeEvent); } }
	public int Score { get { return score; } set { save(ref score, value, "Score", OnScoreChangeEvent); } }
	public int Length { get { return length; } set { save(ref length, value, "Length", OnLengthChangeEvent); } }
	public int MonsterKill { get { return monsterKill; } set { save(ref monsterKill, value, "MonsterKill", OnMonsterKillChangeEvent); } }
	public int ReviveCount { get { return reviveCount; } set { save(ref reviveCount, value, "ReviveCount", OnReviveCountChangeEvent); } }
	public int GamePlayCount { get { return gamePlayCount; } set { save(ref gamePlayCount, value, "GamePlayCount", OnGamePlayCountChangeEvent); } }

	// 把一局的统计累加进来
	public void Add(StatisticsInfoBase _info)
	{
		// Each += goes through the setter, so one Add makes six storage writes and raises six
		// events, even for zero amounts.
		Gold += _info.Gold;
		Gem += _info.Gem;
		Score += _info.Score;
		// The run's Length is truncated before it is added, so each run's fractional part is
		// dropped rather than accumulated.
		Length += (int)_info.Length;
		MonsterKill += _info.MonsterKill;
		ReviveCount += _info.ReviveCount;
	}

	private static void save(ref int _field, int _value, string _name, Action<int> _event)
	{
		_field = _value;
		LocalInfoLogic.m_pIns.SetInt("Total_" + _name, _value);
		if (_event != null)
			_event(_value);
	}
}
