/*
 * Holds the current PK season and its wheels, both rebuilt from server JSON on each Init. The
 * activity counts as running only when a season is loaded, server time is ticking and the current
 * time falls inside the season.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// PK 赛活动：赛季信息与三种转盘（铜/银/金）来自服务器活动信息，按服务器时间判断是否进行中
/// </summary>
public class PKActivityManager
{
    public static PKActivityManager Instance
    {
        get { return Singleton<PKActivityManager>.Instance; }
    }

    private PKActivityManager()
    {
    }

    public RankSeasonInfo CurSeasonInfo;

    public IList<Wheel> WheelLst = new List<Wheel>();

    public void Init(JsonData _json)
    {
        CurSeasonInfo = new RankSeasonInfo(_json);
        WheelLst.Clear();
        for (int i = 0; i < _json["wheels"].Count; i++)
        {
            WheelLst.Add(new Wheel(_json["wheels"][i]));
        }
    }

    public bool IsActive()
    {
        return CurSeasonInfo != null && Singleton<ServerTimeManager>.Instance.TickEnable && CurSeasonInfo.BInRank(Singleton<ServerTimeManager>.Instance.CurTime);
    }
}
