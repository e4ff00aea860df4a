/*
 * Adds hit points, a hit point cap and a lottery coin count to the run statistics. HP is clamped
 * between 0 and MaxHP, and MaxHP is held at 1 or more. Each raises its event only on a real
 * change.
 */
using System;
using UnityEngine;

// 主角本局统计：在基础统计上加血量、血量上限与抽奖币
public class CurStatistics : StatisticsInfoBase
{
	public event Action<int> OnHPChangeEvent;
	public event Action<int> OnMaxHPChangeEvent;

	private int hp, maxHP;

	public int LotteryCoinCount { get; set; }

	public CurStatistics(int _gold, int _gem, int _score, int _monsterKill, float _length, int _reviveCount, int _hp, int _maxHP, int _lotteryCoinCount)
		: base(_gold, _gem, _score, _monsterKill, _length, _reviveCount)
	{
		hp = _hp;
		maxHP = _maxHP;
		LotteryCoinCount = _lotteryCoinCount;
	}

	public int HP { get { return hp; } private set { Change(ref hp, Mathf.Clamp(value, 0, maxHP), OnHPChangeEvent); } }
	public int MaxHP { get { return maxHP; } private set { Change(ref maxHP, value < 1 ? 1 : value, OnMaxHPChangeEvent); } }

	// 角色属性决定的血量：上限与当前血量都设为它
	public void SetHP(int _hp)
	{
		// MaxHP is set first, so the new HP is clamped by the new cap and not the old one.
		MaxHP = _hp;
		HP = _hp;
	}

	// 增加血量上限（道具、技能），当前血量同加
	public void SetMaxHP(int _delta)
	{
		MaxHP += _delta;
		HP += _delta;
	}

	public bool IsMaxHP()
	{
		return hp >= maxHP;
	}

	public override int GetHP()
	{
		return hp;
	}

	public override bool ComputeHP(int _delta)
	{
		HP += _delta;
		return hp > 0;
	}

	// 加减后是否还活着（不改变血量）
	public bool JudgeHP(int _delta)
	{
		return hp + _delta > 0;
	}

	public void Reset(int _maxHP, bool _isRevive)
	{
		Reset(_maxHP, 1, _isRevive);
	}

	// 复活时只恢复血量（上限的 _rate 倍），否则整局统计清零
	public void Reset(int _maxHP, int _rate, bool _isRevive)
	{
		if (!_isRevive)
		{
			ResetRecord();
			LotteryCoinCount = 0;
		}
		MaxHP = _maxHP;
		// HP is clamped to the cap, so any _rate above 1 still gives exactly full HP, and a rate
		// of 0 gives 0.
		HP = _maxHP * _rate;
	}
}
