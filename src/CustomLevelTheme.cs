/// <summary>
/// Sixteen themes: three each for blue, red, green and purple, two each for grey and orange.
/// </summary>
public enum CustomLevelTheme
{
    Blue1,
    Blue2,
    Blue3,
    Red1,
    Red2,
    Red3,
    Green1,
    Green2,
    Green3,
    Purple1,
    Purple2,
    Purple3,
    Grey1,
    Grey2,
    Orange1,
    Orange2
}
