public static class Utils2
{
    /// <summary>
    /// The launch speed of a jump that rises to height and lands level again after distance, at
    /// speedX across: the peak comes halfway, at distance / (2 * speedX), so the speed is
    /// 4 * height * speedX / distance.
    /// </summary>
    public static float GetParabolaSpeedY(float distance, float height, float speedX)
    {
        return 4 * height * speedX / distance;
    }
}
