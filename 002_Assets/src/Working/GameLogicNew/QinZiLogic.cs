/*
 * Runs a two-round parent and child contest. StartQinZiGame clears the round counter and run
 * totals, picks one goal shared by both records and flips a coin to decide whether the child plays
 * first. QinZiGameStart then advances CurrentGameNum at each run start and stores the hero and
 * suit of whoever is playing, and RecordGrades files CurrentGameResult and distance into that same
 * record. IsChild, driven by CurrentGameNum and ChildInfo.IsChild, picks the record throughout, so
 * these calls must follow that order. After both rounds GetFinallyResult compares the two records,
 * and during round two each goal-count change is checked against the first player's result.
 */
using UnityEngine;
using System;


public class QinZiLogic : MonoBehaviour
{
    public static QinZiLogic m_pIns = null;
    public Int CurrentGameResult;
    public int CurrentGameNum;
    public bool ChildWin;

    //记录两次游戏成绩  （1）大宝为孩子 （2）儿子为孩子 不需要记录HighestScore
    public QinZiInfo ParentInfo = new QinZiInfo();
    public QinZiInfo ChildInfo = new QinZiInfo();

    #region 基本用法

    private void Awake()
    {
        m_pIns = this;
        // Subscribed in Awake and removed in OnDestroy, so this handler stays live while the
        // component is disabled, unlike the study-item handler tied to OnEnable and OnDisable.
        Singleton<GameRunningInfo>.Instance.OnGoalNumChangeEvent += onGoalNumChangeEvenTHandler;
    }

    private void OnDestroy()
    {
        Singleton<GameRunningInfo>.Instance.OnGoalNumChangeEvent -= onGoalNumChangeEvenTHandler;
    }

    private void onGoalNumChangeEvenTHandler(Int obj)
    {
        // Only the second run compares progress, since the first player's result has to be
        // recorded already.
        if (CurrentGameNum == 2)
        {
            WhetherExceed((int)obj);
        }
        
    }


    // Use this for initialization
    void Start()
    {
        CurrentGameResult = 0;
    }

    #endregion

    #region 进入亲子模式界面 随机角色身份 随机游戏内容


    public void StartQinZiGame()
    {
        QinZiPanelLogic.m_pIns.hide = false;
        // Reset here; QinZiGameStart raises it to 1 and then 2 as each run starts, and IsChild and
        // QinZiHaveFinishTwoGame read it.
        CurrentGameNum = 0;

        Singleton<GameRunningInfo>.Instance.TotalFruit = 0;
        Singleton<GameRunningInfo>.Instance.TotalNumber = 0;
        QinZiPanelLogic.m_pIns.ResetMainPanelShow();

        randomGameTarget();
        // Both are chosen before the first panel is shown, because ShowFirstGame and
        // UpdateGoalShow receive copies of ChildInfo, a struct, holding these values.
        randomFormer();   //确定孩子是谁  之后顺延 不再随机

        QinZiPanelLogic.m_pIns.ShowFirstGame(ChildInfo);
        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo, true);
    }

    public void QinZiGameStart()
    {
        if (Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            // Runs are counted inside QinZi mode only; other modes leave the round number and both
            // records untouched.
            CurrentGameNum++;
            if (IsChild())
            {
                ChildInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
                ChildInfo.ClothType = Singleton<SuitManager>.Instance.NowDressSuit(ChildInfo.RoleType);
            }
            else
            {
                ParentInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
                ParentInfo.ClothType = Singleton<SuitManager>.Instance.NowDressSuit(ParentInfo.RoleType);
            }
        }
    }

    public void StartSecondGame()
    {
        // Totals are cleared again so the second player's fruit and number counts start from zero;
        // CurrentGameNum is not touched here and rises at the next QinZiGameStart.
        Singleton<GameRunningInfo>.Instance.TotalFruit = 0;
        Singleton<GameRunningInfo>.Instance.TotalNumber = 0;
        QinZiPanelLogic.m_pIns.StartSecondQinZiGame();

        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo,false);
        QinZiPanelLogic.m_pIns.ChangeQinZiStateShow(QinZiState.GOAL);


        QinZiPanelLogic.m_pIns.ShowSecondGame(ParentInfo, ChildInfo);
    }


    //随机游戏目标  播放动画时需要播放
    void randomGameTarget()
    {
        // Range with integer bounds excludes the upper bound, so this yields 1 to 5 and never 0;
        // both records get the same goal so the two runs are scored alike.
        QinZiGameTarget t = (QinZiGameTarget)UnityEngine.Random.Range(1, 5 + 1);
        ChildInfo.CurGoal = t;
        ParentInfo.CurGoal = t;

    }

    //随机角色身份
    void randomFormer()
    {
        // Both records carry the same flag: when true the child plays the first run, when false
        // the second.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            ChildInfo.IsChild = true;
            ParentInfo.IsChild = true;
        }
        else
        {
            ChildInfo.IsChild = false;
            ParentInfo.IsChild = false;
        }
    }

    public bool IsChild()
    {
        // Example: with the flag false, run 1 gives false (parent plays) and run 2 gives true; any
        // other CurrentGameNum gives false, so the parent record is used.
        return (ChildInfo.IsChild && CurrentGameNum == 1) || (!ChildInfo.IsChild && CurrentGameNum == 2);
    }


    #endregion

    public void RecordGrades()
    {
        // Must run before the next QinZiGameStart so IsChild still points at the player who just
        // finished.
        if (IsChild())
        {
            ChildInfo.Result = CurrentGameResult;
            ChildInfo.Distance = Singleton<GameRunningInfo>.Instance.TotalDistance;
        }
        else
        {
            ParentInfo.Result = CurrentGameResult;
            ParentInfo.Distance = Singleton<GameRunningInfo>.Instance.TotalDistance;
        }

    }

    public bool QinZiHaveFinishTwoGame()
    {
        return CurrentGameNum == 2;
    }

    public void GetFinallyResult()
    {
        // On equal results the distance decides: the child wins when its distance is less than or
        // equal to the parent's, so child 300 against parent 350 is a child win, and an exact tie
        // also goes to the child.
        if ((int)ChildInfo.Result == (int)ParentInfo.Result)
        {
            ChildWin = (int)ChildInfo.Distance <= (int)ParentInfo.Distance;
            QinZiPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
            QinZiPanelLogic.m_pIns.ShowTimeShort(true);

        }
        else
        {
            // Here the results differ, so the higher result wins outright.
            ChildWin = (int)ChildInfo.Result > (int)ParentInfo.Result;
            QinZiPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
        }

    }

    //第二次游戏中 判定后续玩家是否超越前面玩家  显示提示
    public void WhetherExceed(int _latterNum)
    {
        // When the child played first the latter player is the parent, so the live count is
        // compared with the child's stored result, and the reverse otherwise; an equal count does
        // not trigger the hint.
        if (ChildInfo.IsChild)
        {
            if (_latterNum > (int)ChildInfo.Result)
            {
                QinZiPanelLogic.m_pIns.LatterExceedFormer();
            }
        }
        else
        {
            if (_latterNum > (int)ParentInfo.Result)
            {
                QinZiPanelLogic.m_pIns.LatterExceedFormer();
            }
        }
    }

    #region 记录一次游戏中玩家吃到的数字和水果

    void OnEnable()
    {
        StudyItem.OnStudyItemEvent += onStudyItemHandler;
    }

    void OnDisable()
    {
        StudyItem.OnStudyItemEvent -= onStudyItemHandler;
    }

    private void onStudyItemHandler(StudyItemType _siType)
    {
        // Only the counter matching the shared goal grows; both records hold the same goal, so
        // ChildInfo's is read for either player.
        if (StudyItemTool.IsFruit(_siType) && Singleton<GameModeControl>.Instance.IsInQinZiMode() && ChildInfo.CurGoal == QinZiGameTarget.MOREFRUIT)
        {
            Singleton<GameRunningInfo>.Instance.TotalFruit++;
        }
        else if (StudyItemTool.IsNumer(_siType) && Singleton<GameModeControl>.Instance.IsInQinZiMode() && ChildInfo.CurGoal == QinZiGameTarget.MORENUMBER)
        {
            Singleton<GameRunningInfo>.Instance.TotalNumber++;
        }
    }


    #endregion

    /// <summary>
    /// Being a struct, it is copied when passed to panel methods; changes stick only because
    /// ChildInfo and ParentInfo are fields updated in place.
    /// </summary>
    public struct QinZiInfo
    {
        public bool IsChild;
        public int RoleType;
        public Int Result; //结果 分数
        public Int Distance;//路程成绩
        public QinZiGameTarget CurGoal;
        public CLOTH_INDEX_TYPE ClothType;
    }
}
