// Stand-in for NGUI's UITexture, written for this project from the way the game calls it.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Material mMaterial;

	public Material material
	{
		get { return mMaterial; }
		set { if (mMaterial != value) { mMaterial = value; mChanged = true; } }
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		FillQuad(verts, uvs, cols);
	}
}
