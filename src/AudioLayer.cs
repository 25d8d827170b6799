/// <summary>
/// Audio layer choices: none, the default layer, or background.
/// </summary>
public enum AudioLayer
{
    None,
    Default,
    Background
}
