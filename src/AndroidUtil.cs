/*
 * Reports Android menu and back presses, checking the platform once at class load so other
 * platforms always get false.
 */
using UnityEngine;

public static class AndroidUtil {
	public static bool IsAndroid;
	
	static AndroidUtil() {
		IsAndroid = Application.platform == RuntimePlatform.Android;
	}
	
	public static bool MenuButtonPressed {
		get { return IsAndroid && Input.GetKeyDown(KeyCode.Menu); }
	}
	
	public static bool BackButtonPressed {
		get { return IsAndroid && Input.GetKeyDown(KeyCode.Escape); }
	}
}
