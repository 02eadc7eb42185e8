// Stands in for NGUI 2.x UICenterOnChild (on the grid of a scrolled, clipped UIPanel): picks the active child
// nearest to the centre of the panel's clip area and scrolls the panel to it at once (NGUI springs it there).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	/// <summary>The child that is centred (null when the object has no active child).</summary>
	public GameObject centeredObject { get; private set; }

	void OnEnable () { Recenter(); }

	void Start () { Recenter(); }

	/// <summary>
	/// Centre on the active child nearest to the clip centre (clipRange x,y in the panel's space). The panel
	/// is moved like an NGUI drag: its localPosition by -offset and its clipRange centre by +offset.
	/// </summary>
	public void Recenter ()
	{
		Transform trans = transform;
		UIPanel panel = FindPanel();
		Transform pt = panel.transform;
		Vector4 clip = panel.clipRange;
		Vector3 centre = new Vector3(clip.x, clip.y, 0f);

		float min = float.MaxValue;
		Transform closest = null;
		Vector3 closestPos = Vector3.zero;

		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			Vector3 p = PositionIn(t, pt);
			Vector3 d = p - centre;
			d.z = 0f;
			float sqrDist = d.sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
				closestPos = p;
			}
		}

		centeredObject = closest == null ? null : closest.gameObject;
		if (closest == null) return;

		Vector3 offset = closestPos - centre;
		offset.z = 0f;
		pt.localPosition = pt.localPosition - offset;
		clip.x += offset.x;
		clip.y += offset.y;
		panel.clipRange = clip;
	}

	/// <summary>The nearest UIPanel above this object (the grid always has one).</summary>
	UIPanel FindPanel ()
	{
		Transform t = transform;
		while (t.GetComponent<UIPanel>() == null) t = t.parent;
		return t.GetComponent<UIPanel>();
	}

	/// <summary>Position of t's origin in the space of ancestor `space` (rotation ignored, scale kept).</summary>
	static Vector3 PositionIn (Transform t, Transform space)
	{
		Vector3 p = t.localPosition;
		for (Transform parent = t.parent; parent != null && parent != space; parent = parent.parent)
			p = parent.localPosition + Vector3.Scale(parent.localScale, p);
		return p;
	}
}
