/*
 * Keeps a LevelRunningInfo for each level from 1 to LevelProgress, keyed by level id, with the
 * progress saved under "LevelProgress". When OpenAllLevel is on, the map is filled with synthetic
 * passed records up to LevelCount - 1 and storage is not read. LocalLevelStars totals full stars
 * for the achievement system and is updated as levels are passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelRunningInfoManager
{
    /// <summary>
    /// Exposes the shared Singleton instance; the constructor is private.
    /// </summary>
    public static LevelRunningInfoManager Instance { get { return Singleton<LevelRunningInfoManager>.Instance; } }
    public IDictionary<int, LevelRunningInfo> LevelInfoMap;

    // 当前关卡进度  不能直接赋值，要用property以跳出local info的缓存
    private Int levelProgress = (Int)1;

    private LevelRunningInfoManager()
    {
        LevelInfoMap = new Dictionary<int, LevelRunningInfo>();
        if (GameUIController.m_pIns.OpenAllLevel)
        {
            // In this branch the field is assigned directly, so nothing is saved and
            // LocalLevelStars stays 0.
            levelProgress = (Int)(Singleton<BoxContentManager>.Instance.LevelCount - 1);
            for (int _i = 1; _i <= (int)levelProgress; _i++)
            {
                LevelInfoMap.Add(_i, new LevelRunningInfo(_i, true));
            }
        }
        else
        {
            levelProgress = (Int)LocalInfoLogic.m_pIns.GetInt("LevelProgress");
            for (int _i = 1; _i <= (int)levelProgress; _i++)
            {
                LevelRunningInfo _tempInfo = new LevelRunningInfo(_i);
                LevelInfoMap.Add(_i, _tempInfo);
                // Sums the star count of each loaded level into the achievement total.
                LocalLevelStars += ExchangeType(_tempInfo.LevelStar);
            }
        }
    }

    // 将对应的枚举转换为对应的满星个数 星星组合类型 转化为否几颗星满的个数
    public static int ExchangeType(STAR_TYPE _type)
    {
        int _return = 0;
        for (int _i = 0; _i < 3; _i++)
        {
            STAR_TYPE _tempType = (STAR_TYPE)(1 << _i);
            if ((_tempType & _type) == _tempType)
            {
                _return++;
            }
        }
        return _return;
    }

    // LevelProgress
    public Int LevelProgress
    {
        get { return levelProgress; }
        private set
        {
            levelProgress = value;
            LocalInfoLogic.m_pIns.SetInt("LevelProgress", (int)levelProgress);
        }
    }

    // LocalLevelStars 提供成就系统使用
    public int LocalLevelStars
    {
        get; set;
    }

    /// <summary>
    /// A new id adds a record loaded from storage, moves LevelProgress to that id (saved) and
    /// reports the level achievement. The result is then merged into the stored record, and only a
    /// rise in star count is added to LocalLevelStars: for example, going from 1 to 3 stars adds 2.
    /// </summary>
    public LevelRunningInfo PassLevel(LevelRunningInfo _levelInfo)
    {
        if (!LevelInfoMap.ContainsKey(_levelInfo.LevelId))
        {
            LevelInfoMap.Add(_levelInfo.LevelId, new LevelRunningInfo(_levelInfo.LevelId));
            LevelProgress = (Int)_levelInfo.LevelId;

            Singleton<AchieveCollectManager>.Instance.UpdateLevelItem(AchieveType.Achieve_Cross_Level, _levelInfo.LevelId);//成就进度
        }

        int _previousVal = -1;
        // 提供成就系统使用
        _previousVal = ExchangeType(LevelInfoMap[_levelInfo.LevelId].LevelStar);

        // The merge goes into the record held in the map, which is also the one returned, not the
        // argument.
        LevelInfoMap[_levelInfo.LevelId].PassLevel(_levelInfo);
        if (_previousVal != -1 && _previousVal < ExchangeType(LevelInfoMap[_levelInfo.LevelId].LevelStar))
        {
            LocalLevelStars += ExchangeType(LevelInfoMap[_levelInfo.LevelId].LevelStar) - _previousVal;
        }
        Singleton<AchieveCollectManager>.Instance.UpdateLevelItem(AchieveType.Achieve_All_Level_Star, LocalLevelStars);//成就进度

        return LevelInfoMap[_levelInfo.LevelId];
    }

    public LevelRunningInfo FailLevel(LevelRunningInfo _levelInfo)
    {
        if (!LevelInfoMap.ContainsKey(_levelInfo.LevelId))
        {
            // For an unknown id the caller's object itself is stored, and the FailLevel call below
            // then overwrites its fields with saved values.
            LevelInfoMap.Add(_levelInfo.LevelId, _levelInfo);
            LevelProgress = (Int)_levelInfo.LevelId;
        }

        LevelInfoMap[_levelInfo.LevelId].FailLevel();
        return LevelInfoMap[_levelInfo.LevelId];
    }

    /// <summary>
    /// Removes the records above the new progress and deletes their keys: for example, progress 5
    /// set to 3 drops ids 4 and 5. Each id in that range must be in the map. A higher value removes
    /// nothing.
    /// </summary>
    public void SetLevelProgress(int _levelProgress)
    {
        for(int _i = _levelProgress + 1; _i <= (int)LevelProgress; _i++)
        {
            LevelInfoMap[_i].DeleteData();
            LevelInfoMap.Remove(_i);
        }
        LevelProgress = (Int)_levelProgress;
    }
}
