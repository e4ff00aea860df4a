/*
 * Tracks how the current level run ended and shows the result screen. InitLevelInfo resets
 * RoleWinFlag to INIT when a level is entered. The finish trigger and the boss and NPC death calls
 * then set it, and for boss or NPC goals the first call decides. EndAndShow acts on the flag once,
 * guarded by haveShow: WIN or LOSE opens the finish panel and records the result, while INIT or
 * DEAD goes to the normal death flow. ResurrectReset clears the guard and turns DEAD back to INIT
 * so the run can end again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡跑完逻辑控制
/// </summary>
public class LevelFinishLogic {
    public static LevelFinishLogic Instance { get { return Singleton<LevelFinishLogic>.Instance; } }
    /// <summary>
    /// Set by EndAndShow so a result is shown only once per run. It is cleared only by
    /// InitLevelInfo and ResurrectReset.
    /// </summary>
    private bool haveShow = false;

    private LevelFinishLogic() {
        
    }

    /// <summary>
    /// 获取关卡完成状态，检查关卡完成条件是否满足
    /// </summary>
    public LEVEL_FINISH_STATE RoleWinFlag
    {
        get;
        private set;
    }

    /// <summary>
    /// 初始化关卡信息
    /// </summary>
    public void InitLevelInfo() {
        RoleWinFlag = LEVEL_FINISH_STATE.INIT;
        haveShow = false;
    }

    /// <summary>
    /// 关卡是否完成的判断
    /// </summary>
    /// <param name="isRole"></param>
    public void FinishTriggerLogic(bool _isRole = true) {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) {
            return;
        }

        LevelConfig levelInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        // On NPC-goal levels the first arrival decides: the role arriving gives WIN and the NPC
        // arriving gives LOSE, and later calls are ignored. Other goals always set WIN here.
        if (ExLevelGoalType.IsNpc(levelInfo.MajorGoal)) {
            if (RoleWinFlag == LEVEL_FINISH_STATE.INIT) {
                RoleWinFlag = _isRole ? LEVEL_FINISH_STATE.WIN : LEVEL_FINISH_STATE.LOSE;
            }
            else {
                return;
            }
        }
        else {
            RoleWinFlag = LEVEL_FINISH_STATE.WIN;
        }
        // Only a LOSE is shown from here. A WIN waits for a later EndAndShow call.
        if (RoleWinFlag == LEVEL_FINISH_STATE.LOSE) {
            EndAndShow();
        }

    }

    /// <summary>
    /// 敌人跟角色死亡逻辑
    /// </summary>
    /// <param name="_isRole"></param>
    public void SetRoleBossDead(bool _isRole = true) {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) {
            return;
        }
        LevelConfig levelInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        // On boss levels the first death decides: the role dying gives DEAD and the boss dying
        // gives WIN. On other levels any call here sets DEAD while the flag is still INIT.
        if (ExLevelGoalType.IsBoss(levelInfo.MajorGoal))//是否为boss
        {
            if (RoleWinFlag == LEVEL_FINISH_STATE.INIT)//flay= init or not
            {
                RoleWinFlag = _isRole ? LEVEL_FINISH_STATE.DEAD : LEVEL_FINISH_STATE.WIN;
            }
            else {
                return;
            }
        }
        else if (RoleWinFlag == LEVEL_FINISH_STATE.INIT)
        {
            RoleWinFlag = LEVEL_FINISH_STATE.DEAD;
        }
    }

    /// <summary>
    /// BOSS 跟角色死亡后结算
    /// </summary>
    /// <param name="_isRole"></param>
    /// <returns></returns>
    public bool RoleBossDeadLogic(bool _isRole = true) {
        // Returns false outside level mode, so the caller knows no result was recorded or shown.
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) {
            return false;
        }
        SetRoleBossDead(_isRole);
        EndAndShow();
        return true;
    }

    /// <summary>
    /// NPC跟角色死亡逻辑
    /// </summary>
    /// <param name="_isRole"></param>
    public void RoleNPCDeadLogic(bool _isRole = true) {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) {
            return;
        }
        LevelConfig levelInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        // Same rule as for bosses on NPC-goal levels, with a repeat call returning before
        // EndAndShow. On other levels EndAndShow runs whatever the flag holds.
        if (ExLevelGoalType.IsNpc(levelInfo.MajorGoal))//是否为npc
        {
            if (RoleWinFlag == LEVEL_FINISH_STATE.INIT)
            {
                RoleWinFlag = _isRole ? LEVEL_FINISH_STATE.DEAD : LEVEL_FINISH_STATE.WIN;
            }
            else {
                return;
            }
        }
        else if (RoleWinFlag == LEVEL_FINISH_STATE.INIT)
        {
            RoleWinFlag = LEVEL_FINISH_STATE.DEAD;
        }

        EndAndShow();
    }

    /// <summary> 
    /// 结算出现逻辑
    /// </summary>
    public void EndAndShow() {
        //正常胜利	
        if (haveShow) {
            return;
        }
        haveShow = true;

        //赢了
        if (RoleWinFlag == LEVEL_FINISH_STATE.WIN) {
            //从第一次玩游戏开始，就没有初始化过关卡界面，进去直接死亡，造成没有实例化，而进入UI界面必须从开启【goToChoiceLevelPanel】， //
            if (LevelChoicePanelLogic.m_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.CHOICELEVEL_PANEL);
            }
            //初始化界面
            GameUIController.m_pIns.PauseGame(true);
            //角色真实死亡
            GameUIController.m_pIns.RealDeath();
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.BringIn(PANEL_NAME.LEVELFINISH_PANEL);
            //找出收集数量最多的物品
            KeyValuePair<StudyItemType, Int> maxCollectionInfo = new KeyValuePair<StudyItemType, Int>(StudyItemType.Veget, 0);
            foreach (var pair in GameRunningData.m_pIns.CollectionManager.RunningCollectionMap) {
                if (pair.Key >= StudyItemType.Veget && pair.Key <= StudyItemType.Beef && pair.Value > maxCollectionInfo.Value) {
                    maxCollectionInfo = pair;
                }
            }
            GameUIController.m_pIns.ComputeScore(true);
            
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1) {
                UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
            }
            // The item is converted to a ChipType through its enum name.
            LevelFinishPanel.m_pIns.Init(true, new KeyValuePair<ChipType, Int>(ExMethod.Convert2EnumType<ChipType>(maxCollectionInfo.Key.ToString()), maxCollectionInfo.Value));
            //通关
            Singleton<LevelRunningInfoManager>.Instance.PassLevel(LevelStatistic.m_pIns.CurLevelRunningInfo);
            //刷新关卡界面
            LevelChoicePanelLogic.m_pIns.UpdateLevelButtonState(LevelStatistic.m_pIns.CurLevelRunningInfo);

            PoolManager.Instance.Destroy();

            Singleton<UpgradeTutorial>.Instance.LevelFinishWinTutorial();
        }
        //输了
        else if (RoleWinFlag == LEVEL_FINISH_STATE.LOSE) {
            GameUIController.m_pIns.PauseGame (true);
            //角色真实死亡
            GameUIController.m_pIns.RealDeath();
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.BringIn(PANEL_NAME.LEVELFINISH_PANEL);
            GameUIController.m_pIns.ComputeScore( false );
            //失败
            Singleton<LevelRunningInfoManager>.Instance.FailLevel(LevelStatistic.m_pIns.CurLevelRunningInfo);
            LevelFinishPanel.m_pIns.Init(false);

            PoolManager.Instance.Destroy();

            Singleton<UpgradeTutorial>.Instance.LevelLoseTutorial();
        }
        else {
            // INIT or DEAD: no result screen, the run goes through the normal death flow.
            GameUIController.m_pIns.EnterDeath (DEATH_TYPE.BLOCK,PKEND_TYPE.PlayerDeath);
            RoleLogic.m_pIns.EnterDeath ();
        }
    }

    /// <summary>
    /// 复活后，重置信息
    /// </summary>
    public void ResurrectReset() {
        haveShow = false;
        // WIN and LOSE are kept. Only a death is undone by resurrection.
        if (RoleWinFlag == LEVEL_FINISH_STATE.DEAD) {
            RoleWinFlag = LEVEL_FINISH_STATE.INIT;
        }
    }
}
