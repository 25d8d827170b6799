/// <summary>
/// Straight reflector that bounces Up back to Down and Down back to Up; Left and Right give None,
/// so ReflectorTile fizzles those particles. Default data faces Left, which TileDisplayer draws
/// rotated 90 degrees.
/// </summary>
public class HorizontalReflectorTile : ReflectorTile {
    private static readonly TileData TILE_DATA = new TileData() {
        Type = TileType.StraightReflector,
        Direction = TileDirection.Left
    };

    public HorizontalReflectorTile() : this(TILE_DATA) { }
    public HorizontalReflectorTile(TileData tileData) : base(tileData) { }

    protected override TileDirection ReflectParticle(TileDirection particleDirection) {
        switch (particleDirection) {
            case TileDirection.Up: return TileDirection.Down;
            case TileDirection.Down: return TileDirection.Up;
        }

        return TileDirection.None;
    }

    public override ITile Clone() {
        return new HorizontalReflectorTile(TileData);
    }
}
