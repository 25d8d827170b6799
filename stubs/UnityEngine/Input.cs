// Stand-in for the Unity engine's Input, KeyCode and Touch, written for this project from the way the
// game calls them. The host sets keys, buttons, mouse position and axes between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// held: seen as pressed; down/up: edges shown for one frame; release: let go before its press was seen.
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(),
			up = new HashSet<KeyCode>(), release = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// This is always 0 because touches are never reported, so GetTouch throws for every index.
		/// </summary>
		public static int touchCount { get { return 0; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		/// <summary>
		/// An axis the host has not set this frame reads 0, whereas Unity throws for an axis name
		/// not defined in its input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				if (held.Add(key)) down.Add(key);
				release.Remove(key);
			}
			else if (down.Contains(key)) release.Add(key);
			else if (held.Remove(key)) up.Add(key);
		}
		public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			foreach (var key in release)
			{
				held.Remove(key);
				up.Add(key);
			}
			release.Clear();
			axes.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			up.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
