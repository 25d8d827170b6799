// Stand-in for NGUI's UIAnchor, written for this project from the way the game calls it.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Bottom, BottomRight, Left, Center, Right, TopLeft, Top, TopRight }

	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;

	// Each frame while enabled, puts the object at its side of the virtual screen (origin at the
	// centre, in the UI units of the UIRoot above it), keeping its z.
	void Update()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float h = root != null ? root.manualHeight : Screen.height;
		float w = h * Screen.width / Screen.height;
		int s = (int)side;
		float x = ((s % 3) * 0.5f - 0.5f + relativeOffset.x) * w;
		float y = ((s / 3) * 0.5f - 0.5f + relativeOffset.y) * h;
		transform.localPosition = new Vector3(x, y, transform.localPosition.z);
	}
}
