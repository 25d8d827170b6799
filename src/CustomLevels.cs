/// <summary>
/// Root object that wraps an array of custom level records, with a parameterless constructor.
/// </summary>
public class CustomLevels
{
	public CustomLevels()
	{
	}

	#region Public properties

	public CustomLevelData[] CustomLevelDatas { get; set; }

	#endregion
}
