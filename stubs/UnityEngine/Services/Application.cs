// Stand-in for Unity's Application, NetworkReachability and SystemInfo (UnityEngine): paths on this machine, the desktop platform, and requests (Quit, OpenURL) recorded for the host.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static partial class Application
	{
		public static RuntimePlatform platform { get; set; } = DesktopPlatform();
		public static bool isPlaying => true;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool quitRequested { get; internal set; }
		public static event Action quitting;

		static RuntimePlatform DesktopPlatform()
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) return RuntimePlatform.WindowsPlayer;
			return Directory.Exists("/System/Library") ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		}

		// UNITY_PERSISTENT_DATA_PATH if set, else <local application data>/TuTuRun; created on first use.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TuTuRun");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		// The folder holding Resources/ (002_Assets), as Unity's Assets folder holds it.
		public static string dataPath { get { string r = Resources.Root; return r != null ? Path.GetDirectoryName(r.TrimEnd('/', '\\')) : AppDomain.CurrentDomain.BaseDirectory; } }

		public static void Quit() { quitRequested = true; quitting?.Invoke(); }
		public static void OpenURL(string url) { }
	}

	public static class SystemInfo
	{
		static string id;
		// Stable for this machine and user (hex MD5 of both names, like Android's 32-hex-digit id); settable for tests.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
					using (MD5 md5 = MD5.Create())
					{
						StringBuilder sb = new StringBuilder();
						foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))) sb.Append(b.ToString("x2"));
						id = sb.ToString();
					}
				return id;
			}
			set { id = value; }
		}
	}
}
