/// <summary>
/// Four game modes: main, bonus, and Steam local or workshop.
/// </summary>
public enum GameMode
{
    Main,
    Bonus,
    SteamLocal,
    SteamWorkshop
}
