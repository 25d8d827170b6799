// Stand-in for Orthello's OTSprite, written for this project from the way the game calls it.
using UnityEngine;

// A sprite showing one frame of its container, tinted by tintColor (the "tint" material) with an alpha.
public class OTSprite : OTObject
{
	public OTContainer spriteContainer;
	public int frameIndex;
	public Color tintColor = Color.white;
	public float alpha = 1;
	public string materialReference = "transparent";

	public string frameName
	{
		get { return spriteContainer == null ? null : spriteContainer.GetFrame(frameIndex).name; }
		set { frameIndex = spriteContainer.GetFrameIndex(value); }
	}
}
