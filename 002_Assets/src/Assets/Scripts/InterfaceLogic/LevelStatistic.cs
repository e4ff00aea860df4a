/*
 * Tracks the live counters of one level-mode run and turns them into star flags. Per-goal values
 * sit in one dictionary. They are fed by the CurStatistics events wired in
 * BindCurStatisticsInfoShow, and by game code calling UpdateCurLevelTarget or
 * UpdateCurLevelTarget_CurNum. Every update ends in checkLevelStar, which sets STAR_1/2/3 from the
 * major and two minor goals. Each change goes through CurLevelStarStatus, which raises
 * OnLevelStarChangeEvent and passes the stars to CurLevelRunningInfo. Awake must run first to
 * create the dictionary, and InitLevelInfo must run before any update, because several paths read
 * the level config. On boss levels, Update drives a timer that can start a timed
 * summon-and-timeout sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelStatistic : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static LevelStatistic m_pIns = null;

    /// <summary>
    /// Counter per goal type. A key exists only after its first submit, and checkGoalState treats a
    /// missing key as not met.
    /// </summary>
    private IDictionary<LEVEL_GOAL_TYPE, Int> levelStatisticsInfoMap;
    /// <summary>
    /// Full HP, used to turn the HP_WHEN_END percentage into an absolute threshold.
    /// </summary>
    private int maxHP;
    /// <summary>
    /// Becomes true on the first increment of a time-count goal. While it is true, Update adds
    /// frame time to beatTime.
    /// </summary>
    private bool startBeat;
    private float beatTime;

    /// <summary>
    /// Stays null until InitLevelInfo. checkLevelStar returns early on null, but the progress-bar
    /// paths read it without a check.
    /// </summary>
    private LevelConfig curLevelConfigInfo;

    private STAR_TYPE curLevelStarStatus;
    /// <summary>
    /// Created lazily through levelTimeUpTipObj.
    /// </summary>
    private LevelTimeUpTip _levelTimeUpTipObj;

    public bool UseExHP;
    public bool UseExCoin;
    public bool UseExScore;

    /// <summary>
    /// Makes the boss timeout sequence start at most once per run. Reset and InitLevelInfo clear
    /// it.
    /// </summary>
    [System.NonSerialized]
    private bool _timeOutFlag;

    public LevelStatistic() {
    }

    void Awake() {
        m_pIns = this;
        levelStatisticsInfoMap = new Dictionary<LEVEL_GOAL_TYPE, Int>();
    }

    /// <summary>提交当前的关卡指定参数</summary>
    /// <param name="_targetType">关卡参数类型</param>
    /// <param name="_newValue">新的关卡参数值</param>
    private void sumbitCurLevelTarget(LEVEL_GOAL_TYPE _targetType, int _newValue) {

        // Outside level mode nothing is recorded.
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

        // Stores an absolute value, overwriting the old one. It does not touch the progress bar.
        if (levelStatisticsInfoMap.ContainsKey(_targetType)) {
            levelStatisticsInfoMap[_targetType] = (Int)_newValue;
        } else {
            levelStatisticsInfoMap.Add(_targetType, (Int)_newValue);
        }

        // Every change to a counter re-evaluates all three stars.
        checkLevelStar();
    }

    /// <summary>绑定关卡数据各参数到主界面显示</summary>
    /// <param name="_curStatisticsInfo">关卡统计数据容器实例</param>
    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo) {

        // Gold goes through UpdateCurLevelTarget_CurNum, so SORB_COIN_ALL also refreshes the bar
        // when it is the first minor goal.
        _curStatisticsInfo.OnGoldChangeEvent += delegate(int obj) {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

            UpdateCurLevelTarget_CurNum(LEVEL_GOAL_TYPE.SORB_COIN_ALL, obj);
        };

        _curStatisticsInfo.OnLengthChangeEvent += delegate(int obj) {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

            // Distance is stored as REACH_DEST_NORMAL and drives the progress bar directly with
            // the raw value.
            sumbitCurLevelTarget(LEVEL_GOAL_TYPE.REACH_DEST_NORMAL, obj);
            MainPanelLogic.m_pIns.UpdateProgressBar(obj);
        };

        _curStatisticsInfo.OnScoreChangeEvent += delegate(int obj) {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

            // The raw score is used when it is already computed. Otherwise MultipleSystem applies
            // the multiplier before storing.
            sumbitCurLevelTarget(LEVEL_GOAL_TYPE.REACH_DEST_SCORE, Singleton<GameRunningInfo>.Instance.IsScoreComputed ? obj : Singleton<MultipleSystem>.Instance.ComputeMultipleScore(obj));
            // sumbitCurLevelTarget never refreshes the bar, so it is refreshed here when score is
            // the first minor goal.
            if (curLevelConfigInfo.MinorGoal1 == LEVEL_GOAL_TYPE.REACH_DEST_SCORE) {
                updateProgressBar();
            }
        };

        _curStatisticsInfo.OnHPChangeEvent += delegate(int obj) {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

            sumbitCurLevelTarget(LEVEL_GOAL_TYPE.HP_WHEN_END, obj);
        };

        _curStatisticsInfo.OnMaxHPChangeEvent += delegate(int obj) {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

            // Only stored here. It counts at the next star check.
            maxHP = obj;
        };
    }

    /// <summary>提交当前设置关卡指定参数的当前值</summary>
    /// <param name="_targetType">关卡类型</param>
    /// <param name="_count">参数当前值</param>
    public void UpdateCurLevelTarget_CurNum(LEVEL_GOAL_TYPE _targetType, int _count) {

        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

        if (levelStatisticsInfoMap.ContainsKey(_targetType)) {
            levelStatisticsInfoMap[_targetType] = (Int)_count;
        } else {
            levelStatisticsInfoMap.Add(_targetType, (Int)_count);
        }

        // Only the first minor goal has a progress bar.
        if (_targetType == curLevelConfigInfo.MinorGoal1) {
            this.updateProgressBar();
        }

        checkLevelStar();
    }

    /// <summary>提交当前的关卡参数增量值</summary>
    /// <param name="_targetType">关卡参数类型</param>
    /// <param name="_count">关卡参数增量值</param>
    public void UpdateCurLevelTarget(LEVEL_GOAL_TYPE _targetType, int _count = 1) {

        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

        // The timer is started only by an increment, never by the absolute-value setters.
        if (_targetType.IsTimeCountType()) {
            startBeat = true;
        }

        if (levelStatisticsInfoMap.ContainsKey(_targetType)) {
            // Adds the delta, so a negative count lowers the counter.
            levelStatisticsInfoMap[_targetType] += _count;
        } else {
            levelStatisticsInfoMap.Add(_targetType, (Int)_count);
        }

        // Each increment also feeds the matching aggregate. The ranges (1–10, 501–510, 22–27) do
        // not overlap, so at most one aggregate grows. For example, a num-type goal with count 2
        // adds 2 to itself and 2 to COLLECT_ALL_NUM. Types outside these ranges feed no aggregate.
        if (_targetType.IsNum()) {
            if (levelStatisticsInfoMap.ContainsKey(LEVEL_GOAL_TYPE.COLLECT_ALL_NUM)) {
                levelStatisticsInfoMap[LEVEL_GOAL_TYPE.COLLECT_ALL_NUM] += _count;
            } else {
                levelStatisticsInfoMap.Add(LEVEL_GOAL_TYPE.COLLECT_ALL_NUM, (Int)_count);
            }
        } else if (_targetType.IsFruit()) {
            if (levelStatisticsInfoMap.ContainsKey(LEVEL_GOAL_TYPE.COLLECT_ALL_FRUIT)) {
                levelStatisticsInfoMap[LEVEL_GOAL_TYPE.COLLECT_ALL_FRUIT] += _count;
            } else {
                levelStatisticsInfoMap.Add(LEVEL_GOAL_TYPE.COLLECT_ALL_FRUIT, (Int)_count);
            }
        } else if (_targetType.IsMonster()) {
            if (levelStatisticsInfoMap.ContainsKey(LEVEL_GOAL_TYPE.ATTACK_ALL_MONSTER)) {
                levelStatisticsInfoMap[LEVEL_GOAL_TYPE.ATTACK_ALL_MONSTER] += _count;
            } else {
                levelStatisticsInfoMap.Add(LEVEL_GOAL_TYPE.ATTACK_ALL_MONSTER, (Int)_count);
            }
        }

        // Refreshes the bar when this goal, or the aggregate it feeds, is the first minor goal.
        if (_targetType == curLevelConfigInfo.MinorGoal1
            || (_targetType.IsNum() && curLevelConfigInfo.MinorGoal1 == LEVEL_GOAL_TYPE.COLLECT_ALL_NUM)
            || (_targetType.IsFruit() && curLevelConfigInfo.MinorGoal1 == LEVEL_GOAL_TYPE.COLLECT_ALL_FRUIT)
            || (_targetType.IsMonster() && curLevelConfigInfo.MinorGoal1 == LEVEL_GOAL_TYPE.ATTACK_ALL_MONSTER)) {
            this.updateProgressBar();
        }

        checkLevelStar();
    }

    /// <summary>
    /// Before STAR_2, bar 2 shows the first minor counter over MinorParam1, e.g. 30/50 = 0.6. After
    /// STAR_2, bar 3 measures progress past MinorParam1: with MinorParam1 50, MinorParam2 100 and
    /// the second minor counter at 75, (75−50)/(100−50) = 0.5. With all stars earned, bar 3 is
    /// full.
    /// </summary>
    private void updateProgressBar() {
        if ((CurLevelStarStatus & STAR_TYPE.STAR_2) != STAR_TYPE.STAR_2) {
            MainPanelLogic.m_pIns.UpdateStar2((float)(int)levelStatisticsInfoMap[curLevelConfigInfo.MinorGoal1] / curLevelConfigInfo.MinorParam1);
        } else if ((CurLevelStarStatus & STAR_TYPE.STAR_3) != STAR_TYPE.STAR_3) {
            MainPanelLogic.m_pIns.UpdateStar2(1);
            int base1 = curLevelConfigInfo.MinorParam1;
            MainPanelLogic.m_pIns.UpdateStar3((float)(int)(levelStatisticsInfoMap[curLevelConfigInfo.MinorGoal2] - base1) / (curLevelConfigInfo.MinorParam2 - base1));
        } else {
            MainPanelLogic.m_pIns.UpdateStar3(1);
        }
    }

    /// <summary>关卡计时器参数</summary>
    public float BeatTime {
        get {
            return beatTime;
        }
    }

    void Update() {

        // While the game is paused, the timer and star checks stop.
        if (GameUIController.m_pIns.m_PauseGame) return;

        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

        if (startBeat) {
            // On boss levels the shown time is MajorParam minus the whole seconds passed, e.g. 60
            // − (int)12.7 = 48.
            beatTime += Time.deltaTime;
            if (curLevelConfigInfo.MajorGoal.IsBoss()) {
                MainPanelLogic.m_pIns.UpdateBossTime(curLevelConfigInfo.MajorParam - (int)beatTime);

                Singleton<UpgradeTutorial>.Instance.BossTimeDownTutorial(beatTime);
            }

            // Checks every frame so a timed goal can fail, or the boss timeout can start, without
            // other input.
            checkLevelStar();
        }
    }

    public void StopTimingBeat() {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

        // Once stopped, time goals that are still in time fall back to the win flag in
        // checkGoalState.
        startBeat = false;
        checkLevelStar();
    }

    /// <summary>重新开始关卡：停止计时，清空统计与超时处理</summary>
    public void Reset() {
        // Leaves the config, the star status and CurLevelRunningInfo as they are. It clears only
        // the timer, the counters and any pending timeout callbacks.
        startBeat = false;
        beatTime = 0;
        levelStatisticsInfoMap.Clear();
        Singleton<InvokeManager>.Instance.CancelInvoke(TimeOutDelay, false);
        Singleton<InvokeManager>.Instance.CancelInvoke(TimeOutBomb, false);
        _timeOutFlag = false;
    }

    /// <summary>初始化关卡数据</summary>
    /// <param name="_levelId">关卡编号</param>
    public void InitLevelInfo(int _levelId, CurStatistics _curStatisticsInfo) {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode()) return;

        // The running info is created before CurLevelStarStatus is assigned, because its setter
        // calls UpdateRunningStar.
        curLevelConfigInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(_levelId);
        CurLevelRunningInfo = new CurrentLevelRunningInfo(_levelId);
        startBeat = false;
        beatTime = 0;

        levelStatisticsInfoMap.Clear();
        // The setter fires the event only if the status was not already zero.
        CurLevelStarStatus = (STAR_TYPE)0;

        // Seeds these three goals so checkGoalState finds their keys from the start. Each submit
        // runs a star check.
        sumbitCurLevelTarget(LEVEL_GOAL_TYPE.REACH_DEST_NORMAL, (int)_curStatisticsInfo.Length);
        sumbitCurLevelTarget(LEVEL_GOAL_TYPE.REACH_DEST_SCORE, _curStatisticsInfo.Score);
        sumbitCurLevelTarget(LEVEL_GOAL_TYPE.HP_WHEN_END, _curStatisticsInfo.HP);

        maxHP = _curStatisticsInfo.MaxHP;

        // Cancels timeouts left from a previous run so they cannot pause the game or hide the role
        // in this one.
        Singleton<InvokeManager>.Instance.CancelInvoke(TimeOutDelay, false);
        Singleton<InvokeManager>.Instance.CancelInvoke(TimeOutBomb, false);
        _timeOutFlag = false;
    }

    /// <summary>关卡战绩容器实例</summary>
    public CurrentLevelRunningInfo CurLevelRunningInfo {
        get;
        private set;
    }

    /// <summary>检查任务条件是否达标。
    /// NOTE: 
    /// 1. 若任务类型为计时型，当受计时任务检查时传入负数，表示不关心此任务，返回值为指定关卡是否通过。
    /// 2. 若任务类型为HP血量型， 当受参数检查时传入0~100选择标记百分比， 0标示边缘判断， 100表示平安通过
    /// </summary>
    /// <returns><c>true</c> 此关卡任务已经达标; 否则为<c>false</c></returns>
    /// <param name="_goalType">关卡任务类型</param>
    /// <param name="_param">任务参数值</param>
    private bool checkGoalState(LEVEL_GOAL_TYPE _goalType, int _param) {

        // A goal that was never reported counts as not met.
        if (!levelStatisticsInfoMap.ContainsKey(_goalType)) return false;

        // For time goals, _param is a time limit in seconds. A negative limit means the win flag
        // decides. Past the limit, the goal fails. While the timer runs, it passes. After
        // StopTimingBeat, the win flag decides. For example, limit 60 at 45 s while running gives
        // true; at 61 s it gives false.
        if (_goalType.IsTimeCountType()) {
            if (_param < 0) {
                return Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN;
            }
            if (_param < beatTime) return false;

            if (startBeat) return true;
            // 如果前面已经成功完成关卡 后面条件返回true
            return Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN;
        }

        // A negative parameter on any other goal also defers to the win flag.
        if (_param < 0) {
            // 如果前面已经成功完成关卡 后面条件返回true
            return Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN;
        }

        if (_goalType == LEVEL_GOAL_TYPE.HP_WHEN_END) {
            // The parameter is a percentage of maxHP: 50% of 200 gives (int)(0.01·50·200) = 100,
            // and HP 100 passes. A parameter of 0 means any HP passes.
            return (int)levelStatisticsInfoMap[_goalType] >= (int)(0.01f * _param * maxHP);

        } else {
            // Any other goal passes once its counter reaches the parameter.
            return (int)levelStatisticsInfoMap[_goalType] >= _param;
        }
        
    }

    public STAR_TYPE CurLevelStarStatus {
        get {
            return curLevelStarStatus;
        }

        private set {
            // On a change, listeners are notified first and then the running info is updated.
            // CurLevelRunningInfo must already exist.
            if (curLevelStarStatus != value) {
                curLevelStarStatus = value;
                if (this.OnLevelStarChangeEvent != null) {
                    this.OnLevelStarChangeEvent(curLevelStarStatus);
                }

                CurLevelRunningInfo.UpdateRunningStar(curLevelStarStatus);
            }
        }
    }

    public event System.Action<STAR_TYPE> OnLevelStarChangeEvent;

    /// <summary>
    /// Registered with PopPackageLogic on first use, which is the first TimeOutDelay.
    /// </summary>
    LevelTimeUpTip levelTimeUpTipObj { get {
            if (null == _levelTimeUpTipObj) {
                _levelTimeUpTipObj = PopPackageLogic.m_pIns.RegistTip<LevelTimeUpTip>("LevelTimeUpTip");
            }
            return _levelTimeUpTipObj;
        } }


    /// <summary>检查当前关卡完成度</summary>
    private void checkLevelStar() {

        // 如果当前关卡配置什么都没有 直接退出
        if (curLevelConfigInfo == null) return;

        // 1. 判断主目标完成度

        // 1.1 关卡谁先死判断
        if (curLevelConfigInfo.MajorGoal == LEVEL_GOAL_TYPE.HP_WHEN_END) {
            // Re-evaluated on every call, so STAR_1 is lost again if HP falls below the threshold.
            if (checkGoalState(curLevelConfigInfo.MajorGoal, curLevelConfigInfo.MajorParam)) {
                CurLevelStarStatus |= STAR_TYPE.STAR_1;
            } else {
                CurLevelStarStatus &= ~STAR_TYPE.STAR_1;
            }
        }
        // 1.2 关卡NPC类型检查
        else if (curLevelConfigInfo.MajorGoal.IsNpc() && Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN) {

            // This branch only sets the star. An NPC goal without a win drops into the general
            // branch below.
            CurLevelStarStatus |= STAR_TYPE.STAR_1;

        }
        // 1.3 常规关卡完成度
        else {
            if (checkGoalState(curLevelConfigInfo.MajorGoal, curLevelConfigInfo.MajorParam)) {
                CurLevelStarStatus |= STAR_TYPE.STAR_1;
            } else {
                CurLevelStarStatus &= ~STAR_TYPE.STAR_1;
            }

            // When a boss goal's time limit has passed, a one-off summon is built and the current
            // boss skill is ended. The flag is set only if TriggerSkill succeeds, so a failed
            // trigger is retried on the next check.
            if (curLevelConfigInfo.MajorGoal.IsBoss() && beatTime > curLevelConfigInfo.MajorParam && !_timeOutFlag) {

                var summonParam = new SkillBehaviorSummonParam();
                summonParam.ObstacleType = ObstacleType.Bomb1_56;
                summonParam.PosX = "0";
                summonParam.PosY = 0.6f;
                summonParam.PosZ = -25f;
                summonParam.SummonAppearType = SummonAppearType.AppearPosType;
                summonParam.StartValue1 = 0f;
                summonParam.StartValue2 = 3f;
                summonParam.StartValue3 = 0f;
                summonParam.Speed = -1f;
                summonParam.AppearTime = 1f;
                summonParam.DelayPlay = true;
                summonParam.SummonType = SummonType.SummonObstacle;
                summonParam.SummonCount = 1;
                summonParam.ProvideParamStr();

                if (LevelBossManager.Instance.CurLevelBoss.SkillCtrl.CurSkillBehavior != null) {
                    LevelBossManager.Instance.CurLevelBoss.SkillCtrl.CurSkillBehavior.End();
                }

                if (LevelBossManager.Instance.CurLevelBoss.SkillCtrl.TriggerSkill(10001, summonParam.Param)) {

                    // TimeOutBomb runs after 1.6 s and TimeOutDelay after 3 s. Buttons stay
                    // blocked and the boss stays invincible until then.
                    Singleton<InvokeManager>.Instance.Invoke(3, TimeOutDelay);
                    Singleton<InvokeManager>.Instance.Invoke(1.6f, TimeOutBomb);

                    _timeOutFlag = true;
                    LevelBossManager.Instance.CurLevelBoss.Invincible = true;

                    var skillBehavio = LevelBossManager.Instance.CurLevelBoss.SkillCtrl.CurSkillBehavior as SkillBehaviorSummon;
                    // Removes the summon delay of the behavior just triggered.
                    skillBehavio.DelaySummonTime = 0;

                    // 此处屏蔽用户BOOM按钮
                    NGUIButton.CanClick = false;
                }
            }
        }

        // 2. 判断附目标1完成度

        // 2.1 关卡谁先死判断
        if (curLevelConfigInfo.MinorGoal1 == LEVEL_GOAL_TYPE.HP_WHEN_END) {
            // Same HP rule for the first minor goal, which sets or clears STAR_2.
            if (checkGoalState(curLevelConfigInfo.MinorGoal1, curLevelConfigInfo.MinorParam1)) {
                CurLevelStarStatus |= STAR_TYPE.STAR_2;
            } else {
                CurLevelStarStatus &= ~STAR_TYPE.STAR_2;
            }
        } 
        // 1.2 关卡NPC类型检查
        else if (curLevelConfigInfo.MinorGoal1.IsNpc() && Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN) {
			// As with the major goal, a win only ever adds STAR_2 here.
			CurLevelStarStatus |= STAR_TYPE.STAR_2;
		}
        // 2.2 常规关卡完成度
        else 
        {
            // General first minor goal, using the same parameter that updateProgressBar divides
            // by.
            if (checkGoalState(curLevelConfigInfo.MinorGoal1, curLevelConfigInfo.MinorParam1)) {
                    CurLevelStarStatus |= STAR_TYPE.STAR_2;
            } else {
                CurLevelStarStatus &= ~STAR_TYPE.STAR_2;
            }
        }

        // 3. 判断附目标2完成度

        // 3.1 关卡谁先死判断
        if (curLevelConfigInfo.MinorGoal2 == LEVEL_GOAL_TYPE.HP_WHEN_END) {
            // HP rule for the second minor goal, which controls STAR_3.
            if (checkGoalState(curLevelConfigInfo.MinorGoal2, curLevelConfigInfo.MinorParam2)) {
                CurLevelStarStatus |= STAR_TYPE.STAR_3;
            } else {
                CurLevelStarStatus &= ~STAR_TYPE.STAR_3;
            }
        }
        // 1.2 关卡NPC类型检查
        else if (curLevelConfigInfo.MinorGoal2.IsNpc() && Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN) {
            // A won NPC goal sets STAR_3 and never clears it in this branch.
            CurLevelStarStatus |= STAR_TYPE.STAR_3;
        }
        // 3.2 常规关卡完成度
        else {
            // General second minor goal. Its bar is measured from MinorParam1 in
            // updateProgressBar.
            if (checkGoalState(curLevelConfigInfo.MinorGoal2, curLevelConfigInfo.MinorParam2)) {
                    CurLevelStarStatus |= STAR_TYPE.STAR_3;
            }
            else {
                CurLevelStarStatus &= ~STAR_TYPE.STAR_3;
            }
        }
    }

    public void TimeOutDelay()
    {
        // Runs after TimeOutBomb. It pauses the game, shows the time-up tip with the limit, makes
        // the role visible again and unblocks the buttons.
        GameUIController.m_pIns.PauseGame(true);
        levelTimeUpTipObj.Show(curLevelConfigInfo.MajorParam);
        RoleControl.m_pIns.gameObject.SetActive(true);

        NGUIButton.CanClick = true;
    }

    public void TimeOutBomb()
    {
        // Runs first. It pauses the game, hides the role and moves it to an offset from the dead
        // position.
        GameUIController.m_pIns.PauseGame(true);
        RoleControl.m_pIns.gameObject.SetActive(false);
        RoleControl.m_pIns.transform.position = Common.ROLE_DEAD_POS + new Vector3(10, 10, 10);
    }
}
