using UnityEngine;

public enum VirtualMouseButton {
	LeftMouse,
	RightMouse,
	MiddleMouse
}

/// <summary>
/// A pointer shared by the mouse and the controller: it jumps to the real mouse whenever that moves,
/// and ControllerManager moves it otherwise. The left button is also the controller's accept button.
/// </summary>
public static class VirtualMouse {
	private static Vector2 _position;
	private static Vector3? _lastMousePosition;

	public static Vector2 Position {
		get {
			Vector3 mousePosition = Input.mousePosition;
			if (!_lastMousePosition.HasValue || mousePosition != _lastMousePosition.Value) {
				_lastMousePosition = mousePosition;
				_position = mousePosition;
			}
			return _position;
		}
		set { _position = value; }
	}

	public static bool GetButtonDown(VirtualMouseButton button) {
		return Input.GetMouseButtonDown((int) button) || (button == VirtualMouseButton.LeftMouse && ControllerManager.GetAcceptButtonPressed());
	}

	public static bool GetButton(VirtualMouseButton button) {
		return Input.GetMouseButton((int) button) || (button == VirtualMouseButton.LeftMouse && ControllerManager.GetAcceptButtonHeld());
	}

	public static bool GetButtonUp(VirtualMouseButton button) {
		return Input.GetMouseButtonUp((int) button) || (button == VirtualMouseButton.LeftMouse && ControllerManager.GetAcceptButtonReleased());
	}
}
