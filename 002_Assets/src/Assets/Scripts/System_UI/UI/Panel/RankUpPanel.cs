/*
 * Animates a rank rise. Init shows the other entry in the upper view and the old entry in the
 * lower view, then after 0.9 s swaps the lower view to the new entry. When the bring-in tween
 * finishes, the rise animation plays, and the confirm button appears once the clip ends.
 * Confirming returns to the ranking panel and shows the current or previous list, depending on
 * whether the season is running.
 */
using UnityEngine;

public class RankUpPanel : BaseWin
{
    public static RankUpPanel m_pIns = null;

    [SerializeField]
    protected RankViewItem lastRankViewItem;
    [SerializeField]
    protected RankViewItem curRankViewItem;
    [SerializeField]
    protected NGUIButton confirmBtn;

    //上升的动画
    [SerializeField]
    protected Animation rankUpAnim;

    //记录界面打开的过程中排行信息对象
    private RankItem curRankInfo;

    private void Awake()
    {
        m_pIns = this;
        GetComponent<TweenPosition>().SetOnFinished(new EventDelegate(this, "OnBringInFinished"));
    }
    
    public void Init(RankItem _curLastRankinfo, RankItem _curRankInfo, RankItem _otherRankInfo)
    {
        curRankInfo = _curRankInfo;
        lastRankViewItem.Init(_otherRankInfo);
        curRankViewItem.Init(_curLastRankinfo);
        // The old rank minus the new rank is the rise, so moving from 12 to 5 adds 7.
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Rank_Up_TotalNumber, _curLastRankinfo.CurRank - _curRankInfo.CurRank, true);
        Singleton<AchieveCollectManager>.Instance.CheckSmallAndUpdateItem(AchieveType.Achieve_Rank_Number, _curRankInfo.CurRank);
        confirmBtn.gameObject.SetActive(false);
        rankUpAnim.Rewind();
        // changeInfo and rankUpAnimEnd are called by name, so renaming either method stops its
        // call.
        Invoke("changeInfo", .9f);   //此刻的达到顶端的状态
    }

    private void changeInfo()
    {
        curRankViewItem.Init(curRankInfo);
    }

    public void OnBringInFinished()
    {
        rankUpAnim.Play();
        Invoke("rankUpAnimEnd", rankUpAnim.clip.length);
    }
    private void rankUpAnimEnd()
    {
        confirmBtn.gameObject.SetActive(true);
    }
    public void Invoke_Confirm()
    {
        UILogic.m_pIns.BringLastPanelIn();
        if (Singleton<ClientRankLogic>.Instance.BInActivity)
            RankPanel.m_pIns.Invoke_ShowCurRankLst();
        else
            RankPanel.m_pIns.Invoke_ShowLastRankLst();
    }
}
