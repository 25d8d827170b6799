/// <summary>
/// Tile that fizzles every particle reaching it and, outside simulation, plays its "hit" effect
/// with a rumble; sound depends only on playSounds. Its Priority of 0 is below the 10 that
/// SwitchTile returns, and it never reports IsClear.
/// </summary>
public class ExitTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Transparent
    };

    private bool _isSimulating;

    public ExitTile(TileData tileData) : base(tileData) { }

    public override int Priority {
        get { return 0; }
    }

    public override void Initialize() {
        Displayer.ShowBackground("default");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        // The particle is consumed whatever its colour or direction.
        particle.Fizzle();

        if (!_isSimulating) {
            Displayer.PlayEffectAnimation("hit", null);
            RumbleManager.Instance.Rumble(0.5f, 0.5f, 1.0f);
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
        return new ExitTile(TileData);
    }
}
