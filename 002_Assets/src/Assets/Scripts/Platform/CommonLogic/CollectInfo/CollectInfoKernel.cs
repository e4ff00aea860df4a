/*
 * Sends analytics events and in-app purchase clicks and completions to a config object, and
 * supplies a cached device id. Event and purchase calls do nothing off Android, or when the event
 * id is null or empty, the attributes are null or the pay item is null. A failed purchase is also
 * dropped. Pause and quit are forwarded on every platform, so whichever call first reads
 * talkingDataConfig loads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectInfoKernel : ICollectKernel
{
    protected string deviceId;
    protected ITalkingData _talkingDataConfig;

    /// <summary>
    /// Private; callers reach the instance through Singleton&lt;CollectInfoKernel&gt;.Instance.
    /// </summary>
    private CollectInfoKernel() { }

    public string DeviceID
    {
        get
        {
            // Reads the system id again while the cached value is null or empty, so an empty id is
            // never kept.
            if(string.IsNullOrEmpty(deviceId))
            {
                deviceId = SystemInfo.deviceUniqueIdentifier;
            }
            return deviceId;
        }
    }

    protected ITalkingData talkingDataConfig
    {
        get
        {
            if (_talkingDataConfig == null)
            {
                // Works on an instantiated copy that is initialised with the DB env and channel
                // id. The source asset is then unloaded, and only the copy is kept.
                var assetTalkingData = Resources.Load<TalkingDataSO>("ProjectConfig/TalkingDataConfig");
                _talkingDataConfig = UnityEngine.Object.Instantiate(assetTalkingData);
                _talkingDataConfig.InitTalkingData(
                    Singleton<ProjectDataManager>.Instance.DBEnv,
                    Singleton<ProjectDataManager>.Instance.ChannelID);
                Resources.UnloadAsset(assetTalkingData);
            }
            return _talkingDataConfig;
        }
    }

    public void OnEvent(string _eventId, Dictionary<string, string> _attributes)
    {

        if (false == checkPlatformIsOK())
        {
            return;
        }

        if (string.IsNullOrEmpty(_eventId) || null == _attributes)
        {
            return;
        }



        // Every event carries the CollectVersion from the project config.
        talkingDataConfig.OnEvent(_eventId, _attributes, Singleton<ProjectConfigInfoControl>.Instance.CollectVersion);
    }

    public void PauseApplication(bool pause)
    {
        talkingDataConfig.PauseApplication(pause);
    }

    public void QuitApplication()
    {
        talkingDataConfig.QuitApplication();
    }

    public void ClickIAP(PayItem payItem)
    {
        if (false == checkPlatformIsOK())
        {
            return;
        }

        if (null == payItem)
        {
            return;
        }

        talkingDataConfig.ClickIAP(payItem);
    }

    public void FinishIAP(PayItem payItem, bool success)
    {
        if (false == checkPlatformIsOK())
        {
            return;
        }

        // Only successful purchases go through, so success is always true when it is forwarded.
        if (null == payItem || false == success)
        {
            return;
        }

        talkingDataConfig.FinishIAP(payItem, success);
    }

    protected bool checkPlatformIsOK()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

}
