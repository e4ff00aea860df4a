/*
 * Hosts coroutines and per-frame ticking for activity code: the getter creates a persistent
 * GameObject carrying this component on first use, Update drives ActivityLogic.Tick each frame,
 * and requests run as WWW coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 活动与服务器请求的协程宿主：发 HTTP 请求，每帧驱动 ActivityLogic
/// </summary>
public class ActivityControl : MonoBehaviour
{
    private static ActivityControl ins = null;

    public static ActivityControl m_pIns
    {
        get
        {
            if (ins == null)
            {
                GameObject go = new GameObject("ActivityControl");
                DontDestroyOnLoad(go);
                ins = go.AddComponent<ActivityControl>();
            }
            return ins;
        }
    }

    void Awake()
    {
        // A copy already in a scene registers here, so the getter only creates one when none has
        // awoken.
        ins = this;
    }

    void Update()
    {
        ActivityLogic.m_pIns.Tick();
    }

    /// <summary>
    /// 请求服务器：回复以 "1|" 开头为成功，其余（含网络错误）为失败
    /// </summary>
    public void RequestServer(string _url, Action<string> _success, Action<string> _fail)
    {
        RequestWWW(_url, delegate (WWW _www)
        {
            // Success gets the whole text with its prefix, e.g. "1|{...}"; any other reply text
            // goes to _fail.
            if (_www.text.StartsWith("1|"))
            {
                if (_success != null) _success(_www.text);
            }
            else if (_fail != null)
            {
                _fail(_www.text);
            }
        }, _fail);
    }

    public void RequestWWW(string _url, Action<WWW> _success, Action<string> _fail)
    {
        StartCoroutine(requestWWW(_url, _success, _fail));
    }

    private IEnumerator requestWWW(string _url, Action<WWW> _success, Action<string> _fail)
    {
        WWW www = new WWW(_url);
        // Waits until the download ends before checking the error.
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (_success != null) _success(www);
        }
        else if (_fail != null)
        {
            _fail(www.error);
        }
    }
}
