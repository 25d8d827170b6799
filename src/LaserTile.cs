/// <summary>
/// Colour filter: a particle whose Color matches the tile's passes straight on, while any other
/// colour is fizzled and, outside simulation, flashes "hit" on effect layer 1.
/// </summary>
public class LaserTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Coloured,
        DisplayerType.Transparent
    };

    private bool _isSimulating;

    public LaserTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        Displayer.PlayEffectAnimation("default");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        if (particle.Color != TileData.Color) {
            particle.Fizzle();

            if (!_isSimulating) {
                Displayer.PlayEffectAnimation(1, "hit", null);
            }
        } else {
            particle.StartMove(particle.Direction);
        }

        // Unlike most tiles here, the collision sound plays for passing particles too, not only
        // for blocked ones.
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

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new LaserTile(TileData);
    }
}
