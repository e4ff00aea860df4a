/*
 * Builds the reward contents of an achievement box from the lazily loaded CSV/AchBoxReward rows,
 * keyed by chip type.
 */
using System.Collections.Generic;

public class AchievementBoxInfo
{
	private IList<AchBoxReward> _achievementBoxInfoLst = null;

	private AchievementBoxInfo ()
	{}

	/// <summary>
	/// The table is loaded on first read and cached, so every later lookup reuses the same list.
	/// </summary>
	private IList<AchBoxReward> achievementBoxInfoLst {
		get {
			if (_achievementBoxInfoLst == null) {
				_achievementBoxInfoLst = CSVTools.LoadAndAnalyse<AchBoxReward> ("CSV/AchBoxReward");		//加载成就宝箱信息
			}
			return _achievementBoxInfoLst;
		}
	}

	public IDictionary<ChipType,int> GetAchievementBoxContent(int _index)
	{
		IDictionary<ChipType,int> _retCurrencyDetail = new Dictionary<ChipType, int>();
		AchBoxReward _getRewardCfg = null;
		// The index must match a row. If several rows share the index, the last match is used,
		// because the loop never stops early.
		for(int i = 0; i < achievementBoxInfoLst.Count;i++)
		{
			if(achievementBoxInfoLst[i].AchBoxIndex == _index)
			{
				_getRewardCfg = achievementBoxInfoLst[i];
			}
		}
		
		
		// Slots set to None are skipped. Two slots with the same chip type would make Add throw.
		if (_getRewardCfg.RewardID1 != ChipType.None) {
			_retCurrencyDetail.Add (_getRewardCfg.RewardID1, _getRewardCfg.RewardCount1);
		}
		if (_getRewardCfg.RewardID2 != ChipType.None) {
			_retCurrencyDetail.Add (_getRewardCfg.RewardID2, _getRewardCfg.RewardCount2);
		}
		if (_getRewardCfg.RewardID3 != ChipType.None) {
			_retCurrencyDetail.Add (_getRewardCfg.RewardID3, _getRewardCfg.RewardCount3);
		}
		if (_getRewardCfg.RewardID4 != ChipType.None) {
			_retCurrencyDetail.Add (_getRewardCfg.RewardID4, _getRewardCfg.RewardCount4);
		}
		return _retCurrencyDetail;
	}
	
}
