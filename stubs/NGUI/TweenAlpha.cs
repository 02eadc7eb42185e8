// Stands in for NGUI 2.x TweenAlpha: tweens the alpha of the widget on its object (or its first child widget).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	override protected void OnUpdate (float factor, bool isFinished)
	{
		UIWidget w = Widget();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}

	UIWidget Widget ()
	{
		if (mWidget == null) mWidget = FindWidget(transform);
		return mWidget;
	}

	/// <summary>The widget on t, else the first one among its children, depth first (inactive ones too).</summary>
	static UIWidget FindWidget (Transform t)
	{
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null) return w;
		for (int i = 0, imax = t.childCount; i < imax; ++i)
		{
			w = FindWidget(t.GetChild(i));
			if (w != null) return w;
		}
		return null;
	}
}
