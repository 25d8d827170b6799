/*
 * Custom-level wrappers for the six worlds, each a world base class that also implements
 * ICustomLevel. The constructor computes the layer from the data, passes it to the base and then
 * stores the data. Id, Name, Pieces and the level code all read from that stored object, so one
 * class serves every custom level of its world.
 */
using System.Collections.Generic;

// Custom levels, one per world: CustomLevelData.CreateLevelDefinition picks the class by theme and
// the layer by the theme's number. The level code is the data's own text, not a resource file.

public class GenericEightBitLevel : EightBitLevel, ICustomLevel {
	/// <summary>
	/// The base constructor runs before CustomLevelData is assigned, so the layer reaches the world
	/// class only as the argument.
	/// </summary>
	public GenericEightBitLevel(CustomLevelData data) : base(CustomLevelData.GetLevelLayer(data)) { CustomLevelData = data; }
	public CustomLevelData CustomLevelData { get; private set; }
	public override string Id { get { return CustomLevelData.LevelId; } }
	public override string Name { get { return CustomLevelData.Title; } }
	/// <summary>
	/// GetPiecesDictionary is called on every read of Pieces; nothing is cached here.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return CustomLevelData.GetPiecesDictionary(CustomLevelData); } }
	/// <summary>
	/// Returns the stored Data string as it is.
	/// </summary>
	protected override string LoadLevelCode() { return CustomLevelData.Data; }
}

/// <summary>
/// Same members as GenericEightBitLevel, over JungleLevel and its three tracks.
/// </summary>
public class GenericJungleLevel : JungleLevel, ICustomLevel {
	public GenericJungleLevel(CustomLevelData data) : base(CustomLevelData.GetLevelLayer(data)) { CustomLevelData = data; }
	public CustomLevelData CustomLevelData { get; private set; }
	public override string Id { get { return CustomLevelData.LevelId; } }
	public override string Name { get { return CustomLevelData.Title; } }
	public override IDictionary<PieceType, int> Pieces { get { return CustomLevelData.GetPiecesDictionary(CustomLevelData); } }
	protected override string LoadLevelCode() { return CustomLevelData.Data; }
}

/// <summary>
/// Same members again, over FireLevel.
/// </summary>
public class GenericFireLevel : FireLevel, ICustomLevel {
	public GenericFireLevel(CustomLevelData data) : base(CustomLevelData.GetLevelLayer(data)) { CustomLevelData = data; }
	public CustomLevelData CustomLevelData { get; private set; }
	public override string Id { get { return CustomLevelData.LevelId; } }
	public override string Name { get { return CustomLevelData.Title; } }
	public override IDictionary<PieceType, int> Pieces { get { return CustomLevelData.GetPiecesDictionary(CustomLevelData); } }
	protected override string LoadLevelCode() { return CustomLevelData.Data; }
}

/// <summary>
/// Same members again, over SpaceLevel.
/// </summary>
public class GenericSpaceLevel : SpaceLevel, ICustomLevel {
	public GenericSpaceLevel(CustomLevelData data) : base(CustomLevelData.GetLevelLayer(data)) { CustomLevelData = data; }
	public CustomLevelData CustomLevelData { get; private set; }
	public override string Id { get { return CustomLevelData.LevelId; } }
	public override string Name { get { return CustomLevelData.Title; } }
	public override IDictionary<PieceType, int> Pieces { get { return CustomLevelData.GetPiecesDictionary(CustomLevelData); } }
	protected override string LoadLevelCode() { return CustomLevelData.Data; }
}

/// <summary>
/// Same members again, over RainLevel.
/// </summary>
public class GenericRainLevel : RainLevel, ICustomLevel {
	public GenericRainLevel(CustomLevelData data) : base(CustomLevelData.GetLevelLayer(data)) { CustomLevelData = data; }
	public CustomLevelData CustomLevelData { get; private set; }
	public override string Id { get { return CustomLevelData.LevelId; } }
	public override string Name { get { return CustomLevelData.Title; } }
	public override IDictionary<PieceType, int> Pieces { get { return CustomLevelData.GetPiecesDictionary(CustomLevelData); } }
	protected override string LoadLevelCode() { return CustomLevelData.Data; }
}

/// <summary>
/// Over ClockLevel, where a layer of 0 gives the first clock track and any other value gives the
/// second.
/// </summary>
public class GenericClockLevel : ClockLevel, ICustomLevel {
	public GenericClockLevel(CustomLevelData data) : base(CustomLevelData.GetLevelLayer(data)) { CustomLevelData = data; }
	public CustomLevelData CustomLevelData { get; private set; }
	public override string Id { get { return CustomLevelData.LevelId; } }
	public override string Name { get { return CustomLevelData.Title; } }
	public override IDictionary<PieceType, int> Pieces { get { return CustomLevelData.GetPiecesDictionary(CustomLevelData); } }
	protected override string LoadLevelCode() { return CustomLevelData.Data; }
}
