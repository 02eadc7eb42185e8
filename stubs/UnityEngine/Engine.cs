// Stand-in for the Unity engine: the player loop the host drives (Engine), messages by name, coroutines, level
// loading, Application, Time and Resources. Time advances by Engine.FrameStep per frame, never by the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static bool inFrame, building, buildingPrefab;
		static string pendingLevel;
		internal static bool inFixed;
		internal static int frameCount;
		internal static double time, fixedTime, levelStartTime, realtime;
		internal static float deltaTime;

		public const float FrameStep = 0.02f;
		public static bool QuitRequested { get; internal set; }

		// The objects of the scene that are not destroyed, in creation order.
		public static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				foreach (GameObject go in scene.ToArray())
					if (!go.destroyed) yield return go;
			}
		}

		// Forget every object, level and prefab; time, input, platform and quality back to their defaults.
		public static void Reset()
		{
			foreach (GameObject go in scene) MarkDestroyed(go);
			foreach (Object o in resources.Values)
				if (o is GameObject) MarkDestroyed((GameObject)o); else o.destroyed = true;
			scene.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear();
			levels.Clear(); prefabs.Clear(); resources.Clear();
			pendingLevel = null;
			frameCount = 0;
			time = fixedTime = levelStartTime = realtime = 0;
			deltaTime = 0f;
			QuitRequested = false;
			Time.timeScale = 1f;
			Application.Reset();
			Input.Reset();
			QualitySettings.SetQualityLevel(1);
			Random.Reset();
		}

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

		public static void Run(float seconds)
		{
			double end = realtime + seconds - 1e-6;
			while (realtime < end && !QuitRequested) Frame();
		}

		// One frame: time, Start, fixed steps (FixedUpdate + physics), Update, coroutines, LateUpdate, destroys, level.
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			realtime += FrameStep;
			deltaTime = FrameStep * Time.timeScale;
			time += deltaTime;
			Input.NextFrame();
			RunStarts();
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				inFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			RunCoroutines();
			Broadcast("LateUpdate");
			foreach (Object o in destroyQueue) DestroyNow(o);
			destroyQueue.Clear();
			inFrame = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				DoLoad(level);
			}
		}

		// ---- objects ----

		internal static void RegisterObject(GameObject go)
		{
			if (buildingPrefab) go.isTemplate = true;
			else scene.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = Create(type);
			c.m_gameObject = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.isTemplate)
			{
				behaviours.Add(mb);
				if (!building && go.activeInHierarchy) Activate(mb);
			}
			return c;
		}

		static Component Create(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type);
			}
			catch (MissingMethodException)
			{
				// A script with only a constructor taking parameters (Pocket): Unity creates it anyway, running none.
				MonoBehaviour mb = (MonoBehaviour)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				mb.m_enabled = true;
				return mb;
			}
		}

		// Awake, then OnEnable when enabled.
		static void Activate(MonoBehaviour mb)
		{
			mb.awoken = true;
			CallMessage(mb, "Awake", null);
			if (mb.m_enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null);
		}

		// Awake/OnEnable of the behaviours on these objects that are not awake yet, while their object is active.
		static void AwakeAll(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in objects)
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && !mb.destroyed && go.activeInHierarchy) Activate(mb);
				}
		}

		// The GameObjects under go (itself included) whose activeSelf flags are all on from go downwards.
		static List<GameObject> ActiveSubtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			Stack<Transform> stack = new Stack<Transform>();
			stack.Push(go.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (t.gameObject != go && !t.gameObject.m_activeSelf) continue;
				list.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
			return list;
		}

		// Deactivated: its coroutines stop. Activated: Awake/OnEnable the first time, OnEnable after that.
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.destroyed) return;
			foreach (GameObject g in ActiveSubtree(go))
			{
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (!nowActive) StopCoroutines(mb);
					else if (!mb.awoken) Activate(mb);
					else if (mb.m_enabled) CallMessage(mb, "OnEnable", null);
				}
			}
		}

		// A behaviour switched on again gets OnEnable (when it is awake and on an active object).
		internal static void BehaviourEnabled(MonoBehaviour mb)
		{
			if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null);
		}

		// The game instantiates prefab templates only: their copies are new scene objects, awoken when active.
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> clones = new List<Component>();
			GameObject root = CloneTree(original, null, map, clones);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (Component d in clones)
			{
				RemapFields(d, map);
				MonoBehaviour mb = d as MonoBehaviour;
				if (mb != null) behaviours.Add(mb);
			}
			if (root.activeInHierarchy) AwakeAll(ActiveSubtree(root));
			return root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> clones)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_activeSelf = src.m_activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null) g.transform.SetParentRaw(parent);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component d = (Component)c.CloneShallow();
				d.m_gameObject = g;
				g.components.Add(d);
				map[c] = d;
				clones.Add(d);
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g.transform, map, clones);
			return g;
		}

		// Fields that point into the copied hierarchy are pointed at the copies.
		static void RemapFields(Component d, Dictionary<Object, Object> map)
		{
			for (Type t = d.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object o = f.GetValue(d) as Object, copy;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out copy)) f.SetValue(d, copy);
				}
		}

		internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				go.transform.DetachFromParent();
				MarkDestroyed(go);
			}
			else
			{
				// A script (only the LITE build destroys some).
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			scene.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// ---- levels and resources ----

		// Inside a frame: at the end of that frame; outside one (the host's first load, a host tap): at once.
		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else DoLoad(name);
		}

		static void DoLoad(string name)
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			levelStartTime = time;
			building = true;
			levels[name]();
			building = false;
			AwakeAll(scene.ToArray());
		}

		internal static Object LoadResource(string path)
		{
			Object o;
			if (resources.TryGetValue(path, out o)) return o;
			Func<GameObject> build;
			if (prefabs.TryGetValue(path, out build))
			{
				buildingPrefab = true;
				o = build();
				buildingPrefab = false;
			}
			else
			{
				o = path.StartsWith("Sounds/") ? (Object)new AudioClip() : new Texture();
				o.name = path.Substring(path.LastIndexOf('/') + 1);
			}
			resources[path] = o;
			return o;
		}

		// ---- messages ----

		// The most-derived method of that name at any access level with at most one parameter, walking base classes.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Calls m on b (with value when it takes a parameter); exceptions are printed and swallowed, like Unity logs them.
		internal static object Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException, b.GetType().Name + "." + m.Name);
			}
			catch (ArgumentException e)
			{
				LogException(e, b.GetType().Name + "." + m.Name);
			}
			return null;
		}

		// The method of that name on b, if it has one; an IEnumerator result runs as a coroutine.
		static void CallMessage(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return;
			IEnumerator routine = Invoke(b, m, value) as IEnumerator;
			if (routine != null) StartCoroutine(b, routine);
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) CallMessage(mb, name, value);
			}
		}

		// Collision messages reach disabled scripts too, but only on active objects (as in Unity).
		internal static void SendCollisionMessage(GameObject go, string name, Collision collision)
		{
			if (!go.destroyed && go.activeInHierarchy) SendMessage(go, name, collision);
		}

		internal static void SendToAll(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) CallMessage(b, name, null);
		}

		static void Broadcast(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.started && b.m_enabled && b.gameObject.activeInHierarchy) CallMessage(b, name, null);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || !b.awoken || b.started || !b.m_enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				CallMessage(b, "Start", null);
			}
		}

		internal static void LogException(Exception e, string where)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
			if (e.StackTrace == null) return;
			int shown = 0;
			foreach (string line in e.StackTrace.Split('\n'))
			{
				if (line.Contains("System.Reflection.") || line.Contains("InvokeStub_")) continue;
				Console.Error.WriteLine(line.TrimEnd());
				if (++shown == 4) break;
			}
		}

		// ---- coroutines ----

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
		}

		// Runs the routine to its next yield: WaitForSeconds waits that long, anything else one frame.
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				LogException(e, c.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (!more) c.done = true;
			if (c.done) return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.yieldFrame = frameCount;
			c.until = wait != null ? (inFixed ? fixedTime : time) + wait.seconds : double.NegativeInfinity;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.yieldFrame < frameCount && time + 1e-5 >= c.until) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int yieldFrame;
		internal double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		WP8Player = 21
	}

	public static class Application
	{
		internal static void Reset()
		{
			platform = RuntimePlatform.WindowsPlayer;
			loadedLevelName = "";
		}

		public static RuntimePlatform platform { get; private set; } = RuntimePlatform.WindowsPlayer;
		public static void SetPlatform(RuntimePlatform value) { platform = value; }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; } = "";

		// Inside a frame: at the end of that frame; outside one (the host's first load): at once.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit");
		}
	}

	public static class Time
	{
		public static float time { get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); } }
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.deltaTime; } }
		public static float timeSinceLevelLoad
		{
			get { return (float)((Engine.inFixed ? Engine.fixedTime : Engine.time) - Engine.levelStartTime); }
		}
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Resources
	{
		// The prefab template the host registered for the path, else a blank AudioClip ("Sounds/...") or Texture.
		public static Object Load(string path) { return Engine.LoadResource(path); }
	}
}
