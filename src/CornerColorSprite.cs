/*
 * Extends UISprite so each corner of the quad gets its own colour, producing a gradient. Each
 * setter marks the widget changed only when the colour actually differs. OnFill then overwrites
 * the colours of the last four vertices the base fill produced. ExecuteInEditMode lets the result
 * show in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CornerColorSprite : UISprite
{
	[SerializeField]
	public Color _topLeftColor = Color.white;

	[SerializeField]
	public Color _topRightColor = Color.white;

	[SerializeField]
	public Color _bottomLeftColor = Color.white;

	[SerializeField]
	public Color _bottomRightColor = Color.white;

	public Color topLeftColor
	{
		get { return _topLeftColor; }
		set
		{
			// Skipping equal values avoids flagging a geometry rebuild when nothing changed.
			if (value != _topLeftColor)
			{
				_topLeftColor = value;
				mChanged = true;
			}
		}
	}

	public Color topRightColor
	{
		get { return _topRightColor; }
		set
		{
			if (value != _topRightColor)
			{
				_topRightColor = value;
				mChanged = true;
			}
		}
	}

	public Color bottomLeftColor
	{
		get { return _bottomLeftColor; }
		set
		{
			if (value != _bottomLeftColor)
			{
				_bottomLeftColor = value;
				mChanged = true;
			}
		}
	}

	public Color bottomRightColor
	{
		get { return _bottomRightColor; }
		set
		{
			if (value != _bottomRightColor)
			{
				_bottomRightColor = value;
				mChanged = true;
			}
		}
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		base.OnFill(verts, uvs, cols);
		// Counting back from the end, the fourth-last to last vertices are assigned top-right,
		// bottom-right, bottom-left, top-left. This relies on the base fill having just appended
		// one quad in that corner order.
		cols.buffer[cols.size - 1] = _topLeftColor;
		cols.buffer[cols.size - 2] = _bottomLeftColor;
		cols.buffer[cols.size - 3] = _bottomRightColor;
		cols.buffer[cols.size - 4] = _topRightColor;
	}
}
