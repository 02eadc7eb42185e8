// Stands in for NGUI 2.x TweenAlpha: tweens the alpha of the widget on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	override protected void OnUpdate (float factor)
	{
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
		mWidget.alpha = Mathf.Lerp(from, to, factor);
	}
}
