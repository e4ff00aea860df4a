/*
 * Fills one ranking row from a RankItem: name, score, head icon, rank badge or number, and the
 * award for that rank. A null entry, or one without a name, shows an empty row, and a negative
 * rank shows none for both rank and award. Invoke_Detail requests the player's details from the
 * server, writes them into the same RankItem and opens the detail panel.
 */
using UnityEngine;

public class RankViewItem : ViewItem<RankItem>
{
    //昵称
    [SerializeField]
    private UILabel unameTxt;

    //总成绩
    [SerializeField]
    private UILabel uScoreTxt;

    //排名Icon文本
    [SerializeField]
    private UISprite uRankIcon;

    //排名（文本）
    [SerializeField]
    private UILabel uRankTxt;

    //用户头像
    [SerializeField]
    private UISprite uIcon;

    //奖励信息
    [SerializeField]
    private UISprite awardIcon;

    [SerializeField]
    private UISprite foodMenuBG;

    [SerializeField]
    private UILabel awardIconNone;

    [SerializeField]
    private UILabel awardCount;

    //详细信息显示对象
    [SerializeField]
    private GameObject detailObj;

    public override void Init(RankItem _item)
    {
        base.Init(_item);
        // A null UName also covers a fresh entry whose Init returned early because rank was
        // missing.
        if (_item == null || _item.UName == null)
        {
            ExMethod.SetText(unameTxt, string.Empty);
            ExMethod.SetText(uScoreTxt, "0");
            detailObj.SetActive(false);
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, ChipType.None, ATTACHICON_TYPE.RANK_ALONE);
            ExMethod.SetText(awardIconNone, "无");
            ExMethod.SetText(awardCount, string.Empty);
            uRankIcon.gameObject.SetActive(false);
            ExMethod.SetText(uRankTxt, "无");
        }
        else
        {
            ExMethod.SetText(unameTxt, item.UName);
            ExMethod.SetText(uScoreTxt, item.CurScore);
            ExMethod.SetSpriteDynamicMax(uIcon, ATLAS_TYPE.NONE, item.IconName, ICONMAX.PNG_ICON_MAX_DEFAULT);
            // The detail button appears only for a positive score, matching the check in
            // Invoke_Detail.
            detailObj.SetActive(item.CurScore > 0);
            // A negative rank means unranked, so both rank and award read as none.
            if (item.CurRank < 0)
            {
                MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, ChipType.None, ATTACHICON_TYPE.RANK_ALONE);
                ExMethod.SetText(awardIconNone, "无");
                ExMethod.SetText(awardCount, string.Empty);
                uRankIcon.gameObject.SetActive(false);
                ExMethod.SetText(uRankTxt, "无");
            }
            else
            {
                // The award comes from the current-season table unless the entry belongs to
                // another season and a previous-season table exists; in that case the same rank is
                // looked up there.
                RankAwardItem awardInfo = Singleton<ClientRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(item.CurRank);
                if (_item.CurSeasonID != Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.SeasonID && Singleton<ClientRankLogic>.Instance.LastRankAwardManager != null)
                    awardInfo = Singleton<ClientRankLogic>.Instance.LastRankAwardManager.GetAwardByRank(item.CurRank);
                // Ranks 0 to 3 use a sprite named Icon_Num plus the rank, so rank 2 uses
                // Icon_Num2; higher ranks show the number as text.
                if (item.CurRank < 4)
                {
                    uRankIcon.gameObject.SetActive(true);
                    ExMethod.SetSpriteDynamicMax(uRankIcon, ATLAS_TYPE.NONE, "Icon_Num" + item.CurRank.ToString(),ICONMAX.PNG_ICON_MAX_MINI);
                    ExMethod.SetText(uRankTxt, string.Empty);
                }
                else
                {
                    uRankIcon.gameObject.SetActive(false);
                    ExMethod.SetText(uRankTxt, item.CurRank.ToString());
                }
                // Hidden on every fill and shown only for food menu awards, so a row refilled with
                // another award does not keep it.
                foodMenuBG.gameObject.SetActive(false);
                if (awardInfo != null)
                {
                    MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, awardInfo.AwardType, ATTACHICON_TYPE.RANK_ALONE);
                    // Each award kind sets its own count text and icon height: -2 for this branch
                    // and the plain-count branch, and -8 for entity and food menu awards.
                    if (ExMethods.IsJDROrCR(awardInfo.AwardType))
                    {
                        // The count is the part after the first underscore in the award type's
                        // name, followed by 元; a type named Prefix_10 would show 10元.
                        ExMethod.SetText(awardCount, awardInfo.AwardType.ToString().Split('_')[1] + "元");
                        awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -2.0f, awardIcon.transform.localPosition.z);
                    }
                    else if (ExMethods.IsEntity(awardInfo.AwardType))
                    {
                        ExMethod.SetText(awardCount, string.Empty);
                        awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -8.0f, awardIcon.transform.localPosition.z);
                    }
                    else if (ExMethods.IsFoodMenu(awardInfo.AwardType))
                    {
                        // Width is fixed at 60 with the height following the width, and the food
                        // menu background is shown behind it.
                        awardIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                        awardIcon.width = 60;
                        foodMenuBG.gameObject.SetActive(true);
                        ExMethod.SetText(awardCount, "x" + awardInfo.AwardCount);
                        awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -8.0f, awardIcon.transform.localPosition.z);
                    }
                    else
                    {
                        ExMethod.SetText(awardCount, "x" + awardInfo.AwardCount);
                        awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -2.0f, awardIcon.transform.localPosition.z);
                    }
                    ExMethod.SetText(awardIconNone, string.Empty);
                }
                else
                {
                    // With no award for this rank, an empty icon is set at the lower height and
                    // the none text is shown.
                    MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, ChipType.None, ATTACHICON_TYPE.RANK_ALONE);
                    awardIcon.transform.localPosition = new Vector3(awardIcon.transform.localPosition.x, -8.0f, awardIcon.transform.localPosition.z);
                    ExMethod.SetText(awardIconNone, "无");
                    ExMethod.SetText(awardCount, string.Empty);
                }
            }
        }
    }

    public void Invoke_Detail()
    {
        // Requests details only for a non-empty UID and a positive score; the loading animation
        // runs until one of the callbacks hides it.
        if (item.UID != null && !item.UID.Equals(string.Empty) && item.CurScore > 0)
        {
            Singleton<ServerLogic>.Instance.GetDetailInfo(item.UID, item.CurSeasonID,getDetailInfoSuccess, getDetailInfoFail);
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);
        }
    }

    private void getDetailInfoSuccess(string _param)
    {
        // The reply is split on '|' and its second part parsed as JSON. FillValue writes role,
        // level and decoration into this same RankItem, which the detail panel then receives.
        item.FillValue(LitJson.JsonMapper.ToObject(_param.Split('|')[1]));
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        UILogic.m_pIns.BringIn(PANEL_NAME.RANKDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        RankDetailPanel.m_pIns.Init(item);
    }
    private void getDetailInfoFail(string _param)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        // Hides the loading animation and asks the player to retry later.
        PopPackageLogic.m_pIns.ShowRequestFail("获取详细信息失败，请稍后重试！");
    }
}
