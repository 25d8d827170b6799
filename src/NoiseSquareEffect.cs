/*
 * Sets the colours of a noise effect: the camera background, the four corners of a
 * CornerColorSprite and, in one overload, a frame widget's colour. The array overload takes 1
 * colour for all corners, 2 for a top pair and a bottom pair, or 4 in top-left, top-right,
 * bottom-left, bottom-right order. Any other array length changes nothing.
 */
using UnityEngine;

public class NoiseSquareEffect : MonoBehaviour
{
	public Camera EffectCamera;
	public UIWidget FrameSprite;
	public CornerColorSprite NoiseSprite;

	public void Initialize(Color bgColor, Color[] colors)
	{
		if (colors.Length == 1)
			Initialize(bgColor, colors[0], colors[0], colors[0], colors[0]);
		else if (colors.Length == 2)
			Initialize(bgColor, colors[0], colors[0], colors[1], colors[1]);
		else if (colors.Length == 4)
			Initialize(bgColor, colors[0], colors[1], colors[2], colors[3]);
	}

	public void Initialize(Color bgColor, Color tlColor, Color trColor, Color blColor, Color brColor)
	{
		EffectCamera.backgroundColor = bgColor;
		NoiseSprite.topLeftColor = tlColor;
		NoiseSprite.topRightColor = trColor;
		NoiseSprite.bottomLeftColor = blColor;
		NoiseSprite.bottomRightColor = brColor;
	}

	public void Initialize(Color bgColor, Color frameColor, Color tlColor, Color trColor, Color blColor, Color brColor)
	{
		EffectCamera.backgroundColor = bgColor;
		FrameSprite.color = frameColor;
		NoiseSprite.topLeftColor = tlColor;
		NoiseSprite.topRightColor = trColor;
		NoiseSprite.bottomLeftColor = blColor;
		NoiseSprite.bottomRightColor = brColor;
	}
}
