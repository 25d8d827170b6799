/*
 * Particle is a pooled MonoBehaviour that draws one moving dot on the tile grid as an Orthello
 * sprite. Create builds it and leaves it inactive. Reset places it on a grid cell, tints it and
 * starts an endless tint pulse. Recycle kills that tween and hides it again. StartMove changes
 * Row/Column at once and records a 64-unit slide lasting one music step, which Update interpolates
 * each frame and EndMove snaps to its end; Teleport jumps to a cell with no animation.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class Particle : MonoBehaviour, IParticle {

	/// <summary>
	/// Reset writes this size again on every reuse.
	/// </summary>
	private static readonly Vector2 PARTICLE_SIZE = new Vector2(27, 27);
	/// <summary>
	/// Filled by the static constructor with one entry per TileColor: the same hue at saturation
	/// 0.05, so nearly white, used as the far end of the pulse tween.
	/// </summary>
	private static readonly IDictionary<TileColor, Color> PULSE_COLORS = new Dictionary<TileColor, Color>();
	private GameObject _spriteObject;
	private OTSprite _sprite;
	private LevelPlayer _levelPlayer;
	private float _moveTime;
	private float _endTime;	
	private float _startValue;
	private float _endValue;
	private bool _isHorizontal;
	private bool _isMoving;
	
	public int Row { get; private set; }
	public int Column { get; private set; }
	public TileColor Color { get; private set; }
	public TileDirection Direction { get; private set; }
	public bool IsFizzled { get; private set; }
	
	public bool IsVisible {
		get { return _sprite.visible; }
		set { if(value != _sprite.visible) {_sprite.visible = value;} }
	}
	
	public int Counter { get; set; }
		
	static Particle() {
		foreach(var color in (TileColor[])Enum.GetValues(typeof(TileColor))) {
			var pulseColor = new HSBColor(ColorUtil.GetColor(color));
			pulseColor.s = 0.05f;
			PULSE_COLORS[color] = pulseColor.ToColor();						
		}

	}
	
	public void Fizzle() {
		IsFizzled = true;
	}
	
	/// <summary>
	/// Row and Column change before the slide starts, so grid logic sees the new cell immediately.
	/// Up adds +64 to y while decrementing Row because screen y grows upward while rows grow
	/// downward (see Teleport's -Row * 64). TileDirection.None matches no case, so nothing moves.
	/// </summary>
	public void StartMove(TileDirection direction) {
		Direction = direction;
		switch(Direction) {
		case TileDirection.Up: 
			StartMove(64, false); 
			Row--;
			break;
		case TileDirection.Right:
			StartMove(64, true);
			Column++;
			break;
		case TileDirection.Down:
			StartMove(-64, false);
			Row++;
			break;
		case TileDirection.Left:
			StartMove(-64, true);
			Column--;
			break;
		}
	}
	
	private void StartMove(float delta, bool isHorizontal) {
		_isMoving = true;
		_isHorizontal = isHorizontal;		
		// The slide lasts exactly one music step, so the particle reaches its cell in time for the
		// next step.
		_moveTime = MusicPlayer.Instance.StepTime;
		_endTime = Time.time + _moveTime;		
		_startValue = _isHorizontal ? _sprite.position.x : _sprite.position.y;
		_endValue = _startValue + delta;	
	}
	
	private void Update () {
		var time = Time.time;
		if(_isMoving) {
			if(time < _endTime) {
				// Example: with _moveTime 0.5 and 0.2 s left, progress = 1 - 0.4 = 0.6.
				var progress = 1 - ((_endTime - time) / _moveTime);			
				var newPosition = Mathf.Lerp(_startValue, _endValue, progress);
				if(_isHorizontal) {
					_sprite.position = new Vector2(newPosition, _sprite.position.y);
				}
				else {
					_sprite.position = new Vector2(_sprite.position.x, newPosition);
				}
			}
			else {
				// Once the end time passes, EndMove snaps to the exact target so a late frame
				// cannot leave the sprite short of it.
				EndMove();
			}
		}
	}
	
	public void EndMove() {
		// The guard makes a second call, or a call while not moving, do nothing.
		if(_isMoving) {
			_isMoving = false;
			if(_isHorizontal) {
				_sprite.position = new Vector2(_endValue, _sprite.position.y);
			}
			else {			
				_sprite.position = new Vector2(_sprite.position.x, _endValue);
			}		
		}
	}
	
	public void Teleport(int row, int column) {
		Row = row;
		Column = column;
		// Cell to position: offset + (Column * 64, -Row * 64); row 2, column 3 gives offset +
		// (192, -128).
		_sprite.position = _levelPlayer.TileAreaOffset + new Vector2(Column * 64f, -Row * 64f);
	}
	
	public void Reset(LevelPlayer levelPlayer, int row, int column, TileColor color) {
		Row = row;
		Column = column;
		Color = color;	
		Direction = TileDirection.None;
		IsFizzled = false;
		Counter = 0;
		_levelPlayer = levelPlayer;
		var position = _levelPlayer.TileAreaOffset + new Vector2(Column * 64f, -Row * 64f);
		_sprite.position = position;
		_sprite.tintColor = ColorUtil.GetColor(color);
		_sprite.size = PARTICLE_SIZE;
		_sprite.visible = true;		
		_spriteObject.active = true;		
		gameObject.active = true;
		// Loops(-1) with Yoyo swings the tint between the tile colour and its pale pulse colour
		// every 0.5 s until Recycle kills it.
		HOTween.To(_sprite, 0.5f, new TweenParms().Prop("tintColor", PULSE_COLORS[Color]).Loops(-1, LoopType.Yoyo).Ease(EaseType.EaseInQuart));
	}
	
	public void Recycle() {		
		// Killing the tween first keeps a later Reset from stacking a second pulse on the same
		// sprite.
		HOTween.Kill(_sprite);				
		_isMoving = false;		
		_sprite.visible = false;
		_spriteObject.active = false;		
		gameObject.active = false;		
	}
	
	/// <summary>
	/// The sprite lives in a child object under the shared particle container and stays inactive
	/// until Reset.
	/// </summary>
	private void Initialize() {
		transform.parent = OrthelloManager.Instance.ParticleContainer.transform;
		var container = OrthelloManager.Instance.DefaultContainer;		
		_spriteObject = OT.CreateObject(OTObjectType.Sprite);
		_spriteObject.transform.parent = transform;		
		_sprite = _spriteObject.GetComponent<OTSprite>();
		_sprite.spriteContainer = container;
		_sprite.frameIndex = container.GetFrameIndex("Particle/particle");		
		_sprite.size = PARTICLE_SIZE;
		_sprite.depth = -10;
		_sprite.materialReference = "tint";
		_sprite.visible = false;		
		_spriteObject.active = false;
		gameObject.active = false;
	}
	
	/// <summary>
	/// Reset must run before the particle is used, since it sets _levelPlayer, colour and cell.
	/// </summary>
	public static Particle Create() {
		var particleObject = new GameObject("Particle");
		var particle = particleObject.AddComponent<Particle>();		
		particle.Initialize();
		return particle;
	}
}
