/*
 * Tracks weekly sign-in state from the server time, which arrives through the `ServerTime` success
 * event while this component is enabled. The handler sets the login date and weekday. It then
 * starts a new week when the stored week end has passed, which clears the seven per-weekday keys
 * and the week's sign-in count in `LocalInfoLogic`. It sets `DailyLogLogic.HasAcceptAward` from
 * today's key and resets daily data on a new day. `RecordThisDayLog` later marks today as signed
 * and increments the count that `DailyLogPanel` reads for its 3/5/7-day rewards.
 */
using System;
using UnityEngine;

public class DayilyLoginLogic:MonoBehaviour
{
    public delegate void Delegate_Refresh_Notice();
    public static DayilyLoginLogic m_pInstance = null;

    public event Delegate_Refresh_Notice event_refreshNotice;

    string currentDayStr;

    DateTime thisLoginDate;

    DayOfWeek thisDayOfWeek;

    [SerializeField]
    bool useLocalTime;
    void Awake()
    {
        m_pInstance = this;
    }
    public int GetDayOfWeek()
    {
        return (int)thisDayOfWeek;
    }
    // 检查是否新的一周  2014-08-23 ( // 同一周只需要签到一次 ) 
    public void CheckNewWeek()
    {

        DateTime tDate;
        tDate = new DateTime();

        string _thiWeekLastDayStr = LocalInfoLogic.m_pIns.GetString("ThisWeekLastDay", string.Empty);
        // If the stored string is missing or unparsable, `TryParse` leaves `tDate` at
        // `DateTime.MinValue`. The day difference is then positive, so a new week starts.
        DateTime.TryParse( _thiWeekLastDayStr, out tDate );

        // 如果当天日期大于本周最后一天表明进入新的一周
        if ( ( _thiWeekLastDayStr == string.Empty ) || ( ( thisLoginDate.Date - tDate.Date).Days > 0 ) )
        {
            for (int i = 0; i < 7; i++)
            {
                string key = "LoginDayOfWeek" + i.ToString();
                LocalInfoLogic.m_pIns.DeleteKey(key);
            }
            LocalInfoLogic.m_pIns.DeleteKey("ThisWeekSignNumber");

            // 记录本周最后一天
            tDate = thisLoginDate.AddDays((double)((6 - (int)thisDayOfWeek + 1) % 7));
            // Stored as text and read back with `DateTime.TryParse` on the next `CheckNewWeek`
            // call.
            string _thisWeekLasrDayStr = tDate.ToString();
            LocalInfoLogic.m_pIns.SetString("ThisWeekLastDay", _thisWeekLasrDayStr);
        }
    }

    public void RecordThisDayLog()
    {

        // The key suffix is the `DayOfWeek` number, 0 for Sunday through 6 for Saturday, matching
        // the seven keys cleared in `CheckNewWeek`.
        string key = "LoginDayOfWeek" + (int)thisDayOfWeek;
        LocalInfoLogic.m_pIns.SetInt(key, 1);

        // 连续登陆天数额外奖励
        int day = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0);
        day++;
        LocalInfoLogic.m_pIns.SetInt("ThisWeekSignNumber", day);

        Singleton<DailyLogLogic>.Instance.HasAcceptAward = true;
    }
    void whetherThisWeek()
    {
        // Must run before today's key is read, so that a week rollover has already cleared a stale
        // flag from the previous week.
        m_pInstance.CheckNewWeek();

        string key = "LoginDayOfWeek" + (int)thisDayOfWeek;
        // True only when today's key holds a nonzero value, meaning today's reward was already
        // taken.
        Singleton<DailyLogLogic>.Instance.HasAcceptAward = ( LocalInfoLogic.m_pIns.GetInt( key, 0 ) == 0 ) ? false : true ;
    }

    public void HandleOnGetServerTimeSuccess( string[] strs )
    {
        // Assumes the server sent at least one string, with the date in the first element.
        currentDayStr = strs[0];
        thisLoginDate = new DateTime();

        //后台返回的时间
        if(DB_ENV.PRD == Singleton<ProjectDataManager>.Instance.DBEnv)
        {
            DateTime.TryParse( strs[0], out thisLoginDate );
        }
        else if(!useLocalTime){
            DateTime.TryParse( strs[0], out thisLoginDate );
        }
        else{
            thisLoginDate = DateTime.Now;
        }

        thisDayOfWeek = thisLoginDate.DayOfWeek;

        // Set before `whetherThisWeek`, so `DailyLogLogic.WhetherShowDailyLog` then depends only
        // on `HasAcceptAward`.
        Singleton<DailyLogLogic>.Instance.IsSuccessGetDate = true;
        // 判定是否已经领取过本周一该周的一返回
        whetherThisWeek();
        
        // `IsNewDay` also stores today's day number, so this block runs once per day.
        if(IsNewDay()){
            Debug.LogError( "IsNewDay" );
            Singleton<VipRunningData>.Instance.RefreshCurVipInfo();
            GamePlayerPrefsData.Instance.RefreshGameData();
            LocalInfoLogic.m_pIns.DeleteKey("TodayGameScore");
            LocalInfoLogic.m_pIns.DeleteKey("TodayShareAwardGet");
        }

        
        // Re-armed on every server time result. `DailyLogLogic.Popup` clears it when it shows the
        // panel.
        Singleton<DailyLogLogic>.Instance.NeedPopup = true;
        

        //标识 获取时间成功,可以使用dailylog功能

    }

    /// <summary>
    /// Compares only the day of the month saved under `loginDays`. The default of -1 makes the
    /// first ever call return true, and writing the new value makes later calls on the same day
    /// return false. For example, with 20 stored and a login on the 21st, it stores 21 and returns
    /// true.
    /// </summary>
    public bool IsNewDay(){
        int today = LocalInfoLogic.m_pIns.GetInt("loginDays",-1);
        //如果不统一的话,会有问题
        //比如 这一天登陆的游戏 datetime.day 为 21 ,在后面的限定中用的数值都是21,次日登陆时 登陆日为11,但今天登陆于昨日比较 今天我可以重复刷新24次体力,那样体力冷却失效了
        if(today != thisLoginDate.Day){
            LocalInfoLogic.m_pIns.SetInt("loginDays",thisLoginDate.Day);
            return true;
        }

        return false;
    }

    void OnEnable()
    {
        // Paired with the removal in `OnDisable`, so a disabled component receives no server time
        // and is not subscribed twice when re-enabled.
        ServerTime.OnGetServerTimeSuccess += HandleOnGetServerTimeSuccess;
    }
    void OnDisable()
    {
        ServerTime.OnGetServerTimeSuccess -= HandleOnGetServerTimeSuccess;
    }

}  
