// Stand-in for the InControl input plug-in's InputControl and TwoAxisInputControl, written for this project from the way the game calls them.
using UnityEngine;

namespace InControl
{
	// One button or analog axis; pressed while its value is away from zero.
	public class InputControl
	{
		bool _wasPressedLastUpdate;

		public float Value { get; private set; }
		public bool IsPressed { get { return Value != 0; } }
		public bool WasPressed { get { return IsPressed && !_wasPressedLastUpdate; } }
		public bool WasReleased { get { return !IsPressed && _wasPressedLastUpdate; } }

		internal void Update(float value)
		{
			_wasPressedLastUpdate = IsPressed;
			Value = value;
		}
	}

	public class TwoAxisInputControl
	{
		public Vector2 Vector { get; private set; }

		internal void Update(float x, float y)
		{
			Vector = new Vector2(x, y);
		}
	}
}
