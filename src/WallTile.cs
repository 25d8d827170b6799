/// <summary>
/// Solid tile that fizzles every particle reaching it, with a "hit" effect outside simulation and a
/// collision sound when playSounds is set; it never reports IsClear.
/// </summary>
public class WallTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Transparent
    };

    /// <summary>
    /// Only suppresses the hit effect during simulation; walls keep no other state to save.
    /// </summary>
    private bool _isSimulating;

    public WallTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        Displayer.ShowBackground("default");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        particle.Fizzle();

        if (!_isSimulating) {
            Displayer.PlayEffectAnimation("hit", null);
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
        return new WallTile(TileData);
    }
}
