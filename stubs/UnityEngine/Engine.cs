// Stand-in for the Unity engine: the player loop the host drives (Engine), messages by name, coroutines, level
// loading, Application, Time and Resources. Time advances by Engine.FrameStep per frame, never by the wall clock.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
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
		static readonly ConcurrentDictionary<(Type, string), MethodInfo> methods = new ConcurrentDictionary<(Type, string), MethodInfo>();

		static bool inFrame, loading, building, buildingPrefab;
		static string pendingLevel;
		internal static bool inFixed;
		internal static int frameCount;
		internal static double time, fixedTime, levelStartTime, realtime;
		internal static float deltaTime;

		public static float FrameStep { get; set; } = 0.02f;
		public static bool QuitRequested { get; set; }

		public static IEnumerable<GameObject> SceneObjects { get { return Live(); } }

		// Forget every object, level and prefab; time, input, screen, platform and quality back to their defaults.
		public static void Reset()
		{
			foreach (GameObject go in scene) MarkDestroyed(go);
			foreach (Object o in resources.Values)
				if (o is GameObject) MarkDestroyed((GameObject)o); else if (!ReferenceEquals(o, null)) o.destroyed = true;
			scene.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear();
			levels.Clear(); prefabs.Clear(); resources.Clear();
			inFrame = loading = building = buildingPrefab = inFixed = false;
			pendingLevel = null;
			frameCount = 0;
			time = fixedTime = levelStartTime = realtime = 0;
			deltaTime = 0f;
			FrameStep = 0.02f;
			QuitRequested = false;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Application.Reset();
			Input.Reset();
			Screen.SetResolution(1024, 768, true);
			QualitySettings.SetQualityLevel(1);
			PlayerPrefs.DropCache();
			Random.Reset();
			Physics.Reset();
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
			if (inFrame) throw new InvalidOperationException("Engine.Frame() called inside a frame");
			inFrame = true;
			try
			{
				frameCount++;
				realtime += FrameStep;
				deltaTime = FrameStep * Time.timeScale;
				time += deltaTime;
				Input.NextFrame();
				RunStarts();
				float fdt = Time.fixedDeltaTime;
				while (fdt > 0f && fixedTime + fdt <= time + 1e-6)
				{
					fixedTime += fdt;
					inFixed = true;
					Broadcast("FixedUpdate");
					Physics.Step(fdt);
					inFixed = false;
				}
				RunStarts();
				Broadcast("Update");
				RunCoroutines();
				Broadcast("LateUpdate");
				while (destroyQueue.Count > 0)
				{
					Object[] batch = destroyQueue.ToArray();
					destroyQueue.Clear();
					foreach (Object o in batch) DestroyNow(o);
				}
			}
			finally
			{
				inFrame = false;
				inFixed = false;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				DoLoad(level);
			}
		}

		// ---- objects ----

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed) yield return go;
		}

		internal static void RegisterObject(GameObject go)
		{
			if (buildingPrefab) go.isTemplate = true;
			else scene.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = Create(type);
			c.Attach(go);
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
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				// A script with only a constructor taking parameters (Unity creates it anyway).
				return (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		// Awake, then OnEnable when enabled.
		static void Activate(MonoBehaviour mb)
		{
			mb.awoken = true;
			CallMessage(mb, "Awake", null);
			if (mb.m_enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null);
		}

		// Awake/OnEnable of everything in the scene that is active and not yet awake (after a level builder).
		static void AwakePending()
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && !mb.destroyed && go.activeInHierarchy) Activate(mb);
				}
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

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isTemplate || go.destroyed) return;
			foreach (GameObject g in ActiveSubtree(go))
			{
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (nowActive)
					{
						if (building) continue;
						if (!mb.awoken) Activate(mb);
						else if (mb.m_enabled) CallMessage(mb, "OnEnable", null);
					}
					else
					{
						StopCoroutines(mb);
						if (mb.awoken && mb.m_enabled) CallMessage(mb, "OnDisable", null);
					}
				}
			}
		}

		internal static void BehaviourEnabled(MonoBehaviour mb, bool on)
		{
			GameObject go = mb.gameObject;
			if (go == null || go.isTemplate || mb.destroyed || !mb.awoken || !go.activeInHierarchy) return;
			CallMessage(mb, on ? "OnEnable" : "OnDisable", null);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			if (src == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = new List<GameObject>(), made = new List<GameObject>();
			GameObject root = CloneTree(src, null, map, sources, made);
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			List<Component> clones = new List<Component>();
			for (int i = 0; i < made.Count; i++)
			{
				foreach (Component c in sources[i].components)
				{
					if (c is Transform || c.destroyed) continue;
					Component d = (Component)c.CloneShallow();
					d.m_gameObject = made[i];
					made[i].components.Add(d);
					map[c] = d;
					clones.Add(d);
				}
			}
			foreach (Component d in clones)
			{
				RemapFields(d, map);
				d.AfterClone();
				MonoBehaviour mb = d as MonoBehaviour;
				if (mb != null && !root.isTemplate) behaviours.Add(mb);
			}
			if (!building && !root.isTemplate && root.activeInHierarchy)
				foreach (GameObject g in ActiveSubtree(root))
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.awoken && !mb.destroyed && g.activeInHierarchy) Activate(mb);
					}
			return map[original];
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<GameObject> sources, List<GameObject> made)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_activeSelf = src.m_activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			sources.Add(src);
			made.Add(g);
			if (parent != null) g.transform.SetParentRaw(parent.transform);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g, map, sources, made);
			return g;
		}

		static readonly ConcurrentDictionary<Type, FieldInfo[]> cloneFields = new ConcurrentDictionary<Type, FieldInfo[]>();

		// Fields that point into the copied hierarchy are pointed at the copies; arrays and lists are copied.
		static void RemapFields(Component d, Dictionary<Object, Object> map)
		{
			FieldInfo[] fields = cloneFields.GetOrAdd(d.GetType(), t =>
			{
				List<FieldInfo> list = new List<FieldInfo>();
				for (; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) list.Add(f);
				return list.ToArray();
			});
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(d);
				object r = Remap(v, map);
				if (!ReferenceEquals(v, r)) f.SetValue(d, r);
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType && a.Rank == 1)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}

		internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				if (!go.isTemplate) SendDestroyMessages(go, active);
				go.transform.DetachFromParent();
				MarkDestroyed(go);
				Compact();
				return;
			}
			Component c = o as Component;
			if (c is Transform)
			{
				Console.Error.WriteLine("Destroying the transform component is not allowed.");
				return;
			}
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.gameObject != null && !mb.gameObject.isTemplate)
				{
					StopCoroutines(mb);
					if (mb.awoken && mb.m_enabled && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnDisable", null);
					if (mb.awoken) CallMessage(mb, "OnDestroy", null);
				}
				c.destroyed = true;
				if (c.gameObject != null) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
				Compact();
				return;
			}
			o.destroyed = true;
		}

		static void SendDestroyMessages(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				StopCoroutines(mb);
				if (mb.awoken && mb.m_enabled && active) CallMessage(mb, "OnDisable", null);
				if (mb.awoken) CallMessage(mb, "OnDestroy", null);
			}
			foreach (Transform child in go.transform.children.ToArray())
				SendDestroyMessages(child.gameObject, active && child.gameObject.m_activeSelf);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		static void Compact()
		{
			scene.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		// ---- levels and resources ----

		internal static void LoadLevel(string name)
		{
			if (inFrame || loading) pendingLevel = name;
			else DoLoad(name);
		}

		static void DoLoad(string name)
		{
			Action build;
			if (!levels.TryGetValue(name, out build))
			{
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loading = true;
			try
			{
				foreach (GameObject go in scene.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				Application.loadedLevelName = name;
				levelStartTime = time;
				building = true;
				try { build(); }
				catch (Exception e) { LogException(e, "level builder '" + name + "'"); }
				finally { building = false; }
				AwakePending();
			}
			finally
			{
				loading = false;
			}
		}

		internal static Object LoadResource(string path)
		{
			Object o;
			if (resources.TryGetValue(path, out o) && o) return o;
			Func<GameObject> build;
			if (prefabs.TryGetValue(path, out build))
			{
				bool was = buildingPrefab;
				buildingPrefab = true;
				try { o = build(); }
				finally { buildingPrefab = was; }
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
			return methods.GetOrAdd((type, name), key =>
			{
				for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == key.Item2 && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) return m;
				return null;
			});
		}

		// Calls m on b (with value when it takes a parameter); exceptions are printed and swallowed, like Unity logs them.
		internal static object Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object a = value;
				if (a == null) a = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(a) && a is IConvertible && pt.IsPrimitive)
				{
					try { a = Convert.ChangeType(a, pt, CultureInfo.InvariantCulture); } catch (Exception) { }
				}
				args = new object[] { a };
			}
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e, b.GetType().Name + "." + m.Name);
			}
			catch (ArgumentException e)
			{
				LogException(e, b.GetType().Name + "." + m.Name);
			}
			return null;
		}

		static void CallMessage(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null) CallMessage(b, m, value);
		}

		static void CallMessage(MonoBehaviour b, MethodInfo m, object value)
		{
			IEnumerator routine = Invoke(b, m, value) as IEnumerator;
			if (routine != null) StartCoroutine(b, routine);
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			if (go.destroyed || go.isTemplate) return;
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
			{
				if (b.destroyed || !b.started || !b.m_enabled || !b.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(b.GetType(), name);
				if (m != null) CallMessage(b, m, null);
			}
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

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.destroyed || owner.gameObject == null || owner.gameObject.isTemplate || !owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				LogException(e, c.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				if (c.waiters != null)
					foreach (Coroutine w in c.waiters.ToArray())
						if (!w.done && OwnerAlive(w)) Step(w);
				return;
			}
			object y = c.routine.Current;
			c.yieldFrame = frameCount;
			c.until = double.NegativeInfinity;
			c.waitingOn = null;
			WaitForSeconds wait = y as WaitForSeconds;
			Coroutine other = y as Coroutine;
			if (wait != null) c.until = (inFixed ? fixedTime : time) + wait.seconds;
			else if (other != null && !other.done)
			{
				c.waitingOn = other;
				if (other.waiters == null) other.waiters = new List<Coroutine>();
				other.waiters.Add(c);
			}
		}

		static bool OwnerAlive(Coroutine c)
		{
			return !c.owner.destroyed && c.owner.gameObject != null && !c.owner.gameObject.destroyed && c.owner.gameObject.activeInHierarchy;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!OwnerAlive(c)) { c.done = true; continue; }
				if (c.waitingOn != null && !c.waitingOn.done) continue;
				if (c.yieldFrame >= frameCount || time + 1e-5 < c.until) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int yieldFrame;
		internal double until;
		internal Coroutine waitingOn;
		internal List<Coroutine> waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		MetroPlayerX86 = 18,
		MetroPlayerX64 = 19,
		MetroPlayerARM = 20,
		WP8Player = 21,
		BB10Player = 22
	}

	public static class Application
	{
		static RuntimePlatform m_platform = RuntimePlatform.WindowsPlayer;

		internal static void Reset()
		{
			m_platform = RuntimePlatform.WindowsPlayer;
			loadedLevelName = "";
			targetFrameRate = -1;
		}

		public static RuntimePlatform platform { get { return m_platform; } }
		public static void SetPlatform(RuntimePlatform value) { m_platform = value; }
		public static int targetFrameRate { get; set; } = -1;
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
		static float m_timeScale = 1f;

		public static float time { get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); } }
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.deltaTime; } }
		public static float timeSinceLevelLoad
		{
			get { return (float)Math.Max(0.0, (Engine.inFixed ? Engine.fixedTime : Engine.time) - Engine.levelStartTime); }
		}
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale
		{
			get { return m_timeScale; }
			set { m_timeScale = value < 0f ? 0f : value; }
		}
	}

	public static class Resources
	{
		// The prefab template the host registered for the path, else a blank AudioClip ("Sounds/...") or Texture.
		public static Object Load(string path) { return Engine.LoadResource(path); }
	}
}
