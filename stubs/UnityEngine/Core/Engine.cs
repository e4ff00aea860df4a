// Stand-in for Unity's player loop (UnityEngine): the frame step, life cycle calls, coroutines, Invoke timers, deferred Destroy and scene loads, driven by hosts and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- public surface for hosts and tests ----
		public static float FrameTime = 0.02f;
		public static bool RethrowExceptions;
		public static TextWriter LogOutput = Console.Error;
		public static event Action<LogType, string> LogReceived;
		/// <summary>
		/// A scene is a callback registered here by name that builds its objects when the queued
		/// load runs; unlike Unity no scene asset is read, and a name that is not registered only
		/// logs the error Unity gives for a scene missing from the build settings.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		public static void Run(float seconds) { int n = (int)Math.Round(seconds / FrameTime); for (int i = 0; i < Math.Max(n, seconds > 0f ? 1 : 0); i++) Step(); }
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (int i = 0; !done(); i++) { if (i * FrameTime >= maxSeconds) return false; Step(); }
			return true;
		}
		public static string ActiveScene => s_scene;

		// A GameObject that stands outside the scene like a prefab asset: active itself, never awake, not found; Instantiate copies it into the scene.
		public static GameObject NewPrefab(string name, params Type[] components)
		{
			var g = new GameObject(name, true);
			foreach (var t in components) g.AddComponent(t);
			return g;
		}

		// Sends a message to every live behaviour, as Unity does with OnApplicationPause(bool), OnApplicationFocus(bool), OnApplicationQuit().
		public static void BroadcastAll(string methodName, params object[] args)
		{
			foreach (var b in s_behaviours.ToArray())
			{
				if (!b.m_live || b.m_destroyed) continue;
				var m = Method(b.GetType(), methodName, args.Length);
				if (m != null) Call(b, m, args.Length == 0 ? null : args);
			}
		}

		public static void Step()
		{
			s_frame++;
			Input.NextFrame();
			// Delta time is always FrameTime times Time.timeScale, not the measured length of the
			// frame as in Unity; with 0.02 and a time scale of 0.5, scaled time grows by 0.01 and
			// unscaled time by 0.02 per step.
			s_dt = FrameTime * Time.timeScale;
			s_time += s_dt; s_unscaled += FrameTime;
			LoadQueuedScene();
			RunStarts();
			// FixedUpdate and the WaitForFixedUpdate resumes run exactly once per step, whereas
			// Unity runs the fixed step as often as Time.fixedDeltaTime fits into the elapsed
			// time, zero or several times a frame; Step never reads Time.fixedDeltaTime.
			Phase("FixedUpdate");
			ResumeAt(s_fixedQueue);
			RunTimers();
			RunStarts();
			Phase("Update");
			ResumeCoroutines();
			Animation.SendEvents();
			Phase("LateUpdate");
			ResumeAt(s_eofQueue);
			RunDestroys();
			s_behaviours.RemoveAll(b => b.m_destroyed);
			s_coroutines.RemoveAll(c => c.m_done);
			s_timers.RemoveAll(t => t.dead);
			s_objects.RemoveAll(g => g.m_destroyed);
		}

		// Destroys every scene object at once (no callbacks), drops coroutines, timers and queued loads, puts Time back to 0 and forgets a quit request.
		public static void Reset()
		{
			foreach (var g in s_objects)
				if (!InAsset(g)) { foreach (var c in g.m_comps) c.m_destroyed = true; g.m_destroyed = true; }
			s_objects.RemoveAll(g => g.m_destroyed);
			foreach (var c in s_coroutines) c.m_done = true;
			s_behaviours.Clear(); s_coroutines.Clear(); s_timers.Clear(); s_destroys.Clear(); s_fixedQueue.Clear(); s_eofQueue.Clear();
			s_queuedScene = null; s_queuedOp = null; s_scene = "";
			Input.Fingers.Clear(); Input.NextFrame();
			s_time = s_unscaled = s_levelLoad = 0; s_frame = 0;
			Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; s_dt = FrameTime;
			Application.quitRequested = false;
		}

		// ---- state ----
		internal static double s_time, s_unscaled, s_levelLoad;
		internal static float s_dt = 0.02f;
		internal static int s_frame;
		internal static string s_scene = "";
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Timer> s_timers = new List<Timer>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Coroutine> s_fixedQueue = new List<Coroutine>(), s_eofQueue = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly object s_logLock = new object();
		static string s_queuedScene;
		static LoadSceneMode s_queuedMode;
		static AsyncOperation s_queuedOp;
		const double Eps = 1e-5;

		internal sealed class Timer { public MonoBehaviour owner; public string name; public double due; public float repeat; public bool dead; }

		static bool InAsset(GameObject g) { for (var t = g.m_tr; t is not null; t = t.m_parent) if (t.m_go.m_asset) return true; return false; }

		// ---- reflection ----
		internal static MethodInfo Method(Type t, string name, int argc)
		{
			var key = (t, name, argc);
			if (s_methods.TryGetValue(key, out var m)) return m;
			for (var x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
				foreach (var c in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && !c.IsGenericMethodDefinition && c.GetParameters().Length == argc) { m = c; break; }
			return s_methods[key] = m;
		}
		internal static MethodInfo MessageTarget(Type t, string name, object value)
		{
			MethodInfo none = Method(t, name, 0), one = null;
			for (var x = t; one == null && x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
				foreach (var c in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (c.Name != name || c.IsGenericMethodDefinition) continue;
					var ps = c.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { one = c; break; }
				}
			return value == null ? none ?? one : one ?? none;
		}
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Report(ex); }
			return null;
		}
		static void Report(Exception ex)
		{
			Debug.LogException(ex);
			if (RethrowExceptions) ExceptionDispatchInfo.Capture(ex).Throw();
		}
		static void CallLife(MonoBehaviour b, string name)
		{
			var m = Method(b.GetType(), name, 0);
			if (m == null) return;
			if (Call(b, m, null) is IEnumerator e && name == "Start") StartCoroutine(b, e, name);
		}
		internal static void Log(LogType type, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			lock (s_logLock)
			{
				LogReceived?.Invoke(type, s);
				// Log text goes to LogReceived and to LogOutput, which is standard error unless a
				// host swaps it, rather than to a player log; plain logs are written bare and
				// others with their LogType in front, as in "Error: ...".
				LogOutput?.WriteLine(type == LogType.Log ? s : type + ": " + s);
			}
		}

		// ---- life cycle ----
		internal static void Refresh(MonoBehaviour b)
		{
			var go = b.m_go;
			if (go is null || b.m_destroyed) return;
			bool active = !go.m_destroying && !b.m_destroying && go.activeInHierarchy;
			if (active && !b.m_awoken)
			{
				b.m_awoken = true;
				s_behaviours.Add(b);
				CallLife(b, "Awake");
				if (b.m_destroyed) return;
				active = !go.m_destroying && !b.m_destroying && go.activeInHierarchy;
			}
			bool want = active && b.m_enabled;
			if (want && !b.m_live) { b.m_live = true; CallLife(b, "OnEnable"); }
			else if (!want && b.m_live) { b.m_live = false; CallLife(b, "OnDisable"); }
			if (!active) StopCoroutines(b, c => true);
		}
		internal static void Propagate(GameObject g)
		{
			if (g.m_destroyed) return;
			foreach (var c in g.m_comps.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
			foreach (var k in g.m_tr.m_children.ToArray()) if (k.m_go.m_active && ReferenceEquals(k.m_parent, g.m_tr)) Propagate(k.m_go);
		}
		static void RunStarts()
		{
			for (int i = 0; i < s_behaviours.Count; i++)
			{
				var b = s_behaviours[i];
				if (!b.m_started && b.m_live && !b.m_destroyed) { b.m_started = true; CallLife(b, "Start"); }
			}
		}
		static void Phase(string name)
		{
			for (int i = 0, n = s_behaviours.Count; i < n; i++)
			{
				var b = s_behaviours[i];
				if (!b.m_started || !b.m_live || b.m_destroyed) continue;
				var m = Method(b.GetType(), name, 0);
				if (m != null) Call(b, m, null);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) => s_destroys.Add(new KeyValuePair<Object, double>(o, s_time + Math.Max(0f, t)));
		static void RunDestroys()
		{
			for (int i = 0; i < s_destroys.Count; i++)
			{
				var kv = s_destroys[i];
				if (kv.Value > s_time + Eps) continue;
				s_destroys.RemoveAt(i--);
				DestroyNow(kv.Key);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o.m_destroyed || o.m_destroying) return;
			if (o is GameObject root)
			{
				var all = new List<GameObject>();
				root.Collect(all, true);
				foreach (var g in all) g.m_destroying = true;
				foreach (var g in all) foreach (var c in g.m_comps.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
				foreach (var g in all) foreach (var c in g.m_comps.ToArray()) if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) CallLife(mb, "OnDestroy");
				root.m_tr.SetParentRaw(null);
				foreach (var g in all) { foreach (var c in g.m_comps) c.m_destroyed = true; g.m_destroyed = true; }
			}
			else if (o is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				c.m_destroying = true;
				if (c is MonoBehaviour mb) { Refresh(mb); if (mb.m_awoken) CallLife(mb, "OnDestroy"); }
				c.m_go?.m_comps.Remove(c);
				c.m_destroyed = true;
			}
			else o.m_destroyed = true;
		}

		internal static List<Object> FindAll(Type type, bool firstOnly)
		{
			var r = new List<Object>();
			foreach (var g in s_objects)
			{
				if (g.m_destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (var c in g.m_comps) if (type.IsInstanceOfType(c)) r.Add(c);
				if (firstOnly && r.Count > 0) break;
			}
			return r;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (b.m_go is null || b.m_destroyed || b.m_go.m_destroying || !b.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = b, m_method = method, m_root = routine };
			co.m_stack.Push(routine);
			b.m_coroutines.Add(co);
			s_coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> which)
		{
			foreach (var c in b.m_coroutines.ToArray()) if (which(c)) { c.m_done = true; b.m_coroutines.Remove(c); }
		}
		static void Advance(Coroutine co)
		{
			while (!co.m_done)
			{
				if (co.m_stack.Count == 0) { Finish(co); return; }
				var e = co.m_stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Finish(co); Report(ex); return; }
				if (co.m_done) return;
				if (!more) { co.m_stack.Pop(); continue; }
				var y = e.Current;
				co.m_wait = y; co.m_waitFrame = s_frame;
				if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.m_until = s_time + w.m_Seconds;
				else if (y is WaitForEndOfFrame) s_eofQueue.Add(co);
				else if (y is WaitForFixedUpdate) s_fixedQueue.Add(co);
				return;
			}
		}
		static void Finish(Coroutine co)
		{
			co.m_done = true;
			co.m_owner.m_coroutines.Remove(co);
			foreach (var w in s_coroutines.ToArray()) if (!w.m_done && w.m_wait == co) Advance(w);
		}
		static void ResumeCoroutines()
		{
			for (int i = 0, n = s_coroutines.Count; i < n; i++)
			{
				var co = s_coroutines[i];
				if (co.m_done || co.m_waitFrame >= s_frame) continue;
				bool ready;
				switch (co.m_wait)
				{
					case WaitForSeconds _: ready = s_time + Eps >= co.m_until; break;
					case WaitForEndOfFrame _: case WaitForFixedUpdate _: ready = false; break;
					case Coroutine c: ready = c.m_done; break;
					case AsyncOperation op: ready = op.isDone; break;
					default: ready = true; break;
				}
				if (ready) Advance(co);
			}
		}
		static void ResumeAt(List<Coroutine> queue)
		{
			var now = queue.ToArray();
			queue.Clear();
			foreach (var co in now) if (!co.m_done) Advance(co);
		}

		// ---- Invoke ----
		internal static void AddTimer(MonoBehaviour b, string name, float time, float repeat) =>
			s_timers.Add(new Timer { owner = b, name = name, due = s_time + Math.Max(0f, time), repeat = repeat });
		static void RunTimers()
		{
			for (int i = 0, n = s_timers.Count; i < n; i++)
			{
				var t = s_timers[i];
				if (t.dead) continue;
				if (t.owner.m_destroyed) { t.dead = true; continue; }
				if (s_time + Eps < t.due) continue;
				if (t.repeat > 0f) t.due += t.repeat; else t.dead = true;
				var m = Method(t.owner.GetType(), t.name, 0);
				if (m == null) { t.dead = true; Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called."); }
				else Call(t.owner, m, null);
			}
		}

		// ---- scenes ----
		internal static bool QueueScene(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (name == null || !Scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return false;
			}
			s_queuedScene = name; s_queuedMode = mode; s_queuedOp = op;
			return true;
		}
		static void LoadQueuedScene()
		{
			if (s_queuedScene == null) return;
			var op = s_queuedOp;
			if (op != null && !op.allowSceneActivation) { op.progress = 0.9f; return; }
			string name = s_queuedScene;
			s_queuedScene = null; s_queuedOp = null;
			if (s_queuedMode == LoadSceneMode.Single)
				foreach (var g in s_objects.ToArray())
					if (!g.m_destroyed && g.m_tr.m_parent is null && !g.m_asset && !g.m_keep) DestroyNow(g);
			s_scene = name; s_levelLoad = s_time;
			try { Scenes[name]?.Invoke(); } catch (Exception ex) { Report(ex); }
			if (op != null) { op.progress = 1f; op.isDone = true; }
		}
	}
}
