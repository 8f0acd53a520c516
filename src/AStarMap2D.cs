/// <summary>
/// The grid AStar searches: a cell cost per tile, indexed [y, x] as cDenizenMap stores it, and
/// the one value that marks a cell as blocked. Every other value is the cost of entering that
/// cell (1 on the denizen grids).
/// </summary>
public class AStarMap2D
{
    private int[,] _grid;
    private int _blockedValue;

    public AStarMap2D(int[,] grid, int blockedValue)
    {
        _grid = grid;
        _blockedValue = blockedValue;
    }

    public int rows
    {
        get { return _grid.GetLength(0); }
    }

    public int columns
    {
        get { return _grid.GetLength(1); }
    }

    /// <summary>
    /// False for cells off the grid and for blocked cells.
    /// </summary>
    public bool IsWalkable(int x, int y)
    {
        return x >= 0 && y >= 0 && x < columns && y < rows && _grid[y, x] != _blockedValue;
    }

    public int GetCost(int x, int y)
    {
        return _grid[y, x];
    }
}
