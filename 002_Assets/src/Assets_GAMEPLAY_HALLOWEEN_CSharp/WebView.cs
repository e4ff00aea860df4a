/*
 * Bridge to the Android activity. The private constructor, reached through Singleton<WebView>,
 * fetches UnityPlayer.currentActivity, and the public calls invoke its Java methods InitWebView
 * and OpenURL. Registration is skipped when IsUnityVersion is set, and any exception it raises is
 * swallowed; OpenUrl catches nothing.
 */
using UnityEngine;

/// <summary>
/// WebView插件的C#调用端.
/// </summary>
public class WebView
{
	private AndroidJavaClass androidClass = null;
	private AndroidJavaObject androidObj = null;
	private WebView()
	{
		init ();
	}

	public void RegistCallback( MonoBehaviour _target, string _callback )
	{
		registCallback (_target, _callback);
	}
	
	public void OpenUrl( string _url )
	{
		openUrl (_url);
	}
	
	private void init()
	{
		androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidObj = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	private void registCallback( MonoBehaviour _target, string _callback )
	{
        try
        {
            if (!Singleton<GameRunningInfo>.Instance.IsUnityVersion)
            {
                androidObj.Call("InitWebView", _target.name, _callback);
            }
        }
        catch
        {
        }
	}
	
	private void openUrl( string _url )
	{
		androidObj.Call ("OpenURL", _url);
	}
}
