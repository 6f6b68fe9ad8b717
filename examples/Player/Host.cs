using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

// Unity's part: loads a scene, feeds input (touches that also drive the mouse, keys, the MOGA pad, uGUI clicks)
// and steps frames. Input is held over a span of unscaled time; a tap is a short touch on a named object.
public class Host
{
	/// <summary>
	/// One input held from start to end in unscaled time. The finger id comes from a counter shared
	/// by every Hold in the process, so a new touch never takes the id of one still down.
	/// </summary>
	class Hold
	{
		public string kind, name;
		public Vector2 from, to;
		public float start, end;
		public bool begun;
		static int fingers;
		public readonly int finger = fingers++;
	}

	readonly List<Hold> holds = new List<Hold>();
	readonly Stopwatch wall = Stopwatch.StartNew();
	public float FrameTime = 1f / 30f;
	public bool Realtime;
	bool paced;
	double simBase, wallBase;

	public Host(string dataPath, int seed = 1)
	{
		// The seed makes random spawns repeat from run to run. Disconnecting clears any pad state
		// a previous host left behind.
		Scenes.Register();
		Engine.Reset(dataPath);
		UnityEngine.Random.InitState(seed);
		Moga_Input.Disconnect();
	}

	public float Now { get { return Time.realtimeSinceStartup; } }

	// The game starts in its menu (the boot scene starts on its own). Any other scene is entered the way the game
	// reaches it: BeginScene runs its first frame (settings, achievements, run state, the music holder and the
	// MOGA manager), then that scene loads.
	public void Start(string scene, Action prepare = null)
	{
		// Only the menu scenes load directly, with prepare run before the load.
		if (scene == "BeginScene" || scene == "BootScene")
		{
			prepare?.Invoke();
			Engine.LoadScene(scene);
			return;
		}
		Engine.LoadScene("BeginScene");
		Frame();
		// prepare runs after BeginScene's first frame, so what it sets overlays the state that
		// frame made before the scene loads.
		prepare?.Invoke();
		Engine.LoadScene(scene);
	}

	public void Frame()
	{
		// t is the time this frame ends at, so a hold added now already acts in this frame.
		float t = Now + FrameTime;
		var touches = new List<Touch>();
		// Loop over a copy because holds are removed inside the loop.
		foreach (Hold h in holds.ToArray())
		{
			if (t < h.start) continue;
			// The 1e-4 slack absorbs float drift: three steps of 1/30 can sum just under 0.1,
			// which would otherwise keep a hold one extra frame.
			bool ending = t >= h.end - 1e-4f;
			if (h.kind == "aim")
			{
				Vector2? target = NearestEnemy();
				// An aim with no target sends nothing and waits for one until its span ends. One
				// that loses its target lifts this frame but stays listed, so it touches down
				// again on the next target.
				if (target == null && !h.begun) { if (ending) holds.Remove(h); continue; }
				if (target == null) ending = true;
				else h.from = h.to = target.Value;
			}
			// Began on the first frame, Ended on the last, Stationary in between even while the
			// position moves.
			TouchPhase phase = !h.begun ? TouchPhase.Began : ending ? TouchPhase.Ended : TouchPhase.Stationary;
			// Linear slide from from to to: with a start of 0, an end of 1 and t at 0.25, the
			// point is a quarter of the way.
			Vector2 at = ending ? h.to : h.from + (h.to - h.from) * Mathf.Clamp01((t - h.start) / (h.end - h.start));
			if (h.kind == "touch" || h.kind == "aim")
			{
				touches.Add(new Touch(h.finger, at, phase));
				// The mouse follows the touches; with several down, the last in the list wins.
				UnityEngine.Input.SetMouse(at, phase == TouchPhase.Began, phase == TouchPhase.Ended);
			}
			else if (h.kind == "key") UnityEngine.Input.SetKey(h.name, phase == TouchPhase.Began, ending);
			else if (h.kind == "moga") Moga_Input.SetKey(MogaKey(h.name), !ending);
			else if (h.kind == "stick")
			{
				Moga_Input.SetAxis("Horizontal", ending ? 0f : h.from.x);
				Moga_Input.SetAxis("Vertical", ending ? 0f : h.from.y);
			}
			h.begun = !ending;
			// Only a hold whose span is over is dropped; an aim lifted early stays for the rest of
			// its span.
			if (ending && t >= h.end - 1e-4f) holds.Remove(h);
		}
		UnityEngine.Input.SetTouches(touches.ToArray());
		Engine.Step(FrameTime);
		if (!Realtime) paced = false;
		else if (!paced) { paced = true; simBase = Now; wallBase = wall.Elapsed.TotalSeconds; }
		else
		{
			// Milliseconds that simulated time is ahead of the wall clock; 0.5 s ahead sleeps 500
			// ms.
			int ahead = (int)((Now - simBase - (wall.Elapsed.TotalSeconds - wallBase)) * 1000);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}

	public void RunFor(float seconds)
	{
		float end = Now + seconds;
		while (Now < end - 1e-4f && !Engine.QuitRequested) Frame();
	}

	/// <summary>
	/// done is checked before each frame, so it returns true without stepping if already done. It
	/// returns false on timeout or when the game asks to quit.
	/// </summary>
	public bool RunUntil(Func<bool> done, float timeout)
	{
		float end = Now + timeout;
		while (!done())
		{
			if (Now >= end || Engine.QuitRequested) return false;
			Frame();
		}
		return true;
	}

	static KeyCode MogaKey(string button)
	{
		// Any name but A, B or X maps to JoystickButton3.
		switch (button.ToUpperInvariant())
		{
			case "A": return KeyCode.JoystickButton0;
			case "B": return KeyCode.JoystickButton1;
			case "X": return KeyCode.JoystickButton2;
			default: return KeyCode.JoystickButton3;
		}
	}

	// Where a named object shows on the screen: the middle of its collider, seen by the main camera.
	public static Vector2? ScreenPoint(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null || Camera.main == null) return null;
		Collider c = go.GetComponent<Collider>();
		// Without a collider, the object's own position is used.
		Vector3 world = c != null ? go.transform.TransformPoint(c.center) : go.transform.position;
		return Camera.main.WorldToScreenPoint(world);
	}

	// The enemy nearest the planet that can be hit, on the screen.
	static Vector2? NearestEnemy()
	{
		GameObject best = null;
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Collider c = e.GetComponent<Collider>();
			// Enemies with a parent and ones whose collider is missing or off are skipped.
			if (e.transform.parent != null || c == null || !c.enabled) continue;
			Vector3 s = Camera.main.WorldToScreenPoint(e.transform.position);
			if (s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height) continue;
			// Nearest means the shortest world distance from the origin.
			if (best == null || e.transform.position.magnitude < best.transform.position.magnitude) best = e;
		}
		return best == null ? (Vector2?)null : Camera.main.WorldToScreenPoint(best.transform.position);
	}

	// A finger that follows the enemy nearest the planet for a span, as a player would (no target, no touch).
	public void Aim(float seconds)
	{
		holds.Add(new Hold { kind = "aim", start = Now, end = Now + seconds });
	}

	// ---- input, held from now for a span of unscaled time ----
	public void Touch(Vector2 at, float seconds = 0.1f) { Touch(at, at, seconds); }
	public void Touch(Vector2 from, Vector2 to, float seconds)
	{
		// At least 1.5 frames, so a touch spans two frames and is seen to begin and end (0.05 s at
		// 1/30).
		holds.Add(new Hold { kind = "touch", from = from, to = to, start = Now, end = Now + Math.Max(seconds, FrameTime * 1.5f) });
	}

	// A tap on a named object; released over another one when releaseOn is given (the finger slides there).
	public bool Tap(string name, string releaseOn = null)
	{
		Vector2? from = ScreenPoint(name), to = ScreenPoint(releaseOn ?? name);
		if (from == null || to == null)
		{
			Engine.Write("host", "tap: no object " + (from == null ? name : releaseOn));
			return false;
		}
		Touch(from.Value, to.Value, 0.1f);
		return true;
	}

	public void Key(string name, float seconds = 0f)
	{
		// Half a frame lets a zero-length press begin and end in the same frame.
		holds.Add(new Hold { kind = "key", name = name, start = Now, end = Now + Math.Max(seconds, FrameTime * 0.5f) });
	}

	public void Mouse(Vector2 at) { UnityEngine.Input.SetMouse(at, false, false); }

	public void Moga(string button, float seconds = 0.1f)
	{
		holds.Add(new Hold { kind = "moga", name = button, start = Now, end = Now + Math.Max(seconds, FrameTime * 1.5f) });
	}

	// The stick held at (x, y) for a span; a new position replaces the one held before.
	public void Stick(float x, float y, float seconds)
	{
		// Removing the old stick hold first keeps two stick positions from fighting.
		holds.RemoveAll(h => h.kind == "stick");
		holds.Add(new Hold { kind = "stick", from = new Vector2(x, y), start = Now, end = Now + seconds });
	}

	// A press on a uGUI button (an object with UnityEngine.UI.Button).
	public bool Click(string name)
	{
		GameObject go = GameObject.Find(name);
		UnityEngine.UI.Button b = go == null ? null : go.GetComponents<UnityEngine.UI.Button>().FirstOrDefault();
		bool done = b != null && b.Click();
		if (!done) Engine.Write("host", "click: " + name + (b == null ? " is no button" : " is not clickable now"));
		return done;
	}
}
