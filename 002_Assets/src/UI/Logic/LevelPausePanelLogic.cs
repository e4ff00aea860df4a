/*
 * Drives the in-level pause panel. Enabling it ends the safe countdown and shifts the layout when
 * the film-ad view is on. InitShow, called separately, fills in the level name, goals, suit
 * preview and either a VIP strip or the reward-box row for LevelRoadConfigManager's current level.
 * The buttons exit, restart, resume or buy VIP, and the purchase callback reruns the
 * VIP-or-rewards choice.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelPausePanelLogic : BaseWin
{
    [SerializeField]
    protected Transform commonRoot;
    [SerializeField]
    protected Transform filmADRoot;
    [SerializeField]
    UILabel levelName;
    [SerializeField]
    UILabel firstGoalDesc;
    [SerializeField]
    UILabel secondGoalDesc;
    [SerializeField]
    UILabel thirdGoalDesc;
    [SerializeField]
    UISprite suitSpr;
    [SerializeField]
    UILabel suitName;

    [SerializeField]
    UISprite vipSpr;
    [SerializeField]
    UILabel vipDesc;

    [SerializeField]
    GameObject vipRoot;
    [SerializeField]
    GameObject goldBox;
    [SerializeField]
    GameObject jewelryBox;
    [SerializeField]
    GameObject RewardsGrid;
    [SerializeField]
    RewardBox[] arr_RewardBox;

    /// <summary>
    /// Sprite names are keyed by VIP level 0 to 2. updateVIPShow reads this map only for levels at
    /// most VIP2.
    /// </summary>
    readonly IDictionary<int, string> ViplevelTagMap = new Dictionary<int, string>() {
        { 0,"Icon_Gold Vip" },
        { 1,"Icon_Platinum Vip" },
        { 2,"Icon_Diamonds Vip" }
    };

    public static LevelPausePanelLogic m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }

    private void OnEnable()
    {
        CountDownLogic.m_pIns.OnSafeCountDownEnd();

        // With the film-ad view on, the common root moves by COMMON_PANEL_UP_OFFSET_Y and
        // filmADRoot is shown; otherwise the root sits at zero and filmADRoot is hidden.
        if (Singleton<RoleGiftManager>.Instance.EnableFilmADView)
        {
            commonRoot.localPosition = new Vector3(0, ExConstHelper.COMMON_PANEL_UP_OFFSET_Y, 0);
        }
        else
        {
            commonRoot.localPosition = Vector3.zero;
        }
        filmADRoot.gameObject.SetActive(Singleton<RoleGiftManager>.Instance.EnableFilmADView);
    }

    public void Invoke_ExitLevelGame()
    {
        UILogic.m_pIns.BringLastPanelIn();

        // Any active chest monster returns its item and is moved away; Invoke_RestartGame ends the
        // same way.
        if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic != null)
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.RecoveryChestMonsterItem();
            ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.MoveToFarAway();
        }
    }

    public void Invoke_RestartGame()
    {
        // Teardown and EndGame run first. Level info, the role, statistics and the scene start are
        // then re-initialised for CurLevelId, and only after that is the main panel shown and the
        // level restarted and started.
        CameraFocus.GameStartTruly = false;
        MBSystem.m_pIns.Reset();
        UILogic.m_pIns.HideItemProgress();
        BossViewLogic.m_pIns.HideHP();
        RoleRunLogic.m_pIns.Reset();
        GameUIController.m_pIns.EndGame();
        RoleControl.m_pIns.Reset();
        MainPanelLogic.m_pIns.surplusNumberInit();

        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        RoleControl.m_pIns.Init();
        LevelStatistic.m_pIns.Reset();

        Singleton<ScenStartController>.Instance.Init(SceneBuilder.m_pIns.FirstRoadType, RoleControl.m_pIns.InitSceneStart);

        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        GameUIController.m_pIns.RestartLevelGame();
        GameUIController.m_pIns.Invoke_StartLevelGame();
        SoundController.m_pIns.PlaySoundByName("Button");

        if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic != null)
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.RecoveryChestMonsterItem();
            ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.MoveToFarAway();
        }
        Singleton<BounceTrickManager>.Instance.Reset();
    }

    public void Invoke_BackToGame()
    {
        UILogic.m_pIns.GameStartCloseUI();
        // Plays the first child TweenScale in reverse, starts the countdown, and pushes
        // LEVELPAUSE_PANEL after bringing in the main panel.
        this.transform.GetComponentInChildren<TweenScale>().PlayReverse();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        CountDownLogic.m_pIns.CountDownStart();
        UILogic.m_pIns.PushPanel(PANEL_NAME.LEVELPAUSE_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void InitShow()
    {
        LevelConfig levelconfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        levelName.SetText(levelconfig.LevelName);
        // Goals follow the same "X" substitution and boss row swap as the info panel. The suit is
        // hidden when the level has none, when it is unlocked, or on a recorded boss level once
        // isFirstPass(3) holds.
        firstGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelconfig.MajorGoal).GoalDesc.Replace("X", levelconfig.MajorParam.ToString()));

        if (levelconfig.MajorGoal.IsBoss())
        {
            secondGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelconfig.MinorGoal2).GoalDesc.Replace("X", levelconfig.MinorParam2.ToString()));
            thirdGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelconfig.MinorGoal1).GoalDesc.Replace("X", levelconfig.MinorParam1.ToString()));
        }
        else
        {
            secondGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelconfig.MinorGoal1).GoalDesc.Replace("X", levelconfig.MinorParam1.ToString()));
            thirdGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelconfig.MinorGoal2).GoalDesc.Replace("X", levelconfig.MinorParam2.ToString()));
        }

        updateVIPShow();
        var unlockSuitId = levelconfig.ClothID;
        if (unlockSuitId == ChipType.None)
        {
            suitSpr.gameObject.SetActive(false);
        }
        else if (Singleton<SuitManager>.Instance.SuitIsUnlock(unlockSuitId))
        {
            suitSpr.gameObject.SetActive(false);
        }
        else
        {
            if (levelconfig.MajorGoal.IsBoss())
            {
                if (!Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.ContainsKey(levelconfig.LevelID))
                {
                    showSuit(levelconfig, unlockSuitId);
                }
                else
                {
                    if (Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap[levelconfig.LevelID].isFirstPass(3))
                    {
                        suitSpr.gameObject.SetActive(false);
                    }
                    else
                    {
                        showSuit(levelconfig, unlockSuitId);
                    }
                }
            }
            else
            {
                showSuit(levelconfig, unlockSuitId);
            }
        }
    }
    private void showSuit(LevelConfig _levelConfig, ChipType _suitId)
    {
        suitSpr.gameObject.SetActive(true);
        suitName.SetText(Singleton<ClothInfo>.Instance.GetClothInfo(_levelConfig.ClothID).ClothName);
        suitSpr.SetAtlas((Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(_suitId) > (int)ROLE_TYPE.VIP ? ATLAS_TYPE.ADD1_ATLAS : ATLAS_TYPE.ADD2_ATLAS));
        suitSpr.spriteName = "Big_" + _suitId.ToString();
        // Third-star box: the argument is 1 with no running record, otherwise 1 or 0 by
        // IsFirstStarStateGiven(3). A JEWEL box lights jewelryBox; any other type lights goldBox.
        LevelRunningInfo levelRunningInfo = Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(_levelConfig.LevelID);
        LevelRewards levelrewards;
        if (levelRunningInfo == null)
        {
            levelrewards = Singleton<BoxContentManager>.Instance.GetLevelBox(_levelConfig.LevelID, 3, 1);
        }
        else
        {
            levelrewards = Singleton<BoxContentManager>.Instance.GetLevelBox(_levelConfig.LevelID, 3, levelRunningInfo.IsFirstStarStateGiven(3) ? 1 : 0);
        }
        jewelryBox.SetActive(levelrewards.BoxType == BOX_TYPE.JEWEL);
        goldBox.SetActive(levelrewards.BoxType != BOX_TYPE.JEWEL);
    }

    private void updateVIPShow()
    {
        // The VIP strip ends up shown only when pay display is allowed and the VIP level is at
        // most VIP2; otherwise the grid shows, and the reward boxes are filled either way.
        // Example: allowed at level 1 runs showLevelRewards(true), which shows the grid, then
        // showVipOrBox(true) swaps to the strip. Not allowed at level 3 runs
        // showLevelRewards(false), which briefly shows the strip, then showVipOrBox(false)
        // restores the grid.
        showLevelRewards((Singleton<RoleGiftManager>.Instance.AllowShowPayInPausePanel || Singleton<VipRunningData>.Instance.CurVipLevel <= (int)VIP_LEVEL.VIP2));

        if (!Singleton<RoleGiftManager>.Instance.AllowShowPayInPausePanel)
        {
            showVipOrBox(false);
            return;
        }
        int vipLv = Singleton<VipRunningData>.Instance.CurVipLevel;
        if (vipLv > (int)VIP_LEVEL.VIP2)
        {
            showVipOrBox(false);
            return;
        }
        showVipOrBox(true);
        vipSpr.spriteName = ViplevelTagMap[vipLv];
        // The daily free revive count comes from GetVipInfo(1).
        vipDesc.SetText("每天免费复活" + Singleton<VipRunningData>.Instance.GetVipInfo(1).ReviveFreeCount + "次！");
    }

    protected void showVipOrBox(bool _showVip)
    {
        // The grid is visible exactly when the VIP root is hidden.
        RewardsGrid.SetActive(!_showVip);
        vipRoot.SetActive(_showVip);
    }

    private void showLevelRewards(bool b)
    {
        showVipOrBox(!b);

        // challengeSort is 0 once LevelProgress reaches the current level and 1 before that:
        // progress 5 on level 3 gives 0, progress 2 gives 1. arr_RewardBox needs at least as many
        // entries as the list.
        int challengeSort = (Singleton<LevelRunningInfoManager>.Instance.LevelProgress >= Singleton<LevelRoadConfigManager>.Instance.CurLevelId) ? 0 : 1;
        List<LevelRewards> levelBoxList = Singleton<BoxContentManager>.Instance.GetLevelIndex(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, challengeSort);
        for (int i = 0; i < levelBoxList.Count; i++)
        {
            arr_RewardBox[i].Init(levelBoxList[i].BoxType);
        }
    }
    public void Invoke_BuyVip()
    {
        // updateVIPShow is passed to PopPackageLogic as the callback.
        PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy(updateVIPShow);
    }
}
