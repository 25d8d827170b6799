/// <summary>
/// Four directions clockwise from Up (0 to 3), plus None.
/// </summary>
public enum TileDirection
{
    Up,
    Right,
    Down,
    Left,
    None
}
