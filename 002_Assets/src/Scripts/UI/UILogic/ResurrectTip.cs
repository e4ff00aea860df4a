/*
 * Drives the revive popup shown when a run ends. ShowResurrectTipReal decides which free or paid
 * revive option the title labels present, then hands off to the sibling ResurrectTipView, which
 * picks the role or suit offered for purchase. The flags it writes on MainPanelLogic and
 * GameUIController, such as b_mIsVipRelive and haveShowResurrect, stay set after it returns. The
 * remaining methods forward button clicks to PayManager or MainPanelLogic, and deactivating the
 * object closes the banner ad.
 */
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;
using UnityEngine;

/// <summary>
/// 复活界面显示逻辑
/// </summary>
[RequireComponent(typeof(ResurrectTipView))]
public class ResurrectTip : MonoBehaviour 
{
    public UILabel FreeReadVideo_TitleTxt       ;
    public GameObject FreeVideo_Pic             ;
    public UILabel fuhuo_TitleTxt               ;
    public GameObject AnswerGlass_Pic           ;   
    public GameObject FirstBuyReliveaAward      ;

    [SerializeField]
    private UILabel rescurrectDescTxt;
    [SerializeField]
    private UILabel rescurrectCountTxt;
    public UILabel VipReliveTimes_Text;
    /// <summary>
    /// Writes the caller's string into the remaining-revive label as given; ShowResurrectTipReal
    /// also overwrites this label with its own computed count.
    /// </summary>
    public void SetReviveCount(string _str)
    {
        rescurrectCountTxt.SetText(_str);
    }
    private ResurrectTipView _curResurrectView;
    /// <summary>
    /// Caches the ResurrectTipView on first access; RequireComponent guarantees one exists on this
    /// object.
    /// </summary>
    protected ResurrectTipView curResurrectView
    {
        get
        {
            if (null == _curResurrectView)
            {
                _curResurrectView = GetComponent<ResurrectTipView>();
            }
            return _curResurrectView;
        }
    }

    /// <summary>
    /// 注册界面管理器管理动效
    /// </summary>
    public void RegistTween()
    {
        // Null slots in the serialized array are skipped, so empty entries left in the inspector
        // are allowed.
        for (int i = 0; i < playTweenArr.Length; i++)
        {
            if (playTweenArr[i] != null)
            {
                Singleton<InitPanelData>.Instance.RegistTween(playTweenArr[i]);
            }
        }
    }

    [SerializeField]
    private UIPlayTween[] playTweenArr;

    public UILabel SuperResurrectTxt;
    /// <summary>
    /// Sets the super-revive price label once, when the component first starts; later openings
    /// don't rewrite it.
    /// </summary>
    private void Start()
    {
        SuperResurrectTxt.SetText("¥4.00可购买");
    }

    /// <summary>
    /// 显示复活界面
    /// 有可供复活的角色，随机显示复活角色
    /// 无，显示蒙版颜色的某个默认的角色
    /// </summary>
    public void ShowResurrectTipReal()
    {
        Debug.LogError("ShowResurrectTipReal");
        gameObject.SetActive(true);
        FirstBuyReliveaAward.SetActive(false);
        VipReliveTimes_Text.gameObject.SetActive(false);

        // Cleared first so that only the VIP branch below can turn it on; every other path leaves
        // it false.
        MainPanelLogic.m_pIns.b_mIsVipRelive = false;
        // In rank mode with no revives left, the options and view are not set up and the no-revive
        // result is taken straight away.
        if (Singleton<GameModeControl>.Instance.IsInRankMode()&&!Singleton<PrixLogic>.Instance.CanRevive_Rank)
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
            return;
        }
        rescurrectDescTxt.gameObject.SetActive(Singleton<GameModeControl>.Instance.IsInRankMode());
        // The remaining count is the rank limit minus revives used, e.g. a limit of 3 with 1 used
        // shows 2. The label is filled outside rank mode too, though the description is hidden
        // there.
        rescurrectCountTxt.SetText((Singleton<RankConfigManager>.Instance.LimitReviveCount - Singleton<PrixLogic>.Instance.CurReviveCount).ToString());
        MainPanelLogic.m_pIns.HideAllBuyDialog();
        AnswerGlass_Pic.SetActive(false);
        FreeVideo_Pic.SetActive(false);
        GameUIController.m_pIns.haveShowResurrect = true;

        // Branches are checked in priority order: tutorial revive, then the unused daily free
        // revive (TodayfreeResurrect below 1), then VIP free revives, then a rewarded video, and
        // finally a plain confirm with no free offer.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive)
        {
            FreeReadVideo_TitleTxt.SetText("免费复活");
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
            FreeReadVideo_TitleTxt.transform.localPosition = new Vector3(0, -90, 0);
        }
        else if (GamePlayerPrefsData.Instance.TodayfreeResurrect < 1)
        {
            FreeReadVideo_TitleTxt.SetText("每日免费复活");
            FreeReadVideo_TitleTxt.transform.localPosition = new Vector3(0, -90, 0);
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
        }
        else if (Singleton<VipRunningData>.Instance.CanRevive())
        {
            VipReliveTimes_Text.gameObject.SetActive(true);
            MainPanelLogic.m_pIns.b_mIsVipRelive = true;
            VipReliveTimes_Text.SetText(Singleton<VipRunningData>.Instance.FreeReviveCount);
            FreeReadVideo_TitleTxt.SetText("VIP免费复活");
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
        }
        else
        {
            if (Singleton<ADStrategy>.Instance.isVideoRevive())
            {
                FreeVideo_Pic.SetActive(true);
                // The title is moved 14 units right only in this branch, where the video icon is
                // shown; the other branches put it back at the origin.
                fuhuo_TitleTxt.transform.localPosition = new Vector3(14, 0, 0);
                fuhuo_TitleTxt.SetText("复活");
                FreeReadVideo_TitleTxt.SetText("观看视频免费复活!");
            }
            else
            {
                VipReliveTimes_Text.gameObject.SetActive(false);
                FreeVideo_Pic.SetActive(false);
                fuhuo_TitleTxt.transform.localPosition = new Vector3(0, 0, 0);
                fuhuo_TitleTxt.SetText("确定");
                FreeReadVideo_TitleTxt.SetText(string.Empty);
            }
        }
        //去除SVIP, 在VIP调用此处

        PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.Relive, true);
        // Role or suit selection in the view happens after the title texts are settled; during the
        // tutorial the view returns without selecting.
        curResurrectView.Show();
        MainPanelLogic.m_pIns.Mask.SetActive(true);

        // The interstitial ad is skipped for the tutorial revive.
        if (!GameUIController.m_pIns.IsTutorialRevive)
        {
            Singleton<ADStrategy>.Instance.Invoke_ShowChapingAdv(100);
        }
    }

    /// <summary>
    /// 展示的角色索引
    /// </summary>
    public int showRoleIndex
    {
        get
        {
            return curResurrectView.ShowRoleIndex;
        }
        // Writes through to the view and caps the value at HeroType.XiaoMei; values below the
        // first hero are stored unchanged.
        set
        {
            curResurrectView.ShowRoleIndex = value;
            if (curResurrectView.ShowRoleIndex > RoleLogicNew.HeroType.XiaoMei)
            {
                curResurrectView.ShowRoleIndex = RoleLogicNew.HeroType.XiaoMei;
            }
        }
    }

    /// <summary>
    /// IOS审核锁按钮
    /// </summary>
    public void RefreshLockBtn()
    {
        curResurrectView.RefreshLockBtn();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 购买复活
    /// </summary>
    public void Invoke_BuyRevive()
    {
        PayManager.m_pIns.Invoke_BuyRevive();
    }

    /// <summary>
    /// 购买转盘次数
    /// </summary>
    public void Invoke_BuySuperRevive()
    {
        // Ignored while a forced revive is in progress, the same guard the view's unlock buttons
        // use.
        if (MainPanelLogic.m_pIns.IsForceRevive)
        {
            return;
        }

        PayManager.m_pIns.Invoke_BuySuperRevive();
    }

    /// <summary>
    /// 不复活了
    /// </summary>
    public void Invoke_ResurrectNoReturn()
    {
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
    }

    /// <summary>
    /// The banner ad is closed whenever the popup is deactivated, including through Hide.
    /// </summary>
    private void OnDisable()
    {
        Singleton<ADStrategy>.Instance.closeBannerAdv();
    }
}
