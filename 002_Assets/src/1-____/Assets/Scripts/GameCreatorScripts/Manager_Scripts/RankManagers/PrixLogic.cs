/*
 * Runs the ranked-mode session. GameStart_Rank swaps SceneBuilder.RoadNumberToChange for the
 * ranking config value, saving the old value for GameFinish_Rank to restore. It also records the
 * previous game mode and resets the revive count. Each revive raises OnReviveCountChangeEvent and
 * is capped by RankConfigManager.LimitReviveCount.
 */
using System;
using UnityEngine;

public class PrixLogic
{
    public static event Action<int> OnReviveCountChangeEvent;

    #region 道路数变更
    /// <summary>
    /// -1 means no saved value.
    /// </summary>
    private int roadNum2Change = -1;
    #endregion

    private PrixLogic() { }

    #region 复活次数
    private int curReviveCount;
    public int CurReviveCount
    {
        get
        {
            return curReviveCount;
        }
        private set
        {
            curReviveCount = value;
            if (OnReviveCountChangeEvent != null)
            {
                OnReviveCountChangeEvent(curReviveCount);
            }
        }
    }

    public void GameStart_Rank()
    {
        setRoadNum2Change();

        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.RANK_MODE;

        CurReviveCount = 0;
    }

    public void GameFinish_Rank()
    {
        restoreRoadNum2Change();
    }

    public void SwitchEndless() {
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.ENDLESS_MODE;
    }

    public bool CanRevive_Rank
    {
        get
        {
            // For example, a limit of 2 allows revives at counts 0 and 1.
            return CurReviveCount < Singleton<RankConfigManager>.Instance.LimitReviveCount;
        }
    }

    public void Revive()
    {
        CurReviveCount++;
        if (Singleton<GameModeControl>.Instance.IsInLevelMode()) {
            Singleton<CollectManager>.Instance.LevelReviveSuccess(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        }     
    }
    #endregion

    private void setRoadNum2Change()
    {
        // Restoring first keeps a second start without a finish from saving the rank value as the
        // player's own.
        restoreRoadNum2Change();
        //先存储玩家设置的转折点(铁轨长度)
        roadNum2Change = SceneBuilder.RoadNumberToChange;
        SceneBuilder.RoadNumberToChange = Singleton<RankConfigManager>.Instance.RoadNumberToChange;
    }

    private void restoreRoadNum2Change()
    {
        if (roadNum2Change != -1)
        {
            SceneBuilder.RoadNumberToChange = roadNum2Change;
            roadNum2Change = -1;
        }
    }
}
