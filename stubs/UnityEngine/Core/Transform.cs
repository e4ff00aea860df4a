// Stand-in for Unity's Transform and Space (UnityEngine): parent/children hierarchy with real local-to-world vector and quaternion maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_lp, m_ls = Vector3.one;
		internal Quaternion m_lr = Quaternion.identity;

		internal Transform() { }

		internal static float Div(float a, float b) => b == 0f ? 0f : a / b;
		internal static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Vector3 localPosition { get => m_lp; set => m_lp = value; }
		public Quaternion localRotation { get => m_lr; set => m_lr = value; }
		public Vector3 localScale { get => m_ls; set => m_ls = value; }
		public Vector3 localEulerAngles { get => m_lr.eulerAngles; set => m_lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => m_parent is null ? m_lp : m_parent.TransformPoint(m_lp);
			set => m_lp = m_parent is null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_parent is null ? m_lr : m_parent.rotation * m_lr;
			set => m_lr = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_parent is null ? m_ls : Vector3.Scale(m_parent.lossyScale, m_ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = m_lp + m_lr * Vector3.Scale(m_ls, p);
			return m_parent is null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent is not null) p = m_parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_lr) * (p - m_lp), m_ls);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_lr = m_lr * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) m_lr = m_lr * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.m_parent is not null) t = t.m_parent; return t; } }
		public int childCount => m_children.Count;
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list; Unity throws a
		/// UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) => m_children[index];
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_parent)) return;
			for (var x = p; x is not null; x = x.m_parent)
				if (ReferenceEquals(x, this)) { Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child."); return; }
			Vector3 pos = position, s = lossyScale; Quaternion r = rotation;
			bool was = m_go.activeInHierarchy;
			SetParentRaw(p);
			if (worldPositionStays) { position = pos; rotation = r; m_ls = Div(s, p is null ? Vector3.one : p.lossyScale); }
			if (was != m_go.activeInHierarchy) Engine.Propagate(m_go);
		}
		internal void SetParentRaw(Transform p)
		{
			m_parent?.m_children.Remove(this);
			m_parent = p;
			p?.m_children.Add(this);
		}
		public void DetachChildren() { foreach (var c in m_children.ToArray()) c.SetParent(null, true); }
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				var hit = t.m_children.Find(c => c.m_go.m_name == part);
				if (hit is null) return null;
				t = hit;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public bool IsChildOf(Transform parent) { for (var t = this; t is not null; t = t.m_parent) if (ReferenceEquals(t, parent)) return true; return false; }
		/// <summary>
		/// A root transform answers 0 here; Unity gives its index among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => m_parent is null ? 0 : m_parent.m_children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			// Roots are left untouched here; Unity reorders a root among the scene's root objects.
			if (m_parent is null) return;
			var list = m_parent.m_children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public IEnumerator GetEnumerator() { for (int i = 0; i < m_children.Count; i++) yield return m_children[i]; }
	}
}
