/// <summary>
/// A 2D point with integer coordinates and value equality. Equals matches only another IntVector2
/// with equal x and y, and the hash is x ^ y, so (3, 5) and (5, 3) both hash to 6.
/// </summary>
public struct IntVector2
{
    public int x;
    public int y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }

    public override bool Equals(object obj)
    {
        if (obj is IntVector2)
        {
            IntVector2 other = (IntVector2)obj;
            return other.x == x && other.y == y;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return x ^ y;
    }
}
