/*
 * Builds game-server URLs from a configurable base and sends each request through ActivityControl,
 * which hands the reply text to the caller's success or fail delegate. Each public method names a
 * server action and passes its parameters as alternating name and value arguments, and GetUrl
 * turns these into a query string. Redirect moves a fixed URL onto the same base and keeps only
 * its path and query. With no base set, both builders return an empty string.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// 游戏服务器请求：每个请求回调 "code|json" 文本（code 为 1 成功，否则失败）
/// 服务器地址 ServerURL 为设置项：默认取环境变量 GAME_SERVER_URL，否则取存档键 GameServerURL；代码中写死的地址只取其路径
/// </summary>
public class ServerLogic
{
    /// <summary>
    /// Read once when the class is first used. The environment variable wins, then the saved
    /// preference, then empty. Later changes to either source have no effect unless this field is
    /// reassigned.
    /// </summary>
    public static string ServerURL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? PlayerPrefs.GetString("GameServerURL", string.Empty);

    private ServerLogic()
    {
    }

    /// <summary>
    /// 把代码中的地址（服务器时间、渠道管理）指向设置的服务器
    /// </summary>
    public static string Redirect(string _url)
    {
        // If the URL's path and query are "/time?tz=8", the result is the base without its
        // trailing slash followed by "/time?tz=8". PathAndQuery begins with '/', hence the
        // TrimEnd. new Uri throws on a relative URL.
        return string.IsNullOrEmpty(ServerURL) ? string.Empty : ServerURL.TrimEnd('/') + new Uri(_url).PathAndQuery;
    }

    public static string GetUrl(string _action, params object[] _args)
    {
        if (string.IsNullOrEmpty(ServerURL))
            return string.Empty;
        StringBuilder url = new StringBuilder(ServerURL.TrimEnd('/') + "/" + _action);
        // Arguments are read as name,value pairs, and the i + 1 bound drops a trailing name with
        // no value. For example, ("uid", "a b", "season", 3) appends ?uid=a%20b&season=3. Names
        // are appended without escaping.
        for (int i = 0; i + 1 < _args.Length; i += 2)
        {
            url.Append(i == 0 ? '?' : '&').Append(_args[i]).Append('=');
            // Values are formatted with the invariant culture, so numbers do not pick up
            // locale-specific separators. A null value yields an empty value.
            url.Append(Uri.EscapeDataString(Convert.ToString(_args[i + 1], CultureInfo.InvariantCulture) ?? string.Empty));
        }
        return url.ToString();
    }

    private void request(Action<string> _success, Action<string> _fail, string _action, params object[] _args)
    {
        // Every action goes through this one call, so when no server is configured the empty URL
        // from GetUrl is passed on unchanged.
        ActivityControl.m_pIns.RequestServer(GetUrl(_action, _args), _success, _fail);
    }

    #region 帐户
    public void GetRndName(Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetRndName");
    }

    public void Regist(string _name, string _icon, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "Regist", "name", _name, "icon", _icon);
    }
    #endregion

    #region 排行榜
    public void GetRankInfo(string _uid, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetRankInfo", "uid", _uid);
    }

    public void GetFunnyRankInfo(string _uid, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetFunnyRankInfo", "uid", _uid);
    }

    public void GetRankLstInfo(string _uid, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetRankLstInfo", "uid", _uid);
    }

    public void GetFunnyRankLstInfo(string _uid, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetFunnyRankLstInfo", "uid", _uid);
    }

    public void GetDetailInfo(string _uid, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetDetailInfo", "uid", _uid, "season", _seasonID);
    }

    public void GetFunnyDetailInfo(string _uid, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetFunnyDetailInfo", "uid", _uid, "season", _seasonID);
    }

    public void UpdateRankInfo(RankItem _item)
    {
        // No callbacks are passed, so the outcome of this upload is not seen here, unlike
        // UpdateFunnyRankInfo.
        request(null, null, "UpdateRankInfo", "uid", _item.UID, "season", _item.CurSeasonID, "score", _item.CurScore, "role", _item.RoleType, "lv", _item.RoleLevel, "equip", _item.DecorateInfo);
    }

    public void UpdateFunnyRankInfo(RankItem _item, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "UpdateFunnyRankInfo", "uid", _item.UID, "season", _item.CurSeasonID, "score", _item.CurScore, "role", _item.RoleType, "lv", _item.RoleLevel, "equip", _item.DecorateInfo);
    }

    public void GetNextSeasonInfo(string _uid, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetNextSeasonInfo", "uid", _uid, "season", _seasonID);
    }

    public void GetNextFunnySeasonInfo(string _uid, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetNextFunnySeasonInfo", "uid", _uid, "season", _seasonID);
    }
    #endregion

    #region 邮件
    public void GetMailLst(string _uid, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetMailLst", "uid", _uid);
    }

    public void DeleteMail(string _uid, string _mailIDs, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "DeleteMail", "uid", _uid, "ids", _mailIDs);
    }
    #endregion

    #region 实物奖品（小萝卜兑换）与 PK 转盘
    public void GetEntityInfo(Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "GetEntityInfo");
    }

    public void ExchangeEntity(string _uid, int _seasonID, ChipType _entityType, int _lanternCount, Action<string> _success, Action<string> _fail)
    {
        // Enum values are sent as their integers, so reordering ChipType, or TICKET_TYPE in
        // PKLottery, changes what the server receives.
        request(_success, _fail, "ExchangeEntity", "uid", _uid, "season", _seasonID, "type", (int)_entityType, "count", _lanternCount);
    }

    public void PKLottery(string _uid, TICKET_TYPE _ticketType, int _seasonID, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "PKLottery", "uid", _uid, "ticket", (int)_ticketType, "season", _seasonID);
    }
    #endregion

    #region 激活码兑换
    public void RedeemGift(string _uid, string _cdKey, Action<string> _success, Action<string> _fail)
    {
        request(_success, _fail, "RedeemGift", "uid", _uid, "cdkey", _cdKey);
    }
    #endregion
}
