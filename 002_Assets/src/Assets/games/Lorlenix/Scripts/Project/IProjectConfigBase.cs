/// <summary>
/// Fallback configuration that returns each caller-supplied default unchanged, converting DB_ENV
/// and MOBILE_TYPE defaults to their enum ToString text. Get360SDKState likewise echoes its
/// default. The Android and editor configs create one when given no wrapped config. Its virtual
/// members can be overridden, but AllowShowIPTip and the three channel checks cannot.
/// </summary>
public class ProjectConfigBase : IProjectConfig {
    #region IProjectConfig implementation
    public virtual string GetVersionName(string _defaultVersionName) { return _defaultVersionName; }

    public virtual int GetVersionCode(int _defaultVersionCode) { return _defaultVersionCode; }

    public virtual string GetChannelID(string _defaultChannelId) { return _defaultChannelId; }

    public virtual string GetDBType(DB_ENV _defaultEnv) { return _defaultEnv.ToString(); }

    public virtual string GetIDG(string _defaultIDG) { return _defaultIDG; }

    public virtual string GetKEY(string _defaultKey) { return _defaultKey; }

    public virtual string GetURL(string _defaultUrl, bool _enableSSL) { return _defaultUrl; }

    public virtual string GetMobileType(MOBILE_TYPE _defaultMobileType) { return _defaultMobileType.ToString(); }
    public virtual bool Get360SDKState(bool _default360SDKState) { return _default360SDKState; }
    public bool AllowShowIPTip(bool _defaultState) { return _defaultState; }

    public bool IsBaiduChannel(bool _defaultState) { return _defaultState; }

    public bool IsEgameChannel(bool _defaultState) { return _defaultState; }

    public bool IsWoStoreChannel(bool _defaultState) { return _defaultState; }
    #endregion
}
