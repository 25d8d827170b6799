using UnityEngine;

public static class AspectRatioUtil {
	/// <summary>
	/// Scales size, keeping its aspect ratio, to the largest size that fits in bounds; e.g. 400x200
	/// in 175x175 gives 175x87.5.
	/// </summary>
	public static Vector2 Resize(Vector2 size, Vector2 bounds) {
		float scale = Mathf.Min(bounds.x / size.x, bounds.y / size.y);
		return size * scale;
	}
}
