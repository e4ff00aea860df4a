/*
 * Describes one ranking season's ID, time window and theme name, built from JSON or copied with
 * Clone.
 */
using UnityEngine;
using System;
using LitJson;

//赛季信息
public class RankSeasonInfo
{
    public int SeasonID;                //赛季ID

    public DateTime StartTime;          //赛季开始时间

    public DateTime EndTime;            //赛季结束时间

    public string RankName;            //赛季主题名称

    public RankSeasonInfo(JsonData _json)
    {
        SeasonID = int.Parse(_json["season_id"].ToString());
        StartTime = DateTime.Parse(_json["start_time"].ToString());
        EndTime = DateTime.Parse(_json["end_time"].ToString());
        RankName = _json["name"].ToString();    
    }

    public RankSeasonInfo()
    {

    }

    public void Clone(RankSeasonInfo _seasonInfo)
    {
        SeasonID = _seasonInfo.SeasonID;
        StartTime = _seasonInfo.StartTime;
        EndTime = _seasonInfo.EndTime;
        RankName = _seasonInfo.RankName;
    }


    /// <summary>
    /// The season window is half-open: a time equal to StartTime counts as inside, and a time equal
    /// to EndTime counts as outside. With a start of 10:00 and an end of 12:00, 11:59 returns true
    /// and 12:00 returns false.
    /// </summary>
    public bool BInRank(DateTime _curServerTime)
    {
        if (_curServerTime.CompareTo(EndTime) >= 0 || _curServerTime.CompareTo(StartTime) < 0)
            return false;
        return true;
    }

    public override string ToString()
    {
        return SeasonID + "\t" + StartTime.ToString() + "\t" + EndTime.ToString() + "\t" + RankName;
    }

}
