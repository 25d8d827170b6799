/// <summary>
/// Piece kinds counted by ILevelDefinition.Pieces: four reflector orientations, a portal, or None.
/// </summary>
public enum PieceType
{
    None = 0,
    ForwardReflector = 1,
    BackwardReflector = 2,
    HorizontalReflector = 3,
    VerticalReflector = 4,
    Portal = 5
}
