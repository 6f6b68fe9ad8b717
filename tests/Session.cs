using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A fresh game session for each test, as a new start of the app: the engine emptied, PlayerPrefs in a new
// folder, and the game's static fields back to their initial values.
static class Session
{
	public static string Begin(string data = null)
	{
		data = data ?? Path.Combine(Path.GetTempPath(), "defender-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		foreach (Type t in typeof(PlayerScript).Assembly.GetTypes().Concat(typeof(ZenvirixCMS).Assembly.GetTypes()))
		{
			// Static fields of an open generic type cannot be set, so those types are passed over.
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			// Rerunning the static initializer after the zeroing above brings back the declared
			// initial values.
			t.TypeInitializer?.Invoke(null, null);
		}
		Engine.Reset(data);
		// A fixed seed gives every test the same random sequence.
		UnityEngine.Random.InitState(7);
		return data;
	}
}
