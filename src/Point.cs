/// <summary>
/// Holds a grid position, storing column in x and row in y.
/// </summary>
public class Point
{
	public Point(int column, int row)
	{
		x = column;
		y = row;
	}
	public int x { get; set; }
	public int y { get; set; }
}
