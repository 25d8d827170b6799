/// <summary>
/// Contains all the information necessary to start up the OrthelloManager.
/// </summary>
public class GameDefinition
{
	public GameDefinition()
	{
	}

	#region Level-independent game setup

	/// <summary>
	/// Gets or sets the main game mode.
	/// </summary>
	public GameMode Mode { get; set; }

	#endregion

	#region Level-dependent game setup

	/// <summary>
	/// Gets or sets the level to be loaded.
	/// </summary>
	public ILevelDefinition Level { get; set; }

	#endregion
}
