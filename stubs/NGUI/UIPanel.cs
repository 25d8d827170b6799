// Stand-in for NGUI's UIPanel, written for this project from the way the game calls it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Rebuilds the geometry of each changed widget this panel owns (its nearest panel upwards).
	void LateUpdate()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			if (w.mChanged && w.enabled && NGUITools.FindInParents<UIPanel>(w.gameObject) == this) w.UpdateGeometry();
		}
	}
}
