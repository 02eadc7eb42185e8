// Stand-in for the Unity engine: Transform (parent/children, local and world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Like Unity's parent setter: the world position, rotation and (as far as it can) scale stay.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent) return;
				for (Transform t = value; t != null; t = t.m_parent)
					if (t == this) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				if (m_parent != null) m_parent.children.RemoveAll(c => ReferenceEquals(c, this));
				m_parent = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !wasActive);
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		internal void DetachFromParent()
		{
			if (m_parent != null) m_parent.children.RemoveAll(c => ReferenceEquals(c, this));
			m_parent = null;
		}
		internal void SetParentRaw(Transform p) { m_parent = p; p.children.Add(this); }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		// A direct child by name, or a path "a/b" below this transform.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self) m_localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 f = worldPosition - position;
			if (f != Vector3.zero) rotation = Quaternion.LookRotation(f, worldUp);
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
	}
}
