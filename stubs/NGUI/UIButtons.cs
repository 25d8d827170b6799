// Stand-ins for NGUI's UIButtonColor, UIButtonScale and UIButtonSound, written for this project from
// the way the game calls them. They react to the OnHover/OnPress/OnClick messages sent to a button.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;
	bool mStarted;
	Color mDefault;

	void Start()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		// Without a UIWidget the default colour is white. NGUI's UIButtonColor would instead read
		// a renderer's material or a light colour, and otherwise disable itself.
		mDefault = w != null ? w.color : Color.white;
		mStarted = true;
	}

	void OnHover(bool isOver) { if (enabled && mStarted) TweenColor.Begin(tweenTarget, duration, isOver ? hover : mDefault); }

	void OnPress(bool isPressed) { if (enabled && mStarted) TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mDefault); }
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
	bool mStarted;
	Vector3 mScale;

	void Start()
	{
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
		mStarted = true;
	}

	void OnHover(bool isOver) { if (enabled && mStarted) Tween(isOver ? Vector3.Scale(mScale, hover) : mScale); }

	void OnPress(bool isPressed) { if (enabled && mStarted) Tween(isPressed ? Vector3.Scale(mScale, pressed) : mScale); }

	void Tween(Vector3 scale) { TweenScale.Begin(tweenTarget.gameObject, duration, scale).method = UITweener.Method.EaseInOut; }
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	public float pitch = 1f;

	/// <summary>
	/// Only clicks play the clip here. NGUI's UIButtonSound has a trigger setting that can also
	/// pick hover or press events.
	/// </summary>
	void OnClick() { if (enabled) NGUITools.PlaySound(audioClip, volume, pitch); }
}
