// Stand-in for NGUI's UISprite, written for this project from the way the game calls it.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	// A simple sprite: one quad over the whole frame.
	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		FillQuad(verts, uvs, cols);
	}
}
