// Stand-in for NGUI's controls (UIButton, UIGrid, UIScrollView, UIProgressBar, UIInput, UIToggle, UILocalize) and NGUITools: plain state and hierarchy work.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled || !enabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		return list;
	}

	public void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		foreach (Transform c in GetChildList())
		{
			Vector3 p = c.localPosition;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0f) p.x = (float)System.Math.Round(p.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) p.y = (float)System.Math.Round(p.y / cellHeight) * cellHeight;
			}
			else if (arrangement == Arrangement.Horizontal) { p.x = cellWidth * x; p.y = -cellHeight * y; }
			else { p.x = cellWidth * y; p.y = -cellHeight * x; }
			c.localPosition = p;
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	[SerializeField] protected float mValue = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	/// <summary>
	/// Only zeroes the attached scroll bars; NGUI's ResetPosition also moves the scrolled content
	/// back to its start.
	/// </summary>
	public void ResetPosition()
	{
		if (horizontalScrollBar != null) horizontalScrollBar.value = 0f;
		if (verticalScrollBar != null) verticalScrollBar.value = 0f;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] protected string mValue = "";

	public string value
	{
		get { return mValue; }
		// Only stores the text and copies it to the label; NGUI's UIInput also validates the text
		// and runs its onChange list.
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	[SerializeField] bool mIsActive = true;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public bool value
	{
		get { return mIsActive; }
		set
		{
			// There are no toggle groups here; in NGUI, switching on a grouped toggle switches off
			// the others in its group.
			if (mIsActive == value) return;
			mIsActive = value;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

// No Localization table ships with the game, so a key is shown as itself (as NGUI does for a missing key).
public class UILocalize : MonoBehaviour
{
	[SerializeField] string mKey;

	public string key
	{
		get { return mKey; }
		set { mKey = value; OnLocalize(); }
	}

	void Start() { OnLocalize(); }

	void OnLocalize()
	{
		if (string.IsNullOrEmpty(mKey)) return;
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null) lbl.text = mKey;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
