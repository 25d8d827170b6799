/*
 * Runs one level while it is played. It clones the level's layer tiles into live, displayed copies
 * and turns mouse, touch and controller input into pan, zoom, tile selection and piece placement.
 * On each music beat it fires cannons, moves particles and resolves their collisions with tiles.
 * Initialize must run first; Update does nothing until it has and until Play sets IsPlaying, and
 * the side panel is reset on the first such frame. After each real beat, SimulateAhead runs pooled
 * copies of the live particles forward by the music player's latency steps, queuing collision
 * sounds for the next beat, and the real and simulated passes share the same tile objects. Zoom
 * and position live on OT.view, with zoom stored as a base-two exponent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class represents an actively playing level.
/// </summary>
public class LevelPlayer : MonoBehaviour {

	#region Private constants

	/// <summary>
	/// Zoom limits are exponents of two, so the matching scale factors are 2^-3 = 0.125 and 2^1 =
	/// 2; pinch zoom clamps the factor and the ViewZoom setter clamps the exponent.
	/// </summary>
	private const float MIN_ZOOM = -3;
	private static readonly float MIN_ZOOM_FACTOR = Mathf.Pow(2, MIN_ZOOM);
	private const float MAX_ZOOM = 1;
	private static readonly float MAX_ZOOM_FACTOR = Mathf.Pow(2, MAX_ZOOM);

	/// <summary>
	/// Exponent units per second at full trigger, scaled by Time.deltaTime, so a full press held
	/// for one second raises ViewZoom by 3 before clamping.
	/// </summary>
	private const float CONTROLLER_ZOOM_SPEED = 3;
	/// <summary>
	/// Screen pixels subtracted from the available width and height before fitting the 64-pixel
	/// tile grid, leaving a margin around the board.
	/// </summary>
	private const float LEVEL_PADDING = 48;

	#endregion

	/// <summary>
	/// Gets the <see cref="Level"/> for this LevelPlayer.
	/// </summary>
	public Level Level { get; private set; }

	/// <summary>
	/// Gets the offset of this LevelPlayer's tile area.
	/// </summary>
	public Vector2 TileAreaOffset { get; private set; }

	/// <summary>
	/// Gets whether or not this LevelPlayer is playing its level.
	/// </summary>
	public bool IsPlaying { get; private set; }

	private GameScene _gameScene;
	private OrthelloManager _orthelloManager;

	private bool _isInitialized;
	private bool _isReady;

	/// <summary>
	/// Live clones of every layer tile, kept so Clear can return their displayers; placed pieces
	/// are tracked separately in _addedTiles.
	/// </summary>
	private BetterList<ITile> _tiles;
	private BetterList<CannonTile> _cannonTiles;
	/// <summary>
	/// Switch gates of the AllPressed type, whose activations are reset before each real and
	/// simulated step and whose RequiredActivations are counted in LoadTiles.
	/// </summary>
	private BetterList<SwitchGateTile> _allPressSwitchGateTiles;
	private ITile[,] _addedTiles; // The first index represents the column, and the second represents the row.

	/// <summary>
	/// Tiles touched during the current lookahead, which can hold the same tile more than once;
	/// each one gets EndSimulation once SimulateAhead is finished.
	/// </summary>
	private BetterList<ITile> _tilesInSimulation;

	private BetterList<Particle> _particles;
	/// <summary>
	/// Free simulated particles, preallocated to 30 in Initialize. Every particle taken from it is
	/// also pushed on _simulatedParticlesPoolActive, so all of them come back at the end of
	/// SimulateAhead whether or not they fizzled.
	/// </summary>
	private BetterStack<SimulatedParticle> _simulatedParticlesPool;
	private BetterStack<SimulatedParticle> _simulatedParticlesPoolActive;

	private BetterList<KeyValuePair<Particle, ITile>> _particlesAndTiles;
	private BetterList<KeyValuePair<SimulatedParticle, ITile>> _simulatedParticlesAndTiles;

	private BetterList<AudioClipPlus> _audioClipsQueue;

	/// <summary>
	/// Set only under the alternate control scheme; consumed by Update when
	/// _placeTileOnSelectedTile is raised.
	/// </summary>
	private IntVector2? _selectedTilePosition;
	private bool _placeTileOnSelectedTile;

	private ITile _previousMouseOverTile;
	/// <summary>
	/// Number of beats simulated ahead, read from MusicPlayer.LatencySteps when Play is called.
	/// </summary>
	private int _lookaheadSteps;

	private bool _isLevelComplete;
	/// <summary>
	/// Once the simulation reaches an exit tile this stays true until Reset, and HandleBeatEvent
	/// stops simulating ahead.
	/// </summary>
	private bool _isLevelCompleteInSimulation;

	/// <summary>
	/// True while the level-complete tween runs; it blocks input and lets ViewPosition be set
	/// without clamping.
	/// </summary>
	private bool _animatingView;

	private BetterList<Particle> _fizzledParticles;
	private BetterList<SimulatedParticle> _simulatedParticles;
	/// <summary>
	/// Scratch list swapped with _simulatedParticles to drop fizzled particles without allocating.
	/// </summary>
	private BetterList<SimulatedParticle> _newSimulatedParticles;
	private BetterList<bool> _playingAudioClips;

	public OTSpriteBatch StaticSpriteBatch;
	public SidePanel SidePanel;

	/// <summary>
	/// Initializes this LevelPlayer.
	/// </summary>
	/// <param name="gameScene">The GameScene instance this LevelPlayer is in.</param>
	/// <param name="level">The <see cref="Level"/> instance this LevelPlayer will play.</param>
	public void Initialize(GameScene gameScene, Level level) {
		// Order matters here: the lists must exist before InitializeView and Reset, since Reset
		// calls Clear and LoadTiles, and _isInitialized is set last so Update stays idle until
		// everything is built.
		_gameScene = gameScene;
		_orthelloManager = OrthelloManager.Instance;

		this.Level = level;

		InitializeIPhone();

		_tiles = new BetterList<ITile>();
		_cannonTiles = new BetterList<CannonTile>();
		_allPressSwitchGateTiles = new BetterList<SwitchGateTile>();
		// Sized from the level so any in-bounds column and row from GetTilePosition can index it
		// directly.
		_addedTiles = new ITile[this.Level.Width, this.Level.Height];

		_tilesInSimulation = new BetterList<ITile>();

		_particles = new BetterList<Particle>();
		_simulatedParticlesPool = new BetterStack<SimulatedParticle>(30);
		_simulatedParticlesPoolActive = new BetterStack<SimulatedParticle>(30);
		_fizzledParticles = new BetterList<Particle>();
		_simulatedParticles = new BetterList<SimulatedParticle>();
		_newSimulatedParticles = new BetterList<SimulatedParticle>();

		_particlesAndTiles = new BetterList<KeyValuePair<Particle, ITile>>();
		_simulatedParticlesAndTiles = new BetterList<KeyValuePair<SimulatedParticle, ITile>>();

		_audioClipsQueue = new BetterList<AudioClipPlus>();
		_playingAudioClips = new BetterList<bool>();

		// Allocate the buffers for the lists.
		_audioClipsQueue.Add(new AudioClipPlus());
		_audioClipsQueue.Clear();
		_particlesAndTiles.Add(new KeyValuePair<Particle, ITile>());
		_particlesAndTiles.Clear();
		_simulatedParticlesAndTiles.Add(new KeyValuePair<SimulatedParticle, ITile>());
		_simulatedParticlesAndTiles.Clear();
		_playingAudioClips.Add(false);
		_playingAudioClips.Clear();

		this.StaticSpriteBatch.deactivateSprites = true;
		this.StaticSpriteBatch.autoCheckSprites = false;
		this.StaticSpriteBatch.checkTintedAlpha = true;
		this.StaticSpriteBatch.packTextures = false;

		// Fills the pool to the same 30 the stacks were created with; more simulated particles are
		// allocated on demand in SimulateAhead and then kept in the pool.
		for (int i = 0; i < 30; i++) {
			_simulatedParticlesPool.Push(new SimulatedParticle());
		}

		_gameScene.TutorialController.Initialize(level);

		InitializeView();

		Reset();

		_isInitialized = true;
	}

	private void InitializeIPhone() {
	}

	/// <summary>
	/// Starts this LevelPlayer.
	/// </summary>
	public void Play() {
		// The lookahead is fixed when play starts, so a later change in the music player's latency
		// only takes effect on the next Play.
		_lookaheadSteps = MusicPlayer.Instance.LatencySteps;
		if (_gameScene.TutorialController.enabled) {
			_gameScene.TutorialController.Activate();
		}

		IsPlaying = true;
	}

	/// <summary>
	/// Stops this LevelPlayer.
	/// </summary>
	public void Stop() {
		IsPlaying = false;
		// Stop only clears; the layer tiles are loaded again only through Reset.
		Clear();
	}

	/// <summary>
	/// Clears this LevelPlayer of added tiles and Particles.
	/// </summary>
	public void Clear() {
		// Returns the displayer of every cloned layer tile to the manager; the layer arrays still
		// hold the clones, which LoadTiles clones again on the next Reset.
		for (int i = 0; i < _tiles.size; i++) {
			var tileDisplayer = (TileDisplayer)_tiles.buffer[i].Displayer;
			tileDisplayer.Recycle();
			_orthelloManager.ReleaseTileDisplayer(tileDisplayer);
		}
		_tiles.Clear();

		// Placed pieces are released cell by cell and their slots nulled, so GetTile falls back to
		// the layer tiles again.
		for (int i = 0; i < this.Level.Height; i++) {
			for (int j = 0; j < this.Level.Width; j++) {
				var tile = _addedTiles[j, i];
				if (tile != null) {
                    var tileDisplayer = (TileDisplayer)tile.Displayer;
					tileDisplayer.Recycle();
					_orthelloManager.ReleaseTileDisplayer(tileDisplayer);
					_addedTiles[j, i] = null;
				}
			}
		}

		for (int i = 0; i < _particles.size; i++) {
			Particle particle = _particles.buffer[i];
			particle.Recycle();
			_orthelloManager.ReleaseParticle(particle);
		}
		_particles.Clear();

		_cannonTiles.Clear();
		_allPressSwitchGateTiles.Clear();
		_tilesInSimulation.Clear();

		_fizzledParticles.Clear();
		_simulatedParticles.Clear();
		_newSimulatedParticles.Clear();
	}

	/// <summary>
	/// Resets the simulation state of this LevelPlayer.
	/// </summary>
	public void Reset() {
		// Clear runs before LoadTiles so no displayer or particle from the previous run is left
		// behind when the tiles are cloned again.
		Clear();
		DeselectTile();
		// The level definition's own state is reset before the tiles are reloaded, because cannon
		// firing and collision sounds are asked of it on each beat.
		this.Level.LevelDefinition.Reset();
		_isLevelComplete = false;
		_isLevelCompleteInSimulation = false;

		LoadTiles();
	}

	public void AddTileToSimulation(ITile tile) {
		_tilesInSimulation.Add(tile);
	}

	/// <summary>
	/// Gets this LevelPlayer's collection of added <see cref="ITile"/> instances.
	/// </summary>
	public ITile[,] AddedTiles {
		get {
			return _addedTiles;
		}
	}

	/// <summary>
	/// Gets whether or not this LevelPlayer has completed its level.
	/// </summary>
	public bool IsLevelComplete {
		get {
			return _isLevelComplete;
		}
	}

	/// <summary>
	/// Gets whether or not the simulation of this LevelPlayer has completed its level.
	/// </summary>
	public bool IsLevelCompleteInSimulation {
		get {
			return _isLevelCompleteInSimulation;
		}
	}

	/// <summary>
	/// Walks every layer cell, replaces each tile with a clone, attaches a displayer from the
	/// manager and registers cannons and AllPressed gates. Writing the clone back into layer.Tiles
	/// makes GetTile return the live copy that collisions change.
	/// </summary>
	private void LoadTiles() {
		for (int i = 0; i < this.Level.Layers.Count; i++) {
			Layer layer = this.Level.Layers[i];
			for (int j = 0; j < this.Level.Height; j++) {
				for (int k = 0; k < this.Level.Width; k++) {
					ITile tile = layer.Tiles[k, j];
					if (tile != null) {
						ITile newTile = tile.Clone();
						_tiles.Add(newTile);

                        var tileDisplayer = _orthelloManager.GetTileDisplayer(tile.DisplayerType);
						// Arguments are row j, column k and layer index i, which is the same
						// argument order PlacePiece uses.
						tileDisplayer.Reset(this, j, k, i, newTile);

						CannonTile cannonTile = newTile as CannonTile;
						if (cannonTile != null) {
							_cannonTiles.Add(cannonTile);
						}

						SwitchGateTile switchGateTile = newTile as SwitchGateTile;
						if (switchGateTile != null && switchGateTile.TileData.SwitchType == TileSwitchType.AllPressed) {
							_allPressSwitchGateTiles.Add(switchGateTile);
						}

						layer.Tiles[k, j] = newTile;
					}
				}
			}
		}

		// Each AllPressed gate gains one required activation per switch of the same color in any
		// layer. For example, three red switches on the board add 3 to a red gate. This runs after
		// the cloning loop so it counts the clones.
		for (int i = 0; i < _allPressSwitchGateTiles.size; i++) {
			SwitchGateTile switchGateTile = _allPressSwitchGateTiles[i];
			for (int j = 0; j < this.Level.Layers.Count; j++) {
				Layer layer = this.Level.Layers[j];
				for (int k = 0; k < this.Level.Height; k++) {
					for (int l = 0; l < this.Level.Width; l++) {
						SwitchTile switchTile = layer.Tiles[l, k] as SwitchTile;
						if (switchTile != null && switchTile.TileData.Color == switchGateTile.TileData.Color) {
							switchGateTile.RequiredActivations++;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fits the whole grid into the screen right of the side panel, less the padding, and picks the
	/// smaller of the width and height scales. For a 10x8 level (640x512) on a 1280x720 screen with
	/// a 200-pixel panel, the ratios are (1080-48)/640 = 1.61 and (720-48)/512 = 1.31. That gives
	/// ViewZoom = log2(1.31) ≈ 0.39 and an x position of 100 / -1.31 ≈ -76, which shifts the board
	/// right by half the panel.
	/// </summary>
	private void InitializeView() {
		Rect safeRect = new Rect(SidePanel.PanelWidth, 0, Screen.width - SidePanel.PanelWidth, Screen.height);
		Vector2 tileArea = new Vector2(this.Level.Width * 64, this.Level.Height * 64);
		// World position of the centre of tile (0,0), with x growing right and rows growing
		// downward. For the 640x512 example it is (-288, 224).
		TileAreaOffset = new Vector2((tileArea.x / -2) + 32, (tileArea.y / 2) - 32);
		float widthRatio = (safeRect.width - LEVEL_PADDING) / tileArea.x;
		float heightRatio = (safeRect.height - LEVEL_PADDING) / tileArea.y;
		float ratio = Mathf.Min(widthRatio, heightRatio);
		ViewZoom = Mathf.Log(ratio) / Mathf.Log(2);
		ViewPosition = new Vector2(SidePanel.PanelWidth / 2f / -ratio, 0);
	}

	/// <summary>
	/// Used once the level is complete: it fits the grid above the level-complete panel instead of
	/// beside the side panel and tweens zoom and position over one second.
	/// </summary>
	private void ResetView() {
		float panelHeight = _gameScene.LevelCompletePanel.PanelHeight;
		Vector2 safeArea = new Vector2(Screen.width, Screen.height - panelHeight);
		Vector2 tileArea = new Vector2(this.Level.Width * 64, this.Level.Height * 64);
		float widthRatio = (safeArea.x - LEVEL_PADDING) / tileArea.x;
		float heightRatio = (safeArea.y - LEVEL_PADDING) / tileArea.y;
		float ratio = Mathf.Min(widthRatio, heightRatio);
		float zoom = Mathf.Log(ratio) / Mathf.Log(2);
		Vector2 pos = new Vector2(0, (panelHeight / 2f) / -ratio);

		// Set before the tweens start so the setters accept the intermediate positions unclamped;
		// only the zoom tween clears it, and both tweens share the same one-second duration.
		_animatingView = true;
		Holoville.HOTween.HOTween.To(this, 1, new Holoville.HOTween.TweenParms().Prop("ViewZoom", zoom)
			.Ease(Holoville.HOTween.EaseType.EaseOutQuad).OnComplete(ResetViewFinished));
		Holoville.HOTween.HOTween.To(this, 1, new Holoville.HOTween.TweenParms().Prop("ViewPosition", pos)
			.Ease(Holoville.HOTween.EaseType.EaseOutQuad));
	}

	private void ResetViewFinished() {
		_animatingView = false;
	}

	/// <summary>
	/// The side panel is reset lazily on the first Update after Initialize rather than inside
	/// Initialize itself.
	/// </summary>
	private bool VerifyReady() {
		if (!_isReady && _isInitialized) {
			this.SidePanel.Reset(this.Level);
			_isReady = true;
		}

		return _isReady;
	}

	private void Update() {
		if (!this.VerifyReady() || !this.IsPlaying) {
			return;
		}

		// Placement asked for through PlacePieceOnSelectedTile is carried out here on the next
		// frame. It needs a clear tile at the selected cell, and the selection is dropped whether
		// or not a piece is placed.
		if (!_isLevelComplete && _placeTileOnSelectedTile) {
			if (_selectedTilePosition.HasValue) {
				int x = _selectedTilePosition.Value.x;
				int y = _selectedTilePosition.Value.y;
				ITile tile = GetTile(y, x);
				if (tile != null && tile.IsClear) {
					this.PlacePiece(x, y, tile);
				}
				this.DeselectTile();
			}
			_placeTileOnSelectedTile = false;
		}

		this.HandleInputs();

		if (!_isLevelComplete) {
			// Beat handling stops once the real level is complete, so no more cannons fire or
			// particles move.
			MusicPlayer.Instance.HandleBeatEvents(this.HandleBeatEvent);
		}
	}

    private bool _isPanning;
    private Vector2 _panStart;
	private Vector2 _viewStart;
	private IntVector2? _hitTilePosition;

	private int _lastTouchCount;
	/// <summary>
	/// NegativeInfinity marks that no pinch has begun; ResetInputs restores it, and the two-touch
	/// branch records a start distance only when both touches are off the UI panels.
	/// </summary>
	private float _startTouchDistance = float.NegativeInfinity;
	private float _zoomStart;
	private Vector2 _firstTouchPosition;

    private void ResetInputs() {
        _startTouchDistance = float.NegativeInfinity;
        _isPanning = false;
    }

    /// <summary>
    /// Input is blocked only outside the tutorial's first select and place steps, so during those
    /// steps a locked control state still lets input through.
    /// </summary>
    private void HandleInputs() {
        if (
            // Outside of the tutorial's first selection and placement steps
            !_gameScene.TutorialController.SelectFirstTile &&
            (!_gameScene.TutorialController.PlaceFirstPiece || GameState.Instance.AlternateControlScheme) &&

            // Disable controls when modal windows are open
            ((_gameScene.IsModalWindowOpen && !_isLevelComplete) ||
            _animatingView || _gameScene.TutorialController.ControlLocked || _gameScene.ControlLocked)) {
            ResetInputs();
            return;
		}

		// Any change in finger count ends the current gesture, so going from two fingers to one
		// cannot keep pinching from the old start distance.
		if (Input.touchCount != _lastTouchCount) {
			// Pan/Zoom sequence has been cancelled, reset all states
			ResetInputs();
			_lastTouchCount = Input.touchCount;
		}

		if (Input.touchCount == 0) {
			// There are no touches. This could be:
			// * A controller interaction, such as:
			//    - Zoom in/out
			//    - Pan
			//    - Reset view
			// * A mouse interaction, such as:
			//    - Zoom in/out
			//    - Pan
			//    - Reset view
			//    - Place tile
			//    - Select tile
			float controllerZoomInSpeed = ControllerManager.GetZoomInSpeed();
			float controllerZoomOutSpeed = ControllerManager.GetZoomOutSpeed();
			if (controllerZoomInSpeed > 0.2f) {
				this.ViewZoom = this.ViewZoom + (controllerZoomInSpeed * CONTROLLER_ZOOM_SPEED * Time.deltaTime);
			} else if (controllerZoomOutSpeed > 0.2f) {
				this.ViewZoom = this.ViewZoom - (controllerZoomOutSpeed * CONTROLLER_ZOOM_SPEED * Time.deltaTime);
			}

			Vector2 pan = ControllerManager.GetPan();
			if (pan != Vector2.zero) {
				// A full stick moves the screen point by Screen.height / 50 pixels per frame, for
				// example 14.4 pixels on a 720-pixel screen.
				Vector2 delta = pan * (Screen.height / 50f);

				Vector2 oldScreenPos = new Vector2(Screen.width / 2f, Screen.height / 2f);
				// Screen pixels are turned into world units by dividing by the zoom factor
				// 2^ViewZoom; the view then moves by the old world point minus the new one, which
				// is -delta * 2^-ViewZoom.
				Vector2 oldWorldPos = oldScreenPos * Mathf.Pow(2, this.ViewZoom * -1);
				Vector2 newPos = this.ViewPosition;
				Vector2 newScreenPos = new Vector2(oldScreenPos.x + delta.x, oldScreenPos.y + delta.y);
				Vector2 newWorldPos = newScreenPos * Mathf.Pow(2, this.ViewZoom * -1);
				this.ViewPosition = new Vector2(newPos.x + oldWorldPos.x - newWorldPos.x,
					newPos.y + oldWorldPos.y - newWorldPos.y);
			}

			if (ControllerManager.GetResetViewButtonPressed()) {
				InitializeView();
			}

			if (VirtualMouse.GetButtonDown(VirtualMouseButton.MiddleMouse)) {
				if (IsValidPosition(VirtualMouse.Position)) {
					HandlePanStart(VirtualMouse.Position);
				}
			} else if (VirtualMouse.GetButton(VirtualMouseButton.MiddleMouse)) {
				if (IsValidPosition(VirtualMouse.Position) && _isPanning) {
					HandlePanUpdate(VirtualMouse.Position);
				}
			} else if (VirtualMouse.GetButtonDown(VirtualMouseButton.RightMouse)) {
				InitializeView();
			} else if (Input.GetAxis("Mouse ScrollWheel") < 0) {
				// Finishing the running tweens on this object first means each wheel notch steps
				// 0.3 from the settled zoom; the trailing true makes the tween relative to the
				// current value.
				Holoville.HOTween.HOTween.Complete(this);
				Holoville.HOTween.HOTween.To(this, 0.1f, "ViewZoom", -0.3, true);
			} else if (Input.GetAxis("Mouse ScrollWheel") > 0) {
				Holoville.HOTween.HOTween.Complete(this);
				Holoville.HOTween.HOTween.To(this, 0.1f, "ViewZoom", 0.3, true);
			} else {
				bool reset = true;

				// Left mouse passes allowPanStart false, so a left drag never pans with a mouse;
				// only the middle button or touch can pan.
				if (VirtualMouse.GetButtonDown(VirtualMouseButton.LeftMouse)) {
					reset = false;
					HandleClickStart(VirtualMouse.Position, false);
				} else if (VirtualMouse.GetButton(VirtualMouseButton.LeftMouse)) {
					reset = false;
					HandleClickHold(VirtualMouse.Position, false);
				}

				if (VirtualMouse.GetButtonUp(VirtualMouseButton.LeftMouse)) {
					reset = false;
					HandleClickEnd(VirtualMouse.Position);
				}

				if (reset) {
                    ResetInputs();
				}
			}

			HandleMouseOver(VirtualMouse.Position);
		} else if (Input.touchCount == 1) {
			// If there is one touch, this could be:
			// * A tile click/tap

			Touch t = Input.GetTouch(0);
			switch (t.phase) {
				case TouchPhase.Began:
                    HandleClickStart(t.position, true);
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					HandleClickEnd(t.position);
					break;
				default:
					HandleClickHold(t.position, true);
					break;
			}
		} else if (Input.touchCount == 2) {
			// If there are two touches, this could be:
			// * Zoom

            Touch t0 = Input.GetTouch(0);
			Touch t1 = Input.GetTouch(1);
			Vector2 p0 = t0.position;
			Vector2 p1 = t1.position;
            float currentTouchDistance = Vector2.Distance(p0, p1);
			// The first frame with two valid touches records the finger distance and the current
			// zoom factor. Later frames scale that factor by the distance ratio; for example, a
			// distance going from 100 to 150 at zoom factor 1 gives 1.5, and ViewZoom becomes
			// log2(1.5) ≈ 0.58.
			if (float.IsNegativeInfinity(_startTouchDistance)) {
				if (IsValidPosition(p0) && IsValidPosition(p1)) {
					_startTouchDistance = currentTouchDistance;
					_zoomStart = Mathf.Pow(2, this.ViewZoom);
				}
			} else {
				float zoomDelta = currentTouchDistance / _startTouchDistance;
				float zoom = _zoomStart * zoomDelta;
				// Clamping the factor between 0.125 and 2 keeps the logarithm inside the same
				// range the ViewZoom setter allows.
				zoom = Mathf.Clamp(zoom, MIN_ZOOM_FACTOR, MAX_ZOOM_FACTOR);
				this.ViewZoom = Mathf.Log(zoom) / Mathf.Log(2);
			}
		} else {
			ResetInputs();
		}
	}

	private bool IsValidPosition(Vector2 screenPosition) {
        // Disable input if the position is on one of the UI panels
		return !this.SidePanel.IsPositionInPanel(screenPosition) &&
            !_gameScene.LevelCompletePanel.IsPositionInPanel(screenPosition);
	}

    /// <summary>
    /// A press counts as a tap candidate only when it lands on a clear FloorTile outside the UI
    /// panels. Otherwise the candidate is cleared, and for touch input a pan starts instead.
    /// </summary>
    private void HandleClickStart(Vector2 screenPosition, bool allowPanStart) {
        if (IsValidPosition(screenPosition)) {
            _hitTilePosition = GetTilePosition(screenPosition);

            // Make sure the start of the click is on a valid tile
            if (_hitTilePosition != null) {
                ITile tile = GetTile(_hitTilePosition.Value);
                if (tile == null || !(tile is FloorTile) || !tile.IsClear) {
                    _hitTilePosition = null;
                }
            }

            if (_hitTilePosition == null && allowPanStart) {
                // If the click didn't start on a valid tile (because the point STARTED off the board, or started on a non-floor/non-clear tile), pan
                HandlePanStart(screenPosition);
            }
        } else {
            _hitTilePosition = null;
        }
    }

    private void HandleClickHold(Vector2 screenPosition, bool allowPanStart) {
        // A touch that moves onto a different tile turns the tap into a pan. Moving off the board
        // returns a null position and does not start one.
        if (!_isPanning && _hitTilePosition != null && allowPanStart) {
            // If this is a touch interaction and it leaves the tile, handle a pan sequence
            var position = GetTilePosition(screenPosition);
            if (position != null && !position.Value.Equals(_hitTilePosition)) {
                HandlePanStart(screenPosition);
            }
        } else if (_isPanning) {
            // Update the view's pan position
            HandlePanUpdate(screenPosition);
        }
    }

	private void HandleClickEnd(Vector2 screenPosition) {
        // A tap acts only if no pan happened and the release is on the same cell as the press. It
        // then selects under the alternate scheme or places right away otherwise, and every end
        // call resets the gesture state.
        if (!_isPanning && _hitTilePosition != null && !_isLevelComplete) {

            // Get the x and y coordinates of the tile tapped (if any)
            var position = GetTilePosition(screenPosition);
			if (position != null && position.Value.Equals(_hitTilePosition.Value)) {
				int x = position.Value.x;
				int y = position.Value.y;
				ITile tile = GetTile(y, x);
                if (tile != null) {
					if (tile.IsClear) {
                        if (GameState.Instance.AlternateControlScheme) {
                            SelectTile(x, y);
                        } else {
                            PlacePiece(x, y, tile);
                        }
					} else {
						// The tile is not clear (is a wall), so deselect the currently selected tile if any
                        if (GameState.Instance.AlternateControlScheme) {
                            DeselectTile();
                        }
					}
				}
			}
		}
        ResetInputs();
	}

    private void HandlePanStart(Vector2 screenPosition) {
        // The pan anchor is kept in world units at the zoom in force when the pan started.
        _panStart = screenPosition * Mathf.Pow(2, this.ViewZoom * -1);
        _viewStart = this.ViewPosition;
        _isPanning = true;
    }

    private void HandlePanUpdate(Vector2 screenPosition) {
        // This keeps the anchored world point under the pointer. At ViewZoom 1 (factor 2), moving
        // 100 pixels right shifts the view by 50 world units to the left.
        Vector2 newFocalPoint = screenPosition * Mathf.Pow(2, ViewZoom * -1);
        this.ViewPosition = new Vector2(_viewStart.x + _panStart.x - newFocalPoint.x,
            _viewStart.y + _panStart.y - newFocalPoint.y);
    }

	/// <summary>
	/// Highlights the clear floor tile under the pointer and clears the previous highlight. The
	/// early return when the tile is unchanged avoids restarting the animation each frame, and any
	/// other case falls through to clear the highlight.
	/// </summary>
	private void HandleMouseOver(Vector2 mousePosition) {
		if (!_isLevelComplete && !_isPanning) {
            var position = GetTilePosition(mousePosition);
			if (position != null) {
				ITile tile = GetTile(position.Value);
				if (tile == _previousMouseOverTile) {
					return;
				} else if (tile is FloorTile && tile.IsClear) {
					if (_previousMouseOverTile != null) {
						_previousMouseOverTile.Displayer.PlayEffectAnimation((string)null);
					}
					tile.Displayer.PlayEffectAnimation("highlight");
					_previousMouseOverTile = tile;
					return;
				}
			}
		}
		
		if (_previousMouseOverTile != null) {
			_previousMouseOverTile.Displayer.PlayEffectAnimation((string)null);
			_previousMouseOverTile = null;
		}
	}

	private void SelectTile(int x, int y) {
		// Selecting the already selected cell toggles the selection off.
		if (_selectedTilePosition != null && _selectedTilePosition.Value.x == x && _selectedTilePosition.Value.y == y) {
			DeselectTile();
		} else {
			OTSprite selector = OrthelloManager.Instance.TileSelectorSprite;
			if (!selector.visible) {
				selector.visible = true;
				selector.gameObject.active = true;
			}
			// The selector is placed at the tile centre: 64 units per column to the right and 64
			// per row downward from TileAreaOffset.
			selector.position = this.TileAreaOffset + new Vector2(x * 64, -y * 64);
			_selectedTilePosition = new IntVector2(x, y);

			// During the tutorial's first selection step only the cell at column 2, row 6 moves
			// the tutorial on.
			if (_gameScene.TutorialController.SelectFirstTile && x == 2 && y == 6) {
				_gameScene.TutorialController.FirstTileSelected();
			}
		}
	}

	private void DeselectTile() {
		OTSprite selector = OrthelloManager.Instance.TileSelectorSprite;
		if (selector.visible) {
			selector.visible = false;
			selector.gameObject.active = false;
		}
		_selectedTilePosition = null;
    }

	private void PlacePiece(int x, int y, ITile tile) {
		// During the tutorial's first placement step under the default scheme, a piece can only be
		// placed at column 2, row 6; any other cell is ignored.
		if (_gameScene.TutorialController.PlaceFirstPiece && !GameState.Instance.AlternateControlScheme) {
			if (x == 2 && y == 6) {
				_gameScene.TutorialController.FirstPiecePlaced();
			} else {
				return;
			}
		}

		// The side panel supplies the piece; when it returns null nothing is placed and the tile
		// is not flashed.
		ITile newTile = this.SidePanel.CreatePieceTile();
		if (newTile != null) {
			_addedTiles[x, y] = newTile;

			var tileDisplayer = _orthelloManager.GetTileDisplayer(newTile.DisplayerType);
			tileDisplayer.Reset(this, y, x, 2, newTile);

			// The flash overrides the hover highlight, so the hover reference is dropped and
			// HandleMouseOver treats the tile as new.
			if (tile is FloorTile) {
				tile.Displayer.PlayEffectAnimation(new string[] { "flash", null });
				if (tile == _previousMouseOverTile) {
					_previousMouseOverTile = null;
				}
			}
		}
	}

	/// <summary>
	/// Only raises a flag, which Update acts on the next frame, and does so only when controls are
	/// unlocked or the tutorial is waiting for its first piece.
	/// </summary>
	public void PlacePieceOnSelectedTile() {
		if (!_gameScene.TutorialController.ControlLocked || _gameScene.TutorialController.PlaceFirstPiece) {
			_placeTileOnSelectedTile = true;

			if (_gameScene.TutorialController.PlaceFirstPiece) {
				_gameScene.TutorialController.FirstPiecePlaced();
			}
		}
	}

	private IntVector2? GetTilePosition(Vector2 screenPosition) {
		Vector2 worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);
		// Inverts the tile-centre layout by adding half a tile so each 64-unit cell spans its
		// centre ±32. With the offset at -288, x = -288 gives column 0 and x = -256 gives column
		// 1. Rows use offset.y minus world y because rows grow downward.
		int x = Mathf.FloorToInt((worldPosition.x - this.TileAreaOffset.x + 32) / 64);
		if (x >= 0 && x < this.Level.Width) {
			int y = Mathf.FloorToInt((this.TileAreaOffset.y - worldPosition.y + 32) / 64);
			if (y >= 0 && y < this.Level.Height) {
				return new IntVector2(x, y);
			}
		}

		return null;
	}

	/// <summary>
	/// The order is fixed: cannons fire first, then all live particles move and collide, then the
	/// lookahead starts from the updated positions.
	/// </summary>
	private void HandleBeatEvent(BeatEvent beatEvent) {
		this.FireCannons(beatEvent);
		this.UpdateParticles();
		
		if (!_isLevelCompleteInSimulation) {
			this.SimulateAhead();
		}
	}

	private void FireCannons(BeatEvent beatEvent) {
		for (int i = 0; i < _cannonTiles.size; i++) {
			CannonTile cannonTile = _cannonTiles.buffer[i];
			// Whether a cannon fires on this beat is decided by the level definition; the new
			// particle starts on the cannon's own cell with its color.
			if (this.Level.LevelDefinition.FireCannon(beatEvent, this.Level, cannonTile)) {
				Particle particle = _orthelloManager.GetParticle();
				particle.Reset(this, cannonTile.Displayer.Row, cannonTile.Displayer.Column, cannonTile.TileData.Color);
				_particles.Add(particle);
			}
		}
	}

	private void UpdateParticles() {
		// Gate activations are cleared before collisions so AllPressed switches are counted again
		// on each beat; pairs are ordered by tile Priority first.
		this.PrepareParticlesAndTiles(_particles, _particlesAndTiles);
		if (_allPressSwitchGateTiles.size > 0) {
			for (int j = 0; j < _allPressSwitchGateTiles.size; j++) {
				_allPressSwitchGateTiles[j].ResetActivations();
			}
		}
		
		for (int i = 0; i < _particlesAndTiles.size; i++) {
			var particleAndTile = _particlesAndTiles.buffer[i];
			Particle particle = particleAndTile.Key;
			ITile tile = particleAndTile.Value;

			if (this.UpdateParticle(particle, tile)) {
				_fizzledParticles.Add(particle);
			}
		}

		// Fizzled particles are recycled only after every collision this beat has been handled.
		for (int i = 0; i < _fizzledParticles.size; i++) {
			Particle particle = _fizzledParticles.buffer[i];
			particle.Recycle();
			_orthelloManager.ReleaseParticle(particle);
			_particles.Remove(particle);
		}
		_fizzledParticles.Clear();
	}

	private bool UpdateParticle(Particle particle, ITile tile) {
		// After EndMove the particle collides with the tile at its cell. A cell off the board
		// gives a null tile, and the particle fizzles.
		particle.EndMove();
		if (tile != null) {
			tile.HandleParticleCollision(particle, false);
			// The first particle to reach an exit completes the level once, notifies the scene and
			// starts the view tween.
			if (!_isLevelComplete && tile is ExitTile) {
				_isLevelComplete = true;
				_gameScene.LevelComplete();
				ResetView();
			}
		} else {
			particle.Fizzle();
		}

		return particle.IsFizzled;
	}

	/// <summary>
	/// Copies every live particle into a pooled SimulatedParticle and steps the copies up to
	/// _lookaheadSteps times, stopping early if none remain. Sounds are queued only on the last
	/// step, so the queued sounds belong to collisions that many beats ahead. Touched tiles then
	/// end their simulation, every borrowed particle returns to the pool, and the queue is handed
	/// to the music player.
	/// </summary>
	private void SimulateAhead() {
		_tilesInSimulation.Clear();
		_audioClipsQueue.Clear();

		for (int i = 0; i < _particles.size; i++) {
			SimulatedParticle simulatedParticle = !_simulatedParticlesPool.Empty ? _simulatedParticlesPool.Pop() : new SimulatedParticle();
			simulatedParticle.Reset(_particles.buffer[i]);
			_simulatedParticles.Add(simulatedParticle);
			_simulatedParticlesPoolActive.Push(simulatedParticle);
		}

		for (int i = 0; i < _lookaheadSteps && _simulatedParticles.size > 0; i++) {
			// When a step fizzles any particle, the survivors are copied to the scratch list and
			// the two lists swap, so the fizzled ones are not stepped again.
			if (this.SimulateAheadOneStep(_simulatedParticles, i == _lookaheadSteps - 1)) {
				_newSimulatedParticles.Clear();
				for (int j = 0; j < _simulatedParticles.size; j++) {
					SimulatedParticle simulatedParticle = _simulatedParticles.buffer[j];
					if (!simulatedParticle.IsFizzled) {
						_newSimulatedParticles.Add(simulatedParticle);
					}
				}
				var previousSimulatedParticles = _simulatedParticles;
				_simulatedParticles = _newSimulatedParticles;
				_newSimulatedParticles = previousSimulatedParticles;
			}
		}

		for (int i = 0; i < _tilesInSimulation.size; i++) {
			ITile tile = _tilesInSimulation.buffer[i];
			tile.EndSimulation();
		}

		while (!_simulatedParticlesPoolActive.Empty) {
			var simulatedParticle = _simulatedParticlesPoolActive.Pop();
			_simulatedParticlesPool.Push(simulatedParticle);
		}

		_simulatedParticles.Clear();

		PlayQueuedSounds();
	}

	/// <summary>
	/// Returns whether any particle fizzled this step. Each touched tile calls StartSimulation
	/// before handling the collision, and gates are registered in _tilesInSimulation so
	/// EndSimulation runs on them later.
	/// </summary>
	private bool SimulateAheadOneStep(BetterList<SimulatedParticle> particles, bool playSounds) {
		bool particlesFizzled = false;

		this.PrepareParticlesAndTiles(particles, _simulatedParticlesAndTiles);
		if (_allPressSwitchGateTiles.size > 0) {
			for (int j = 0; j < _allPressSwitchGateTiles.size; j++) {
				SwitchGateTile switchGateTile = _allPressSwitchGateTiles[j];
				switchGateTile.StartSimulation();
				_tilesInSimulation.Add(switchGateTile);
				switchGateTile.ResetActivations();
			}
		}
		
		for (int i = 0; i < _simulatedParticlesAndTiles.size; i++) {
			var particleAndTile = _simulatedParticlesAndTiles.buffer[i];
			SimulatedParticle particle = particleAndTile.Key;
			ITile tile = particleAndTile.Value;

			// Once one particle hits an exit, sounds are turned off for the rest of this step and
			// all particles are fizzled below, ending the lookahead.
			if (this.AnticipateParticleCollision(particle, tile, playSounds)) {
				_isLevelCompleteInSimulation = true;
				playSounds = false;
			}

			particlesFizzled = particlesFizzled || particle.IsFizzled;
		}

		if (_isLevelCompleteInSimulation) {
			for (int i = 0; i < particles.size; i++) {
				particles.buffer[i].Fizzle();
			}
		}

		return particlesFizzled;
	}

	private bool AnticipateParticleCollision(IParticle particle, ITile tile, bool playSounds) {
		if (tile != null) {
			tile.StartSimulation();
			_tilesInSimulation.Add(tile);
			tile.HandleParticleCollision(particle, playSounds);
			return tile is ExitTile;
		}

		return false;
	}

	/// <summary>
	/// Pairs each particle with the tile at its cell and sorts by ParticleAndTilePrioritizer, so
	/// collisions run in tile priority order. Sorting the buffer with an explicit size skips the
	/// unused slots past size.
	/// </summary>
	private void PrepareParticlesAndTiles<TParticle>(BetterList<TParticle> particles, BetterList<KeyValuePair<TParticle, ITile>> particlesAndTiles) where TParticle : IParticle {
		particlesAndTiles.Clear();
		for (int i = 0; i < particles.size; i++) {
			TParticle particle = particles.buffer[i];
			ITile tile = GetTile(particle.Row, particle.Column);
			particlesAndTiles.Add(new KeyValuePair<TParticle, ITile>(particle, tile));
		}

		System.Array.Sort(particlesAndTiles.buffer, 0, particlesAndTiles.size, ParticleAndTilePrioritizer<TParticle>.Default);
	}

	private ITile GetTile(IntVector2 position) {
		return this.GetTile(position.y, position.x);
	}

	/// <summary>
	/// Takes row then column, while the arrays index column then row. A placed piece wins over the
	/// layers; otherwise the highest-indexed layer with a tile wins, and cells off the board give
	/// null.
	/// </summary>
	private ITile GetTile(int row, int column) {
		if (column >= 0 && row >= 0 && column < this.Level.Width && row < this.Level.Height) {
			if (_addedTiles[column, row] != null) {
				return _addedTiles[column, row];
			}
			for (int i = this.Level.Layers.Count - 1; i >= 0; i--) {
				ITile tile = this.Level.Layers[i].Tiles[column, row];
				if (tile != null) {
					return tile;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Adds the level definition's sound for this collision to the queue that PlayQueuedSounds
	/// drains at the end of SimulateAhead; a null result adds nothing.
	/// </summary>
	public void PlayCollisionSound(IParticle particle, ITile tile) {
		AudioClipPlus? audioClip = this.Level.LevelDefinition.GetCollisionSound(particle, tile, this.Level);
		if (audioClip != null) {
			_audioClipsQueue.Add(audioClip.Value);
		}
	}

	/// <summary>
	/// Merges queued clips that use the same clip at a pitch within 0.01, keeping a running average
	/// pan. Pans 0, 1, 1 become 0.5 and then 0.75, so one sound is sent for the next beat. Each
	/// later match is flagged so it is skipped.
	/// </summary>
	private void PlayQueuedSounds() {
		_playingAudioClips.Clear();
		for (int i = 0; i < _audioClipsQueue.size; i++) {
			_playingAudioClips.Add(false);
		}
		for (int i = 0; i < _audioClipsQueue.size; i++) {
			if (!_playingAudioClips.buffer[i]) {
				AudioClipPlus clipPlus = _audioClipsQueue.buffer[i];
				for (int j = i + 1; j < _audioClipsQueue.size; j++) {
					if (!_playingAudioClips.buffer[j]) {
						AudioClipPlus nextClipPlus = _audioClipsQueue.buffer[j];
						if (nextClipPlus.AudioClip == clipPlus.AudioClip && Mathf.Abs(nextClipPlus.Pitch - clipPlus.Pitch) < 0.01f) {
							clipPlus.Pan = (clipPlus.Pan + nextClipPlus.Pan) / 2f;
							_playingAudioClips.buffer[j] = true;
						}
					}
				}
				_playingAudioClips.buffer[i] = true;
				MusicPlayer.Instance.AddSoundOnNextBeat(clipPlus);
			}
		}
	}

	/// <summary>
	/// Gets or sets the level player's view zoom as an exponent of two.
	/// A value of 0 is the default zoom level. A view zoom of -3 is the minimum, and 1 is the maximum (2^-3 and 2^1).
	/// </summary>
	public float ViewZoom {
		get {
	        return OT.view.zoom;
	    }
		set {
			// The exponent is clamped to [-3, 1] before it is stored, and ViewPosition is then set
			// again so its limits match the new visible area.
			float zoom = Mathf.Clamp(value, MIN_ZOOM, MAX_ZOOM);
			OT.view.zoom = zoom;

			// Reset position to constrain it as in bounds with the new zoom value
			if (!_animatingView) {
				ViewPosition = ViewPosition;
			}
		}
	}

	/// <summary>
	/// Gets or sets the level player's view position. The position does not have a concrete limit to where it can go,
	/// except for the values that will show more blank space than the tile area. Attempting to set the value of ViewPosition
	/// beyond those limits will clamp the value to those limits.
	/// </summary>
	public Vector2 ViewPosition {
		get {
	        return OT.view.position;
	    }
		set {
			// During view animations the position may be set beyond its normal limits.
			if (_animatingView) {
				OT.view.position = value;
			} else {
				// The allowed range is centred half a panel width to the left, with a half-width
				// equal to half the gap between the visible width less the panel and the tile
				// width. For a 1000-unit view, a 150-unit panel and 640 units of tiles, that gap
				// is 105, so x ranges over [-180, 30]. Abs keeps the range valid when the tiles
				// are larger than the view, and then each edge can just be reached.
				Vector2 tileArea = new Vector2(this.Level.Width * 64, this.Level.Height * 64);
				float worldWidth = OT.view.worldRect.width;
				float worldHeight = -OT.view.worldRect.height;
				float panelWidth = this.SidePanel.PanelWidth / (float)Screen.width * worldWidth;

				float horExtra = Mathf.Abs(worldWidth - panelWidth - tileArea.x) / 2.0f;
				float vertExtra = Mathf.Abs(worldHeight - tileArea.y) / 2.0f;
				Vector2 minView = new Vector2(-horExtra - panelWidth/2.0f, -vertExtra);
				Vector2 maxView = new Vector2(horExtra - panelWidth/2.0f, vertExtra);
				OT.view.position = Vector2.Min(Vector2.Max(value, minView), maxView);
			}
	    }
	}

	/// <summary>
	/// Orders particle-tile pairs so pairs with a tile come before pairs without one, and pairs
	/// with tiles sort by ascending tile Priority.
	/// </summary>
	private class ParticleAndTilePrioritizer<TParticle> : IComparer<KeyValuePair<TParticle, ITile>> where TParticle : IParticle {

		private static readonly System.Collections.Generic.IComparer<int> _intComparer = System.Collections.Generic.Comparer<int>.Default;
		private static readonly ParticleAndTilePrioritizer<TParticle> _default = new ParticleAndTilePrioritizer<TParticle>();
		public static ParticleAndTilePrioritizer<TParticle> Default { get { return _default; } }

		public ParticleAndTilePrioritizer() : base() { }

		public int Compare(KeyValuePair<TParticle, ITile> x, KeyValuePair<TParticle, ITile> y) {
			if (x.Value != null && y.Value != null) {
				return _intComparer.Compare(x.Value.Priority, y.Value.Priority);
			} else if (x.Value != null) {
				return -1;
			} else {
				return 1;
			}
		}
	}
}
