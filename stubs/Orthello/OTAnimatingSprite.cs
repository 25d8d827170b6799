// Stand-in for Orthello's OTAnimatingSprite, written for this project from the way the game calls it.
using UnityEngine;

// Plays a frameset of its animation over the frameset's singleDuration, forward or backward; when a
// pass ends it starts again (looping) or stops on the last frame shown and calls onAnimationFinish.
public class OTAnimatingSprite : OTSprite
{
	public OTAnimation animation;
	public bool looping;
	public ObjectDelegate onAnimationFinish;

	OTAnimationFrameset _frameset;
	bool _backward, _playing;
	float _time;
	int _startedAt;

	public bool isPlaying { get { return _playing; } }

	public void Play(string frameset) { Begin(frameset, false); }
	public void PlayBackward(string frameset) { Begin(frameset, true); }
	public void Stop() { _playing = false; }

	void Begin(string name, bool backward)
	{
		_frameset = animation.GetFrameset(name);
		_backward = backward;
		_time = 0;
		_playing = true;
		_startedAt = Time.frameCount;
		if (_frameset.container != null) spriteContainer = _frameset.container;
		Show(0);
	}

	// Shows the i-th frame in playing order.
	void Show(int i)
	{
		if (_backward) i = _frameset.frameCount - 1 - i;
		frameIndex = _frameset.startFrame + (_frameset.endFrame >= _frameset.startFrame ? i : -i);
	}

	// Time counts from the frame after Play, so a zero duration ends on the next frame.
	void Update()
	{
		if (!_playing || Time.frameCount == _startedAt) return;
		_time += Time.deltaTime;
		float d = _frameset.singleDuration;
		int n = _frameset.frameCount;
		if (_time >= d)
		{
			if (!looping)
			{
				Show(n - 1);
				_playing = false;
				if (onAnimationFinish != null) onAnimationFinish(this);
				return;
			}
			_time = d > 0 ? _time % d : 0;
		}
		Show(d > 0 ? Mathf.Min(n - 1, (int)(_time / d * n)) : 0);
	}
}
