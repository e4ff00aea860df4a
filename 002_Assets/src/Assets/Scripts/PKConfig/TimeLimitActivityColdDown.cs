/*
 * Drives the limited-time face package UI in TimeLimitView through three separate timers. There is
 * a one-second repeating countdown that stops once the package is bought or time runs out, a
 * coroutine that animates a falling package count, and a coroutine that keeps raising a global
 * counter. The global counter is saved in LocalInfoLogic and topped up from time elapsed between
 * logins. Start publishes the static instance, schedules the countdown, clears m_bIsStart, begins
 * random rate picking and loads the saved counter, in that order.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 限时活动综合卡【脸】倒计时处理逻辑
/// </summary>
public class TimeLimitActivityColdDown : MonoBehaviour
{
    [SerializeField]
    private int seconds = 60;
    [SerializeField]
    private int packageCounts = 600;
    [SerializeField]
    private int numRatio = 1;
    private int m_nTime;
    public bool m_bIsStart;
    public bool m_bIsCountDownOver;
    public UILabel AllHeroGetNum_Text;
    private int m_nAllHeroGetNum;
    private float m_fCurAllHeroDaltaTime;
    public bool m_bIsStartPackageNum = true;
    private float m_fAllHerotSlowDeltaTime = 0.5f;
    private float m_fAllHeroQuikeDeltaTime = 0.2f;
    private bool m_bCurAllHeroAddStart;
    public bool m_OpenTime = true;
    public static TimeLimitActivityColdDown instance = null;

    void Start()
    {
        instance = this;
        StartCountDown();
        // Cleared after StartCountDown, so the countdown ticks only once m_bIsStart is set to true
        // from elsewhere.
        m_bIsStart = false;

        StartJudgeRate();
        PackNumAddInit();
    }
    private void SomeInit()
    {
        m_nTime = seconds;
    }

    public void StartCountDown()
    {
        if (!m_OpenTime)
        {
            return;
        }
        SomeInit();
        // A bought package hides the button and marks the countdown over without scheduling any
        // ticks.
        if (LocalInfoLogic.m_pIns.GetInt("hasBuyPreferencePackage", 0) == 1)
        {
            TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
            m_bIsCountDownOver = true;
            return;
        }
        // Runs immediately and then every second until CancelInvoke in DoesDisplayCold.
        InvokeRepeating("DoesDisplayCold", 0F, 1F);
    }

    /// <summary>
    /// 倒计时结束，设置表情存放处的 UI 与NGUI 的同步显示
    /// </summary>
    private void DoesDisplayCold()
    {
        // While not started, or once the package is bought, each tick only marks the countdown
        // over. The repeating invoke itself keeps running.
        if (!m_bIsStart || LocalInfoLogic.m_pIns.GetInt("hasBuyPreferencePackage", 0) == 1)
        {
            m_bIsCountDownOver = true;
            return;
        }

        m_nTime--;
        // With seconds at 60, the 60th started tick reaches 0 and the view gets its over flag.
        bool m_nIsOver = m_nTime <= 0;
        TimeLimitView.instance.DisplayColdTime(m_nIsOver, m_nTime);

        if (m_nIsOver)
        {
            // Reaching zero also blocks any later StartPackageNumDown call.
            m_bIsStartPackageNum = false;
            m_bIsStart = false;
            CancelInvoke("DoesDisplayCold");
        }
    }

    IEnumerator PackageNumCountDown()
    {
        // Clearing the flag at the start makes StartPackageNumDown run this coroutine only once.
        m_bIsStartPackageNum = false;
        int show_num = packageCounts;
        // Both step delays scale with numRatio. The slow one is about 0.143 s and the fast one
        // about 0.087 s per step when numRatio is 1.
        float tSlowDeltaTime = 0.14285715f * numRatio;
        float tQuikeDeltaTime = 0.08695652f * numRatio;
        bool isOver = false;

        // The loop runs packageCounts times and subtracts numRatio each time. With 600 and 1, the
        // display goes from 599 down to 0, and isOver is true on the last step.
        for (int i = 0; i < packageCounts; i++)
        {
            show_num -= numRatio;
            isOver = show_num <= 0;
            float tDeltaTime;
            // Displayed values from 70 to 530 step faster, so the count moves slowly near its
            // start and its end.
            if (show_num >= 70 && show_num <= 530)
            {
                tDeltaTime = tQuikeDeltaTime;
            }
            else
            {
                tDeltaTime = tSlowDeltaTime;
            }

            TimeLimitView.instance.DiaplayPackNumDown(isOver, show_num);
            yield return new WaitForSeconds(tDeltaTime);
        }
    }

    public void StartPackageNumDown()
    {
        if (!m_bIsStartPackageNum)
        {
            return;
        }

        StartCoroutine(PackageNumCountDown());
    }

    private void StartJudgeRate()
    {
        // The random rate picking starts only while the saved SuperRoleFlag string is exactly
        // "false".
        string tSuperRoleFlag = LocalInfoLogic.m_pIns.GetString("SuperRoleFlag", "false");
        if(tSuperRoleFlag.Equals("false"))
        {
            InvokeRepeating("judgeRateAllHero", 0, 1f);
        }
    }
    //包子数量初始化
    private void PackNumAddInit()
    {
        m_nAllHeroGetNum = LocalInfoLogic.m_pIns.GetInt("AllHeroGetNum", 208429);
    }
    //刷新当前包子数量
    public void RefreshFaceIconGetNum()
    {
        // Both times default to the server's current time, so with nothing saved the difference is
        // zero and the counter does not grow.
        DateTime CurLoginTime_Data = DateTime.Parse(LocalInfoLogic.m_pIns.GetString("curLoginTime", Singleton<ServerTimeManager>.Instance.CurTime.ToString()));

        DateTime LastLoginTime_Data = DateTime.Parse(LocalInfoLogic.m_pIns.GetString("LastLoginTime", Singleton<ServerTimeManager>.Instance.CurTime.ToString()));

        TimeSpan ts2 = CurLoginTime_Data.Subtract(LastLoginTime_Data);

        // Adds 0.01 per elapsed second, truncated. For example, one day of 86400 s adds 864.
        m_nAllHeroGetNum += (int)(ts2.TotalSeconds * 0.01);

        SaveCurFaceIconGetNum();
    }
    //保存当前包子数量
    public void SaveCurFaceIconGetNum()
    {
        LocalInfoLogic.m_pIns.SetInt("AllHeroGetNum", m_nAllHeroGetNum);

        // Saving also stamps the last login time, so the next refresh measures from this moment.
        LocalInfoLogic.m_pIns.SetString("LastLoginTime", Singleton<ServerTimeManager>.Instance.CurTime.ToString());
    }

    //判断当前速率
    private void judgeRateAllHero()
    {
        // Range with int bounds excludes the upper one, so this yields 0 or 1, picking the slow or
        // fast interval with equal odds every second.
        int tIsQuike = UnityEngine.Random.Range(0, 2);
        if (tIsQuike == 0)
        {
            m_fCurAllHeroDaltaTime = m_fAllHerotSlowDeltaTime;
        }
        else
        {
            m_fCurAllHeroDaltaTime = m_fAllHeroQuikeDeltaTime;
        }
    }

    IEnumerator AllHeroPackageAdd()
    {
        m_bCurAllHeroAddStart = true;
        // Runs effectively forever, adding numRatio per step. Each wait uses whichever interval
        // judgeRateAllHero last picked.
        for (int i = 0; i < 9999999; i++)
        {
            m_nAllHeroGetNum += numRatio;
            ExMethod.SetText(AllHeroGetNum_Text, m_nAllHeroGetNum);
            yield return new WaitForSeconds(m_fCurAllHeroDaltaTime);
        }
    }

    public void StartAllHeroNumAdd()
    {
        // Nothing starts once every hero is unlocked, and the flag prevents a second coroutine
        // from running alongside the first.
        if (GameRunningData.m_pIns.IsAllHeroUnlcok())
        {
            return;
        }
        if (m_bCurAllHeroAddStart)
        {
            return;
        }
        StartCoroutine(AllHeroPackageAdd());
    }
}
