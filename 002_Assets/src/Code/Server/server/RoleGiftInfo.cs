/*
 * Parses one weekly activity slot from JSON. CompareTo orders slots from Monday to Sunday, then by
 * start minute.
 */
using System;
using LitJson;

/// <summary>
/// 每周活动时段：星期几、开始/结束（当日分钟数）、活动内容（"金币倍率:宝石倍率"）
/// </summary>
public class RoleGiftInfo : IComparable<RoleGiftInfo>
{
    public DayOfWeek WeekDayID;
    public int StartTime;
    public int FinishTime;
    public string ActivityContent;

    public RoleGiftInfo(JsonData _json)
    {
        WeekDayID = (DayOfWeek)int.Parse(_json["day"].ToString());
        StartTime = int.Parse(_json["start"].ToString());
        FinishTime = int.Parse(_json["finish"].ToString());
        ActivityContent = _json["content"].ToString();
    }

    //按周一到周日、再按开始时间排序
    public int CompareTo(RoleGiftInfo _other)
    {
        // Adding 6 mod 7 maps Monday (1) to 0 and Sunday (0) to 6. For example, Sunday against
        // Monday gives 6 - 0 = 6, so Sunday sorts last.
        int result = ((int)WeekDayID + 6) % 7 - ((int)_other.WeekDayID + 6) % 7;
        return result != 0 ? result : StartTime - _other.StartTime;
    }
}
