/*
 * Sign-in panel for the weekly login reward. `ShowDailyLog` reads the weekday from
 * `DayilyLoginLogic` and the sign-in keys in `LocalInfoLogic` to draw claimed and missed masks,
 * the milestone progress and today's effect. `Invoke_GetTodayAward` records today's sign-in,
 * grants the reward for the weekday, redraws the masks and shows the reward popup.
 * `DoubleTodayAward` swaps in a doubled table for that one call. Closing the popup checks the
 * week's sign-in count: at 3, 5 or 7 it opens a box reward whose coroutine unlocks
 * `Invoke_CloseOpenBox`, which returns to the previous panel and enters the activity center. The
 * reward tables are static and so shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DailyLogPanel : BaseWin
{
    public  GameObject doubleAdv;
    public static DailyLogPanel m_pIns = null;
    public GameObject[] HaveGetThisMask;   //本周领取签到奖励

    public GameObject[] NotGetThisMask;
    //未签到
    int today = 1;
    public int[] thisWeekLoginDay;

    public string m_nCurrentDay;
    public string m_sLastLoginDay;
    public UISprite[] pic_DailyIcon;
    public UILabel[] text_DailyNumber;
    public UILabel CurrentAwardhint;
    public UILabel btnText;

    public GameObject DailyDad;
    public GameObject DailyHaveDad;

    public GameObject[] EffectRoot;
    GameObject EffectObj;   //当前星期的特效效果

    public UILabel[] arr_AlreadyGet;
    /// <summary>
    /// Sign-in counts that trigger the cumulative box reward.
    /// </summary>
    private static readonly int[] speciallyDay = { 3, 5, 7 };

    /// <summary>
    /// Keyed by the week's sign-in count. `updateProgressBar` picks the first award when a hero for
    /// its chip type is unlocked and the second otherwise. For example, at count 5 that is
    /// `FatherChip` 40, or else `IBMoreHP` 2, both with box E.
    /// </summary>
    private static readonly IDictionary<int, AddupAwardMap> dayAndAddupAwardMapNew = new Dictionary<int, AddupAwardMap>(){
        { 3, new AddupAwardMap( 3, new AddupAward(100, BoxType.D, new ChipInfo(ChipType.FatherChip, 40)), new AddupAward(100, BoxType.D, new ChipInfo(ChipType.IBPlane, 1)))},
        { 5, new AddupAwardMap( 5, new AddupAward(200, BoxType.E, new ChipInfo(ChipType.FatherChip, 40)), new AddupAward(200, BoxType.E, new ChipInfo(ChipType.IBMoreHP, 2)))},
        { 7, new AddupAwardMap( 7, new AddupAward(500, BoxType.F, new ChipInfo(ChipType.FatherChip, 40)), new AddupAward(500, BoxType.F, new ChipInfo(ChipType.IBDash, 3)))},
    };

    /// <summary>
    /// Keyed by `DayOfWeek` number, with Sunday as 0. `getTodayAward` uses the first entry unless
    /// its type is a role chip with no unlocked hero. For example, on Tuesday (2) a player with the
    /// role unlocked gets `FatherChip` 10, and otherwise `IBPlane` 2.
    /// </summary>
    private static IDictionary<int, DailyAwardMap> dayAndCoinMapNew = new Dictionary<int, DailyAwardMap>(){
        { 1, new DailyAwardMap( 1, new ChipInfo(ChipType.Coin,5000), new ChipInfo(ChipType.Coin,5000))},
        { 2, new DailyAwardMap( 2, new ChipInfo(ChipType.FatherChip, 10), new ChipInfo(ChipType.IBPlane, 2))},
        { 3, new DailyAwardMap( 3, new ChipInfo(ChipType.Gem,  100), new ChipInfo(ChipType.Gem,  100))},
        { 4, new DailyAwardMap( 4, new ChipInfo(ChipType.Coin, 7000), new ChipInfo(ChipType.Coin, 7000))},
        { 5, new DailyAwardMap( 5, new ChipInfo(ChipType.FatherChip, 10), new ChipInfo(ChipType.IBDash, 3))},
        { 6, new DailyAwardMap( 6, new ChipInfo(ChipType.Gem, 120), new ChipInfo(ChipType.Gem, 120))} ,
        { 0, new DailyAwardMap( 0, new ChipInfo(ChipType.Coin,10000), new ChipInfo(ChipType.Coin,10000))},    //例外len=7时 (7 % 7 == 0)
    };



    public void ShowDailyLog()
    {
        // Depends on `DayilyLoginLogic` having received the server date.
        today = DayilyLoginLogic.m_pInstance.GetDayOfWeek();
        updateHaveGetMask();
        int thisWeekSignNumber = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0);

        // `dadHave` is true when no hero linked to `FatherChip` is unlocked.
        dadHave = !RoleState(ChipType.FatherChip);
        

        updateProgressBar(thisWeekSignNumber);

        RefreshDailyPanel();
        // Names the next milestone: counts 0 to 2 show the 3-day reward, 3 to 4 the 5-day reward,
        // and 5 or more the 7-day reward.
        if (thisWeekSignNumber < 3)
        {
            ExMethod.SetText(CurrentAwardhint, "3天奖励");
        }
        else if (thisWeekSignNumber < 5)
        {
            ExMethod.SetText(CurrentAwardhint, "5天奖励");
        }
        else
        {
            ExMethod.SetText(CurrentAwardhint, "7天奖励");
        }

        //当天的签到特效
        if (today >= 0 && today < 8)
        {
            if (null == EffectFactory.m_pInstance)
            {
                // Returning here also skips the interstitial ad below.
                return;
            }

            EffectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_DAILY);

            if (today == 0)
            {
                EffectObj.transform.parent = this.EffectRoot[6].transform;
            }
            else
            {
                EffectObj.transform.parent = this.EffectRoot[today - 1].transform;
            }
            EffectObj.transform.localPosition = new Vector3(0, 0, 0);
            EffectObj.transform.localScale = new Vector3(1, 1, 1);
        }

        //休闲玩法下直接展示
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel)
        {
            Singleton<ADStrategy>.Instance.Invoke_ShowChapingAdv(100);
        }

    }

    void OnDisable()
    {
        Singleton<ADStrategy>.Instance.closeBannerAdv();
    }

    void Awake()
    {
        m_pIns = this;
        // The double-reward button appears only when a rewarded video is available.
        this.doubleAdv.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
    }

    void RefreshDailyPanel()
    {
        // Starts from the `DailyDad` layout. When `dadHave` is true it swaps to `DailyHaveDad` and
        // shows the `IBPlane` x2 and `IBDash` x3 icons, which are the sprite names `ChipTypeMap`
        // gives those types.
        DailyDad.SetActive(true);
        DailyHaveDad.SetActive(false);
        
        if (dadHave)
        {
            ExMethod.SetSpriteDynamicByWidthOrHigh(pic_DailyIcon[0], ATLAS_TYPE.ITEM_ATLAS, "ICON_Start running", 60);
            ExMethod.SetSpriteDynamicByWidthOrHigh(pic_DailyIcon[1], ATLAS_TYPE.ITEM_ATLAS, "ICON_Pusher", 60);
            ExMethod.SetText(text_DailyNumber[0], "X" + 2);
            ExMethod.SetText(text_DailyNumber[1], "X" + 3);

            DailyDad.SetActive(false);
            DailyHaveDad.SetActive(true);

        }
        else
        {
            ExMethod.SetAtlas(pic_DailyIcon[0],ATLAS_TYPE.TUTORIAL_ATLAS);
            ExMethod.SetAtlas(pic_DailyIcon[1],ATLAS_TYPE.TUTORIAL_ATLAS);
                        
        }
    }
    void updateHaveGetMask()
    {
        // Index i holds the flag for `DayOfWeek` i, so the mask arrays are indexed Sunday first.
        thisWeekLoginDay = new int[7];
        for (int i = 0; i < thisWeekLoginDay.Length; i++)
        {
            thisWeekLoginDay[i] = LocalInfoLogic.m_pIns.GetInt("LoginDayOfWeek" + i.ToString(), 0);
        }
        // Assumes `arr_AlreadyGet` is at least as long as `HaveGetThisMask`, and neither is longer
        // than 7.
        for (int i = 0; i < HaveGetThisMask.Length; i++)
        {
            if (thisWeekLoginDay[i] == 1)
            {
                HaveGetThisMask[i].SetActive(true);
                ExMethod.SetText(arr_AlreadyGet[i],"已获得");
            }
            else
            {
                HaveGetThisMask[i].SetActive(false);
                ExMethod.SetText(arr_AlreadyGet[i],"未获得");
            }
        }
        // Sunday is treated as day 7, so the loop below covers Monday up to the day before today.
        // For example, on Thursday (4) it sets masks 1 to 3, showing a mask for each of Monday to
        // Wednesday that was not signed. Today and later days are left as they are.
        int curDay = DayilyLoginLogic.m_pInstance.GetDayOfWeek();
        if (curDay == 0)
        {
            NotGetThisMask[0].SetActive(false);
            curDay = 7;
        }
        //未签到遮罩
        for (int i = 1; i < curDay; i++)
        {
            if (thisWeekLoginDay[i] == 1)
            {
                NotGetThisMask[i].SetActive(false);

            }
            else
            {
                NotGetThisMask[i].SetActive(true);
            }
        }
        // 通过是否可领取奖励判定是否已经登陆
        if (Singleton<DailyLogLogic>.Instance.HasAcceptAward)
        {
            ExMethod.SetText(btnText,"关闭");
            this.doubleAdv.SetActive(false);
        }
    }

    // 取当天奖励
    public void Invoke_GetTodayAward()
    {
        // A claim after today's reward was taken only returns to the main panel.
        if (Singleton<DailyLogLogic>.Instance.HasAcceptAward)
        {
            Debug.LogError("已经领取了");
            //确保返回主菜单
            UILogic.m_pIns.BringPanelIn(PANEL_NAME.INIT_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.DAILYLOG_PANEL);
            return;
        }

        if (null != this.EffectObj)
        {
            Destroy(EffectObj);
        }
        // 记录每天已经签到
        DayilyLoginLogic.m_pInstance.RecordThisDayLog();
        // 发放礼品
        getTodayAward();

        // 遮罩
        updateHaveGetMask();

        //领取奖励弹出
        showLogAwardPop();

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    //双倍领取签到奖励
    public void Invoke_GetTodayAwardAdv()
    {
        // Requests a rewarded video through `PGIAPManager` with argument 7.
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(7);
    }
    public void DoubleTodayAward()
    {
        // Same weekdays and types as the normal table, with each count doubled.
        Dictionary<int, DailyAwardMap> dayAndCoinMapNew = new Dictionary<int, DailyAwardMap>(){
            { 1, new DailyAwardMap( 1, new ChipInfo(ChipType.Coin,10000), new ChipInfo(ChipType.Coin,10000))},
            { 2, new DailyAwardMap( 2, new ChipInfo(ChipType.FatherChip, 20), new ChipInfo(ChipType.IBPlane, 4))},
            { 3, new DailyAwardMap( 3, new ChipInfo(ChipType.Gem,  200), new ChipInfo(ChipType.Gem,  200))},
            { 4, new DailyAwardMap( 4, new ChipInfo(ChipType.Coin, 14000), new ChipInfo(ChipType.Coin, 14000))},
            { 5, new DailyAwardMap( 5, new ChipInfo(ChipType.FatherChip, 20), new ChipInfo(ChipType.IBDash, 6))},
            { 6, new DailyAwardMap( 6, new ChipInfo(ChipType.Gem, 240), new ChipInfo(ChipType.Gem, 240))} ,
            { 0, new DailyAwardMap( 0, new ChipInfo(ChipType.Coin,20000), new ChipInfo(ChipType.Coin,20000))},    //例外len=7时 (7 % 7 == 0)
        };

        // Swaps the static table only for this call and restores it afterwards, so later normal
        // claims use the standard amounts. If today was already claimed, the early return still
        // leads to the restore.
        IDictionary<int, DailyAwardMap> normalAwardMap = DailyLogPanel.dayAndCoinMapNew;
        DailyLogPanel.dayAndCoinMapNew = dayAndCoinMapNew;

        this.Invoke_GetTodayAward();
        DailyLogPanel.dayAndCoinMapNew = normalAwardMap;
    }


    void getTodayAward()
    {
        // Hides every icon, then shows only the one that matches the granted type.
        for (int i = 0; i < AwardIcon.Length; i++)
        {
            AwardIcon[i].SetActive(false);
        }

        // All seven weekday keys exist, so any `DayOfWeek` value finds an entry.
        DailyAwardMap tDailyAwardMap = ExMethod.GetValueByKey( dayAndCoinMapNew, today );

        ChipType tType = tDailyAwardMap.AwardBefore.CType;
        ChipInfo tInfo = tType.IsRoleChip() ? ( this.RoleState(tType) ? tDailyAwardMap.AwardBefore : tDailyAwardMap.AwardAfter ) : tDailyAwardMap.AwardBefore;
        GameRunningData.m_pIns.AcceptReward(tInfo);

        // Icon slots by type: `Coin` 0, `IBPlane` 1, `IBDash` 2, `FatherChip` 3, `Gem` 4. Other
        // types only log an error.
        if (tInfo.CType == ChipType.IBPlane)
        {
            AwardIcon[1].SetActive(true);
            ExMethod.SetText(AwardNumber,"梦想起航X2");
        }
        else if (tInfo.CType == ChipType.IBDash)
        {
            AwardIcon[2].SetActive(true);
            ExMethod.SetText(AwardNumber,"极限冲刺X3");
        }
        else if (tInfo.CType == ChipType.Coin)
        {
            AwardIcon[0].SetActive(true);
            ExMethod.SetText(AwardNumber,"金币X"+tInfo.CCount);
        }
        else if (tInfo.CType == ChipType.Gem)
        {
            AwardIcon[4].SetActive(true);
            ExMethod.SetText(AwardNumber,"宝石X"+tInfo.CCount);
        }
        else if (tInfo.CType == ChipType.FatherChip)
        {
            AwardIcon[3].SetActive(true);
            ExMethod.SetText(AwardNumber,"图图爸爸碎片X"+tInfo.CCount);
        }
        else
        {
            Debug.LogError("error with today is:" + today + "\t" + tInfo.CType);
        }
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // Re-read after `RecordThisDayLog` incremented it, so the progress bar includes today.
        int thisWeekSignNumber = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0);
        updateProgressBar(thisWeekSignNumber);
    }

    /// <summary>
    /// Returns true as soon as any hero mapped to this chip type is `UNLOCK`. An empty hero list
    /// returns false. The cast keeps the chip's numeric value.
    /// </summary>
    public bool RoleState(ChipType _chipType)
    {
        StudyItemType tStudyItemType = (StudyItemType)_chipType;
        bool tState = false;

        IList<int> tHeroTypeList = RolePropertyManager.m_pIns.GetHeroTypeByChipType( tStudyItemType );
        for( int i = 0 ; i < tHeroTypeList.Count ; ++i )
        {
            if( HERO_STATE.UNLOCK == GameRunningData.m_pIns.LoadedHeroInfoMap[ tHeroTypeList[i] ].RoleRunningInfoObj.HeroState )
            {
                tState = true;
                break;
            }
        }

        return tState;
    }

    //进度条
#region Params of Progress

    //本周签到奖励
    [SerializeField]
    public GameObject[] AwardToDay;

    //七天进度百分比
    public UILabel AwardNumber;
    public NGUIProgressBar AwardProBar;
    public UILabel AwardLabel;
    /// <summary>
    /// Fraction of the bar by sign-in count; only counts 4 to 7 have entries.
    /// </summary>
    private static readonly Dictionary<int, float> progressValueMap = new Dictionary<int, float> {
	    {4, 0.22f},
	    {5, 0.5f},
	    {6, 0.8f},
	    {7, 1f},
    };
#endregion

    void updateProgressBar(int _day)
    {
        // `tAddupAward` changes only at counts 3, 5 and 7, and only when the first award's type is
        // a role chip. At any other count it keeps its previous value.
        AddupAwardMap tAddupAwardMap = ExMethod.GetValueByKey( DailyLogPanel.dayAndAddupAwardMapNew , _day );

        if (null != tAddupAwardMap)
        {
            ChipType tType = tAddupAwardMap.AwardBefore.ChipObj.CType;

            if( tType.IsRoleChip() )
            {
                tAddupAward = RoleState(tType) ? tAddupAwardMap.AwardBefore : tAddupAwardMap.AwardAfter;
            }
        }

        
        ExMethod.SetValue(AwardProBar,ExMethod.GetValueByKey( progressValueMap, _day ));
        
        // `AwardToDay` needs at least 8 entries. When `dadHave` is true it uses slots 0 to 2 for
        // the milestone plus slot 6; otherwise slots 3 to 5 plus slot 7. For example, a count of 4
        // shows slot 1 or slot 4.
        if (dadHave)
        {
            for (int i = 0; i < AwardToDay.Length; i++)
            {
                AwardToDay[i].SetActive(false);
            }
            if (_day < 3)
            {
                AwardToDay[0].SetActive(true);
            }
            else if (_day < 5)
            {
                AwardToDay[1].SetActive(true);
            }
            else
            {
                AwardToDay[2].SetActive(true);
            }
            AwardToDay[6].SetActive(true);
        }
        else
        {
            for (int i = 0; i < AwardToDay.Length; i++)
            {
                AwardToDay[i].SetActive(false);
            }
            if (_day < 3)
            {
                AwardToDay[3].SetActive(true);
            }
            else if (_day < 5)
            {
                AwardToDay[4].SetActive(true);
            }
            else
            {
                AwardToDay[5].SetActive(true);
            }
            AwardToDay[7].SetActive(true);
        }

    }


    //PANEl LogAward  每日奖励
    [SerializeField]
    public GameObject LogAward;
    public TweenScale LogAwardTween;
    //每日奖励图标集合,用于挑选显示其中某一个
    public GameObject[] AwardIcon;

    void showLogAwardPop()
    {
        LogAward.SetActive(true);
        this.LogAwardTween.PlayForward();

    }
    public void Invoke_LogAwardOK()
    {
        LogAward.SetActive(false);

        //VIP以上直接弹出廉价礼包
        if( Singleton<VipRunningData>.Instance.CurVipLevel > 0 )
        {
            PopPackageLogic.m_pIns.ShowDailyGetAwardPanel();
        }
        //进入累加奖励逻辑
        else if( ShowAddUpLogAwardPop() )
        {
            InitPanelLogic.m_pIns.Invoke_EnterActivityCenter();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    //加成奖励
    public AddupAward tAddupAward;

    /// <summary>
    /// Set in `ShowDailyLog` from `RoleState`.
    /// </summary>
    public bool dadHave = false;

    //PANEL__  连续登陆天数额外奖励
    [SerializeField]
    public GameObject AddUpLogAward;
    public TweenScale AddUpLogAwardTween;
    public GameObject[] AddUpLogAwardIcon;

    /// <summary>
    /// Returns false after opening the box reward at counts 3, 5 or 7. Otherwise it restores the
    /// init panel, unregisters this panel and returns true so the caller enters the activity
    /// center.
    /// </summary>
    public bool ShowAddUpLogAwardPop()
    {
        int _day = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber", 0);

        if( System.Array.IndexOf( speciallyDay, _day) != -1)
        {
            showAddUpLogAwardPop(_day);
            return false;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
        UILogic.m_pIns.UnRegistPanel(PANEL_NAME.DAILYLOG_PANEL);

        return true;
    }
    void showAddUpLogAwardPop(int _day)
    {
        // Uses the `tAddupAward` chosen by the last `updateProgressBar` call.
        getAddUpLogAward(_day);
        this.AddUpLogAwardTween.PlayForward();
    }
    void getAddUpLogAward(int _day)
    {
        // Blocks `Invoke_CloseOpenBox` until `PlayGetAnim` re-enables it, 4.4 seconds later.
        this.MaskClick = false;
        PopPackageLogic.m_pIns.DisplayVipTip( false );
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = true;
        // Returns the chip type and amount granted from the box, which fill the middle slot and
        // the random item below.
        KeyValuePair<ChipType,int> tOutcomeChip = GameRunningData.m_pIns.AcceptReward( this.tAddupAward );
        //播放宝箱开启声音与动画表现
        BoxAnimation.SetActive(true);
        Mask.SetActive (false);
        SoundController.m_pIns.PlaySoundByName("OpenBox");
        StartCoroutine("PlayGetAnim");

        //头部未知项为钻石
        AddRewardItem1.spriteName = ChipTypeMap[ChipType.Gem];
        //中间未知项为实际通过宝箱获得的宝物
        AddRewardItem2.spriteName = ChipTypeMap[tOutcomeChip.Key];
        //尾项为确认的固定宝物
        AddRewardItem3.spriteName = ChipTypeMap[this.tAddupAward.ChipObj.CType];

        this.addItemNum1 = this.tAddupAward.Gem;
        this.addItemNum2 = tOutcomeChip.Value;
        this.addItemNum3 = this.tAddupAward.ChipObj.CCount;

        RandomItem.spriteName = ChipTypeMap[tOutcomeChip.Key];
        // The name comes from the box configuration for this award's box type and the drawn chip.
        ExMethod.SetText(this.text_RandItemName,BoxManager.m_pIns.ConfigInfo.ConfigInfoMap[this.tAddupAward.BType].BoxInfoMap[tOutcomeChip.Key].Name +"x"+this.addItemNum2);
        
        ExMethod.SetText(this.text_addItemNum1,"x"+this.addItemNum1);
        ExMethod.SetText(this.text_addItemNum2,"x"+this.addItemNum2);
        ExMethod.SetText(this.text_addItemNum3,"x"+this.addItemNum3);
    }

    /// <summary>
    /// After 3.2 seconds it shows the item animation; after a further 1.2 seconds it allows closing
    /// and stops the box sound.
    /// </summary>
    IEnumerator PlayGetAnim()
    {
        yield return new WaitForSeconds(3.2f);
        RandomItem.MakePixelPerfect();
        GetItemAnim.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        this.MaskClick = true;
        SoundController.m_pIns.StopSound("OpenBox");
    }


    #region 宝箱开启UI
    /// <summary>
    /// The box animation.
    /// </summary>
    public GameObject BoxAnimation;
    /// <summary>
    /// The get item animation.
    /// </summary>
    public GameObject GetItemAnim;
    /// <summary>
    /// The add reward item sprite.
    /// </summary>
    public UISprite AddRewardItem1;
    public UISprite AddRewardItem2;
    public UISprite AddRewardItem3;
    public UISprite RandomItem;
    /// <summary>
    /// The text rand temnumber.
    /// </summary>
    public UILabel text_RandtemNumber;
    /// <summary>
    /// The text rand item name.
    /// </summary>
    public UILabel text_RandItemName;
    /// <summary>
    /// The text add item_num1,2,3.
    /// </summary>
    public UILabel text_addItemNum1;
    public UILabel text_addItemNum2;
    public UILabel text_addItemNum3;
    /// <summary>
    /// The add item number1,2,3.
    /// </summary>
    private int addItemNum1;
    private int addItemNum2;
    private int addItemNum3;
    /// <summary>
    /// The chip type map.
    /// </summary>
    public IDictionary<ChipType,string> ChipTypeMap = new Dictionary<ChipType, string>(){
        { ChipType.Gem,"ICON_A few lollipop"},
        { ChipType.Coin,"ICON_Gold"},
        { ChipType.IBDash,"ICON_Pusher"},
        { ChipType.IBMoreHP,"ICON_Encourage"},
        { ChipType.IBPlane,"ICON_Start running"},
        { ChipType.SugarChip,"Fragment_Mianhuatang"},
        { ChipType.MeiXianChip,"Fragment_Meixian"},
        { ChipType.FatherChip,"Fragment_Dad"},
        { ChipType.IPShield,"ICON_Protection cover" },
        { ChipType.IPHealHP,"ICON_Bottle" },
        { ChipType.IPDash,"ICON_Jet rocket" },

    };
    public Transform textItem;
    #endregion

	public GameObject Mask;
    public bool MaskClick;
	/// <summary>
	/// Invokes the close open box.
	/// </summary>
	public void Invoke_CloseOpenBox()
	{
        // Ignored until `PlayGetAnim` finishes.
        if (!this.MaskClick)
        {
            return;
        }

        this.GetItemAnim.SetActive(false);
        this.BoxAnimation.SetActive(false);
        this.Mask.SetActive(true);
        this.AddUpLogAward.SetActive(true);
        SoundController.m_pIns.StopSound("OpenBox");
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
        // Calling this hides the `AddUpLogAward` panel again, restores the previous panel and
        // enters the activity center.
        this.Invoke_AddUpLogAwardOK();

	}
    #region 累加奖励
    /// <summary>
    /// 累加奖励领取后关闭累加奖励面板
    /// </summary>
    public void Invoke_AddUpLogAwardOK()
    {
        AddUpLogAward.SetActive(false);
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");

        InitPanelLogic.m_pIns.Invoke_EnterActivityCenter();
    }
    #endregion


}
