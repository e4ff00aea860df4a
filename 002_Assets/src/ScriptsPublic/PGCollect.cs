/*
 * Forwards data collection events to Java methods on the current activity, which it reaches
 * through the shared AndroidManager object. Each call returns at once when isUnityVersion is set
 * and does nothing when Content is null. Any exception from the Java call is discarded, so a
 * failed call never reaches the caller.
 */
using UnityEngine;

public class PGCollect : IPGCollect
{
    private IAndroid androidObj;
    private bool isUnityVersion;
    public PGCollect(bool _isUnityVersion)
    {
        isUnityVersion = _isUnityVersion;
    }
    public IAndroid AndroidObj
    {
        get
        {
            if (androidObj == null)
            {
                // Fetched once and cached for later calls.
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

    public void UserIdInit(string _uid)
    {
        if (IsUnityVersion)
            return;
        try
        {
            if (AndroidObj.Content != null)
            {
                // The Java method name is case-sensitive, and this one starts with a capital
                // letter while the other methods do not.
                AndroidObj.Content.Call("UserIdInit", _uid);
            }
        }
        catch
        {

        }
    }
    public void OnUseItem(string _useItemName, string _useItemNum, string _getItemName, string _getItemNum)
    {
        if (IsUnityVersion)
            return;
        try
        {
            if (AndroidObj.Content != null)
            {
                // All four values cross to Java as strings, in this order.
                AndroidObj.Content.Call("onUseItem", _useItemName, _useItemNum, _getItemName, _getItemNum);
            }
        }
        catch
        {

        }
    }

    public void OnSelfItem(string _id, string _label)
    {
        if (IsUnityVersion)
            return;
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("onSelfItem", _id, _label);
            }
        }
        catch
        {

        }
    }

    public void OnSelfItemOnce(string _id, string _label)
    {
        if (IsUnityVersion)
            return;
        try
        {
            if (AndroidObj.Content != null)
            {
                // Same shape as OnSelfItem, but calls a separate Java method.
                AndroidObj.Content.Call("onSelfItemOnce", _id, _label);
            }
        }
        catch
        {

        }
    }
}
