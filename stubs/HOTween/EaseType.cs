// Stand-in for the HOTween tweening plug-in's EaseType, LoopType and UpdateType, and its ease curves, written for this project from the way the game calls them.
using System;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseInOutSine,
		EaseInQuart,
		EaseOutQuint,
		EaseInExpo,
		EaseOutExpo,
		EaseInBack,
		EaseOutBack
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum UpdateType
	{
		Update,
		TimeScaleIndependentUpdate
	}

	// Eased progress (0 at t = 0, 1 at t = 1) for a normalised time t.
	internal static class Eases
	{
		const float Overshoot = 1.70158f;

		internal static float Get(EaseType ease, float t)
		{
			float u = 1 - t;
			switch (ease)
			{
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return 1 - u * u;
				case EaseType.EaseInOutSine: return 0.5f * (1 - MathF.Cos(MathF.PI * t));
				case EaseType.EaseInQuart: return t * t * t * t;
				case EaseType.EaseOutQuint: return 1 - u * u * u * u * u;
				case EaseType.EaseInExpo: return MathF.Pow(2, 10 * (t - 1));
				case EaseType.EaseOutExpo: return 1 - MathF.Pow(2, -10 * t);
				case EaseType.EaseInBack: return t * t * ((Overshoot + 1) * t - Overshoot);
				case EaseType.EaseOutBack: return 1 - u * u * ((Overshoot + 1) * u - Overshoot);
				default: return t;
			}
		}
	}
}

namespace Holoville.HOTween.Core.Easing
{
	public static class Cubic
	{
		// Cubic in for the first half of duration, cubic out for the second.
		public static float EaseInOut(float time, float startValue, float changeValue, float duration)
		{
			float t = time / (duration / 2);
			if (t < 1)
				return changeValue / 2 * t * t * t + startValue;
			t -= 2;
			return changeValue / 2 * (t * t * t + 2) + startValue;
		}
	}
}
