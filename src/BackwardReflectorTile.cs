/// <summary>
/// Reflector that turns a particle moving Up to Left, Right to Down, Down to Right and Left to Up;
/// any other direction maps to None, which ReflectorTile turns into a fizzle. Its default data is a
/// Reflector facing Left, which TileDisplayer draws rotated 90 degrees.
/// </summary>
public class BackwardReflectorTile : ReflectorTile {
    private static readonly TileData TILE_DATA = new TileData() {
        Type = TileType.Reflector,
        Direction = TileDirection.Left
    };

    public BackwardReflectorTile() : this(TILE_DATA) { }
    public BackwardReflectorTile(TileData tileData) : base(tileData) { }

    protected override TileDirection ReflectParticle(TileDirection particleDirection) {
        switch (particleDirection) {
            case TileDirection.Up: return TileDirection.Left;
            case TileDirection.Right: return TileDirection.Down;
            case TileDirection.Down: return TileDirection.Right;
            case TileDirection.Left: return TileDirection.Up;
        }

        return TileDirection.None;
    }

    public override ITile Clone() {
        return new BackwardReflectorTile(TileData);
    }
}
