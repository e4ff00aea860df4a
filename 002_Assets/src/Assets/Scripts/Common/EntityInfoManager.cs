/*
 * Decides whether the exchange activity is running or starts within seven days by comparing
 * ActivityLogic's server time with the start and end read in Init, and formats the time left. Both
 * checks are false while ActivityLogic.m_pIns.TickEnable is false. DateTime.Parse reads the JSON
 * strings with the current culture.
 */
using System;
using LitJson;

/// <summary>
/// 实物兑换活动：开关来自服务器开关信息，活动起止时间来自活动信息，按服务器时间判断
/// </summary>
public class EntityInfoManager
{
    /// <summary>
    /// The MaxValue and MinValue defaults keep both checks false until Init runs.
    /// </summary>
    private DateTime startTime = DateTime.MaxValue;
    private DateTime endTime = DateTime.MinValue;

    private EntityInfoManager()
    {
    }

    public bool EnableEntityExchangeShop { get; set; }

    public void Init(JsonData _json)
    {
        startTime = DateTime.Parse(_json["start_time"].ToString());
        endTime = DateTime.Parse(_json["end_time"].ToString());
    }

    public bool IsInEntityActivity
    {
        // Half-open window: true from startTime on, false from endTime on.
        get { return ActivityLogic.m_pIns.TickEnable && ActivityLogic.m_pIns.CurServerTime >= startTime && ActivityLogic.m_pIns.CurServerTime < endTime; }
    }

    /// <summary>
    /// 活动未开始且 7 天内开始
    /// </summary>
    public bool IsNext7Activity
    {
        get { return ActivityLogic.m_pIns.TickEnable && ActivityLogic.m_pIns.CurServerTime < startTime && (startTime - ActivityLogic.m_pIns.CurServerTime).TotalDays <= 7; }
    }

    /// <summary>
    /// 距离开启（未开始）或结束（进行中）的时间
    /// </summary>
    public string GetEntityTimeLeftStr(DateTime _curTime)
    {
        // Before the start it counts down to the start, otherwise to the end, and clamps to zero
        // once past the end. For example, 1 day 2 h 3 min 4 s left gives "1天02:03:04".
        TimeSpan left = (_curTime < startTime ? startTime : endTime) - _curTime;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        return string.Format("{0}天{1:00}:{2:00}:{3:00}", left.Days, left.Hours, left.Minutes, left.Seconds);
    }
}
