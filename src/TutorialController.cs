using UnityEngine;

/// <summary>
/// Walks the player through placing the first piece of the tutorial level, shown once per save.
/// While it runs, controls are locked except for the step it asks for; LevelPlayer reports the
/// player's progress through FirstTileSelected and FirstPiecePlaced.
/// </summary>
public class TutorialController : MonoBehaviour {

	private const string SELECT_FIRST_TILE_TEXT = "Click the empty tile in the particle's path to select it";
	private const string PLACE_FIRST_PIECE_TEXT = "Click the empty tile in the particle's path to place a reflector there";
	private const string PLACE_SELECTED_PIECE_TEXT = "Now press the reflector button on the left to place it";

	public UILabel InstructionLabel;

	public bool ControlLocked { get; private set; }

	public bool SelectFirstTile { get; private set; }

	public bool PlaceFirstPiece { get; private set; }

	public void Initialize(Level level) {
		enabled = level.LevelDefinition.Id == Game.TutorialLevelId && !GameState.Instance.TutorialDisplayed;
		InstructionLabel.gameObject.SetActive(false);
	}

	public void Activate() {
		ControlLocked = true;
		if (GameState.Instance.AlternateControlScheme) {
			SelectFirstTile = true;
			ShowInstruction(SELECT_FIRST_TILE_TEXT);
		} else {
			PlaceFirstPiece = true;
			ShowInstruction(PLACE_FIRST_PIECE_TEXT);
		}
	}

	public void FirstTileSelected() {
		SelectFirstTile = false;
		PlaceFirstPiece = true;
		ShowInstruction(PLACE_SELECTED_PIECE_TEXT);
	}

	public void FirstPiecePlaced() {
		PlaceFirstPiece = false;
		ControlLocked = false;
		InstructionLabel.gameObject.SetActive(false);
		enabled = false;

		GameState gameState = GameState.Instance;
		gameState.TutorialDisplayed = true;
		gameState.Save();
	}

	private void ShowInstruction(string text) {
		InstructionLabel.gameObject.SetActive(true);
		InstructionLabel.text = text;
	}
}
