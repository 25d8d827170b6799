// Stand-in for the Unity engine's Screen and Resolution, written for this project from the way the game calls them.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
		public static Resolution[] resolutions
		{
			get
			{
				// This is a fixed list, whereas Unity reports the modes the display supports.
				return new[] { Mode(640, 480), Mode(800, 600), Mode(1024, 768), Mode(1280, 720), Mode(1920, 1080) };
			}
		}
		public static Resolution currentResolution { get { return Mode(width, height); } }
		static Resolution Mode(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			SetResolution(1280, 720, false);
			showCursor = true;
		}
	}
}
