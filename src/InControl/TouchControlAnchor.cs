/*
 * Nine anchors numbered column by column: left 0-2, centre 3-5, right 6-8.
 */
namespace InControl
{
	public enum TouchControlAnchor
	{
		TopLeft = 0,
		CenterLeft = 1,
		BottomLeft = 2,
		TopCenter = 3,
		Center = 4,
		BottomCenter = 5,
		TopRight = 6,
		CenterRight = 7,
		BottomRight = 8
	}
}
