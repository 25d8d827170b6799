/// <summary>
/// Switch that fizzles every particle hitting it and activates every SwitchGateTile of the same
/// colour on every layer of the level. Outside simulation it plays its hit animation, a highlight
/// on effect layer 1 and a rumble.
/// </summary>
public class SwitchTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Coloured,
        DisplayerType.Transparent
    };

    private bool _isSimulating;

    public SwitchTile(TileData tileData) : base(tileData) { }

    public override int Priority {
        get { return 10; }
    }

    public override void Initialize() {
        Displayer.ShowBackground("default");
        Displayer.PlayEffectAnimation(0, "switch");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        particle.Fizzle();

        Level level = Displayer.LevelPlayer.Level;

        // Scans all layers, not just this tile's, so a gate anywhere with the matching colour
        // responds.
        for (int l = 0; l < level.Layers.Count; l++) {
            Layer layer = level.Layers[l];

            for (int r = 0; r < level.Width; r++) {
                for (int c = 0; c < level.Height; c++) {
                    SwitchGateTile switchGateTile = layer.Tiles[r, c] as SwitchGateTile;

                    if (switchGateTile != null && switchGateTile.TileData.Color == TileData.Color) {
                        // During simulation each touched gate is first registered with the level
                        // player and put into simulation, so its state is snapshotted before
                        // Activate changes it and is restored afterwards; calling Activate first
                        // would lose the original state.
                        if (_isSimulating) {
                            Displayer.AddTileToSimulation(switchGateTile);
                            switchGateTile.StartSimulation();
                        }

                        switchGateTile.Activate(this);
                    }
                }
            }
        }

        if (!_isSimulating) {
            Displayer.PlayEffectAnimation(0, "hit", "switch");
            Displayer.PlayEffectAnimation(1, "hithighlight", null);
            RumbleManager.Instance.Rumble(0.0f, 0.5f, 0.2f);
        }

        if (playSounds) {
            Displayer.PlayCollisionSound(particle);
        }
    }

    public override void StartSimulation() {
        _isSimulating = true;
    }

    public override void EndSimulation() {
        _isSimulating = false;
    }

    public override bool IsClear {
        get { return false; }
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new SwitchTile(TileData);
    }
}
