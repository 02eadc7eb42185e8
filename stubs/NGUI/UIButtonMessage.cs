// Stands in for NGUI 2.x UIButtonMessage (OnClick trigger): on a click sends functionName to target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>Object that receives the message; the button's own object when null.</summary>
	public GameObject target;

	/// <summary>Method called on the target (SendMessage rules); nothing is sent when null or empty.</summary>
	public string functionName;

	void OnClick ()
	{
		if (enabled) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = (target != null) ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
