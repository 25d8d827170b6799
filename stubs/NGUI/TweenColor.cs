// Stand-in for NGUI's TweenColor, written for this project from the way the game calls it.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	// The colour of the object's widget, else its renderer's material, else its light.
	public Color color
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.color;
			if (renderer != null) return renderer.material.color;
			return light != null ? light.color : Color.white;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
			else if (renderer != null) renderer.material.color = value;
			else if (light != null) light.color = value;
		}
	}

	protected override void OnUpdate(float f) { color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = tween.color;
		tween.to = color;
		tween.SnapIfInstant();
		return tween;
	}
}
