/*
 * Holds AnimationPlus entries keyed by frameset name, as filled by AnimationContainer. Enumeration
 * yields the stored values, and Default reads the entry named "default", throwing if there is
 * none.
 */
using System.Collections;
using System.Collections.Generic;

public class AnimationPlusSet : IEnumerable<AnimationPlus>
{
	private IDictionary<string, AnimationPlus> _animations;

	public AnimationPlusSet()
	{
		_animations = new Dictionary<string, AnimationPlus>();
	}

	#region IEnumerable<AnimationPlus> implementation

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	#endregion

	#region Public properties

	public AnimationPlus Default
	{
		get { return _animations["default"]; }
	}

	public AnimationPlus this[string name]
	{
		get { return _animations[name]; }
		// Assigning an existing name replaces its entry.
		set { _animations[name] = value; }
	}

	#endregion

	#region Public methods

	public IEnumerator<AnimationPlus> GetEnumerator()
	{
		return _animations.Values.GetEnumerator();
	}

	#endregion
}
