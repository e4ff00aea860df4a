/*
 * Holds the client's gift and billing switches as one shared object. Each role gift has a display
 * state plus a finger-guide flag. UpdateGiftStateSuccess copies states from a server list while
 * the current minute of the day falls inside an active weekly period, and InitGiftStateFail resets
 * them all to A with guides off. UpdatePopStrategy picks the billing type from dated windows in
 * PopStrategyLst. Both updaters cache the window they found and recheck it on each later call, and
 * a newly found window only takes effect on the following call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class RoleGiftManager
{
    /// <summary>
    /// Shortcut to the shared object kept by Singleton&lt;RoleGiftManager&gt;.
    /// </summary>
    public static RoleGiftManager Instance { get { return Singleton<RoleGiftManager>.Instance; } }
    /// <summary>
    /// Master switch for the role gift getters below: while it is false they report X whatever
    /// state is stored.
    /// </summary>
    public bool CanShowGodGift = true;//是否可以显示神性礼包

    //电信巨龙天神柯南等爱情礼包的显示和隐藏
    public GIFT_STATE_TYPE EnableGodGift
    { 
        get 
        {
            // The stored state survives while hidden, so setting CanShowGodGift back to true
            // restores it at once.
            return CanShowGodGift ? enableGodGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableGodGift = value;
        }
    }
    /// <summary>
    /// A is the state these gifts hold until UpdateGiftStateSuccess or InitGiftStateFail sets them.
    /// </summary>
    private GIFT_STATE_TYPE enableGodGift = GIFT_STATE_TYPE.A;
    
    /// <summary>
    /// Finger-guide flags pair with each gift state and are set by the same two methods; unlike the
    /// states, CanShowGodGift does not hide them.
    /// </summary>
    public bool EnableGodFingerGuid
    {
        get
        {
            return enableGodFingerGuid;
        }
        set
        {
            enableGodFingerGuid = value;
        }
    }
    private bool enableGodFingerGuid;
    
    public GIFT_STATE_TYPE EnableGodnessGift
    {
        get
        {
            return CanShowGodGift ? enableGodnessGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableGodnessGift = value;
        }
    }    
    private GIFT_STATE_TYPE enableGodnessGift = GIFT_STATE_TYPE.A;

    public bool EnableGodnessFingerGuid
    {
        get
        {
            return enableGodnessFingerGuid;
        }
        set
        {
            enableGodnessFingerGuid = value;
        }
    }
    private bool enableGodnessFingerGuid;
    
    public GIFT_STATE_TYPE EnableKeNanGift
    {
        get
        {
            return CanShowGodGift ? enableKeNanGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableKeNanGift = value;
        }
    }
    private GIFT_STATE_TYPE enableKeNanGift = GIFT_STATE_TYPE.A;

    public bool EnableKeNanFingerGuid
    {
        get
        {
            return enableKeNanFingerGuid;
        }
        set
        {
            enableKeNanFingerGuid = value;
        }
    }
    private bool enableKeNanFingerGuid;
    
    public GIFT_STATE_TYPE EnableLoveGift
    {
        get
        {
            return CanShowGodGift ? enableLoveGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableLoveGift = value;
        }
    }
    private GIFT_STATE_TYPE enableLoveGift = GIFT_STATE_TYPE.A;
    
    public bool EnableLoveFingerGuid
    {
        get
        {
            return enableLoveFingerGuid;
        }
        set
        {
            enableLoveFingerGuid = value;
        }
    }
    private bool enableLoveFingerGuid;

    /// <summary>
    /// Unlike the role gifts above, the VIP and gem-buy states are not hidden by CanShowGodGift.
    /// </summary>
    public GIFT_STATE_TYPE CurVIPGiftType
    {
        get
        {
            return curVIPGiftType;
        }
        private set
        {
            curVIPGiftType = value;
        }
    }
    private GIFT_STATE_TYPE curVIPGiftType = GIFT_STATE_TYPE.A;

    public bool EnableVIPFingerGuid
    {
        get
        {
            // Rolls again on every read: Range(0, 100) yields 0 to 99, so with VipFingerPro at 30
            // about 30% of reads return true, 100 always passes and 0 never does. Two reads in a
            // row can disagree.
            return enableVIPFingerGuid && UnityEngine.Random.Range(0, 100) < VipFingerPro;
        }
        set
        {
            enableVIPFingerGuid = value;
        }
    }
    private bool enableVIPFingerGuid;
    
    public GIFT_STATE_TYPE CurGemBuyGift
    {
        get
        {
            return curGemBuyGift;
        }
        private set
        {
            curGemBuyGift = value;
        }
    }
    private GIFT_STATE_TYPE curGemBuyGift = GIFT_STATE_TYPE.A;
    
    public bool EnableGemBuyFingerGuid
    {
        get
        {
            return enableGemBuyFingerGuid;
        }
        set
        {
            enableGemBuyFingerGuid = value;
        }
    }
    private bool enableGemBuyFingerGuid;

    /// <summary>
    /// The plain switches from here on have public setters and no logic; their values are set from
    /// outside this class.
    /// </summary>
    public bool EnableGiftPop
    {
        get
        {
            return enableGiftPop;
        }
        set
        {
            enableGiftPop = value;
        }
    }
    private bool enableGiftPop;

    public bool AllowShowPayInPausePanel
    {
        get
        {
            return allowShowPayInPausePanel;
        }
        set
        {
            allowShowPayInPausePanel = value;
        }
    }
    private bool allowShowPayInPausePanel;

    public bool AllowEnterLevelWhenFull
    {
        get
        {
            return allowEnterLevelWhenFull;
        }
        set
        {
            allowEnterLevelWhenFull = value;
        }
    }
    private bool allowEnterLevelWhenFull;

    public bool AllowShowActivityCenter
    {
        get
        {
            return allowShowActivityCenter;
        }
        set
        {
            allowShowActivityCenter = value;
        }
    }
    private bool allowShowActivityCenter;

    public bool EnableFingerGuid
    {
        get
        {
            return enableFingerGuid;
        }
        set
        {
            enableFingerGuid = value;
        }
    }
    private bool enableFingerGuid;

    public bool EnableComplain
    {
        get
        {
            return enableComplain;
        }
        set
        {
            enableComplain = value;
        }
    }
    private bool enableComplain;
    
    /// <summary>
    /// Read side of the billing choice made by UpdatePopStrategy; it starts as HIGH_BILLING.
    /// </summary>
    public BILLING_TYPE CurPopBillingType
    {
        get
        {
            return curPopBillingType;
        }
        private set
        {
            curPopBillingType = value;
        }
    }

    /// <summary>
    /// Windows are half-open: a strategy covers StartTime up to, but not including, FinishTime.
    /// While the cached strategy still covers _curTime, its billing type is applied. Once it
    /// lapses, the list is searched in order and the first covering entry is cached, but its
    /// billing type is only applied on the next call.
    /// </summary>
    public void UpdatePopStrategy(System.DateTime _curTime)
    {
        if (existPopStrategy)
        {
            if (_curTime >= activePopStrategy.StartTime && _curTime < activePopStrategy.FinishTime)
            {
                CurPopBillingType = activePopStrategy.BillingType;
            }
            else
            {
                existPopStrategy = false;
            }
        }
        if (!existPopStrategy)
        {
            for (int i = 0; i < PopStrategyLst.Count; i++)
            {
                if (_curTime >= PopStrategyLst[i].StartTime && _curTime < PopStrategyLst[i].FinishTime)
                {
                    existPopStrategy = true;
                    activePopStrategy = PopStrategyLst[i];
                    break;
                }
            }
        }
        if (!existPopStrategy)
        {
            // After a lapse with no replacement found, this sets HIGH_BILLING in the same call.
            CurPopBillingType = BILLING_TYPE.HIGH_BILLING;
        }
    }

    /// <summary>
    /// True while activePopStrategy holds a window found by UpdatePopStrategy.
    /// </summary>
    private bool existPopStrategy;

    /// <summary>
    /// Only meaningful while existPopStrategy is true; its window decides whether the cache still
    /// holds.
    /// </summary>
    private PopStrategy activePopStrategy;
    
    private BILLING_TYPE curPopBillingType = BILLING_TYPE.HIGH_BILLING;

    /// <summary>
    /// Searched in order, so when windows overlap the earlier entry wins.
    /// </summary>
    public IList<PopStrategy> PopStrategyLst = new List<PopStrategy>();

    public bool AllowShowPKLottery
    {
        get
        {
            return allowShowPKLottery;
        }
        set
        {
            allowShowPKLottery = value;
        }
    }
    private bool allowShowPKLottery;

    public bool EnableShowFloatGift
    {
        get
        {
            return enableShowFloatGift;
        }
        set
        {
            enableShowFloatGift = value;
        }
    }
    private bool enableShowFloatGift;

    public bool EnableBillingView
    {
        get
        {
            return enableBillingView;
        }
        set
        {
            enableBillingView = value;
        }
    }
    private bool enableBillingView;

    public bool EnableFilmADView
    {
        get
        {
            return enableFilmADView;
        }
        set
        {
            enableFilmADView = value;
        }
    }
    private bool enableFilmADView;

    public int VipFingerPro
    {
        get
        {
            return vipFingerPro;
        }
        set
        {
            vipFingerPro = value;
        }
    }
    /// <summary>
    /// Percentage chance, 0 to 100, used by EnableVIPFingerGuid; the default of 100 means the
    /// stored flag alone decides.
    /// </summary>
    private int vipFingerPro = 100;

    /// <summary>
    /// Playboy, clown, mars and magic gifts follow the same pattern: the stored state is hidden as
    /// X while CanShowGodGift is false.
    /// </summary>
    public GIFT_STATE_TYPE EnablePlayboyGift
    {
        get
        {
            return CanShowGodGift ? enablePlayboyGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enablePlayboyGift = value;
        }
    }
    private GIFT_STATE_TYPE enablePlayboyGift = GIFT_STATE_TYPE.A;

    public bool EnablePlayboyFingerGuid
    {
        get
        {
            return enablePlayboyFingerGuid;
        }
        set
        {
            enablePlayboyFingerGuid = value;
        }
    }
    private bool enablePlayboyFingerGuid;

    public GIFT_STATE_TYPE EnableClownGift
    {
        get
        {
            return CanShowGodGift ? enableClownGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableClownGift = value;
        }
    }
    private GIFT_STATE_TYPE enableClownGift = GIFT_STATE_TYPE.A;

    public bool EnableClownFingerGuid
    {
        get
        {
            return enableClownFingerGuid;
        }
        set
        {
            enableClownFingerGuid = value;
        }
    }
    private bool enableClownFingerGuid;

    public GIFT_STATE_TYPE EnableMarsGift
    {
        get
        {
            return CanShowGodGift ? enableMarsGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableMarsGift = value;
        }
    }
    private GIFT_STATE_TYPE enableMarsGift = GIFT_STATE_TYPE.A;

    public bool EnableMarsFingerGuid
    {
        get
        {
            return enableMarsFingerGuid;
        }
        set
        {
            enableMarsFingerGuid = value;
        }
    }
    private bool enableMarsFingerGuid;

    public GIFT_STATE_TYPE EnableMagicGift
    {
        get
        {
            return CanShowGodGift ? enableMagicGift : GIFT_STATE_TYPE.X;
        }
        private set
        {
            enableMagicGift = value;
        }
    }
    private GIFT_STATE_TYPE enableMagicGift = GIFT_STATE_TYPE.A;

    public bool EnableMagicFingerGuid
    {
        get
        {
            return enableMagicFingerGuid;
        }
        set
        {
            enableMagicFingerGuid = value;
        }
    }
    private bool enableMagicFingerGuid;
    
    /// <summary>
    /// Construction is private; the shared object is reached through Instance.
    /// </summary>
    private RoleGiftManager() { }

    /// <summary>
    /// existActiveGift and activeRoleGift cache the weekly period found by the last search in
    /// UpdateGiftStateSuccess.
    /// </summary>
    private bool existActiveGift;
    
    private RoleGiftInfo activeRoleGift;

    public void UpdateGiftStateSuccess(IList<RoleGiftInfo> _timePeriodLst, IList<RoleGiftStateInfo> _stateLst, System.DateTime _curTime)
    {
        // Minutes since midnight: 14:30 gives 30 + 14 * 60 = 870, the unit compared with each
        // period's StartTime and FinishTime.
        int curTime = _curTime.Minute + _curTime.Hour * 60;
        if (existActiveGift)
        {
            // Once cached, a period is checked against the minute only; its weekday is tested just
            // during the search further down.
            if (curTime >= activeRoleGift.StartTime && curTime < activeRoleGift.FinishTime)
            {
                // Entries are applied in list order, so a later entry for the same gift type
                // overrides an earlier one; types not listed keep their current values.
                for (int j = 0; j < _stateLst.Count; j++)
                {
                    if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.GOD_GIFT)
                    {
                        EnableGodGift = _stateLst[j].CurGiftState;
                        EnableGodFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.GODNESS_GIFT)
                    {
                        EnableGodnessGift = _stateLst[j].CurGiftState;
                        EnableGodnessFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.IRONFACE_GIFT)
                    {
                        EnableKeNanGift = _stateLst[j].CurGiftState;
                        EnableKeNanFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.LOVE_GIFT)
                    {
                        EnableLoveGift = _stateLst[j].CurGiftState;
                        EnableLoveFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.VIP_GIFT)
                    {
                        // Setting EnableVIPFingerGuid stores the raw flag; the random percentage
                        // check only happens when it is read.
                        CurVIPGiftType = _stateLst[j].CurGiftState;
                        EnableVIPFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.GEMBUY_GIFT)
                    {
                        CurGemBuyGift = _stateLst[j].CurGiftState;
                        EnableGemBuyFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.PLAYBOY_GIFT)
                    {
                        EnablePlayboyGift = _stateLst[j].CurGiftState;
                        EnablePlayboyFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.CLOWN_GIFT)
                    {
                        EnableClownGift = _stateLst[j].CurGiftState;
                        EnableClownFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.MARS_GIFT)
                    {
                        EnableMarsGift = _stateLst[j].CurGiftState;
                        EnableMarsFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else if (_stateLst[j].CurGiftType == ROLEGIFT_TYPE.MAGIC_GIFT)
                    {
                        EnableMagicGift = _stateLst[j].CurGiftState;
                        EnableMagicFingerGuid = _stateLst[j].CurFingerState;
                    }
                    else
                    {
                        // Unknown gift types are logged and skipped; the rest of the list is still
                        // applied.
                        MyDebug.LogError("ROLEGIFT_TYPE ERROR:\t\t" + _stateLst[j].CurGiftType);
                    }
                }
            }
            else
            {
                // Dropping the cache falls through to the search below in this same call, but
                // states are not copied until the next call finds the new period cached.
                existActiveGift = false;
            }
        }
        if (!existActiveGift)
        {
            // The first period matching today's weekday and containing the current minute wins. If
            // none matches, every gift keeps the state it had, since nothing here resets them.
            for (int i = 0; i < _timePeriodLst.Count; i++)
            {
                if (_timePeriodLst[i].WeekDayID == _curTime.DayOfWeek)
                {
                    if (curTime >= _timePeriodLst[i].StartTime && (curTime < _timePeriodLst[i].FinishTime))
                    {
                        existActiveGift = true;
                        activeRoleGift = _timePeriodLst[i];                        
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets every role gift, VIP and gem-buy state to A, all their finger guides to false, and
    /// the billing type to HIGH_BILLING. The cached periods, CanShowGodGift, VipFingerPro and the
    /// other boolean switches are left as they were.
    /// </summary>
    public void InitGiftStateFail()
    {
        EnableGodGift = GIFT_STATE_TYPE.A;
        EnableGodnessGift = GIFT_STATE_TYPE.A;
        EnableKeNanGift = GIFT_STATE_TYPE.A;
        EnableLoveGift = GIFT_STATE_TYPE.A;
        CurPopBillingType = BILLING_TYPE.HIGH_BILLING;
        EnableGodFingerGuid = false;
        EnableGodnessFingerGuid = false;
        EnableKeNanFingerGuid = false;
        EnableLoveFingerGuid = false;
        CurVIPGiftType = GIFT_STATE_TYPE.A;
        EnableVIPFingerGuid = false;
        CurGemBuyGift = GIFT_STATE_TYPE.A;
        EnableGemBuyFingerGuid = false;
        EnablePlayboyGift = GIFT_STATE_TYPE.A;
        EnableClownGift = GIFT_STATE_TYPE.A;
        EnablePlayboyFingerGuid = false;
        EnableClownFingerGuid = false;
        EnableMarsGift = GIFT_STATE_TYPE.A;
        EnableMagicGift = GIFT_STATE_TYPE.A;
        EnableMarsFingerGuid = false;
        EnableMagicFingerGuid = false;
    }
}
