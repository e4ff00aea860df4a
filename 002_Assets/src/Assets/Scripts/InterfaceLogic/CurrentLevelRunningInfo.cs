/*
 * A level's saved record, merged with the result of a new run when the level is passed; a retry
 * clears it back to zero stars and zero score.
 */
using UnityEngine;

public class CurrentLevelRunningInfo : LevelRunningInfo {

    public CurrentLevelRunningInfo(int _levelId) : base(_levelId) {
    }

    /// <summary>通过当前关卡，并将参数中的关卡战绩进行更新。</summary>
    /// <param name="_levelInfo">新的关卡战绩</param>
    public override void PassLevel(LevelRunningInfo _levelInfo) {

        // The best score only ever rises. An equal or lower score from the new run keeps the
        // stored one.
        if ((int)_levelInfo.BestScore > (int)BestScore) {
            BestScore = _levelInfo.BestScore;
        }

        // The new stars replace the stored ones only if they include every stored star. For
        // example, stored STAR_1 and new STAR_1|STAR_2 gives the new value. Stored STAR_1|STAR_2
        // and new STAR_1|STAR_3 keeps the stored value.
        LevelStar = ((LevelStar | _levelInfo.LevelStar) == _levelInfo.LevelStar) ? _levelInfo.LevelStar : this.LevelStar;
        FirstStarState = FirstStarState | _levelInfo.FirstStarState;
    }

    /// <summary>再来一次，将关卡战绩中的可以重问且没有实际保存的数据重置为默认值</summary>
    public override void DeleteData() {
        // The base data is cleared first, then the star, first-star and score fields go back to
        // zero.
        base.DeleteData();
        levelStar = (STAR_TYPE)0;
        firstStarState = FIRST_STAR_TYPE.STAR_0;
        bestScore = (Int)0;
    }
}
