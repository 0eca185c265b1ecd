// Not a Unity name: the host's side of the engine stand-in (scene and prefab registries, the frame loop, messages, destruction).
// Used only by the player and the tests; the input half is in EngineHost.Input.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public const float FrameTime = 1f / 30f;
		public static Action<string> LogSink;                 // every Debug.Log/LogWarning/LogError line; null → standard output

		internal static readonly List<GameObject> objects = new List<GameObject>();        // live scene objects, creation order
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // live MonoBehaviours, creation order
		internal static int buildingPrefab;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(Object obj, float at)> delayedDestroys = new List<(Object, float)>();
		static string pendingLevel;
		static int awakeBatch;
		static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();

		static EngineHost()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		static partial void BeginFrameInput();
		static partial void EndFrameInput();

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[NormalizePath(path)] = build; }

		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		// As Application.LoadLevel: the scene is swapped at the end of the current frame.
		public static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			pendingLevel = name;
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3));
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			BeginFrameInput();
			Time.frameCount++;
			Time.time += Time.deltaTime;
			// realtimeSinceStartup moves on by the fixed frame time each step here, unlike Unity,
			// where it follows the real clock.
			Time.realtimeSinceStartup += FrameTime;

			for (bool any = true; any;)
			{
				any = false;
				foreach (var b in behaviours.ToArray())
					if (!b.started && b.awoken && Runnable(b))
					{
						b.started = true;
						any = true;
						if (TryCall(b, "Start", null, false, out var r) && r is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
					}
			}
			// FixedUpdate runs exactly once a frame here while time is not paused; Unity runs it
			// as many times as its fixed timestep fits into the time that passed, which can be
			// zero or several.
			if (Time.timeScale > 0f) CallAll("FixedUpdate");
			CallAll("Update");
			Coroutine.ResumeAll();
			CallAll("LateUpdate");
			// OnGUI is called once a frame here; Unity calls it once for each GUI event, so at
			// least for layout and for repaint in a frame.
			CallAll("OnGUI");
			RunInvokes();

			foreach (var d in delayedDestroys.ToArray())
				if (Time.time >= d.at) { delayedDestroys.Remove(d); MarkForDestroy(d.obj, 0f); }
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
			if (pendingLevel != null) DoLoadLevel();
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			EndFrameInput();
		}

		// OnApplicationQuit to every live MonoBehaviour.
		public static void Quit()
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) TryCall(b, "OnApplicationQuit", null, false, out _);
		}

		// Forget every object, timer and cached prefab (registrations stay), for a test that starts over in the same process.
		public static void Reset()
		{
			foreach (var g in objects) g.destroyed = true;
			foreach (var b in behaviours) b.destroyed = true;
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); delayedDestroys.Clear(); invokes.Clear(); awakeQueue.Clear();
			prefabCache.Clear(); Coroutine.Clear(); PlayerPrefs.Forget(); ResetInput();
			pendingLevel = null; awakeBatch = 0; buildingPrefab = 0;
			Time.time = Time.levelLoadTime = Time.realtimeSinceStartup = 0f; Time.frameCount = 0; Time.timeScale = 1f;
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
		}

		static void DoLoadLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (var go in objects.ToArray())
				if (!go.destroyed && (object)go.transform.m_parent == null && !go.dontDestroy) DestroyNow(go);
			delayedDestroys.RemoveAll(d => d.obj.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			Time.levelLoadTime = Time.time;
			BeginAwakeBatch();
			try { scenes[name](); }
			catch (Exception e) { Debug.LogException(e); }
			finally { EndAwakeBatch(); }
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) TryCall(b, "OnLevelWasLoaded", Application.loadedLevel, true, out _);
		}

		internal static GameObject LoadPrefab(string path)
		{
			path = NormalizePath(path);
			if (prefabCache.TryGetValue(path, out var go) && go) return go;
			if (!prefabs.TryGetValue(path, out var build)) return null;
			buildingPrefab++;
			try { go = build(); }
			finally { buildingPrefab--; }
			prefabCache[path] = go;
			return go;
		}

		static string NormalizePath(string path) { return path.Replace('\\', '/').Trim('/'); }

		// ---- activation: Awake, OnEnable, OnDisable ----

		static bool Runnable(MonoBehaviour b)
		{
			return !b.destroyed && !b.pendingDestroy && b.m_enabled && b.m_gameObject.notifiedActive && !b.m_gameObject.pendingDestroy;
		}

		// While a scene builder or Instantiate runs, Awake waits until every object and field is in place.
		internal static void BeginAwakeBatch() { awakeBatch++; }
		internal static void EndAwakeBatch()
		{
			if (--awakeBatch > 0) return;
			while (awakeQueue.Count > 0)
			{
				var b = awakeQueue[0];
				awakeQueue.RemoveAt(0);
				Activate(b);
			}
		}

		internal static void Activate(MonoBehaviour b)
		{
			if (awakeBatch > 0) { awakeQueue.Add(b); return; }
			if (b.destroyed || !b.m_gameObject.notifiedActive) return;
			if (!b.awoken) { b.awoken = true; TryCall(b, "Awake", null, false, out _); }
			if (b.m_enabled && !b.enabledSent && !b.destroyed && b.m_gameObject.notifiedActive) { b.enabledSent = true; TryCall(b, "OnEnable", null, false, out _); }
		}

		static void Deactivate(MonoBehaviour b)
		{
			Coroutine.Stop(b, null);
			CancelInvoke(b, null);
			if (b.enabledSent) { b.enabledSent = false; TryCall(b, "OnDisable", null, false, out _); }
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (b.destroyed || b.m_gameObject.isAsset || !b.m_gameObject.notifiedActive || !b.awoken) return;
			if (b.m_enabled) Activate(b);
			else if (b.enabledSent) { b.enabledSent = false; TryCall(b, "OnDisable", null, false, out _); }
		}

		// After an object's own flag or its parent changed: tell its components, and its children's, what changed.
		internal static void RefreshActive(GameObject go, bool deep)
		{
			if (go.isAsset || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.notifiedActive)
			{
				go.notifiedActive = now;
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed) { if (now) Activate(b); else Deactivate(b); }
			}
			else if (!deep) return;
			foreach (var child in go.transform.children.ToArray()) RefreshActive(child.gameObject, deep);
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		// Instance methods of that name at any access level, in the class or the nearest base class that declares one.
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			found = Array.Empty<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters).ToArray();
				if (ms.Length > 0) { found = ms; break; }
			}
			return methodCache[(type, name)] = found;
		}

		// Calls the method if the behaviour has one: a parameterless one even when a value is given; exceptions are logged.
		internal static bool TryCall(MonoBehaviour b, string name, object value, bool hasValue, out object result)
		{
			result = null;
			MethodInfo zero = null, one = null;
			object arg = null;
			foreach (var m in Methods(b.GetType(), name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { zero ??= m; continue; }
				if (one != null) continue;
				var pt = ps[0].ParameterType;
				if (!hasValue) { if (zero == null) { one = m; arg = pt.IsValueType ? Activator.CreateInstance(pt) : null; } }
				else if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) { one = m; arg = value; }
				else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
				{
					try { arg = Convert.ChangeType(value, pt, CultureInfo.InvariantCulture); one = m; } catch (Exception) { }
				}
			}
			var method = hasValue ? one ?? zero : zero ?? one;
			if (method == null) return false;
			try { result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}

		internal static bool Send(MonoBehaviour b, string name, object value, bool hasValue) { return TryCall(b, name, value, hasValue, out _); }

		static void CallAll(string name)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && Runnable(b) && Methods(b.GetType(), name).Length > 0) TryCall(b, name, null, false, out _);
		}

		// ---- Invoke / InvokeRepeating (scaled time) ----

		class Invocation { public MonoBehaviour owner; public string name; public float at, every; public int frame; }
		static readonly List<Invocation> invokes = new List<Invocation>();

		internal static void AddInvoke(MonoBehaviour b, string name, float time, float repeatRate)
		{
			invokes.Add(new Invocation { owner = b, name = name, at = Time.time + time, every = repeatRate, frame = Time.frameCount });
		}

		internal static void CancelInvoke(MonoBehaviour b, string name) { invokes.RemoveAll(i => i.owner == (object)b && (name == null || i.name == name)); }

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed || !i.owner.m_gameObject.notifiedActive) { invokes.Remove(i); continue; }
				if (Time.time < i.at || Time.frameCount <= i.frame) continue;
				if (i.every > 0f) i.at += i.every; else invokes.Remove(i);
				if (!TryCall(i.owner, i.name, null, false, out _)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}

		// ---- destruction ----

		internal static void MarkForDestroy(Object obj, float delay)
		{
			if (!obj) return;
			if (delay > 0f) { delayedDestroys.Add((obj, Time.time + delay)); return; }
			obj.pendingDestroy = true;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				go.Collect(all);
				foreach (var g in all) { g.pendingDestroy = true; foreach (var c in g.components) c.pendingDestroy = true; }
			}
			destroyQueue.Add(obj);
		}

		// OnDisable, then OnDestroy, to every behaviour of the object and its children; then they are gone (== null).
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				go.Collect(all);
				go.transform.parent?.children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (var g in all)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour b && !b.destroyed) Deactivate(b);
				foreach (var g in all)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed) TryCall(b, "OnDestroy", null, false, out _);
				foreach (var g in all)
				{
					g.destroyed = true;
					g.notifiedActive = false;
					foreach (var c in g.components) c.destroyed = true;
				}
				return;
			}
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour b)
				{
					Deactivate(b);
					if (b.awoken) TryCall(b, "OnDestroy", null, false, out _);
				}
				comp.m_gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}
	}
}
