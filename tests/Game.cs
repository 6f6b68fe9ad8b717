/*
 * Wraps one run of the game: the constructor opens a session, subscribes Record to Engine.Output
 * so every output line is kept as "kind: text", then creates the Host on the data folder and
 * starts the scene. Tests advance simulated time with Run, Until and Tap and read the kept lines
 * back with Lines or Saw. Dispose unsubscribes, so each Game must be disposed before the next one,
 * or a later run's output would also go to this log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// One run of the game through the host example, with what it printed.
sealed class Game : IDisposable
{
	public readonly Host Host;
	public readonly string Data;
	/// <summary>
	/// Lines are kept in the order Engine.Output reports them.
	/// </summary>
	public readonly List<string> Log = new List<string>();

	public Game(string scene, string data = null, Action prepare = null)
	{
		// Passing the folder of an earlier run lets a new run read what that run saved; with null,
		// Session.Begin chooses the folder.
		Data = Session.Begin(data);
		// Subscribing before the host starts the scene captures output from its startup too.
		Engine.Output += Record;
		Host = new Host(Data);
		Host.Start(scene, prepare);
	}

	void Record(string kind, string text) { Log.Add(kind + ": " + text); }

	public bool Saw(string line) { return Log.Contains(line); }
	/// <summary>
	/// The "kind: " prefix is cut off, so for kind "prefs" the line "prefs: musicOn = 1" comes back
	/// as "musicOn = 1".
	/// </summary>
	public IEnumerable<string> Lines(string kind) { return Log.Where(l => l.StartsWith(kind + ": ")).Select(l => l.Substring(kind.Length + 2)); }

	public void Tap(string name, string releaseOn = null, float after = 0.3f)
	{
		// Tap fails at once when the host finds nothing to tap, then runs 0.3 seconds by default
		// so the press has effect.
		Assert(Host.Tap(name, releaseOn), "no object " + name);
		Host.RunFor(after);
	}

	public void Run(float seconds) { Host.RunFor(seconds); }

	public void Until(Func<bool> done, float timeout, string what)
	{
		// A timeout message carries every engine error logged so far.
		Assert(Host.RunUntil(done, timeout), what + " did not happen within " + timeout + " s; errors: " + string.Join("\n", Engine.Errors));
	}

	/// <summary>
	/// Failures throw a plain Exception, which xUnit reports as a test failure.
	/// </summary>
	static void Assert(bool ok, string message) { if (!ok) throw new Exception(message); }

	// A swarmer of the level's own prefab, put at a point, from where it flies to its path.
	public static EnemyScript Swarmer(float x, float y)
	{
		LevelManager manager = Find<LevelManager>("Manager");
		var swarmer = UnityEngine.Object.Instantiate(manager.Swarmers, new Vector3(x, y, 0), Quaternion.identity).GetComponent<EnemyScript>();
		swarmer.DefPath = manager.paths[0];
		return swarmer;
	}

	public static void NoErrors() { Assert(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors)); }

	/// <summary>
	/// If no object has that name, GameObject.Find returns null and GetComponent throws a
	/// NullReferenceException.
	/// </summary>
	public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose() { Engine.Output -= Record; }
}
