/// <summary>
/// Tile type codes, plus options for gates (closed or open at start) and switch behaviour.
/// </summary>
public enum TileGateType
{
    StartsClosed,
    StartsOpen
}

public enum TileSwitchType
{
    Regular,
    Toggles,
    AllPressed,
    ReverseRegular,
}

/// <summary>
/// Reflector, StraightReflector and Portal start at 1000, apart from board tiles 0 to 15.
/// </summary>
public enum TileType
{
    Blank = 0,
    Floor = 1,
    BlockedFloor = 2,
    Arrow = 3,
    InvisibleFloor = 4,
    Corner = 5,
    Edge = 6,
    InsideCorner = 7,
    Wall = 8,
    TeeWall = 9,
    Switch = 10,
    SwitchGate = 11,
    Laser = 12,
    Cannon = 13,
    Exit = 14,
    BreakableBlock = 15,
    Reflector = 1000,
    StraightReflector = 1001,
    Portal = 1002,
}
