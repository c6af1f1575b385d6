// Stand-in for the Unity engine: the player loop (frames, scene loading, life cycle, timers) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;
		public static System.IO.TextWriter Out = Console.Out;
		public static int ErrorCount;
		public static List<string> Errors = new List<string>();
		public static bool QuitRequested;

		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static bool building;
		static readonly List<Component> pending = new List<Component>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static int pendingLoad = -1;
		static AsyncOperation pendingAsync;
		internal static int frame;

		internal class Timer { public Object owner; public string name; public float due, rate = -1; public Action action; }

		public static IReadOnlyList<GameObject> Objects { get { return sceneObjects.ToArray(); } }

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
		}

		public static void Start(int sceneIndex, Action assets = null)
		{
			// Objects of an earlier run are only marked destroyed, with no OnDisable or OnDestroy,
			// unlike Unity, which sends those messages when objects go away.
			foreach (GameObject go in sceneObjects.ToArray()) go.MarkDestroyed();
			sceneObjects.Clear(); pending.Clear(); timers.Clear(); coroutines.Clear(); destroyQueue.Clear();
			pendingLoad = -1; pendingAsync = null; frame = 0;
			Time.clock = 0; Time.timeScale = 1f;
			PlayerPrefs.Reload(); Input.Reset(); Resources.Clear(); Physics.Reset();
			ErrorCount = 0; Errors.Clear(); QuitRequested = false;
			if (assets != null)
			{
				building = true;
				try { assets(); } catch (Exception e) { Error(e); }
				building = false;
			}
			LoadScene(sceneIndex, false);
		}

		public static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			go.SetAsset(true);
			return go;
		}

		public static void Wait(float seconds)
		{
			// Rounds up to whole 0.02 s frames: Wait(0.05) runs 3 frames, and the 1e-4 slack keeps
			// Wait(0.04) at 2 despite float error.
			int n = (int)Math.Ceiling(seconds / FixedStep - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			// An async load here takes no real time: progress goes 0.3, 0.6, 0.9 over three frames
			// and the scene loads at the start of the fourth.
			if (pendingAsync != null)
			{
				if (pendingAsync.progress < 0.9f) pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
				else { AsyncOperation op = pendingAsync; pendingAsync = null; LoadScene(op.level, true); op.progress = 1f; op.isDone = true; }
			}
			if (pendingLoad >= 0) { int l = pendingLoad; pendingLoad = -1; LoadScene(l, true); }

			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && b.Live()) { b.started = true; Call(b, "Start"); }
			// One FixedUpdate and physics step per frame here, none while timeScale is 0; Unity
			// may run zero or several per frame as real time passes.
			if (Time.timeScale > 0f)
			{
				foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Live()) Call(b, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Live()) Call(b, "Update");
			foreach (NavMeshAgent a in Components<NavMeshAgent>()) if (a.enabled && a.gameObject.activeInHierarchy) a.Step(Time.deltaTime);
			RunTimers();
			RunCoroutines();
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Live()) Call(b, "LateUpdate");
			RunDestroyQueue();
			Input.EndFrame();
			Time.clock += Math.Round(0.02 * Time.timeScale, 9);   // FixedStep * timeScale without float drift
			frame++;
		}

		// ---- scenes ----
		internal static string SceneName(int index) { return scenes.ContainsKey(index) ? scenes[index].Key : null; }
		internal static int SceneIndex(string name)
		{
			foreach (var kv in scenes) if (kv.Value.Key == name) return kv.Key;
			return -1;
		}
		internal static void RequestLoad(int index, string name, AsyncOperation op)
		{
			if (!scenes.ContainsKey(index)) { Error("[error] Level '" + (name ?? index.ToString()) + "' couldn't be loaded: not registered"); if (op != null) op.isDone = true; return; }
			if (op != null) { op.level = index; pendingAsync = op; } else pendingLoad = index;
		}

		static void LoadScene(int index, bool notify)
		{
			if (!scenes.ContainsKey(index)) { Error("[error] Level " + index + " couldn't be loaded: not registered"); return; }
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.transform.root.gameObject.persistent) go.DestroyNow(true);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			try { scenes[index].Value(); } catch (Exception e) { Error(e); }
			building = false;
			List<Component> list = new List<Component>(pending);
			pending.Clear();
			foreach (Component c in list) if (!c.gameObject.isAsset && !c.destroyed && c.gameObject.activeInHierarchy) Awake(c);
			if (notify)
				foreach (Component c in AllComponents())
					if (c is MonoBehaviour && c.awoken && c.gameObject.activeInHierarchy) Call(c, "OnLevelWasLoaded", index);
			Out.WriteLine("[scene] " + scenes[index].Key);
		}

		// ---- life cycle ----
		internal static void Added(IEnumerable<Component> comps)
		{
			foreach (Component c in comps)
			{
				if (c.gameObject.isAsset) continue;
				if (building) pending.Add(c);
				else if (c.gameObject.activeInHierarchy && !c.destroyed) Awake(c);
			}
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
			if (c.IsEnabled() && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static IEnumerable<Component> AllComponents()
		{
			foreach (GameObject go in sceneObjects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed) yield return c;
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (Component c in AllComponents()) { MonoBehaviour b = c as MonoBehaviour; if (b != null) yield return b; }
		}
		internal static IEnumerable<T> Components<T>() where T : Component
		{
			foreach (Component c in AllComponents()) { T t = c as T; if (t != null) yield return t; }
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, int argCount)
		{
			string key = t.FullName + ":" + name + ":" + argCount;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argCount) { m = mi; break; }
			methodCache[key] = m;
			return m;
		}

		// Calls a life-cycle message if the component has it; an IEnumerator result runs as a coroutine.
		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), name, args.Length);
			if (m == null && args.Length > 0) { m = FindMethod(c.GetType(), name, 0); args = new object[0]; }
			if (m == null) return false;
			object r = Invoke(c, m, args);
			IEnumerator e = r as IEnumerator;
			if (e != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
			return true;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Error(e.InnerException ?? e); }
			catch (Exception e) { Error(e); }
			return null;
		}

		internal static void Error(Exception e)
		{
			Error("[error] " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}
		static string FirstFrame(Exception e)
		{
			string s = e.StackTrace ?? "";
			int i = s.IndexOf('\n');
			return (i >= 0 ? s.Substring(0, i) : s).Trim();
		}
		internal static void Error(string text)
		{
			ErrorCount++;
			Errors.Add(text);
			Out.WriteLine(text);
		}

		// ---- timers (Invoke, animation events) ----
		internal static void AddTimer(Object owner, string name, float delay, float rate, Action action)
		{
			timers.Add(new Timer { owner = owner, name = name, due = Time.time + delay, rate = rate, action = action });
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (!timers.Contains(t)) continue;
				if (!t.owner) { timers.Remove(t); continue; }
				if (t.due > Time.time + 1e-4f) continue;
				if (t.rate < 0f) timers.Remove(t);
				else t.due = t.rate > 0f ? t.due + t.rate : Time.time + Time.deltaTime;
				try { t.action(); } catch (Exception e) { Error(e); }
			}
		}

		// ---- coroutines ----
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) { coroutines.Remove(co); continue; }
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.frame == frame) continue;
				object w = co.waiting;
				if (w is WaitForSeconds && ((WaitForSeconds)w).until > Time.time + 1e-4f) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
				Step(co);
			}
		}

		internal static void Step(Coroutine co)
		{
			co.frame = frame;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Error(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object w = co.routine.Current;
			WaitForSeconds ws = w as WaitForSeconds;
			if (ws != null) ws.until = Time.time + ws.seconds;
			// Any other yielded value, null included, resumes in the next frame's coroutine pass
			// after Update; Unity resumes WaitForEndOfFrame and WaitForFixedUpdate at other points
			// of the frame.
			co.waiting = w;
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		static void RunDestroyQueue()
		{
			foreach (var kv in destroyQueue.ToArray())
			{
				if (kv.Value > Time.time + 1e-4f) continue;
				destroyQueue.Remove(kv);
				Object.DestroyImmediate(kv.Key);
			}
		}
	}
}
