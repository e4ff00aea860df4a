/*
 * Fetches the client's control settings from the server and publishes them. Start and each pause
 * callback ask ActivityLogic.FetchInfo to run a fetch, passing RequestServer as the request
 * routine. A reported network connection does the same, but only while ActivityLogic's tick is
 * off. RequestServer polls the reply, parses an Info| line into a ServerInfo stored in
 * m_ServerInfo, and raises success or failure events.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public partial class ServerControl : MonoBehaviour
{
    public static ServerControl m_pIns = null;
    public ServerInfo m_ServerInfo;
    /// <summary>
    /// Starts at DateTime.MinValue, so the first ReCheckVersion call always passes the five-minute
    /// check.
    /// </summary>
    private System.DateTime lastCheckTime;

    //设定等待时时长
    private float waitTime = 20;

    //设定在获取服务器存储数据之前yield等待的时间
    private float yieldWait = 0.5f;

    private string dataString = string.Empty;

    public static event EventResultWithServerInfo OnGetServerControlInfoSuccess;
    public static event EventResultNoParam OnGetServerControlInfoFailed;
    public static event EventResult OnConnectionFailed;
    public static event EventResult OnConnectionSuccess;
    
    void Awake()
    {
        m_pIns = this;
        Singleton<ServerTimeManager>.Instance.OnConnectNetEvent += onConnectNetHandler;
    }

    void onConnectNetHandler(bool _state)
    {
        if (_state)
        {
            if (ActivityLogic.m_pIns.TickEnable == false)
            {
                fetchInfo();
            }
        }
    }

    void Start()
    {
        CallBack2Java(Singleton<ProjectDataManager>.Instance);
        fetchInfo();
    }

    void OnApplicationPause()
    {
        fetchInfo();
    }

    /// <summary>
    /// 当第一次从游戏外打开游戏，所做的事情
    /// </summary>
    public void ReCheckVersion()
    {
        // Throttled to one callback per 300 seconds, counted from the last one that ran here; the
        // call made in Start does not reset this timer.
        if (System.DateTime.Now.Subtract(lastCheckTime).TotalSeconds > 300.0)
        {
            lastCheckTime = System.DateTime.Now;

            CallBack2Java(Singleton<ProjectDataManager>.Instance);
        }
    }

    private void fetchInfo()
    {
        ActivityLogic.m_pIns.FetchInfo(Singleton<ProjectDataManager>.Instance, ActivityControl.m_pIns.RequestServer, ActivityView.m_pIns);
    }

    /// <summary>
    /// 检查网络连接
    /// </summary>
    public bool checkNetwork()
    {
        // Returns false only when there is no connection; carrier data and Wi-Fi both count as
        // reachable and raise success with code "0".
        bool result = true;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (OnConnectionFailed != null)
                OnConnectionFailed(new string[] {"100", "Network is not reachable"});
            result = false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            if (OnConnectionSuccess != null)
                OnConnectionSuccess(new string[] {"0", "Carrier used"});
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (OnConnectionSuccess != null)
                OnConnectionSuccess(new string[] {"0", "Wifi used"});
        }
        return result;
    }

    /// <summary>
    /// 从服务器获取连接信息
    /// </summary>
    /// <param name="_url"></param>
    /// <returns></returns>
    public IEnumerator RequestServer(string _url)
    {
        // The request is sent whatever checkNetwork reports; the call only raises the connection
        // events.
        checkNetwork();

        //创建WWW对象
        WWW wwwPost = new WWW(ServerLogic.Redirect(_url));

        //计算最终等待结果的时间
        float stop = Time.time + waitTime;

        //轮询直到超过最大等待时间或者已经获取数据
        while (!wwwPost.isDone && stop > Time.time)
        {
            yield return new WaitForSeconds(yieldWait);
        }

        //检查等待后服务器数据是否可用
        if (!wwwPost.isDone)
        {
            //失败
            dataString = string.Empty;
        }
        else if (wwwPost.error != null)
        {
            dataString = string.Empty;
        }
        else if (wwwPost.text.StartsWith("Info|"))
        {
            // Expects Info|field|json: the text after the second bar becomes the payload and must
            // exceed 3 characters. Text after any further bar is not included.
            string[] s = wwwPost.text.Split('|');
            if (s.Length >= 3 && s[2].Length > 3)
            {
                dataString = s[2];

                ServerInfo info = null;
                try
                {
                    info = new ServerInfo(dataString);
                }
                catch (System.Exception)
                {
                    dataString = string.Empty;
                }
                // A parse error clears dataString so the failure event fires below, and
                // m_ServerInfo keeps the last good info.
                if (info != null)
                {
                    m_ServerInfo = info;
                    if (OnGetServerControlInfoSuccess != null)
                        OnGetServerControlInfoSuccess(info);
                }
            }
            else
            {
                dataString = string.Empty;
            }
            
        }
        else
        {
            dataString = string.Empty;
        }

        // Every failing branch leaves dataString empty, so this single check covers timeout, HTTP
        // error, wrong prefix and bad payload.
        if (dataString == string.Empty)
            if (OnGetServerControlInfoFailed != null)
                OnGetServerControlInfoFailed();
    }
}
