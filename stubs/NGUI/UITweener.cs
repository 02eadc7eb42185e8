// Stands in for NGUI 2.x UITweener: the base of the tweens (one-shot style). A tween advances its factor
// over `duration` in Update (real frame time when ignoreTimeScale), samples it, and at the end samples 1,
// disables itself and sends callWhenFinished to eventReceiver; a callback that restarts it keeps it running.
// Unlike NGUI, a tween added to an object stays idle (disabled) until Play: RotatingCamera adds one it never
// plays, which in NGUI would turn the camera toward identity for a second.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut,
	}

	/// <summary>Easing applied to the factor.</summary>
	public Method method = Method.Linear;

	/// <summary>Run on real (unscaled) frame time instead of Time.deltaTime.</summary>
	public bool ignoreTimeScale = true;

	/// <summary>Seconds from start to end.</summary>
	public float duration = 1f;

	/// <summary>Object told when the tween ends.</summary>
	public GameObject eventReceiver;

	/// <summary>Method called on eventReceiver (with this tweener) when the tween ends.</summary>
	public string callWhenFinished;

	float mFactor = 0f;
	bool mForward = true;
	float mLastRealTime = 0f;
	bool mPlayed = false;

	void Awake ()
	{
		// Idle until Play (see the file comment); Play may come first when the object was inactive.
		if (!mPlayed) enabled = false;
	}

	void OnEnable ()
	{
		mLastRealTime = Time.realtimeSinceStartup;
	}

	void Update ()
	{
		float delta;
		if (ignoreTimeScale)
		{
			float now = Time.realtimeSinceStartup;
			delta = now - mLastRealTime;
			mLastRealTime = now;
		}
		else delta = Time.deltaTime;

		float step = (duration > 0f) ? delta / duration : 1000f;
		mFactor += mForward ? step : -step;

		if (mFactor > 1f || mFactor < 0f || (duration <= 0f))
		{
			mFactor = mForward ? 1f : 0f;
			Sample(mFactor);

			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this);

			// Disable unless the callback restarted the tween.
			if ((mFactor == 1f && mForward) || (mFactor == 0f && !mForward))
				enabled = false;
		}
		else Sample(mFactor);
	}

	/// <summary>Apply the eased factor (0..1) to the target.</summary>
	void Sample (float factor)
	{
		float val = Mathf.Clamp01(factor);

		if (method == Method.EaseInOut)
		{
			const float pi2 = Mathf.PI * 2f;
			val = val - Mathf.Sin(val * pi2) / pi2;
		}
		OnUpdate(val);
	}

	/// <summary>Start the tween toward the end (forward) or the start: enable it and sample at once.</summary>
	public void Play (bool forward)
	{
		mForward = forward;
		mPlayed = true;
		enabled = true;
		Sample(mFactor);
	}

	/// <summary>Back to the start (the end when playing backwards), sampled at once; enabled is not changed.</summary>
	public void Reset ()
	{
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor);
	}

	/// <summary>Write the eased factor to the tweened value.</summary>
	abstract protected void OnUpdate (float factor);
}
