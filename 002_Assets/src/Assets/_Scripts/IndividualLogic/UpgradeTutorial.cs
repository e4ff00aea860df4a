/*
 * Drives the scripted new-player tutorial from gameplay and UI hooks. Most public methods check
 * TutorialControl's enable flag and progress stage, and often the current level id or
 * LevelTutorialManager's dialog index for that stage. Only then do they pause the game, open a
 * tutorial dialog, or place a forced click or arrow through DialogManager; otherwise they do
 * nothing or run the caller's callback. Position checks step through per-stage z thresholds once
 * each. Three flags are read from LocalInfoLogic at construction and written back whenever set, so
 * force-finish progress survives restarts.
 */
using System;
using UnityEngine;
using GameLogicNew.ItemLogic;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class UpgradeTutorial
{
    /// <summary>
    /// Every caller goes through the shared Singleton instance; the constructor is private.
    /// </summary>
    public static UpgradeTutorial Instance { get { return Singleton<UpgradeTutorial>.Instance; } }
    /// <summary>
    /// Gold shown in the new-player package and also added to the player's gold in
    /// CharacterUpgradeStep1Tutorial.
    /// </summary>
    private int goldGiftNums = 2888;
    /// <summary>
    /// With upgradeTimesCount starting at 1, three counted upgrades in TutorialUpgrade push it to 4
    /// and finish the forced upgrade step.
    /// </summary>
    private int forceUpgradeTimes = 3;
    //BossTime
    private float bossTimeDownCondition = 2;
    //Upgrade
    private int upgradeTimesCount = 1;
    //主界面中磁铁以及飞行器的使用悬浮标识
    public bool ICPMagnetTutorialTipState = false;
    public bool IBPlaneTutorialTipState = false;
    public bool IsForceUseItem = false;
    //BossTime
    private bool bossTimeDownState = false;
    /// <summary>
    /// Lv1 thresholds, used with index skipping: z&gt;0 sets length to entry 1 (18) and shows the
    /// left tip; z&gt;37 sets length to entry 3 (18) and shows the right tip; z&gt;72 shows the up
    /// tip; z&gt;110 pauses with dialog 0 and an arrow.
    /// </summary>
    private IList<float> posZLv1Lst = new List<float>() { 0f, 18f, 37f, 18f, 72f, 110f };
    //TutorialLv1Step
    private int tutorialLv1Index = 0;
    //TutorialLv2Step
    private IList<float> posZLv2Lst = new List<float>() { 13f, 52f };
    /// <summary>
    /// Lv2 thresholds: passing z 13 sends ATK and passing z 52 sends MAGNENT. Like the other stage
    /// indexes it only grows in this class, so each message fires at most once per instance.
    /// </summary>
    private int tutorialLv2Index = 0;
    //TutorialLv3Step
    private IList<float> posZLv3Lst = new List<float>() { -10, 105, 232 };
    /// <summary>
    /// Lv3 thresholds: passing z -10, 105 and 232 runs LevelGoalTutorial, MultiScoreTutorial and
    /// PropTutorial in turn.
    /// </summary>
    private int tutorialLv3Index = 0;

    public IDictionary<int, float> TutorialHeroPropertyLevelMap = new Dictionary<int, float>()
    {
        { RolePropertyType.HP, 2 },
        { RolePropertyType.Attack, 5 },
        { RolePropertyType.ScoreRatingTimes, 3 }
    };

    public int TutorialHeroType = HeroType.TuTu;

    /// <summary>
    /// Restores the three persisted flags, each defaulting to false when nothing is stored; their
    /// setters write back under the same keys.
    /// </summary>
    private UpgradeTutorial()
    {
        shouldFinishForceTutorial = LocalInfoLogic.m_pIns.GetBool("ShouldFinishForceTutorial", false);
        _isLevel2BePlayed = LocalInfoLogic.m_pIns.GetBool("IsLevel2BePlayed", false);
        forceFinishTutorialFlag = LocalInfoLogic.m_pIns.GetBool("ForceFinishTutorial", false);
    }

    /// <summary>
    /// True once TutorialUpgrade has counted three upgrades.
    /// </summary>
    public bool IsUpgradeFinish
    {
        get
        {
            return upgradeTimesCount > forceUpgradeTimes;
        }
    }

    /// <summary>
    /// Return codes: 1 when the LV_2 dialog-4 upgrade step is not active, 0 when an upgrade is
    /// counted, -1 when the step already finished. Trace: the count goes 1→2, 2→3, 3→4; the third
    /// call crosses the limit of 3, shows the forced finger and still returns 0, and any later call
    /// returns -1.
    /// </summary>
    public int TutorialUpgrade()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable
            && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial
            (TUTORIAL_STAGE.LV_2).DialogIndex == 4 
            )
        {
            if(upgradeTimesCount > forceUpgradeTimes)
                return -1;

            upgradeTimesCount += 1;

            // The limit is checked again after incrementing so that the finger appears on the very
            // call that completes the third upgrade.
            if (upgradeTimesCount > forceUpgradeTimes)
            {
                DialogManager.m_pIns.ForceClick(
                    new Vector3(-180f, 1010f, 0f), "FingerAnim");
            }
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// One-shot: the flag is set before the stage check, so the first call exceeding 2 uses it up
    /// even when the level-5 dialog is not shown, and later calls return at once.
    /// </summary>
    public void BossTimeDownTutorial(float _usedTime)
    {
        if (bossTimeDownState)
            return;

        if(_usedTime > bossTimeDownCondition)
        {
            bossTimeDownState = true;
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 5 && Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                GameUIController.m_pIns.PauseGame(true);
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogicNew(8);
                DialogManager.m_pIns.ArrowTip(new Vector3(6.585693f, 853.48f, 0f), 
                    new Vector3(0, 0, -180), "TuturialArrow");
            }

        }
    }

    /// <summary>
    /// Level-5 boss steps run only in level mode on level 5 of stage LV_5, with no enable-flag
    /// check; this one pauses and opens dialog 4, BossAttackTutorial opens dialog 5.
    /// </summary>
    public void BossNearTutorial()
    {
        if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 5 && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            GameUIController.m_pIns.PauseGame(true);
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogicNew(4);
        }
    }

    public void BossAttackTutorial()
    {
        if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 5 && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            GameUIController.m_pIns.PauseGame(true);
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogicNew(5);
        }
    }

    /// <summary>
    /// Called without any stage check; pauses and opens LV_2 dialog 2, as AttackTutorial does with
    /// dialog 1.
    /// </summary>
    public void MagnetTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(2);
    }

    public void AttackTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(1);
    }

    /// <summary>
    /// The three LV_3 steps below are reached from CheckPosTutorial in this order, each pausing and
    /// opening the next LV_3 dialog.
    /// </summary>
    public void LevelGoalTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_3).TutorialDialogLogicNew(0);
        DialogManager.m_pIns.ArrowTip(
            new Vector3(-66f, 290f, 0f), new Vector3(0, 0, -90f), "TuturialArrow");
    }

    public void MultiScoreTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_3).TutorialDialogLogicNew(1);
        DialogManager.m_pIns.ArrowTip(
            new Vector3(-99.1f, 882.3f, 0f), new Vector3(0, 0, -127.37f), "TuturialArrow");
    }

    /// <summary>
    /// Unlike the other two LV_3 steps, this one places a forced click instead of an arrow and also
    /// grants one IPDash item.
    /// </summary>
    public void PropTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_3).TutorialDialogLogicNew(2);
        DialogManager.m_pIns.ForceClick(
            new Vector3(156f, 502f, 0f), "FingerAnim_2");
        ItemClassManager.m_pIns.GetItem(ItemType.IPDash, 1);
        MainPanelLogic.m_pIns.surplusNumberInit();
    }

    /// <summary>
    /// _tutorialLength is written only in the LV_1 branch. The LV_1 and LV_2 branches require the
    /// tutorial to be enabled, while the LV_3 branch instead requires level mode on level 3. Only
    /// one step fires per call, so crossing several thresholds at once triggers them on successive
    /// calls.
    /// </summary>
    public void CheckPosTutorial(Vector3 _pos, ref float _tutorialLength)
    {
        if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
                return;

            // Indexes 0 and 2 are advanced twice per crossing, so entries 1 and 3 are never
            // compared against z; they are read only as the new _tutorialLength. After index 5 the
            // index is 6, past the end of the list.
            if(tutorialLv1Index < posZLv1Lst.Count && _pos.z > posZLv1Lst[tutorialLv1Index])
            {
                if (tutorialLv1Index == 0)
                {
                    tutorialLv1Index += 1;
                    _tutorialLength = posZLv1Lst[tutorialLv1Index];
                    TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
                }
                else if(tutorialLv1Index == 2)
                {
                    tutorialLv1Index += 1;
                    _tutorialLength = posZLv1Lst[tutorialLv1Index];
                    TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
                }
                else if(tutorialLv1Index == 4)
                {
                    TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_UP);
                }
                else if(tutorialLv1Index == 5)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1)
                        .TutorialDialogLogic(0);
                    DialogManager.m_pIns.ArrowTip(new Vector3(195f, 380f, 0f), new Vector3(0, 0, 0f),
                        "TuturialArrow");
                }

                // This shared increment is the second step for indexes 0 and 2 and the only one
                // for indexes 4 and 5.
                tutorialLv1Index += 1;
            }
        }
        else if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
                return;

            if (tutorialLv2Index < posZLv2Lst.Count && _pos.z > posZLv2Lst[tutorialLv2Index])
            {
                if (tutorialLv2Index == 0)
                {
                    TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.ATK);
                }
                else if(tutorialLv2Index == 1)
                {
                    TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.MAGNENT);
                }

                tutorialLv2Index += 1;
            }
        }
        else if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_3
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 3
            && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            if (tutorialLv3Index < posZLv3Lst.Count && _pos.z > posZLv3Lst[tutorialLv3Index])
            {
                if(tutorialLv3Index == 0)
                {
                    LevelGoalTutorial();
                }else if(tutorialLv3Index == 1)
                {
                    MultiScoreTutorial();
                }
                else if (tutorialLv3Index == 2)
                {
                    PropTutorial();
                }

                tutorialLv3Index += 1;

            }
        }
    }

    /// <summary>
    /// Routes by LV_2 dialog index: at 5 it resets the scroll bar and forced click and opens dialog
    /// 6; at 3 and 4 it only places a finger at different spots; any other state does nothing.
    /// </summary>
    public void CharacterPanelTutorial()
    {
        if(Singleton<TutorialControl>.Instance.IsTutorialEnable && 
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 5)
        {
            PowerupsPanelLogic.m_pIns.ResetScrollBar();
            DialogManager.m_pIns.ResetForceClick();
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(6);
        }else if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 3)
        {
            DialogManager.m_pIns.ForceClick(new Vector3(30f, 325f, 0f), "FingerAnim");
        }else if(Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            &&LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 4)
        {
            DialogManager.m_pIns.ForceClick(new Vector3(220f, 265f, 0f), "FingerAnim");
        }
    }

    /// <summary>
    /// Advances LV_2 from dialog 2 to dialog 3.
    /// </summary>
    public void LevelChoiceTutorial()
    {
        if(Singleton<TutorialControl>.Instance.IsTutorialEnable && 
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(
            TUTORIAL_STAGE.LV_2).DialogIndex == 2)
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(3);
        }
    }

    /// <summary>
    /// While LV_2 sits at dialog 4, leaving the upgrade panel is blocked until IsUpgradeFinish.
    /// Once it is finished, the character panel is pushed and the code falls through to
    /// BringLastPanelIn as well. Outside that step the last panel is simply brought in.
    /// </summary>
    public void UpgradePanelReturnTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(
            TUTORIAL_STAGE.LV_2).DialogIndex == 4 && IsUpgradeFinish)
        {
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(
            TUTORIAL_STAGE.LV_2).DialogIndex == 4)
        {
            return;
        }

        UILogic.m_pIns.BringLastPanelIn();

    }

    /// <summary>
    /// Win hooks: LV_1 opens dialog 3 and reports guide 1; LV_2 places a finger and reports guide
    /// 3; the level-5 LV_5 case opens dialog 9 without needing the enable flag.
    /// </summary>
    public void LevelFinishWinTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).TutorialDialogLogic(
                3);

            Singleton<CollectManager>.Instance.GuideFinish(1);
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            DialogManager.m_pIns.ForceClick(
                new Vector3(30f, 465f, 0f), "FingerAnim");
            Singleton<CollectManager>.Instance.GuideFinish(3);
        }else if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 5 && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogicNew(9);
        }
    }

    /// <summary>
    /// The callback runs only when the level-5 LV_5 tutorial does not take over; in that case the
    /// method opens dialog 11, places a finger and sets ForceClickStronger instead.
    /// </summary>
    public void LevelLoseTutorial(Action _callback = null)
    {
        if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 5 && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogicNew(11);
            DialogManager.m_pIns.ForceClick(new Vector3(164f, 275f, 0f), "FingerAnim");
            LevelFinishPanel.m_pIns.ForceClickStronger = true;
        }
        else if (_callback != null)
            _callback();
    }

    /// <summary>
    /// At LV_2 dialog 3 the character panel is pushed and the arrow cleared before falling through
    /// to BringLastPanelIn; at any other point while the tutorial is enabled, returning is blocked.
    /// </summary>
    public void LevelChoiceReturnTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(
            TUTORIAL_STAGE.LV_2).DialogIndex == 3)
        {
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            DialogManager.m_pIns.ResetArrowTip();
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            return;

        UILogic.m_pIns.BringLastPanelIn();
    }

    private NewPlayerPackageTip _newPlayerPackageTipObj;

    /// <summary>
    /// Registered with PopPackageLogic on first use and reused afterwards.
    /// </summary>
    private NewPlayerPackageTip newPlayerPackageTipObj
    {
        get
        {
            if(null == _newPlayerPackageTipObj)
            {
                _newPlayerPackageTipObj = PopPackageLogic.m_pIns
                    .RegistTip<NewPlayerPackageTip>("NewPlayer_Package");
            }
            return _newPlayerPackageTipObj;
        }
    }

    /// <summary>
    /// Clears the forced click before showing the package with goldGiftNums; does nothing once the
    /// tutorial is disabled.
    /// </summary>
    public void UpgradeRoleTutorial()
    {
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
            return;

        DialogManager.m_pIns.ResetForceClick();

        newPlayerPackageTipObj.ShowNewPlayerPackage(goldGiftNums);

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Advances LV_2 from dialog 3 to dialog 4.
    /// </summary>
    public void CharacterUpgradeStep2Tutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 3)
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(4);
        }
    }

    private bool shouldFinishForceTutorial = false;                 //升级完成的标识
    /// <summary>
    /// The private setter persists every change, so within this class only
    /// CharacterUpgradeStep1Tutorial and ForceFinishTutorial change it.
    /// </summary>
    public bool ShouldFinishForceTutorial
    {
        get
        {
            return shouldFinishForceTutorial;
        }
        private set
        {
            shouldFinishForceTutorial = value;
            LocalInfoLogic.m_pIns.SetBool("ShouldFinishForceTutorial", shouldFinishForceTutorial);
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this runs when ForceFinishTutorialFlag is set, or when
    /// ShouldFinishForceTutorial is set and TutorialIndex exceeds 9. The flag is cleared before
    /// finishing, and _isDestroy only skips the HideItemProgress call.
    /// </summary>
    public void FinishForceTutorial(bool _isDestroy = false)
    {
        if (ForceFinishTutorialFlag || ShouldFinishForceTutorial 
            && Singleton<TutorialControl>.Instance.TutorialIndex > 9)
        {
            ForceFinishTutorialFlag = false;
            ForceFinishTutorial();
            if (!_isDestroy)
            {
                UILogic.m_pIns.HideItemProgress();
            }
        }
    }
    
    /// <summary>
    /// At LV_2 dialog 3 it grants goldGiftNums gold and persists both ShouldFinishForceTutorial and
    /// isLevel2BePlayed. These later let FinishForceTutorial run and send CharacterPanelTutorial's
    /// LV_2 branch to dialog 7.
    /// </summary>
    public void CharacterUpgradeStep1Tutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable 
            && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex 
            == 3)
        {
            GameRunningData.m_pIns.UpdateGold(goldGiftNums);
            ShouldFinishForceTutorial = true;
            isLevel2BePlayed = true;
        }
    }

    private bool forceFinishTutorialFlag = false;                 //强制结束新手指引的启动标识
    /// <summary>
    /// The public setter also persists, so a force finish requested elsewhere survives a restart
    /// until FinishForceTutorial clears it.
    /// </summary>
    public bool ForceFinishTutorialFlag
    {
        get
        {
            return forceFinishTutorialFlag;
        }
        set
        {
            forceFinishTutorialFlag = value;
            LocalInfoLogic.m_pIns.SetBool("ForceFinishTutorial", forceFinishTutorialFlag);
        }
    }

    /// <summary>
    /// Progress is moved to LV_3 while the tutorial is disabled. The LV_3 position steps and the
    /// level-5 hooks check the stage but not the enable flag, so they still apply afterwards.
    /// </summary>
    public void ForceFinishTutorial()
    {
        ShouldFinishForceTutorial = false;

        Singleton<CollectManager>.Instance.EffectiveUser();

        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);

        Singleton<TutorialControl>.Instance.IsTutorialEnable = false;

        Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.LV_3);
    }

    /// <summary>
    /// Advances LV_2 from dialog 4 to dialog 5.
    /// </summary>
    public void CharacterPowerUpTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
           && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 4)
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(5);
        }
    }

    /// <summary>
    /// Leaving LV_1: opens dialog 4, credits the gems the clicked box needs for an immediate
    /// unlock, switches to and starts the LV_2 tutorial, and reports guide 2.
    /// </summary>
    public void StartTimingTutorial(LevelBoxColumnView _curClickBox)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            DialogManager.m_pIns.ResetForceClick();
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1)
                .TutorialDialogLogic(4);
            GameRunningData.m_pIns.UpdateGem(_curClickBox.GetGeemsNeed4UnlockImmediate());
            TutorialManager.m_pIns.SwitchTutorial(TUTORIAL_STAGE.LV_2).StartTutorial();

            Singleton<CollectManager>.Instance.GuideFinish(2);
        }
    }

    /// <summary>
    /// Unlike its neighbours, this one gates on LV_1's dialog index being 4 rather than on the
    /// progress stage.
    /// </summary>
    public void ForceUnlockBoxNowTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex == 4)
        {

            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).TutorialDialogLogicNew(5);
        }
    }

    /// <summary>
    /// Both box hooks only point a finger during LV_1; ForceUnlockBoxTutorial first calls the level
    /// panel's ResetBoxFly.
    /// </summary>
    public void UnlockBoxTipTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            DialogManager.m_pIns.ForceClick(
                new Vector3(120f, 445f, 0f), "FingerAnim");
        }
    }

    public void ForceUnlockBoxTutorial()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            LevelChoicePanelLogic.m_pIns.ResetBoxFly();
            DialogManager.m_pIns.ForceClick(new Vector3(-140, 270f, 0f), "FingerAnim");
        }
    }

    /// <summary>
    /// With the tutorial enabled, level 1 and levels 3 and up are refused. Level 2 is refused
    /// during LV_1, and during LV_2 unless LV_2 is at dialog 0 and LV_1 is not at dialog 4. When
    /// allowed, the forced click is cleared, _callback runs, and a new finger is placed if LV_2 is
    /// still at dialog 0. With the tutorial disabled, every level goes straight to _callback.
    /// </summary>
    public void ChooseThisLevelTutorial(int _levelId, Action _callback)
    {
        if (_levelId == 1 && Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (_levelId == 2)
        {
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
            {
                return;
            }
            else if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && 
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex != 0)
            {
                return;
            }
            else if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex == 4)
            {
                return;
            }
        }
        if(_levelId >= 3 && Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            DialogManager.m_pIns.ResetForceClick();
        }

        _callback();

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && LevelTutorialManager.m_pIns
            .GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 0)
        {
            DialogManager.m_pIns.ForceClick(new Vector3(160f, 420f, 0f), "FingerAnim");
        }
    }

    /// <summary>
    /// In STORY, if TutorialDialogLogic(5) returns true the game is paused and _callback is
    /// withheld, otherwise _callback runs. In the level-5 LV_5 case dialog 0 opens and _callback is
    /// not run here. Every other case runs _callback at once.
    /// </summary>
    public void CameraAnimTutorial(Action _callback)
    {
        if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.STORY)
        {
            if (LevelTutorialManager.m_pIns
            .GetCurLevelTutorial(TUTORIAL_STAGE.STORY).TutorialDialogLogic(5))
            {
                GameUIController.m_pIns.PauseGame(true);
            }
            else
                _callback();
        }
        else if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_5
            && Singleton<LevelRoadConfigManager>.Instance.CurLevelId == 5 && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogicNew(0);
        }
        else
            _callback();
    }

    /// <summary>
    /// With the tutorial enabled, the finger is hidden and the caller's _callback is replaced by
    /// the stage's own start. STORY opens its dialog 0 and logs the user in. LV_1 initialises and
    /// launches level 1 directly. LV_2 either opens level choice and starts LV_2, or resumes at
    /// dialog 7 once CharacterUpgradeStep1Tutorial has run. Any other stage is only logged.
    /// </summary>
    public void CharacterPanelTutorial(GameObject _finger, Action _callback)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.STORY)
        {
            _finger.SetActive(false);
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.STORY).TutorialDialogLogic(0);
            Singleton<InitPanelData>.Instance.DisableTween();
            Singleton<CollectManager>.Instance.UserLogin();
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            _finger.SetActive(false);
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
            {
                int beginLevelId = 1;
                Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(beginLevelId);
                Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
                SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance
                    .GetLevelInfo(beginLevelId).InitSceneType;
                GameUIController.m_pIns.Invoke_StartLevelGame();
                UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
                CharacterManager.m_pIns.HideAll();
                MainPanelLogic.m_pIns.InitShow();

                TutorialManager.m_pIns.SwitchTutorial(TUTORIAL_STAGE.LV_1).StartTutorial();
            }else if(Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
            {
                if (!isLevel2BePlayed)
                {
                    UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
                    UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
                    CharacterManager.m_pIns.HideAll();
                    MainPanelLogic.m_pIns.InitShow();

                    TutorialManager.m_pIns.SwitchTutorial(TUTORIAL_STAGE.LV_2).StartTutorial();
                    DialogManager.m_pIns.ForceClick(new Vector3(150f, 550f, 0f), "FingerAnim");
                }
                else
                {
                    LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2)
                        .TutorialDialogLogic(7);
                }
            }
            else
            {
                Debug.LogError("Be In ForceTutorial: TutorialProgress = \t\t" + Singleton<TutorialControl>.Instance.TutorialProgress);
            }

            // Runs for every enabled stage other than STORY, including the logged fallback.
            Singleton<InitPanelData>.Instance.DisableTween();
        }
        else
        {
            _callback();
        }
    }

    /// <summary>
    /// Loaded from IsLevel2BePlayed in the constructor; write through the property so that the
    /// value is persisted.
    /// </summary>
    protected bool _isLevel2BePlayed;
    protected bool isLevel2BePlayed
    {
        get
        {
            return _isLevel2BePlayed;
        }
        set
        {
            _isLevel2BePlayed = value;
            LocalInfoLogic.m_pIns.SetBool("IsLevel2BePlayed", _isLevel2BePlayed);
        }
    }

}
