// Engine stand-in (UnityEngine): colliders as boxes and spheres, raycasts against them, trigger overlap
// callbacks (OnTriggerEnter / OnTriggerStay / OnTriggerExit), and audio that only keeps its state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector3 center { get; set; }

		internal bool Live { get { return enabled && !destroyed && gameObject.registered && gameObject.activeInHierarchy; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal virtual Vector3 HalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, LocalSize) * 0.5f;
				Quaternion q = transform.rotation;
				Vector3 ax = q * new Vector3(s.x, 0, 0), ay = q * new Vector3(0, s.y, 0), az = q * new Vector3(0, 0, s.z);
				return new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
					Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
					Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			}
		}
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		// The first point of the segment a + t (b - a), t in [0, 1], inside this collider; -1 when it misses.
		internal virtual float Intersect(Vector3 a, Vector3 b)
		{
			// The box tested is the axis-aligned one around the turned collider, so a segment can
			// hit the empty corners of a rotated box, which Unity's exact test would miss.
			Vector3 c = WorldCenter, e = HalfExtents, d = b - a;
			float tmin = 0f, tmax = 1f;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? a.x : i == 1 ? a.y : a.z, dir = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = (i == 0 ? c.x : i == 1 ? c.y : c.z) - (i == 0 ? e.x : i == 1 ? e.y : e.z);
				float hi = (i == 0 ? c.x : i == 1 ? c.y : c.z) + (i == 0 ? e.x : i == 1 ? e.y : e.z);
				if (Mathf.Abs(dir) < 1E-09f) { if (o < lo || o > hi) return -1f; continue; }
				float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return -1f;
			}
			return tmin;
		}

		internal virtual bool Overlaps(Collider other)
		{
			if (other is SphereCollider sphere && !(this is SphereCollider)) return sphere.Overlaps(this);
			// Two boxes compare axis-aligned bounds, so rotated boxes can report overlap while
			// apart, unlike Unity's exact test.
			Vector3 a = WorldCenter, b = other.WorldCenter, ea = HalfExtents, eb = other.HalfExtents;
			return Mathf.Abs(a.x - b.x) <= ea.x + eb.x && Mathf.Abs(a.y - b.y) <= ea.y + eb.y && Mathf.Abs(a.z - b.z) <= ea.z + eb.z;
		}

		// The point of this (turned, scaled) box nearest to p.
		internal Vector3 Nearest(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - WorldCenter);
			Vector3 h = Vector3.Scale(transform.lossyScale, LocalSize) * 0.5f;
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			Vector3 clamped = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
			return WorldCenter + transform.rotation * clamped;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
		internal override Vector3 HalfExtents { get { float r = WorldRadius; return new Vector3(r, r, r); } }
		internal override bool Overlaps(Collider other)
		{
			Vector3 c = WorldCenter;
			if (other is SphereCollider s) return (c - s.WorldCenter).magnitude <= WorldRadius + s.WorldRadius;
			return (other.Nearest(c) - c).magnitude <= WorldRadius;
		}
		internal override float Intersect(Vector3 a, Vector3 b)
		{
			Vector3 d = b - a, m = a - WorldCenter;
			float r = WorldRadius, c = Vector3.Dot(m, m) - r * r;
			if (c <= 0f) return 0f;
			float dd = Vector3.Dot(d, d), bb = Vector3.Dot(m, d);
			if (dd < 1E-12f) return -1f;
			float disc = bb * bb - dd * c;
			if (disc < 0f) return -1f;
			float t = (-bb - Mathf.Sqrt(disc)) / dd;
			return t >= 0f && t <= 1f ? t : -1f;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { touching.Clear(); }

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled) yield return col;
		}

		// The colliders there are now, for one emitter's particles in a frame.
		internal static Collider[] Snapshot() { return Colliders().ToArray(); }

		static Collider Nearest(IEnumerable<Collider> colliders, Vector3 a, Vector3 b, int layerMask, bool triggers, out float best)
		{
			Collider found = null;
			best = 2f;
			foreach (Collider c in colliders)
			{
				if (!c.Live || (!triggers && c.isTrigger) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Intersect(a, b);
				if (t >= 0f && t < best) { best = t; found = c; }
			}
			return found;
		}

		internal static Collider FirstAlong(Collider[] colliders, Vector3 a, Vector3 b, int layerMask)
		{
			return Nearest(colliders, a, b, layerMask, false, out float t);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Vector3 end = origin + direction.normalized * maxDistance;
			// All layers are searched, and a collider containing the origin is hit at distance 0;
			// Unity's default mask leaves out the Ignore Raycast layer, and its raycasts skip
			// colliders containing the origin.
			Collider c = Nearest(Colliders(), origin, end, ~0, true, out float t);
			hitInfo = new RaycastHit();
			if (c == null) return false;
			hitInfo.collider = c;
			hitInfo.distance = t * maxDistance;
			hitInfo.point = origin + direction.normalized * hitInfo.distance;
			return true;
		}

		internal static void Triggers()
		{
			Collider[] all = Colliders().ToArray();
			if (!all.Any(c => c.isTrigger) && touching.Count == 0) return;
			var now = new HashSet<(Collider, Collider)>();
			// No Rigidbody is needed here; Unity sends trigger events only when at least one of
			// the two objects has one.
			foreach (Collider trigger in all.Where(c => c.isTrigger))
				foreach (Collider other in all)
					if (other.gameObject != trigger.gameObject && trigger.Overlaps(other)) now.Add((trigger, other));
			foreach (var pair in now)
			{
				string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(pair.Item1, message, pair.Item2);
				Send(pair.Item2, message, pair.Item1);
			}
			foreach (var pair in touching)
				if (!now.Contains(pair)) { Send(pair.Item1, "OnTriggerExit", pair.Item2); Send(pair.Item2, "OnTriggerExit", pair.Item1); }
			touching = now;
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (to.Live && other.Live) to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		public bool isPlaying { get; private set; }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public void Play() { Set(true); }
		public void Stop() { Set(false); }
		void Set(bool playing)
		{
			if (isPlaying != playing && gameObject.registered) Engine.Write("audio", gameObject.name + (playing ? " plays" : " stops"));
			isPlaying = playing;
		}
	}
}
