using UnityEngine;

/// <summary>
/// One clip of a track and the time (in seconds) after which the next segment starts; a negative
/// length marks a segment that nothing follows (an outro).
/// </summary>
public class MusicSegment : IMusicSegment {
	private readonly string _name;
	private readonly float _length;
	private Box<AudioClip> _audio;

	public MusicSegment(string name, float length) {
		_name = name;
		_length = length;
	}

	public AudioClip Audio {
		get { return (AudioClip) _audio; }
	}

	public float Length {
		get { return _length; }
	}

	public void Load(AudioManager audioManager) {
		_audio = audioManager.LoadFxClip(_name);
	}
}
