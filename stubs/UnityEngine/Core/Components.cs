// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): lookups that forward to the GameObject, enabled, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject => m_go;
		public Transform transform => m_go?.m_tr;
		public string tag { get => m_go.tag; set => m_go.tag = value; }
		public bool CompareTag(string tag) => m_go.tag == tag;

		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public T GetComponent<T>() => m_go.GetComponent<T>();
		public Component GetComponent(string type) => m_go.GetComponent(type);
		public Component[] GetComponents(Type type) => m_go.GetComponents(type);
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => m_go.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => m_go.GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive) => m_go.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_go.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_go.GetComponentsInParent<T>(includeInactive);

		public void SendMessage(string methodName) => m_go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => m_go.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => m_go.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => m_go.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => m_go.BroadcastMessage(methodName, parameter, options);
		public void SendMessageUpwards(string methodName) => m_go.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => m_go.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => m_go.SendMessageUpwards(methodName, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => m_go.SendMessageUpwards(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set { if (m_enabled == value) return; m_enabled = value; if (this is MonoBehaviour mb) Engine.Refresh(mb); }
		}
		public bool isActiveAndEnabled => m_enabled && m_go is not null && m_go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_live, m_started;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.MessageTarget(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var e = Engine.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			return e == null ? null : Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.m_root == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.m_method == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time, 0f);
		/// <summary>
		/// A repeat rate of zero or less makes a one-shot timer here, while Unity throws an
		/// exception unless the repeat rate is above 0.00001.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddTimer(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.s_timers.ForEach(t => { if (t.owner == this) t.dead = true; });
		public void CancelInvoke(string methodName) => Engine.s_timers.ForEach(t => { if (t.owner == this && t.name == methodName) t.dead = true; });
		public bool IsInvoking() => Engine.s_timers.Exists(t => !t.dead && t.owner == this);
		public bool IsInvoking(string methodName) => Engine.s_timers.Exists(t => !t.dead && t.owner == this && t.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
