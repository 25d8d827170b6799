// Stand-in for NGUI's UIRoot, written for this project from the way the game calls it.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	// Height of the virtual screen in UI units, whatever the real screen height.
	public int manualHeight = 720;

	// Scales the UI so that the virtual screen spans 2 world units in height.
	void Update()
	{
		float s = 2f / manualHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
