// Engine stand-in (UnityEngine): Time, Screen, Application, Input, PlayerPrefs, Resources, WWW, Debug and the
// Android bridge. Time and input are set by the host; PlayerPrefs is a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get { return Engine.frame; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += dt;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			timeScale = 1f;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		internal static string loadedLevel = string.Empty;
		internal static string persistentDataPathValue = Path.Combine(Path.GetTempPath(), "unity-standin");

		[Obsolete("Use SceneManager.GetActiveScene")]
		public static string loadedLevelName { get { return loadedLevel; } }
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestScene(name); }
		public static string persistentDataPath { get { return persistentDataPathValue; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// The address is only reported to the host, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Write("url", url); }
		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.Write("quit", "application quit");
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333
	}

	public static class Input
	{
		static Vector3 mouse;
		static readonly bool[] down = new bool[3], held = new bool[3], up = new bool[3];
		static readonly HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>(), keysUp = new HashSet<string>();
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		/// <summary>
		/// Any name is accepted here, and a name never set by the host simply gives false, whereas
		/// Unity throws an ArgumentException for a key name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return keysHeld.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static bool multiTouchEnabled { get; set; }

		/// <summary>
		/// The enum name is lowercased, for example KeyCode.JoystickButton0 becomes
		/// "joystickbutton0", so the host must use that spelling in SetKey for GetKeyUp(KeyCode) to
		/// see the key.
		/// </summary>
		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

		// ---- host API: the host sets the input of the next frame ----
		public static void SetMouse(Vector3 position, bool pressed, bool released)
		{
			mouse = position;
			if (pressed) { down[0] = true; held[0] = true; }
			if (released) { up[0] = true; held[0] = false; }
		}
		public static void SetTouches(params Touch[] list) { touchList = list ?? new Touch[0]; }
		public static void SetKey(string name, bool pressed, bool released)
		{
			name = name.ToLowerInvariant();
			if (pressed) { keysDown.Add(name); keysHeld.Add(name); }
			if (released) { keysUp.Add(name); keysHeld.Remove(name); }
		}
		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			keysDown.Clear();
			keysUp.Clear();
			touchList = new Touch[0];
		}
		internal static void Clear()
		{
			EndFrame();
			Array.Clear(held, 0, 3);
			keysHeld.Clear();
			mouse = Vector3.zero;
		}
	}

	// Kept in a file under Application.persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]), v = Unescape(p[2]);
				if (p[1] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			var sb = new StringBuilder();
			foreach (var kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t')
					.Append(Escape(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			System.IO.File.WriteAllText(File, sb.ToString());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
			Engine.Write("prefs", key + " = " + System.Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll()
		{
			values.Clear();
			Save();
			Engine.Write("prefs", "all keys deleted");
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	// Data files come from the Resources folder next to the build, prefabs from the host's registry,
	// and any other path (textures, fonts) is a blank named placeholder.
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes" };

		internal static void Clear() { cache.Clear(); }

		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object found)) return found;
			Object result = null;
			string file = textExtensions.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(System.IO.File.Exists);
			if (file != null) result = new TextAsset(System.IO.File.ReadAllText(file)) { name = Path.GetFileName(path) };
			else result = Engine.BuildPrefab(path);
			// Unity returns null for a path that holds no asset, but this stub falls back to a
			// placeholder, so a null check after Load never fires for a missing texture or font.
			if (result == null)
			{
				string shortName = path.Substring(path.LastIndexOf('/') + 1);
				result = path.StartsWith("Fonts/") ? (Object)new Font { name = shortName } : new Texture2D(64, 64) { name = shortName };
			}
			cache[path] = result;
			return result;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			// The request is done at once because the load is synchronous, while Unity may finish
			// it only in a later frame.
			return new ResourceRequest { asset = Load<T>(path), isDone = true };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write("log", message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Error(message == null ? "Null" : message.ToString()); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Nothing vibrates here and the call is only logged to the host.
		/// </summary>
		public static void Vibrate() { Engine.Write("log", "(vibrate)"); }
	}

	// File paths are read; there is no network here, so http(s) addresses answer with an error.
	public class WWW : IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (url.StartsWith("http://") || url.StartsWith("https://"))
				error = "Could not resolve host: no network";
			else if (System.IO.File.Exists(path))
				text = System.IO.File.ReadAllText(path);
			else
				error = "Couldn't open file " + path;
		}
		public string url { get; private set; }
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		/// <summary>
		/// The file is already read in the constructor, so the request counts as done at once,
		/// while Unity's WWW completes only after its transfer.
		/// </summary>
		public bool isDone { get { return true; } }
		public void Dispose() { }
	}

	// The Android bridge: there is no Android activity here.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new Exception("No Android runtime: " + className); }
		protected AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { throw new Exception("No Android runtime"); }
		public T GetStatic<T>(string fieldName) { throw new Exception("No Android runtime"); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
