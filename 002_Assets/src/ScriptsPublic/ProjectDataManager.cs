/// <summary>
/// Resolves project settings from two sources: the IProjectViewControl supplied to Init, which
/// holds the scene's inspector values, and an IProjectConfig that maps those values. Each property
/// is computed on first read and cached. String properties are recomputed while they are null or
/// empty, and the others use init flags or a -1 sentinel. For the three-net pay channel, DBEnv,
/// ChannelID and URL go through the config; for Apple they come straight from the view control.
/// Init must run before any property is read, because every getter reads CurProjectViewControl.
/// </summary>
public class ProjectDataManager : IProjectInfo
{
    protected IProjectViewControl CurProjectViewControl;

    private ProjectDataManager()
    {
    }

    private IProjectConfig curProjectConfig;
    protected IProjectConfig CurProjectConfig
    {
        get
        {
            if (curProjectConfig == null)
            {
                // Used only when Init passed a null config: an editor config wrapping an Android
                // config, or a null Android part in the Unity version.
                curProjectConfig = new ProjectConfig4Editor(CurProjectViewControl.IsUnityVersion, CurProjectViewControl.IsUnityVersion ? null : new ProjectConfig4Android(new ProjectConfigBase()));
            }
            return curProjectConfig;
        }
    }

    public void Init(IProjectViewControl _projectViewControl,IProjectConfig _projectConfig)
    {
        CurProjectViewControl = _projectViewControl;
        // A non-null config given here bypasses the lazy default.
        curProjectConfig = _projectConfig;
    }

    private bool isDBEnvInit;
    private DB_ENV dbEnv;
    public DB_ENV DBEnv
    {
        get {
            if (!isDBEnvInit)
            {
                // The flag is set before the value is computed. For any channel other than
                // three-net or Apple, dbEnv keeps the enum's default and is never retried.
                isDBEnvInit = true;
                if (CurProjectViewControl.PayChannel == PAY_CHANNEL.PC_THREENET)
                {
                    dbEnv = CurProjectConfig.GetDBType(CurProjectViewControl.DBEnv).Convert2EnumType<DB_ENV>();
                }
                else if (CurProjectViewControl.PayChannel == PAY_CHANNEL.PC_APPLE)
                {
                    dbEnv = CurProjectViewControl.DBEnv;
                }
            }
            return dbEnv; }
    }

    private string versionName;
    public string VersionName
    {
        get
        {
            // If the config returns an empty name, the lookup runs again on the next read.
            if (string.IsNullOrEmpty(versionName))
            {
                versionName = CurProjectConfig.GetVersionName(CurProjectViewControl.VersionName);
            }
            return versionName;
        }
    }

    private int versionCode = -1;
    public int VersionCode
    {
        get
        {
            // -1 means not yet loaded. A config that returns -1 is asked again on each read.
            if (versionCode == -1)
            {
                versionCode = CurProjectConfig.GetVersionCode(CurProjectViewControl.VersionCode);
            }
            return versionCode;
        }
    }

    private string idg;
    public string IDG
    {
        get
        {
            if (string.IsNullOrEmpty(idg))
            {
                idg = CurProjectConfig.GetIDG(CurProjectViewControl.IDG);
            }
            return idg;
        }
    }

    private string key;
    public string KEY
    {
        get
        {
            if (string.IsNullOrEmpty(key))
            {
                key = CurProjectConfig.GetKEY(CurProjectViewControl.KEY);
            }
            return key;
        }
    }

    private string channelID;
    public string ChannelID
    {
        get
        {
            // For other pay channels channelID stays null, so every read retries.
            if (string.IsNullOrEmpty(channelID))
            {
                if (CurProjectViewControl.PayChannel == PAY_CHANNEL.PC_THREENET)
                {
                    channelID = CurProjectConfig.GetChannelID(CurProjectViewControl.ChannelID);
                }
                else if (CurProjectViewControl.PayChannel == PAY_CHANNEL.PC_APPLE)
                {
                    channelID = CurProjectViewControl.ChannelID4Apple;
                }
            }
            return channelID;
        }
    }

    private string url;
    public string URL
    {
        get {
            if (string.IsNullOrEmpty(url))
            {
                if (CurProjectViewControl.PayChannel == PAY_CHANNEL.PC_THREENET)
                {
                    // The SSL setting is passed so the config can choose the URL scheme.
                    url = CurProjectConfig.GetURL(CurProjectViewControl.URL, Singleton<ProjectConfigInfoControl>.Instance.EnableSSL);
                }
                else if (CurProjectViewControl.PayChannel == PAY_CHANNEL.PC_APPLE)
                {
                    url = CurProjectViewControl.URL4Apple;
                }
            }
            return url; }
    }

    private bool isMobileInit;
    private MOBILE_TYPE mobileType;
    public MOBILE_TYPE MobileType
    {
        get {
            if (!isMobileInit)
            {
                isMobileInit = true;
                mobileType = CurProjectConfig.GetMobileType(CurProjectViewControl.MobileType).Convert2EnumType<MOBILE_TYPE>();
            }
            return mobileType; }
    }

    private bool isPayChannelInit;
    /// <summary>
    /// Starts as three-net, but the first read replaces it with the view control's value. Later
    /// changes on the view control are not seen.
    /// </summary>
    private PAY_CHANNEL payChannel = PAY_CHANNEL.PC_THREENET;
    public PAY_CHANNEL PayChannel
    {
        get {
            if (!isPayChannelInit)
            {
                isPayChannelInit = true;
                payChannel = CurProjectViewControl.PayChannel;
            }
            return payChannel; }
    }


    private bool isAllowIPTipInit;
    private bool allowIPTip;
    public bool AllowIPTip
    {
        get 
        {
            if (!isAllowIPTipInit)
            {
                isAllowIPTipInit = true;
                // Like the channel flags below, this is computed once from the config and then
                // cached.
                allowIPTip = CurProjectConfig.AllowShowIPTip(CurProjectViewControl.AllowShowIPTip);
            }
            return allowIPTip; }
    }

    private bool isBaiduChannelInit;
    private bool isBaiduChannel;
    public bool IsBaiduChannel
    {
        get {
            if (!isBaiduChannelInit)
            {
                isBaiduChannelInit = true;
                isBaiduChannel = CurProjectConfig.IsBaiduChannel(CurProjectViewControl.IsBaiduChannel);
            }
            return isBaiduChannel; }
    }

    private bool isEgameChannelInit;
    private bool isEgameChannel;
    public bool IsEgameChannel
    {
        get
        {
            if (!isEgameChannelInit)
            {
                isEgameChannelInit = true;
                isEgameChannel = CurProjectConfig.IsEgameChannel(CurProjectViewControl.IsEgameChannel);
            }
            return isEgameChannel;
        }
    }

    private bool isWoStoreChannelInit;
    private bool isWoStoreChannel;
    public bool IsWoStoreChannel
    {
        get
        {
            if (!isWoStoreChannelInit)
            {
                isWoStoreChannelInit = true;
                isWoStoreChannel = CurProjectConfig.IsWoStoreChannel(CurProjectViewControl.IsWoStoreChannel);
            }
            return isWoStoreChannel;
        }
    }
}
