// Stands in for NGUI 2.x UISlider: a 0..1 value that reports it by message when it starts and when it changes (no
// thumb or drawing).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>Object told about the value (the host wires one to every slider with a functionName).</summary>
	public GameObject eventReceiver;

	/// <summary>Method called with the float value; nothing is sent when null or empty.</summary>
	public string functionName;

	float mValue = 1f;

	/// <summary>Value 0..1 (values under 0.001 become 0). Setting a different value sends functionName.</summary>
	public float sliderValue
	{
		get { return mValue; }
		set { Set(value); }
	}

	void Start ()
	{
		Set(mValue, true);
	}

	void Set (float input, bool force = false)
	{
		float val = Mathf.Clamp01(input);
		if (val < 0.001f) val = 0f;
		if (val == mValue && !force) return;
		mValue = val;

		if (!string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mValue);
	}
}
