/*
 * Static constants for the build and tile grid: version text, tile size, store link constants and
 * the tutorial level id. The static constructor derives Version and TileSize once, on first access
 * to the class.
 */
using UnityEngine;

public static class Game
{
	#region Public constants

	public const string BaseVersion = "1.34";

	public const int AndroidVersionCode = 8;

	public const float TileWidth = 64.0f;

	public const float TileHeight = 64.0f;

	public const bool FullVersion = true;

	private const string GooglePlayUrl = "market://details?id=com.zendatix.micron";

	private const string IOSAppStoreUrl = "itms://itunes.com/apps/micron";

	private const string AmazonAppStoreUrl = "amzn://apps/android?p=com.zendatix.micron";

	private const string DesuraUrl = "http://www.desura.com/games/micron";

	public const string BuyFullVersionUrl = "http://www.desura.com/games/micron";

	public const string TutorialLevelId = "c01";

	#endregion

	#region Static constructor

	static Game()
	{
		Version = GetVersion();
		// Built from the two constants so sprite size and grid spacing use the same 64 by 64
		// units.
		TileSize = new Vector2(TileWidth, TileHeight);
	}

	#endregion

	#region Public properties

	public static readonly string Version;

	public static readonly Vector2 TileSize;

	#endregion

	#region Private methods

	private static string GetVersion()
	{
		string platform = "L";
		string demo = string.Empty;
		// Gives the base version, a space, then the platform code with the demo suffix appended
		// directly after it.
		return string.Format("{0} {1}{2}", BaseVersion, platform, demo);
	}

	#endregion
}
