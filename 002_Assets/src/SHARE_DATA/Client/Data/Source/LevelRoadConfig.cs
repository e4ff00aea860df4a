/*
 * Parses one comma-separated row of the level road table into a level ID, a series, two lists of
 * road IDs split on semicolons, and the chest monster column kept as raw text.
 */
using System.Collections.Generic;

// 关卡路块配置 CSV/LevelRoadConfig：LevelID,Series,RoadIds("id;id;..."),PlaneRoadIds("id;id;..."),ChestMonsterStrs("怪id;怪id")
public class LevelRoadConfig : IClassInit<LevelRoadConfig>
{
    public int LevelID { get; private set; }
    public int Series { get; private set; }
    public List<int> RoadIdLst { get; private set; }
    public List<int> PlaneRoadIdLst { get; private set; }
    public string ChestMonsterStrs { get; private set; }

    public LevelRoadConfig Init(string _param)
    {
        string[] _strList = _param.Split(',');
        LevelID = int.Parse(_strList[0]);
        // An empty series column leaves Series at 0.
        if (!string.IsNullOrEmpty(_strList[1])) Series = int.Parse(_strList[1]);
        RoadIdLst = parseIds(_strList[2]);
        PlaneRoadIdLst = parseIds(_strList[3]);
        ChestMonsterStrs = _strList[4];
        return this;
    }

    private static List<int> parseIds(string _str)
    {
        List<int> _ids = new List<int>();
        foreach (string _id in _str.Split(';'))
        {
            // Empty pieces are skipped, so "3;;5;" gives [3, 5] and an empty column gives an empty
            // list.
            if (!string.IsNullOrEmpty(_id)) _ids.Add(int.Parse(_id));
        }
        return _ids;
    }
}
