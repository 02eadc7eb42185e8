// Stands in for NGUI 2.x TweenRotation: tweens transform.localRotation between two Euler angle sets.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	override protected void OnUpdate (float factor)
	{
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}
}
