/*
 * Parses a season's id and its start and end times from JSON and tests whether a server time falls
 * in the half-open window from start up to, but not including, end.
 */
using LitJson;
using System;

public class SeasonInfo
{
	public int SeasonID;
	public DateTime StartTime;
	public DateTime FinishTime;

	public SeasonInfo (JsonData _json)
	{
		SeasonID = int.Parse (_json ["season_id"].ToString ());
		StartTime = DateTime.Parse (_json ["st"].ToString ());
		FinishTime = DateTime.Parse (_json ["et"].ToString ());
	}

	public bool IsActive (DateTime _curServerTime)
	{
		return _curServerTime.CompareTo (StartTime) >= 0 && _curServerTime.CompareTo (FinishTime) < 0;
	}
}
