/*
 * Fills a detail window for one RankItem: name and icon, current and last-season rank and score,
 * role name, level and outfit, the award for that rank, the role model, and buy-or-owned controls
 * for the role and outfit. Awake publishes the instance in m_pIns. Init must run before the button
 * handlers, which read the stored item. The award comes from ClientRankLogic's current-season
 * table, or from the last season's table when the item belongs to another season.
 */
using GameLogicNew;
using UnityEngine;

public class RankDetailPanel : BaseWin
{
    #region 用户属性 排名 历史记录

    [SerializeField] protected UILabel roleName;

    [SerializeField] protected UILabel userNameTxt;
    [SerializeField] protected UISprite userIcon;
    [SerializeField] protected UISprite rankIcon;
    [SerializeField] protected UILabel rankTxt;
    [SerializeField] protected GameObject rankDesc;
    [SerializeField] protected UILabel highestScoreTxt;

    [SerializeField] protected UILabel roleDescTxt;
    [SerializeField] protected UILabel roleNameTxt;
    [SerializeField] protected UILabel roleLevelTxt;
    [SerializeField] protected UILabel roleClothTxt;

    [SerializeField] protected UISprite lastRankIcon;
    [SerializeField] protected UILabel lastRankTxt;
    [SerializeField] protected UILabel lastHighestScoreTxt;

    #endregion 用户属性 排名 历史记录

    #region 用户奖励

    [SerializeField] protected UISprite awardIcon;
    [SerializeField] protected UISprite additionalAwardIcon;
    [SerializeField] protected UILabel awardNameTxt;
    [SerializeField] protected UILabel awardDescTxt;

    #endregion 用户奖励

    #region 人物模型展示相关

    [SerializeField] protected Transform dollRootTrans;

    #endregion 人物模型展示相关

    #region 购买按钮

    [SerializeField] protected GameObject buyRoleBtn;

    [SerializeField] protected GameObject buySuitBtn;

    #endregion

    #region 已拥有显示

    [SerializeField] protected GameObject haveRoleObj;

    [SerializeField] protected GameObject haveSuitObj;

    #endregion

    [SerializeField] protected GameObject haveTrueAward;
    [SerializeField] protected GameObject haveNoTrueAward;

    public static RankDetailPanel m_pIns = null;

    [SerializeField] protected UISprite userIconBG;

    private RankItem item;

    private void Awake() {
        m_pIns = this;
    }

    public void Init(RankItem _item) {
        item = _item;
        ExMethod.SetText(userNameTxt, _item.UName);
        ExMethod.SetSpriteDynamicMax(userIcon, ATLAS_TYPE.NONE, _item.IconName, 55);
        // The player's own entry gets a different frame sprite.
        userIconBG.spriteName = item.IsSelf ? "UI_Check box" : "UI_Ordinary frame";
        // Ranks below 4, such as 1 to 3, use a sprite named Icon_Num plus the rank (rank 2 gives
        // Icon_Num2) and blank the number text; higher ranks show the number and the description
        // object.
        if (_item.CurRank < 4) {
            rankIcon.gameObject.SetActive(true);
            ExMethod.SetSpriteDynamicMax(rankIcon, ATLAS_TYPE.NONE, "Icon_Num" + _item.CurRank, 75);
            ExMethod.SetText(rankTxt, string.Empty);
            rankDesc.SetActive(false);
        }
        else {
            rankIcon.gameObject.SetActive(false);
            ExMethod.SetText(rankTxt, _item.CurRank.ToString());
            rankDesc.SetActive(true);
        }
        ExMethod.SetText(highestScoreTxt, _item.CurScore);

        // A negative last-season rank hides the icon and shows placeholder text in both
        // last-season fields.
        if (_item.LastSeasonRank < 0) {
            lastRankIcon.gameObject.SetActive(false);
            ExMethod.SetText(lastRankTxt, "暂无");
            ExMethod.SetText(lastHighestScoreTxt, "暂无");
        }
        else {
            if (_item.LastSeasonRank < 4) {
                lastRankIcon.gameObject.SetActive(true);
                ExMethod.SetSpriteDynamicMax(lastRankIcon, ATLAS_TYPE.NONE, "Icon_Num" + _item.LastSeasonRank, 75);
                ExMethod.SetText(lastRankTxt, string.Empty);
            }
            else {
                lastRankIcon.gameObject.SetActive(false);
                ExMethod.SetText(lastRankTxt, _item.LastSeasonRank.ToString());
            }

            ExMethod.SetText(lastHighestScoreTxt, _item.LastSeasonScore);
        }

        ExMethod.SetText(roleNameTxt, RolePropertyManager.m_pIns.GetRoleName(_item.RoleType));
        ExMethod.SetText(roleLevelTxt, "LV." + _item.RoleLevel);
        // DecorateInfo "1" gets the plain outfit label; any other value n maps to the flag 1 <<
        // (n-1), so "3" gives 4, and that outfit's name is looked up for the role.
        if (_item.DecorateInfo.Equals("1")) {
            ExMethod.SetText(roleClothTxt, "普通装");
        }
        else {
            CLOTH_INDEX_TYPE clothIndex = (CLOTH_INDEX_TYPE)(1 << (int.Parse(_item.DecorateInfo) - 1));
            ExMethod.SetText(roleClothTxt, Singleton<ClothInfo>.Instance.GetClothInfo(_item.RoleType, clothIndex).ClothName);
        }

        RefreshBtnShow();

        //奖励信息
        RankAwardItem awardInfo = Singleton<ClientRankLogic>.Instance.CurRankAwardManager.GetAwardByRank(item.CurRank);

        if (_item.CurSeasonID != Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo.SeasonID) {
            awardInfo = Singleton<ClientRankLogic>.Instance.LastRankAwardManager.GetAwardByRank(item.CurRank);
        }
            
        // With no award for this rank, the award texts are cleared and the no-award object is
        // shown instead.
        if (awardInfo != null) {
            ExMethod.SetText(awardDescTxt, "x" + awardInfo.AwardCount);
            haveTrueAward.SetActive(true);
            haveNoTrueAward.SetActive(false);
            ExMethod.SetText(awardNameTxt, awardInfo.AwardType.GetDesc());
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, awardInfo.AwardType, ATTACHICON_TYPE.RANK_DETAIL);
        }
        else {
            ExMethod.SetText(awardDescTxt, string.Empty);
            haveNoTrueAward.SetActive(true);
            haveTrueAward.SetActive(false);
            ExMethod.SetText(awardNameTxt, string.Empty);
        }

        // Shows the role model with the item's outfit, then resets and positions the camera
        // through CameraController.
        CharacterManager.m_pIns.ShowHeroDetailInfoModel(_item.RoleType, _item.IsMaxLevel, _item.DecorateInfo);
        CharacterManager.m_pIns.RankPanelChangeModel(_item.RoleType);

        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelUpgadeSetCamera();

        ky.gameObject.SetActive(item.UID.Equals(UserAccount.Instance.UID));
    }

    private void OnDisable() {
    }

    public void Invoke_Return() {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public bool IsXiaoMing()
    {
        return item.RoleType == GameLogicNew.RoleLogicNew.HeroType.ShuaZi;
    }

    public void Invoke_GetRoleBtn()
    {
        // Opens the role unlock window for the shown item's role type.
        UnLockCharacterWin.m_pInstance.OnEnter(item.RoleType);
    }

    public void Invoke_GetSuitBtn()
    {
        // Uses the same rank-to-flag conversion as Init; the buy popup opens only if that outfit
        // is still locked for the role.
        CLOTH_INDEX_TYPE clothIndex = (CLOTH_INDEX_TYPE)(1 << (int.Parse(item.DecorateInfo) - 1));
        if (!Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, clothIndex))
        {
            SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(item.RoleType, clothIndex);
        }
    }

    public void RefreshBtnShow()
    {
        // The role buy button shows only when the role's HeroState equals HERO_STATE.UNLOCK; any
        // other state shows the owned marker instead.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[item.RoleType].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
        {
            buyRoleBtn.SetActive(false);
            haveRoleObj.SetActive(true);
        }
        else
        {
            buyRoleBtn.SetActive(true);
            haveRoleObj.SetActive(false);
        }

        // Outfit controls follow SuitManager: an unlocked outfit shows the owned marker, and a
        // locked one shows the buy button.
        CLOTH_INDEX_TYPE clothIndex = (CLOTH_INDEX_TYPE)(1 << (int.Parse(item.DecorateInfo) - 1));
        if (Singleton<SuitManager>.Instance.SuitIsUnlock(item.RoleType, clothIndex))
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

    #region 引导隐藏

    [SerializeField] protected Transform ky;

    #endregion
}
