/*
 * Keeps the client's ranking state for the current and previous season: season info, award tables,
 * rank lists and the player's own entries, all built from server JSON in Init. CallUpdate is
 * polled and uses server time to set BInActivity while the current season runs. Once the season
 * ends it requests the next one, and the success callback moves the current data into the
 * last-season fields. UpdateServerRankInfo snapshots the player's entry before sending a higher
 * score, and UpdateCurRankLst compares that snapshot with the returned rank to raise
 * OnRankChangeEvent. Only Init's current-season branch creates OwnCurRankInfo and the snapshots,
 * so Init must run first.
 */
using System;
using Newtonsoft.Json;
using LitJson;
using UnityEngine;

public class ClientRankLogic
{
    /// <summary>
    /// Arguments are the snapshot before the change, the updated own entry, the next_player entry,
    /// and true when the rank number fell or false when it rose.
    /// </summary>
    public static event Action<RankItem, RankItem, RankItem, bool> OnRankChangeEvent;

    /// <summary>
    /// The constructor is private, so the instance comes from Singleton&lt;ClientRankLogic&gt;. It
    /// reads back the season IDs the tip checks have already seen, with -1 meaning nothing stored.
    /// </summary>
    private ClientRankLogic() {
        localLastRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalLastRankSeasonID", -1);
        localCurRankSeasonID = LocalInfoLogic.m_pIns.GetInt("LocalCurRankSeasonID", -1);      
    }

    public RankSeasonInfo LastRankSeasonInfo;

    public RankSeasonInfo CurRankSeasonInfo;

    public RankAwardManager LastRankAwardManager;

    public RankAwardManager CurRankAwardManager;

    public RankItemManager LastRankManager;

    public RankItemManager CurRankManager;

    public RankItem OwnLastRankInfo;

    public RankItem OwnCurRankInfo;

    #region 主排行榜位置特殊标记上下滑动效果
    /// <summary>
    /// Copy of the player's entry taken before the last score upload; UpdateCurRankLst compares the
    /// new rank against it.
    /// </summary>
    private RankItem curLastRankinfo;
    private RankItem curOtherRankinfo;
    #endregion

    /// <summary>
    /// 初始化当前排行
    /// </summary>
    /// <param name="_json"></param>
    public void Init(JsonData _json) {
        // A missing or empty cur_rank rank_info leaves every current-season field null; CallUpdate
        // returns early in that case.
        if (_json["cur_rank"]["rank_info"] == null || _json["cur_rank"]["rank_info"].Equals(string.Empty)) {
        }
        else {
            CurRankSeasonInfo = new RankSeasonInfo(_json["cur_rank"]["rank_info"]);
            
            CurRankAwardManager = new RankAwardManager();
            CurRankAwardManager.Init(_json["cur_rank"]["award_info"]);
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            
            CurRankManager = new RankItemManager();
            CurRankManager.Init(_json["cur_rank"]["rank_list"]);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

            OwnCurRankInfo = new RankItem();
            // u_rank is optional; without it the player's entry keeps RankItem defaults but still
            // gets the season ID.
            if (_json["cur_rank"].ContainsKey("u_rank")) {
                OwnCurRankInfo.Init(_json["cur_rank"]["u_rank"]);
            }
            
            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
            
            curLastRankinfo = new RankItem();
            curOtherRankinfo = new RankItem();
        }
        // Without last-season rank_info only the player's own last entry is built;
        // LastRankSeasonInfo and its managers stay null until getNextSeasonInfoSuccess creates
        // them.
        if (_json["pre_rank"]["rank_info"] == null || _json["pre_rank"]["rank_info"].Equals(string.Empty)) {
            OwnLastRankInfo = new RankItem();
            if (_json["pre_rank"].ContainsKey("u_rank")) {
                OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
            }
        }
        else {
            LastRankSeasonInfo = new RankSeasonInfo(_json["pre_rank"]["rank_info"]);

            LastRankAwardManager = new RankAwardManager();
            LastRankAwardManager.Init(_json["pre_rank"]["award_info"]);
            LastRankAwardManager.FillSeasonID(LastRankSeasonInfo.SeasonID);

            LastRankManager = new RankItemManager();
            LastRankManager.Init(_json["pre_rank"]["rank_list"]);
            LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);

            OwnLastRankInfo = new RankItem();
            if (_json["pre_rank"].ContainsKey("u_rank")) {
                OwnLastRankInfo.Init(_json["pre_rank"]["u_rank"]);
            }
            OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;
        }
    }

    /// <summary>
    /// Reloads the own entry from u_rank, curOtherRankinfo from next_player and the list from
    /// rank_list, stamping the list with the current season ID.
    /// </summary>
    public void UpdateCurRankLst(JsonData _jsonData, bool _needAnim = false) {
        OwnCurRankInfo.Init(_jsonData["u_rank"]);
        curOtherRankinfo.Init(_jsonData["next_player"]);
        CurRankManager.Init(_jsonData["rank_list"]);
        CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);

        //当前赛季与返回的变更排行信息不符，说明玩家未注册，不采集上个赛季排名
        if (OwnLastRankInfo.UID == null || !OwnLastRankInfo.UID.Equals(OwnCurRankInfo.UID)) {
            OwnLastRankInfo.UID = OwnCurRankInfo.UID;
            OwnLastRankInfo.CurScore = 0;
            OwnLastRankInfo.CurRank = -1;
            OwnLastRankInfo.IconName = OwnCurRankInfo.IconName;
            OwnLastRankInfo.UName = OwnCurRankInfo.UName;
        }

        Singleton<AchieveCollectManager>.Instance.CheckSmallAndUpdateItem(AchieveType.Achieve_Rank_Number, OwnCurRankInfo.CurRank);
        if (_needAnim) {
            //若成绩最后一次赛季成绩上传时为未上榜则不显示任何动效
            if (curLastRankinfo.CurRank <= 0) {
                return;
            } else if (curLastRankinfo.CurRank > OwnCurRankInfo.CurRank) {
                if (OnRankChangeEvent != null) {
                    OnRankChangeEvent(curLastRankinfo, OwnCurRankInfo, curOtherRankinfo, true);
                }
            }
            else if (curLastRankinfo.CurRank < OwnCurRankInfo.CurRank) {
                if (OnRankChangeEvent != null) {
                    OnRankChangeEvent(curLastRankinfo, OwnCurRankInfo, curOtherRankinfo, false);
                }
            }
            else {

            }
            // Moves the snapshot to the new result for the next comparison; the early return above
            // skips this, so an unranked snapshot stays until UpdateServerRankInfo copies a new
            // one.
            curLastRankinfo.Clone(OwnCurRankInfo);
        }
    }

    /// <summary>
    /// Only a score strictly above the stored one is applied and sent; an equal or lower score
    /// changes nothing, the snapshot included.
    /// </summary>
    public void UpdateServerRankInfo(int _score, int _roleType, int _roleLevel, string _decorateInfo) {
        if (_score > OwnCurRankInfo.CurScore) {
            #region 主排行榜位置特殊标记上下滑动效果
            curLastRankinfo.Clone(OwnCurRankInfo);
            #endregion

            OwnCurRankInfo.CurScore = _score;
            OwnCurRankInfo.RoleType = _roleType;
            OwnCurRankInfo.RoleLevel = _roleLevel;
            OwnCurRankInfo.DecorateInfo = _decorateInfo;

            Singleton<ServerLogic>.Instance.UpdateRankInfo(OwnCurRankInfo);
        }
    }

    /// <summary>
    /// Puts the new account identity on both own entries: the current one takes the given rank with
    /// score 0, and the last-season one is set to rank -1 and score 0.
    /// </summary>
    public void RegistSuccess(UserAccount _account, int _rank) {
        OwnCurRankInfo.UName = _account.UName;
        OwnCurRankInfo.UID = _account.UID;
        OwnCurRankInfo.IconName = _account.UIconID;
        OwnCurRankInfo.CurScore = 0;
        OwnCurRankInfo.CurRank = _rank;
        OwnLastRankInfo.UName = _account.UName;
        OwnLastRankInfo.UID = _account.UID;
        OwnLastRankInfo.IconName = _account.UIconID;
        OwnLastRankInfo.CurScore = 0;
        OwnLastRankInfo.CurRank = -1;
    }

    private bool bInActivity;
    /// <summary>
    /// 从Init方法初始处于不活动情况
    /// 当CallUpdate第一次执行:
    ///     1. 该时间段本地无当前排行的信息
    ///     2. 活动开始
    /// </summary>
    public bool BInActivity {
        get {
            return bInActivity;
        }
        private set {
            bInActivity = value;           
        }
    }

    /// <summary>
    /// While inactive, this turns on once server time lies in [StartTime, EndTime); while active,
    /// it waits for EndTime and then makes a next-season request.
    /// </summary>
    public void CallUpdate() {
        //时间补偿失败，无法激活主排行榜
        if (!Singleton<ServerTimeManager>.Instance.TickEnable) {
            BInActivity = false;
            return;
        }

        if (BInActivity) {
            //活动进行中，才激活该赛季的主排行榜
            //切换排行榜赛季信息
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) >= 0) {
                // The flag is cleared before the request, so later polls take the inactive branch,
                // where the time is already past EndTime and nothing happens. This stops repeat
                // requests while the reply is pending. A failed request only logs, so the flag
                // stays false.
                BInActivity = false;
                Singleton<ServerLogic>.Instance.GetNextSeasonInfo(OwnCurRankInfo.UID, CurRankSeasonInfo.SeasonID,
                    getNextSeasonInfoSuccess, getNextSeasonInfoFail);
            }
            else {
            }
        }
        else {
            //当前排行信息未初始化
            if (CurRankSeasonInfo == null) {
                return;
            }

            //赛季未开始
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.StartTime) < 0) {
                return;
            }

            //进入活动赛期
            if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) < 0) {
                //新排行榜开始
                BInActivity = true;
            }
        }
    }

    private void getNextSeasonInfoSuccess(string _param){
        //只要当前的日历排行赛成功，无论是否参与，都要存储当前的排行赛数据到上一期排行赛
        if (LastRankSeasonInfo == null) {
            LastRankSeasonInfo = new RankSeasonInfo();
        }
        if (LastRankAwardManager == null) {
            LastRankAwardManager = new RankAwardManager();
        }
        if (LastRankManager == null) {
            LastRankManager = new RankItemManager();
        }

        // Clone reads the current objects, so this must happen before CurRankSeasonInfo is
        // replaced below.
        LastRankSeasonInfo.Clone(CurRankSeasonInfo);
        LastRankAwardManager.Clone(CurRankAwardManager);
        
        //刷新游戏主面板上的分数信息，以新赛季为参照
        OwnCurRankInfo.CurRank = -1;
        OwnCurRankInfo.CurScore = 0;

        // Only the second '|'-separated part is parsed as JSON; seasonInfo[0] is not read here.
        string[] seasonInfo = _param.Split('|');
        JsonData tempData = JsonMapper.ToObject(seasonInfo[1]);
        LastRankManager.Init(tempData["pre_rank"]["rank_list"]);
        LastRankManager.FillSeasonID(LastRankSeasonInfo.SeasonID);
        OwnLastRankInfo.Init(tempData["pre_rank"]["u_rank"]);
        OwnLastRankInfo.CurSeasonID = LastRankSeasonInfo.SeasonID;
        
        // Without new rank_info the ended season stays in CurRankSeasonInfo, the check below finds
        // the time past its EndTime, and BInActivity stays false.
        if (tempData["cur_rank"]["rank_info"] == null || tempData["cur_rank"]["rank_info"].Equals(string.Empty)) {           
        } else {
            CurRankSeasonInfo = new RankSeasonInfo(tempData["cur_rank"]["rank_info"]);
            CurRankManager.Init(tempData["cur_rank"]["rank_list"]);
            CurRankManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            CurRankAwardManager.Init(tempData["cur_rank"]["award_info"]);
            CurRankAwardManager.FillSeasonID(CurRankSeasonInfo.SeasonID);
            OwnCurRankInfo.CurSeasonID = CurRankSeasonInfo.SeasonID;
        }

        // Only EndTime is compared here, so the flag is set whenever the new season has not yet
        // ended.
        if (Singleton<ServerTimeManager>.Instance.CurTime.CompareTo(CurRankSeasonInfo.EndTime) < 0) {
            BInActivity = true;
        }

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKLST_PANEL) {
            RankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
    }

    private void getNextSeasonInfoFail(string _param) {
        Debug.LogError("getNextSeasonInfoFail:\t" + _param);
    }

    private int localLastRankSeasonID;
    private int localCurRankSeasonID;
    /// <summary>
    /// Returns true once per new current season. For example, stored 5 and season 6 give true and
    /// store 6, so the next call gives false. With nothing stored (-1), the first call stores the
    /// ID and returns false.
    /// </summary>
    public bool CanNewRankStartTipShow() {
        bool result = false;
        if (localCurRankSeasonID != -1 && localCurRankSeasonID != CurRankSeasonInfo.SeasonID) {
            result = true;
        }
        if (localCurRankSeasonID != CurRankSeasonInfo.SeasonID) {
            localCurRankSeasonID = CurRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalCurRankSeasonID", localCurRankSeasonID);
        }
        return result;
    }

    /// <summary>
    /// Follows the same pattern for the last season; it also returns false and stores nothing while
    /// LastRankSeasonInfo is null.
    /// </summary>
    public bool CanLastRankEndTipShow() {
        bool result = false;
        if (localLastRankSeasonID != -1 && LastRankSeasonInfo != null && localLastRankSeasonID != LastRankSeasonInfo.SeasonID) {
            result = true;
        }
        if (LastRankSeasonInfo != null && localLastRankSeasonID != LastRankSeasonInfo.SeasonID) {
            localLastRankSeasonID = LastRankSeasonInfo.SeasonID;
            LocalInfoLogic.m_pIns.SetInt("LocalLastRankSeasonID", localLastRankSeasonID);
        }
        return result;
    }
}
