/// <summary>
/// Reflector that swaps Up with Right and Down with Left, so a particle going Up leaves Right and
/// one going Left leaves Down; unlisted directions return None and fizzle. Its default data is a
/// Reflector with no Direction set, unlike BackwardReflectorTile's Left.
/// </summary>
public class ForwardReflectorTile : ReflectorTile {
    private static readonly TileData TILE_DATA = new TileData() {
        Type = TileType.Reflector
    };

    public ForwardReflectorTile() : this(TILE_DATA) { }
    public ForwardReflectorTile(TileData tileData) : base(tileData) { }

    protected override TileDirection ReflectParticle(TileDirection particleDirection) {
        switch (particleDirection) {
            case TileDirection.Up: return TileDirection.Right;
            case TileDirection.Right: return TileDirection.Up;
            case TileDirection.Down: return TileDirection.Left;
            case TileDirection.Left: return TileDirection.Down;
        }

        return TileDirection.None;
    }

    public override ITile Clone() {
        return new ForwardReflectorTile(TileData);
    }
}
