/// <summary>
/// Exposes an object's CustomLevelData through one read-only property.
/// </summary>
public interface ICustomLevel
{
    CustomLevelData CustomLevelData { get; }
}
