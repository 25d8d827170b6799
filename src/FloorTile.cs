/// <summary>
/// Open floor that lets a particle keep moving in its current direction and reports IsClear as
/// true.
/// </summary>
public class FloorTile : TileBase {
    private static readonly DisplayerType[] EFFECT_LAYERS = new[] {
        DisplayerType.Transparent
    };

    public FloorTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        // The background frame comes from the level definition's FloorStyle rather than a fixed
        // name.
        Displayer.ShowBackground(Displayer.LevelPlayer.Level.LevelDefinition.FloorStyle);
    }

    public override void HandleParticleCollision(IParticle particle, bool playSounds) {
        particle.StartMove(particle.Direction);
    }

    public override bool IsClear {
        get { return true; }
    }

    public override DisplayerType[] EffectLayers {
        get { return EFFECT_LAYERS; }
    }

    public override ITile Clone() {
        return new FloorTile(TileData);
    }
}
