// Stand-in for NGUI's UICamera: the current UI camera and event delivery; a host taps an object with UICamera.Click(go).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
		public int clickCount;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static UICamera current;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static GameObject hoveredObject;

	static Camera mCurrentCamera;

	/// <summary>
	/// Unlike NGUI, where currentCamera is a plain field that is null outside event handling, this
	/// stub falls back to the camera of the first live UICamera.
	/// </summary>
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera == null)
			{
				UICamera uc = First();
				if (uc != null) mCurrentCamera = uc.cachedCamera;
			}
			return mCurrentCamera;
		}
		set { mCurrentCamera = value; }
	}

	static UICamera First()
	{
		list.RemoveAll(c => c == null);
		return list.Count > 0 ? list[0] : FindObjectOfType<UICamera>();
	}

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	void Awake() { if (!list.Contains(this)) list.Add(this); }
	void OnDestroy() { list.Remove(this); }

	public static bool ScaledAway(Transform t)
	{
		for (; t != null; t = t.parent) if (t.localScale.x == 0f || t.localScale.y == 0f) return true;
		return false;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// The host's tap: what NGUI sends when a finger goes down and up on `go` (OnPress(true), OnPress(false), OnClick).
	// UIButton/UIPlayTween and the game's own button classes run their click handlers from the OnClick message.
	// Returns false (and sends nothing) when `go` is missing, not active in the hierarchy, or scaled to nothing (it or a parent
	// has a zero scale, as the game hides a part by scale: NGUI's ray hits no collider there).
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy || ScaledAway(go.transform)) return false;
		UICamera before = current;
		MouseOrTouch touchBefore = currentTouch;
		int idBefore = currentTouchID;
		current = First();
		if (current != null && current.cachedCamera != null) mCurrentCamera = current.cachedCamera;
		currentTouch = new MouseOrTouch { current = go, pressed = go, clickCount = 1 };
		currentTouchID = -1;
		hoveredObject = go;
		try
		{
			Notify(go, "OnPress", true);
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
		}
		finally
		{
			current = before;
			currentTouch = touchBefore;
			currentTouchID = idBefore;
		}
		return true;
	}
}
