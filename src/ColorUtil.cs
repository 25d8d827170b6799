using System;
using System.Collections.Generic;
using UnityEngine;

public static class ColorUtil
{
	private static readonly IDictionary<TileColor, Color> COLOR_MAP;

	/// <summary>
	/// Every TileColor that GetColor may receive needs an entry here, otherwise GetColor throws
	/// KeyNotFoundException.
	/// </summary>
	static ColorUtil()
	{
		COLOR_MAP = new Dictionary<TileColor, Color>();
		COLOR_MAP[TileColor.Blue] = FromRGB256(0, 177, 255);
		COLOR_MAP[TileColor.Green] = FromRGB256(66, 255, 0);
		COLOR_MAP[TileColor.Grey] = Color.grey;
		COLOR_MAP[TileColor.Orange] = FromRGB256(255, 167, 0);
		COLOR_MAP[TileColor.Purple] = FromRGB256(158, 0, 255);
		COLOR_MAP[TileColor.Red] = FromRGB256(255, 0, 31);
		COLOR_MAP[TileColor.Turquoise] = FromRGB256(0, 153, 122);
		COLOR_MAP[TileColor.Yellow] = FromRGB256(255, 220, 0);
	}

	#region Public methods

	/// <summary>
	/// Get a standard in-game color for the given TileColor.
	/// </summary>
	public static Color GetColor(TileColor color)
	{
		return COLOR_MAP[color];
	}

	/// <summary>
	/// Convert a regular RGB color into a Unity color
	/// </summary>
	/// <param name="r">Red component (0-255)</param>
	/// <param name="g">Green component (0-255)</param>
	/// <param name="b">Blue component (0-255)</param>
	public static Color FromRGB256(float r, float g, float b)
	{
		return FromRGB256(r, g, b, 1.0f);
	}

	public static Color FromRGB256(float r, float g, float b, float a)
	{
		// This divides by 255 in floating point, so components map to 0..1. For example, 177 gives
		// about 0.694.
		return new Color(r / 255, g / 255, b / 255, a);
	}

	/// <summary>
	/// Only brightness is replaced. Hue and saturation are kept, and alpha is whatever HSBColor
	/// preserves.
	/// </summary>
	public static Color ApplyBrightness(this Color color, float brightness)
	{
		HSBColor hsb = new HSBColor(color);
		hsb.b = brightness;
		return hsb.ToColor();
	}

	/// <summary>
	/// Convert an RGB packed into a number into the equivalent Unity color.
	/// </summary>
	/// <param name="hex">The RGB color packed into a number as #RRGGBB.</param>
	/// <returns>The equivalent Unity color.</returns>
	public static Color HexToColor(int hex)
	{
		return HexToColor(hex, 1);
	}

	/// <summary>
	/// Convert an RGB packed into a number into the equivalent Unity color.
	/// </summary>
	/// <param name="hex">The RGB color packed into a number as #RRGGBB.</param>
	/// <param name="alpha">The alpha (translucency) component.</param>
	/// <returns>The equivalent Unity color.</returns>
	public static Color HexToColor(int hex, float alpha)
	{
		const float shift = 1.0f / 255.0f;
		// Only the low 24 bits are read, so any alpha byte above them is ignored. For example,
		// 0x00B1FF gives r=0, g≈0.694, b=1.
		float r = ((hex >> 16) & 0xFF) * shift;
		float g = ((hex >> 8) & 0xFF) * shift;
		float b = ((hex) & 0xFF) * shift;
		Color c = new Color(r, g, b, alpha);
		return c;
	}

	#endregion
}
