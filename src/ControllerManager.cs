/*
 * Merges input from InControl's active device and the keyboard into static queries for buttons,
 * movement, panning and zoom. As a component, Start must call Setup before Update pumps
 * InputManager each frame. Update then feeds GetMove into VirtualMouse, kept on screen, and clears
 * the off-screen pause whenever there is movement. Stick values are scaled by GameState's
 * sensitivity settings, clamped to the constants below.
 */
using UnityEngine;

public class ControllerManager : MonoBehaviour
{
	#region Public constants

	/// <summary>
	/// Bounds applied to both stick sensitivity settings before they scale stick input.
	/// </summary>
	public const float STICK_SENSITIVITY_MIN = 0.1f;
	public const float STICK_SENSITIVITY_MAX = 3f;

	#endregion

	#region Static methods

	public static bool GetPauseButtonPressed()
	{
		return InControl.InputManager.ActiveDevice.MenuWasPressed;
	}

	public static bool GetResetButtonPressed()
	{
		return InControl.InputManager.ActiveDevice.Action4.WasPressed;
	}

	public static bool GetPreviousButtonPressed()
	{
		return InControl.InputManager.ActiveDevice.LeftBumper.WasPressed || Input.GetKeyDown(KeyCode.PageUp);
	}

	public static bool GetPreviousButtonReleased()
	{
		return InControl.InputManager.ActiveDevice.LeftBumper.WasReleased || Input.GetKeyUp(KeyCode.PageUp);
	}

	public static bool GetNextButtonPressed()
	{
		return InControl.InputManager.ActiveDevice.RightBumper.WasPressed || Input.GetKeyDown(KeyCode.PageDown);
	}

	public static bool GetNextButtonReleased()
	{
		return InControl.InputManager.ActiveDevice.RightBumper.WasReleased || Input.GetKeyUp(KeyCode.PageDown);
	}

	/// <summary>
	/// The left stick takes priority, then the D-pad at half strength, then the keys. Among the
	/// keys, left beats right and up beats down. Example: W+D gives (1, 1) * 0.75 = (0.75, 0.75),
	/// or (0.25, 0.25) with Shift held; diagonals are not normalized.
	/// </summary>
	public static Vector2 GetMove()
	{
		Vector2 move = InControl.InputManager.ActiveDevice.LeftStick.Vector;
		if (move != Vector2.zero)
		{
			// Example: a sensitivity of 5 clamps to 3, so stick (0.5, 0) becomes (1.5, 0).
			float sens = Mathf.Clamp(GameState.Instance.ControllerLeftStickSensitivity, STICK_SENSITIVITY_MIN, STICK_SENSITIVITY_MAX);
			move = move * sens;
		}
		else
		{
			move = InControl.InputManager.ActiveDevice.DPad.Vector * 0.5f;
			if (move == Vector2.zero)
			{
				if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
					move.x = -1;
				else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
					move.x = 1;

				if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
					move.y = 1;
				else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
					move.y = -1;

				bool shiftKey = Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift);
				move *= shiftKey ? 0.25f : 0.75f;
			}
		}
		return move;
	}

	public static Vector2 GetPan()
	{
		Vector2 pan = InControl.InputManager.ActiveDevice.RightStick.Vector;
		if (pan != Vector2.zero)
		{
			float sens = Mathf.Clamp(GameState.Instance.ControllerRightStickSensitivity, STICK_SENSITIVITY_MIN, STICK_SENSITIVITY_MAX);
			pan = pan * sens;
		}
		return pan;
	}

	public static bool GetAcceptButtonPressed()
	{
		return InControl.InputManager.ActiveDevice.Action1.WasPressed || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space);
	}

	public static bool GetAcceptButtonHeld()
	{
		return InControl.InputManager.ActiveDevice.Action1.IsPressed || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Space);
	}

	public static bool GetAcceptButtonReleased()
	{
		return InControl.InputManager.ActiveDevice.Action1.WasReleased || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space);
	}

	public static bool GetResetViewButtonPressed()
	{
		return InControl.InputManager.ActiveDevice.RightStickButton.WasPressed;
	}

	public static float GetZoomOutSpeed()
	{
		return InControl.InputManager.ActiveDevice.LeftTrigger.Value;
	}

	public static float GetZoomInSpeed()
	{
		return InControl.InputManager.ActiveDevice.RightTrigger.Value;
	}

	public static void Vibrate(float leftMotor, float rightMotor)
	{
	}

	#endregion

	#region Private methods

	private void Awake()
	{
	}

	private void Start()
	{
		InControl.InputManager.Setup();
	}

	private void Update()
	{
		InControl.InputManager.Update();

		// update VirtualMouse position
		Vector2 move = GetMove();
		if (move != Vector2.zero)
		{
			float sw = Screen.width;
			float sh = Screen.height;
			// The cursor moves by screen height / 40 per frame at full input, e.g. 27 pixels at a
			// height of 1080; it is not scaled by frame time.
			float speed = sh / 40.0f;
			Vector2 pos = VirtualMouse.Position;
			pos += move * speed;
			// The position is clamped to the screen, from 0 to width and from 0 to height
			// inclusive.
			pos.x = Mathf.Clamp(pos.x, 0, sw);
			pos.y = Mathf.Clamp(pos.y, 0, sh);
			VirtualMouse.Position = pos;

			// unpause the game if it was paused for being off screen
			if (GameScene.IsPausedForOffScreen)
				GameScene.IsPausedForOffScreen = false;
		}
	}

	#endregion
}
