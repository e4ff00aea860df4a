/*
 * Shows the pre-level panel for the level in GameRunningData: its name, three goal texts, the box
 * type awarded for each star, and any suit the level can unlock. OnEnable rebuilds the display and
 * binds the gold and gem labels to currency change events. OnDisable and OnDestroy unbind them, so
 * handlers do not pile up when the panel is reopened. Starting the level copies the three
 * begin-item selections into LevelStatistic and LevelIBItemManager before GameUIController starts
 * the run, and then hides this panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelInfoPanelLogic : BaseWin
{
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
    LevelBeginItem firstLevelBeginItem;
    [SerializeField]
    LevelBeginItem secondLevelBeginItem;
    [SerializeField]
    LevelBeginItem thirdLevelBeginItem;

    LevelConfig levelConfig;
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;

    [SerializeField]
    GameObject[] oneStarAwardIcon;
    [SerializeField]
    GameObject[] twoStarAwardIcon;
    [SerializeField]
    GameObject[] threeStarAwardIcon;

    [SerializeField]
    GameObject hundredPercentGet;
    [SerializeField]
    GameObject haveOpportunityGet;

    /// <summary>
    /// Set in Awake to the instance that awoke last; it is null until one has.
    /// </summary>
    public static LevelInfoPanelLogic m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void Invoke_Return()
    {
        // Back navigation is ignored while the tutorial is enabled.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        UILogic.m_pIns.BringLastPanelIn();
    }

    private void OnEnable()
    {
        // Binding writes the current gold and gem values at once, so the counters are correct even
        // if no change event fires while the panel is open.
        initShow();
        bindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
    }

    private void OnDisable()
    {
        // Removing a handler that is not subscribed does nothing for C# delegates, so running this
        // again from OnDestroy after OnDisable does no harm.
        deBindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
    }

    private void OnDestroy()
    {
        deBindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
    }
    /// <summary>
    /// 初始化ui显示
    /// </summary>
    private void initShow()
    {
        // With no config set, this returns early and the previous display stays as it was. Every
        // "X" in a goal template becomes the goal's parameter, e.g. "Collect X coins" with
        // MajorParam 500 reads "Collect 500 coins". On boss levels the minor goals swap rows.
        levelConfig = GameRunningData.m_pIns.LevelConfig;
        if (levelConfig == null)
        {
            return;
        }
        levelName.SetText(levelConfig.LevelName);

        firstGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelConfig.MajorGoal).GoalDesc.Replace("X", levelConfig.MajorParam.ToString()));

        if (levelConfig.MajorGoal.IsBoss())
        {
            secondGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelConfig.MinorGoal2).GoalDesc.Replace("X", levelConfig.MinorParam2.ToString()));
            thirdGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelConfig.MinorGoal1).GoalDesc.Replace("X", levelConfig.MinorParam1.ToString()));
        }
        else
        {
            secondGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelConfig.MinorGoal1).GoalDesc.Replace("X", levelConfig.MinorParam1.ToString()));
            thirdGoalDesc.SetText(Singleton<BoxContentManager>.Instance.GetLevelGoalConfig(levelConfig.MinorGoal2).GoalDesc.Replace("X", levelConfig.MinorParam2.ToString()));
        }
        // 重置所有的宝箱
        resetAllBox();
        // With no running record, each star's box is requested with 1 as the third argument;
        // otherwise the argument is 1 or 0 by IsFirstStarStateGiven for that star. BoxType's
        // integer value indexes the icon arrays, so each array needs an entry for every BOX_TYPE
        // value.
        LevelRunningInfo levelRunningInfo = Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.GetValueByKey(levelConfig.LevelID);
        LevelRewards levelBox1;
        LevelRewards levelBox2;
        LevelRewards levelBox3;

        if (levelRunningInfo == null)
        {
            levelBox1 = Singleton<BoxContentManager>.Instance.GetLevelBox(levelConfig.LevelID, 1, 1);
            levelBox2 = Singleton<BoxContentManager>.Instance.GetLevelBox(levelConfig.LevelID, 2, 1);
            levelBox3 = Singleton<BoxContentManager>.Instance.GetLevelBox(levelConfig.LevelID, 3, 1);
        }
        else
        {
            levelBox1 = Singleton<BoxContentManager>.Instance.GetLevelBox(levelConfig.LevelID, 1, levelRunningInfo.IsFirstStarStateGiven(1) ? 1 : 0);
            levelBox2 = Singleton<BoxContentManager>.Instance.GetLevelBox(levelConfig.LevelID, 2, levelRunningInfo.IsFirstStarStateGiven(2) ? 1 : 0);
            levelBox3 = Singleton<BoxContentManager>.Instance.GetLevelBox(levelConfig.LevelID, 3, levelRunningInfo.IsFirstStarStateGiven(3) ? 1 : 0);
        }
        oneStarAwardIcon[(int)levelBox1.BoxType].SetActive(true);
        twoStarAwardIcon[(int)levelBox2.BoxType].SetActive(true);
        threeStarAwardIcon[(int)levelBox3.BoxType].SetActive(true);

        // The suit preview is hidden when the level has no suit or the suit is already unlocked.
        // On a recorded boss level it is also hidden once isFirstPass(3) holds; otherwise it is
        // shown.
        var unlockSuitId = levelConfig.ClothID;
        if (unlockSuitId == ChipType.None || Singleton<SuitManager>.Instance.SuitIsUnlock(unlockSuitId))
        {
            suitSpr.gameObject.SetActive(false);
        }
        else
        {
            if (levelConfig.MajorGoal.IsBoss())
            {
                if (!Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap.ContainsKey(levelConfig.LevelID))
                {
                    showSuit(levelConfig, unlockSuitId, levelBox3);
                }
                else
                {
                    if (Singleton<LevelRunningInfoManager>.Instance.LevelInfoMap[levelConfig.LevelID].isFirstPass(3))
                    {
                        suitSpr.gameObject.SetActive(false);
                    }
                    else
                    {
                        showSuit(levelConfig, unlockSuitId, levelBox3);
                    }
                }
            }
            else
            {
                showSuit(levelConfig, unlockSuitId, levelBox3);
            }
        }
    }

    private void showSuit(LevelConfig _levelConfig, ChipType _suitId, LevelRewards _levelBox3)
    {
        // A role type above ROLE_TYPE.VIP uses ADD1_ATLAS, any other uses ADD2_ATLAS. The sprite
        // name is "Big_" plus the ChipType member name. Exactly one hint is lit: hundredPercentGet
        // for a JEWEL third-star box, haveOpportunityGet otherwise.
        suitSpr.gameObject.SetActive(true);
        suitName.SetText(Singleton<ClothInfo>.Instance.GetClothInfo(_levelConfig.ClothID).ClothName);
        suitSpr.SetAtlas((Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(_suitId) > (int)ROLE_TYPE.VIP ? ATLAS_TYPE.ADD1_ATLAS : ATLAS_TYPE.ADD2_ATLAS));
        suitSpr.spriteName = "Big_" + _suitId.ToString();

        hundredPercentGet.SetActive(_levelBox3.BoxType == BOX_TYPE.JEWEL);
        haveOpportunityGet.SetActive(_levelBox3.BoxType != BOX_TYPE.JEWEL);
    }

    /// <summary>
    /// 开始游戏广告
    /// </summary>
    public void Invoke_StartGameAdv()
    {
        Invoke_StartGame();
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void Invoke_StartGame()
    {
        // The start is refused while the tutorial is enabled, the LV_2 tutorial is at dialog index
        // 0 and the third item is unselected. Item state is committed before
        // Invoke_StartLevelGame, and hiding this object afterwards triggers OnDisable's unbinding.
        Debug.Log("游戏关卡开始");
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 0 && !thirdLevelBeginItem.UseThisItem)
        {
            Debug.Log("关卡开始失败");
            return;
        }
        DialogManager.m_pIns.ResetForceClick();
        setCurItemState();

        UILogic.m_pIns.SwitchLeaf(false);
        GameUIController.m_pIns.Invoke_StartLevelGame();

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 装备道具
    /// </summary>
    private void setCurItemState()
    {
        // The first item maps to extra HP, the second to extra score and the third to extra coins.
        // Each selected item is also consumed once through UseItem.
        LevelStatistic.m_pIns.UseExHP = firstLevelBeginItem.UseThisItem;
        LevelStatistic.m_pIns.UseExCoin = thirdLevelBeginItem.UseThisItem;
        LevelStatistic.m_pIns.UseExScore = secondLevelBeginItem.UseThisItem;
        if (firstLevelBeginItem.UseThisItem)
        {
            Singleton<LevelIBItemManager>.Instance.UseItem(LEVEL_IB_ITEM.EX_HP);
        }
        if (thirdLevelBeginItem.UseThisItem)
        {
            Singleton<LevelIBItemManager>.Instance.UseItem(LEVEL_IB_ITEM.EX_COIN);
        }
        if (secondLevelBeginItem.UseThisItem)
        {
            Singleton<LevelIBItemManager>.Instance.UseItem(LEVEL_IB_ITEM.EX_SCORE);
        }
    }

    /// <summary>
    /// 绑定当前统计信息
    /// </summary>
    private void bindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // GOLD and GEM entries must already exist, since the dictionary indexer throws for a
        // missing key.
        updateCoinTxt((int)_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        updateGemTxt((int)_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += updateCoinTxt;
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += updateGemTxt;
    }
    private void updateCoinTxt(int _strValue)
    {
        TotalCoinsTxt.SetText(_strValue);
    }

    private void updateGemTxt(int _strValue)
    {
        TotalGemsTxt.SetText(_strValue);
    }

    private void deBindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange -= updateCoinTxt;
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange -= updateGemTxt;
    }

    public void Invoke_AddCoin()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        // Brings in the powerups panel and pushes LEVELINFO_PANEL to UILogic. It then initialises
        // the powerups panel before narrowing it to the gold option.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.LEVELINFO_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    public void Invoke_AddCandy()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        // Same flow as Invoke_AddCoin, narrowed to the candy option.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.LEVELINFO_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    private void resetAllBox()
    {
        // The loop bound comes from oneStarAwardIcon, so the two- and three-star arrays must be at
        // least as long.
        for (int i = 0; i < oneStarAwardIcon.Length; i++)
        {
            oneStarAwardIcon[i].SetActive(false);
            twoStarAwardIcon[i].SetActive(false);
            threeStarAwardIcon[i].SetActive(false);
        }

        hundredPercentGet.SetActive(false);
        haveOpportunityGet.SetActive(false);
    }
}
