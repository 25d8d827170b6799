// Stand-in for the HOTween tweening plug-in's Sequence and SequenceParms, written for this project from the way the game calls them.
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class SequenceParms
	{
	}

	// Plays its appended tweens one after another; an appended tween is driven only by the sequence.
	public class Sequence : TweenBase
	{
		readonly List<KeyValuePair<float, Tweener>> _items = new List<KeyValuePair<float, Tweener>>();
		float _length, _time;
		bool _paused;

		public Sequence(SequenceParms parms)
		{
			HOTween.Add(this);
		}

		public void Append(Tweener tween)
		{
			HOTween.tweens.Remove(tween);
			_items.Add(new KeyValuePair<float, Tweener>(_length, tween));
			_length += tween.Length;
		}

		public void Pause()
		{
			_paused = true;
		}

		internal override bool Step(float dt)
		{
			if (killed)
				return false;
			if (_paused)
				return true;
			_time += dt;
			foreach (var item in _items)
			{
				var t = item.Value;
				if (_time < item.Key || !t.Alive)
					continue;
				if (_time >= item.Key + t.Length)
					t.Finish();
				else
					t.Goto(_time - item.Key);
			}
			return _time < _length;
		}
	}
}
