// Stand-in for the InControl input plug-in's InputDevice, written for this project from the way the game calls it.
namespace InControl
{
	// A device with no hardware behind it: each update reads every control as released and centred.
	public class InputDevice
	{
		public readonly InputControl Action1 = new InputControl(), Action4 = new InputControl();
		public readonly InputControl LeftBumper = new InputControl(), RightBumper = new InputControl();
		public readonly InputControl LeftTrigger = new InputControl(), RightTrigger = new InputControl();
		public readonly InputControl RightStickButton = new InputControl();
		public readonly TwoAxisInputControl LeftStick = new TwoAxisInputControl(), RightStick = new TwoAxisInputControl();
		public readonly TwoAxisInputControl DPad = new TwoAxisInputControl();
		readonly InputControl _menu = new InputControl();

		public bool MenuWasPressed
		{
			get { return _menu.WasPressed; }
		}

		internal void Update()
		{
			foreach (var c in new[] { Action1, Action4, LeftBumper, RightBumper, LeftTrigger, RightTrigger, RightStickButton, _menu })
				c.Update(0);
			foreach (var s in new[] { LeftStick, RightStick, DPad })
				s.Update(0, 0);
		}
	}
}
