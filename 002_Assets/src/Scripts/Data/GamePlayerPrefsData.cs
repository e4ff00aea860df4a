/// <summary>
/// Holds the player's daily counters (answer chances, revive chances, first PK room entry, monthly
/// package claim, free chest count) in one lazily created singleton backed by LocalInfoLogic's int
/// store. The constructor loads each value under its key while m_bIsInit is true, so the setters do
/// not write back what was just read. Once the constructor clears the flag, each setter saves its
/// new value at once. RefreshGameData resets the counters to their daily starting values.
/// SamedayAddFreeDailyAnswer can add the skill bonus later in the same day, guarded by a stored
/// flag.
/// </summary>
public class GamePlayerPrefsData
{
    /// <summary>
    /// Locked only around first construction in Instance, so threads that read Instance for the
    /// first time at the same moment still create just one object.
    /// </summary>
    private static readonly object lockHelper = new object();

    private static GamePlayerPrefsData instace = null;
    private int todayAnswerChance;                    //今日答题剩余次数

    private int preWarAnswerChance;                           //战前答题次数

    private int todayfreeResurrect;

    private int videoReviveTimes;                            //视频关卡剩余次数

    private int reviveAnswerChance;                          //关卡复活答题剩余次数

    private int todayFirstEntryPKRoom1;                      //今日第一次进入pk场1

    private int haveGetTodayMonthPackage;                    //今天是否已经领取过的月度礼包
    /// <summary>
    /// True only while the constructor runs; the setters check it so loading a value does not save
    /// it straight back under the same key.
    /// </summary>
    private bool m_bIsInit = true;
    private GamePlayerPrefsData()
    {
        TodayAnswerChance = LocalInfoLogic.m_pIns.GetInt("TodayAnswerChance", 0);

        PreWarAnswerChance = LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance", 0);

        ReviveAnswerChance = LocalInfoLogic.m_pIns.GetInt("ReviveAnswerChance", 0);

        TodayFirstEntryPKRoom1 = LocalInfoLogic.m_pIns.GetInt("TodayFirstEntryPKRoom1", 0);

        HaveGetTodayMonthPackage = LocalInfoLogic.m_pIns.GetInt("haveGetTodayMonthPackage", 0);

        VideoReviveTimes = LocalInfoLogic.m_pIns.GetInt("VideoReviveTimes", 0);

        TodayfreeResurrect = LocalInfoLogic.m_pIns.GetInt("TodayfreeResurrect", 0);

        // From here on, every guarded setter persists its value through LocalInfoLogic.
        m_bIsInit = false;
    }
    public static GamePlayerPrefsData Instance
    {
        get
        {
            // Checked once without the lock for the common case and again inside it, so a thread
            // that waited on the lock does not build a second instance.
            if (instace == null)
            {
                lock (lockHelper)
                {
                    if (instace == null)
                    {
                        instace = new GamePlayerPrefsData();
                    }
                }
            }
            return instace;
        }
        private set { }
    }
    #region 答题次数设置领取获得
    /// <summary>
    /// 今日答题剩余次数
    /// </summary>
    public int TodayAnswerChance
    {
        get
        {
            return todayAnswerChance;
        }

        private set
        {
            todayAnswerChance = value;
            if (!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("TodayAnswerChance", todayAnswerChance);
        }
    }
    /// <summary>
    /// Public writer for the private setter; the value goes through the setter and is saved at
    /// once.
    /// </summary>
    public void SetTodayAnswerChanceValue(int _value)
    {
        TodayAnswerChance = _value;
    }

    /// <summary>
    /// 战前答题剩余次数
    /// </summary>
    public int PreWarAnswerChance
    {
        get
        {
            return preWarAnswerChance;
        }

        private set
        {
            preWarAnswerChance = value;
            if (!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("PreWarAnswerChance", preWarAnswerChance);
        }
    }
    public void SetPreWarAnswerChanceValue(int _value)
    {
        PreWarAnswerChance = _value;
    }

    /// <summary>
    /// 今天是否已经获得免费复活答题次数
    /// </summary>
    public int TodayfreeResurrect
    {
        get
        {
            return todayfreeResurrect;
        }

        private set
        {
            todayfreeResurrect = value;
            if (!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("TodayfreeResurrect", todayfreeResurrect);
        }
    }
    public void SetTodayfreeResurrectValue(int _value)
    {
        TodayfreeResurrect = _value;
    }

    /// <summary>
    /// 视频关卡的复活次数
    /// </summary>
    public int VideoReviveTimes
    {
        get
        {
            return videoReviveTimes;
        }

        // Unlike the other counters this setter is public, so callers assign it directly; it still
        // saves through the same m_bIsInit guard.
        set
        {
            videoReviveTimes = value;
            if (!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("VideoReviveTimes", videoReviveTimes);
        }
    }

    /// <summary>
    /// 关卡复活的答题剩余次数
    /// </summary>
    public int ReviveAnswerChance
    {
        get
        {
            return reviveAnswerChance;
        }

        private set
        {
            reviveAnswerChance = value;
            if (!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("ReviveAnswerChance", reviveAnswerChance);
        }
    }
    public void SetReviveAnswerChanceValue(int _value)
    {
        ReviveAnswerChance = _value;
    }
    #endregion

    /// <summary>
    /// 今日第一次进入pk场1
    /// </summary>
    public int TodayFirstEntryPKRoom1
    {
        get
        {
            return todayFirstEntryPKRoom1;
        }

        private set
        {
            todayFirstEntryPKRoom1 = value;
            if(!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("TodayFirstEntryPKRoom1", todayFirstEntryPKRoom1);
        }
    }
    public void SetTodayFirstEntryPKRoom1Value(int _value)
    {
        TodayFirstEntryPKRoom1 = _value;
    }

    /// <summary>
    /// 今天是否已经领取过的月度礼包
    /// </summary>
    public int HaveGetTodayMonthPackage
    {
        get
        {
            return haveGetTodayMonthPackage;
        }

        private set
        {
            haveGetTodayMonthPackage = value;
            if (!m_bIsInit)
                LocalInfoLogic.m_pIns.SetInt("haveGetTodayMonthPackage", haveGetTodayMonthPackage);
        }
    }
    public void SethaveGetTodayMonthPackageValue(int _value)
    {
        HaveGetTodayMonthPackage = _value;
    }

    /// <summary>
    /// Has no backing field: each get and set goes straight to LocalInfoLogic under
    /// baoxiangTodayTimes, so it always reflects the stored value.
    /// </summary>
    public int BaoxiangTodayTimes{
        get {
            return LocalInfoLogic.m_pIns.GetInt("baoxiangTodayTimes",0);
        }
        set {
            LocalInfoLogic.m_pIns.SetInt("baoxiangTodayTimes",value);
        }
    }
    /// <summary>
    /// Resets the daily counters; every assignment goes through a setter and is saved at once. The
    /// skill bonus is added after the base answer count, e.g. a FreeDailyAnswer skill with SkillEV
    /// 2 gives 10 + 2 = 12 chances.
    /// </summary>
    public void RefreshGameData()
    {
        //刷新答题剩余次数
        TodayAnswerChance = 10;                            //每天10次的答题机会

        VideoReviveTimes = 10;                             //每天10次的视频复活次数

        TodayfreeResurrect = 0;                            //今日尚未获得免费复活答题次数

        // The skill is looked up only when the role has FreeDailyAnswer; without it the count
        // stays at 10.
        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.FreeDailyAnswer))
        {
            TodayAnswerChance += (int)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.FreeDailyAnswer).SkillEV;

            UnityEngine.Debug.LogError("TodayAnswerChance=" + TodayAnswerChance);
        }

        PreWarAnswerChance = 3;                            //每天3次的战前答题机会

        ReviveAnswerChance = 1;                            //每天1次的复活答题激会

        TodayFirstEntryPKRoom1 = 1;                       //每天第一次进入pk场

        HaveGetTodayMonthPackage = 0;                      //今日可领取一次月卡

        BaoxiangTodayTimes = 0;                           //今日免费宝箱领取次数
    }

    public void SamedayAddFreeDailyAnswer()
    {
        // The bonus is added only while getFreeDailyAnswer reads 0, and then 1 is stored: with 5
        // chances and SkillEV 2 the first call gives 7, and later calls leave 7.
        if (LocalInfoLogic.m_pIns.GetInt("getFreeDailyAnswer", 0) == 0)//同日间每日答题只加低一次
        {
            TodayAnswerChance += (int)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.FreeDailyAnswer).SkillEV;
            LocalInfoLogic.m_pIns.SetInt("getFreeDailyAnswer", 1);
        }
    }
}
