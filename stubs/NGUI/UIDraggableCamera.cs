// Stand-in for NGUI's UIDraggableCamera, written for this project from the way the game calls it.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	// Direction of scrolling; a delta of 1 moves the camera one virtual screen width (or height).
	public Vector2 scale = new Vector2(1f, 0f);

	public void Scroll(float delta)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float h = root != null ? root.manualHeight : Screen.height;
		float w = h * Screen.width / Screen.height;
		transform.localPosition += new Vector3(delta * scale.x * w, delta * scale.y * h, 0f);
	}
}
