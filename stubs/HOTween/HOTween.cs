// Stand-in for the HOTween tweening plug-in's HOTween entry point, written for this project from the way the game calls it.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		internal static readonly List<TweenBase> tweens = new List<TweenBase>();
		static HOTweenDriver _driver;

		public static void Init(bool permanentInstance)
		{
			EnsureDriver();
		}

		static void EnsureDriver()
		{
			if (_driver != null)
				return;
			var go = new GameObject("HOTween");
			Object.DontDestroyOnLoad(go);
			_driver = go.AddComponent<HOTweenDriver>();
		}

		internal static void Add(TweenBase t)
		{
			EnsureDriver();
			tweens.Add(t);
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var t = new Tweener(target, duration, parms);
			Add(t);
			return t;
		}

		public static Tweener To(object target, float duration, string property, object endValue, bool isRelative)
		{
			var parms = new TweenParms();
			parms.props.Add(new TweenParms.PropSpec { name = property, value = endValue, relative = isRelative });
			return To(target, duration, parms);
		}

		// Jumps the target's tweens to their end and fires OnComplete; endless ones are just killed.
		public static void Complete(object target)
		{
			foreach (var t in Of(target))
			{
				tweens.Remove(t);
				t.Finish();
			}
		}

		public static void Kill(object target)
		{
			foreach (var t in Of(target))
			{
				tweens.Remove(t);
				t.killed = true;
			}
		}

		static List<Tweener> Of(object target)
		{
			var list = new List<Tweener>();
			foreach (var t in tweens)
				if (t is Tweener tw && tw.target == target)
					list.Add(tw);
			return list;
		}
	}

	// The hidden per-frame driver, kept across scene loads.
	internal class HOTweenDriver : MonoBehaviour
	{
		float _lastRealtime = Time.realtimeSinceStartup;

		void Update()
		{
			float now = Time.realtimeSinceStartup, real = now - _lastRealtime;
			_lastRealtime = now;
			foreach (var t in HOTween.tweens.ToArray())
				if (!t.Step(t.updateType == UpdateType.TimeScaleIndependentUpdate ? real : Time.deltaTime))
					HOTween.tweens.Remove(t);
		}
	}

	// What the driver steps: a Tweener or a Sequence. Step returns false once it is done.
	public abstract class TweenBase
	{
		internal UpdateType updateType;
		internal bool killed;
		internal abstract bool Step(float dt);
	}
}
