// Stands in for NGUI 2.x UIButtonMessage: on its trigger (a click by default, or the press/release of a
// tap) sends functionName to target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	/// <summary>Object that receives the message; the button's own object when null.</summary>
	public GameObject target;

	/// <summary>Method called on the target (SendMessage rules); nothing is sent when null or empty.</summary>
	public string functionName;

	public Trigger trigger = Trigger.OnClick;

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnPress (bool isPressed)
	{
		if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = (target != null) ? target : gameObject;
		receiver.SendMessage(functionName, gameObject);
	}
}
