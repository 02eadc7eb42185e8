// Stands in for NGUI 2.x TweenPosition: tweens transform.localPosition from `from` to `to`.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	override protected void OnUpdate (float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
