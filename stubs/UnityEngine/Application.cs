// Stand-in for the Unity engine's Application and Time, written for this project from the way the game calls them.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		public static bool isPlaying { get; internal set; }
		/// <summary>
		/// Always reports a Windows player, whatever the host, while Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Player.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Player.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Player.QueueLoad(name, true); }
		public static void Quit() { Player.Quit(); }
		/// <summary>
		/// Only logs the address, whereas Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float frame)
		{
			frameCount++;
			deltaTime = frame * timeScale;
			time += deltaTime;
			// Grows only by the frame lengths passed to Advance, not by wall-clock time as in
			// Unity.
			realtimeSinceStartup += frame;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
