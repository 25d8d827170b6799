/// <summary>
/// Grid particle: row, column, colour and direction, fizzle and visibility state, a counter, and
/// move and teleport operations.
/// </summary>
public interface IParticle
{
    int Row { get; }
    int Column { get; }
    TileColor Color { get; }
    TileDirection Direction { get; }
    bool IsFizzled { get; }
    bool IsVisible { get; set; }
    int Counter { get; set; }

    void Fizzle();
    void StartMove(TileDirection direction);
    void EndMove();
    void Teleport(int row, int column);
}
