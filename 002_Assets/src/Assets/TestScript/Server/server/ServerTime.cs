/*
 * Fetches the server's date text over HTTP and reports it through static events. A request runs at
 * Start and again whenever the app regains focus, and any focus change first turns off the time
 * manager's TickEnable. The result is kept in DateString, which is emptied on any failure.
 */
using UnityEngine;
using System.Collections;

public class ServerTime : MonoBehaviour
{
    public static event EventResult OnGetServerTimeSuccess;
    public static event EventResult OnGetServerTimeFailed;

    private string url;
    /// <summary>
    /// Chosen once on first read from the SSL setting and the DB environment, then cached, so later
    /// changes to either are not seen.
    /// </summary>
    public string Url
    {
        get
        {
            if (string.IsNullOrEmpty(url))
            {
                if (Singleton<ProjectConfigInfoControl>.Instance.EnableSSL)
                {
                    if (Singleton<ProjectDataManager>.Instance.DBEnv == DB_ENV.DEV)
                    {
                        url = "https://plugin.gameserver.example/servertime/servertime_dev.php";
                    }
                    else
                    {
                        url = "https://plugin.gameserver.example/servertime.php";
                    }
                }
                else
                {
                    if (Singleton<ProjectDataManager>.Instance.DBEnv == DB_ENV.DEV)
                    {
                        url = "http://plugin.gameserver.example/servertime/servertime_dev.php";
                    }
                    else
                    {
                        url = "http://plugin.gameserver.example/servertime.php";
                    }
                }
            }
            return url;
        }
    }

    private float waitTime = 20;
    
    private float yieldWait = 0.5f;
    
    private string dateString = string.Empty;
    
    public string DateString
    {
        get
        {
            return dateString;
        }
    }

    void Start()
    {
        StartCoroutine(RequestServerTime());    //获取服务器时间
    }

    void OnApplicationFocus(bool _isFocus)
    {
        // TickEnable goes false on focus loss and focus gain alike; only a gain starts a new
        // request.
        Singleton<ServerTimeManager>.Instance.TickEnable = false;
        if (_isFocus)
        {
            StartCoroutine(RequestServerTime());
        }
    }

    public IEnumerator RequestServerTime()
    {
        WWW wwwPost = new WWW(ServerLogic.Redirect(Url));

        // Polling in 0.5-second steps against a 20-second limit means a slow reply is abandoned
        // after roughly 20 to 20.5 seconds, and a finished one is noticed up to half a second
        // late.
        float stop = Time.time + waitTime;

        while (!wwwPost.isDone && stop > Time.time)
        {
            yield return new WaitForSeconds(yieldWait);
        }

        //检查等待后服务器数据是否可用
        if (!wwwPost.isDone)
        {
            //失败
            dateString = string.Empty;
        }
        else if (wwwPost.error != null)
        {
            dateString = string.Empty;
        }
        else if (wwwPost.text.StartsWith("DATE:"))
        {
            // Replace removes every DATE: in the text, not just the leading one.
            dateString = wwwPost.text.Replace("DATE:", string.Empty);
            if (OnGetServerTimeSuccess != null)
                OnGetServerTimeSuccess(dateString);
        }
        else
        {
            dateString = string.Empty;
        }

        // Every failure branch leaves the string empty, so this one check raises the failure
        // event. A reply of exactly DATE: empties it too, which fires success with an empty string
        // and then failure.
        if (dateString == string.Empty)
            if (OnGetServerTimeFailed != null)
                OnGetServerTimeFailed(dateString);
    }
}
