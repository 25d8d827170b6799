/// <summary>
/// Straight reflector that sends Left back Right and Right back Left; Up and Down give None and
/// fizzle. Its default data is a StraightReflector without a Direction, where
/// HorizontalReflectorTile sets Left.
/// </summary>
public class VerticalReflectorTile : ReflectorTile {
    private static readonly TileData TILE_DATA = new TileData() {
        Type = TileType.StraightReflector
    };

    public VerticalReflectorTile() : this(TILE_DATA) { }
    public VerticalReflectorTile(TileData tileData) : base(tileData) { }

    protected override TileDirection ReflectParticle(TileDirection particleDirection) {
        switch (particleDirection) {
            case TileDirection.Left: return TileDirection.Right;
            case TileDirection.Right: return TileDirection.Left;
        }

        return TileDirection.None;
    }

    public override ITile Clone() {
        return new VerticalReflectorTile(TileData);
    }
}
