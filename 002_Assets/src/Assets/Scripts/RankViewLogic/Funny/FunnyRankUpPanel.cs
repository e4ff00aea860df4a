/*
 * Plays the rank-up reveal. Init shows the next player's entry and the player's previous rank,
 * then swaps in the new rank after 0.9 seconds. When the slide-in tween finishes, rankUpAnim
 * plays, and the confirm button appears once the clip ends. Confirm returns to the previous panel
 * and redraws FunnyRankPanel in whichever view matches whether a season is running. Init also
 * reports rank achievements.
 */
using UnityEngine;

public class FunnyRankUpPanel : RankUpPanel
{
    #region 初始化
    #region Unity API
    /// <summary>
    /// 单例模式
    /// </summary>
    public static FunnyRankUpPanel m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
        // The delegate is bound by method name, so OnBringInFinished must keep that name and stay
        // public.
        this.GetComponent<TweenPosition>().SetOnFinished(new EventDelegate(this, "OnBringInFinished"));
    }
    #endregion

    #region 数据
    [SerializeField]
    protected FunnyRankViewItem lastFunnyRankViewItem;

    [SerializeField]
    protected FunnyRankViewItem curFunnyRankViewItem;

    /// <summary>
    /// Kept so that the delayed changeInfo can show the new rank.
    /// </summary>
    private FunnyRankItem curFunnyRankInfo;
    #endregion

    #region 初始化
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_curLastRankinfo"></param>
    /// <param name="_curRankInfo"></param>
    public void Init(FunnyRankItem _curLastRankinfo, FunnyRankItem _curRankInfo, FunnyRankItem _otherRankInfo)
    {
        curFunnyRankInfo = _curRankInfo;
        lastFunnyRankViewItem.Init(_otherRankInfo);
        curFunnyRankViewItem.Init(_curLastRankinfo);
        // The confirm button stays hidden until rankUpAnimEnd, and the animation is rewound so it
        // replays from the start.
        confirmBtn.gameObject.SetActive(false);
        rankUpAnim.Rewind();
        Singleton<InvokeManager>.Instance.Invoke(0.9f, changeInfo);
        // Adds the number of places gained: going from rank 8 to rank 5 adds 3.
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Rank_Up_TotalNumber, _curLastRankinfo.CurRank - _curRankInfo.CurRank, true);
        Singleton<AchieveCollectManager>.Instance.CheckSmallAndUpdateItem(AchieveType.Achieve_FunnyRank_Number, _curRankInfo.CurRank);
    }

    private void changeInfo()
    {
        curFunnyRankViewItem.Init(curFunnyRankInfo);
    }
    public void OnBringInFinished()
    {
        rankUpAnim.Play();
        // The callback is invoked by string name after the clip's length, so renaming
        // rankUpAnimEnd silently breaks it.
        Invoke("rankUpAnimEnd", rankUpAnim.clip.length);
    }
    private void rankUpAnimEnd()
    {
        confirmBtn.gameObject.SetActive(true);
    }
    #endregion
    #endregion
    #region UI事件
    public void Invoke_Confirm()
    {
        UILogic.m_pIns.BringLastPanelIn();
        if (Singleton<FunnyRankLogic>.Instance.BInActivity)
        {
            FunnyRankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
        else
        {
            FunnyRankPanel.m_pIns.Invoke_ShowLastRankLst();
        }
    }
    #endregion
}
