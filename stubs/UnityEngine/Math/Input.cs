// Stand-in for Unity's Screen, Input, Touch, KeyCode and RuntimePlatform (UnityEngine): a fixed 1280x720 screen; the only input is
// the touches a host queues in Input.Fingers, one frame's touches each, which Engine.Step hands out frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static readonly Queue<Touch[]> Fingers = new Queue<Touch[]>();
		static Touch[] s_touches = new Touch[0];
		internal static void NextFrame() { s_touches = Fingers.Count > 0 ? Fingers.Dequeue() : new Touch[0]; }
		public static int touchCount => s_touches.Length;
		public static Touch[] touches => s_touches;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetMouseButton(int button) => false;
		public static bool GetKeyDown(KeyCode key) => false;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Unity also has Stationary and Canceled, and in Unity Ended is 3, not 2.
	/// </summary>
	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { None = 0, Escape = 27 }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
}
