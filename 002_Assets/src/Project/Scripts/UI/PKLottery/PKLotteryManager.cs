/*
 * Stores ticket counts and daily draw use in local storage, keyed per ticket type. Daily use is
 * saved together with the server-time date it was counted on, so a stored date other than today
 * reads as zero used. WheelMap is rebuilt from PKActivityManager on every access, and the daily
 * cap comes from the wheel of the matching ticket type.
 */
using System;
using System.Collections.Generic;

// PK赛奖券：持有的铜/银/金奖券数量(本地保存)，每种转盘每天可抽 Wheel.MaxLotteryCountDaily 次
public class PKLotteryManager
{
    // 奖券总数变化(类型, 数量, 是否初始化)
    public static event Action<TICKET_TYPE, int, bool> OnPKAllChangeEvent;
    // 今日剩余抽奖次数变化(类型, 剩余次数)
    public static event Action<TICKET_TYPE, int> OnPKAllowedChangeEvent;

    private PKLotteryManager()
    {
    }

    public IDictionary<TICKET_TYPE, Wheel> WheelMap
    {
        get
        {
            IDictionary<TICKET_TYPE, Wheel> _map = new Dictionary<TICKET_TYPE, Wheel>();
            foreach (Wheel _wheel in Singleton<PKActivityManager>.Instance.WheelLst)
            {
                // If two wheels share a ticket type, the later one in the list wins.
                _map[_wheel.CurTicketType] = _wheel;
            }
            return _map;
        }
    }

    public int GetPKLotteryNumber(TICKET_TYPE _type)
    {
        return LocalInfoLogic.m_pIns.GetInt("PKLotteryNum" + _type, 0);
    }

    public void GetAndSave(string _typeName, int _count)
    {
        GetAndSave(_typeName.Convert2EnumType<TICKET_TYPE>(), _count);
    }

    public void GetAndSave(TICKET_TYPE _type, int _count)
    {
        int _num = GetPKLotteryNumber(_type) + _count;
        LocalInfoLogic.m_pIns.SetInt("PKLotteryNum" + _type, _num);
        if (OnPKAllChangeEvent != null) OnPKAllChangeEvent(_type, _num, false);
    }

    public int GetPKLotteryRemainNumber(TICKET_TYPE _type)
    {
        // Example: a cap of 3 with 1 draw used today returns 2. On a new day, todayUsed is 0, so
        // the full cap is returned.
        return WheelMap[_type].MaxLotteryCountDaily - todayUsed(_type);
    }

    // >0 可以抽(返回持有的奖券数)；-1 没有奖券；0 今日次数已用完
    public int CanPKLotteryOnce(TICKET_TYPE _type)
    {
        // The daily limit is checked before tickets, so with no draws left this returns 0 even
        // when tickets remain.
        if (GetPKLotteryRemainNumber(_type) <= 0) return 0;
        int _num = GetPKLotteryNumber(_type);
        return _num > 0 ? _num : -1;
    }

    // 抽奖成功：消耗一张奖券和一次今日次数
    public void PKLotteryOnce(TICKET_TYPE _type)
    {
        GetAndSave(_type, -1);
        int _used = todayUsed(_type) + 1;
        // The date is rewritten along with the count, so the first draw of a new day stores 1
        // under the new date instead of adding to the previous day's count.
        LocalInfoLogic.m_pIns.SetString("PKLotteryDay" + _type, today());
        LocalInfoLogic.m_pIns.SetInt("PKLotteryUsed" + _type, _used);
        if (OnPKAllowedChangeEvent != null) OnPKAllowedChangeEvent(_type, GetPKLotteryRemainNumber(_type));
    }

    private int todayUsed(TICKET_TYPE _type)
    {
        if (LocalInfoLogic.m_pIns.GetString("PKLotteryDay" + _type, string.Empty) != today()) return 0;
        return LocalInfoLogic.m_pIns.GetInt("PKLotteryUsed" + _type, 0);
    }

    private static string today()
    {
        return Singleton<ServerTimeManager>.Instance.CurTime.ToString("yyyy-MM-dd");
    }
}
