// Stands in for NGUI 2.x UICamera (the UI event system): there is no raycasting here; the host names the
// object pressed and released (UICamera.Press/Release), and it gets OnPress and OnClick as an NGUI tap delivers them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The finger goes down on the object called name ("A/B" = child B of A): among several objects of that
	/// name the first (creation order) that is active in hierarchy and whose collider, if it has one, is
	/// enabled gets "OnPress"(true). Returns it, or null when there is none.
	/// </summary>
	static public GameObject Press (string name)
	{
		GameObject go = FindClickable(name);
		Notify(go, "OnPress", true);
		return go;
	}

	/// <summary>The finger comes up from a pressed object: "OnPress"(false), then "OnClick".</summary>
	static public void Release (GameObject go)
	{
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
	}

	/// <summary>Send funcName (with obj) to go, if it is still there.</summary>
	static void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj);
	}

	/// <summary>What a finger on the object called name reaches (see Press), or null.</summary>
	static public GameObject FindClickable (string name)
	{
		string[] path = name.Trim('/').Split('/');

		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			if (!MatchesPath(go, path)) continue;
			Collider col = go.GetComponent<Collider>();
			if (col != null && !col.enabled) continue;
			return go;
		}
		return null;
	}

	/// <summary>The object is called path[last], its parent path[last-1], and so on up the path.</summary>
	static bool MatchesPath (GameObject go, string[] path)
	{
		Transform t = go.transform;
		for (int i = path.Length - 1; i >= 0; --i)
		{
			if (t == null || t.name != path[i]) return false;
			t = t.parent;
		}
		return true;
	}
}
