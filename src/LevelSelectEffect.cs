/// <summary>
/// Two level-select colour effects: main or bonus.
/// </summary>
public enum LevelSelectEffect
{
    MainColorEffect,
    BonusColorEffect
}
