/*
 * Holds one level's star bits, first-star flags and best score, stored under "Lv_" plus id keys.
 * The one-argument constructor loads these from storage. The two-argument constructor builds a
 * fully starred record without reading or writing storage. PassLevel merges a new result and saves
 * it, and FailLevel reloads the saved values, dropping any unsaved in-memory changes.
 */
using UnityEngine;



public class LevelRunningInfo
{
    public int LevelId;

    protected STAR_TYPE levelStar;
    protected FIRST_STAR_TYPE firstStarState;
    protected Int bestScore;

    public LevelRunningInfo(int _levelId)
    {
        LevelId = _levelId;
        levelStar = (STAR_TYPE)LocalInfoLogic.m_pIns.GetInt("Lv_" + _levelId + "_LevelStar");
        // When no value is stored, FirstStarState starts as 1, with only bit 0 set.
        firstStarState = (FIRST_STAR_TYPE)LocalInfoLogic.m_pIns.GetInt("Lv_" + _levelId + "_FirstStarState", 1);
        bestScore = (Int)LocalInfoLogic.m_pIns.GetInt("Lv_" + _levelId + "_BestScore");
    }

    /// <summary>
    /// 这里用于在无尽模式下伪造所有关卡已经通过的数据
    /// _flag:  是否已经经历过一次通过的数据记录
    /// </summary>
    public LevelRunningInfo(int _levelId, bool _flag)
    {
        LevelId = _levelId;
        levelStar = STAR_TYPE.STAR_3;
        // With _flag every flag is set, otherwise only STAR_0; nothing is written to storage.
        firstStarState = _flag ? FIRST_STAR_TYPE.STAR_0 | FIRST_STAR_TYPE.STAR_1 | FIRST_STAR_TYPE.STAR_2 | FIRST_STAR_TYPE.STAR_3 : FIRST_STAR_TYPE.STAR_0;
        bestScore = (Int)0;
    }

    // LevelStar
    public STAR_TYPE LevelStar
    {
        get { return levelStar; }
        protected set { levelStar = value; }
    }
    // FirstStarState
    public FIRST_STAR_TYPE FirstStarState
    {
        get { return firstStarState; }
        protected set { firstStarState = value; }
    }
    // BestScore
    public Int BestScore
    {
        get { return bestScore; }
        set { bestScore = value; }
    }

    // 计算通过此关卡获得的数据数据
    public virtual void PassLevel(LevelRunningInfo _levelInfo)
    {
        // The best score only ever rises.
        if (_levelInfo.BestScore > BestScore)
        {
            BestScore = _levelInfo.BestScore;
        }
        // The new star value is taken only if its bits include all current bits: current 0b011 and
        // new 0b111 gives 0b111, but current 0b101 and new 0b011 keeps 0b101.
        LevelStar = (LevelStar | _levelInfo.LevelStar) == _levelInfo.LevelStar ? _levelInfo.LevelStar : LevelStar;
        // First-star flags only accumulate, since they are merged by OR.
        FirstStarState = FirstStarState | _levelInfo.FirstStarState;
        LocalInfoLogic.m_pIns.SetInt("Lv_" + LevelId + "_LevelStar", (int)levelStar);
        LocalInfoLogic.m_pIns.SetInt("Lv_" + LevelId + "_FirstStarState", (int)firstStarState);
        LocalInfoLogic.m_pIns.SetInt("Lv_" + LevelId + "_BestScore", (int)bestScore);
    }

    // 通过此关卡失败的数据更新
    // 实际是每次失败更新一次，目的是防止因为下一个关卡中间断开导致的数据丢失,
    // 更新数据相当于保存一次
    public void FailLevel()
    {
        levelStar = (STAR_TYPE)LocalInfoLogic.m_pIns.GetInt("Lv_" + LevelId + "_LevelStar");
        firstStarState = (FIRST_STAR_TYPE)LocalInfoLogic.m_pIns.GetInt("Lv_" + LevelId + "_FirstStarState", 1);
        bestScore = (Int)LocalInfoLogic.m_pIns.GetInt("Lv_" + LevelId + "_BestScore");
    }

    public bool IsFirstStarState
    {
        get
        {
            // True while bit (1 << star count) is clear; for example a count of 2 gives mask 4,
            // and flags 0b0011 give true.
            FIRST_STAR_TYPE _firstStar = (FIRST_STAR_TYPE)(1 << LevelStar.GetStarCount());
            return (~FirstStarState & _firstStar) == _firstStar;
        }
    }

    public bool IsFirstStarStateGiven(int _starNum)
    {
        FIRST_STAR_TYPE _firstStar = (FIRST_STAR_TYPE)(1 << _starNum);
        // Same test for an explicit star number.
        return (~FirstStarState & _firstStar) == _firstStar;
    }

    public bool isFirstPass(int _starNum)
    {
        FIRST_STAR_TYPE _firstStar = (FIRST_STAR_TYPE)(1 << _starNum);
        // The reverse test: true once that star number's bit is set.
        return (FirstStarState & _firstStar) == _firstStar;
    }

    public void UpdateFirstStarState()
    {
        // Sets the bit only in memory; it is saved on the next PassLevel.
        FirstStarState = FirstStarState | (FIRST_STAR_TYPE)(1 << LevelStar.GetStarCount());
    }

    public override string ToString()
    {
        return LevelId.ToString() + "\t" + BestScore.ToString() + "\t" + LevelStar.ToString() + "\t" + FirstStarState.ToString();
    }

    public void UpdateRunningStar(STAR_TYPE _starStatis )
    {
        // Changes only the in-memory value; nothing is saved.
        levelStar = _starStatis;
    }

    public virtual void DeleteData()
    {
        // Removes the saved keys only; the in-memory fields keep their values.
        LocalInfoLogic.m_pIns.DeleteKey("Lv_" + LevelId + "_LevelStar");
        LocalInfoLogic.m_pIns.DeleteKey("Lv_" + LevelId + "_FirstStarState");
        LocalInfoLogic.m_pIns.DeleteKey("Lv_" + LevelId + "_BestScore");
    }
}
