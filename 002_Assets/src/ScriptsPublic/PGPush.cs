/*
 * Sends a push info string to the activity's SetPushTime Java method. It skips the call in the
 * Unity version or when Content is null, and it discards any exception.
 */
using UnityEngine;

public class PGPush : IPGPush
{
    private IAndroid androidObj;
    private bool isUnityVersion;
    public PGPush(bool _isUnityVersion)
    {
        isUnityVersion = _isUnityVersion;
    }
    public IAndroid AndroidObj
    {
        get
        {
            if (androidObj == null)
            {
                androidObj = Singleton<AndroidManager>.Instance.CurAndroidObj;
            }
            return androidObj;
        }
    }
    public bool IsUnityVersion
    {
        get
        {
            return isUnityVersion;
        }
    }

    public void SetPushInfo(string _str)
    {
        if (IsUnityVersion)
            return;
        try
        {
            if (AndroidObj.Content != null)
            {
                // The Java method name differs from the C# method name.
                AndroidObj.Content.Call("SetPushTime", _str);
            }
        }
        catch
        {

        }
    }
}
