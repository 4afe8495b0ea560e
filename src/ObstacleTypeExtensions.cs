/// <summary>
/// Named tests for three ObstacleType values; each is one equality check, true for that single
/// value only.
/// </summary>
public static class ObstacleTypeExtensions
{
    public static bool IsSpike(this ObstacleType type)
    {
        return type == ObstacleType.Spike;
    }

    public static bool IsWater(this ObstacleType type)
    {
        return type == ObstacleType.Water;
    }

    public static bool IsLaser(this ObstacleType type)
    {
        return type == ObstacleType.Laser;
    }
}
