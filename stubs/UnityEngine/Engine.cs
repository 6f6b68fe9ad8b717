// Engine stand-in (UnityEngine): the host's side of the engine. It keeps the scene's objects, runs the
// MonoBehaviour lifecycle, coroutines, Invoke and deferred Destroy, loads scenes through builders that a host
// registers, and steps frames. Unity does this in native code; a host program (examples/Player) drives it here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static int assetMode;
		static bool loading, inEndOfFrame;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> deferredAwake = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		internal static readonly HashSet<Type> PlaceholderTypes = new HashSet<Type> {
			typeof(MeshRenderer), typeof(MeshFilter), typeof(Animation), typeof(AudioSource), typeof(ParticleSystem),
			typeof(ParticleEmitter), typeof(TextMesh), typeof(GUITexture), typeof(GUIText), typeof(TrailRenderer) };

		/// <summary>Frames stepped since the last Reset.</summary>
		public static int frame { get; private set; }
		/// <summary>Everything the engine reports: (kind, text), kinds scene, log, error, text, prefs, url, cms, quit.</summary>
		public static event Action<string, string> Output;
		/// <summary>Exceptions thrown by scripts and errors Unity would log (missing receivers, coroutines, scenes).</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }

		public static void Write(string kind, string text) { Output?.Invoke(kind, text); }
		internal static void Error(string text) { Errors.Add(text); Write("error", text); }

		// A text set on a TextMesh or a UI Text: reported when it changes.
		internal static string ShownText(GameObject go, string old, string value)
		{
			value = value ?? string.Empty;
			if (value != old && go.registered) Write("text", go.name + ": " + value.Replace("\n", "\\n"));
			return value;
		}

		// ---- host API ----
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabs[name] = build; }
		public static IEnumerable<string> SceneNames { get { return scenes.Keys; } }

		/// <summary>Builds objects as assets (prefabs): they are not in the scene, receive no calls and are found by no search.</summary>
		public static T BuildAsset<T>(Func<T> build)
		{
			assetMode++;
			try { return build(); }
			finally { assetMode--; }
		}

		/// <summary>A fresh session: no objects, time zero, no input, PlayerPrefs read from the given folder.</summary>
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); deferredAwake.Clear(); pendingStart.Clear();
			coroutines.Clear(); invokes.Clear(); timedDestroys.Clear(); destroyQueue.Clear();
			pendingScene = null; pendingOperation = null; QuitRequested = false; frame = 0;
			Errors.Clear();
			Time.Reset();
			Input.Clear();
			Resources.Clear();
			Physics.Clear();
			Application.loadedLevel = string.Empty;
			Application.persistentDataPathValue = persistentDataPath;
			PlayerPrefs.Load();
		}

		/// <summary>Loads a scene at once (what the editor's play button does for the open scene).</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Error("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.persistent).ToList())
				DestroyNow(root);
			Application.loadedLevel = name;
			Time.timeSinceLevelLoad = 0;
			Write("scene", "loaded " + name);
			loading = true;
			try { build(); }
			finally { loading = false; }
			List<MonoBehaviour> list = deferredAwake.ToList();
			deferredAwake.Clear();
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
		}

		internal static AsyncOperation RequestScene(string name)
		{
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale for game time).</summary>
		public static void Step(float dt)
		{
			frame++;
			Time.Advance(dt);
			RunStarts();
			// Only Update and LateUpdate are called each frame; FixedUpdate and OnGUI never run in
			// this stub, though Unity calls both.
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb)) Call(mb, "Update", null);
			ResumeCoroutines(false);
			RunInvokes();
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			// As in Unity, what was made during Update starts before LateUpdate, and particle collisions
			// and triggers are delivered after it.
			RunStarts();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb)) Call(mb, "LateUpdate", null);
			foreach (ParticleEmitter pe in Live<ParticleEmitter>()) pe.Simulate(Time.deltaTime);
			foreach (ParticleSystem ps in Live<ParticleSystem>()) ps.Simulate(Time.deltaTime);
			Physics.Triggers();
			Camera.UpdateVisibility();
			inEndOfFrame = true;
			ResumeCoroutines(true);
			inEndOfFrame = false;
			// Destroyed objects are removed only here, after the end-of-frame coroutines, so those
			// coroutines can still see them; Unity removes them after the Update loop and before
			// rendering, ahead of end-of-frame coroutines.
			ProcessDestroys();
			// A requested scene is built whole at the end of the frame that asked for it, and its
			// operation is marked done at once; Unity's asynchronous load may take several frames.
			if (pendingScene != null)
			{
				string name = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				LoadScene(name);
				op.isDone = true;
			}
			Input.EndFrame();
			coroutines.RemoveAll(c => c.done);
		}

		static List<T> Live<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) list.Add(t);
			return list;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.started && mb.enabledRaw && mb.gameObject.activeInHierarchy;
		}

		// ---- objects and lifecycle ----
		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) yield return go;
		}

		internal static void Register(GameObject root)
		{
			var added = new List<MonoBehaviour>();
			RegisterTree(root, added);
			foreach (MonoBehaviour mb in added) AwakeOrDefer(mb);
		}

		static void RegisterTree(GameObject go, List<MonoBehaviour> added)
		{
			if (go.registered || go.isAsset) return;
			go.registered = true;
			objects.Add(go);
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb) { behaviours.Add(mb); added.Add(mb); }
			foreach (Transform child in go.transform.children.ToArray()) RegisterTree(child.gameObject, added);
		}

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			if (go.registered)
			{
				go.registered = false;
				objects.Remove(go);
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) { behaviours.Remove(mb); deferredAwake.Remove(mb); pendingStart.Remove(mb); }
			}
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (!go.registered || !(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			AwakeOrDefer(mb);
		}

		static void AwakeOrDefer(MonoBehaviour mb)
		{
			if (loading) deferredAwake.Add(mb);
			else if (mb.gameObject.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
			if (mb.destroyed || !mb.enabledRaw) return;
			Call(mb, "OnEnable", null);
			QueueStart(mb);
		}

		static void QueueStart(MonoBehaviour mb)
		{
			if (mb.started || mb.startPending) return;
			mb.startPending = true;
			pendingStart.Add(mb);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10 && pendingStart.Count > 0; pass++)
			{
				MonoBehaviour[] list = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in list)
				{
					mb.startPending = false;
					if (mb.destroyed || mb.started) continue;
					if (!mb.enabledRaw || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (!go.registered) return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>().ToArray())
			{
				if (mb.gameObject != go && !mb.gameObject.activeSelf) continue;
				if (active)
				{
					if (!mb.awoken) { if (loading) deferredAwake.Add(mb); else Awake(mb); }
					else if (mb.enabledRaw) { Call(mb, "OnEnable", null); QueueStart(mb); }
				}
				else if (mb.awoken)
				{
					StopCoroutines(mb, c => true);
					if (mb.enabledRaw) Call(mb, "OnDisable", null);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || !mb.gameObject.activeInHierarchy || !mb.gameObject.registered) return;
			if (mb.enabledRaw) { Call(mb, "OnEnable", null); QueueStart(mb); }
			else Call(mb, "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t <= 0f) destroyQueue.Add(obj);
			else timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < timedDestroys.Count; i++)
			{
				if (Time.time < timedDestroys[i].Value) continue;
				destroyQueue.Add(timedDestroys[i].Key);
				timedDestroys.RemoveAt(i--);
			}
			Object[] list = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in list)
				if (!o.destroyed) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.transform.parent != null) go.transform.AttachRaw(null);
				DestroyTree(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				DestroyComponent(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			if (go.registered) objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken && mb.gameObject.registered) Call(mb, "OnDestroy", null);
				StopCoroutines(mb, co => true);
				CancelInvokes(mb, null);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- calls by name (messages, callbacks, Invoke) ----
		internal static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				if (ms.Length > 0) { found = ms; break; }
			}
			methodCache[key] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return false;
			// A one-parameter method sent no value is called here with the parameter type's
			// default (null or zero); Unity's SendMessage reports an error for that call instead.
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? ms[0];
			object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert(value, m.GetParameters()[0].ParameterType) };
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + mb.GetType().Name + "." + name + " on " + mb.name + (mb.started ? "" : " (not started)") + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (type.IsPrimitive || type.IsEnum))
			{
				double d = System.Convert.ToDouble(value);
				if (type == typeof(float) || type == typeof(double)) return System.Convert.ChangeType(d, type);
				return System.Convert.ChangeType(Math.Truncate(d), type);
			}
			return value;
		}

		// ---- coroutines ----
		internal static IEnumerator MakeRoutine(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => typeof(IEnumerator).IsAssignableFrom(x.ReturnType));
			if (m == null)
			{
				Error("Coroutine '" + name + "' couldn't be started! (" + mb.GetType().Name + ")");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert(value, m.GetParameters()[0].ParameterType) };
			return (IEnumerator)m.Invoke(mb, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.destroyed || !mb.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine, methodName = name };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				c.done = true;
				Error(e.GetType().Name + ": " + e.Message + " in coroutine of " + c.owner.GetType().Name + "\n" + e.StackTrace);
				return;
			}
			if (c.done) return;
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			c.waitFor = y;
			c.readyFrame = frame + 1;
			if (y is WaitForSeconds w) c.readyTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) c.eofFrame = inEndOfFrame ? frame + 1 : frame;
			else if (y is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested, null);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitFor;
			if (w is WaitForEndOfFrame) return endOfFrame && c.eofFrame <= frame;
			if (endOfFrame) return false;
			if (w is Coroutine co) return co.done;
			if (w is AsyncOperation op) return op.isDone && frame >= c.readyFrame;
			if (w is WWW www) return www.isDone && frame >= c.readyFrame;
			if (w is WaitForSeconds) return frame >= c.readyFrame && Time.time >= c.readyTime;
			return frame >= c.readyFrame;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				if (!c.owner.gameObject.activeInHierarchy) continue;
				if (Ready(c, endOfFrame)) Advance(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)mb && !c.done && which(c)) c.done = true;
		}

		// ---- Invoke ----
		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public float at, rate;
			public bool cancelled;
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			if (Methods(mb.GetType(), name).Length == 0)
			{
				Error("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { owner = mb, name = name, at = Time.time + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (e.owner == (object)mb && (name == null || e.name == name)) e.cancelled = true;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || e.owner.destroyed || Time.time < e.at) continue;
				if (e.rate >= 0f) e.at += Math.Max(e.rate, 0.0001f);
				else e.cancelled = true;
				Call(e.owner, e.name, null);
			}
			invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);
		}

		// ---- prefabs served by Resources.Load ----
		internal static GameObject BuildPrefab(string name)
		{
			return prefabs.TryGetValue(name, out Func<GameObject> build) ? BuildAsset(build) : null;
		}
	}
}
