/*
 * Looks up a bear box reward by index in the lazily cached CSV/BearBoxConfig rows and returns it
 * as a gem or gold currency pair.
 */
using System.Collections.Generic;

public class BearBoxConfigInfo
{
	private IList<BearBoxConfig>  _bearBoxInfoLst = null;

	private BearBoxConfigInfo ()
	{}

	private IList<BearBoxConfig> bearBoxInfoLst {
		get {
			if (_bearBoxInfoLst == null) {
				_bearBoxInfoLst = CSVTools.LoadAndAnalyse<BearBoxConfig> ("CSV/BearBoxConfig");		//加载熊猫宝箱配置信息
			}
			return _bearBoxInfoLst;
		}
	}

	public CurrencyTypeValuePair GetBearBoxContent(int _index)
	{
		BearBoxConfig _getRewardCfg = null; 
		for(int i = 0; i < bearBoxInfoLst.Count;i++)
		{
			if(bearBoxInfoLst[i].BearBoxIndex == _index)
			{
				_getRewardCfg = bearBoxInfoLst[i];
			}
		}
		CurrencyTypeValuePair _retRewardCfg;
		// Only Gem maps to GEM. Every other chip type, None included, becomes GOLD with the same
		// count.
		if(_getRewardCfg.RewardID == ChipType.Gem)
		{
			_retRewardCfg =  new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, _getRewardCfg.RewardCount);
		}
		else
		{
			_retRewardCfg =  new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD,_getRewardCfg.RewardCount);
		}
		return _retRewardCfg;
	}
}
