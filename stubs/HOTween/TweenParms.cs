// Stand-in for the HOTween tweening plug-in's TweenParms, written for this project from the way the game calls it.
using System;
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal struct PropSpec
		{
			public string name;
			public object value;
			public bool relative;
		}

		internal readonly List<PropSpec> props = new List<PropSpec>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal LoopType loopType;
		internal float delay;
		internal Action onComplete;
		internal UpdateType updateType;

		public TweenParms Prop(string property, object endValue)
		{
			props.Add(new PropSpec { name = property, value = endValue });
			return this;
		}

		public TweenParms NewProp(string property, object endValue)
		{
			props.Clear();
			return Prop(property, endValue);
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms Loops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}

		public TweenParms Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		public TweenParms OnComplete(Action callback)
		{
			onComplete = callback;
			return this;
		}

		public TweenParms UpdateType(UpdateType type)
		{
			updateType = type;
			return this;
		}
	}
}
