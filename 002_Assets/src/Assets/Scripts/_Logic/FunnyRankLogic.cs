/*
 * Holds the fun-ranking state for the previous and current seasons: season info, award lists,
 * leaderboards and the player's own entries. Init builds this state from server JSON, and it is
 * replaced when a season ends. CallUpdate keeps BInActivity in step with server time and requests
 * the next season once the current one ends; getNextSeasonInfoSuccess then moves current into last
 * and loads the new season. UpdateServerRankInfo snapshots the own entry before uploading a score,
 * and UpdateCurRankLst compares that snapshot with the server's reply to raise OnRankChangeEvent.
 * The last-seen season IDs are saved through LocalInfoLogic so the new-season and season-end tips
 * show once each.
 */
using LitJson;
using System;
using UnityEngine;

public class FunnyRankLogic
{
    public FunnyRankSeasonInfo LastRankSeasonInfo;
    public FunnyRankSeasonInfo CurRankSeasonInfo;

    public RankAwardManager LastRankAwardManager;
    public RankAwardManager CurRankAwardManager;

    public FunnyRankItemManager LastRankManager;
    public FunnyRankItemManager CurRankManager;

    public FunnyRankItem OwnLastRankInfo;
    public FunnyRankItem OwnCurRankInfo;

    /// <summary>
    /// curLastRankinfo is the own entry as it was before the last score upload. curOtherRankinfo
    /// holds the server's next_player entry.
    /// </summary>
    private FunnyRankItem curLastRankinfo;
    private FunnyRankItem curOtherRankinfo;

    public bool BInActivity
    {
        get { return bInActivity; }
        private set { bInActivity = value; }
    }
    private bool bInActivity = false;

    /// <summary>
    /// -1 means no season has been recorded yet; it is also the default when the stored key is
    /// missing.
    /// </summary>
    private int localLastRankSeasonID = -1;
    private int localCurRankSeasonID = -1;

    public bool IsFromFunnyRankPanel;
    public bool IsCurFunnyRankLst;
    #region 初始化
    private FunnyRankLogic()
    {
        localLastRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalLastFunnyRankSeasonID", -1);
        localCurRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalCurFunnyRankSeasonID", -1);
    }

    public void Init(JsonData _json)
    {
        // When cur_rank has no rank_info, every current-season field keeps its previous value,
        // which is null on the first call. That includes curLastRankinfo and curOtherRankinfo.
        if (_json["cur_rank"]["rank_info"] == null ||
            _json["cur_rank"]["rank_info"].Equals(string.Empty)) { }
        else
        {
            CurRankSeasonInfo = new FunnyRankSeasonInfo(_json["cur_rank"]["rank_info"]);
            CurRankAwardManager = new RankAwardManager();
            CurRankAwardManager.Init(_json["cur_rank"]["award_info"], null);
            // FillSeasonID tags each item with the season ID. onRankChangeHandler compares these
            // IDs.
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

            CurRankManager = new FunnyRankItemManager();
            CurRankManager.Init(_json["cur_rank"]["rank_list"], null);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

            OwnCurRankInfo = new FunnyRankItem();
            // u_rank is optional. Without it the own entry keeps its defaults, but the season ID
            // is still assigned.
            if (_json["cur_rank"].ContainsKey("u_rank"))
            {
                OwnCurRankInfo.Init(_json["cur_rank"]["u_rank"]);
            }
            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;

            curLastRankinfo = new FunnyRankItem();
            curOtherRankinfo = new FunnyRankItem();
        }

        // Even without a previous rank_info, OwnLastRankInfo is still created, so it exists while
        // LastRankSeasonInfo is null.
        if (_json["pre_rank"]["rank_info"] == null ||
            _json["pre_rank"]["rank_info"].Equals(string.Empty))
        {
            OwnLastRankInfo = new FunnyRankItem();
            if (_json["pre_rank"].ContainsKey("u_rank"))
            {
                OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
            }
        }
        else
        {
            LastRankSeasonInfo = new FunnyRankSeasonInfo(_json["pre_rank"]["rank_info"]);
            LastRankAwardManager = new RankAwardManager();
            LastRankAwardManager.Init(_json["pre_rank"]["award_info"], null);
            LastRankAwardManager.FillSeasonID(LastRankSeasonInfo.SeasonID);

            LastRankManager = new FunnyRankItemManager();
            LastRankManager.Init(_json["pre_rank"]["rank_list"], null);
            LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);

            OwnLastRankInfo = new FunnyRankItem();
            if (_json["pre_rank"].ContainsKey("u_rank"))
            {
                OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
            }
            OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;
        }

        if(OwnCurRankInfo!=null)
        {
            Singleton<FunnyRankData>.Instance.UpdateSumCount(OwnCurRankInfo.CurScore);
        }
        computeLastRank();
    }

    /// <summary>
    /// Marks current-list entries, and the own entry, that finished in the previous season's top
    /// three with LastSeasonRank 1 to 3. For example, if the last list is A, B, C, D, then count is
    /// 3, and a current entry for B gets 2. It does nothing unless both lists exist.
    /// </summary>
    private void computeLastRank()
    {
        if (CurRankManager == null || LastRankManager == null) { return; }

        int count = LastRankManager.ItemLst.Count > 3 ? 3 : LastRankManager.ItemLst.Count;
        for (int i = 0; i < count; ++i)
        {
            for (int j = 0; j < CurRankManager.ItemLst.Count; ++j)
            {
                if (CurRankManager.ItemLst[j].UID == LastRankManager.ItemLst[i].UID)
                {
                    CurRankManager.ItemLst[j].LastSeasonRank = i + 1;
                    break;
                }
            }
        }
        for (int i = 0; i < count; ++i)
        {
            if (OwnCurRankInfo.UID == LastRankManager.ItemLst[i].UID)
            {
                OwnCurRankInfo.LastSeasonRank = i + 1;
                break;
            }
        }
    }
    #endregion

    #region 排行榜变化提示
    public static event Action <FunnyRankItem, FunnyRankItem, FunnyRankItem, bool> OnRankChangeEvent = null;
    #endregion

    #region 更新线上
    #region 服务器访问
    public void UpdateCurRankLst(JsonData _jsonData, bool _needAnim = false)
    {
        // Refreshes the own entry, the next player and the leaderboard from the server reply, then
        // recomputes the previous-top-three marks.
        OwnCurRankInfo.Init(_jsonData["u_rank"]);
        curOtherRankinfo.Init(_jsonData["next_player"]);

        CurRankManager.Init(_jsonData["rank_list"], null);
        CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
        computeLastRank();
        // When the last-season entry has no UID or belongs to another user, it is reset to that
        // user's identity with score 0 and rank -1, meaning unplaced.
        if (OwnLastRankInfo.UID == null || !(OwnLastRankInfo.UID.Equals(OwnCurRankInfo.UID)))
        {
            OwnLastRankInfo.UID = OwnCurRankInfo.UID;
            OwnLastRankInfo.CurScore = 0;
            OwnLastRankInfo.CurRank = -1;
            OwnLastRankInfo.IconName = OwnCurRankInfo.IconName;
            OwnLastRankInfo.UName = OwnCurRankInfo.UName;
        }
        Singleton<AchieveCollectManager>.Instance.CheckSmallAndUpdateItem(AchieveType.Achieve_FunnyRank_Number, OwnCurRankInfo.CurRank);

        if (_needAnim)
        {
            // A snapshot rank of 0 or less means there was no earlier placement, so no event is
            // raised. Returning here also skips the snapshot update and the UpdateSumCount call
            // below.
            if (curLastRankinfo.CurRank <= 0)
            {
                return;
            }
            // A lower number is a better place: a snapshot of 8 and a new rank of 5 raise the
            // event with true. Equal ranks raise nothing.
            if (curLastRankinfo.CurRank > OwnCurRankInfo.CurRank)
            {
                if (OnRankChangeEvent != null)
                {
                    OnRankChangeEvent(curLastRankinfo, OwnCurRankInfo, curOtherRankinfo, true);
                }
            }
            else if (curLastRankinfo.CurRank < OwnCurRankInfo.CurRank)
            {
                if (OnRankChangeEvent != null)
                {
                    OnRankChangeEvent(curLastRankinfo, OwnCurRankInfo, curOtherRankinfo, false);
                }
            }
            // The snapshot is updated after the comparison, so the next reply is compared against
            // this rank.
            curLastRankinfo.Clone(OwnCurRankInfo);
        }
        Singleton<FunnyRankData>.Instance.UpdateSumCount(OwnCurRankInfo.CurScore);
    }

    public void UpdateServerRankInfo(int _score, int _roleType, int _roleLevel, string _decorateInfo, Action<string> _successCallback = null, Action<string> _failCallback = null)
    {
        // The own entry is snapshotted before it is overwritten, which lets UpdateCurRankLst
        // detect the change in rank.
        curLastRankinfo.Clone(OwnCurRankInfo);
        OwnCurRankInfo.CurScore = _score;
        OwnCurRankInfo.RoleType = _roleType;
        OwnCurRankInfo.RoleLevel = _roleLevel;
        OwnCurRankInfo.DecorateInfo = _decorateInfo;
        Singleton<ServerLogic>.Instance.UpdateFunnyRankInfo(OwnCurRankInfo, _successCallback, _failCallback);
    }
    #endregion
    #region 信息更新
    #region 账号信息更新
    /// <summary>
    /// After registration, both own entries take the new account identity and are reset to score 0
    /// and rank -1.
    /// </summary>
    public void RegistSuccess(UserAccount _account)
    {
        OwnCurRankInfo.UName = _account.UName;
        OwnCurRankInfo.UID = _account.UID;
        OwnCurRankInfo.IconName = _account.UIconID;
        OwnCurRankInfo.CurScore = 0;
        OwnCurRankInfo.CurRank = -1;
        OwnLastRankInfo.UName = _account.UName;
        OwnLastRankInfo.UID = _account.UID;
        OwnLastRankInfo.IconName = _account.UIconID;
        OwnLastRankInfo.CurScore = 0;
        OwnLastRankInfo.CurRank = -1;
    }
    #endregion
    #endregion
    #endregion

    #region 逻辑更新 && 数据管理
    /// <summary>
    /// With no ticking clock the season is inactive. An active season ends at its end time, for
    /// example at exactly 12:00 when it ends at 12:00, and the next season is then requested. An
    /// inactive season becomes active when start &lt;= now &lt; end.
    /// </summary>
    public void CallUpdate()
    {
        if (!Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            BInActivity = false;
        }
        else
        {
            if (BInActivity)
            {
                if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) >= 0)
                {
                    BInActivity = false;
                    // BInActivity is already false, so later calls take the else branch. The
                    // stored end time has passed, so they neither reactivate the season nor
                    // request it again.
                    Singleton<ServerLogic>.Instance.GetNextFunnySeasonInfo(OwnCurRankInfo.UID, CurRankSeasonInfo.SeasonID, getNextSeasonInfoSuccess, getNextSeasonInfoFail);
                }
            }
            else
            {
                if (CurRankSeasonInfo == null) { return; }

                if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.StartTime) >= 0)
                {
                    if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) < 0)
                    {
                        BInActivity = true;
                    }
                }
            }
        }
    }

    private void getNextSeasonInfoSuccess(string _param)
    {
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!getNextSeasonInfoSuccess:\t"+_param);
        // On the first season change the current object itself becomes the last one. Later changes
        // copy into the existing object. Either way, a new cur rank_info replaces
        // CurRankSeasonInfo below with a new object.
        if (LastRankSeasonInfo == null) { LastRankSeasonInfo = CurRankSeasonInfo; }
        else { LastRankSeasonInfo.Clone(CurRankSeasonInfo); }
        if (LastRankAwardManager == null) { LastRankAwardManager = new RankAwardManager(); }
        LastRankAwardManager.Clone(CurRankAwardManager);
        // The own entry becomes unplaced with score 0 for the new season.
        OwnCurRankInfo.CurRank = -1;
        OwnCurRankInfo.CurScore = 0;

        // The JSON is the part after the first '|'. A reply without a '|' throws
        // IndexOutOfRangeException here.
        JsonData realData = JsonMapper.ToObject(_param.Split('|')[1]);
        if (LastRankManager == null) { LastRankManager = new FunnyRankItemManager(); }
        LastRankManager.Init(realData["pre_rank"]["rank_list"], null);
        LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);
        OwnLastRankInfo.Init(realData["pre_rank"]["u_rank"]);
        OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;

        // When there is no new rank_info, CurRankSeasonInfo keeps the ended season. Its end time
        // has passed, so the check below leaves BInActivity false.
        if (realData["cur_rank"]["rank_info"] == null ||
           realData["cur_rank"]["rank_info"].Equals(string.Empty)) { }
        else
        {
            CurRankSeasonInfo = new FunnyRankSeasonInfo(realData["cur_rank"]["rank_info"]);

            CurRankManager.Init(realData["cur_rank"]["rank_list"], null);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            computeLastRank();

            CurRankAwardManager.Init(realData["cur_rank"]["award_info"], null);
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
        }
        if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.StartTime) >= 0)
        {
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) < 0)
            {
                BInActivity = true;
            }
        }
        // The list panel is redrawn only when it is the current panel.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKLST_PANEL)
        {
            FunnyRankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
        Singleton<FunnyRankData>.Instance.UpdateSumCount(OwnCurRankInfo.CurScore);
    }

    private void getNextSeasonInfoFail(string _param)
    {
        Debug.LogError("getNextSeasonInfoFail:\t" + _param);
    }
    #region public Method
    /// <summary>
    /// Returns true only when a previous ID was stored and differs from the current season, and
    /// always stores the current ID. For example, the stored value is -1 and the season is 7: it
    /// returns false and stores 7. Later, with season 8, it returns true; a second call then
    /// returns false.
    /// </summary>
    public bool CanNewRankStartTipShow()
    {
        bool status = false;
        if (localCurRankSeasonID != -1 && localCurRankSeasonID != CurRankSeasonInfo.SeasonID)
        {
            status = true;
        }
        if (localCurRankSeasonID != CurRankSeasonInfo.SeasonID)
        {
            localCurRankSeasonID = CurRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalCurFunnyRankSeasonID", localCurRankSeasonID);
        }
        return status;
    }

    /// <summary>
    /// Works like CanNewRankStartTipShow for the previous season. It returns false and stores
    /// nothing when LastRankSeasonInfo is null.
    /// </summary>
    public bool CanLastRankEndTipShow()
    {
        bool status = false;
        if (localLastRankSeasonID != -1 && LastRankSeasonInfo != null && localLastRankSeasonID != LastRankSeasonInfo.SeasonID)
        {
            status = true;
        }
        if (LastRankSeasonInfo != null && localLastRankSeasonID != LastRankSeasonInfo.SeasonID)
        {
            localLastRankSeasonID = LastRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalLastFunnyRankSeasonID", localLastRankSeasonID);
        }
        return status;
    }
    #endregion
    #endregion
}
