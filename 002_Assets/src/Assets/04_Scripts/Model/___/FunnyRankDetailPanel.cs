/*
 * Fills a rank-detail view from one FunnyRankItem: player name and avatar, current and
 * previous-season rank with medal icons, role name, level and outfit, the award for that rank, and
 * the counts of first, second and third places. The methods that read the stored item, such as
 * RefreshBtnShow and the role and suit button handlers, need Init to have run first. Award data
 * comes from FunnyRankLogic, which picks the current or last season's table by the item's season
 * ID. The role view is handed to CharacterManager and CameraController, and Awake publishes the
 * panel through the static m_pIns.
 */
using System;
using GameLogicNew.RoleLogicNew;
using LitJson;
using UnityEngine;

public class FunnyRankDetailPanel : RankDetailPanel
{

    /// <summary>
    /// Set in Awake to the most recently awakened panel; null until then.
    /// </summary>
    public static FunnyRankDetailPanel m_pIns = null;

    #region UI Comp
    [SerializeField]
    protected UILabel count1stTxt;
    [SerializeField]
    protected UILabel count2ndTxt;
    [SerializeField]
    protected UILabel count3rdTxt;

    [SerializeField]
    protected UISprite rankAwardIcon;
    [SerializeField]
    protected UILabel rankAwardTxt;
    [SerializeField]
    protected UISprite lastRankIconTitle;
    [SerializeField]
    protected UILabel rankDescTxt;

    [SerializeField]
    protected UILabel rankAwardCountTxt;

    [SerializeField]
    protected UILabel lastRankLeftTxt;

    [SerializeField]
    protected UILabel lastRankRightTxt;

    /// <summary>
    /// Shown only when the item's UID equals the logged-in account's UID, as set at the end of
    /// Init.
    /// </summary>
    [SerializeField]
    protected Transform uObj;
    #endregion
    private void Awake()
    {
        m_pIns = this;
    }
    FunnyRankItem item;
    public void Init(FunnyRankItem _item)
    {
        item = _item;

        ExMethod.SetText(userNameTxt, _item.UName);
        ExMethod.SetSpriteDynamicMax(userIcon, ATLAS_TYPE.NONE, _item.IconName, 55);
        userIconBG.spriteName = item.IsSelf ? "UI_Check box" : "UI_Ordinary frame";

        var _chefType = (CK_ChefType)item.RoleType;

        ExMethod.SetText(roleName, _chefType.GetDesc());

        // Ranks below 4 show the medal icon and its name with a count of one; other ranks hide the
        // icon, and rankAwardTxt is not rewritten in that case.
        if (_item.CurRank < 4)
        {
            rankAwardIcon.gameObject.SetActive(true);
            ExMethod.SetSpriteDynamicMax(rankAwardIcon, ATLAS_TYPE.NONE, FunnyRankViewItem.GetIconName(_item.CurRank), 107);
            ExMethod.SetText(rankAwardTxt, FunnyRankViewItem.GetRankName(_item.CurRank) + "x1");
        }
        else
        {
            rankAwardIcon.gameObject.SetActive(false);
        }

        ExMethod.SetText(rankTxt, string.Format("第{0}名", _item.CurRank));

        // A negative previous-season rank shows placeholder text and no icon; zero and above print
        // the rank, with a medal only below 4.
        if (_item.LastSeasonRank < 0)
        {
            ExMethod.SetText(lastRankTxt, "暂无");
            lastRankIconTitle.gameObject.SetActive(false);
        }
        else
        {
            if (_item.LastSeasonRank <4)
            {
                lastRankIconTitle.gameObject.SetActive(true);
                ExMethod.SetSpriteDynamicMax(lastRankIconTitle, ATLAS_TYPE.NONE, FunnyRankViewItem.GetIconName(_item.LastSeasonRank), 58);
            }
            else
            {
                lastRankIconTitle.gameObject.SetActive(false);
            }

            ExMethod.SetText(lastRankTxt, string.Format("第{0}名", _item.LastSeasonRank));
        }


        ExMethod.SetText(roleNameTxt, RolePropertyManager.m_pIns.GetRoleName(_item.RoleType));

        ExMethod.SetText(roleLevelTxt, "LV." + _item.RoleLevel);

        // DecorateInfo holds a one-based outfit number that is turned into a single-bit
        // CLOTH_INDEX_TYPE flag: "1" gives 1<<0 = 1, and "3" gives 1<<2 = 4. Int32.Parse throws on
        // a non-numeric string, and it runs before the "1" check below.
        var _clothTemp = (CLOTH_INDEX_TYPE)(1 << (System.Int32.Parse(_item.DecorateInfo) - 1));

        // Outfit 1 shows fixed text instead of a ClothInfo lookup.
        if (_item.DecorateInfo.Equals("1"))
        {
            ExMethod.SetText(roleClothTxt, "普通装");
        }
        else
        {
            var _decorateKind = Singleton<ClothInfo>.Instance.GetClothInfo(_item.RoleType, _clothTemp);

            ExMethod.SetText(roleClothTxt, _decorateKind.ClothName);
        }

        RefreshBtnShow();

        // The award table follows the item's season: when its CurSeasonID, stamped by
        // FunnyRankItemManager.FillSeasonID, differs from the running season, the last season's
        // table is used, still keyed by CurRank.
        RankAwardItem _awardItem = Singleton<FunnyRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(item.CurRank);

        if(_item.CurSeasonID != Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.SeasonID)
        {
            _awardItem = Singleton<FunnyRankLogic>.Instance.LastRankAwardManager.GetAwardByRank(item.CurRank);
        }

        // A null award switches to the no-award block and clears awardNameTxt.
        if (_awardItem != null)
        {
            haveTrueAward.SetActive(true);
            haveNoTrueAward.SetActive(false);
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, _awardItem.AwardType, ATTACHICON_TYPE.RANK_DETAIL);
            if (_awardItem.AwardType == ChipType.Lantern)
            {
                additionalAwardIcon.gameObject.SetActive(true);
            }
            else
            {
                additionalAwardIcon.gameObject.SetActive(false);
            }
            if (_item.CurRank < 4)
            {
                // The font size is only set for ranks below 4; the other branch leaves the label's
                // size as it was.
                rankDescTxt.fontSize = 19;

                ExMethod.SetText(awardNameTxt, _awardItem.AwardType.GetDesc() + "x" + _awardItem.AwardCount);
            }
            else
            {
                ExMethod.SetText(awardNameTxt, _awardItem.AwardType.GetDesc() + "x" + _awardItem.AwardCount);
            }
        }
        else
        {
            haveNoTrueAward.SetActive(true);
            haveTrueAward.SetActive(false);
            ExMethod.SetText(awardNameTxt, string.Empty);
        }


        // Passes the role type, max-level flag and raw outfit string to CharacterManager, then
        // resets and sets the camera through CameraController.
        CharacterManager.m_pIns.ShowHeroDetailInfoModel(_item.RoleType, _item.IsMaxLevel, _item.DecorateInfo);
        CharacterManager.m_pIns.RankPanelChangeModel(_item.RoleType);
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

        ExMethod.SetText(count1stTxt, "x" + item.Count1st);
        ExMethod.SetText(count2ndTxt, "x" + item.Count2nd);
        ExMethod.SetText(count3rdTxt, "x" + item.Count3rd);
        uObj.gameObject.SetActive(item.UID.Equals(UserAccount.Instance.UID));
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }


    public bool IsXiaoMing()
    {
        return item.RoleType == GameLogicNew.RoleLogicNew.HeroType.ShuaZi;
    }

    public void Invoke_GetRoleBtn()
    {
        UnLockCharacterWin.m_pInstance.OnEnter(item.RoleType);
    }

    public void Invoke_GetSuitBtn()
    {
        // Uses the same one-based-to-bit conversion as Init; the popup opens only when that suit
        // is not unlocked, and otherwise the click does nothing.
        var _clothTemp = (CLOTH_INDEX_TYPE)(1 << (System.Int32.Parse(item.DecorateInfo) - 1));

        if (!Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, _clothTemp))
        {
            SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(item.RoleType, _clothTemp);
        }
    }

    public void RefreshBtnShow()
    {
        // Reads the role's state from GameRunningData: HERO_STATE.UNLOCK shows the buy-role
        // button, and any other state shows the owned marker. The suit pair follows SuitManager's
        // unlock check for the item's outfit.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[item.RoleType].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            buyRoleBtn.SetActive(true);
            haveRoleObj.SetActive(false);
        }
        else
        {
            buyRoleBtn.SetActive(false);
            haveRoleObj.SetActive(true);
        }



        var _clothTemp = (CLOTH_INDEX_TYPE)(1 << (System.Int32.Parse(item.DecorateInfo) - 1));

        if (Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, _clothTemp))
        {
            buySuitBtn.SetActive(false);
            haveSuitObj.SetActive(true);
        }
        else
        {
            buySuitBtn.SetActive(true);
            haveSuitObj.SetActive(false);
        }
    }

}
