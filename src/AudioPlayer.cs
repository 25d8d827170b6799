using System.Collections;
using UnityEngine;

/// <summary>
/// Plays clips on a fixed set of voices (GameState.Polyphony AudioSources, made by Preload) under
/// one master volume and pitch. It lives with the persistent Resources objects.
/// </summary>
public class AudioPlayer : MonoBehaviour {

	private static AudioPlayer _instance;
	private AudioSource[] _voices = new AudioSource[0];
	private AudioClipPlus[] _voiceClips = new AudioClipPlus[0];
	private int _nextVoice;
	private float _volume = 1.0f;
	private float _pitch = 1.0f;
	private float _fade = 1.0f;

	public static AudioPlayer Instance {
		get { return _instance; }
	}

	private void Awake() {
		_instance = this;
	}

	public static IEnumerator Preload() {
		int polyphony = GameState.Instance.Polyphony;
		_instance._voices = new AudioSource[polyphony];
		_instance._voiceClips = new AudioClipPlus[polyphony];
		for (int i = 0; i < polyphony; i++) {
			_instance._voices[i] = _instance.gameObject.AddComponent<AudioSource>();
		}
		_instance.Volume = GameState.Instance.Volume;
		yield break;
	}

	public float Volume {
		get { return _volume; }
		set {
			_volume = value;
			UpdateVoices();
		}
	}

	/// <summary>
	/// Multiplies every voice's own pitch; 0 halts them all (the pause follows Time.timeScale).
	/// </summary>
	public float Pitch {
		get { return _pitch; }
		set {
			_pitch = value;
			UpdateVoices();
		}
	}

	/// <summary>
	/// Plays on the next free voice; when every voice is busy, the one started longest ago is taken.
	/// </summary>
	public void Play(AudioClipPlus clip) {
		if (clip.AudioClip == null || _voices.Length == 0) {
			return;
		}
		int index = _nextVoice;
		for (int i = 0; i < _voices.Length; i++) {
			int candidate = (_nextVoice + i) % _voices.Length;
			if (!_voices[candidate].isPlaying) {
				index = candidate;
				break;
			}
		}
		_nextVoice = (index + 1) % _voices.Length;

		AudioSource voice = _voices[index];
		voice.Stop();
		_voiceClips[index] = clip;
		voice.clip = clip.AudioClip;
		voice.pan = clip.Pan;
		UpdateVoice(index);
		voice.Play();
	}

	public void FadeOut() {
		FadeOut(ScreenFade.DefaultFadeDuration);
	}

	/// <summary>
	/// Fades every voice out over real time (so it also ends during a pause), then stops them and
	/// restores the volume and pitch. The music ends with it.
	/// </summary>
	public void FadeOut(float seconds) {
		if (MusicPlayer.Instance != null) {
			MusicPlayer.Instance.Stop();
		}
		StopAllCoroutines();
		StartCoroutine(DoFadeOut(seconds));
	}

	private IEnumerator DoFadeOut(float seconds) {
		float start = Time.realtimeSinceStartup;
		float startFade = _fade;
		float elapsed;
		while ((elapsed = Time.realtimeSinceStartup - start) < seconds) {
			_fade = startFade * (1.0f - elapsed / seconds);
			UpdateVoices();
			yield return null;
		}
		for (int i = 0; i < _voices.Length; i++) {
			_voices[i].Stop();
		}
		_fade = 1.0f;
		_pitch = 1.0f;
		UpdateVoices();
	}

	private void UpdateVoices() {
		for (int i = 0; i < _voices.Length; i++) {
			UpdateVoice(i);
		}
	}

	private void UpdateVoice(int index) {
		AudioClipPlus clip = _voiceClips[index];
		_voices[index].volume = clip.Volume * _volume * _fade;
		_voices[index].pitch = clip.Pitch * _pitch;
	}
}
