/// <summary>
/// Extension tests for whether a Direction lies on the horizontal or the vertical axis; each
/// defined value passes exactly one of them.
/// </summary>
public static class DirectionExtensions
{
    public static bool IsHorizontal(this Direction direction)
    {
        return direction == Direction.Left || direction == Direction.Right;
    }

    public static bool IsVertical(this Direction direction)
    {
        return direction == Direction.Up || direction == Direction.Down;
    }
}
