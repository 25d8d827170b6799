// Stand-in for the Unity engine's Debug, written for this project from the way the game calls it.
// Lines go to the console; errors and exceptions are counted in ErrorCount.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static int ErrorCount;

		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message)
		{
			ErrorCount++;
			Console.Out.WriteLine("Error: " + message);
		}
		public static void LogException(Exception e)
		{
			ErrorCount++;
			var trace = (e.StackTrace ?? "").Trim().Split('\n')[0].Trim();
			Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + (trace == "" ? "" : " (" + trace + ")"));
		}
	}
}
