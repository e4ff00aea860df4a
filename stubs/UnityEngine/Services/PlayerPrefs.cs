// Stand-in for Unity's PlayerPrefs (UnityEngine): keys kept in Application.persistentDataPath/PlayerPrefs.txt, written on every change and on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;
		static readonly object gate = new object();

		/// <summary>
		/// Unity keeps PlayerPrefs in the registry on Windows and in a per-user preferences file on
		/// other desktops, not under persistentDataPath.
		/// </summary>
		public static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		// One line per key: type letter (i, f, s), tab, escaped key, tab, escaped value.
		static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, object>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unescape(p[1]), v = Unescape(p[2]);
						if (p[0] == "i") values[k] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (p[0] == "f") values[k] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[k] = v;
					}
				return values;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Unity holds changes in memory until Save or a clean quit; here every set rewrites the
		/// whole file straight away.
		/// </summary>
		static void Set(string key, object value) { lock (gate) { Values[key] = value; Save(); } }
		static T Get<T>(string key, T defaultValue) { lock (gate) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; } }

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) { if (Values.Remove(key)) Save(); } }
		public static void DeleteAll() { lock (gate) { Values.Clear(); Save(); } }

		public static void Save()
		{
			lock (gate)
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, object> kv in Values)
				{
					string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
					string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
					sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
				}
				string tmp = FilePath + ".tmp";
				File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
				if (File.Exists(FilePath)) File.Delete(FilePath);
				File.Move(tmp, FilePath);
			}
		}

		// Forgets the in-memory copy; the next access reads the file again.
		public static void Reload() { lock (gate) { values = null; loadedFrom = null; } }
	}
}
