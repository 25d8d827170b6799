/// <summary>
/// Base of the music tracks in Music.cs: a tempo, and segments handed out one at a time.
/// </summary>
public abstract class Music : IMusic {
	private readonly float _beatTime;

	protected Music(int bpm) {
		_beatTime = 60.0f / bpm;
	}

	public float BeatTime {
		get { return _beatTime; }
	}

	public abstract IMusicSegment GetNextSegment(bool end);

	public abstract void Load(AudioManager audioManager);
}
