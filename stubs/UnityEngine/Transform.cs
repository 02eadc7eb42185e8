// Stand-in for the Unity engine: Transform (parent/children, local and world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position, rotation and scale are worked out afresh on each read by walking up the
	/// parent chain, and the world setters turn a value back into local terms through the parent.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Like Unity's parent setter: the world position, rotation and (as far as it can) scale stay.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				DetachFromParent();
				m_parent = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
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

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		// About the world axes: the game only rotates with Space.World.
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			// The relativeTo argument is ignored, so Space.Self also turns about the world axes
			// here, whereas Unity turns about the object's own axes.
			rotation = Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 f = worldPosition - position;
			if (f != Vector3.zero) rotation = Quaternion.LookRotation(f, worldUp);
		}
	}
}
