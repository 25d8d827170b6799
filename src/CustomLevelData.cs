/*
 * Serializable record of a user-made level. The XML-visible properties hold id, status, text,
 * theme, data and piece allowances, and XmlIgnore marks runtime-only values. Static helpers map
 * the theme to a level definition class and a layer number, and turn the piece list into a
 * per-type quantity map.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CustomLevelData
{
	public CustomLevelData()
	{
	}

	#region Public properties

	public ulong Id { get; set; }

	public LevelStatus Status { get; set; }

	public string Title { get; set; }

	public string Description { get; set; }

	public CustomLevelTheme Theme { get; set; }

	public string Data { get; set; }

	public Piece[] Pieces { get; set; }

	[XmlIgnore]
	public string LevelId { get; set; }

	[XmlIgnore]
	public byte[] PreviewImage { get; set; }

	[XmlIgnore]
	public string LocalFile { get; set; }

	#endregion

	#region Public static methods

	/// <summary>
	/// The output keeps the input's length and order, and entries are null for themes the factory
	/// doesn't handle.
	/// </summary>
	public static ILevelDefinition[] CreateLevelDefinitions(CustomLevelData[] datas)
	{
		ILevelDefinition[] defs = new ILevelDefinition[datas.Length];
		for (int i = 0; i < datas.Length; i++)
			defs[i] = CreateLevelDefinition(datas[i]);
		return defs;
	}

	public static ILevelDefinition CreateLevelDefinition(CustomLevelData data)
	{
		// The colour part of the theme picks the level class, while the numeric suffix only
		// affects GetLevelLayer.
		switch (data.Theme)
		{
			case CustomLevelTheme.Blue1:
			case CustomLevelTheme.Blue2:
			case CustomLevelTheme.Blue3:
				return new GenericEightBitLevel(data);

			case CustomLevelTheme.Green1:
			case CustomLevelTheme.Green2:
			case CustomLevelTheme.Green3:
				return new GenericJungleLevel(data);

			case CustomLevelTheme.Red1:
			case CustomLevelTheme.Red2:
			case CustomLevelTheme.Red3:
				return new GenericFireLevel(data);

			case CustomLevelTheme.Purple1:
			case CustomLevelTheme.Purple2:
			case CustomLevelTheme.Purple3:
				return new GenericSpaceLevel(data);

			case CustomLevelTheme.Grey1:
			case CustomLevelTheme.Grey2:
				return new GenericRainLevel(data);

			case CustomLevelTheme.Orange1:
			case CustomLevelTheme.Orange2:
				return new GenericClockLevel(data);

			default:
				return null;
		}
	}

	/// <summary>
	/// Suffix 2 maps to layer 1 and suffix 3 to layer 2. Every other theme, including each suffix
	/// 1, maps to 0; Grey and Orange have no layer 2.
	/// </summary>
	public static int GetLevelLayer(CustomLevelData data)
	{
		switch (data.Theme)
		{
			case CustomLevelTheme.Blue2:
			case CustomLevelTheme.Red2:
			case CustomLevelTheme.Green2:
			case CustomLevelTheme.Purple2:
			case CustomLevelTheme.Grey2:
			case CustomLevelTheme.Orange2:
				return 1;

			case CustomLevelTheme.Blue3:
			case CustomLevelTheme.Red3:
			case CustomLevelTheme.Green3:
			case CustomLevelTheme.Purple3:
				return 2;

			default:
				return 0;
		}
	}

	public static IDictionary<PieceType, int> GetPiecesDictionary(CustomLevelData data)
	{
		// Throws if Pieces is null. A repeated piece type overwrites the quantity set by its
		// earlier entry.
		IDictionary<PieceType, int> pieces = new Dictionary<PieceType, int>(data.Pieces.Length);
		for (int i = 0; i < data.Pieces.Length; i++)
		{
			PieceType type = data.Pieces[i].PieceType;
			int quantity = data.Pieces[i].Quantity;

			// Portals only come as a pair: any positive quantity becomes 2 (e.g. 5 becomes 2), and
			// zero or less becomes 0.
			if (type == PieceType.Portal)
				quantity = quantity > 0 ? 2 : 0;

			pieces[type] = quantity;
		}
		return pieces;
	}

	#endregion

	#region Helper classes

	public class Piece
	{
		public Piece()
		{
		}

		#region Public properties

		public PieceType PieceType { get; set; }

		public int Quantity { get; set; }

		#endregion
	}

	#endregion
}
