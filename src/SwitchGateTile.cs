/// <summary>
/// Gate that blocks particles while closed and lets them pass while open, changed by SwitchTile
/// through Activate. Its starting state comes from GateType, and each switch type moves it
/// differently: away from the start, back to it, or toggled. A gate whose own SwitchType is
/// AllPressed instead counts activations and only changes once RequiredActivations is reached.
/// StartSimulation snapshots the open flag and counter and EndSimulation puts them back.
/// </summary>
public class SwitchGateTile : TileBase {
    #region Fields
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Coloured,
        DisplayerType.Transparent
    };

    private bool _isSimulating;
    private bool _isOpen;

    private bool _savedIsOpen;

    private int _activateCounter;
    private int _savedActivateCounter;
    #endregion

    #region Constructors
    public SwitchGateTile(TileData tileData) : base(tileData) {
        _isOpen = TileData.GateType == TileGateType.StartsOpen;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Threshold for AllPressed gates; left at 0, the first activation is already enough.
    /// </summary>
    public int RequiredActivations {
        get;
        set;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Clears the count of activations used by AllPressed gates.
    /// </summary>
    public void ResetActivations() {
        _activateCounter = 0;
    }

    public override void Initialize() {
        Displayer.PlayEffectAnimation(0, _isOpen ? "staticopen" : "default");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        if (!_isOpen) {
            particle.Fizzle();

            if (!_isSimulating) {
                Displayer.PlayEffectAnimation(1, "hit", null);
            }

            if (playSounds) {
                Displayer.PlayCollisionSound(particle);
            }
        } else {
            particle.StartMove(particle.Direction);
        }
    }

    public void Activate(SwitchTile switchTile) {
        // Example: with RequiredActivations 3, the first two calls only count and the third closes
        // a StartsOpen gate that is still open.
        if (TileData.SwitchType == TileSwitchType.AllPressed) {
            _activateCounter++;

            if (_activateCounter >= RequiredActivations) {
                // Each branch only acts if the gate is still in its starting state, so activations
                // past the threshold change nothing.
                if (TileData.GateType == TileGateType.StartsOpen && _isOpen) {
                    Close();
                } else if (TileData.GateType == TileGateType.StartsClosed && !_isOpen) {
                    Open();
                }
            }
        } else {
            // Regular moves the gate away from its starting state, ReverseRegular returns it to
            // its starting state and Toggles flips whatever it is now; other switch types leave
            // the gate as it is.
            switch (switchTile.TileData.SwitchType) {
                case TileSwitchType.Regular:
                    if (TileData.GateType == TileGateType.StartsOpen && _isOpen) {
                        Close();
                    } else if (TileData.GateType == TileGateType.StartsClosed && !_isOpen) {
                        Open();
                    }
                    break;
                case TileSwitchType.ReverseRegular:
                    if (TileData.GateType == TileGateType.StartsClosed && _isOpen) {
                        Close();
                    } else if (TileData.GateType == TileGateType.StartsOpen && !_isOpen) {
                        Open();
                    }
                    break;
                case TileSwitchType.Toggles:
                    if (_isOpen) {
                        Close();
                    } else {
                        Open();
                    }
                    break;
            }
        }
    }

    private void Open() {
        _isOpen = true;

        if (!_isSimulating) {
            Displayer.PlayEffectAnimation(0, "open", "staticopen");
            // Clears effect layer 1, where a hit flash may still be showing.
            Displayer.PlayEffectAnimation(1, (string)null);
        }
    }

    private void Close() {
        _isOpen = false;

        if (!_isSimulating) {
            Displayer.PlayEffectAnimation(0, "close", "default");
        }
    }

    public override void StartSimulation() {
        // The guard matters because SwitchTile may start this gate's simulation once per switch
        // hit; later calls must not overwrite the first snapshot.
        if (!_isSimulating) {
            _isSimulating = true;

            _savedIsOpen = _isOpen;
            _savedActivateCounter = _activateCounter;
        }
    }

    public override void EndSimulation() {
        if (_isSimulating) {
            _isSimulating = false;

            _isOpen = _savedIsOpen;
            _activateCounter = _savedActivateCounter;
        }
    }

    public override bool IsClear {
        get { return false; }
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new SwitchGateTile(TileData);
    }
    #endregion
}
