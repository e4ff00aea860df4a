/// <summary>
/// Serves project-config queries in the editor. When constructed with _isUnityVersion true, every
/// query returns the caller's default unchanged, with DB_ENV and MOBILE_TYPE turned to text by
/// ToString, and the wrapped config is never consulted. Otherwise each call passes straight to the
/// wrapped IProjectConfig, which becomes a ProjectConfigBase created on first use if null was
/// given. For example, GetURL(u, true) returns u in unity mode, ignoring the SSL flag. The mode is
/// fixed at construction, since IsUnityVersion has no setter. With no wrapped config both modes
/// give identical answers, because ProjectConfigBase also echoes defaults.
/// </summary>
public class ProjectConfig4Editor : IProjectConfig {
    private bool isUnityVersion;
    /// <summary>
    /// 是否强制是unity本地游戏
    /// </summary>
    /// <value><c>true</c> if is unity version; otherwise, <c>false</c>.</value>
    public bool IsUnityVersion {
        get { return isUnityVersion; }
    }

    private IProjectConfig projectConfigObj;

    public IProjectConfig ProjectConfigObj {
        get {
            if (projectConfigObj == null) {
                projectConfigObj = new ProjectConfigBase();
            }
            return projectConfigObj;
        }
    }

    public ProjectConfig4Editor(bool _isUnityVersion, IProjectConfig _projectConfigObj) {
        isUnityVersion = _isUnityVersion;
        projectConfigObj = _projectConfigObj;
    }

    #region IProjectConfig implementation

    public virtual string GetVersionName(string _defaultVersionName) {
        if (IsUnityVersion) {
            return _defaultVersionName;
        }

        return ProjectConfigObj.GetVersionName(_defaultVersionName);  
    }

    public virtual int GetVersionCode(int _defaultVersionCode) {
        if (IsUnityVersion) {
            return _defaultVersionCode;
        }

        return ProjectConfigObj.GetVersionCode(_defaultVersionCode);
    }

    public virtual string GetChannelID(string _defaultChannelId) {
        if (IsUnityVersion) {
            return _defaultChannelId;
        }

        return ProjectConfigObj.GetChannelID(_defaultChannelId);
    }

    public virtual string GetDBType(DB_ENV _defaultEnv) {
        if (IsUnityVersion) {
            return _defaultEnv.ToString();
        }

        return ProjectConfigObj.GetDBType(_defaultEnv);
    }

    public virtual string GetIDG(string _defaultIDG) {
        if (IsUnityVersion) {
            return _defaultIDG;
        }

        return ProjectConfigObj.GetIDG(_defaultIDG);
    }

    public virtual string GetKEY(string _defaultKey) {         
        if (IsUnityVersion) {
            return _defaultKey;
        }

        return ProjectConfigObj.GetKEY(_defaultKey);
    }

    public virtual string GetURL(string _defaultUrl, bool _enableSSL) {            
        if (IsUnityVersion) {
            return _defaultUrl;
        }

        return ProjectConfigObj.GetURL(_defaultUrl, _enableSSL);
    }

    public virtual string GetMobileType(MOBILE_TYPE _defaultMobileType) {
        if (IsUnityVersion) {
            return _defaultMobileType.ToString();
        }

        return ProjectConfigObj.GetMobileType(_defaultMobileType);
    }

    public bool AllowShowIPTip(bool _defaultState) {
        if (IsUnityVersion) {
            return _defaultState;
        }

        return ProjectConfigObj.AllowShowIPTip(_defaultState);
    }

    public bool IsBaiduChannel(bool _defaultState) {
        if (IsUnityVersion) {
            return _defaultState;
        }

        return ProjectConfigObj.IsBaiduChannel(_defaultState);
    }

    public bool IsEgameChannel(bool _defaultState) {
        if (IsUnityVersion) {
            return _defaultState;
        }

        return ProjectConfigObj.IsEgameChannel(_defaultState);
    }

    public bool IsWoStoreChannel(bool _defaultState) {
        if (IsUnityVersion) {
            return _defaultState;
        }
        
        return ProjectConfigObj.IsWoStoreChannel(_defaultState);
    }
    #endregion
}
