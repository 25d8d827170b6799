/*
 * Helpers for a one-colour 1x1 texture and for replacing a colour's alpha.
 */
using UnityEngine;

public static class UnityUtil
{
    public static Texture2D CreateSolidTexture(Color color)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, color);
        // Apply uploads the SetPixel change to the GPU.
        texture.Apply();
        return texture;
    }

    public static Color ApplyColorAlpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
