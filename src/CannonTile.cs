/// <summary>
/// Launcher tile: a particle with no direction is sent off in the tile's own Direction, while a
/// moving particle that reaches it is fizzled. Outside simulation, firing plays the fire animation
/// on the coloured effect layer 0 and a highlight on the transparent layer 1, plus a rumble; the
/// background itself uses the Transparent displayer type.
/// </summary>
public class CannonTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Coloured,
        DisplayerType.Transparent
    };

    private bool _isSimulating;

    public CannonTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        Displayer.ShowBackground("default");
        Displayer.PlayEffectAnimation(0, "cannon");
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        // Direction None marks a particle that is not moving yet; it leaves along
        // TileData.Direction.
        if (particle.Direction == TileDirection.None) {
            particle.StartMove(TileData.Direction);

            if (!_isSimulating) {
                Displayer.PlayEffectAnimation(0, "fire", "cannon");
                Displayer.PlayEffectAnimation(1, "firehighlight", null);
                RumbleManager.Instance.Rumble(0.4f, 0.0f, 0.2f);
            }
        } else {
            particle.Fizzle();

            if (playSounds) {
                Displayer.PlayCollisionSound(particle);
            }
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

    public override DisplayerType DisplayerType {
        get { return DisplayerType.Transparent; }
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new CannonTile(TileData);
    }
}
