// Stand-in for the HSBColor colour helper (hue, saturation, brightness, alpha, each 0..1), written for this project from the way the game calls it.
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public HSBColor(float h, float s, float b) : this(h, s, b, 1f)
	{
	}

	public HSBColor(Color color)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;
		b = max;
		s = max > 0 ? delta / max : 0;
		a = color.a;
		if (delta <= 0)
			h = 0;
		else if (max == color.r)
			h = (color.g - color.b) / delta / 6;
		else if (max == color.g)
			h = ((color.b - color.r) / delta + 2) / 6;
		else
			h = ((color.r - color.g) / delta + 4) / 6;
		if (h < 0)
			h += 1;
	}

	public Color ToColor()
	{
		if (s <= 0)
			return new Color(b, b, b, a);
		float h6 = (h - Mathf.Floor(h)) * 6;
		int sector = (int)h6 % 6;
		float f = h6 - (int)h6;
		float p = b * (1 - s), q = b * (1 - s * f), t = b * (1 - s * (1 - f));
		switch (sector)
		{
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
