/*
 * Fixed campaign levels and a helper for their piece counts. Each level is a parameterless
 * subclass of a world base: its constructor passes a music layer, Id returns a short code, and
 * Pieces builds a dictionary through LevelPieces.Of every time it is read. Sounds, colours and
 * cannon timing all come from the world base.
 */
using System.Collections.Generic;

/// <summary>
/// Builds a level's piece set from counts by type; a type with no pieces is left out, so the side
/// panel shows no button for it.
/// </summary>
public static class LevelPieces {
	/// <summary>
	/// Named optional arguments let a level give only the counts it uses: Of(forward: 1, portal: 2)
	/// yields {(PieceType)1: 1, (PieceType)5: 2}. Zero and negative counts are both left out, so
	/// Of() returns an empty dictionary.
	/// </summary>
	public static IDictionary<PieceType, int> Of(int forward = 0, int backward = 0, int horizontal = 0, int vertical = 0, int portal = 0) {
		int[] counts = new int[] { forward, backward, horizontal, vertical, portal };
		// A new dictionary is made on every call, so a caller may change one without touching any
		// other read.
		IDictionary<PieceType, int> pieces = new Dictionary<PieceType, int>();
		for (int i = 0; i < counts.Length; i++) {
			// PieceType numbers the five pieces 1 to 5 in this order.
			if (counts[i] > 0) {
				pieces[(PieceType) (i + 1)] = counts[i];
			}
		}
		return pieces;
	}
}

///// Levels /////
// Each names its id, its world and music layer, and its pieces; its board is
// Resources/Levels/<class name>.txt.
// 8bit
public class Level01 : EightBitLevel {
	/// <summary>
	/// Eight-bit layers cycle 0, 1, 2, giving its first, second and third tracks. The board file
	/// follows the class name Level01 while the Id stays c01, so renaming the class changes the
	/// board it loads but not its id.
	/// </summary>
	public Level01() : base(0) {}
	public override string Id { get { return "c01"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1); } }
}
public class Level02 : EightBitLevel {
	public Level02() : base(1) {}
	public override string Id { get { return "c02"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 1); } }
}
public class Level03 : EightBitLevel {
	public Level03() : base(2) {}
	public override string Id { get { return "c03"; } }
	/// <summary>
	/// Of(forward: 1, backward: 1) yields {(PieceType)1: 1, (PieceType)2: 1}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class Level04 : EightBitLevel {
	public Level04() : base(0) {}
	public override string Id { get { return "c04"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class Level05 : EightBitLevel {
	public Level05() : base(1) {}
	public override string Id { get { return "c05"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2); } }
}
public class NLevel101 : EightBitLevel {
	/// <summary>
	/// Layer 2 reaches EightBitL3Music through the default case of LoadMusic.
	/// </summary>
	public NLevel101() : base(2) {}
	public override string Id { get { return "n101"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 1); } }
}
public class NLevel102 : EightBitLevel {
	public NLevel102() : base(0) {}
	public override string Id { get { return "n102"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class NLevel103 : EightBitLevel {
	public NLevel103() : base(1) {}
	public override string Id { get { return "n103"; } }
	/// <summary>
	/// Only portals: a single entry, (PieceType)5 with 2.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(portal: 2); } }
}
public class NLevel104 : EightBitLevel {
	public NLevel104() : base(2) {}
	public override string Id { get { return "n104"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class NLevel105 : EightBitLevel {
	public NLevel105() : base(0) {}
	public override string Id { get { return "n105"; } }
	/// <summary>
	/// Forward and portal, with nothing for the types in between: {1: 1, 5: 2}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, portal: 2); } }
}
// Jungle
public class Level06 : JungleLevel {
	/// <summary>
	/// Jungle levels cycle layers 0, 1, 2 as well, matching JungleLevel's three tracks.
	/// </summary>
	public Level06() : base(0) {}
	public override string Id { get { return "c06"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class Level07 : JungleLevel {
	public Level07() : base(1) {}
	public override string Id { get { return "c07"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1); } }
}
public class Level08 : JungleLevel {
	public Level08() : base(2) {}
	public override string Id { get { return "c08"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1); } }
}
public class Level09 : JungleLevel {
	public Level09() : base(0) {}
	public override string Id { get { return "c09"; } }
	/// <summary>
	/// Three piece types: {1: 1, 2: 1, 5: 2}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1, portal: 2); } }
}
public class Level10 : JungleLevel {
	public Level10() : base(1) {}
	public override string Id { get { return "c10"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class NLevel201 : JungleLevel {
	public NLevel201() : base(2) {}
	public override string Id { get { return "n201"; } }
	/// <summary>
	/// Horizontal is the third argument, so this gives (PieceType)3: 1 next to forward's
	/// (PieceType)1: 1.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, horizontal: 1); } }
}
public class NLevel202 : JungleLevel {
	public NLevel202() : base(0) {}
	public override string Id { get { return "n202"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class NLevel203 : JungleLevel {
	public NLevel203() : base(1) {}
	public override string Id { get { return "n203"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, portal: 2); } }
}
public class NLevel204 : JungleLevel {
	public NLevel204() : base(2) {}
	public override string Id { get { return "n204"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class NLevel205 : JungleLevel {
	public NLevel205() : base(0) {}
	public override string Id { get { return "n205"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
// Fire
public class Level11 : FireLevel {
	/// <summary>
	/// Fire levels also cycle layers 0, 1, 2; the mapping to music belongs to FireLevel.
	/// </summary>
	public Level11() : base(0) {}
	public override string Id { get { return "c11"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 1); } }
}
public class Level12 : FireLevel {
	public Level12() : base(1) {}
	public override string Id { get { return "c12"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class Level13 : FireLevel {
	public Level13() : base(2) {}
	public override string Id { get { return "c13"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 1, portal: 2); } }
}
public class Level14 : FireLevel {
	public Level14() : base(0) {}
	public override string Id { get { return "c14"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1); } }
}
public class Level15 : FireLevel {
	public Level15() : base(1) {}
	public override string Id { get { return "c15"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class Level16 : FireLevel {
	public Level16() : base(2) {}
	public override string Id { get { return "c16"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class NLevel301 : FireLevel {
	public NLevel301() : base(0) {}
	public override string Id { get { return "n301"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1); } }
}
public class NLevel302 : FireLevel {
	public NLevel302() : base(1) {}
	public override string Id { get { return "n302"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2); } }
}
public class NLevel303 : FireLevel {
	public NLevel303() : base(2) {}
	public override string Id { get { return "n303"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, portal: 2); } }
}
public class NLevel304 : FireLevel {
	public NLevel304() : base(0) {}
	public override string Id { get { return "n304"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 1); } }
}
public class NLevel305 : FireLevel {
	public NLevel305() : base(1) {}
	public override string Id { get { return "n305"; } }
	/// <summary>
	/// backward: 3 gives (PieceType)2: 3 next to (PieceType)1: 1.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 3); } }
}
public class NLevel306 : FireLevel {
	public NLevel306() : base(2) {}
	public override string Id { get { return "n306"; } }
	/// <summary>
	/// vertical maps to (PieceType)4, the only level here that uses it.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, vertical: 1); } }
}
// Space
public class NLevel401 : SpaceLevel {
	/// <summary>
	/// Space levels cycle 0, 1, 2 across all fourteen levels.
	/// </summary>
	public NLevel401() : base(0) {}
	public override string Id { get { return "n401"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2); } }
}
public class NLevel402 : SpaceLevel {
	public NLevel402() : base(1) {}
	public override string Id { get { return "n402"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, portal: 2); } }
}
public class NLevel403 : SpaceLevel {
	public NLevel403() : base(2) {}
	public override string Id { get { return "n403"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class NLevel404 : SpaceLevel {
	public NLevel404() : base(0) {}
	public override string Id { get { return "n404"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class NLevel405 : SpaceLevel {
	public NLevel405() : base(1) {}
	public override string Id { get { return "n405"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1); } }
}
public class NLevel406 : SpaceLevel {
	public NLevel406() : base(2) {}
	public override string Id { get { return "n406"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 3); } }
}
public class NLevel407 : SpaceLevel {
	public NLevel407() : base(0) {}
	public override string Id { get { return "n407"; } }
	/// <summary>
	/// Five pieces of three types: {1: 2, 2: 1, 5: 2}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1, portal: 2); } }
}
public class NLevel408 : SpaceLevel {
	public NLevel408() : base(1) {}
	public override string Id { get { return "n408"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(portal: 2); } }
}
public class NLevel409 : SpaceLevel {
	public NLevel409() : base(2) {}
	public override string Id { get { return "n409"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class NLevel410 : SpaceLevel {
	public NLevel410() : base(0) {}
	public override string Id { get { return "n410"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class NLevel411 : SpaceLevel {
	public NLevel411() : base(1) {}
	public override string Id { get { return "n411"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 2, portal: 2); } }
}
public class NLevel412 : SpaceLevel {
	public NLevel412() : base(2) {}
	public override string Id { get { return "n412"; } }
	/// <summary>
	/// forward: 3 gives (PieceType)1: 3, the most pieces of one type among these levels.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 3, backward: 1); } }
}
public class NLevel413 : SpaceLevel {
	public NLevel413() : base(0) {}
	public override string Id { get { return "n413"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1); } }
}
public class NLevel414 : SpaceLevel {
	public NLevel414() : base(1) {}
	public override string Id { get { return "n414"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1, portal: 2); } }
}
// Rain
public class NLevel501 : RainLevel {
	/// <summary>
	/// Rain levels alternate between layers 0 and 1 and never pass 2.
	/// </summary>
	public NLevel501() : base(0) {}
	public override string Id { get { return "n501"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1); } }
}
public class NLevel502 : RainLevel {
	public NLevel502() : base(1) {}
	public override string Id { get { return "n502"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class NLevel503 : RainLevel {
	public NLevel503() : base(0) {}
	public override string Id { get { return "n503"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 1, portal: 2); } }
}
public class NLevel504 : RainLevel {
	public NLevel504() : base(1) {}
	public override string Id { get { return "n504"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
/// <summary>
/// The b-prefixed rain levels keep the same 0, 1 alternation.
/// </summary>
public class BLevel07 : RainLevel {
	public BLevel07() : base(0) {}
	public override string Id { get { return "b07"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class BLevel08 : RainLevel {
	public BLevel08() : base(1) {}
	public override string Id { get { return "b08"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class BLevel09 : RainLevel {
	public BLevel09() : base(0) {}
	public override string Id { get { return "b09"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, portal: 2); } }
}
public class BLevel10 : RainLevel {
	public BLevel10() : base(1) {}
	public override string Id { get { return "b10"; } }
	/// <summary>
	/// Only backward pieces: {2: 2}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 2); } }
}
public class BLevel11 : RainLevel {
	public BLevel11() : base(0) {}
	public override string Id { get { return "b11"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 2); } }
}
public class BLevel12 : RainLevel {
	public BLevel12() : base(1) {}
	public override string Id { get { return "b12"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class BLevel13 : RainLevel {
	public BLevel13() : base(0) {}
	public override string Id { get { return "b13"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 2, backward: 1, portal: 2); } }
}
// Clock
public class BLevel01 : ClockLevel {
	/// <summary>
	/// Clock levels alternate 0 and 1, the two values ClockLevel tells apart: 0 plays ClockL1Music
	/// and 1 plays ClockL2Music.
	/// </summary>
	public BLevel01() : base(0) {}
	public override string Id { get { return "b01"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
public class BLevel02 : ClockLevel {
	public BLevel02() : base(1) {}
	public override string Id { get { return "b02"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 2); } }
}
public class BLevel03 : ClockLevel {
	public BLevel03() : base(0) {}
	public override string Id { get { return "b03"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 2); } }
}
public class BLevel04 : ClockLevel {
	public BLevel04() : base(1) {}
	public override string Id { get { return "b04"; } }
	/// <summary>
	/// Backward and portal: {2: 2, 5: 2}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(backward: 2, portal: 2); } }
}
public class BLevel05 : ClockLevel {
	public BLevel05() : base(0) {}
	public override string Id { get { return "b05"; } }
	/// <summary>
	/// forward: 1 and backward: 3 give {1: 1, 2: 3}.
	/// </summary>
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 3); } }
}
// White
public class Level99 : WhiteLevel {
	/// <summary>
	/// Level99 stands alone in the white world, with layer 0 and id c99.
	/// </summary>
	public Level99() : base(0) {}
	public override string Id { get { return "c99"; } }
	public override IDictionary<PieceType, int> Pieces { get { return LevelPieces.Of(forward: 1, backward: 1); } }
}
