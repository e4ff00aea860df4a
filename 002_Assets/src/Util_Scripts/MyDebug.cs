/*
 * Holds a global test flag and passes error messages on to Unity's error log.
 */
using UnityEngine;

// 调试输出与测试开关
public class MyDebug
{
	public delegate void DebugStrEvent(string _str);

	public static bool m_bStartTest = false;

	public static void LogError(object _msg)
	{
		Debug.LogError(_msg);
	}
}
