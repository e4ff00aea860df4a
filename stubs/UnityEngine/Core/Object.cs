// Stand-in for Unity's Object (UnityEngine): names, ids, "destroyed reads as null", Destroy, Instantiate (a real copy) and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int s_lastId;
		readonly int m_id = Interlocked.Increment(ref s_lastId);
		internal string m_name = "";
		internal bool m_destroyed, m_destroying;

		public string name
		{
			get { var c = this as Component; return c?.m_go is null ? m_name : c.m_go.m_name; }
			set { var c = this as Component; if (c?.m_go is null) m_name = value; else c.m_go.m_name = value; }
		}
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => m_id;
		public override int GetHashCode() => m_id;
		public override bool Equals(object other) => (other == null || other is Object) && Same(this, other as Object);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool Same(Object a, Object b)
		{
			if (a is null) return b is null || b.m_destroyed;
			if (b is null) return a.m_destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) => Same(a, b);
		public static bool operator !=(Object a, Object b) => !Same(a, b);
		public static implicit operator bool(Object o) => !Same(o, null);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
		/// <summary>
		/// The allowDestroyingAssets argument is ignored, so any object is destroyed; Unity refuses
		/// to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (obj) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.m_go;
			if (go is null) return;
			if (go.m_tr.m_parent is not null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.m_keep = true;
		}

		public static Object FindObjectOfType(Type type) { var all = Engine.FindAll(type, true); return all.Count > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) => Engine.FindAll(type, false).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray();

		public static Object Instantiate(Object original) => Clone(original, null, true, false, default, default);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, false, default, default);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, true, false, default, default);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, false, default, default);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, true, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, true, position, rotation);

		// ---- copying: the object, its children, components and their serialized fields; references into the copied tree point to the copies ----
		static Object Clone(Object original, Transform parent, bool worldStays, bool posed, Vector3 pos, Quaternion rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			var srcGo = original as GameObject ?? (original as Component)?.m_go;
			if (srcGo is null)
			{
				var copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.m_name = original.m_name + "(Clone)";
				if (copy is ScriptableObject)
					foreach (var life in new[] { "Awake", "OnEnable" }) { var m = Engine.Method(copy.GetType(), life, 0); if (m != null) Engine.Call(copy, m, null); }
				return copy;
			}
			var root = CloneTree(srcGo, map);
			foreach (var kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map, 0);
			root.m_name = srcGo.m_name + "(Clone)";
			Transform rt = root.m_tr, st = srcGo.m_tr;
			if (posed) { rt.SetParentRaw(parent); rt.position = pos; rt.rotation = rot; }
			else if (parent is not null && !worldStays) rt.SetParentRaw(parent);
			else
			{
				Vector3 p = st.position, s = st.lossyScale; Quaternion r = st.rotation;
				rt.SetParentRaw(parent); rt.position = p; rt.rotation = r;
				rt.m_ls = Transform.Div(s, parent is null ? Vector3.one : parent.lossyScale);
			}
			Engine.Propagate(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.m_name) { m_active = src.m_active, tag = src.tag, layer = src.layer, hideFlags = src.hideFlags };
			map[src] = g; map[src.m_tr] = g.m_tr;
			g.m_tr.m_lp = src.m_tr.m_lp; g.m_tr.m_lr = src.m_tr.m_lr; g.m_tr.m_ls = src.m_tr.m_ls;
			foreach (var sc in src.m_comps)
			{
				if (sc is Transform || sc.m_destroyed) continue;
				var c = (Component)New(sc.GetType());
				c.hideFlags = sc.hideFlags;
				if (sc is Behaviour sb) ((Behaviour)c).m_enabled = sb.m_enabled;
				g.Attach(c); map[sc] = c;
			}
			foreach (var child in src.m_tr.m_children)
				if (!child.m_destroyed) CloneTree(child.m_go, map).m_tr.SetParentRaw(g.m_tr);
			return g;
		}

		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (Exception) { return FormatterServices.GetUninitializedObject(t); }
		}

		static readonly Assembly s_unity = typeof(Object).Assembly;
		static bool IsUser(Type t) => t.Assembly != s_unity && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
		static Type Elem(Type t) => t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null)
			: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		// strict: Unity's own rules for game scripts; otherwise (stand-in types of this assembly) every field counts, as native state would.
		static bool Copyable(Type t, bool strict)
		{
			if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (t.IsValueType) return !strict || t.Assembly == s_unity || (t.IsSerializable && IsUser(t));
			var e = Elem(t);
			if (e != null) return Elem(e) == null && Copyable(e, strict);
			return t.IsSerializable && !t.IsAbstract && IsUser(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (var t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool strict = t.Assembly != s_unity;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (strict && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (Copyable(f.FieldType, strict)) f.SetValue(dst, CopyValue(f.FieldType, f.GetValue(src), map, strict, depth));
				}
			}
		}

		static object CopyValue(Type t, object v, Dictionary<Object, Object> map, bool strict, int depth)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (typeof(Object).IsAssignableFrom(t) || t.IsValueType) return v;
			if (t == typeof(string)) return v ?? (strict ? "" : null);
			var e = Elem(t);
			if (e != null)
			{
				if (v == null) return strict ? (t.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(t)) : null;
				var src = (IList)v;
				if (t.IsArray)
				{
					var a = Array.CreateInstance(e, src.Count);
					for (int i = 0; i < src.Count; i++) a.SetValue(CopyValue(e, src[i], map, strict, depth), i);
					return a;
				}
				var l = (IList)Activator.CreateInstance(t);
				foreach (var x in src) l.Add(CopyValue(e, x, map, strict, depth));
				return l;
			}
			if ((v == null && !strict) || depth >= 7) return null;
			var n = New(v?.GetType() ?? t);
			if (v != null) CopyFields(v, n, map, depth + 1);
			return n;
		}
	}
}
