/// <summary>
/// Achievement identifiers: tutorial, each colour group of levels, main game, main, bonus and all
/// levels.
/// </summary>
public enum AchievementId
{
    CompleteTutorial,

    CompleteAllBlueLevels,
    CompleteAllRedLevels,
    CompleteAllGreenLevels,
    CompleteAllPurpleLevels,
    CompleteAllGreyLevels,
	CompleteAllOrangeLevels,
	CompleteMainGame,
	CompleteAllMainLevels,
    CompleteAllBonusLevels,
    CompleteAllLevels
}
