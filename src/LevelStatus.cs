/// <summary>
/// Level states: new, published, or modified.
/// </summary>
public enum LevelStatus
{
    New,
    Published,
    Modified
}
