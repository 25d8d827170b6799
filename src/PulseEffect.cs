/*
 * Cycles menu decorations through colours in time with the music. Each beat event at step 0 calls
 * StartPulse, which moves to the next of 16 hues. Update then blends from the previous hue to the
 * new one over four music steps. The blend goes to the coloured sprites, to the optional buy
 * sprite at a fixed alpha, and to the mouse cursor. Start also sets RotatingSprite spinning every
 * 20 s forever, and builds a paused two-step overlay sequence.
 */
using Holoville.HOTween;
using UnityEngine;

public class PulseEffect : MonoBehaviour {
	
	public UIWidget[] ColoredSprites;
	public UIWidget RotatingSprite;
	public UIWidget OverlaySprite;
	public UIWidget BuyFullVersionSprite;		
	private float _pulseTime;
	private float _pulseEndTime;
	private MusicPlayer _musicPlayer;
	private Sequence _overlaySequence;
	private Sequence[] _pulseSequences;
	private Color _overlayMaxColor;
	private Color _overlayMinColor;	
	private Color[] _colors;
	private int _colorIndex;
	private Color _startColor;
	private Color _endColor;
	
	public float BuyFullVersionSpriteAlpha = 0.2f;
	
	private void Start() {		
		_musicPlayer = MusicPlayer.Instance;			
		_overlayMaxColor = OverlaySprite.color;
		// The min colour is the max colour with alpha forced to 1.
		_overlayMinColor = UnityUtil.ApplyColorAlpha(_overlayMaxColor, 1.0f);
		_overlaySequence = new Sequence(new SequenceParms());		
		_overlaySequence.Append(HOTween.To(OverlaySprite, 0.9f, new TweenParms().Prop("color", _overlayMaxColor).Ease(EaseType.EaseOutQuad)));
		_overlaySequence.Append(HOTween.To(OverlaySprite, 0.1f, new TweenParms().Prop("color", _overlayMinColor).Ease(EaseType.EaseInQuad)));
		_overlaySequence.Pause();
		
		HOTween.To(RotatingSprite.transform, 20f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -360)).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
						
		_colors = new Color[16];
		for(var i = 0; i < _colors.Length; i++) {
			// Hues are spread evenly across 0..1: for i = 4, round(255 / 16 * 4) = 64, and 64 /
			// 255 gives about 0.25.
			_colors[i] = new HSBColor(Mathf.RoundToInt(255.0f / _colors.Length * i) % 255 / 255f, 1f, 1f).ToColor();	
		}		
		_colorIndex = 0;
	}
	
	private void Update() {
		_musicPlayer.HandleBeatEvents(HandleBeatEvents);
		var time = Time.time;
		// Before the first beat _pulseEndTime is 0, so nothing is recoloured.
		if(time < _pulseEndTime) {
			var progress = 1 - ((_pulseEndTime - time) / _pulseTime);			
			var color = Color.Lerp(_startColor, _endColor, progress);						
			for(var i = 0; i < ColoredSprites.Length; i++) {
				ColoredSprites[i].color = color;
			}
			if(BuyFullVersionSprite != null) {
				color.a = BuyFullVersionSpriteAlpha;
				BuyFullVersionSprite.color = color;
			}
			MouseCursor.CursorColor = color;						
		}								
	}

	private void HandleBeatEvents(BeatEvent beatEvent) {		
		if(beatEvent.Step == 0) {
			StartPulse();
		}		
	}	
		
	private void StartPulse() {
		_pulseTime = _musicPlayer.StepTime * 4;
		_pulseEndTime = Time.time + _pulseTime;		
		_startColor = _colors[_colorIndex];
		// The index wraps from 15 back to 0.
		_colorIndex = ++_colorIndex % _colors.Length;
		_endColor = _colors[_colorIndex];
	}
}
