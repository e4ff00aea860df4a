/*
 * Serves reward-box data from CSV tables and rolls concrete box contents. Each table is read
 * through CSVTools the first time its property is used and is then cached in a private field for
 * the life of the singleton. Level boxes, daily sign-in boxes and timed pay boxes follow the same
 * path: find a box row, gather its RewardUnit rows by matching Index, then either roll counts with
 * RndBoxContent or format display ranges. Level IDs are turned into chapters through LevelConfig,
 * and the daily box row is chosen by chapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BoxContentManager
{ 
    /// <summary>
    /// Both accessors return the same Singleton&lt;BoxContentManager&gt; instance.
    /// </summary>
    public static BoxContentManager Instance { get { return Singleton<BoxContentManager>.Instance; } }
    public static BoxContentManager m_pIns { get { return Singleton<BoxContentManager>.Instance; } }
    /// <summary>
    /// Private, so other code reaches the manager through the two static accessors.
    /// </summary>
    private BoxContentManager(){}

    #region 关卡奖励箱子CSV
    /// <summary>
    /// Null until the property below first loads the table; nothing reloads it afterwards. The same
    /// lazy cache pattern is used for every table in this class.
    /// </summary>
    private IList<RewardUnit> _levelRewardLst;
    private IList<RewardUnit> levelRewardLst
    {
        get
        {
            if(_levelRewardLst == null)
            {
                _levelRewardLst = CSVTools.LoadAndAnalyse<RewardUnit>("CSV/LevelRewards_RewardUnit");
            }
            return _levelRewardLst;
        }
    }
    private IList<LevelRewards> _levelRewardsBoxLst;
    private IList<LevelRewards> levelRewardsBoxLst
    {
        get
        {
            if(_levelRewardsBoxLst == null)
            {
                _levelRewardsBoxLst = CSVTools.LoadAndAnalyse<LevelRewards>("CSV/LevelRewards");
            }
            return _levelRewardsBoxLst;
        }     
    }
    #endregion
 
    #region 上线签到宝箱CSV
    private IList<RewardUnit> _dailyRewardLst;
    private IList<RewardUnit> dailyRewardLst
    {
        get
        {
            if (_dailyRewardLst == null)
            {
                _dailyRewardLst = CSVTools.LoadAndAnalyse<RewardUnit>("CSV/DailyBox_RewardUnit");
            }
            return _dailyRewardLst;
        }
    }
    private IList<DailyBox> _dailyBoxLst;
    private IList<DailyBox> dailyBoxLst
    {
        get
        {
            if (_dailyBoxLst == null)
            {
                _dailyBoxLst = CSVTools.LoadAndAnalyse<DailyBox>("CSV/DailyBox");
            }
            return _dailyBoxLst;
        }
    }
    private IList<LevelConfig> _levelConfigLst;
    private IList<LevelConfig> levelConfigLst
    {
        get
        {
            if (_levelConfigLst == null)
            {
                _levelConfigLst = CSVTools.LoadAndAnalyse<LevelConfig>("CSV/LevelConfig");
            }
            return _levelConfigLst;
        }
    }
    private IList<GoalConfig> _levelGoalConfigLst;
    private IList<GoalConfig> levelGoalConfigLst
    {
        get
        {
            if (_levelGoalConfigLst == null)
            {
                _levelGoalConfigLst = CSVTools.LoadAndAnalyse<GoalConfig>("CSV/GoalConfig");
            }
            return _levelGoalConfigLst;
        }
    }
    
    /// <summary>
    /// Scans from the end, so when several rows share a goal type the last one wins; an unknown
    /// type throws instead of returning null.
    /// </summary>
    public GoalConfig GetLevelGoalConfig(LEVEL_GOAL_TYPE _goalType)
    {
        for(int i= levelGoalConfigLst.Count - 1;i >= 0;i --)
        {
            if (levelGoalConfigLst[i].GoalType == _goalType)
            {
                return levelGoalConfigLst[i];
            }
        }
        throw new Exception("No Goal Type:\t" + _goalType);
    }
    #endregion

    #region 关卡箱子处理
    /// <summary>
    /// Scans from the end and returns the last row matching level, star count and first-pass flag,
    /// or null when none matches.
    /// </summary>
    public LevelRewards GetLevelIndex(int _levelID,int _star,int _firstPass)
    {
        for (int i = levelRewardsBoxLst.Count - 1; i >= 0;i --)
        {
            if (levelRewardsBoxLst[i].LevelID == _levelID && levelRewardsBoxLst[i].Star == _star && levelRewardsBoxLst[i].FirstPass == _firstPass)
            {
                return levelRewardsBoxLst[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Collects matching rows in table order and returns as soon as three are gathered; if fewer
    /// than three match, the result is null rather than a short list. Example: only two rows for
    /// level 5 with firstPass 1 gives null.
    /// </summary>
    public List<LevelRewards> GetLevelIndex(int _levelID, int firstPass)
    { 
        List<LevelRewards> _list = new List<LevelRewards>();
        for (int i = 0; i < levelRewardsBoxLst.Count; i++)
        {
            if (levelRewardsBoxLst[i].LevelID == _levelID && levelRewardsBoxLst[i].FirstPass == firstPass)
            {
                _list.Add(levelRewardsBoxLst[i]);
            }
            if (_list.Count >= 3){return _list;}
        }
        return null;
    }
    /// <summary>
    /// A reward unit belongs to a box when its Index equals the box's Index; table order is kept,
    /// and an empty list means the box has no rewards.
    /// </summary>
    public IList<RewardUnit> GetLevelRewardLst(LevelRewards _levelRewards)
    {
        IList<RewardUnit> _rewardsLst = new List<RewardUnit>();
        for (int i = 0; i < levelRewardLst.Count; i++)
        {
            if (levelRewardLst[i].Index == _levelRewards.Index)
            {
                _rewardsLst.Add(levelRewardLst[i]);
            }
        }
        return _rewardsLst;
    }
    /// <summary>
    /// Same lookup as the three-argument GetLevelIndex.
    /// </summary>
    public LevelRewards GetLevelBox(int _levelID, int _star, int _firstPass)
    { 
        return GetLevelIndex(_levelID, _star, _firstPass);
    }
    public IDictionary<ChipType, int> RndLevelBoxContent(LevelRewards _levelRewards)
    {
        IList<RewardUnit> _rewardsLst = GetLevelRewardLst(_levelRewards);
        return RndBoxContent(_rewardsLst);
    }
    /// <summary>
    /// Builds display text per reward type: a non-positive Min1 shows as 0, and equal ends collapse
    /// to one number. Example: Min1 2 and Max1 5 give "2~5"; Min1 -1 and Max1 0 give "0". A later
    /// row with an already seen RewardID1 is ignored.
    /// </summary>
    public IDictionary<ChipType, string> GetLevelBoxContentRange(LevelRewards _levelRewards)
    {
        IList<RewardUnit> _rewardsLst = GetLevelRewardLst(_levelRewards);
        IDictionary<ChipType, string> _rewardsMap = new Dictionary<ChipType, string>();
        for (int i = 0; i < _rewardsLst.Count; i++)
        {
            int _range = 0;
            if (_rewardsLst[i].Min1 > 0) _range = _rewardsLst[i].Min1;
            if (!_rewardsMap.ContainsKey(_rewardsLst[i].RewardID1))
                _rewardsMap.Add(_rewardsLst[i].RewardID1, (_range != _rewardsLst[i].Max1) ? (_range + "~" + _rewardsLst[i].Max1) : _range.ToString()); 
        }
        return _rewardsMap; 
    }
    /// <summary>
    /// Returns the last LevelConfig row with this ID, or null; callers here read ChapterID straight
    /// off the result, so an unknown level ID ends in a NullReferenceException there.
    /// </summary>
    public LevelConfig GetLevelInfo(int _levelID)
    {
        for (int i = levelConfigLst.Count - 1; i >= 0; i--)
        {
            if (levelConfigLst[i].LevelID == _levelID)
            {
                return levelConfigLst[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Row count of the LevelConfig table, not the highest level ID.
    /// </summary>
    public int LevelCount
    {
        get { return levelConfigLst.Count; }
    }
    #endregion

    #region 上线签到宝箱处理
    public IList<RewardUnit> GetDailyRewardLst(DailyBox _dailyBox)
    {
        IList<RewardUnit> _rewardsLst = new List<RewardUnit>();
        for (int i = 0; i < dailyRewardLst.Count; i++)
        {
            if (dailyRewardLst[i].Index == _dailyBox.Index)
            {
                _rewardsLst.Add(dailyRewardLst[i]);
            }
        }
        return _rewardsLst;
    }
    /// <summary>
    /// Level 0 is treated as level 1 so a player with no progress still maps to a chapter. The last
    /// row matching that chapter and the box type is returned, and a missing row throws.
    /// </summary>
    public DailyBox GetDailyBox(int _levelID,BOX_TYPE _boxType)
    {
        if (_levelID == 0) _levelID = 1;
        int _chapterId = GetLevelInfo(_levelID).ChapterID;
        for (int i = dailyBoxLst.Count - 1; i >= 0; i--)
        { 
            if (dailyBoxLst[i].ChapterID == _chapterId && dailyBoxLst[i].BoxType == _boxType)
            {
                return dailyBoxLst[i];
            }
        } 
        throw new Exception("No DailyBox for Level Id:\t" + _levelID);
    }
    
    public IDictionary<ChipType, int> RndDailyBoxContent(DailyBox _dailyBox)
    {
        IList<RewardUnit> _rewardsLst = GetDailyRewardLst(_dailyBox);
        return RndBoxContent(_rewardsLst);
    }
    #endregion

    #region 限时宝箱
    private IList<RewardUnit> _payBoxRewardLst;
    private IList<RewardUnit> payBoxRewardLst
    {
        get
        {
            if (_payBoxRewardLst == null)
            {
                _payBoxRewardLst = CSVTools.LoadAndAnalyse<RewardUnit>("CSV/PayBoxRewards_RewardUnit");
            }
            return _payBoxRewardLst;
        }
    }
    private IList<PayBoxRewards> _payBoxRewardsBoxLst;
    private IList<PayBoxRewards> payBoxRewardsBoxLst
    {
        get
        {
            if (_payBoxRewardsBoxLst == null)
            {
                _payBoxRewardsBoxLst = CSVTools.LoadAndAnalyse<PayBoxRewards>("CSV/PayBoxRewards");
            }
            return _payBoxRewardsBoxLst;
        }
    }
    private IList<PayBox> _payBoxLst;
    private IList<PayBox> payBoxLst
    {
        get
        {
            if (_payBoxLst == null)
            {
                _payBoxLst = CSVTools.LoadAndAnalyse<PayBox>("CSV/PayBox");
            }
            return _payBoxLst;
        }
    }
    /// <summary>
    /// Forward scan, so the first PayBox row with this box type wins; none throws.
    /// </summary>
    public PayBox GetPayBoxInfo(BOX_TYPE _boxType)
    {
        for (int i = 0; i < payBoxLst.Count; i++)
        {
            if (payBoxLst[i].BoxTypeID == _boxType)
            {
                return payBoxLst[i];
            }
        }
        throw new Exception("No PayBox Info for BOX_TYPE:\t" + _boxType);
    }
    public IList<PayBoxRewards> GetPayBoxLst(BOX_TYPE _boxType, int _levelProgress)
    {
        int _chapterId = GetLevelInfo(_levelProgress).ChapterID;
        IList<PayBoxRewards> _list = new List<PayBoxRewards>();
        for (int i = 0; i < payBoxRewardsBoxLst.Count; i++)
        { 
            if (payBoxRewardsBoxLst[i].BoxType == _boxType)
            { 
                _list.Add(payBoxRewardsBoxLst[i]);
            }
        }
        return _list;
    }
    /// <summary>
    /// Weighted pick by BoxPro: a roll from 1 to the weight total is walked down the list,
    /// subtracting each weight until it fits. Example: weights 30 and 70 with a roll of 45; 45
    /// exceeds 30, leaving 15, which fits the second row.
    /// </summary>
    public PayBoxRewards GetOnePayBox(BOX_TYPE _boxType, int _levelProgress)
    {
        if (_levelProgress == 0) _levelProgress = 1;
        int _chapterId = GetLevelInfo(_levelProgress).ChapterID;        
        IList<PayBoxRewards> _list = GetPayBoxLst(_boxType, _chapterId);
        int _total = 0;
        int i = 0;
        for (i = 0; i < _list.Count; i++)
        {
            _total += _list[i].BoxPro;
        }
        // The int overload of Random.Range excludes its upper bound, hence the +1.
        int _random = UnityEngine.Random.Range(1, _total + 1);
        for (i = 0; i < _list.Count; i++)
        {
            if (_random <= _list[i].BoxPro)
            {
                return _list[i];
            }
            _random -= _list[i].BoxPro;
        }
        // Reached only when the roll outruns every weight; with no rows, i is 0 and the index -1
        // throws.
        return _list[i - 1];
    }
    public IList<RewardUnit> GetPayBoxRewards(PayBoxRewards _payBoxRewards)
    {
        IList<RewardUnit> _rewardsLst = new List<RewardUnit>();
        for (int i = 0; i < payBoxRewardLst.Count; i++)
        {
            if (payBoxRewardLst[i].Index == _payBoxRewards.Index)
            {
                _rewardsLst.Add(payBoxRewardLst[i]);
            }
        }
        return _rewardsLst;
    }
    public IList<RewardUnit> GetPayBoxRewards(BOX_TYPE _boxType, int _levelProgress)
    {
        int _chapterId = GetLevelInfo(_levelProgress).ChapterID;
        PayBoxRewards _payBox = GetOnePayBox(_boxType, _chapterId);
        IList<RewardUnit> _rewardsLst = new List<RewardUnit>();
        for (int i = 0; i < payBoxRewardLst.Count; i++)
        {
            if (payBoxRewardLst[i].Index == _payBox.Index)
            {
                _rewardsLst.Add(payBoxRewardLst[i]);
            }
        }
        return _rewardsLst;
    }
    /// <summary>
    /// Same range formatting as GetLevelBoxContentRange, but without the duplicate check, so a
    /// repeated RewardID1 makes Dictionary.Add throw.
    /// </summary>
    public IDictionary<ChipType, string> GetPayBoxContentRange(PayBoxRewards _payBoxRewards)
    {
        IList<RewardUnit> _rewardsLst = GetPayBoxRewards(_payBoxRewards);
        IDictionary<ChipType, string> _rewardsMap = new Dictionary<ChipType, string>();
        for (int i = 0; i < _rewardsLst.Count; i++)
        {
            int _range = 0;
            if (_rewardsLst[i].Min1 > 0) _range = _rewardsLst[i].Min1;
            _rewardsMap.Add(_rewardsLst[i].RewardID1, _range != _rewardsLst[i].Max1 ?
                        _range + "~" + _rewardsLst[i].Max1
                        : _range.ToString());
        }
        return _rewardsMap;
    }
    /// <summary>
    /// Level 0 maps to level 1 before the chapter lookup, as in GetOnePayBox.
    /// </summary>
    public IDictionary<ChipType, int> RndPayBoxContent(BOX_TYPE _boxType, int _levelProgress)
    {
        if (_levelProgress == 0) _levelProgress = 1;
        int _chapterId = GetLevelInfo(_levelProgress).ChapterID;
        IList<RewardUnit> _rewardsLst =  GetPayBoxRewards(_boxType, _chapterId);
        return RndBoxContent(_rewardsLst);
    }
    public IDictionary<ChipType, int> RndPayBoxContent(PayBoxRewards _payBoxRewards)
    {
        IList<RewardUnit> _rewardsLst = GetPayBoxRewards(_payBoxRewards);
        return RndBoxContent(_rewardsLst);
    }
    #endregion


    /// <summary>
    /// Rolls a count for each reward unit; units that roll nothing are left out, so the map may be
    /// empty. Rewards for which IsCloth is true take a separate path only while the current VIP
    /// info has a positive ClothDeltaPro.
    /// </summary>
    public IDictionary<ChipType, int> RndBoxContent(IList<RewardUnit> _rewardsLst)
    {
        IDictionary<ChipType, int> _rewardsMap = new Dictionary<ChipType, int>();
        for (int i = 0; i < _rewardsLst.Count; i++)
        {
            if (_rewardsLst[i].RewardID1.IsCloth() && Singleton<VipRunningData>.Instance.GetVipInfo().ClothDeltaPro > 0)
            {
                // A Max1 of 0 or less means this unit never yields anything.
                if (_rewardsLst[i].Max1 > 0)
                {
                    // With a positive Min1 the count is uniform over Min1..Max1 inclusive.
                    // Otherwise the unit drops 1..Max1 only when a float roll from 0 to 100 falls
                    // below Max1/(Max1-Min1) plus ClothDeltaPro/100.
                    if (_rewardsLst[i].Min1 > 0)
                        _rewardsMap.Add(_rewardsLst[i].RewardID1, UnityEngine.Random.Range(_rewardsLst[i].Min1, _rewardsLst[i].Max1 + 1));
                    else if (UnityEngine.Random.Range(0, 100f) < (_rewardsLst[i].Max1 * 1f
                                / (_rewardsLst[i].Max1 - _rewardsLst[i].Min1)
                                + (Singleton<VipRunningData>.Instance.GetVipInfo().ClothDeltaPro / 100f)))
                        _rewardsMap.Add(_rewardsLst[i].RewardID1, UnityEngine.Random.Range(1, _rewardsLst[i].Max1 + 1));
                }
            }
            else
            {
                if (_rewardsLst[i].Max1 > 0)
                {
                    if (_rewardsLst[i].Min1 > 0)
                    {
                        // A repeated reward type keeps the first rolled count.
                        if (!_rewardsMap.ContainsKey(_rewardsLst[i].RewardID1))
                        _rewardsMap.Add(_rewardsLst[i].RewardID1, UnityEngine.Random.Range(_rewardsLst[i].Min1, _rewardsLst[i].Max1 + 1));
                    }
                    else
                    {
                        // The upper bound is exclusive here and negative rolls drop the unit, so a
                        // negative Min1 sets the miss chance. Example: Min1 -2 and Max1 3 roll
                        // -2..2; -2 and -1 give nothing, while 0..2 become 1..3, a 3 in 5 chance
                        // of a drop.
                        int _counts = UnityEngine.Random.Range(_rewardsLst[i].Min1, _rewardsLst[i].Max1);
                        if (_counts >= 0)
                            _rewardsMap.Add(_rewardsLst[i].RewardID1, _counts + 1);
                    }
                }
            }
        }
        return _rewardsMap;
    }
}
