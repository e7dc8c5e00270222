/// <summary>
/// A board cell (x column, y row). Two DataPos are equal when both coordinates match, so list
/// look-ups such as Contains find a cell by value.
/// </summary>
public class DataPos
{
    public int x;
    public int y;

    public DataPos() {}

    public DataPos(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override bool Equals(object obj)
    {
        DataPos other = obj as DataPos;
        if (ReferenceEquals(other, null))
            return false;
        return x == other.x && y == other.y;
    }

    public override int GetHashCode()
    {
        return x * 397 ^ y;
    }
}
