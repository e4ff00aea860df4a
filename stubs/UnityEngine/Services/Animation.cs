// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip, AnimationEvent and WrapMode (UnityEngine): which clip plays and its settings, and the clip's events sent as its time passes them; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public List<AnimationEvent> events { get; } = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class TrackedReference { }

	// A state plays from the time Play/CrossFade started it; a non-looping state ends once its clip length (at its speed) has passed.
	public class AnimationState : TrackedReference
	{
		internal bool playing;
		internal float startTime, sent;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length => clip != null ? clip.length : 0f;
		public float time { get { return playing ? (Time.time - startTime) * speed : 0f; } set { startTime = Time.time - (speed != 0f ? value / speed : 0f); } }
		// The clip's events whose time has passed since the last call (each loop again), as Unity sends them to the object's scripts.
		internal List<string> DueEvents()
		{
			List<string> due = new List<string>();
			float len = length, t = time;
			bool loop = wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
			if (!loop && len > 0f && t > len) t = len;
			foreach (AnimationEvent e in clip.events)
				for (float at = e.time; at <= t; at += len)
				{
					if (at > sent) due.Add(e.functionName);
					if (!loop || len <= 0f) break;
				}
			sent = t;
			return due;
		}

		public bool isPlaying
		{
			get
			{
				if (!playing) return false;
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || speed == 0f) return true;
				return (Time.time - startTime) * System.Math.Abs(speed) < length;
			}
		}
	}

	// Clips that a missing prefab would have held come up on first use by name (blank clips of length 0).
	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		List<AnimationClip> clips = new List<AnimationClip>(); // the clips it holds, which a copy (Instantiate) keeps as Unity's serialized clip list
		AnimationClip defaultClip;

		public AnimationClip clip
		{
			get { if (defaultClip == null) defaultClip = new AnimationClip { name = gameObject != null ? gameObject.name : "" }; return defaultClip; }
			set { defaultClip = value; }
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = Find(name);
				if (s == null) { AddClip(new AnimationClip { name = name }, name); s = Find(name); }
				return s;
			}
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in states) if (s.name == name) return s;
			AnimationClip c = clips.Find(_c => _c.name == name);
			if (c != null) states.Add(new AnimationState { name = name, clip = c });
			return c != null ? states[states.Count - 1] : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = Find(newName);
			if (s == null) { s = new AnimationState { name = newName }; states.Add(s); }
			s.clip = clip;
			if (!clips.Contains(clip)) clips.Add(clip);
		}

		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
		public int GetClipCount() => clips.Count;

		public bool isPlaying { get { foreach (AnimationState s in states) if (s.isPlaying) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.isPlaying; }

		public bool Play() { AnimationClip c = clip; if (Find(c.name) == null) AddClip(c, c.name); return Play(c.name); }
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			foreach (AnimationState s in states) s.playing = false;
			target.playing = true;
			target.startTime = Time.time;
			target.sent = -1f;
			if (!s_playing.Contains(this)) s_playing.Add(this);
			return true;
		}

		// Called by the engine each frame after Update: playing clips send their due events to this object.
		static readonly List<Animation> s_playing = new List<Animation>();
		internal static void SendEvents()
		{
			foreach (Animation a in s_playing.ToArray())
			{
				if (a.m_destroyed) { s_playing.Remove(a); continue; }
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.states.ToArray())
					if (s.playing && s.clip != null && s.clip.events.Count > 0)
						foreach (string f in s.DueEvents()) a.gameObject.SendMessage(f, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states) s.playing = false; }
		public void Rewind() { foreach (AnimationState s in states) s.startTime = Time.time; }
	}
}
