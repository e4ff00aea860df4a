// Stand-in for Unity's Time, Debug and LogType (UnityEngine): a fixed step per frame (0.02 s scaled by timeScale); logs go to Engine.LogOutput / Engine.LogReceived.
using System;

namespace UnityEngine
{
	public static class Time
	{
		static float s_scale = 1f;
		public static float deltaTime => Engine.s_dt;
		public static float unscaledDeltaTime => Engine.FrameTime;
		/// <summary>
		/// This is unsmoothed and equals deltaTime; Unity averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => Engine.s_dt;
		public static float time => (float)Engine.s_time;
		public static float fixedTime => (float)Engine.s_time;
		public static float unscaledTime => (float)Engine.s_unscaled;
		public static float realtimeSinceStartup => (float)Engine.s_unscaled;
		public static float timeSinceLevelLoad => (float)(Engine.s_time - Engine.s_levelLoad);
		public static int frameCount => Engine.s_frame;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale
		{
			get => s_scale;
			// Values above 100 are accepted here; Unity rejects anything outside 0 to 100 with
			// this message.
			set { if (value < 0f) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else s_scale = value; }
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public class Debug
	{
		public static void Log(object message) => Engine.Log(LogType.Log, message);
		public static void Log(object message, Object context) => Engine.Log(LogType.Log, message);
		public static void LogWarning(object message) => Engine.Log(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Engine.Log(LogType.Warning, message);
		public static void LogError(object message) => Engine.Log(LogType.Error, message);
		public static void LogError(object message, Object context) => Engine.Log(LogType.Error, message);
		public static void LogException(Exception exception) => Engine.Log(LogType.Exception, exception);
		public static void LogException(Exception exception, Object context) => Engine.Log(LogType.Exception, exception);
		public static void LogFormat(string format, params object[] args) => Engine.Log(LogType.Log, string.Format(format, args));
		public static void LogWarningFormat(string format, params object[] args) => Engine.Log(LogType.Warning, string.Format(format, args));
		public static void LogErrorFormat(string format, params object[] args) => Engine.Log(LogType.Error, string.Format(format, args));
	}
}
