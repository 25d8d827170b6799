// Stand-in for NGUI's UILabel, written for this project from the way the game calls it.
// There is no font here, so a label keeps its text and colour but builds no glyph geometry.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { if (mText != value) { mText = value; mChanged = true; } }
	}
}
