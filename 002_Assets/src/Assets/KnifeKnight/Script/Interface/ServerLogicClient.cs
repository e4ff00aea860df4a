/*
 * Requests ranked and funny-ranked season info for the current UID at Init and again on every
 * connect event that reports true. A request is skipped when its logic already holds season info.
 * Both success handlers check again for null, so a late duplicate reply never runs Init a second
 * time.
 */
using LitJson;

/// <summary>
/// 登录后向服务器取大奖赛与趣味大奖赛的赛季信息；未取到时每次联网成功再取
/// </summary>
public class ServerLogicClient
{
    public void Init()
    {
        Singleton<ServerTimeManager>.Instance.OnConnectNetEvent += onConnectNet;
        requestRankInfo();
    }

    private void onConnectNet(bool _state)
    {
        if (_state)
        {
            requestRankInfo();
        }
    }

    private void requestRankInfo()
    {
        if (Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo == null)
        {
            Singleton<ServerLogic>.Instance.GetRankInfo(UserAccount.Instance.UID, getRankInfoSuccess, getRankInfoFail);
        }
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo == null)
        {
            Singleton<ServerLogic>.Instance.GetFunnyRankInfo(UserAccount.Instance.UID, getFunnyRankInfoSuccess, getRankInfoFail);
        }
    }

    private void getRankInfoSuccess(string _param)
    {
        if (Singleton<ClientRankLogic>.Instance.CurRankSeasonInfo == null)
        {
            // The reply is split on '|' and its second part is parsed as JSON; a reply without '|'
            // throws here.
            Singleton<ClientRankLogic>.Instance.Init(JsonMapper.ToObject(_param.Split('|')[1]));
        }
    }

    private void getFunnyRankInfoSuccess(string _param)
    {
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo == null)
        {
            Singleton<FunnyRankLogic>.Instance.Init(JsonMapper.ToObject(_param.Split('|')[1]));
        }
    }

    private void getRankInfoFail(string _param)
    {
        // Both requests share this handler, so the log does not say which one failed.
        UnityEngine.Debug.LogError("getRankInfoFail:\t" + _param);
    }
}
