/*
 * Static key-value storage forwarded to static methods on AndroidObj.Content: keys pass through
 * Base64Encry, and values through IntEncry or Base64Encry. Every call is wrapped in a try with an
 * empty catch. Setters therefore do nothing when Content is null or the call throws. Getters
 * return the given default in those cases and when HasKey reports false.
 */
using UnityEngine;

public class PlayerPrefs4UnityNew
{
	static IAndroid androidObj = null;

	/// <summary>
	/// Fetched lazily from AndroidManager on first use and cached for later calls.
	/// </summary>
	public static IAndroid AndroidObj {
		get {
			if (androidObj == null) {
				androidObj = Singleton<AndroidManager>.Instance.CurAndroidObj;	
			}
			return androidObj;
		}
	}

	/// <summary>
	/// 设置本地int
	/// </summary>
	public static void SetInt (string key, int value)
	{
		try {
			if (AndroidObj.Content != null)
				AndroidObj.Content.CallStatic<bool> ("SetInt", key.Base64Encry (), value.IntEncry ());
		} catch {
		}
	}

	public static int GetInt (string key, int defaulInt)
	{
		string encodeKey = key.Base64Encry ();
		if (HasKey (encodeKey)) {
			try {
				if (AndroidObj.Content != null)
					return AndroidObj.Content.CallStatic<int> ("GetInt", encodeKey).IntDecry ();
			} catch {
			}
		}
		return defaulInt;
	}

	public static void SetString (string key, string value)
	{
		try {
			if (AndroidObj.Content != null)
				AndroidObj.Content.CallStatic<bool> ("SetString", key.Base64Encry (), value.Base64Encry ());
		} catch {
		}
	}

	public static string GetString (string key, string defaulStr)
	{
		string encodeKey = key.Base64Encry ();
		if (HasKey (encodeKey)) {
			try {
				if (AndroidObj.Content != null)
					return AndroidObj.Content.CallStatic<string> ("GetString", encodeKey).Base64Decry ();
			} catch {
			}
		}
		return defaulStr;
	}

	public static void SetFloat (string key, float value)
	{
		PlayerPrefs4UnityNew.SetString (key.Base64Encry (), value.ToString ().Base64Encry ());
	}

	public static float GetFloat (string key, float defaulFloat)
	{
		string encodeKey = key.Base64Encry ();
		if (HasKey (encodeKey)) {
			// float.Parse sits outside any try, so an empty or unparsable stored string throws to
			// the caller.
			return float.Parse (PlayerPrefs4UnityNew.GetString (key, string.Empty));
		}
		return defaulFloat;
	}

	public static bool HasKey (string key)
	{
		try {
			if (AndroidObj.Content != null)
				return AndroidObj.Content.CallStatic<bool> ("HasKey", key.Base64Encry ());
		} catch {
		}
		return false;
	}

	public static void DeleteKey (string key)
	{
		try {
			if (AndroidObj.Content != null)
				AndroidObj.Content.CallStatic<bool> ("DeleteKey", key.Base64Encry ());
		} catch {
		}
	}

	public static void DeleteAll ()
	{
		try {
			if (AndroidObj.Content != null)
				AndroidObj.Content.CallStatic<bool> ("DeleteAll");
		} catch {
		}
	}
}
