/*
 * Fills one row of the funny rank list from a FunnyRankItem: the name, the score with the season's
 * unit text, the avatar, a rank badge or number, the reward for that rank and a crown for a
 * top-three rank last season. Init picks the current or last season's theme and reward table from
 * FunnyRankLogic. Invoke_Detail asks the server for the player's details. On success the response
 * fills the same item and the detail panel opens; on failure the loading animation is hidden and a
 * retry message is shown.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 滑动框的子项
/// </summary>
public class FunnyRankViewItem : ViewItem<FunnyRankItem>
{
    /// <summary>
    /// 获取用户名的文本
    /// </summary>
    [SerializeField] private UILabel unameTxt = null;
    /// <summary>
    /// 获取用户积分的文本
    /// </summary>
    [SerializeField] private UILabel uScoreTxt = null;
    /// <summary>
    /// 排名的图片
    /// </summary>
    [SerializeField] private UISprite uRankIcon = null;
    /// <summary>
    /// 排名的文本
    /// </summary>
    [SerializeField] private UILabel uRankTxt = null;
    [SerializeField] private UISprite uIcon = null;
    /// <summary>
    /// 可以领取奖励的图片
    /// </summary>
    [SerializeField] private UISprite awardIcon = null;
    [SerializeField] private UISprite foodMenuBG = null;
    /// <summary>
    /// 无领取奖励的
    /// </summary>
    [SerializeField] private UILabel awardIconNone = null;
    /// <summary>
    /// 领取奖励的数量
    /// </summary>
    [SerializeField] private UILabel awardCount = null;
    [SerializeField] private GameObject detailObj = null;
    [SerializeField] private UISprite lastRankIcon = null;

    // 对于数据的初始化
    public override void Init(FunnyRankItem _item)
    {
        base.Init(_item);
        FunnyRank funnyRank;
        // The theme comes from the current season when the current list is shown and from last
        // season otherwise; its DialogContent is the suffix for every score shown in this row.
        if (Singleton<FunnyRankLogic>.Instance.IsCurFunnyRankLst)
        {
            funnyRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme);
        }
        else
        {
            funnyRank = Singleton<FunnyRankData>.Instance.GetFunyRankInfo(Singleton<FunnyRankLogic>.Instance.LastRankSeasonInfo.FunnyRankTheme);
        }
        string content = funnyRank.DialogContent;

        if (_item == null || _item.UName==null)
        {
            unameTxt.SetText(string.Empty);
            // An empty row shows a zero score, no rank and "无" for the reward, with the detail
            // button hidden. It returns early, so the avatar and the last-season crown are not
            // touched on this path.
            uScoreTxt.SetText("0"+ content);
            detailObj.SetActive(false);
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, ChipType.None, ATTACHICON_TYPE.RANK_ALONE);
            awardIconNone.SetText("无");
            awardCount.SetText(string.Empty);
            uRankIcon.gameObject.SetActive(false);
            uRankTxt.SetText("暂无排名");
            return;
        }
        unameTxt.SetText(item.UName);
        uScoreTxt.SetText(item.CurScore +content);
        uIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, item.IconName, 50);
        // The detail button is only shown for a positive score, which is the same condition
        // Invoke_Detail checks before sending a request.
        detailObj.SetActive(item.CurScore>0);
        if (item.CurRank < 0)//未上榜
        {
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, ChipType.None, ATTACHICON_TYPE.RANK_ALONE);
            awardIconNone.SetText("无");
            awardCount.SetText(string.Empty);
            uRankIcon.gameObject.SetActive(false);
            uRankTxt.SetText("暂无排名");
        }
        else
        {
            RankAwardItem rankAwardItem=Singleton<FunnyRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(item.CurRank);
            // A row from another season uses last season's reward table when one exists; otherwise
            // the current table's result stands.
            if(_item.CurSeasonID!= Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.SeasonID && Singleton<FunnyRankLogic>.Instance.LastRankAwardManager!=null)
            {
                rankAwardItem = Singleton<FunnyRankLogic>.Instance.LastRankAwardManager.GetAwardByRank(item.CurRank);
            }
            // Ranks below 4 get a badge sprite named from the rank (rank 2 becomes "Icon_Num2");
            // higher ranks show the number as text instead.
            if (item.CurRank< 4)
            {
                uRankIcon.gameObject.SetActive(true);
                uRankIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE, "Icon_Num" + item.CurRank, 65);
                uRankTxt.SetText(string.Empty);
            }
            else
            {
                uRankIcon.gameObject.SetActive(false);
                uRankTxt.SetText(item.CurRank.ToString());
            }
            // The food menu background is hidden first and only re-shown in the food menu branch,
            // so a reused row never keeps it from an earlier item.
            foodMenuBG.gameObject.SetActive(false);
            if (rankAwardItem != null)
            {
                MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, rankAwardItem.AwardType, ATTACHICON_TYPE.RANK_ALONE);
                if (rankAwardItem.AwardType.IsJDROrCR())
                {
                    // The amount is the second underscore-separated part of the enum member's
                    // name, so a member named in the form Prefix_50 shows "50元".
                    awardCount.SetText(string.Format("{0}元",rankAwardItem.AwardType.ToString().Split('_')[1]));
                    awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -2, awardIcon.transform.localPosition.z);
                }
                else if (rankAwardItem.AwardType.IsEntity())
                {
                    awardCount.SetText(string.Empty);
                    awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -8, awardIcon.transform.localPosition.z);
                }
                else if (rankAwardItem.AwardType.IsFoodMenu())
                {
                    // The width is fixed at 60 and the height follows the sprite's aspect ratio.
                    awardIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    awardIcon.width = 60;
                    foodMenuBG.gameObject.SetActive(true);
                    awardCount.SetText("x" + rankAwardItem.AwardCount);
                    awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -2, awardIcon.transform.localPosition.z);
                }
                else
                {
                    awardCount.SetText("x" + rankAwardItem.AwardCount);
                    awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -2, awardIcon.transform.localPosition.z);
                }
                awardIconNone.SetText(string.Empty);
            }
            else
            {   
                MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, ChipType.None, ATTACHICON_TYPE.RANK_ALONE);
                awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -8, awardIcon.transform.localPosition.z);
                awardIconNone.SetText("无");
                awardCount.SetText(string.Empty);
            }
        }

        // The crown only shows for last-season ranks 1 to 3. Zero or negative means there is no
        // last-season rank.
        if (item.LastSeasonRank > 0 && item.LastSeasonRank < 4)
        {
            lastRankIcon.gameObject.SetActive(true);
            lastRankIcon.SetSpriteDynamicMax(ATLAS_TYPE.NONE,GetIconName(item.LastSeasonRank), 45);
        }
        else
        {
            lastRankIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 1 maps to gold and 2 to silver; every other value falls through to copper, and the caller
    /// only passes 3 here.
    /// </summary>
    public static string GetIconName(int _lastRank)
    {
        if (_lastRank == 1)
            return "icon_Gold";
        else if (_lastRank == 2)
            return "icon_silver";
        else return "icon_copper";
    }

    /// <summary>
    /// Same mapping as GetIconName, but it returns the crown's display name instead of a sprite
    /// name.
    /// </summary>
    public static string GetRankName(int _lastRank)
    {
        if (_lastRank == 1)
            return "金皇冠";
        else if (_lastRank == 2)
            return "银皇冠";
        else return "铜皇冠";
    }

    public void Invoke_Detail()
    {
        // A request needs a non-empty UID and a positive score. The loading animation starts right
        // after the request is sent.
        if(item.UID!= null&& !item.UID.Equals(string.Empty) && item.CurScore>0)
        {
            Singleton<ServerLogic>.Instance.GetFunnyDetailInfo(item.UID, item.CurSeasonID, getDetailInfoSuccess, getDetailInfoFail);
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);
        }
    }

    private void getDetailInfoSuccess(string _param)
    {
        // The response is split on '|' and the second part is parsed as JSON, so "a|{...}" fills
        // the item from "{...}".
        item.FillValue(JsonMapper.ToObject(_param.Split('|')[1]));
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        // The detail panel is brought in and the list panel pushed before
        // FunnyRankDetailPanel.Init gets the freshly filled item.
        UILogic.m_pIns.BringIn(PANEL_NAME.FUNNYRANKDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
        FunnyRankDetailPanel.m_pIns.Init(item);
    }

    private void getDetailInfoFail(string _param)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        PopPackageLogic.m_pIns.ShowRequestFail("获取详细信息失败，请稍后重试！");
    }
}
