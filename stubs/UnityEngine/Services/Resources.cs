// Stand-in for Unity's Resources, TextAsset and ScriptableObject (UnityEngine): text files under 002_Assets/Resources load as TextAsset; anything else is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
		public byte[] bytes => data;
		public string text { get { string t = Encoding.UTF8.GetString(data); return t.Length > 0 && t[0] == '\uFEFF' ? t.Substring(1) : t; } }
		public override string ToString() => text;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			foreach (string m in new[] { "Awake", "OnEnable" })
			{
				MethodInfo mi = type.GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (mi != null) mi.Invoke(so, null);
			}
			return so;
		}
	}

	// Placeholders are named after the last path segment; a ScriptableObject comes up blank, with its class defaults.
	public static class Resources
	{
		static string root;
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly string[] textExtensions = { ".txt", ".csv", ".xml", ".json", ".bytes" };

		// Called with every placeholder made (after its components are added), so a host can wire what the missing prefab would have held.
		public static event Action<Object> PlaceholderCreated;

		// The Resources folder: settable; else found walking up from the program's folder and the current directory to one holding 002_Assets/Resources.
		public static string Root
		{
			get
			{
				if (root == null)
					foreach (string start in new[] { AppDomain.CurrentDomain.BaseDirectory, Directory.GetCurrentDirectory() })
						for (DirectoryInfo d = new DirectoryInfo(start); d != null && root == null; d = d.Parent)
							if (Directory.Exists(Path.Combine(d.FullName, "002_Assets", "Resources"))) root = Path.Combine(d.FullName, "002_Assets", "Resources");
				return root;
			}
			set { root = value; loaded.Clear(); }
		}

		// Gives an asset for a path ahead of the files and placeholders (a prefab built by a host or test).
		public static void Add(string path, Object asset) { registered[Clean(path)] = asset; }

		static string Clean(string path) => (path ?? "").Replace('\\', '/').Trim('/');

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			path = Clean(path);
			Object reg;
			if (registered.TryGetValue(path, out reg) && reg != null)
			{
				Object match = Match(reg, type);
				if (match != null) return match;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object asset;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = FindFile(path, textExtensions);
				if (file != null)
				{
					if (!loaded.TryGetValue(file, out asset) || asset == null) loaded[file] = asset = new TextAsset(File.ReadAllBytes(file), name);
					return asset;
				}
				if (type == typeof(TextAsset)) return null;
			}
			// One prefab placeholder per path, whichever GameObject or component type asks for it.
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = (prefab ? "prefab" : type.FullName) + "|" + path;
			// Where Unity's Resources.Load gives null for a path with no asset, this builds a
			// placeholder and caches it under the key, so repeated loads of the same path give the
			// same object.
			if (!loaded.TryGetValue(key, out asset) || asset == null) loaded[key] = asset = Placeholder(path, name, type);
			if (!prefab || !typeof(Component).IsAssignableFrom(type)) return asset;
			GameObject go = (GameObject)asset;
			Component c = go.GetComponent(type);
			// Asking for a component the placeholder lacks adds it; Unity returns null when the
			// prefab's root has no such component.
			if (c == null) { c = go.AddComponent(type); PlaceholderCreated?.Invoke(c); }
			return c;
		}

		static Object Match(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Clean(path);
			List<T> res = new List<T>();
			foreach (KeyValuePair<string, Object> kv in registered)
				if (kv.Value != null && (dir.Length == 0 || kv.Key.StartsWith(dir + "/", StringComparison.OrdinalIgnoreCase)))
				{
					T t = Match(kv.Value, typeof(T)) as T;
					if (t != null) res.Add(t);
				}
			string folder = FindDir(dir);
			if ((typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object)) && folder != null)
				foreach (string f in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
					if (textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
						res.Add((T)Load((dir.Length > 0 ? dir + "/" : "") + Path.GetFileNameWithoutExtension(f), typeof(T)));
			return res.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (string k in loaded.Where(kv => ReferenceEquals(kv.Value, assetToUnload)).Select(kv => kv.Key).ToList()) loaded.Remove(k);
		}

		/// <summary>
		/// Unloads nothing and only returns a new operation object, unlike Unity, which frees
		/// assets nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		// Files and folders under Root; each segment matched ignoring case, as Unity does.
		static string Child(string dir, string name, bool folder)
		{
			if (dir == null || !Directory.Exists(dir)) return null;
			string exact = Path.Combine(dir, name);
			if (folder ? Directory.Exists(exact) : File.Exists(exact)) return exact;
			return (folder ? Directory.GetDirectories(dir) : Directory.GetFiles(dir)).FirstOrDefault(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase));
		}

		static string FindDir(string path)
		{
			string dir = Root;
			if (path.Length > 0) foreach (string seg in path.Split('/')) dir = Child(dir, seg, true);
			return dir;
		}

		static string FindFile(string path, string[] extensions)
		{
			int slash = path.LastIndexOf('/');
			string dir = FindDir(slash < 0 ? "" : path.Substring(0, slash)), name = path.Substring(slash + 1);
			foreach (string ext in extensions) { string f = Child(dir, name + ext, false); if (f != null) return f; }
			return null;
		}

		static Object Placeholder(string path, string name, Type type)
		{
			Object asset;
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = Engine.NewPrefab(name);
				if (typeof(Component).IsAssignableFrom(type)) go.AddComponent(type);
				asset = go;
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				asset = ScriptableObject.CreateInstance(type);
				asset.name = name;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
			}
			PlaceholderCreated?.Invoke(asset);
			return asset;
		}
	}
}
