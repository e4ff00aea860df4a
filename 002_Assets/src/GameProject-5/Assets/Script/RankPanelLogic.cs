/*
 * Drives the rank panel that lists ranked entries, the player's score and the player's best hero
 * model. EnterRankPanel fills the score labels, shows the model and updates the player's entry
 * icon. When LastRank differs from BestRank it plays the climb animation, moves the player's entry
 * up in itemList and sets LastRank to BestRank. It then schedules rankAnim2 and updateRankIcon
 * after 1 second and showRankRiseAward after 3 seconds. showMode saves the model scale and
 * PreSeeRoleType, and ResetModelAbout restores them; both exit buttons call ResetModelAbout.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class RankPanelLogic : BaseWin
{
    public RankItemInfo RankItem;
    public GameObject ItemRoot;
    List<RankItemInfo> _itemList;

    public UILabel ScorePic;
    public UILabel ScoreTxt;

    public GameObject StartAgainBtn;

    List<GameObject> _roleModelLst;

    public GameObject AnimRoot1;
    public GameObject AnimRoot2;

    public Animation RankAnim;

    public GameObject BoostAnimObj;

    /// <summary>
    /// When no instance exists yet, asks UILogic to register the rank panel and then returns _pIns,
    /// which in this class only Awake assigns.
    /// </summary>
    public static RankPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
                UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL);

            return _pIns;
        }
        private set { _pIns = value; }
    }

    static RankPanelLogic _pIns = null;

    /// <summary>
    /// Publishes the instance and hooks the TweenPosition finish event to refresh ItemRoot, so a
    /// TweenPosition component must be on the same object. It then hides the panel until it is
    /// shown.
    /// </summary>
    void Awake()
    { 
        m_pIns=this;

        TweenPosition _tweenPos=GetComponent<TweenPosition>();
        EventDelegate.Add(_tweenPos.onFinished, () => { PopPackageLogic.m_pIns.CallBack_RefreshUI(ItemRoot); });


        gameObject.SetActive(false);
    }

    /// <summary>
    /// Built once from RankLogic and then reordered in place by EnterRankPanel. Index i holds the
    /// entry shown at rank i+1.
    /// </summary>
    List<RankItemInfo> itemList
    {
        get
        {
            if (_itemList == null)
            {
                _itemList = RankLogic.m_pIns.GetCurItemList(ItemRoot.transform, RankItem);
            }

            return _itemList;
        }
    }

    public void UpdatePlayerScore()
    {
        // Ranks are 1-based, so LastRank 1 updates index 0.
        itemList[RankLogic.m_pIns.LastRank - 1].SetScore(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
    }

    protected FinishPanelLogic curFinishPanelLogic;

    //初始展示时 排名数据的更新
    public void EnterRankPanel(FinishPanelLogic _finishPanelLogic, bool _charaEnter)
    {
        curFinishPanelLogic = _finishPanelLogic;

        // Clears ForceSeeRank now that the rank panel has been entered.
        if (GameRunningData.m_pIns.ForceSeeRank)
            GameRunningData.m_pIns.ForceSeeRank = false;

        // When entered from the character screen, shows the stored single-stats score and hides
        // restart. After a run, it shows the current run's score and offers restart.
        if (_charaEnter)
        {
            ExMethod.SetText(ScorePic, "历史最高");
            ExMethod.SetText(ScoreTxt, GameRunningData.m_pIns.SingleStatisticsInfo.Score);

            StartAgainBtn.SetActive(false);
        }
        else
        {
            ExMethod.SetText(ScorePic, "本次成绩");
            ExMethod.SetText(ScoreTxt, RoleRunLogic.m_pIns.CurStatisticsInfo.Score);

            StartAgainBtn.SetActive(true);
        }
        
        showMode();

        string _icon = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
        itemList[RankLogic.m_pIns.LastRank - 1].UpdateIcon(_icon);

        //先进行动画表现
        if (RankLogic.m_pIns.LastRank != RankLogic.m_pIns.BestRank)
        {
            // Must run before the swap loop below, because it reparents entries by their pre-swap
            // indexes.
            changeRankAnim();

            awardShow();

            //数据上的交换
            RankItemInfo _tempInfo = null;
            // Moves the player's entry up one slot per pass. For example, LastRank 5 and BestRank
            // 2 swap indexes 4↔3, 3↔2 and 2↔1, which leaves the player at index 1 and shifts the
            // passed entries down by one.
            for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; i--)
            {
                _tempInfo = itemList[i];
                itemList[i] = itemList[i - 1];
                itemList[i - 1] = _tempInfo;
            }

            RankLogic.m_pIns.AcceptRankRiseAward();

            // Updated before the delayed calls run, so they all see the new rank in LastRank.
            RankLogic.m_pIns.LastRank = RankLogic.m_pIns.BestRank;

            Singleton<InvokeManager>.Instance.Invoke(1f, rankAnim2);
            Singleton<InvokeManager>.Instance.Invoke(1f, updateRankIcon);
            Singleton<InvokeManager>.Instance.Invoke(3f, showRankRiseAward);
        }
    }

    /// <summary>
    /// The player's entry goes under AnimRoot2 and every entry it passes goes under AnimRoot1. The
    /// clip name is built from the number passed: LastRank 5 and BestRank 2 reparent indexes 3, 2
    /// and 1 and play "RankAnim3". A clip is therefore needed for each possible climb size.
    /// </summary>
    void changeRankAnim()
    {
        //挪1.x 挪0.x
        int _num = 0;

        //挪2.x
        itemList[RankLogic.m_pIns.LastRank - 1].transform.parent = AnimRoot2.transform;

        //挪1.x
        for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; i--)
        {
            itemList[i - 1].transform.parent = AnimRoot1.transform;
            _num++;
        }

        SoundController.m_pIns.PlaySoundByName("Add");

        //0.x和1.x开始执行动画
        RankAnim.Play("RankAnim" + _num);
    }

    void rankAnim2()
    {
        //把本次进入的玩家的排名替换成第几名以及头像 分数
        string _icon = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
        // Fills the overlay entry with the new rank sprite, the best role's icon and the player's
        // score. It is placed at the position of itemList[BestRank], read after the reorder.
        RankItemInfo _item = BoostAnimObj.GetComponent<RankItemInfo>();

        _item.InitItemDec("Icon_Num" + RankLogic.m_pIns.BestRank, _icon, "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score);
        BoostAnimObj.transform.localPosition = itemList[RankLogic.m_pIns.BestRank].transform.localPosition;

        //进行ItemObj上动画的播放
        BoostAnimObj.SetActive(true);
        BoostAnimObj.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Runs over every config entry plus one for the player's own row. It renumbers each row's rank
    /// sprite by position and returns all rows to ItemRoot, which undoes changeRankAnim's
    /// reparenting. itemList must hold at least RankConfigLst.Count + 1 rows.
    /// </summary>
    void updateRankIcon()
    {
        //结束动画 把最后一个item归位
        //最后一个重新放回队列
        //所有items的icon更新

        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)//+1是为了刷新玩家自己的排名
        {
            itemList[i].UpdateRankIcon("Icon_Num" + (i + 1), i);

            itemList[i].transform.parent = ItemRoot.transform;
        }
    }

    #region 排名界面WINDOW模式内容展示

    /// <summary>
    /// A separate list holding the same model objects as RoleModel.HeroModelLst, created on first
    /// use.
    /// </summary>
    List<GameObject> roleModelLst
    {
        get
        {
            if (_roleModelLst == null)
            {
                _roleModelLst = new List<GameObject>();
                _roleModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
            }
            return _roleModelLst;
        }
    }


    int curShowRoleNum = 0;
    int roleOri = 0;
    Vector3 formerModelOri = new Vector3(0, 0, 0);
    /// <summary>
    /// Per-role model scale on this panel, indexed by BestRole - 1. The six entries limit BestRole
    /// to 1–6.
    /// </summary>
    float[] modelScaleInRank = new float[] { 1.8f, 0.8f, 0.8f, 1.6f, 1.8f, 1.8f };
    /// <summary>
    /// Hides every model and then shows only the best role's model at a fixed scale and position.
    /// It saves the previous PreSeeRoleType and scale first, so that ResetModelAbout can restore
    /// them. The wing is hidden unless that role is at max level.
    /// </summary>
    void showMode()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

        for (int i = 0; i < roleModelLst.Count; i++)
        {
            roleModelLst[i].SetActive(false);
        }

        // BestRole is 1-based, so role 1 uses model and scale index 0.
        curShowRoleNum = RankLogic.m_pIns.BestRole - 1;

        roleOri = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = RankLogic.m_pIns.BestRole;

        roleModelLst[curShowRoleNum].SetActive(true);

        formerModelOri = roleModelLst[curShowRoleNum].transform.localScale;

        roleModelLst[curShowRoleNum].transform.localScale = Vector3.one * modelScaleInRank[curShowRoleNum];
        roleModelLst[curShowRoleNum].transform.localPosition = new Vector3(0.79f, 3.71f, 0);
        if (!GameRunningData.m_pIns.RoleLevelMax(curShowRoleNum + 1))
        {
            CharacterManager.m_pIns.HideThisHeroWing(curShowRoleNum + 1);
        }
    }

    /// <summary>
    /// Puts both animation roots back at the origin and restores the model scale and PreSeeRoleType
    /// saved by showMode. It relies on curShowRoleNum still pointing at the model that showMode
    /// changed.
    /// </summary>
    public void ResetModelAbout()
    {
        AnimRoot1.transform.localPosition = Vector3.zero;
        AnimRoot2.transform.localPosition = Vector3.zero;

        roleModelLst[curShowRoleNum].transform.localScale = formerModelOri;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = roleOri;
    }

    void showRankRiseAward()
    {
        // If the player has already left the rank panel when this fires after 3 seconds, it
        // returns before granting anything or showing the tip.
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANK_PANEL)
            return;

        SoundController.m_pIns.PlaySoundByName("LevelUp");

        // For each loop value i, adds the coins, gems and chips from RankConfigLst[i-2]. With
        // LastRank 5 and BestRank 3, it would read indexes 3 and 2.
        for (int i = RankLogic.m_pIns.LastRank; i > RankLogic.m_pIns.BestRank; i--)
        {
            RankAward _award = RankInfo.RankConfigLst[i-2].Award;

            GameRunningData.m_pIns.UpdateGold(_award.Coin);
            GameRunningData.m_pIns.UpdateGem(_award.Gem);
            GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)_award.ChipObj.CType, _award.ChipObj.CCount);
        }

        //奖励显示
        PopPackageLogic.m_pIns.RankAwardTipObj.ShowRankUpAward(RankLogic.m_pIns.BestRank,RankInfo.RankConfigLst[RankLogic.m_pIns.BestRank-1].Name);
    }

    void awardShow()
    {
        PopPackageLogic.m_pIns.RankAwardTipObj.AwardShow(RankLogic.m_pIns.LastRank, RankLogic.m_pIns.BestRank);
    }

    #endregion

    public void Invoke_Return()
    {
        ResetModelAbout();

        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_RestartBtn()
    {
        ResetModelAbout();

        // curFinishPanelLogic comes from EnterRankPanel, so restart only works after the panel has
        // been entered that way.
        curFinishPanelLogic.Invoke_RestartGame();
    }
}
