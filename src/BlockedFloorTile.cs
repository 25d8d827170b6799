/// <summary>
/// Floor that keeps FloorTile's pass-through collision but draws the "default" background and
/// reports IsClear as false.
/// </summary>
public class BlockedFloorTile : FloorTile {
    public BlockedFloorTile(TileData tileData) : base(tileData) { }

    public override void Initialize() {
        Displayer.ShowBackground("default");
    }

    public override bool IsClear {
        get { return false; }
    }

    public override ITile Clone() {
        return new BlockedFloorTile(TileData);
    }
}
