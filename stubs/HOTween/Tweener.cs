// Stand-in for the HOTween tweening plug-in's Tweener, written for this project from the way the game calls it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : TweenBase
	{
		class Prop
		{
			public MemberInfo member;
			public object end, start, change;
			public bool relative;
		}

		internal readonly object target;
		readonly float _duration;
		readonly EaseType _ease;
		readonly int _loops;
		readonly LoopType _loopType;
		readonly Action _onComplete;
		readonly List<Prop> _props = new List<Prop>();
		float _delayLeft, _elapsed;
		bool _started;

		public bool isComplete { get; private set; }

		internal Tweener(object target, float duration, TweenParms p)
		{
			this.target = target;
			_duration = duration;
			_ease = p.ease;
			_loops = p.loops;
			_loopType = p.loopType;
			_delayLeft = p.delay;
			_onComplete = p.onComplete;
			updateType = p.updateType;
			foreach (var s in p.props)
				_props.Add(new Prop { member = FindMember(target.GetType(), s.name), end = s.value, relative = s.relative });
		}

		internal float Length
		{
			get { return _loops < 0 ? float.PositiveInfinity : _duration * _loops; }
		}

		internal bool Alive
		{
			get { return !killed && !isComplete && !(target is UnityEngine.Object o && o == null); }
		}

		internal override bool Step(float dt)
		{
			if (!Alive)
				return false;
			if (_delayLeft > 0)
			{
				_delayLeft -= dt;
				if (_delayLeft > 0)
					return true;
				dt = -_delayLeft;
				_delayLeft = 0;
			}
			if (_elapsed + dt >= Length)
			{
				Finish();
				return false;
			}
			Goto(_elapsed + dt);
			return true;
		}

		// Sets every property to its value at time t (delay excluded).
		internal void Goto(float t)
		{
			if (!_started)
				Begin();
			_elapsed = t;
			float c = _duration > 0 ? t / _duration : _loops;
			int cycle = (int)c;
			float pos = c - cycle;
			if (_loops > 0 && cycle >= _loops)
			{
				cycle = _loops - 1;
				pos = 1;
			}
			if (_loopType == LoopType.Yoyo && cycle % 2 == 1)
				pos = 1 - pos;
			float e = pos <= 0 ? 0 : pos >= 1 ? 1 : Eases.Get(_ease, pos);
			foreach (var p in _props)
				SetValue(p.member, target, Add(p.start, p.change, e));
		}

		internal void Finish()
		{
			if (_loops < 0)
			{
				killed = true;
				return;
			}
			Goto(Length);
			isComplete = true;
			if (_onComplete != null)
				_onComplete();
		}

		void Begin()
		{
			_started = true;
			foreach (var p in _props)
			{
				p.start = GetValue(p.member, target);
				object end = p.start is float || p.start is double ? Convert.ChangeType(p.end, p.start.GetType()) : p.end;
				p.change = p.relative ? end : Add(end, p.start, -1);
			}
		}

		// a + b * k for the tweenable value types.
		static object Add(object a, object b, float k)
		{
			switch (a)
			{
				case float f: return f + (float)b * k;
				case double d: return d + (double)b * k;
				case Vector2 v2: return v2 + (Vector2)b * k;
				case Vector3 v3: return v3 + (Vector3)b * k;
				// Any type other than float, double, Vector2 or Vector3 lands here, so an int,
				// Quaternion or Rect member throws InvalidCastException, whereas HOTween also
				// tweens those types.
				default: return (Color)a + (Color)b * k;
			}
		}

		static MemberInfo FindMember(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (var t = type; t != null; t = t.BaseType)
			{
				MemberInfo m = (MemberInfo)t.GetProperty(name, flags) ?? t.GetField(name, flags);
				if (m != null)
					return m;
			}
			throw new MissingMemberException(type.Name, name);
		}

		static object GetValue(MemberInfo m, object obj)
		{
			return m is PropertyInfo p ? p.GetValue(obj) : ((FieldInfo)m).GetValue(obj);
		}

		static void SetValue(MemberInfo m, object obj, object value)
		{
			if (m is PropertyInfo p)
				p.SetValue(obj, value);
			else
				((FieldInfo)m).SetValue(obj, value);
		}
	}
}
