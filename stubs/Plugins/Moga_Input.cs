// Stand-in for the MOGA controller plug-in's input class (a game-pad device; not on these machines).
// Not connected unless a host or a test connects it and sets its buttons and axes for the coming frames.
using System.Collections.Generic;
using UnityEngine;

public static class Moga_Input
{
	static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>(), upFrame = new Dictionary<KeyCode, int>();
	static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	public static bool isConnected;

	public static bool GetKey(KeyCode key) { return isConnected && held.Contains(key); }
	public static bool GetKeyDown(KeyCode key) { return isConnected && downFrame.TryGetValue(key, out int f) && f == Engine.frame; }
	public static bool GetKeyUp(KeyCode key) { return isConnected && upFrame.TryGetValue(key, out int f) && f == Engine.frame; }
	public static float GetAxis(string axis) { return isConnected && axes.TryGetValue(axis, out float v) ? v : 0f; }

	// Host and test side: a button pressed or released, an axis moved, for the next frame stepped.
	public static void SetKey(KeyCode key, bool pressed)
	{
		if (pressed == held.Contains(key)) return;
		if (pressed) { held.Add(key); downFrame[key] = Engine.frame + 1; }
		else { held.Remove(key); upFrame[key] = Engine.frame + 1; }
	}
	public static void SetAxis(string axis, float value) { axes[axis] = value; }
	public static void Disconnect()
	{
		isConnected = false;
		held.Clear(); downFrame.Clear(); upFrame.Clear(); axes.Clear();
	}
}
