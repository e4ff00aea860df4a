/*
 * Hands out road IDs in sequence for the level being played, reading the level road table from
 * resources on first access. InitLevelInfo must run first: it records the level, resets both
 * cursors and picks a random series from that level's rows into GameRunningData.CurLevelSeries.
 * GetNextRoadId then finds the row for that level and series and returns ground or plane road IDs
 * in order, wrapping around.
 */
using System.Collections.Generic;

// 关卡模式的路块序列：进入关卡时选定一套路块(Series)，跑酷时按顺序给出下一个路块(地面/飞行各自一条序列，走完后循环)
public class LevelRoadConfigManager
{
    public static LevelRoadConfigManager Instance { get { return Singleton<LevelRoadConfigManager>.Instance; } }
    public static LevelRoadConfigManager m_pIns { get { return Singleton<LevelRoadConfigManager>.Instance; } }

    private LevelRoadConfigManager()
    {
    }

    private IList<LevelRoadConfig> _levelRoadConfigLst;
    private IList<LevelRoadConfig> levelRoadConfigLst
    {
        get
        {
            if (_levelRoadConfigLst == null)
            {
                _levelRoadConfigLst = CSVTools.LoadAndAnalyse<LevelRoadConfig>("CSV/LevelRoadConfig");
            }
            return _levelRoadConfigLst;
        }
    }

    public int CurLevelId { get; private set; }

    private int roadIndex;
    private int planeRoadIndex;

    public void InitLevelInfo(int _levelId)
    {
        CurLevelId = _levelId;
        roadIndex = 0;
        planeRoadIndex = 0;
        List<int> _seriesLst = new List<int>();
        for (int i = 0; i < levelRoadConfigLst.Count; i++)
        {
            if (levelRoadConfigLst[i].LevelID == _levelId) _seriesLst.Add(levelRoadConfigLst[i].Series);
        }
        // With no rows for the level, CurLevelSeries keeps whatever value it had before.
        if (_seriesLst.Count > 0)
        {
            GameRunningData.CurLevelSeries = _seriesLst[UnityEngine.Random.Range(0, _seriesLst.Count)];
        }
    }

    public LevelRoadConfig GetLevelRoadInfo(int _levelId, int _series)
    {
        LevelRoadConfig _first = null;
        for (int i = 0; i < levelRoadConfigLst.Count; i++)
        {
            if (levelRoadConfigLst[i].LevelID != _levelId) continue;
            if (levelRoadConfigLst[i].Series == _series) return levelRoadConfigLst[i];
            // Falls back to the level's first row when none has the requested series, and returns
            // null when the level has no rows at all.
            if (_first == null) _first = levelRoadConfigLst[i];
        }
        return _first;
    }

    public int GetNextRoadId(bool _plane)
    {
        LevelRoadConfig _info = GetLevelRoadInfo(CurLevelId, GameRunningData.CurLevelSeries);
        List<int> _ids = _plane ? _info.PlaneRoadIdLst : _info.RoadIdLst;
        int _index = _plane ? planeRoadIndex++ : roadIndex++;
        // Each cursor keeps growing and is reduced modulo the list length, so with ids [7, 8, 9]
        // the fourth call returns 7 again.
        return _ids[_index % _ids.Count];
    }
}
