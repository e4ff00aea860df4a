/*
 * One activity entry read from JSON. Init copies "id" into both ActivityID and the base ID, and
 * reads the picture name, URL, and start and end times. int.Parse and DateTime.Parse throw on
 * malformed values.
 */
using System;
using UnityEngine;
using LitJson;

public class ActivityItem : Item
{
    public int ActivityID;
    public string SpriteName;
    public string Url;
    public DateTime StartTime;
    public DateTime EndTime;

    public override void Init(JsonData _json)
    {
        base.ID = ActivityID = int.Parse(_json["id"].ToString());
        SpriteName = _json["pic"].ToString();
        Url = _json["url"].ToString();
        StartTime = DateTime.Parse(_json["st"].ToString());
        EndTime = DateTime.Parse(_json["et"].ToString());
    }

    public override string ToString ()
    {
        return ActivityID.ToString() + "\t" + SpriteName + "\t" + Url + "\t" + StartTime.ToString() + "\t" + EndTime.ToString();
    }
}
