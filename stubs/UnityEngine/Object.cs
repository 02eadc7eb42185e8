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
			set { m_name = value; }
		}
		internal virtual string GetName() { return m_name; }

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

		// The game instantiates the prefabs it loads with Resources.Load (GameObjects).
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate((GameObject)original, position, rotation);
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
		// The game keeps root GameObjects.
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keepOnLoad = true;
		}

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool isTemplate;
		internal bool keepOnLoad;

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			components.Add(m_transform);
			Engine.RegisterObject(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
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

		// A missing receiver is ignored (every sender passes SendMessageOptions.DontRequireReceiver in Unity).
		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value);
		}

		// The first active object of that name (the game looks up plain names, no paths).
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects)
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects)
				if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal override string GetName() { return m_gameObject.name; }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public string tag { set { m_gameObject.tag = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		// Disabling stops Update, FixedUpdate and LateUpdate (and a pending Start); enabling sends OnEnable.
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (value && this is MonoBehaviour) Engine.BehaviourEnabled((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		// A method of any access level returning IEnumerator, most-derived first.
		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, (IEnumerator)Engine.Invoke(this, Engine.FindMethod(GetType(), methodName), null));
		}

		public static void print(object message) { Console.WriteLine(message); }
	}
}
