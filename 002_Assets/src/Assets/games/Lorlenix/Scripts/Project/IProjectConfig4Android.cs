/*
 * Answers each project-config query on Android by calling a same-named method on
 * AndroidObj.Content, except GetMobileType, which calls GetMobileTP. If Content is null or the
 * call throws, the query falls to the wrapped IProjectConfig, which becomes a ProjectConfigBase
 * when none was given. A null AndroidObj also lands in the fallback, because reading its Content
 * throws inside the try and the empty catch swallows it. The caller's default is therefore used
 * only by the fallback, never by the Java-side call.
 */
using UnityEngine;

public class ProjectConfig4Android : IProjectConfig {
    /// <summary>
    /// Cached Android bridge object, filled on first read of AndroidObj; while the manager returns
    /// null, each read asks again.
    /// </summary>
    private IAndroid androidObj;
    private IProjectConfig projectConfigObj;

    /// <summary>
    /// A null _projectConfigObj is allowed; ProjectConfigObj substitutes a ProjectConfigBase on
    /// first use.
    /// </summary>
    public ProjectConfig4Android(IProjectConfig _projectConfigObj) {
        projectConfigObj = _projectConfigObj;
    }

    public IAndroid AndroidObj {
        get {
            if (androidObj == null) {
                androidObj = Singleton<AndroidManager>.Instance.CurAndroidObj;
            }
            return androidObj;
        }
    }

    public IProjectConfig ProjectConfigObj {
        get {
            if (projectConfigObj == null) {
                projectConfigObj = new ProjectConfigBase();
            }
            return projectConfigObj;
        }
    }

    #region IProjectConfig implementation

    /// <summary>
    /// Every query follows this shape. A successful Java call wins outright, and only a null
    /// Content or an exception reaches ProjectConfigObj with the default.
    /// </summary>
    public virtual string GetVersionName(string _defaultVersionName) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<string>("GetVersionName");   
            }
        }
        catch { }
        return ProjectConfigObj.GetVersionName(_defaultVersionName);
    }

    public virtual int GetVersionCode(int _defaultVersionCode) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<int>("GetVersionCode");
            }   
        }
        catch { }
        return ProjectConfigObj.GetVersionCode(_defaultVersionCode);
    }

    public virtual string GetChannelID(string _defaultChannelId) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<string>("GetChannelID");
            }   
        }
        catch { }
        return ProjectConfigObj.GetChannelID(_defaultChannelId);
    }

    public virtual string GetDBType(DB_ENV _defaultEnv) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<string>("GetDBType");
            }   
        }
        catch { }
        return ProjectConfigObj.GetDBType(_defaultEnv);
    }

    public virtual string GetIDG(string _defaultIDG) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<string>("GetIDG");
            }   
        }
        catch { }
        return ProjectConfigObj.GetIDG(_defaultIDG);
    }

    public virtual string GetKEY(string _defaultKey) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<string>("GetKEY");
            }   
        }
        catch { }
        return ProjectConfigObj.GetKEY(_defaultKey);
    }

    public virtual string GetURL(string _defaultUrl, bool _enableSSL) {
        try {
            if (AndroidObj.Content != null) {
                // The SSL flag is the only argument passed across. The default URL is used only by
                // the fallback.
                return AndroidObj.Content.Call<string>("GetURL", new object[]{_enableSSL});
            }   
        }
        catch { }
        return ProjectConfigObj.GetURL(_defaultUrl, _enableSSL);
    }

    public virtual string GetMobileType(MOBILE_TYPE _defaultMobileType) {
        try {
            if (AndroidObj.Content != null) {
                // The Java method name here is GetMobileTP, not GetMobileType, so renaming either
                // side breaks the call and silently drops to the fallback.
                return AndroidObj.Content.Call<string>("GetMobileTP");
            }   
        }
        catch { }
        return ProjectConfigObj.GetMobileType(_defaultMobileType);
    }

    /// <summary>
    /// This method and the three channel checks below are not virtual, so a subclass cannot
    /// override them the way it can the version, channel, DB, IDG, KEY, URL and mobile queries.
    /// </summary>
    public bool AllowShowIPTip(bool _defaultState) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<bool>("AllowShowIPTip");
            }           
        }
        catch { }
        return ProjectConfigObj.AllowShowIPTip(_defaultState);
    }

    public bool IsBaiduChannel(bool _defaultState) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<bool>("IsBaiduChannel");
            }           
        }
        catch { }
        return ProjectConfigObj.IsBaiduChannel(_defaultState);
    }

    public bool IsEgameChannel(bool _defaultState) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<bool>("IsEgameChannel");
            }
        }
        catch { }
        return ProjectConfigObj.IsEgameChannel(_defaultState);
    }

    public bool IsWoStoreChannel(bool _defaultState) {
        try {
            if (AndroidObj.Content != null) {
                return AndroidObj.Content.Call<bool>("IsWoStoreChannel");
            }
        }
        catch { }
        return ProjectConfigObj.IsWoStoreChannel(_defaultState);
    }
    #endregion
}
