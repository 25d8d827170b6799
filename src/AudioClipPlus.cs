using UnityEngine;

/// <summary>
/// A clip with the volume, pan (-1 left to 1 right) and pitch it is to be played at.
/// </summary>
public struct AudioClipPlus {
	private AudioClip _audioClip;
	private float _volume;
	private float _pan;
	private float _pitch;

	public AudioClipPlus(AudioClip audioClip, float volume, float pan, float pitch) {
		_audioClip = audioClip;
		_volume = volume;
		_pan = pan;
		_pitch = pitch;
	}

	public AudioClip AudioClip { get { return _audioClip; } }
	public float Volume { get { return _volume; } }
	public float Pan { get { return _pan; } set { _pan = value; } }
	public float Pitch { get { return _pitch; } }
}
