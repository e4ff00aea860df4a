// Stand-in for DOTween (DG.Tweening): DOPath tweens on a Transform, stepped each frame by a hidden driver, with eases and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
	/// <summary>
	/// This stub has only three eases, while DOTween's Ease enum offers many more, such as InQuad
	/// or OutBounce.
	/// </summary>
	public enum Ease { Linear, OutSine, OutQuad }
	public enum PathType { Linear, CatmullRom }
	/// <summary>
	/// Only Full3D exists here, while DOTween's PathMode also has Ignore, TopDown2D and
	/// Sidescroller2D; the mode handed to DOPath is stored in PathOptions but never read by this
	/// stub.
	/// </summary>
	public enum PathMode { Full3D }
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onUpdate, onComplete;
		bool started;

		protected abstract bool TargetAlive { get; }
		protected abstract void Begin();
		protected abstract void Apply(float t);

		// One frame of the tween; false once it has completed or its target is gone.
		internal bool Step(float dt)
		{
			if (!TargetAlive) return false;
			if (!started) { started = true; Begin(); }
			elapsed += dt;
			float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
			Apply(Evaluate(ease, t));
			onUpdate?.Invoke();
			if (t < 1f) return true;
			onComplete?.Invoke();
			return false;
		}

		static float Evaluate(Ease e, float t)
		{
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				default: return t * (2f - t);
			}
		}
	}

	// Moves the transform from where it stands when the tween starts through the waypoints at constant speed.
	sealed class PathTween : Tween
	{
		readonly Transform target;
		readonly Vector3[] waypoints;
		readonly PathOptions options;
		readonly List<Vector3> line = new List<Vector3>();
		readonly List<float> dist = new List<float>();

		internal PathTween(Transform target, Vector3[] path, float duration, PathOptions options)
		{
			this.target = target; waypoints = (Vector3[])path.Clone(); this.duration = duration; this.options = options;
		}

		protected override bool TargetAlive => target != null;

		protected override void Begin()
		{
			var pts = new List<Vector3> { target.position };
			pts.AddRange(waypoints);
			bool curve = options.type == PathType.CatmullRom;
			int seg = curve ? Math.Max(1, options.resolution) : 1;
			line.Add(pts[0]);
			for (int i = 0; i + 1 < pts.Count; i++)
				for (int s = 1; s <= seg; s++)
					line.Add(curve ? CatmullRom(pts[Math.Max(i - 1, 0)], pts[i], pts[i + 1], pts[Math.Min(i + 2, pts.Count - 1)], s / (float)seg) : pts[i + 1]);
			dist.Add(0f);
			for (int i = 1; i < line.Count; i++) dist.Add(dist[i - 1] + Vector3.Distance(line[i - 1], line[i]));
		}

		protected override void Apply(float t)
		{
			if (line.Count == 1) { target.position = line[0]; return; }
			float d = t * dist[dist.Count - 1];
			int i = 1;
			while (i < line.Count - 1 && dist[i] < d) i++;
			float len = dist[i] - dist[i - 1];
			target.position = Vector3.Lerp(line[i - 1], line[i], len > 0f ? (d - dist[i - 1]) / len : 1f);
		}

		static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
		{
			float t2 = t * t, t3 = t2 * t;
			return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			var tween = new PathTween(target, path, duration, new PathOptions { type = pathType, mode = pathMode, resolution = resolution });
			DOTweenComponent.Add(tween);
			return tween;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct PathOptions
	{
		public PathType type;
		public PathMode mode;
		public int resolution;
	}
}

namespace DG.Tweening.Core
{
	// The hidden object whose Update steps every running tween by Time.deltaTime.
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			if (instance == null)
			{
				tweens.Clear();
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(tween);
		}

		void Update()
		{
			float dt = Time.deltaTime;
			foreach (var t in tweens.ToArray())
				if (!t.Step(dt)) tweens.Remove(t);
		}
	}
}
