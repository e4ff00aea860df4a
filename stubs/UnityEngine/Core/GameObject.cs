// Stand-in for Unity's GameObject and SendMessageOptions (UnityEngine): active state, tag, layer, components, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_comps = new List<Component>();
		internal readonly Transform m_tr;
		internal bool m_active = true, m_asset, m_keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { Engine.s_objects.Add(this); }
		public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
		internal GameObject(string name, bool asset)
		{
			m_name = name ?? ""; m_asset = asset;
			m_tr = new Transform();
			Attach(m_tr);
		}
		internal void Attach(Component c) { c.m_go = this; m_comps.Add(c); }

		public Transform transform => m_tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined in the
		/// tag manager is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string tag) => this.tag == tag;
		public bool activeSelf => m_active;
		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_tr; t is not null; t = t.m_parent) { var g = t.m_go; if (!g.m_active || g.m_asset) return false; }
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_active == value || m_destroyed) return;
			bool was = activeInHierarchy;
			m_active = value;
			if (was != activeInHierarchy) Engine.Propagate(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_tr;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (rt != null && !rt.IsAbstract && GetComponent(rt) is null) AddComponent(rt);
			var c = (Component)New(type);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Refresh(mb);
			return c;
		}

		public Component GetComponent(Type type) { foreach (var c in m_comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() { foreach (var c in m_comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(string type)
		{
			foreach (var c in m_comps) { var t = c.GetType(); if (t.Name == type || t.FullName == type) return c; }
			return null;
		}
		public Component[] GetComponents(Type type) => m_comps.FindAll(type.IsInstanceOfType).ToArray();
		public T[] GetComponents<T>() { var r = new List<T>(); foreach (var c in m_comps) if (c is T t) r.Add(t); return r.ToArray(); }

		internal List<GameObject> Tree(bool includeInactive)
		{
			var list = new List<GameObject>();
			if (includeInactive || activeInHierarchy) Collect(list, includeInactive);
			return list;
		}
		internal void Collect(List<GameObject> list, bool includeInactive)
		{
			list.Add(this);
			foreach (var c in m_tr.m_children) if (includeInactive || c.m_go.m_active) c.m_go.Collect(list, includeInactive);
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (var g in Tree(includeInactive)) foreach (var c in g.m_comps) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			foreach (var g in Tree(includeInactive)) foreach (var c in g.m_comps) if (c is T t) r.Add(t);
			return r.ToArray();
		}
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (var g in Tree(includeInactive)) foreach (var c in g.m_comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var r = new List<Component>();
			foreach (var g in Tree(includeInactive)) r.AddRange(g.m_comps.FindAll(type.IsInstanceOfType));
			return r.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = m_tr; t is not null; t = t.m_parent) if (t.m_go.activeInHierarchy) foreach (var c in t.m_go.m_comps) if (c is T r) return r;
			return default(T);
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			for (var t = m_tr; t is not null; t = t.m_parent) if (includeInactive || t.m_go.activeInHierarchy) foreach (var c in t.m_go.m_comps) if (c is T x) r.Add(x);
			return r.ToArray();
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Deliver(new List<GameObject> { this }, methodName, value, options);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => Deliver(Tree(false), methodName, parameter, options);
		public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var list = new List<GameObject>();
			for (var t = m_tr; t is not null; t = t.m_parent) list.Add(t.m_go);
			Deliver(list, methodName, value, options);
		}
		void Deliver(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (var g in targets)
			{
				if (g.m_destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g.m_comps.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.m_destroyed) continue;
					var m = Engine.MessageTarget(c.GetType(), methodName, value);
					if (m == null) continue;
					any = true;
					Engine.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool abs = name[0] == '/';
			var parts = name.Trim('/').Split('/');
			foreach (var g in Engine.s_objects)
			{
				if (g.m_destroyed || g.m_name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				var t = g.m_tr; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.m_parent; ok = t is not null && t.m_go.m_name == parts[i]; }
				if (ok && (!abs || t.m_parent is null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			var all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that is not defined just gives an empty array here, while Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.s_objects.FindAll(g => !g.m_destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
