/*
 * Lists the piece buttons for the current level down the left edge of the screen. Reset fills
 * buttons in enum order for each piece type the level offers. Clicks arrive through
 * PieceButtonClicked and either select a button (normal scheme) or place a piece immediately
 * (touch scheme). CreatePieceTile builds a tile of the selected type and spends one of its count.
 * A reset request is deferred to FixedUpdate, which restores the counts and resets the level
 * player; Hide slides the panel off-screen.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class SidePanel : MonoBehaviour {

	/// <summary>
	/// Enum declaration order fixes the order of buttons.
	/// </summary>
	private static readonly PieceType[] _sortedPieceTypes = (PieceType[])Enum.GetValues(typeof(PieceType));	
	public GameScene GameScene;	
	public LevelPlayer LevelPlayer;
	public PieceButton[] PieceButtons;
	public UIWidget PanelBackground;	
	public UILabel LevelNumberLabel;	
	public UIAnchor SidePanelAnchor;	
	private Level _level;
	private PieceButton _selectedPieceButton;
	private bool _doReset;
	private bool _touchToPlacePiece;	
	
	private const float HIDE_DURATION = 0.5f;
	private bool _hidden;
	
	public float PanelWidth {
		// Width in screen pixels from the background's aspect: scale 200x1000 on a 720-pixel-high
		// screen gives 0.2 * 720 = 144. It is 0 after Hide.
		get { return _hidden ? 0 : ((PanelBackground.transform.localScale.x / PanelBackground.transform.localScale.y) * Screen.height); }		
	}	
	
	private void Awake() {
		for(int i = 0; i < PieceButtons.Length; i++) {
			var button = PieceButtons[i];
			button.SidePanel = this;			
		}

		_touchToPlacePiece = GameState.Instance.AlternateControlScheme;
	}	
	
	public void Reset(Level level) {
		_level = level;		
		LevelNumberLabel.text = _level.LevelDefinition.Number.ToString ("00");
		for(var i = 0; i < PieceButtons.Length; i++) {
			var pieceButton = PieceButtons[i];
			pieceButton.SetState(false, false);
			pieceButton.IsVisible = false;
		}		
		var pieceSet = _level.LevelDefinition.Pieces;
		var buttonIndex = 0;
		for(var typeIndex = 0; typeIndex < _sortedPieceTypes.Length; typeIndex++) {
			var pieceType = _sortedPieceTypes[typeIndex];
			if(pieceSet.ContainsKey(pieceType)) {
				// Visible buttons fill from index 0 up, so there must be at least as many buttons
				// as piece types in the level.
				var pieceButton = PieceButtons[buttonIndex++];
				pieceButton.IsVisible = true;
				pieceButton.PieceType = pieceType;
				pieceButton.Count = pieceSet[pieceType];				
			}
		}
		// In the normal scheme the first button starts selected, without animation.
		if(!_touchToPlacePiece) {
			_selectedPieceButton = PieceButtons[0];
			_selectedPieceButton.SetState(true, false);
		}
	}
	
	public void PieceButtonClicked(PieceButton clickedPieceButton) {				
		_selectedPieceButton = clickedPieceButton;
		if(_touchToPlacePiece) {
			// The clicked button is still stored first, so the placement code can read its type
			// through CreatePieceTile.
			LevelPlayer.PlacePieceOnSelectedTile();
		}
		else {
			foreach(var pieceButton in PieceButtons) {
				if(pieceButton != clickedPieceButton) {
					// The clicked button already marked itself selected in OnPress.
					pieceButton.SetState(false, true);
				}
			}
		}
	}
	
	public ITile CreatePieceTile() {		
		ITile newTile = null;
		// Returns null when nothing is selected or the count is 0; the count only drops when a
		// tile was actually made.
		if(_selectedPieceButton != null && _selectedPieceButton.Count > 0) {			
			switch(_selectedPieceButton.PieceType) {
			case PieceType.ForwardReflector: 
				newTile = new ForwardReflectorTile(); 
				break;
			case PieceType.BackwardReflector: 
				newTile = new BackwardReflectorTile();
				break;			
			case PieceType.HorizontalReflector: 
				newTile = new HorizontalReflectorTile();
				break;
			case PieceType.VerticalReflector: 
				newTile = new VerticalReflectorTile();
				break;
			case PieceType.Portal:
				newTile = new PortalTile();
				break;
			};
			
			if(newTile != null) {
				_selectedPieceButton.Count--;
			}						
		}				
		return newTile;
	}
		
	public void PiecePlaced() {
		// Spends one piece of the selected button without checking the count.
		_selectedPieceButton.Count--;
	}
	
	public void SimulatePiecePress(int pieceIndex) {
		var pieceButton = PieceButtons[pieceIndex];
		if(pieceButton != null && pieceButton.IsVisible) {
			// A press followed by a release goes through the same OnPress path as a real click.
			pieceButton.SendMessage("OnPress", true);
			pieceButton.SendMessage("OnPress", false);
		}
	}
	
	public void SimulateNextPiecePress() {
		if(_touchToPlacePiece) {
			return;
		}
		var pieceIndex = 0;
		var nextPieceButton = _selectedPieceButton;
		var wasFound = false;
		// Walks the array in a circle, first finding the selected button, then taking the first
		// visible one after it. With buttons 0–2 visible and 2 selected, it wraps to 0; if only
		// the selected one is visible, it lands on itself. The selected button must be in
		// PieceButtons.
		while(true) {
			var pieceButton = PieceButtons[pieceIndex];
			if (wasFound) {
				if(pieceButton.IsVisible) {
					nextPieceButton = pieceButton;
					break;
				}
			}
			else if(pieceButton == _selectedPieceButton) {
				wasFound = true;
			}
			pieceIndex = (pieceIndex + 1) % PieceButtons.Length;
		}
		nextPieceButton.SendMessage("OnPress", true);
		nextPieceButton.SendMessage("OnPress", false);
	}
	
	public void SimulatePreviousPiecePress() {
		if(_touchToPlacePiece) {
			return;
		}
		var pieceIndex = 0;
		var nextPieceButton = _selectedPieceButton;
		var wasFound = false;
		while(true) {
			var pieceButton = PieceButtons[pieceIndex];
			if (wasFound) {
				if(pieceButton.IsVisible) {
					nextPieceButton = pieceButton;
					break;
				}
			}
			else if(pieceButton == _selectedPieceButton) {
				wasFound = true;
			}
			// Same search run backwards, wrapping from index 0 to the last index.
			pieceIndex--;
			if (pieceIndex < 0) {pieceIndex = PieceButtons.Length - 1;}
		}
		nextPieceButton.SendMessage("OnPress", true);
		nextPieceButton.SendMessage("OnPress", false);
	}
		
	public bool IsPositionInPanel(Vector2 screenPosition) {
		return screenPosition.x <= PanelWidth;
	}
	
	public void ResetClicked() {
		if(!GameScene.TutorialController.ControlLocked) {
			// Only a flag is set; FixedUpdate does the work, and a locked tutorial blocks it.
			_doReset = true;
		}
	}	
	
	private void FixedUpdate() {		
		if(_doReset) {
			// While the level is complete in simulation the request is dropped, but the flag is
			// still cleared.
			if(!LevelPlayer.IsLevelCompleteInSimulation) {
				var pieceSet = _level.LevelDefinition.Pieces;
				var buttonIndex = 0;
				for(var typeIndex = 0; typeIndex < _sortedPieceTypes.Length; typeIndex++) {
					var pieceType = _sortedPieceTypes[typeIndex];
					if(pieceSet.ContainsKey(pieceType)) {
						// Uses the same order as Reset, so each count lands on the button showing
						// that type.
						var pieceButton = PieceButtons[buttonIndex++];
						pieceButton.Count = pieceSet[pieceType];				
					}
				}
				LevelPlayer.Reset();
			}
			_doReset = false;
		}
	}

	public void Hide() {
		_hidden = true;	
		// The anchor is disabled so it does not pull the panel back while the tween moves it left
		// by the background width plus 5.
		SidePanelAnchor.enabled = false;
		var sidePanelTransform = SidePanelAnchor.transform;
		var position = sidePanelTransform.localPosition;
		HOTween.To(sidePanelTransform, HIDE_DURATION, new TweenParms().Prop("localPosition", new Vector3(position.x - PanelBackground.transform.localScale.x - 5, position.y, position.z)).Ease(EaseType.EaseInQuad));
	}
}
