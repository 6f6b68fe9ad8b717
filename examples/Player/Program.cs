/*
 * Plays one scene from the command line. The arguments become a scene name, a run length, options
 * and a list of timed inputs. A Host starts the scene, then the loop advances its clock to each
 * input in time order and injects it, and a last run reaches the end time. Engine output is
 * printed with an elapsed-time stamp and filtered by --show. The exit code is 2 for bad arguments
 * or an unknown input kind, 1 if the engine recorded errors, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// dotnet run --project examples/Player -- <SceneName> [seconds] [input@time ...] [options]
static class Program
{
	const string Usage = @"usage: Player <SceneName> [seconds] [input@time ...] [options]
scenes: BeginScene, FirstScene, StoryScene, FirstWinScene, WinScene, LoadingScene, NewLoadingScene,
        LevelSelectScene, BootScene
inputs (time in seconds from the start, unscaled; a span is t1-t2):
  tap:Name@t          press and release on the named object (tap:Name>Other@t releases over Other)
  touch:x,y@t[-t2]    a touch at a screen point (pixels), held until t2; touch:x,y>x2,y2@t-t2 slides
  key:Name@t[-t2]     a key (Escape, t, ...)
  mouse:x,y@t         move the mouse to a screen point
  click:Name@t        press a uGUI button (the privacy panel's Close, Link and Email)
  moga@t              connect the MOGA pad;  moga:A@t[-t2] holds its button A, B, X or Y
  stick:x,y@t1-t2     the MOGA stick's axes, -1..1
  aim@t1-t2           a finger that follows the enemy nearest the planet (touch aim and fire)
options:
  --data DIR    where PlayerPrefs and saved files live (default ~/.config/Defender)
  --level N     LevelManager.Level for the run (after the menu set up the run state)
  --survival    BeginScript.Survival = 1 when a battle is started directly
  --seed N      random seed (default 1)
  --fps N       frames per second (default 30)
  --realtime    pace frames to the wall clock (the tutorial and game over wait on real time)
  --show KINDS  only print these kinds, comma separated (scene,log,error,text,prefs,url,cms,quit,audio,host)";

	static int Main(string[] args)
	{
		if (args.Length == 0 || args[0].StartsWith("-")) { Console.WriteLine(Usage); return 2; }
		string scene = args[0];
		float seconds = 10f;
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Defender");
		int seed = 1, level = 0;
		float fps = 30f;
		bool realtime = false, survival = false;
		HashSet<string> show = null;
		var inputs = new List<(float time, float end, string kind, string arg)>();

		for (int i = 1; i < args.Length; i++)
		{
			string a = args[i];
			switch (a)
			{
				// Options that take a value move i past it, so the value is not read again as a
				// run length or an input.
				case "--data": data = args[++i]; continue;
				case "--level": level = int.Parse(args[++i]); continue;
				case "--seed": seed = int.Parse(args[++i]); continue;
				case "--fps": fps = Num(args[++i]); continue;
				case "--realtime": realtime = true; continue;
				case "--survival": survival = true; continue;
				case "--show": show = new HashSet<string>(args[++i].Split(',')); continue;
			}
			// A bare number is the run length. It is tried before input parsing, so 20 sets
			// seconds instead of failing for lack of an '@'.
			if (float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) { seconds = s; continue; }
			// The time follows the last '@', and the kind ends at the first ':' when that lies
			// before it. For touch:1,2>3,4@1-2.5 the kind is touch, the arg is 1,2>3,4, the time
			// is 1 and the end is 2.5. For moga@3 the kind is moga and the arg is empty.
			int at = a.LastIndexOf('@'), colon = a.IndexOf(':');
			if (at < 0) { Console.WriteLine("bad input: " + a + "\n" + Usage); return 2; }
			string[] span = a.Substring(at + 1).Split('-');
			string kind = colon < 0 || colon > at ? a.Substring(0, at) : a.Substring(0, colon);
			string arg = colon < 0 || colon > at ? "" : a.Substring(colon + 1, at - colon - 1);
			// An end of -1 marks an input given without a span.
			inputs.Add((Num(span[0]), span.Length > 1 ? Num(span[1]) : -1f, kind, arg));
		}

		float start = 0f;
		// start is 0 while the scene starts; after that, the stamps count from the host.Now read
		// once Start returns.
		Engine.Output += (kind, text) =>
		{
			if (show == null || show.Contains(kind))
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:F2}] {1}: {2}", Time.realtimeSinceStartup - start, kind, text));
		};
		var host = new Host(data, seed) { FrameTime = 1f / fps, Realtime = realtime };
		Console.WriteLine("data: " + data);
		host.Start(scene, () =>
		{
			if (level > 0) LevelManager.Level = level;
			if (survival) BeginScript.Survival = 1;
		});
		start = host.Now;

		// OrderBy is stable, so inputs with the same time keep their command-line order. Each
		// RunFor advances only up to that input's offset from start.
		foreach (var input in inputs.OrderBy(x => x.time))
		{
			host.RunFor(start + input.time - host.Now);
			// Once the engine asks to quit, no more inputs are sent, but the final run and the
			// report still happen.
			if (Engine.QuitRequested) break;
			// Without an end the span is 0. Touch and moga then hold for 0.1 s and aim for 1 s,
			// while key and stick get 0.
			float span = input.end < 0 ? 0f : input.end - input.time;
			string[] xy = input.arg.Split(',');
			switch (input.kind)
			{
				case "tap": string[] names = input.arg.Split('>'); host.Tap(names[0], names.Length > 1 ? names[1] : null); break;
				case "touch":
					string[] ends = input.arg.Split('>');
					// Without '>' the first and last points are the same, so the touch stays
					// still. touch:100,200>300,200@1-2 slides right by 200 pixels over 1 s.
					string[] at = ends[0].Split(','), to = ends[ends.Length - 1].Split(',');
					host.Touch(new Vector2(Num(at[0]), Num(at[1])), new Vector2(Num(to[0]), Num(to[1])), span > 0 ? span : 0.1f);
					break;
				case "key": host.Key(input.arg, span); break;
				case "mouse": host.Mouse(new Vector2(Num(xy[0]), Num(xy[1]))); break;
				case "click": host.Click(input.arg); break;
				// A bare moga sets the connected flag directly; with a button name it holds that
				// button.
				case "moga": if (input.arg == "") Moga_Input.isConnected = true; else host.Moga(input.arg, span > 0 ? span : 0.1f); break;
				case "stick": host.Stick(Num(xy[0]), Num(xy[1]), span); break;
				case "aim": host.Aim(span > 0 ? span : 1f); break;
				// An unknown kind ends the run with 2, even after earlier inputs were already
				// played.
				default: Console.WriteLine("unknown input: " + input.kind); return 2;
			}
		}
		host.RunFor(start + seconds - host.Now);
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "end: {0:F2} s, scene {1}, {2} error(s){3}",
			host.Now - start, Application.loadedLevelName, Engine.Errors.Count, Engine.QuitRequested ? ", quit" : ""));
		return Engine.Errors.Count == 0 ? 0 : 1;
	}

	/// <summary>
	/// The invariant culture reads 0.5 the same under any locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
