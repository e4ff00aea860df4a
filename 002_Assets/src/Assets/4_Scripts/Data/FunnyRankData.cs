/*
 * Counts the player's progress toward the current fun-rank season goal and submits it through
 * FunnyRankLogic. Collect events for study items, monsters and coins add to the in-game
 * RunningSumCount only when the season theme matches and IsConditionMatch accepts the current game
 * mode. UpdateFunnyRankInfo then folds that count into CurSumCount and sends it. AnswerQuestion
 * and Update_DefeatNpc skip the running count, raising CurSumCount and submitting at once.
 * CurSumCount and the IsSumbitSuccess flag are mirrored to LocalInfoLogic, and any change to
 * CurSumCount clears the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FunnyRankData
{
    public static FunnyRankData Instance { get { return Singleton<FunnyRankData>.Instance; } }
    /// <summary>
    /// Loads the stored values straight into the backing fields, skipping the setters, so startup
    /// neither writes them back nor clears IsSumbitSuccess. The stored total is plain and is
    /// encrypted for memory.
    /// </summary>
    private FunnyRankData()
    {
        NpcRankMap = new Dictionary<PKNPCType, FUNNY_RANK_THEME>()
        {
            {PKNPCType.Role1, FUNNY_RANK_THEME.DEFEAT_NPC_SON },
            {PKNPCType.Role2, FUNNY_RANK_THEME.DEFEAT_NPC_DAD },
            {PKNPCType.Role3, FUNNY_RANK_THEME.DEFEAT_NPC_MUM },
            {PKNPCType.Role4, FUNNY_RANK_THEME.DEFEAT_NPC_SUGAR },
            {PKNPCType.Role5, FUNNY_RANK_THEME.DEFEAT_NPC_XIAOMING },
            {PKNPCType.Role6, FUNNY_RANK_THEME.DEFEAT_NPC_MEIXIAN }
        };
        runningSumCount = 0;

        curSumCount = LocalInfoLogic.m_pIns.GetInt("CurSumCount",0).Encrypt();
        isSumbitSuccess = LocalInfoLogic.m_pIns.GetInt("IsSumbitSuccess", 0) == 1;
    }

    private IList<FunnyRank> _funnyRankLst;
    /// <summary>
    /// Loaded from the CSV on first access and cached afterwards.
    /// </summary>
    IList<FunnyRank> funnyRankLst
    {
        get
        {
            if (_funnyRankLst == null)
            {
                _funnyRankLst = CSVTools.LoadAndAnalyse<FunnyRank>("CSV/FunnyRank");
            }
            return _funnyRankLst;
        }
    }

    /// <summary>
    /// A linear search returns the first row with the theme and throws when the CSV has none.
    /// </summary>
    public FunnyRank GetFunyRankInfo(FUNNY_RANK_THEME _funnyRankTheme)
    {
        for (int i = 0; i < funnyRankLst.Count; i++)
        {
            if (funnyRankLst[i].FunnyRankTheme == _funnyRankTheme)
            {
                return funnyRankLst[i];
            }
        }
        throw new Exception("No Config for:" + _funnyRankTheme);
    }

    /// <summary>
    /// Holds the encrypted form; read and write it only through CurSumCount.
    /// </summary>
    int curSumCount = 0;
    public int CurSumCount
    {
        get
        {
            return curSumCount.Decrypt();
        }
        // Each write stores the encrypted value, persists the plain one and marks the total as not
        // yet submitted.
        private set
        {
            curSumCount = value.Encrypt();
            LocalInfoLogic.m_pIns.SetInt("CurSumCount", value);
            IsSumbitSuccess = false;
        }
    }
    /// <summary>
    /// Accepts the incoming total only when the last submit is flagged successful or the value is
    /// zero; otherwise the local total wins and is resubmitted. Example: with the flag false, a
    /// local 12 and an incoming 5, CurSumCount stays 12 and is sent again. That path also zeroes
    /// RunningSumCount, copying it to RunningSumCount4FinishPanel first.
    /// </summary>
    public void UpdateSumCount(int _curSumCount)
    {
        if (IsSumbitSuccess || _curSumCount == 0)
        {
            CurSumCount = _curSumCount;
        }
        else
        {
            UpdateFunnyRankInfo();
        }
    }


    /// <summary>
    /// Built on first use; several item types share a theme, with the ten numbered items counting
    /// toward COLLECT_NUM and the three apples toward COLLECT_APPLE.
    /// </summary>
    protected IDictionary<StudyItemType, FUNNY_RANK_THEME> targetNameMap
    {
        get
        {
            if (_targetNameMap == null)
            {
                _targetNameMap = new Dictionary<StudyItemType, FUNNY_RANK_THEME>()
                {
                    {StudyItemType.ONE, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.TWO, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.THREE, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.FOUR, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.FIVE, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.SIX, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.SEVEN, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.EIGHT, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.NINE, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.TEN, FUNNY_RANK_THEME.COLLECT_NUM },
                    {StudyItemType.APPLE_GOLDEN, FUNNY_RANK_THEME.COLLECT_APPLE },
                    {StudyItemType.APPLE_GREEN, FUNNY_RANK_THEME.COLLECT_APPLE },
                    {StudyItemType.APPLE_RED, FUNNY_RANK_THEME.COLLECT_APPLE },
                    {StudyItemType.BANARA, FUNNY_RANK_THEME.COLLECT_BANARA },
                    {StudyItemType.PEAR, FUNNY_RANK_THEME.COLLECT_PEAR },
                    {StudyItemType.CHERRY, FUNNY_RANK_THEME.COLLECT_CHERRY },
                    {StudyItemType.WATERMELON, FUNNY_RANK_THEME.COLLECT_WATERMELON },
                    {StudyItemType.WATERMELON_HALF, FUNNY_RANK_THEME.COLLECT_WATERMELON },
                    {StudyItemType.YellowStar, FUNNY_RANK_THEME.COLLECT_YELLOWSTAR },
                    {StudyItemType.RainbowStar, FUNNY_RANK_THEME.COLLECT_RAINBOWSTAR },
                    {StudyItemType.LANTERN, FUNNY_RANK_THEME.COLLECT_RED_BAG },
                    { StudyItemType.Veget, FUNNY_RANK_THEME.COLLECT_VEGET },
                    {StudyItemType.Meat, FUNNY_RANK_THEME.COLLECT_MEAT },
                    {StudyItemType.Egg, FUNNY_RANK_THEME.COLLECT_EGG },
                    { StudyItemType.Milk, FUNNY_RANK_THEME.COLLECT_MILK },
                    { StudyItemType.Chicken, FUNNY_RANK_THEME.COLLECT_CHICKEN },
                    { StudyItemType.Fruit, FUNNY_RANK_THEME.COLLECT_FRUIT },
                    { StudyItemType.Fish, FUNNY_RANK_THEME.COLLECT_FISH},
                };
            }
            return _targetNameMap;
        }
    }

    protected IDictionary<StudyItemType, FUNNY_RANK_THEME> _targetNameMap;
    public IDictionary<PKNPCType, FUNNY_RANK_THEME> NpcRankMap;


    /// <summary>
    /// Counts one when the item maps to the running season's theme and the mode matches; unmapped
    /// types are ignored because ContainsKey is checked before the indexer.
    /// </summary>
    public void CollectStudyItem(StudyItemType _type)
    {
        if (targetNameMap.ContainsKey(_type) && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null && targetNameMap[_type] == Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme)
        {
            if (IsConditionMatch())
            {
                RunningSumCount += 1;
            }
        }
    }

    public void AnswerQuestion()
    {
        // DestGameMode is a flag set, so the mask tests that QUESTION_MODE is among its bits, and
        // the theme must also be ANSWER_QUESTION. IsConditionMatch is not consulted here.
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null && (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.QUESTION_MODE) == GAME_MODE_TYPE.QUESTION_MODE && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.ANSWER_QUESTION)
        {
             // Raises the stored total directly, which clears IsSumbitSuccess through the setter,
             // and submits it with the current hero, its HP level and the dressed suit index.
             CurSumCount++;
            Singleton<FunnyRankLogic>.Instance.UpdateServerRankInfo(CurSumCount, GameRunningData.m_pIns.CurHeroType, GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP), Singleton<SuitManager>.Instance.NowDressSuit(GameRunningData.m_pIns.CurHeroType).GetSuitIndex().ToString(), sumbitSuccess, sumbitFail);
        }
    }

    public void CollectMonster(RoadSideMonsterType _roadSideMonster)
    {
        // Adds one per call when the season theme is ATTACK_MONSTER and the mode matches.
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.ATTACK_MONSTER)
        {
            if (IsConditionMatch())
            {
                RunningSumCount += 1;
            }
        }
    }

    public void Update_DefeatNpc()
    {
        // Relies on the enum ordering: any theme whose value lies from DEFEAT_NPC_SON to
        // DEFEAT_NPC_MEIXIAN counts, whichever NPC was beaten.
        if(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme >= FUNNY_RANK_THEME.DEFEAT_NPC_SON && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme <= FUNNY_RANK_THEME.DEFEAT_NPC_MEIXIAN)
        {
            CurSumCount++;
            Debug.Log("player win npc " + CurSumCount);
            Singleton<FunnyRankLogic>.Instance.UpdateServerRankInfo(CurSumCount, GameRunningData.m_pIns.CurHeroType, GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP), Singleton<SuitManager>.Instance.NowDressSuit(GameRunningData.m_pIns.CurHeroType).GetSuitIndex().ToString(), sumbitSuccess, sumbitFail);
        }
    }


    /// <summary>
    /// Adds the given amount, one by default, to the running count under the same theme and mode
    /// checks.
    /// </summary>
    public void CollectCoin(int _coinCount = 1)
    {
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo != null && Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme == FUNNY_RANK_THEME.COLLECT_COIN)
        {
            if (IsConditionMatch())
            {
                RunningSumCount += _coinCount;
            }
        }
    }

    /// <summary>
    /// Does nothing while the flag says the total was submitted. With _state true the running count
    /// joins the total, so a total of 10 with a running count of 3 submits 13. With _state false
    /// the total of 10 is sent unchanged. Either way the running count moves to
    /// RunningSumCount4FinishPanel and resets to zero before the call.
    /// </summary>
    public void UpdateFunnyRankInfo( bool _state =false)
    {
        if (IsSumbitSuccess)
        {
            return;
        }
        if (_state)
        {
            CurSumCount = CurSumCount + RunningSumCount;
        }
        RunningSumCount4FinishPanel = RunningSumCount;
        RunningSumCount = 0;
        Singleton<FunnyRankLogic>.Instance.UpdateServerRankInfo(CurSumCount,GameRunningData.m_pIns.CurHeroType, GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP),Singleton<SuitManager>.Instance.NowDressSuit(GameRunningData.m_pIns.CurHeroType).GetSuitIndex().ToString(),sumbitSuccess,sumbitFail);
    }

    /// <summary>
    /// Each set, including the resets in InitGame and UpdateFunnyRankInfo, passes the new value to
    /// OnRunningSumCountChange when a handler is attached.
    /// </summary>
    public Int RunningSumCount
    {
        get
        {
            return runningSumCount;
        }
        private set
        {
            runningSumCount = value;
            if(OnRunningSumCountChange != null)
            {
                OnRunningSumCountChange(runningSumCount);
            }
        }
    }


    private Int runningSumCount;
    public System.Action<Int> OnRunningSumCountChange;


    /// <summary>
    /// Snapshot of the last running count, taken in UpdateFunnyRankInfo and kept after the live
    /// count resets.
    /// </summary>
    int runningSumCount4FinishPanel = 0;
    public int RunningSumCount4FinishPanel
    {
        get
        {
            return runningSumCount4FinishPanel;
        }
        private set
        {
            runningSumCount4FinishPanel = value;
        }
    }

    public void InitGame()
    {
        RunningSumCount = 0;
    }


    bool isSumbitSuccess;
    public bool IsSumbitSuccess
    {
        get
        {
            return isSumbitSuccess;
        }
        // Persists the flag as 1 or 0 before updating the field.
        private set
        {
            LocalInfoLogic.m_pIns.SetInt("IsSumbitSuccess", value ? 1 : 0);
            isSumbitSuccess = value;
        }
    }


    void sumbitSuccess(string _param)
    {
        LocalInfoLogic.m_pIns.SetInt("IsSumbitSuccess", 1);
        isSumbitSuccess = false;
    }

    /// <summary>
    /// Failure callback for UpdateServerRankInfo; it goes through the setter, so storage also holds
    /// 0.
    /// </summary>
    void sumbitFail(string _param)
    {
        IsSumbitSuccess = false;
    }

    /// <summary>
    /// Returns false when there is no season. Otherwise each branch needs a mode bit in
    /// DestGameMode and GameModeControl in that mode, and the first match wins. Example: with
    /// DestGameMode = RANK_MODE | PK_MODE while in PK mode, the rank branch fails the mode check,
    /// the endless branch fails the mask, and the PK branch passes, so the result is true.
    /// </summary>
    public bool IsConditionMatch()//当前游戏是否满足条件
    {
        var isMatch = false;

        if(Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo == null)
        {

        }
        else if ((Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.RANK_MODE) == GAME_MODE_TYPE.RANK_MODE && Singleton<GameModeControl>.Instance.IsInRankMode())
        {
            isMatch = true;
        }
        else if ((Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.ENDLESS_MODE) == GAME_MODE_TYPE.ENDLESS_MODE && Singleton<GameModeControl>.Instance.IsInEndlessMode())
        {
            isMatch = true;
        }
        else if ((Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.PK_MODE) == GAME_MODE_TYPE.PK_MODE && Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            isMatch = true;
        }
        else if ((Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.LEVEL_MODE) == GAME_MODE_TYPE.LEVEL_MODE && Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            isMatch = true;
        }
        else if ((Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.DestGameMode & GAME_MODE_TYPE.QINZI_MODE) == GAME_MODE_TYPE.QINZI_MODE && Singleton<GameModeControl>.Instance.IsInQinZiMode())
        {
            isMatch = true;
        }

        return isMatch;
    }

}
