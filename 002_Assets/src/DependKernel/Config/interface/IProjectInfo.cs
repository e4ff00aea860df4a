/*
 * Read-only project info: server environment, version name and code, IDG, KEY, channel, URL,
 * mobile type and pay channel. IProjectViewControl extends it with Apple and channel getters.
 */
using UnityEngine;

/// <summary>
/// 项目数据类接口
/// 
/// 限定可读取的项目相关信息
/// </summary>
public interface IProjectInfo
{
    /// <summary>
    /// 服务器环境
    /// </summary>
    DB_ENV DBEnv
    {
        get;
    }

    string VersionName
    {
        get;
    }

    int VersionCode
    {
        get;
    }

    string IDG
    {
        get;
    }

    string KEY
    {
        get;
    }

    string ChannelID
    {
        get;
    }

    string URL
    {
        get;
    }

    /// <summary>
    /// Uses the MOBILE_TYPE enum, whose values are YD, LT and DX.
    /// </summary>
    MOBILE_TYPE MobileType
    {
        get;
    }

    PAY_CHANNEL PayChannel
    {
        get;
    }
}
