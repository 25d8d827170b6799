/*
 * PieceButton is an NGUI button for one piece type in the side panel, showing how many pieces are
 * left. Start captures a default colour and scale. Hover, press and selection then tween that
 * colour and scale, and each accepted press is reported to SidePanel. With the normal scheme a
 * pressed button stays selected until SidePanel clears it through SetState; with the alternate
 * touch scheme it never stays selected, and each press asks the panel to place a piece.
 */
using System.Collections.Generic;
using UnityEngine;

public class PieceButton : MonoBehaviour {	
	
	public GameObject tweenTarget;
	public Transform scaleTarget;
	public UILabel CountLabel;
	public UISprite PieceSprite;
	public UILabel XLabel; 
	public SidePanel SidePanel;
	/// <summary>
	/// These multiply the default scale captured in Start.
	/// </summary>
	private Vector3 _hoverScale = new Vector3(1.1f, 1.1f, 1.1f);
	private Vector3 _pressedScale = new Vector3(1.05f, 1.05f, 1.05f);	
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;	
	public float duration = 0.2f;	
	private bool _isSelected;
	private PieceType _pieceType;
	private int _count;
	private Color _defaultColor;
	private Vector3 _defaultScale;
	private static IDictionary<PieceType, string> _pieceSpriteNames;
	private static IDictionary<PieceType, Vector2> _pieceScales;
	private bool _touchToPlacePiece;
	
	static PieceButton() {
		// Every PieceType assigned to PieceType must have an entry in both tables, or the setter
		// throws KeyNotFoundException.
		_pieceSpriteNames = new Dictionary<PieceType, string>{
			{PieceType.ForwardReflector,   "piece.forward.reflector"},
			{PieceType.BackwardReflector,  "piece.backward.reflector"},
			{PieceType.HorizontalReflector,"piece.horizontal.reflector"},			
			{PieceType.VerticalReflector,  "piece.vertical.reflector"},
			{PieceType.Portal,             "piece.portal"}
		};
		// Sizes for the piece sprite's local scale; the horizontal reflector is a flat 32x8 bar.
		_pieceScales = new Dictionary<PieceType, Vector2>{
			{PieceType.ForwardReflector,    new Vector2(32, 32)},
			{PieceType.BackwardReflector,   new Vector2(32, 32)},
			{PieceType.HorizontalReflector, new Vector2(32,  8)},			
			{PieceType.VerticalReflector,   new Vector2( 8, 32)},
			{PieceType.Portal,              new Vector2(32, 32)}
		};	
	}
	
	private void Awake() {	
		// Read once here; a later change to the setting does not reach this button.
		_touchToPlacePiece = GameState.Instance.AlternateControlScheme;
	}
	
	private void Start() {		
		if(tweenTarget == null) {
			tweenTarget = gameObject;
		}		
		// The colour source is looked up in order: UIWidget, then renderer material, then light.
		// With none of them the component disables itself, so OnPress and OnHover ignore input.
		var widget = tweenTarget.GetComponent<UIWidget>();
		if(widget != null) {			
			_defaultColor = widget.color;
		}
		else {							
			var cachedRenderer = tweenTarget.renderer;
			if(cachedRenderer != null) {				
				_defaultColor = cachedRenderer.material.color;
			} 
			else {			
				var cachedLight = tweenTarget.light;
				if(cachedLight != null) {
					_defaultColor = cachedLight.color;
				}
				else {
					Debug.LogWarning(NGUITools.GetHierarchy(gameObject) + " has nothing for PieceButton to color", this);
					enabled = false;
				}
			}
		}		
		// scaleTarget must be assigned; unlike tweenTarget it has no fallback.
		_defaultScale = scaleTarget.localScale;		
	}
	
	private void OnPress(bool isPressed) {	
		if(enabled) {
			// In the touch scheme this runs on both press and release, so release restores the
			// default look. In the normal scheme it runs only when an unselected button is
			// pressed, which leaves the pressed look in place.
			if((isPressed && !_isSelected) || _touchToPlacePiece) {
				TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : _defaultColor);			
				TweenScale.Begin(scaleTarget.gameObject, duration, isPressed ? Vector3.Scale(_defaultScale, _pressedScale) : _defaultScale).method = UITweener.Method.EaseInOut;		
			}
			// Pressing a button that is already selected does nothing.
			if(isPressed && !_isSelected) {
				if(!_touchToPlacePiece) {
					_isSelected = true;
				}
				SidePanel.PieceButtonClicked(this);
			}			
		}
	}
	
	private void OnHover(bool isOver) {		
		// Hover is ignored while selected so it cannot overwrite the pressed look.
		if(enabled && !_isSelected) {
			TweenColor.Begin(tweenTarget, duration, isOver ? hover : _defaultColor);
			TweenScale.Begin(scaleTarget.gameObject, duration, isOver ? Vector3.Scale(_defaultScale, _hoverScale) : _defaultScale).method = UITweener.Method.EaseInOut;
		}
	}
	
	public void SetState(bool selected, bool animate) {		
		if(selected != _isSelected) {
			_isSelected = selected;				
			// A zero duration applies the look at once; SidePanel.Reset uses this.
			var duration2 = animate ? duration : 0;
			TweenColor.Begin(tweenTarget, duration2, _isSelected ? pressed : _defaultColor);
			TweenScale.Begin(scaleTarget.gameObject, duration2, _isSelected ? Vector3.Scale(_defaultScale, _pressedScale) : _defaultScale).method = UITweener.Method.EaseInOut;			
		}
	}

	public bool IsSelected {
		get { return _isSelected; }
	}
	
	public bool IsVisible {
		get {
			return gameObject.active;
		}
		set {
			if(value != gameObject.active) {
				gameObject.SetActiveRecursively(value);
    		}			
		}
	}

	public PieceType PieceType {
		get { return _pieceType; }		
 		set {
			if(value != _pieceType) {			
				_pieceType = value;							
				// Assigning the current value skips the sprite update.
				PieceSprite.spriteName = _pieceSpriteNames[_pieceType];
				PieceSprite.transform.localScale = new Vector3(_pieceScales[_pieceType].x, _pieceScales[_pieceType].y, 1);
			}	
		}
	}
	
	public int Count {
		get { return _count; }		
 		set {
			if(value != _count) {			
				_count = value;
				CountLabel.text = _count.ToString();
				// A count of zero dims the label, sprite and X to alpha 0.3; any other count
				// restores full alpha.
				var alpha = _count == 0 ? 0.3f : 1.0f;
				CountLabel.color = UnityUtil.ApplyColorAlpha(CountLabel.color, alpha);
				PieceSprite.color = UnityUtil.ApplyColorAlpha(PieceSprite.color, alpha);
				XLabel.color = UnityUtil.ApplyColorAlpha(XLabel.color, alpha);				
			}
		}
	}	
}
