/// <summary>
/// Two displayer kinds for tiles: transparent or coloured.
/// </summary>
public enum DisplayerType
{
    Transparent,
    Coloured
}
