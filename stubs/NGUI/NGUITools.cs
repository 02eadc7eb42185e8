// Stands in for NGUI 2.x NGUITools (static helpers): only the members the game calls.
// Sounds are not played (audio is blank here); SetActiveChildren shows or hides a panel's direct children.
using UnityEngine;

static public class NGUITools
{
	/// <summary>Global volume of the UI sounds (NGUI scales every PlaySound by it).</summary>
	static public float soundVolume { get; set; } = 1f;

	/// <summary>Play a one-shot UI sound: does nothing here (also for a null clip).</summary>
	static public void PlaySound (AudioClip clip)
	{
	}

	/// <summary>Play a one-shot UI sound at volume * soundVolume: does nothing here (also for a null clip).</summary>
	static public void PlaySound (AudioClip clip, float volume)
	{
	}

	/// <summary>SetActive(state) on every direct child of go; go itself is left as it is.</summary>
	static public void SetActiveChildren (GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i)
			t.GetChild(i).gameObject.SetActive(state);
	}
}
