// Stand-in for the InControl input plug-in's InputManager, written for this project from the way the game calls it.
namespace InControl
{
	public static class InputManager
	{
		// No game pad is attached here, so the active device is one whose controls stay at rest.
		public static readonly InputDevice ActiveDevice = new InputDevice();

		public static void Setup()
		{
		}

		public static void Update()
		{
			ActiveDevice.Update();
		}
	}
}
