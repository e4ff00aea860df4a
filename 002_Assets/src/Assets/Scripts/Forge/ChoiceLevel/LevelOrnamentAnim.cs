/*
 * Drives one special ornament on the level-select map: a PK entry, a rank contest, parent-child
 * mode, a reward box or a bear box. Init loads this slot's saved click state, picks the icon or
 * box look and plays the appear animation. Until the ornament is clicked, a finger hint forces a
 * click on it, shared with LevelChoicePanelLogic through OrnamentForceClick and FromIndex.
 * Invoke_Click sends mode ornaments to their panels. Invoke_BoxClick opens a box only once, saving
 * a per-box flag, and for bear boxes pays out currency and then shows a follow-up pop after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelOrnamentAnim : MonoBehaviour
{
    [SerializeField]
    private Animation appearAnim;

    [SerializeField]
    private UISprite iconSpr;

    [SerializeField]
    private NGUIButton iconButton;

    [SerializeField]
    private GameObject bearPopObj;

    [SerializeField]
    private UISprite bearCurrencyIcon;

    [SerializeField]
    private BoxCollider boxBodyObj;

    [SerializeField]
    private GameObject boxOpenObj;

    [SerializeField]
    private GameObject boxCloseObj;

    /// <summary>
    /// Config row set by Init; Update skips all work while it is still null.
    /// </summary>
    public LevelOrnament LevelInfo;

    /// <summary>
    /// Set once the reward box is open, so Update stops looping the idle clip.
    /// </summary>
    private bool stopBoxIdle;

    /// <summary>
    /// Created on first use by curRankLogic.
    /// </summary>
    private IRank _curRankLogic;

    /// <summary>
    /// Saved by Invoke_BoxClick so the delayed showThisPop knows which bear box was opened.
    /// </summary>
    private int bearBoxIndex;

    /// <summary>
    /// Backing value of isClicked, persisted under "Key" plus index.
    /// </summary>
    private bool _isClicked;

    /// <summary>
    /// Backing value of levelAwardType, persisted under "LvAwardType" plus index so OnEnable can
    /// read it without LevelInfo.
    /// </summary>
    private int _levelAwardType;

    /// <summary>
    /// Slot index from Init; it suffixes the storage keys and is compared with the panel's
    /// FromIndex.
    /// </summary>
    private int index;

    /// <summary>
    /// Starts the appear clip unless one is playing; reward boxes use their own named clip. While
    /// this slot is unclicked it claims the panel-wide forced click and, outside the tutorial,
    /// shows the finger hint at a type-dependent offset.
    /// </summary>
    public void PlayAppearAinm()
    {
        if (!appearAnim.isPlaying)
        {
            if (LevelInfo.Type != LEVEL_AWARD_TYPE.RewardBox)
            {
                appearAnim.Play();
            }
            else
            {
                appearAnim.Play("GiftCaseAppearAnim");
            }
        }

        // isClicked is read from storage, so after a single click the hint never comes back, even
        // in a later session.
        if (!isClicked)
        {
            LevelChoicePanelLogic.m_pIns.OrnamentForceClick = true;
            LevelChoicePanelLogic.m_pIns.FromIndex = index;
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
                if (LevelInfo.Type != LEVEL_AWARD_TYPE.RewardBox)
                {
                    DialogManager.m_pIns.ForceClick(transform, "FingerAnim", new Vector3(15f, -20f, 0f));
                }
                else
                {
                    DialogManager.m_pIns.ForceClick(transform, "FingerAnim", new Vector3(33f, 12f, 0f));
                }
            }
        }
    }

    /// <summary>
    /// Order matters: index must be set before the keys are read and before the levelAwardType
    /// setter writes its key, and LevelInfo must be set before PlayAppearAinm reads its Type.
    /// </summary>
    public void Init(LevelOrnament _info, int _index)
    {
        boxBodyObj = GetComponent<BoxCollider>();

        index = _index;
        // Assigned to the fields directly so that loading does not write the values back.
        _isClicked = LocalInfoLogic.m_pIns.GetBool("Key" + index);
        _levelAwardType = LocalInfoLogic.m_pIns.GetInt("LvAwardType" + index);

        LevelInfo = _info;
        // Goes through the setter, so the current type is saved under this slot's key.
        levelAwardType = (int)_info.Type;
        PlayAppearAinm();

        // 切换关卡时，1、关闭上一关卡三颗星的特效，2、开启当前关卡已经打开关卡的特效
        LevelChoicePanelLogic.m_pIns.HideCurLevelEff();

        GameObject obj_EffecgtLevelMode = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELMODELSHOW);
        obj_EffecgtLevelMode.transform.parent = transform;
        obj_EffecgtLevelMode.transform.localPosition = Vector3.zero;

        // The show effect is parented here and removed after one second.
        Destroy(obj_EffecgtLevelMode, 1f);

        if (_info.Type == LEVEL_AWARD_TYPE.PK)
        {
            iconSpr.spriteName = "Icon_Duizhan";
            iconButton.normalSprite = "Icon_Duizhan";
            iconSpr.MakePixelPerfect();
        }
        else if (_info.Type == LEVEL_AWARD_TYPE.Rank)
        {
            iconSpr.spriteName = "Icon_Dajiangsai";
            iconButton.normalSprite = "Icon_Dajiangsai";
            iconSpr.MakePixelPerfect();
        }
        else if (_info.Type == LEVEL_AWARD_TYPE.ParentChild)
        {
            iconSpr.spriteName = "Icon_Qinzi";
            iconButton.normalSprite = "Icon_Qinzi";
            iconSpr.MakePixelPerfect();
        }
        else if (_info.Type == LEVEL_AWARD_TYPE.RewardBox)
        {
            // A stored 1 means this box was opened before, so the open art is shown and the clip
            // stopped; stopBoxIdle keeps Update from restarting it.
            if (LocalInfoLogic.m_pIns.GetInt("RewardBox" + _info.BoxIndex) == 1)
            {
                boxCloseObj.SetActive(false);
                boxOpenObj.SetActive(true);
                stopBoxIdle = true;
                appearAnim.Stop();
            }
        }
        else if (_info.Type == LEVEL_AWARD_TYPE.BearBox)
        {
            // An opened bear box hides its bubble; otherwise the bubble shows the reward currency,
            // gold sprite for CurrencyType 0 and gem sprite for any other value.
            if (LocalInfoLogic.m_pIns.GetInt("BearBox" + _info.BoxIndex) == 1)
            {
                bearPopObj.SetActive(false);
            }
            else
            {
                CurrencyTypeValuePair pairInfo = Singleton<BearBoxConfigInfo>.Instance.GetBearBoxContent(LevelInfo.BoxIndex);
                bearCurrencyIcon.spriteName = pairInfo.CurrencyType == 0 ? "Store_Gold" : "Store_Gem";
            }
            
        }
    }

    /// <summary>
    /// Only for reward boxes: whenever no clip is playing and the box is still closed, the idle
    /// clip is started again, so it loops frame by frame.
    /// </summary>
    void Update()
    {
        if (LevelInfo == null || LevelInfo.Type != LEVEL_AWARD_TYPE.RewardBox)
        {
            return;
        }
        if (LevelInfo.Type == LEVEL_AWARD_TYPE.RewardBox && !appearAnim.isPlaying && !stopBoxIdle)
        {
            appearAnim.Play("GiftCaseIdleAnim");
        }
    }

    /// <summary>
    /// Ignored during the tutorial, when the panel refuses to be left, or when a forced click is
    /// active and this slot was already clicked.
    /// </summary>
    public void Invoke_Click()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (!LevelChoicePanelLogic.m_pIns.CounldForceLeavePanel())
        {
            return;
        }

        if (LevelChoicePanelLogic.m_pIns.OrnamentForceClick && isClicked)
        {
            return;
        }
        // Saved at once, before any panel opens.
        isClicked = true;

        // Only the ornament that claimed the forced click releases it, so another slot's hint
        // stays in place.
        if (LevelChoicePanelLogic.m_pIns.FromIndex == index)
        {
            LevelChoicePanelLogic.m_pIns.OrnamentForceClick = false;
            LevelChoicePanelLogic.m_pIns.FromIndex = -1;
        }

        DialogManager.m_pIns.ResetForceClick();

        int _curLvProgress = (int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress;
        if (_curLvProgress == 1 && Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        else if (_curLvProgress == 2)
        {
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
            {
                return;
            }
            // 第二关的第4步引导马上要弹出新手引导界面了，点击任何Ornament都不给响应
            else if(Singleton<TutorialControl>.Instance.IsTutorialEnable
                && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
                && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex!=(int)TUTORIAL_LV2.TUTORIAL_LV2_TAKE_BOX)
            {
                return;
            }
            else if(Singleton<TutorialControl>.Instance.IsTutorialEnable 
                && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
                && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex == (int)TUTORIAL_LV1.STEP_5_TAKE_LEVEL_8_RESULT)
            {
                return;
            }
        }
        if (_curLvProgress >= 3 && Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            DialogManager.m_pIns.ResetForceClick();
        }

        // 1， Pk Mode
        if (LevelInfo.Type == LEVEL_AWARD_TYPE.PK)
        {
            // With PK active and no registered account, the registration panel opens with the PK
            // entrance as its target; otherwise a gift pop may show first and then the PK entrance
            // opens.
            if (Singleton<PKActivityManager>.Instance.IsActive() && !UserAccount.Instance.IsRegisted)
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
                RegistPanel.m_pIns.FromLevelChoicePanel = true;
                RegistPanel.m_pIns.InitTitle("加入PK赛", PANEL_NAME.PKENTERANCEPANEL);
            }
            else
            {
                if (Singleton<RoleGiftManager>.Instance.EnableGiftPop)
                {
                    // High billing shows a pop only when EnablePlayboyGift is nonzero; small
                    // billing shows the special offer; any other type only logs an error and falls
                    // through to the entrance.
                    if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.HIGH_BILLING)
                    {
                        if (Singleton<RoleGiftManager>.Instance.EnablePlayboyGift != 0)
                        {
                            if (PopPackageLogic.m_pIns.ShowPlayboy())
                            {
                                // Set only when ShowPlayboy reports that it actually showed.
                                PopPackageLogic.m_pIns.IsShowPKIF = true;
                            }
                        }
                    }
                    else if (Singleton<RoleGiftManager>.Instance.CurPopBillingType == BILLING_TYPE.SMALL_BILLING)
                    {
                        PopPackageLogic.m_pIns.ShowSpecialOfferPackage(true);
                    }
                    else
                    {
                        Debug.LogError("No Billing Strategy!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    }
                }

                PKEntrancePanelLogic.m_pIns.Init();
                UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
                SoundController.m_pIns.PlaySoundByName("Button");
            }
        }

        // 2，大奖赛 BigRK
        else if (LevelInfo.Type == LEVEL_AWARD_TYPE.Rank)
        {
            // Without a server tick the contest cannot start: when IsFirstNoNetTip is false a
            // failure tip offers endless mode as its callback, otherwise endless mode starts
            // directly; both paths return.
            if (!Singleton<ServerTimeManager>.Instance.TickEnable)
            {
                if (!InitPanelLogic.m_pIns.IsFirstNoNetTip)
                {
                    PopPackageLogic.m_pIns.ShowFailTip("网络无法连接！", "大奖赛需联网进行，请确保网络良好",
                                                 "单机模式", "退出", "进入无尽模式",
                                                 string.Empty, InitPanelLogic.m_pIns.EnterEndlessModelFromLevel, null, null);
                }
                else
                {
                    InitPanelLogic.m_pIns.EnterEndlessModelFromLevel();
                }
                return;
            }
            if (!Singleton<ClientRankLogic>.Instance.BInActivity)//当前时间不再大奖赛活动内
            {
                PopPackageLogic.m_pIns.ShowFunnyFailTip();
                return;
            }
            // Unregistered players are sent to registration with the rank list as the target
            // instead of entering.
            if (!UserAccount.Instance.IsRegisted)
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
                RegistPanel.m_pIns.FromLevelChoicePanel = true;
                RegistPanel.m_pIns.InitTitle("加入大奖赛", PANEL_NAME.RANKLST_PANEL);
            }
            else
            {
                curRankLogic.EnterRankLstPanel(PANEL_NAME.CHOICELEVEL_PANEL);// 检测本地缓存里有没有连续自然周消息，有的话意味着有连胜奖励，显示奖励界面，否则跳转到排行榜，进行大奖赛流程。
                // The previous mode is saved before switching to rank mode so it can be restored
                // later.
                Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
                Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.RANK_MODE;
            }
        }

        // 3, ParentChild Mode
        else if (LevelInfo.Type == LEVEL_AWARD_TYPE.ParentChild)
        {
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
                return;
            }

            UILogic.m_pIns.SwitchLeaf(true, true);
            UILogic.m_pIns.BringIn(PANEL_NAME.PAN_KITCHEN);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
        }
        else
        {

        }
    }

    /// <summary>
    /// Lazily creates one EnterRankLogic per ornament and reuses it on later rank clicks.
    /// </summary>
    private IRank curRankLogic
    {
        get
        {
            if (_curRankLogic == null)
            {
                _curRankLogic = new EnterRankLogic();
            }
            return _curRankLogic;
        }
    }

    /// <summary>
    /// Uses the same click gating as Invoke_Click, but without the panel-leave check. Each box pays
    /// out once: its "RewardBox" or "BearBox" flag is set to 1 before anything is shown, and later
    /// clicks return early.
    /// </summary>
    public void Invoke_BoxClick()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        if (LevelChoicePanelLogic.m_pIns.OrnamentForceClick && isClicked)
        {
            return;
        }
        isClicked = true;
        if (LevelChoicePanelLogic.m_pIns.FromIndex == index)
        {
            LevelChoicePanelLogic.m_pIns.OrnamentForceClick = false;
            LevelChoicePanelLogic.m_pIns.FromIndex = -1;
        }

        int boxIndex = LevelInfo.BoxIndex;
        if (LevelInfo.Type == LEVEL_AWARD_TYPE.RewardBox)
        {
            if(LocalInfoLogic.m_pIns.GetInt("RewardBox" + LevelInfo.BoxIndex) == 1)
            {
                return;
            }

            DialogManager.m_pIns.ResetForceClick();

            // Saving the flag first means Init shows the box as open even if the panel is
            // interrupted.
            LocalInfoLogic.m_pIns.SetInt("RewardBox" + LevelInfo.BoxIndex, 1);
            boxCloseObj.SetActive(false);
            boxOpenObj.SetActive(true);
            stopBoxIdle = true;
            appearAnim.Stop();

            // Box contents are looked up by BoxIndex from the achievement box config.
            IDictionary<ChipType, int> awardInfo = Singleton<AchievementBoxInfo>.Instance.GetAchievementBoxContent(boxIndex);

            // The open-box panel returns to the level choice panel when that is current, and to
            // the character panel otherwise.
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
            }
            else
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            }

            OpenBoxPanelLogic.m_pIns.InitShow(awardInfo, BOX_TYPE.REWARD, false);
        }
        else if (LevelInfo.Type == LEVEL_AWARD_TYPE.BearBox)
        {
            if (LocalInfoLogic.m_pIns.GetInt("BearBox" + LevelInfo.BoxIndex) == 1)
            {
                return;
            }

            DialogManager.m_pIns.ResetForceClick();

            LocalInfoLogic.m_pIns.SetInt("BearBox" + LevelInfo.BoxIndex, 1);
            bearPopObj.SetActive(false);
            bearBoxIndex = boxIndex;

            CurrencyTypeValuePair pairInfo = Singleton<BearBoxConfigInfo>.Instance.GetBearBoxContent(boxIndex);

            // CurrencyType 0 pays gold, any other value pays gems; the value is cast to int before
            // it is added and animated.
            if (pairInfo.CurrencyType == 0)
            {
                GameRunningData.m_pIns.UpdateGold((int)pairInfo.CurrencyValue);
            }
            else
            {
                GameRunningData.m_pIns.UpdateGem((int)pairInfo.CurrencyValue);
            }
            LevelChoicePanelLogic.m_pIns.PlayAcceptAward(pairInfo.CurrencyType, (int)pairInfo.CurrencyValue);

            // Every NGUIButton stays unclickable for the 1.6 s delay; showThisPop turns clicks
            // back on.
            NGUIButton.CanClick = false;
            Singleton<InvokeManager>.Instance.Invoke(1.6f, showThisPop);
        }
    }

    /// <summary>
    /// Boxes 1, 3 and 5 open the VIP panel, boxes 2 and 4 try the package pops, and any other index
    /// shows nothing. Toggling the choice panel off and on afterwards reruns OnDisable and OnEnable
    /// on its components and active children.
    /// </summary>
    private void showThisPop()
    {
        NGUIButton.CanClick = true;
        Debug.Log("bearBoxIndex: " + bearBoxIndex);
        switch (bearBoxIndex)
        {
            case 1:
                bearBox1Pop();
                break;
            case 2:
                bearBox2Pop();
                break;
            case 3:
                bearBox1Pop();
                break;
            case 4:
                bearBox2Pop();
                break;
            case 5:
                bearBox1Pop();
                break;
        }

        LevelChoicePanelLogic.m_pIns.gameObject.SetActive(false);
        LevelChoicePanelLogic.m_pIns.gameObject.SetActive(true);
    }

    private void bearBox1Pop()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
        VipSystemPanelLogic.m_pIns.OnEnter();
    }

    /// <summary>
    /// Tries each package pop in turn and stops at the first that shows, so at most one appears.
    /// </summary>
    private void bearBox2Pop()
    {
        if (PopPackageLogic.m_pIns.ShowMars())
        {
            return;
        }

        if (PopPackageLogic.m_pIns.ShowMagic())
        {
            return;
        }

        if (PopPackageLogic.m_pIns.ShowPlayboy())
        {
            return;
        }

        if (PopPackageLogic.m_pIns.ShowClown())
        {
            return;
        }
    }

    private void bearBox3Pop()
    {
        if (PopPackageLogic.m_pIns.ShowPlayboy())
        {
            return;
        }
        else if ((int)GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.XiaoMei].RoleRunningInfoObj.HeroState == 0)
        {
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(GameLogicNew.RoleLogicNew.HeroType.XiaoMei);
        }
    }

    /// <summary>
    /// Brings the finger hint back when the object is re-enabled while a forced click is still
    /// pending and this slot is unclicked. It reads the stored award type because OnEnable can run
    /// before Init sets LevelInfo; the offsets match PlayAppearAinm.
    /// </summary>
    void OnEnable()
    {
        if (LevelChoicePanelLogic.m_pIns.OrnamentForceClick && !Singleton<TutorialControl>.Instance.IsTutorialEnable && !isClicked)
        {
            if (levelAwardType != (int)LEVEL_AWARD_TYPE.RewardBox)
            {
                DialogManager.m_pIns.ForceClick(transform, "FingerAnim", new Vector3(15f, -20f, 0f));
            }
            else
            {
                DialogManager.m_pIns.ForceClick(transform, "FingerAnim", new Vector3(33f, 12f, 0f));
            }
        }
    }

    /// <summary>
    /// Every set is written under "Key" plus index, so index must already be set.
    /// </summary>
    private bool isClicked
    {
        get { return _isClicked; }
        set
        {
            _isClicked = value;
            LocalInfoLogic.m_pIns.SetBool("Key" + index, _isClicked);
        }
    }

    /// <summary>
    /// Every set is written under "LvAwardType" plus index.
    /// </summary>
    private int levelAwardType
    {
        get { return _levelAwardType; }
        set
        {
            _levelAwardType = value;
            LocalInfoLogic.m_pIns.SetInt("LvAwardType" + index, _levelAwardType);
        }
    }
}
