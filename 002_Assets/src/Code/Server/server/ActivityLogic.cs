/*
 * Loads activity data through the request delegate passed to FetchInfo, fills the weekly, flash
 * and gift-state lists, and hands the entity, PK and activity sections to their managers. Tick
 * returns at once and both rates read 0 until that load has succeeded and ServerTimeManager allows
 * ticking. findPeriod picks, over both lists, the period with the earliest start that has not yet
 * finished; Tick turns it into view callbacks, and the rates read its content as coin:gem
 * multipliers. curStartTime and wasActive carry state across ticks so each change is reported
 * once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

/// <summary>
/// 限时活动：从服务器取每周活动时段、节日全天活动、礼包状态、实物兑换与 PK 赛季信息，按服务器时间计算当前金币/宝石倍率并驱动活动显示
/// </summary>
public class ActivityLogic
{
    public static ActivityLogic m_pIns = new ActivityLogic();

    public List<RoleGiftInfo> WeeklyInfoLst = new List<RoleGiftInfo>();

    public List<FlashAwardInfo> FlashAwardInfoLst = new List<FlashAwardInfo>();

    /// <summary>
    /// Gift states from the last successful fetch, handed to RoleGiftManager every tick.
    /// </summary>
    private IList<RoleGiftStateInfo> giftStateLst = new List<RoleGiftStateInfo>();

    private IActivityView curView;
    private bool infoReady;
    /// <summary>
    /// Start of the period last reported to the view; MinValue, so the first period found counts as
    /// a change.
    /// </summary>
    private DateTime curStartTime = DateTime.MinValue;
    /// <summary>
    /// True when the last tick was inside a running period, so OnActivityFinish is sent only for
    /// periods that had started.
    /// </summary>
    private bool wasActive;

    public bool TickEnable
    {
        get { return infoReady && Singleton<ServerTimeManager>.Instance.TickEnable; }
    }

    public DateTime CurServerTime
    {
        get { return Singleton<ServerTimeManager>.Instance.CurTime; }
    }

    public float GemRate
    {
        get { return GetCoinGemRatePair(activeContent).Value; }
    }

    public float CoinRate
    {
        get { return GetCoinGemRatePair(activeContent).Key; }
    }

    /// <summary>
    /// 活动内容 "金币倍率:宝石倍率" 转为 (金币倍率, 宝石倍率)
    /// </summary>
    public KeyValuePair<float, float> GetCoinGemRatePair(string _content)
    {
        if (string.IsNullOrEmpty(_content))
            return new KeyValuePair<float, float>(0, 0);
        string[] arr = _content.Split(':');
        // Invariant culture keeps "1.5:2" as (1.5, 2) whatever the device locale.
        return new KeyValuePair<float, float>(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture));
    }

    public void FetchInfo(IProjectInfo _projectInfo, Action<string, Action<string>, Action<string>> _request, IActivityView _view)
    {
        curView = _view;
        _request(ServerLogic.GetUrl("GetActivityInfo", "channel", _projectInfo.ChannelID, "version", _projectInfo.VersionCode), fetchSuccess, fetchFail);
    }

    private void fetchSuccess(string _param)
    {
        // Only the text between the first and second '|' is parsed, e.g. "1|{...}" gives "{...}".
        JsonData data = JsonMapper.ToObject(_param.Split('|')[1]);
        // Each list is cleared first, so a repeated fetch replaces rather than adds.
        WeeklyInfoLst.Clear();
        for (int i = 0; i < data["weekly"].Count; i++)
            WeeklyInfoLst.Add(new RoleGiftInfo(data["weekly"][i]));
        FlashAwardInfoLst.Clear();
        for (int i = 0; i < data["flash"].Count; i++)
            FlashAwardInfoLst.Add(new FlashAwardInfo(DateTime.Parse(data["flash"][i]["date"].ToString()), data["flash"][i]["content"].ToString()));
        giftStateLst.Clear();
        for (int i = 0; i < data["gift_state"].Count; i++)
            giftStateLst.Add(new RoleGiftStateInfo(data["gift_state"][i]));
        Singleton<EntityInfoManager>.Instance.Init(data["entity"]);
        Singleton<PKActivityManager>.Instance.Init(data["pk"]);
        Singleton<ActivityItemManager>.Instance.Init(data["activity"]);
        infoReady = true;
    }

    private void fetchFail(string _param)
    {
        infoReady = false;
        Singleton<RoleGiftManager>.Instance.InitGiftStateFail();
    }

    /// <summary>
    /// 每帧：更新礼包状态与弹出礼包的计费策略，并把当前或下一个活动时段的倒计时交给显示
    /// </summary>
    public void Tick()
    {
        if (!TickEnable)
            return;
        DateTime now = CurServerTime;
        // Gift updates run before the view check, so they happen with no view too.
        Singleton<RoleGiftManager>.Instance.UpdateGiftStateSuccess(WeeklyInfoLst, giftStateLst, now);
        Singleton<RoleGiftManager>.Instance.UpdatePopStrategy(now);
        if (curView == null)
            return;

        DateTime start, finish;
        string content;
        bool found = findPeriod(now, out start, out finish, out content);
        // A new period is noticed when none is found or its start differs from the one last
        // reported.
        if (!found || start != curStartTime)
        {
            if (wasActive)
                curView.OnActivityFinish();
            wasActive = false;
            curStartTime = start;
            if (!found)
                return;
            curView.OnActivityChangeEvent(content, start, finish);
        }
        // Recomputed every tick; a period that has not begun leaves it false.
        wasActive = now >= start;
        if (!wasActive)
            curView.OnActivityPreStart(start - now);
        else if ((finish - now).TotalMinutes <= 1)
            curView.OnActivityPreFinish(finish - now);
        else
            curView.OnActivityStart(finish - now);
    }

    private string activeContent
    {
        get
        {
            DateTime start, finish;
            string content;
            // A period that has not begun yet gives no content, so the rates stay 0 before it.
            return TickEnable && findPeriod(CurServerTime, out start, out finish, out content) && start <= CurServerTime ? content : null;
        }
    }

    /// <summary>
    /// 当前进行中或最近将开始的时段（每周时段与节日全天）
    /// </summary>
    private bool findPeriod(DateTime _now, out DateTime _start, out DateTime _finish, out string _content)
    {
        _start = DateTime.MaxValue;
        _finish = DateTime.MaxValue;
        _content = null;
        for (int i = 0; i < WeeklyInfoLst.Count; i++)
        {
            RoleGiftInfo info = WeeklyInfoLst[i];
            // Days ahead to that weekday: weekday value 5 seen on a day of value 3 gives (5-3+7)%7
            // = 2; StartTime counts minutes from midnight, so 600 means 10:00.
            DateTime s = _now.Date.AddDays(((int)info.WeekDayID - (int)_now.DayOfWeek + 7) % 7).AddMinutes(info.StartTime);
            DateTime f = s.AddMinutes(info.FinishTime - info.StartTime);
            // A period already over this week moves on a week; one still running today stays.
            if (f <= _now)
            {
                s = s.AddDays(7);
                f = f.AddDays(7);
            }
            // Only a strictly earlier start wins, so on equal starts the first listed period is
            // kept.
            if (s < _start)
            {
                _start = s;
                _finish = f;
                _content = info.ActivityContent;
            }
        }
        for (int i = 0; i < FlashAwardInfoLst.Count; i++)
        {
            FlashAwardInfo info = FlashAwardInfoLst[i];
            // A flash day counts until its midnight end and wins only with a strictly earlier
            // start than the weekly pick.
            if (info.Day.AddDays(1) > _now && info.Day < _start)
            {
                _start = info.Day;
                _finish = info.Day.AddDays(1);
                _content = info.ActivityContent;
            }
        }
        return _content != null;
    }
}

/// <summary>
/// 节日全天活动
/// </summary>
public class FlashAwardInfo
{
    public DateTime Day;
    public string ActivityContent;

    public FlashAwardInfo(DateTime _day, string _content)
    {
        // Cut to midnight, so the flash period covers the whole calendar day.
        Day = _day.Date;
        ActivityContent = _content;
    }
}
