using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a track's segments back to back and runs its beat clock: four steps a beat, four beats a
/// bar, counted from bar 0 when the track starts. The clock follows Time.deltaTime, so it stops
/// while the game is paused. It lives with the persistent Resources objects.
/// </summary>
public class MusicPlayer : MonoBehaviour {

	private const int STEPS_PER_BEAT = 4;
	private const int BEATS_PER_BAR = 4;

	private static MusicPlayer _instance;
	private IMusic _music;
	private IMusicSegment _segment;
	private float _segmentEnd;
	private float _beatTime = 0.5f;
	private float _time;
	private bool _clockStarted;
	private int _lastStep;
	private int _lastFrame = -1;
	private readonly List<BeatEvent> _events = new List<BeatEvent>();
	private readonly List<AudioClipPlus> _nextStepSounds = new List<AudioClipPlus>();

	public static MusicPlayer Instance {
		get { return _instance; }
	}

	public float StepTime {
		get { return _beatTime / STEPS_PER_BEAT; }
	}

	/// <summary>
	/// How many steps ahead sounds are queued: a sound added during a step plays when the next begins.
	/// </summary>
	public int LatencySteps {
		get { return 1; }
	}

	private void Awake() {
		_instance = this;
	}

	private void Update() {
		Tick();
	}

	public void Play(IMusic music) {
		_music = music;
		_beatTime = music.BeatTime;
		_time = 0;
		_clockStarted = false;
		_lastStep = -1;
		_events.Clear();
		_nextStepSounds.Clear();
		_segmentEnd = 0;
		NextSegment();
	}

	/// <summary>
	/// Plays the track's outro, if it has one, and ends the beat events.
	/// </summary>
	public void Stop() {
		if (_music == null) {
			return;
		}
		PlaySegment(_music.GetNextSegment(true));
		_music = null;
		_segment = null;
		_nextStepSounds.Clear();
	}

	public void AddSoundOnNextBeat(AudioClipPlus clip) {
		_nextStepSounds.Add(clip);
	}

	/// <summary>
	/// Hands the handler each event whose step began since the previous frame; every caller in a
	/// frame gets the same events.
	/// </summary>
	public void HandleBeatEvents(BeatEventHandler handler) {
		Tick();
		for (int i = 0; i < _events.Count; i++) {
			handler(_events[i]);
		}
	}

	private void Tick() {
		if (_lastFrame == Time.frameCount) {
			return;
		}
		_lastFrame = Time.frameCount;
		_events.Clear();
		if (_music == null) {
			return;
		}

		// The frame that follows Play is step 0's.
		if (_clockStarted) {
			_time += Time.deltaTime;
		}
		_clockStarted = true;

		while (_segment != null && _time >= _segmentEnd) {
			NextSegment();
		}

		int step = Mathf.FloorToInt(_time / StepTime);
		if (step > _lastStep) {
			for (int i = 0; i < _nextStepSounds.Count; i++) {
				AudioPlayer.Instance.Play(_nextStepSounds[i]);
			}
			_nextStepSounds.Clear();
		}
		for (int s = _lastStep + 1; s <= step; s++) {
			_events.Add(new BeatEvent(s / (STEPS_PER_BEAT * BEATS_PER_BAR), s / STEPS_PER_BEAT % BEATS_PER_BAR, s % STEPS_PER_BEAT));
		}
		_lastStep = step;
	}

	private void NextSegment() {
		_segment = _music.GetNextSegment(false);
		if (_segment != null) {
			PlaySegment(_segment);
			_segmentEnd += _segment.Length;
			// A segment with no length (an outro) is followed by nothing.
			if (_segment.Length <= 0) {
				_segment = null;
			}
		}
	}

	private void PlaySegment(IMusicSegment segment) {
		if (segment != null) {
			AudioPlayer.Instance.Play(new AudioClipPlus(segment.Audio, 1.0f, 0.0f, 1.0f));
		}
	}
}
