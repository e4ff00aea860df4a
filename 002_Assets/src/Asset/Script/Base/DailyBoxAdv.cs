/*
 * Adds a local cooldown and a daily cap to the free daily box view. Claiming restarts a 120-second
 * wait, stored as text under "Box_EndTime" and measured with the device clock rather than server
 * time. A claim is refused once today's count reaches 10. Every 30 frames RefeshAdv recomputes the
 * remaining wait, updates the label and switches between the waiting and openable objects. A claim
 * either starts an incentive video or grants the box directly, depending on the ad strategy.
 */
using System;
using UnityEngine;

public class DailyBoxAdv : DailyBoxView
{
	private DailyBoxFree curFreeDailyBox;
    [Header("--------------")]

    [SerializeField]
    private Animation starBoxAnim1_acc1;

    [SerializeField]
    private GameObject wait;
    [SerializeField]
    private GameObject CouldOpen;
 
    public static DailyBoxAdv instance = null;

    [SerializeField]
    private UILabel time;
    public GameObject advSprit;
    /// <summary>
    /// Static, so the flag is shared by every instance. OnEnable resets it, and RefeshAdv sets it
    /// again.
    /// </summary>
    private static bool isCouldOpen = false;

    private int minutes;
    private int sceond;
    /// <summary>
    /// The cooldown, in seconds.
    /// </summary>
    int waitTime = 120;
    /// <summary>
    /// The maximum number of claims per day, compared with BaoxiangTodayTimes.
    /// </summary>
    int Times = 10;
    public override void Awake()
    {
        base.Awake();
        instance = this;
        // Starts the first cooldown only when no end time is stored, so restarting the scene does
        // not reset a wait in progress.
        if (LocalInfoLogic.m_pIns.GetString("Box_EndTime", string.Empty) == string.Empty)
        {
            InitBoxTime();
        }
        if (Singleton<ADStrategy>.Instance.isVideoRevive())
        {
            advSprit.SetActive(true);
        }
        else
        {
            advSprit.SetActive(false);
        }
    }

    protected override void init()
    {
        base.init();
        // The inspector type must be FREE. A DailyBoxStar model would fail this cast.
        curFreeDailyBox = (DailyBoxFree)curDailyBox;
    }

    public override void Update()
    {
        base.Update();
        // Checks the cooldown about every 30 frames instead of every frame. base.Update still
        // drives the daily box tick each frame.
        if (Time.frameCount%30==0)
        {
            RefeshAdv();
        }
    }

    public void OpenBox()
    {
        Debug.Log("已经领取宝箱多少次：" + GamePlayerPrefsData.Instance.BaoxiangTodayTimes);
        // The daily cap is checked first, then the cooldown. The ad or direct grant runs only when
        // both pass.
        if (GamePlayerPrefsData.Instance.BaoxiangTodayTimes>=Times)
        {
            ExMethod.SetText(remindTxt, "您每天最多可以领取10次宝箱");
            remindAnim.Play();
            return;
        }
        if (isCouldOpen==false)
        {
            ExMethod.SetText(remindTxt, "您每隔2分钟可以领取一次免费宝箱");
            remindAnim.Play();
            return;
        }
        if (Singleton<ADStrategy>.Instance.isVideoRevive())
        {
            PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(17);
        }
        else
        {
            GetAwad();
        }
    }
    
    /// <summary>
    /// Counts the claim, restarts the cooldown and opens the box through the free model's
    /// AcceptOnce. That call does not check the model's own state.
    /// </summary>
    public void GetAwad()
    {
        GamePlayerPrefsData.Instance.BaoxiangTodayTimes++;
        InitBoxTime();
        SoundController.m_pIns.PlaySoundByName("Sound_TouchBox", false);

        curFreeDailyBox.AcceptOnce(Singleton<ServerTimeManager>.Instance.CurTime);
    }

    void InitBoxTime()
    {
        DateTime NowTime = DateTime.Now;
        DateTime EndTime = NowTime.AddSeconds(waitTime);
        LocalInfoLogic.m_pIns.SetString("Box_EndTime", EndTime.ToString());
        isCouldOpen = false;
    }
    void OnEnable()
    {
        isCouldOpen = false;
        RefeshAdv();
    }
    void RefeshAdv()
    {
        // Once the box is openable, further refreshes do nothing, so the ready animation plays
        // once.
        if (isCouldOpen)
        {
            return;
        }
        if (GamePlayerPrefsData.Instance.BaoxiangTodayTimes >= Times)
        {
            wait.SetActive(true);
            CouldOpen.SetActive(false);
            ExMethod.SetText(time, "今天10次已经用完");
            return;
        }

        string EndTimeStr = LocalInfoLogic.m_pIns.GetString("Box_EndTime", string.Empty);
        if (EndTimeStr == string.Empty)
        {
            return;
        }
        DateTime NowTime = DateTime.Now;
        DateTime EndTime = DateTime.Parse(EndTimeStr);
        TimeSpan leftTime = EndTime - NowTime;
        // Only the Minutes and Seconds components are read, so whole hours are ignored. For
        // example, 90 s left shows 1 minute 30 seconds, and a negative span counts as ready.
        minutes = leftTime.Minutes;
        sceond = leftTime.Seconds;
        if (sceond > 0 || minutes > 0)
        {
            wait.SetActive(true);
            CouldOpen.SetActive(false);
            ExMethod.SetText(time, minutes + "分钟" + sceond + "秒");
        }
        else
        {
            isCouldOpen = true;
            starBoxAnim1_acc1.Play();
            wait.SetActive(false);
            CouldOpen.SetActive(true);
        }
    }
}
