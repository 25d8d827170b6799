/// <summary>
/// Eight colours used by tiles, particles and level definitions.
/// </summary>
public enum TileColor
{
    Blue,
    Red,
    Green,
    Yellow,
    Orange,
    Purple,
    Turquoise,
    Grey
}
