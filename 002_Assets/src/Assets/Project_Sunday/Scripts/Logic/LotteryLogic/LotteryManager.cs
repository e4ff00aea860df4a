/*
 * A MonoBehaviour singleton that lazily creates the config, the persisted running data and the
 * buff holder, then builds lottery operations on them. It checks upgrades against the level cap
 * and the player's currency, adds and spends draws, rolls items from the current level's
 * probability table, and applies rewards through a map of actions keyed by item type.
 * LotteryItemAll spends every stored draw, applies the rewards and tallies the results.
 * GetScoreAddValue and GetCoinAddValue return only the bonus that the running buffs add.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;

/// <summary>
/// 抽奖管理类
/// </summary>
public class LotteryManager : MonoBehaviour
{
	public static LotteryManager m_pIns = null;

	private LotteryConfig lConfig;
	private LotteryRunningData lRunningData;

	/// <summary>
	/// 抽奖随机增益
	/// </summary>
	private LotteryBuff lBuff;

	public LotteryManager()
	{
	}

	void Awake()
	{
		// m_pIns stays null until Unity calls Awake on this component.
		m_pIns = this;
	}

	public LotteryConfig LConfig
	{
		get
		{
			if(lConfig == null)
			{
				lConfig = new LotteryConfig();
			}
			return lConfig;
		}
		private set
		{
			lConfig = value;
		}
	}

	public LotteryRunningData LRunningData
	{
		get
		{
			if(lRunningData == null)
			{
				lRunningData = new LotteryRunningData();
			}
			return lRunningData;
		}
		private set
		{
			lRunningData = value;
		}
	}

	public LotteryBuff LBuff
	{
		get
		{
			if(lBuff == null)
			{
				lBuff = new LotteryBuff();
			}
			return lBuff;
		}
		private set
		{
			lBuff = value;
		}
	}

	/// <summary>
	/// 抽奖是否超过上限
	/// </summary>
	public bool IsMaxCount(int _deltaCount = 1)
	{
		// For example, with 98 draws stored and MaxCount 99, adding 1 gives 99 > 99, which is
		// false, so the draw is allowed.
		return LRunningData.LotteryCount + _deltaCount > LConfig.MaxCount;
	}

	public bool IsMaxLevel(int _deltaLevel = 1)
	{
		return LRunningData.LotteryLevel + _deltaLevel > LConfig.MaxLevel;
	}

	public bool IsCurrencyEnough(CurrencyTypeValuePair[] _cnArr)
	{
		return GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_cnArr);
	}

	public void UseCurrency(CurrencyTypeValuePair[] _cnArr)
	{
		GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_cnArr);
	}

	/// <summary>
	/// 提高抽奖等级
	/// </summary>
	public bool Upgrade()
	{
		if(IsMaxLevel())
		{
			MyDebug.LogError("Has Been Max Level!!");
			return false;
		}

		// The cost is looked up by the current level, so the entry for level N prices the step
		// from N to N+1.
		CurrencyTypeValuePair[] needCurrency = LConfig.LevelInfoMap[LRunningData.LotteryLevel].UCArr;
		if(!IsCurrencyEnough(needCurrency))
		{
			MyDebug.LogError("Currency Not Enough To Upgrade!!");
			return false;
		}
		// Currency is taken only after both checks pass, and before the level rises.
		UseCurrency(needCurrency);
		LRunningData.Upgrade();
		return true;
	}

	/// <summary>
	/// 增加抽奖次数
	/// </summary>
	/// <param name="_count">Count.</param>
	public bool Get(int _count = 1, bool _forceFlag = true)
	{
		// With _forceFlag true (the default), reaching the cap only logs an error and the draws
		// are added anyway; false refuses them.
		if(IsMaxCount(_count))
		{
			MyDebug.LogError("Has Been Max Count!!");
			if(_forceFlag)
			{
				LRunningData.Get(_count);
				return true;
			}
			return false;
		}
		LRunningData.Get(_count);
		return true;
	}

	public bool Use(int _count = 1)
	{
		if(LRunningData.LotteryCount < _count)
		{
			MyDebug.LogError("Lottery Count Not Enough!!");
			return false;
		}

		LRunningData.Use(_count);
		return true;
	}

	/// <summary>
	/// 抽1个道具
	/// </summary>
	public LotteryItemType Lottery1Item()
	{
		// Range(0, 1000) on ints returns 0 to 999, so the roll is 0.0 to 99.9 in steps of 0.1 and
		// is compared with the cumulative percentages.
		float pro = UnityEngine.Random.Range(0, 1000) * 0.1f;
		return LConfig.DoLottery(LRunningData.LotteryLevel, pro);
	}

	public LotteryItem GetLotteryItem(LotteryItemType _liType)
	{
		return LConfig.LIConfigMap.GetValueByKey(_liType, null);
	}

	/// <summary>
	/// Built on first use by init, which is called from AcceptSlotReward.
	/// </summary>
	private IDictionary<LotteryItemType, Action<float>> slotAwardMap;

	/// <summary>
	/// 各道具的职能
	/// </summary>
	private void init()
	{
		// Each action receives the level's effect value. CoinAdd and ScoreAdd divide it by 100, so
		// an EV of 50 becomes a rate of 0.5. Again adds (int)value draws. The IPShield entry
		// grants ItemType.IPJump.
		slotAwardMap = new Dictionary<LotteryItemType, Action<float>>
		{
			{LotteryItemType.Again,		obj => {LRunningData.Get((int)obj);}},			//再来一次
			{LotteryItemType.BigCoin,	obj => {GameRunningData.m_pIns.UpdateGold((int)obj);}},				//大量金币
			{LotteryItemType.CoinAdd,	obj => {LBuff.ActiveCoinBuffFlag(obj / 100);}},	//金币加成
			{LotteryItemType.Gem,		obj => {GameRunningData.m_pIns.UpdateGem((int)obj);}},				//宝石
			{LotteryItemType.IBDash,	obj => {ItemClassManager.m_pIns.GetItem(ItemType.IBDash, (int)obj, true);}},		//磁力冲刺（全局buff） 设计表
			{LotteryItemType.IBMoreHP,	obj => {ItemClassManager.m_pIns.GetItem(ItemType.IBMoreHP, (int)obj, true);}},		//额外1点生命值（全局buff）
			{LotteryItemType.IBPlane,	obj => {ItemClassManager.m_pIns.GetItem(ItemType.IBPlane, (int)obj, true);}},		//无敌飞机（全局buff）
			{LotteryItemType.IPDash,	obj => {ItemClassManager.m_pIns.GetItem(ItemType.IPDash, (int)obj, true);}},		//磁力冲刺（自身buff）
			{LotteryItemType.IPHealHP,	obj => {ItemClassManager.m_pIns.GetItem(ItemType.IPHealHP, (int)obj, true);}},		//回复1点生命值（自身buff）
			{LotteryItemType.IPShield,	obj => {ItemClassManager.m_pIns.GetItem(ItemType.IPJump, (int)obj, true);}},		//“弹跳盾”一次性复活（自身buff）
			{LotteryItemType.Revive,	obj => {StartCoroutine(revive(obj));}},			//立即复活
			{LotteryItemType.ScoreAdd,	obj => {LBuff.ActiveScoreBuffFlag(obj / 100);}},	//分数加成
			{LotteryItemType.SmallCoin,	obj => {GameRunningData.m_pIns.UpdateGold((int)obj);}},				//少量金币
		};
	}

	private IEnumerator revive(float _rate = 1)
	{
		// The revive waits 2.3 seconds, then closes the panels and revives with the effect value
		// as the rate.
		yield return new WaitForSeconds(2.3f);

		UILogic.m_pIns.ExPanel();
		MainPanelLogic.m_pIns.HidLotteryPanel(true);
		GameUIController.m_pIns.Revive(_rate, false);
	}

	/// <summary>
	/// 兑奖
	/// </summary>
	public void AcceptSlotReward(LotteryItemType _lotteryItem)
	{
		// Throws if the item is missing from the config or has no value for the current level;
		// this lookup happens before the map exists.
		float value = LConfig.LIConfigMap[_lotteryItem].LevelEVMap[LRunningData.LotteryLevel];
		if(slotAwardMap == null)
		{
			init();
		}
		// An item type with no action falls back to a no-op.
		slotAwardMap.GetValueByKey(_lotteryItem, obj => {}).Invoke(value); 
	}

	/// <summary>
	/// 获取加倍后的分数值
	/// </summary>
	public int GetScoreAddValue(int _score)
	{
		// For example, a score of 200 with a running rate of 0.5 returns 100; the fraction is
		// truncated and 0 is returned when no buff is running.
		if(LBuff.RunningScoreBuffFlag)
		{
			return (int)(_score * LBuff.RunningScoreBuff);
		}
		return 0;
	}

	/// <summary>
	/// 获取加倍后的金币值
	/// </summary>
	public int GetCoinAddValue(int _coin)
	{
		if (LBuff.RunningCoinBuffFlag)
		{
			return (int)(_coin * LBuff.RunningCoinBuff);
		}
		return 0;
	}

	/// <summary>
	/// 展开/收起抽奖结果
	/// </summary>
	public void ShowOrHideRewardList(bool _reset = false)
	{
		if(LotteryView.m_pIns != null)
		{
			LotteryView.m_pIns.ShowOrHideRewardList(_reset);
		}
	}

	/// <summary>
	/// 抽完当前积攒的抽奖次数并兑奖
	/// 道具类型-个数为键值对
	/// </summary>
	public IDictionary<LotteryItemType, int> LotteryItemAll()
	{
		IDictionary<LotteryItemType, int> map = new Dictionary<LotteryItemType, int>();
		// The loop ends when Use fails at zero draws, which also logs an error. Again refills the
		// count during the loop, so the loop keeps going.
		while(LRunningData.Use(1))
		{
			LotteryItemType itemType = Lottery1Item();
			//在排行榜模式下不能获得复活石
			if (Singleton<GameModeControl>.Instance.IsInRankMode() && itemType == LotteryItemType.Revive)
			{
				//不发放奖励 丢弃
				continue;
			}
			if(itemType == LotteryItemType.None)
			{
				continue;
			}
			// Revive is not applied here; outside rank mode it is only counted in the result.
			if(itemType != LotteryItemType.Revive)
			{
				AcceptSlotReward(itemType);
			}
			if(itemType == LotteryItemType.Again)
			{
				// Again is applied but not counted.
				continue;
			}
			if(map.ContainsKey(itemType))
			{
				++map[itemType];
			}
			else
			{
				map.Add(itemType, 1);
			}
		}
		return map;
	}

	/// <summary>
	/// Same loop, but it adds the counts into the caller's map, keeping any counts already in it.
	/// </summary>
	public void LotteryItemAll(IDictionary<LotteryItemType, int> _map)
	{
		while(LRunningData.Use(1))
		{
			LotteryItemType itemType = Lottery1Item();
			//在排行榜模式下不能获得复活石
			if (Singleton<GameModeControl>.Instance.IsInRankMode() && itemType == LotteryItemType.Revive)
			{
				//不发放奖励 丢弃
				continue;
			}
			if(itemType == LotteryItemType.None)
			{
				continue;
			}
			if(itemType != LotteryItemType.Revive)
			{
				AcceptSlotReward(itemType);
			}
			if(itemType == LotteryItemType.Again)
			{
				continue;
			}
			if(_map.ContainsKey(itemType))
			{
				++_map[itemType];
			}
			else
			{
				_map.Add(itemType, 1);
			}
		}
	}
}
