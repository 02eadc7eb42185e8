// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour) with
// Unity's rules: destroyed objects compare equal to null, Destroy is deferred to the end of the frame, Instantiate
// deep-copies a hierarchy, Component.name is its GameObject's name, messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}
		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return this == (other as Object) && (other is Object || other == null); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		// At the end of the frame (or of the next frame when called outside one); null is tolerated.
		public static void Destroy(Object obj)
		{
			if (obj) Engine.QueueDestroy(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (obj) Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keepOnLoad = true;
		}

		internal Object CloneShallow() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool isTemplate;
		internal bool keepOnLoad;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.Attach(this);
			components.Add(m_transform);
			Engine.RegisterObject(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public int layer { get; set; }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
					if (!t.gameObject.m_activeSelf) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}
		// Unity 4: self if active, then the children depth first, only objects active in hierarchy.
		public T GetComponentInChildren<T>()
		{
			if (activeInHierarchy)
			{
				T self = GetComponent<T>();
				if (self != null) return self;
			}
			foreach (Transform child in m_transform)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value);
		}
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null);
		}

		// Active objects only; "A/B" matches an object B whose parent is A ("/A/B": A must be a root).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				for (; i >= 0 && t != null && t.gameObject.name == parts[i]; i--) t = t.parent;
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal virtual void Attach(GameObject go) { m_gameObject = go; }
		// Called on a fresh copy made by Instantiate, after its fields were copied and remapped.
		internal virtual void AfterClone() { }

		internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
		internal override void SetName(string value)
		{
			if (m_gameObject != null) m_gameObject.name = value; else base.SetName(value);
		}

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { return m_gameObject == null ? default(T) : m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject == null ? new T[0] : m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>()
		{
			return m_gameObject == null ? default(T) : m_gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (m_gameObject != null) Engine.SendMessage(m_gameObject, methodName, value);
		}
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			if (m_gameObject != null) Engine.SendMessage(m_gameObject, methodName, null);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		internal override void Attach(GameObject go) { base.Attach(go); m_enabled = true; }

		// Disabling stops Update, FixedUpdate and LateUpdate (and a pending Start); OnEnable/OnDisable as it turns.
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) Engine.BehaviourEnabled(mb, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public MonoBehaviour() { }

		internal override void AfterClone() { awoken = false; started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		// Any access level, most-derived first; the method must return IEnumerator.
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object r = Engine.Invoke(this, m, value);
			return r is IEnumerator ? StartCoroutine((IEnumerator)r) : null;
		}

		public static void print(object message) { Console.WriteLine(message); }
	}
}
