/*
 * A MonoBehaviour that holds per-build project settings set in the inspector and exposes them
 * through IProjectViewControl. Awake chooses an editor or Android config from isUnityVersion and
 * initialises ProjectDataManager, PGPushControl and GameRunningInfo, so it must run before those
 * are used. The URL getters rewrite the scheme to match the SSL setting once and cache the result.
 */
using UnityEngine;

public class ProjectViewControl : MonoBehaviour, IProjectViewControl,IProjectInfo
{
    [SerializeField]
    private PAY_CHANNEL payChannel = PAY_CHANNEL.PC_THREENET;

    [SerializeField]
    private string channelID4Apple = "APPLE";

    /// <summary>
    /// Each URL has its own flag, so each one is filtered only once.
    /// </summary>
    private bool isUrl4AppleInit;
    [SerializeField]
    private string url4Apple = "http://api.example/1.0/manager_channel_name_ios.php";

    [SerializeField]
    private string versionName = "1.4";
    [SerializeField]
    private int versionCode = 1;
    [SerializeField]
    private string idg = "YOUR_IDG";
    [SerializeField]
    private string key = "YOUR_KEY";
    [SerializeField]
    private string channelID = "unknown";
    [SerializeField]
    private DB_ENV dbEnv;

    private bool isUrl4PRDInit;
    [SerializeField]
    private string url_prd = "http://api.example/1.0/manager_channel_name.php";

    private bool isUrl4DEVInit;
    [SerializeField]
    private string url_dev = "http://api.example/1.0/manager_channel_name_test_2.1.php";

    [SerializeField]
    private MOBILE_TYPE mobileType;
    [SerializeField]
    private bool active360SDK;
    [SerializeField]
    private bool isUnityVersion;
    [SerializeField]
    private bool allowShowIPTip;
    [SerializeField]
    private bool isBaiduChannel;
    [SerializeField]
    private bool isEgameChannel;
    [SerializeField]
    private bool isWoStoreChannel;
    void Awake()
    {
        IProjectConfig config = null;

        // In the Unity version the editor config is used with no Android part; otherwise the
        // Android config is used.
        if (IsUnityVersion)
        {
            config = new ProjectConfig4Editor(IsUnityVersion, null);
        }
        else
        {
            config = new ProjectConfig4Android(new ProjectConfigBase());
        }
        // Passes itself as the view control, so ProjectDataManager reads these inspector values.
        Singleton<ProjectDataManager>.Instance.Init(this, config);
        Singleton<PGPushControl>.Instance.Init(new PGPush(IsUnityVersion));
        Singleton<GameRunningInfo>.Instance.IsUnityVersion = IsUnityVersion;
    }

    public PAY_CHANNEL PayChannel
    {
        get { return payChannel; }
    }

    public string ChannelID4Apple
    {
        get
        {
            return channelID4Apple;
        }
    }

    public string URL4Apple
    {
        get {
            // The filtered value replaces the field. An SSL setting changed after the first read
            // is not applied.
            if (!isUrl4AppleInit)
            {
                isUrl4AppleInit = true;
                url4Apple = filterUrl(url4Apple);
            }
            return url4Apple; }
    }

    protected string filterUrl(string _url)
    {
        string result = string.Empty;
        if (Singleton<ProjectConfigInfoControl>.Instance.EnableSSL)
        {
            // "https" is checked before "http" because every https URL also starts with "http".
            if (_url.StartsWith("https"))
            {
                result = _url;
            }
            else if (_url.StartsWith("http"))
            {
                result = _url.Replace("http","https");
            }
            else
            {
                Debug.LogError("URL ERROR!!!!!!");
            }
        }
        else
        {
            if (_url.StartsWith("https"))
            {
                result = _url.Replace("https", "http");
            }
            else if (_url.StartsWith("http"))
            {
                result = _url;
            }
            else
            {
                Debug.LogError("URL ERROR!!!!!!");
            }
        }
        return result;
    }

    public DB_ENV DBEnv
    {
        get { return dbEnv; }
    }

    public string VersionName
    {
        get { return versionName; }
    }

    public int VersionCode
    {
        get { return versionCode; }
    }

    public string IDG
    {
        get { return idg; }
    }

    public string KEY
    {
        get { return key; }
    }

    public string ChannelID
    {
        get { return channelID; }
    }

    public string URL
    {
        get
        {
            // PRD selects url_prd; every other DB_ENV selects url_dev. Each is filtered once on
            // its first read.
            if (DBEnv == DB_ENV.PRD)
            {
                if (!isUrl4PRDInit)
                {
                    isUrl4PRDInit = true;
                    url_prd = filterUrl(url_prd);
                }
                return url_prd;
            }
            else
            {
                if (!isUrl4DEVInit)
                {
                    isUrl4DEVInit = true;
                    url_dev = filterUrl(url_dev);
                }
                return url_dev;
            }
        }
    }

    public MOBILE_TYPE MobileType
    {
        get { return mobileType; }
    }

    public bool Active360SDK
    {
        get { return active360SDK; }
    }

    public bool IsUnityVersion
    {
        get { return isUnityVersion; }
    }

    public bool AllowShowIPTip
    {
        get { return allowShowIPTip; }
    }

    public bool IsBaiduChannel
    {
        get { return isBaiduChannel; }
    }

    public bool IsEgameChannel
    {
        get { return isEgameChannel; }
    }

    public bool IsWoStoreChannel
    {
        get { return isWoStoreChannel; }
    }
}
