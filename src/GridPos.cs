/// <summary>
/// A place on the 5x5 board, or top, the slot above the middle column.
/// </summary>
public struct GridPos
{
	public static readonly GridPos top = new GridPos (2, 5);

	public int x;
	public int y;

	public GridPos(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public bool IsInGrid()
	{
		return x >= 0 && x < 5 && y >= 0 && y < 5;
	}

	public static bool operator ==(GridPos a, GridPos b)
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(GridPos a, GridPos b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is GridPos && (GridPos)obj == this;
	}

	public override int GetHashCode()
	{
		return x * 31 + y;
	}

	public override string ToString()
	{
		return "(" + x + "," + y + ")";
	}
}
