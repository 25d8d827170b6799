/// <summary>
/// Value type for a position in a beat grid as bar, beat and step, with no setters after
/// construction.
/// </summary>
public struct BeatEvent
{
	private int _bar;
	private int _beat;
	private int _step;

	public BeatEvent(int bar, int beat, int step)
	{
		_bar = bar;
		_beat = beat;
		_step = step;
	}

	#region Public properties

	public int Bar { get { return _bar; } }
	public int Beat { get { return _beat; } }
	public int Step { get { return _step; } }

	#endregion
}
