/*
 * Adds a theme and a target game mode, parsed from the "theme" and "game_mode" JSON strings, to
 * the base season record, and copies both in Clone.
 */
using System;
using UnityEngine;
using LitJson;

public class FunnyRankSeasonInfo : RankSeasonInfo
{

    public FUNNY_RANK_THEME FunnyRankTheme;

    public GAME_MODE_TYPE DestGameMode;


    public override string ToString()
    {
        return SeasonID.ToString() + "\t" + FunnyRankTheme.ToString() + "\t" + RankName + "\t" + StartTime.ToString() + "\t" + EndTime.ToString() + "\t" + DestGameMode;
    }

    public FunnyRankSeasonInfo(JsonData _json) : base(_json)
    {

        FunnyRankTheme = ExMethod.Convert2EnumType<FUNNY_RANK_THEME>(_json["theme"].ToString());
        DestGameMode = ExMethod.Convert2EnumType<GAME_MODE_TYPE>(_json["game_mode"].ToString());
    }


    public void Clone(FunnyRankSeasonInfo _seasonInfo)
    {
        base.Clone(_seasonInfo);
        FunnyRankTheme = _seasonInfo.FunnyRankTheme;
        DestGameMode = _seasonInfo.DestGameMode;
    }

    /// <summary>
    /// The window is half-open: StartTime counts but EndTime does not, so a time equal to EndTime
    /// returns false.
    /// </summary>
    public bool BInRank(DateTime _curServerTime)
    {
        return _curServerTime.CompareTo(EndTime) < 0 && _curServerTime.CompareTo(StartTime) >= 0;
    }

}
