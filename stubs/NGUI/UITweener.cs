// Stand-in for NGUI's UITweener, written for this project from the way the game calls it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	float mFactor;
	float mLastTime;

	// Applies the tween at eased progress f (0 start, 1 end).
	protected abstract void OnUpdate(float f);

	// Runs on real time, so UI tweens still play while the game's time scale is 0.
	void Update()
	{
		float now = Time.realtimeSinceStartup;
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + (now - mLastTime) / duration) : 1f;
		mLastTime = now;
		Sample(mFactor);
		if (mFactor >= 1f) enabled = false;
	}

	public void Sample(float factor)
	{
		float f = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) f = 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
		else if (method == Method.EaseOut) f = Mathf.Sin(f * Mathf.PI * 0.5f);
		else if (method == Method.EaseInOut) f = 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI);
		OnUpdate(f);
	}

	// Gets or adds the tweener on go and restarts it from the beginning.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.method = Method.Linear;
		tween.mFactor = 0f;
		tween.mLastTime = Time.realtimeSinceStartup;
		tween.enabled = true;
		return tween;
	}

	// A zero duration goes straight to the end value.
	protected void SnapIfInstant()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}
}
