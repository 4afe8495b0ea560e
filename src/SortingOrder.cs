/// <summary>
/// Sorting orders of the map's pieces. Each map layer adds PlatformLayerStep, so layers do not overlap.
/// </summary>
public static class SortingOrder
{
    public static readonly int Platform = 10;
    public static readonly int PlatformBorder = 11;
    public static readonly int PlatformBottom = 12;
    public static readonly int PlatformTop = 13;
    public static readonly int PlatformLayerStep = 20;
    public static readonly int Obstacle = 14;

    /// <summary>
    /// An obstacle draws over the platforms of its map layer.
    /// </summary>
    public static int GetSortingOrder(int layer)
    {
        return Obstacle + layer * PlatformLayerStep;
    }
}
