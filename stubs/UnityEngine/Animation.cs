// Engine stand-in (UnityEngine): legacy Animation. Nothing is animated; each clip keeps its time, speed, wrap
// mode and playing state on game time, and animation events (a function name at a time in a clip) are sent as
// messages to the clip's object when playback passes them. A clip the scene did not declare lasts one second.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
		public float time { get; }
		public string functionName { get; }
	}

	public sealed class AnimationState
	{
		internal bool justStarted;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationState(string name, float length) { this.name = name; this.length = length; }
		public string name { get; }
		public float length { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
		public void AddEvent(float time, string functionName) { events.Add(new AnimationEvent(time, functionName)); }
		internal AnimationState Copy()
		{
			var s = new AnimationState(name, length) { time = time, speed = speed, layer = layer, enabled = enabled, wrapMode = wrapMode };
			s.events.AddRange(events);
			return s;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		bool autoPlayed;
		/// <summary>Scene data: play the default (first) clip when the object first runs.</summary>
		public bool playAutomatically { get; set; }

		/// <summary>Scene data: a clip with its length in seconds; the first one added is the default clip.</summary>
		public AnimationState AddClip(string name, float length)
		{
			AnimationState s = states.FirstOrDefault(x => x.name == name);
			if (s == null) states.Add(s = new AnimationState(name, length));
			s.length = length;
			return s;
		}

		/// <summary>
		/// An unknown name adds a one-second clip and returns it, where Unity's indexer gives null.
		/// </summary>
		public AnimationState this[string name] { get { return states.FirstOrDefault(x => x.name == name) ?? AddClip(name, 1f); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = states.FirstOrDefault(x => x.name == name); return s != null && s.enabled; }

		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>
		/// Play always returns true, adding any missing clip first; Unity returns false for a clip
		/// the component does not have.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			foreach (AnimationState other in states)
				if (other != s && other.enabled && (mode == PlayMode.StopAll || other.layer == s.layer)) Stop(other);
			if (!s.enabled) s.justStarted = true;
			s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { AnimationState s = states.FirstOrDefault(x => x.name == name); if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		/// <summary>
		/// Sample does nothing in this stub; in Unity it applies the animation's current state to
		/// the object.
		/// </summary>
		public void Sample() { }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

		internal override void OnCloned(Component original)
		{
			states = ((Animation)original).states.Select(s => s.Copy()).ToList();
			autoPlayed = false;
		}

		internal void Advance(float dt)
		{
			if (playAutomatically && !autoPlayed && states.Count > 0) { autoPlayed = true; Play(); }
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float from = s.time;
				bool first = s.justStarted;
				s.justStarted = false;
				float to = from + dt * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? (wrapMode == WrapMode.Default ? WrapMode.Once : wrapMode) : s.wrapMode;
				bool ended = false;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
				{
					if (s.length > 0 && (to > s.length || to < 0))
					{
						Fire(s, from, s.speed >= 0 ? s.length : 0f, first);
						if (mode == WrapMode.PingPong) { s.speed = -s.speed; to = Mathf.Clamp(to, 0f, s.length); }
						else { to = s.speed >= 0 ? to - s.length : to + s.length; from = s.speed >= 0 ? 0f : s.length; first = true; }
					}
				}
				else if (to >= s.length && s.speed >= 0) { to = s.length; ended = mode != WrapMode.ClampForever; }
				else if (to <= 0 && s.speed < 0) { to = 0; ended = mode != WrapMode.ClampForever; }
				s.time = to;
				Fire(s, from, to, first);
				if (ended && s.enabled && s.time == to) Stop(s);
			}
		}

		void Fire(AnimationState s, float from, float to, bool inclusiveStart)
		{
			bool forward = to >= from;
			foreach (AnimationEvent e in s.events.ToArray())
			{
				bool passed = forward
					? (e.time > from || (inclusiveStart && e.time == from)) && e.time <= to
					: (e.time < from || (inclusiveStart && e.time == from)) && e.time >= to;
				if (!passed) continue;
				if (!gameObject.activeInHierarchy || destroyed) return;
				gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
			}
		}
	}
}
